/*
 * Data shape for XML serialization. Both lists start empty rather than null, so a document without
 * file entries still gives lists that can be iterated. Every field is a string, even numeric ones
 * such as newVersion and updateSize.
 */
using System.Collections.Generic;

namespace Updater
{
    // odpowiedź serwera get_update oraz plik files.xml w archiwum aktualizacji
    public class Update
    {
        public string appName;
        public string newVersion;
        public string minimalVersion;
        public string requiredUpdaterVersion;
        public string updateSize;
        public string protocol;
        public string serverURL;
        public string errorCode;
        public string errorMsg;
        public string clientCheck;
        public string serverCheck;
        public List<File> filesList = new List<File>();
        public List<File> deleteFilesList = new List<File>();
    }
}
