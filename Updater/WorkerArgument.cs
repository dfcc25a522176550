/*
 * Bundles one file entry and a destination directory into one object, so both travel as a single
 * argument.
 */
namespace Updater
{
    // argument dla backgroundWorkerDownload
    public class WorkerArgument
    {
        public File file;
        public string destDirectory;

        public WorkerArgument(File file, string destDirectory)
        {
            this.file = file;
            this.destDirectory = destDirectory;
        }
    }
}
