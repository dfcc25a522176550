namespace Updater
{
    // plik aktualizacji
    public class File
    {
        public string filename;
        public string destpath;
        public string ftppath;
        public string sha1; // szesnastkowo, małymi literami
        public bool isexe;
    }
}
