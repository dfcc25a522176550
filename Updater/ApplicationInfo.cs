namespace Updater
{
    // app.xml - dane aktualizowanej aplikacji
    public class ApplicationInfo
    {
        public string appname;
        public string appfullname;
        public string version; // "1.0.0.N" - numerem wersji jest ostatni element
        public string installpath;
        public string exename;
        public bool restart;
    }
}
