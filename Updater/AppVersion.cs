namespace Updater
{
    // odpowiedź serwera update_info - najnowsza wersja programu
    public class AppVersion
    {
        public int version;
        public string description; // opis zmian w HTML, może go nie być
    }
}
