namespace Updater
{
    // config.xml - zaszyfrowane ustawienia połączenia z serwerem aktualizacji
    public class ConfigFile
    {
        public string s1; // host
        public string s2; // user
        public string s3; // pass
        public string s4; // updateInfoLink
        public string s5; // updateGetLink
    }
}
