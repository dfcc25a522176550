/*
 * Checks whether a newer build of an installed application is available and, when asked, starts
 * Updater.exe to install it. The constructor runs everything in order. preExecute parses the
 * command line into the static mode and culture. CheckInternetConnection probes a fixed server,
 * config.xml supplies the decrypted service addresses, and processUpdate reads the application's
 * XML info, queries the server through GetUpdateXML and sets up the dialog. State is shared
 * through static fields, and every error path reads SILENT_MODE to decide whether to show a
 * message box. Most failures end the process with exit code 500, while CHECK mode ends with 200
 * when a newer version exists.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Resources;
using Updater;
using File = System.IO.File;

namespace CheckerUpdate
{
    /// <summary>
    /// Run modes read from args[3]. SILENT closes without a window when no update is found,
    /// NOSILENT shows error message boxes, FROMFILE starts Updater.exe at once, and CHECK reports
    /// only through the exit code whether a newer version exists.
    /// </summary>
    enum SILENT_MODE { SILENT, NOSILENT, FROMFILE, CHECK };

    public partial class MainForm : Form
    {
        /// <summary>
        /// Key passed to Crypto.DecryptStringAES for every config value read by ReadAppSettings.
        /// </summary>
        private static string sharedSecret = "SHARED_SECRET_PLACEHOLDER";
        /// <summary>
        /// Set by ReadAppSettings. updateInfoLink and updateGetLink are the base addresses that
        /// GetUpdateXML rewrites and extends with query strings.
        /// </summary>
        public static string host;
        public static string user;
        public static string pass;
        public static string updateInfoLink;
        public static string updateGetLink;

        /// <summary>
        /// Filled by checkOsSystem. It stays empty when the platform or version matches none of its
        /// cases, which canSaveFile treats like any non-XP system.
        /// </summary>
        private static String operatingSystem = "";
        
        /// <summary>
        /// Parsed from args[2] in processUpdate; a non-numeric value makes Convert.ToInt32 throw.
        /// </summary>
        public int processID;
        /// <summary>
        /// Deserialized from the XML file named by args[1]; it supplies version, appname,
        /// appfullname and installpath.
        /// </summary>
        public static ApplicationInfo appInfo;

        /// <summary>
        /// Holds its default, SILENT (the first enum member), until preExecute assigns it. It also
        /// stays SILENT when a four- or five-argument call gives an unrecognised mode.
        /// </summary>
        private static SILENT_MODE SILENT_MODE;

        /// <summary>
        /// Full command line with the executable path at index 0, so the first real argument is
        /// args[1].
        /// </summary>
        public static String[] args;

        private static AppVersion globalAppVersion;

        // w trakcie działania programu zostają do globalAppVersion wprowadzane informacje odnośnie nowej wersji programu. To jest potrzebne aby
        // otworzyć z poziomu programu informacje o nowym uaktualnieniu programu.
        
        public static String AppTitle = "Aktualizacja programu";

        /// <summary>
        /// Looks up localized strings in the CheckerUpdate.CheckerUpdate resources of this
        /// assembly, using the thread's CurrentUICulture at each GetString call.
        /// </summary>
        private static System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("CheckerUpdate.CheckerUpdate", typeof(MainForm).Assembly);
        /// <summary>
        /// Default culture. preExecute overwrites it before the constructor applies it to the UI
        /// thread.
        /// </summary>
        public static String cultureInfo = "pl-PL";
        
        public MainForm()
        {
            // Must run first because it sets SILENT_MODE, which every later error path checks, and
            // cultureInfo, which the next line applies. A too-short command line ends the process
            // here, before the chosen culture is in effect.
            preExecute();
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureInfo);
            
            // Read again after the culture change so message box titles use the chosen language.
            AppTitle = LocRM.GetString("strAppTitle");

            // Runs before the form is built, so with no connection the process can exit without
            // ever creating a window.
            CheckInternetConnection();
            InitializeComponent();
            // Must come before processUpdate, whose server requests are built from the decrypted
            // links.
            ReadAppSettings(); // retrieve the settings from the config file
            // All checking happens inside the constructor. Application.Run shows the form only
            // after this returns, and several paths end the process before then.
            processUpdate();
        }

        private void ReadAppSettings()
        {
            // Reads config.xml from the executable's folder; GetConfigFile exits the process if
            // the file cannot be read.
            ConfigFile cfg = GetConfigFile(Path.Combine(Application.StartupPath, "config.xml"));
            // Fields s1 to s5 map by position to the five settings, each decrypted with the same
            // key.
            host = Crypto.DecryptStringAES(cfg.s1, sharedSecret);
            user = Crypto.DecryptStringAES(cfg.s2, sharedSecret);
            pass = Crypto.DecryptStringAES(cfg.s3, sharedSecret);
            updateInfoLink = Crypto.DecryptStringAES(cfg.s4, sharedSecret);
            updateGetLink = Crypto.DecryptStringAES(cfg.s5, sharedSecret);
        }

        private void preExecute()
        {
            // Expected layout: [0] this executable, [1] application XML path, [2] process ID, [3]
            // optional mode, [4] optional language code.
            args = Environment.GetCommandLineArgs();
            
            if (args.Length < 3) // przy poprawnym wywołaniu program otrzymuje min. 3 argumenty. Jeżeli będzie mniej programować powinien się zamknąć
            {
                MessageBox.Show(LocRM.GetString("strStartAppByAnotherProgram"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // 500 is the generic failure exit code used throughout this class.
                Environment.Exit(500);
            }

            // With four or five arguments all four modes are accepted, and an unknown mode keeps
            // the default SILENT. For example, "x.xml 42 FROMFILE" gives FROMFILE.
            if (args.Length == 4 || args.Length == 5)
            {
                if (args[3].CompareTo("SILENT") == 0) SILENT_MODE = SILENT_MODE.SILENT;
                else if (args[3].CompareTo("NOSILENT") == 0) SILENT_MODE = SILENT_MODE.NOSILENT;
                else if (args[3].CompareTo("FROMFILE") == 0) SILENT_MODE = SILENT_MODE.FROMFILE;
                else if (args[3].CompareTo("CHECK") == 0) SILENT_MODE = SILENT_MODE.CHECK;
            }
            else if (args.Length > 3)
            {
                // Reached only with six or more arguments. FROMFILE is not recognised here, and
                // any value other than CHECK or NOSILENT falls back to SILENT.
                if (args[3].CompareTo("CHECK") == 0) SILENT_MODE = SILENT_MODE.CHECK;
                else if (args[3].CompareTo("SILENT") == 0) SILENT_MODE = SILENT_MODE.SILENT;
                else if (args[3].CompareTo("NOSILENT") == 0) SILENT_MODE = SILENT_MODE.NOSILENT;
                else SILENT_MODE = SILENT_MODE.SILENT;
            }
            else
            {
                // Exactly three arguments means no mode was given, so the program runs silently.
                SILENT_MODE = SILENT_MODE.SILENT;
            }

            // The language code is read only when exactly five arguments are passed. Unknown codes
            // keep the pl-PL default.
            if (args.Length == 5)
            {
                if (args[4].CompareTo("EN") == 0)
                    cultureInfo = "en-GB";
                else if (args[4].CompareTo("DE") == 0)
                    cultureInfo = "de-DE";
                else if (args[4].CompareTo("PL") == 0)
                    cultureInfo = "pl-PL";
            }
            else
            {
                cultureInfo = "pl-PL";
            }
        }

        private void processUpdate()
        {
            // GetAppInfo exits the process on a missing or malformed file, so appInfo is set once
            // this line completes.
            appInfo = GetAppInfo(args[1]);
            processID = Convert.ToInt32(args[2]);
            AppVersion ver;

            if (SILENT_MODE == SILENT_MODE.FROMFILE) // jeżeli mamy tryb FROMFILE to od razu możemy uruchomić aktualizator wiedząc, że
            // zostanie pobrany plik zawierający informacje o poszczególnych plikach do pobrania.
            {
                // The process ends with 500 right after the start attempt, whether or not
                // Updater.exe launched, so the form is never shown in FROMFILE mode.
                RunUpdate(processID);
                Environment.Exit(500);
            }

            // Zakładając, że mamy tryb 0 albo 1 najpierw musimy pobrać plik xml z informacjami o wersji aplikacji.
            Update upd = GetUpdateXML(GetVersionFromStr(appInfo.version), appInfo.appname, out ver);

            appNameLabel.Text = appInfo.appfullname;

            if (upd != null) // jeżeli mamy plik zawierający informacje o plikach do pobrania to dostępna jest nowsza wersja programu.
            {
                // globalAppVersion is the same object as ver, set by GetUpdateXML. The details
                // link is offered only when the server sent a description.
                if (globalAppVersion.description != null)
                {
                    infoLabel.Text = LocRM.GetString("strNewVersionAvailableDetails"); 
                    updateInfoLabel.Visible = true;
                }
                else
                {
                    infoLabel.Text = LocRM.GetString("strNewVersionAvailable");
                    updateInfoLabel.Visible = false;
                }

                // Marks the button with the elevation shield, since clicking it may start
                // Updater.exe with the runas verb.
                SetShield();
                updateButton.Visible = true;
            }
            else // jeżeli nie pobraliśmy plików aktualizacji to najprawdopodobniej mamy do czynienia z ostatnią wersją plików programu. W
                // związku z tym informujemy o ostatniej wersji ale nie pozwalamy na dokonanie aktualizacji.
            {
                // In CHECK mode GetUpdateXML has already ended the process, so this branch runs
                // only in SILENT or NOSILENT.
                infoLabel.Text = LocRM.GetString("strNewVersionNotAvailable");
                SetShield();
                updateButton.Visible = true;
                updateButton.Enabled = false;

                if (SILENT_MODE == SILENT_MODE.SILENT) // w przypadku uruchomienia w trybie cichym program jeżeli nie znajdzie nowej wersji,
                // zostaje automatycznie zamknięty.
                {
                    Environment.Exit(500);
                }
            }
        }

        /* poprawna nazwa wersji dla bazy danych to:
         * 1.0.0.1 - powinno się pobrać sam element licząc od prawej - czyli 1
         * 2.3.3.2 - powinno się pobrać sam element licząc od prawej - czyli 2
         * 0.10.0.1 - powinno się pobrać sam element licząc od prawej - czyli 1
         */

        private int GetVersionFromStr(string versionStr)
        {
            // Only the last of four dot-separated parts is used. "1.2.3" has three parts and ends
            // the process, and a non-numeric last part such as "1.0.0.b" makes Convert.ToInt32
            // throw.
            string[] version = versionStr.Split('.');

            if (version.Length == 4)
            {
                return Convert.ToInt32(version[3]);
            }
            else
            {
                if (SILENT_MODE == SILENT_MODE.NOSILENT)
                {
                    MessageBox.Show(LocRM.GetString("strConfigFileGetNumberVersionProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Exits with 500 in every mode; the message box above appears only in NOSILENT.
                Environment.Exit(500);
                throw new Exception("Błąd przy pobieraniu numeru wersji z pliku konfiguracyjnego.");
            }
        }

        /// <summary>
        /// Win32 SendMessage, used here only to send BCM_SETSHIELD to the update button.
        /// </summary>
        [DllImport("user32")]
        private static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Button message that shows or hides the UAC shield icon; an lParam of 1 shows it.
        /// </summary>
        private const uint BCM_SETSHIELD = 0x0000160C;

        private void SetShield()
        {
            // The shield is drawn only by the system button renderer, so FlatStyle.System must be
            // set before the message is sent. Reading Handle creates the window handle if it does
            // not exist yet.
            updateButton.FlatStyle = FlatStyle.System;
            SendMessage(updateButton.Handle, BCM_SETSHIELD, 0, 1);
        }

        private void checkOsSystem() // w przypadku systemów Windows Vista, Windows 7, Windows 8 wymagane są specjalne uprawnienia do tego żeby móc
        // zapisywać pliki do podfolderów folderu Program Files. W związku z tym została wykonana funkcja, która sprawdza jaki system pracuje.
        // W przypadku systemów najnowszych zostaje włączona aktualizacja przez program dwuetapowy: najpierw sprawdzenie wersji a następnie
        // pobieranie aktualizacji przez program drugi z podniesionymi uprawnieniami.
        {
            // Only the Win32Windows and Win32NT platforms are examined. For example, version 6.1
            // gives "7", while 6.3 or a major version above 6 matches no case and leaves the
            // previous value.
            OperatingSystem osInfo = System.Environment.OSVersion;  
            Version version = osInfo.Version;  
            
            if (osInfo.Platform == PlatformID.Win32Windows)  
            {  
                switch (version.Minor)
                {  
                    case 0:  
                        operatingSystem = "95";  
                        break;  
                    case 10:
                        // Build 2222 separates 98 Second Edition from the first 98 release, which
                        // shares version 4.10.
                        if (version.Build == 2222)  
                            operatingSystem = "98SE";  
                        else operatingSystem = "98";  
                        break;  
                    case 90:  
                        operatingSystem = "Me";  
                        break;  
                }  
            }  
            else if (osInfo.Platform == PlatformID.Win32NT)
            {
                switch (version.Major)  
                {  
                    case 3:  operatingSystem = "NT 3.51";  
                        break;  
                    case 4:  
                        operatingSystem = "NT 4.0";  
                        break;  
                    case 5:  
                        if (version.Minor == 0)  
                        {  
                            operatingSystem = "2000";  
                        }  
                        else  
                        {  
                            operatingSystem = "XP";  
                        }  
                        break;  
                    case 6:  
                        if (version.Minor == 0)  
                        {  
                            operatingSystem = "Vista";  
                        }  
                        else if (version.Minor == 1)  
                        {  
                            operatingSystem = "7";  
                        }  
                        else if (version.Minor == 2)  
                        {  
                            operatingSystem = "8";  
                        }  
                        break;  
                }  
            }  
        }

        private bool canSaveFile() // funkcja sprawdza na jakim systemie pracuje program
        {
            checkOsSystem();
            // Write access is probed only on XP. Every other system, including unrecognised ones,
            // returns false, so RunUpdate asks for elevation.
            if (operatingSystem.CompareTo("XP") == 0)
            {
                try
                {
                    string pathApp = Application.StartupPath;
                    // Both the checker's own folder and the target install folder must accept a
                    // new file. A failure in either throws and yields false.
                    createFile(pathApp);

                    pathApp = appInfo.installpath;
                    createFile(pathApp);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else return false;
        }

        private static void createFile(string path) // aby zweryfikować czy można zapisać pliki w podanym folderze
        // próbujemy w tym katalogu utworzyć plik. Powinno się to udać pod warunkiem, że mamy odpowiednie prawa do zapisu plików w danym folderze.
        {
            // A leftover probe file is removed first so File.Create starts from nothing.
            if (File.Exists(Path.Combine(path, "it_test_file.txt")))
            {
                File.Delete(Path.Combine(path, "it_test_file.txt"));
            }
            // Any I/O or permission error here propagates to the caller, which is how canSaveFile
            // learns that the folder cannot be written.
            FileStream fs = File.Create(Path.Combine(path, "it_test_file.txt"), 1024);
            try
            {
                // Add some text to file
                byte[] title = new UTF8Encoding(true).GetBytes("test file.");
                fs.Write(title, 0, title.Length);
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }

            // Removes the probe so the folder is left as it was.
            if (File.Exists(Path.Combine(path, "it_test_file.txt")))
            {
                File.Delete(Path.Combine(path, "it_test_file.txt"));
            }
        }

        private void RunUpdate(int processID)
        {
            ProcessStartInfo psi = new ProcessStartInfo();

            // Write access is tested first so that elevation is requested only when the folders
            // cannot be written to.
            if (!canSaveFile())
            {
                psi.Verb = "runas"; // uruchamianie z wymaganiem wyniesienia uprawnień
            }

            psi.FileName = Path.Combine(Application.StartupPath, "Updater.exe");
            // Forwards this program's own arguments, each quoted, so Updater.exe receives the same
            // XML path, process ID, mode and language. For example, a.xml 42 NOSILENT becomes
            // "a.xml" "42" "NOSILENT" with a trailing space.
            psi.Arguments = GetCommandLineArgs(-1);

            try
            { 
                Process.Start(psi);
                Application.Exit();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Process.Start raises Win32Exception when the program cannot be started, for
                // instance when the elevation prompt is declined. Only NOSILENT shows a message.
                if (SILENT_MODE == SILENT_MODE.NOSILENT)
                {
                    MessageBox.Show(LocRM.GetString("strNotHavePermissionsToRunProgram"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Application.Exit();
            }
        }

        /// <summary>
        /// Queries the server in two steps: first the newest version number for appName, then, only
        /// if it is newer than lastversion, the list of files to fetch. It returns that list, or
        /// null when already up to date. Network or parse failures exit with 500, and CHECK mode
        /// exits with 200 or 500 instead of returning.
        /// </summary>
        public static Update GetUpdateXML(int lastversion, String appName, out AppVersion ver)
        {
            ver = new AppVersion();
            try
            {
                // The configured link is rewritten to the update_info4 endpoint and given the
                // program name and current version. For example, appName "App" and 7 end in
                // update_info4?program=App&lastversion=7.
                string verURL = updateInfoLink.Replace("update_info", "update_info4") + "?program=" + appName + "&lastversion=" + lastversion.ToString();                

                var request = WebRequest.Create(verURL) as HttpWebRequest;

                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream());
                    XmlSerializer xmlSer = new XmlSerializer(typeof(AppVersion));
                    ver = (AppVersion)xmlSer.Deserialize(sr);
                    // Kept for processUpdate and the details dialog, which both read its
                    // description.
                    globalAppVersion = ver;
                    sr.Close();
                }
            }
            catch (Exception)
            {
                if (SILENT_MODE == SILENT_MODE.NOSILENT)
                {
                    MessageBox.Show(LocRM.GetString("strErrorGetInfoAboutNewVersion"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Environment.Exit(500);
            }
            
            // Worked case: a server version of 9 against a local 7 fetches the file list, while a
            // server version of 7 or lower returns null.
            if (ver.version > lastversion)
            {
                try
                {
                    // The file-list request names both versions, for example
                    // get_update3?program=App&version=9&lastversion=7.
                    string updateURL = updateGetLink.Replace("get_update", "get_update3") + "?program=" + appName + "&version=" + ver.version.ToString() + "&lastversion=" + lastversion.ToString();

                    var request = WebRequest.Create(updateURL) as HttpWebRequest;

                    using (var response = request.GetResponse() as HttpWebResponse)
                    {
                        StreamReader sr = new StreamReader(response.GetResponseStream());
                        XmlSerializer xmlSer = new XmlSerializer(typeof(Update));
                        Update upd = (Update)xmlSer.Deserialize(sr);
                        sr.Close();

                        if (SILENT_MODE == SILENT_MODE.CHECK) // jeżeli jesteśmy w trybie CHECK - czyli chcemy sprawdzić jedynie czy istnieje nowa wersja
                            // programu to powinniśmy zamknąć program z odpowiednim kodem.
                        {
                            // 200 tells the caller that an update exists. The file list is fetched
                            // first, so if that second request fails the result is still 500.
                            Environment.Exit(200);
                        }
                        return upd;
                    }
                }
                catch (Exception e)
                {
                    if (SILENT_MODE == SILENT_MODE.NOSILENT)
                    {
                        MessageBox.Show(LocRM.GetString("strErrorGetNewVersionFilesList"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    Environment.Exit(500);
                    throw new Exception("Problem z pobraniem listy plików nowej wersji.", e);
                }

            }
            else
            {
                if (SILENT_MODE == SILENT_MODE.CHECK) // jeżeli jesteśmy w trybie CHECK - czyli chcemy sprawdzić jedynie czy istnieje nowa wersja
                    //programu to powinniśmy zamknąć program z odpowiednim kodem.
                {
                    Environment.Exit(500);
                }
            }
            return null;
        }

        /// <summary>
        /// Deserializes the given file into ConfigFile. Any error, including a missing file, shows
        /// a message in NOSILENT and exits with 500.
        /// </summary>
        public static ConfigFile GetConfigFile(String file)
        {
            try
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(ConfigFile));
                TextReader xmlRdr = new StreamReader(file);
                ConfigFile config = (ConfigFile)xmlSer.Deserialize(xmlRdr);
                xmlRdr.Close();

                return config;
            }
            catch (Exception e)
            {
                if (SILENT_MODE == SILENT_MODE.NOSILENT)
                {
                    MessageBox.Show(LocRM.GetString("strReadConfigDataProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }

                Environment.Exit(500);
                throw new Exception("Błąd w trakcie odczytu danych konfiguracyjnych", e);
            }
        }

        /// <summary>
        /// Follows the same pattern as GetConfigFile, for the application XML named on the command
        /// line.
        /// </summary>
        public static ApplicationInfo GetAppInfo(String file)
        {
            try
            {
                XmlSerializer appXmlSer = new XmlSerializer(typeof(ApplicationInfo));
                TextReader appXmlRdr = new StreamReader(file);
                ApplicationInfo appInfo = (ApplicationInfo)appXmlSer.Deserialize(appXmlRdr);
                appXmlRdr.Close();

                return appInfo;
            }
            catch (Exception e)
            {
                if (SILENT_MODE == SILENT_MODE.NOSILENT)
                {
                    MessageBox.Show(LocRM.GetString("strReadXmlFileProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }

                Environment.Exit(500);
                throw new Exception("Błąd w trakcie odczytu pliku xml", e);
            }
        }

        private string GetCommandLineArgs(int count) // funkcja służąca do generowania argumentów z linii poleceń przekazywanych 
            // programowi Updater do wykonania ze strony programu głównego - programu pobierającego informacje o plikach do pobrania
        {
            string result = string.Empty;
            String[] args = Environment.GetCommandLineArgs();
            
            // A count of 0 returns only the executable path. Any other value, such as the -1 used
            // by RunUpdate, returns every later argument wrapped in quotes with a trailing space.
            if (count == 0)
            {
                return args[0];
            }
            else
            {
                for (int i = 1; i < args.Length; i++)
                {
                    result += "\"" + args[i] + "\" ";
                }
            }

            return result;
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            RunUpdate(processID);
        }
        
        private void CheckInternetConnection()
        {

                // With no connection, NOSILENT shows a message and SILENT or CHECK exit quietly,
                // all with 500. FROMFILE carries on, so Updater.exe can still be started.
                if (!ConnectionExists())
                {
                    if (SILENT_MODE == SILENT_MODE.NOSILENT)
                    {
                        MessageBox.Show(LocRM.GetString("strConnectToServerProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(500);
                    }
                    else if (SILENT_MODE != SILENT_MODE.FROMFILE)
                    {
                        Environment.Exit(500);
                    }
                }

        }

        private bool ConnectionExists()
        {
            try
            {
                // A successful TCP connect to port 80 on the fixed server counts as being online.
                // Any exception, such as a failed name lookup or a refused connection, returns
                // false.
                TcpClient clnt = new TcpClient("lanrovex.example", 80);
                clnt.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void updateInfoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Dropped while the modal details dialog is open, because this top-most form could
            // otherwise cover it, and restored once the dialog closes.
            TopMost = false;
            // globalAppVersion is set here because the link is shown only after a successful
            // version request.
            Form form = new UpdateDetails(globalAppVersion);
            form.ShowDialog();
            form.Dispose();
            TopMost = true;
        }
    }
}
