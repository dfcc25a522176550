/*
 * A Windows Forms updater that brings a host application, described by an XML file named on the
 * command line, up to the newest version. It either downloads the update from a server or unpacks
 * it from a local archive, checks each file's SHA-1, copies the files into the install folder and
 * rewrites the fourth part of the stored version. The constructor reads the language and mode
 * arguments and loads encrypted server settings into static fields. The form's Shown event then
 * runs startBtn_Click, which first lets the updater update itself and then updates the
 * application. Downloads run one file at a time on backgroundWorkerDownload while the UI thread
 * keeps pumping messages. State moves between the two threads through static fields such as host,
 * protocol, downloadedLength, updateFilesSize and CancelApp. Most failures are written to
 * logfile.txt, shown in a message box, and end the process through Environment.Exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.NetworkInformation;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Globalization;
using System.Resources;
using System.Diagnostics;

namespace Updater
{
    public class MainForm : Form
    {
        /// <summary>
        /// Server base address used to build every download URL. It is first decrypted from
        /// config.xml and is replaced whenever a received Update carries a non-empty serverURL.
        /// </summary>
        public static string host;
        public static string user;
        public static string pass;
        /// <summary>
        /// Set only by GetUpdateXML, and only when the file list carries a non-empty value. The
        /// download worker uses HTTP when this equals "HTTP" and FTP for any other value, including
        /// null.
        /// </summary>
        public static string protocol;
        /// <summary>
        /// Base URL for version queries. Every "update_info" inside it is replaced by
        /// "update_info4" before a request is sent.
        /// </summary>
        public static string updateInfoLink;
        /// <summary>
        /// Base URL for the start, progress and end notifications. Each notification replaces
        /// "get_update" in it with its own endpoint name.
        /// </summary>
        public static string updateGetLink;
        /// <summary>
        /// Path of the update archive. It is filled only in FROMFILE mode, from the open dialog in
        /// the constructor, and is read later by UpdateApplicationFromFile.
        /// </summary>
        public string archiveFilename;
        /// <summary>
        /// Mode taken from the fourth command-line argument. When that argument is missing or
        /// unrecognised, the field keeps the enum's default value.
        /// </summary>
        private static SILENT_MODE SILENT_MODE;
        public static String AppTitle = "Aktualizacja programu";
        /// <summary>
        /// Total size of the update in bytes, taken from Update.updateSize. A value of 0 means the
        /// size is unknown, and the worker then reports progress without a percentage.
        /// </summary>
        public static long updateFilesSize = 0;
        /// <summary>
        /// Running byte count for the whole process, summed over all files and all download passes;
        /// no shown code resets it. The download worker uses it for the percentage and for progress
        /// notifications.
        /// </summary>
        public static long downloadedLength = 0;
        /// <summary>
        /// Value of downloadedLength when the last progress notification was sent. A new
        /// notification goes out once more than 1 MiB has arrived since then.
        /// </summary>
        public static long lastProgressDownloadLength = 0;
        /// <summary>
        /// Key passed to Crypto.DecryptStringAES to decrypt each value read from config.xml.
        /// </summary>
        private static string sharedSecret = "SHARED_SECRET_PLACEHOLDER";
        /// <summary>
        /// Set by MainForm_FormClosing. The download loops, the worker and the archive unpacking
        /// all poll it and abort when it becomes true.
        /// </summary>
        public static bool CancelApp = false;
        public static bool CanCancel = true;
        /// <summary>
        /// Latest file list received from the server. DisplayErrorInfo and the progress
        /// notification read it, so it must be assigned before either of them runs.
        /// </summary>
        public static Update updateInfo = null;
        /// <summary>
        /// Application info loaded by the constructor. Its version string is sent as lastversion in
        /// every notification URL.
        /// </summary>
        public static ApplicationInfo appInfoGlobal;
        /// <summary>
        /// Looks up localized strings for the current thread's UI culture. For that reason the
        /// culture is set on every thread before that thread reads a string.
        /// </summary>
        private static ResourceManager LocRM = new ResourceManager("Updater.UpdaterStr", typeof(MainForm).Assembly);
        /// <summary>
        /// Culture name applied to the UI thread in the constructor and to the worker thread in
        /// DoWork.
        /// </summary>
        public static String cultureInfo = "pl-PL";

        public MainForm()
        {
            // Argument layout: [0] is the executable, [1] the path of the application's XML file,
            // [3] the mode and [4] the language. The mode is read only when there are 4 or 5
            // arguments, and the language only when there are exactly 5. This means [3] and [4]
            // are indexed only when they exist.
            String[] commandArgs = Environment.GetCommandLineArgs();
            if (commandArgs.Length == 4 || commandArgs.Length == 5)
            {
                // CompareTo is a culture-aware, case-sensitive comparison, so "silent" matches
                // none of the three modes.
                if (commandArgs[3].CompareTo("SILENT") == 0)
                    SILENT_MODE = SILENT_MODE.SILENT;
                else if (commandArgs[3].CompareTo("NOSILENT") == 0)
                    SILENT_MODE = SILENT_MODE.NOSILENT;
                else if (commandArgs[3].CompareTo("FROMFILE") == 0)
                    SILENT_MODE = SILENT_MODE.FROMFILE;
            }

            if (commandArgs.Length == 5)
            {
                // With five arguments, an unrecognised language code keeps the current value. On a
                // first run that value is the static initial "pl-PL".
                if (commandArgs[4].CompareTo("EN") == 0)
                    cultureInfo = "en-GB";
                else if (commandArgs[4].CompareTo("DE") == 0)
                    cultureInfo = "de-DE";
                else if (commandArgs[4].CompareTo("PL") == 0)
                    cultureInfo = "pl-PL";
            }
            else
            {
                cultureInfo = "pl-PL";
            }

            // The culture has to be set before the first LocRM lookup, so that AppTitle and every
            // later message use the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfo);

            AppTitle = LocRM.GetString("strAppTitle");


            // The connection check relies on SILENT_MODE, which is why it runs after argument
            // parsing. It runs before InitializeComponent, so a failed check exits before the form
            // is built.
            CheckInternetConnection();
            InitializeComponent();
            
            // In FROMFILE mode the archive is chosen before the form appears. Cancelling the
            // dialog ends the process with exit code 0.
            if (SILENT_MODE == SILENT_MODE.FROMFILE)
            {
                DialogResult openDialogResult = openArchiveDialog.ShowDialog();
                this.StartPosition = FormStartPosition.CenterScreen;

                if (openDialogResult == DialogResult.OK)
                {
                    archiveFilename = openArchiveDialog.FileName;
                }
                else
                { Environment.Exit(0); }

            }

            // config.xml is read from the updater's own folder. Values s1 to s5 are decrypted, in
            // that order, into host, user, pass, updateInfoLink and updateGetLink. GetConfigFile
            // exits the process if the file cannot be read.
            ConfigFile config = GetConfigFile(System.IO.Path.Combine(Application.StartupPath, "config.xml"));

            host = Crypto.DecryptStringAES(config.s1, sharedSecret);
            user = Crypto.DecryptStringAES(config.s2, sharedSecret);
            pass = Crypto.DecryptStringAES(config.s3, sharedSecret);
            updateInfoLink = Crypto.DecryptStringAES(config.s4, sharedSecret);
            updateGetLink = Crypto.DecryptStringAES(config.s5, sharedSecret);

            // Fewer than three arguments means that no application XML path was passed, so the
            // updater refuses to run.
            if (commandArgs.Length < 3)
            {
                TopMost = false;
                MessageBox.Show(LocRM.GetString("strStartAppByAnotherProgram"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            if (SILENT_MODE == SILENT_MODE.FROMFILE)
            {
                infoLabel.Text = LocRM.GetString("strUpdateFromFile");
            }

            // GetAppInfo exits the process if this XML file cannot be read. It also falls back to
            // the XML file's folder when the stored install path does not exist.
            ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);

           

            appInfoGlobal = appInfo;
            
            
            appNameLabel.Text = appInfo.appfullname;           
        }

        /// <summary>
        /// Shows CloseAppForm modally for the target application. A result of Abort or Cancel ends
        /// the process with code 0; any other result lets the caller continue. UpdateApplication
        /// calls this only after the downloaded files pass verification and before it copies them,
        /// so cancelling here leaves the installed files untouched.
        /// </summary>
        public void CloseApp()
        {
            String[] commandArgs = Environment.GetCommandLineArgs();
            ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);
            DialogResult result = DialogResult.Cancel;

            appNameLabel.Text = appInfo.appfullname;

            try
            {
                Form closeForm = new CloseAppForm(appInfo);
                result = closeForm.ShowDialog();
            }
            catch (Exception ex)
            {
                // If the dialog itself fails to open, the error is logged and the process exits
                // with -1.
                UpdateLog(ex.ToString());

                TopMost = false;
                MessageBox.Show(LocRM.GetString("strCloseUpdateAppProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            if ((result == DialogResult.Abort) || (result == DialogResult.Cancel))
            {
                TopMost = false;
                MessageBox.Show(LocRM.GetString("strCancelUpdate"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Refresh repaints the label at once, because callers run long synchronous work on the UI
        /// thread without pumping messages.
        /// </summary>
        public void setText(string message)
        {
            label1.Text = message;
            label1.Refresh();
            Thread.Sleep(1);
        }

        /// <summary>
        /// Each call repaints the bar and pauses for 100 ms, so that every step shows before the
        /// next blocking operation starts.
        /// </summary>
        public void setProgressValue(int value)
        {
            progressBarGlobal.Value = value;
            progressBarGlobal.Refresh();
            Thread.Sleep(100);
        }

        /// <summary>
        /// Skipped in FROMFILE mode because no server is needed there. Otherwise, if
        /// Updater.ConnectionExists returns false, the process ends with code 0 after showing a
        /// message.
        /// </summary>
        private void CheckInternetConnection()
        {
            if (SILENT_MODE != SILENT_MODE.FROMFILE)
            {
                if (!Updater.ConnectionExists())
                {
                    TopMost = false;
                    MessageBox.Show(LocRM.GetString("strConnectToServerProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
            }
        }


        public bool UpdateSelf()
        {
            try
            {
                Application.DoEvents();

                ApplicationInfo appInfo = GetAppInfo(System.IO.Path.Combine(Application.StartupPath, "app.xml"));

                AppVersion resultVersion;
                // The result is also stored in the static field, because DisplayErrorInfo and the
                // progress notifications read MainForm.updateInfo rather than this local.
                Update updateInfo = GetUpdateXML(GetVersionFromStr(appInfo.version), appInfo.appname, out resultVersion);
                MainForm.updateInfo = updateInfo;

                if (updateInfo != null)
                {



                    setText(LocRM.GetString("strUpdateUpdater"));
                    setProgressValue(5);
                    Thread.Sleep(1000);
                    setText(LocRM.GetString("strGetProgramFiles") +  " \"" + appInfo.appname+"\"");
                    setProgressValue(10);

                    // Up to five download passes. Each pass after the first fetches the file list
                    // again, and DownloadFiles skips files whose hash already matches. Example: if
                    // verification fails after passes 1 to 4 and succeeds after pass 5, the loop
                    // ends with i equal to 5. The recheck below then succeeds, and copying
                    // continues.
                    int i = 0;
                    do
                    {
                        if (i > 0)
                        {                            
                            updateInfo = GetUpdateXML(GetVersionFromStr(appInfo.version), appInfo.appname, out resultVersion);
                        }
                        if (updateInfo.serverURL != "" && updateInfo.serverURL != null)
                            host = updateInfo.serverURL;
                        DownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                        i++;
                        if (CancelApp == true)
                            break;
                    }
                    while ((CheckDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo) == false) && i < 5);

                    // CancelUpdate deletes the temporary folder and exits, so nothing after this
                    // point runs for a cancelled update.
                    if (CancelApp == true)
                        CancelUpdate(updateInfo, resultVersion);

                    // i equal to 5 alone does not mean failure, because the fifth pass may have
                    // succeeded. The checksum test is therefore run again to tell the two cases
                    // apart.
                    if (i == 5 && CheckDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo) == false)
                    {
                        String text = LocRM.GetString("strFileCheckSumError");
                        UpdateLog("Problem z suma kontrolna plików pobieranych w czasie update'u.");
                        setText(text);
                        throw new Exception(text);
                    }

                    setText(LocRM.GetString("strCopyingFiles"));
                    setProgressValue(70);

                    CopyDownloadFiles(appInfo, System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                    appInfo.version = GenerateNewVersionStr(resultVersion.version.ToString(), appInfo.version);
                    SaveAppInfo(appInfo, System.IO.Path.Combine(Application.StartupPath, "app.xml"));

                    setText(LocRM.GetString("strDeleteTempFiles"));
                    setProgressValue(90);
                    DeleteDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception(LocRM.GetString("strUpdateUpdaterProblem"), ex);
            }
        }

        private string GenerateNewVersionStr(string newversion, string oldVersion)
        {
            string[] parts = oldVersion.Split('.');

            parts[3] = newversion;
            return String.Join(".",parts);
        }


        /// <summary>
        /// Reads the whole file into memory and builds a 40-character lowercase hex string. Each
        /// byte is formatted as uppercase hex, lowercased and padded to two digits; for example,
        /// 0x0A becomes "A", then "a", then "0a". Callers compare the result with File.sha1 using a
        /// case-sensitive comparison, so the expected hashes must be lowercase. A missing file
        /// makes ReadAllBytes throw.
        /// </summary>
        public static string GetSHA1Hash(string filename)
        {
            string hex = "";
            string buff = "";
            byte[] ch = System.IO.File.ReadAllBytes(filename);
            byte[] hash = SHA1.Create().ComputeHash(ch);

            
            foreach (byte h in hash)
            {
                buff = h.ToString("X").ToLower();
                hex += (buff.Length == 1 ? "0" : "") + buff;
            }

            return hex;
        }

        /// <summary>
        /// Produces the same lowercase, zero-padded hex as GetSHA1Hash, but from an MD5 digest,
        /// which gives 32 characters.
        /// </summary>
        public static string GetMD5Hash(string filename)
        {
            string hex = "";
            string buff = "";
            byte[] ch = System.IO.File.ReadAllBytes(filename);
            byte[] hash = MD5.Create().ComputeHash(ch);


            foreach (byte h in hash)
            {
                buff = h.ToString("X").ToLower();
                hex += (buff.Length == 1 ? "0" : "") + buff;
            }

            return hex;
        }

        /// <summary>
        /// Deserializes an Update from a local XML file. On any failure it logs, shows a message
        /// and exits with -1. Environment.Exit does not return, so the throw that follows only
        /// gives the method a value on every path for the compiler. The same pattern ends the other
        /// readers and writers below.
        /// </summary>
        public static Update GetUpdateFile(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Update));

                TextReader reader = new StreamReader(file);
                Update update = (Update)serializer.Deserialize(reader);
                reader.Close();

                return update;
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strReadUpdateFileProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Błąd w trakcie odczytu pliku z danymi upadte'u.", ex);
            }
        }

        /// <summary>
        /// Same read-or-exit pattern as GetUpdateFile, but for the ConfigFile type.
        /// </summary>
        public static ConfigFile GetConfigFile(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigFile));

                TextReader reader = new StreamReader(file);
                ConfigFile config = (ConfigFile)serializer.Deserialize(reader);
                reader.Close();

                return config;
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strReadConfigFileError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Błąd w trakcie odczytu danych konfiguracyjnych.", ex);
            }
        }

        /// <summary>
        /// After reading the file, an installpath that does not exist is replaced with the XML
        /// file's own folder. For example, a file at C:\App\app.xml with a stale path yields
        /// C:\App.
        /// </summary>
        public static ApplicationInfo GetAppInfo(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationInfo));

                TextReader reader = new StreamReader(file);
                ApplicationInfo appInfo = (ApplicationInfo)serializer.Deserialize(reader);
                reader.Close();

                if (!Directory.Exists(appInfo.installpath))
                {
                    appInfo.installpath = Path.GetDirectoryName(file);
                }

                return appInfo;
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strReadXmlFileProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Błąd w trakcie odczytu pliku xml.", ex);
            }
        }


        /// <summary>
        /// Reads the same Update type as GetUpdateFile and differs only in the message it shows on
        /// failure.
        /// </summary>
        public static Update GetFilesList(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Update));

                TextReader reader = new StreamReader(file);
                Update filesList = (Update)serializer.Deserialize(reader);
                reader.Close();

                return filesList;
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strReadXmlFilesListProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Błąd w trakcie odczytu listy z pliku xml.", ex);
            }
        }

        public static void SaveAppInfo(ApplicationInfo appInfo, string filename)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationInfo));
                // Passing false as the append flag makes StreamWriter overwrite the file instead
                // of adding to it.
                TextWriter writer = new StreamWriter(filename, false);
                serializer.Serialize(writer, appInfo);
                writer.Close();
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strSaveAppXmlError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Błąd w trakcie zapisu pliku xml z danymi aplikacji.", ex);
            }
        }

        /// <summary>
        /// Asks the version endpoint whether anything newer than lastversion exists. Any exception,
        /// including a network failure, returns false, so a failed check ends the update chain
        /// quietly. startBtn_Click calls this after a successful update to decide whether to launch
        /// another round for the next version.
        /// </summary>
        public static bool HasMoreUpdates(int lastversion, string appName)
        {
            AppVersion resultVersion = new AppVersion();
            try
            {
                String getInfoUrl = updateInfoLink.Replace("update_info", "update_info4") + "?program=" + appName + "&lastversion=" + lastversion.ToString();
                HttpWebRequest httpInfoReq;
                // Create and post http web request. This returns the response from server.
                httpInfoReq = (HttpWebRequest)WebRequest.Create(getInfoUrl);
                using (HttpWebResponse httpResponse = (HttpWebResponse)httpInfoReq.GetResponse())
                {
                    StreamReader versionReader = new StreamReader(httpResponse.GetResponseStream());
                    XmlSerializer infoSerializer = new XmlSerializer(typeof(AppVersion));
                    resultVersion = (AppVersion)infoSerializer.Deserialize(versionReader);
                    versionReader.Close();
                }
                Application.DoEvents();
            }
            catch (Exception)
            {
               return false;
            }
   
            if (resultVersion.version > lastversion)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Makes two requests. The first reads the newest version number into ver. Only if that
        /// number is greater than lastversion does a second request fetch the file list, and a
        /// non-empty protocol from that list is copied into the static field. The method returns
        /// null when no newer version exists. A failure in either request logs, shows a message and
        /// exits the process, so the caller never sees an exception from it.
        /// </summary>
        public static Update GetUpdateXML(int lastversion, string appName, out AppVersion ver)
        {
            ver = new AppVersion();
            Update result = null;
            try
            {
                String getInfoUrl = updateInfoLink.Replace("update_info", "update_info4") + "?program=" + appName + "&lastversion=" + lastversion.ToString();
                HttpWebRequest httpInfoReq;
                // Create and post http web request. This returns the response from server.
                httpInfoReq = (HttpWebRequest)WebRequest.Create(getInfoUrl);
                using (HttpWebResponse httpResponse = (HttpWebResponse)httpInfoReq.GetResponse())
                {
                    StreamReader versionReader = new StreamReader(httpResponse.GetResponseStream());
                    XmlSerializer infoSerializer = new XmlSerializer(typeof(AppVersion));
                    ver = (AppVersion)infoSerializer.Deserialize(versionReader);
                    versionReader.Close();
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(LocRM.GetString("strErrorGetInfoAboutNewVersion"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }

            if (ver.version > lastversion)
            {
                try
                {
                    // The file-list request uses a fixed base address, not one derived from
                    // updateGetLink or host.
                    String getFilesUrl = "http://update.example/get_update4.php?program=" + appName + "&version=" + ver.version.ToString() + "&lastversion=" + lastversion.ToString();

                    HttpWebRequest httpFilesReq;
                    // Create and post http web request. This returns the response from server.
                    httpFilesReq = (HttpWebRequest)WebRequest.Create(getFilesUrl);
                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpFilesReq.GetResponse())
                    {
                        // Gets the http respone from server.

                        StreamReader reader = new StreamReader(httpResponse.GetResponseStream());
                        XmlSerializer serializer1 = new XmlSerializer(typeof(Update));



                        result = (Update)serializer1.Deserialize(reader);
                        if (result.protocol != "" && result.protocol != null)
                            protocol = result.protocol;
                        reader.Close();

                        return result;
                    }
                }
                catch (Exception ex)
                {
                    UpdateLog(ex.ToString());
                    MessageBox.Show(LocRM.GetString("strErrorGetNewVersionFilesList"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                    throw new Exception("Problem z pobraniem listy plików nowej wersji", ex);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Appends to logfile.txt in the startup folder, creating the file if needed. Each entry is
        /// a timestamp line, the message and a blank line. If the log cannot be written, the
        /// process exits with -1, so a logging failure inside another handler also ends the run.
        /// </summary>
        public static void UpdateLog(string messageText)
        {
            try
            {
                StreamWriter sw;
                string filename = System.IO.Path.Combine(Application.StartupPath, "logfile.txt");
                if (!System.IO.File.Exists(filename))
                {
                    sw = new StreamWriter(filename);
                }
                else
                {
                    sw = System.IO.File.AppendText(filename);
                }

                sw.WriteLine(DateTime.Now);
                sw.WriteLine(messageText);
                sw.WriteLine();
                sw.Close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(LocRM.GetString("strSaveLogFileProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Brak dostępu do pliku z logami.", ex);
            }

        }


        



        /// <summary>
        /// Each file goes to destDirectory\destpath\filename. A file already there with a matching
        /// SHA-1 is skipped, so retry passes fetch only missing or damaged files. A mismatched file
        /// is deleted first. GetFileFromFTP blocks until the worker finishes, so files download one
        /// after another.
        /// </summary>
        public void DownloadFiles(string destDirectory, Update update)
        {
            foreach (File f in update.filesList)
            {

                if(System.IO.File.Exists(Path.Combine(Path.Combine(destDirectory,f.destpath),f.filename)))
                {
                    if (GetSHA1Hash(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename)).CompareTo(f.sha1) == 0)
                        continue;
                    else
                        System.IO.File.Delete(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename));
                }

                GetFileFromFTP(Path.Combine(destDirectory, f.destpath), f);
            }
        }

        /// <summary>
        /// Stops at the first file whose hash differs, logs its path and returns false. An empty
        /// list returns true. A missing file is not reported as false, because GetSHA1Hash throws
        /// when the file does not exist.
        /// </summary>
        public static bool CheckDownloadFiles(string destDirectory, Update update)
        {
            foreach (File f in update.filesList)
            {
                if (GetSHA1Hash(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename)).CompareTo(f.sha1) != 0)
                {
                    UpdateLog("CheckSumError for: " + Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename));
                    return false;
                }
                Application.DoEvents();
            }
            return true;
        }

        /// <summary>
        /// Copies each downloaded file from the temporary tree to the same relative place under
        /// installpath, creating folders as needed. Non-executables are overwritten in place. For
        /// an executable, the installed copy is first renamed with an "_old" suffix, for example
        /// app.exe to app.exe_old. Any earlier _old file is deleted first, because File.Move fails
        /// when its target already exists.
        /// </summary>
        public static void CopyDownloadFiles(ApplicationInfo appInfo, string destDirectory, Update update)
        {
            foreach (File f in update.filesList)
            {
                if (!Directory.Exists(Path.Combine(appInfo.installpath, f.destpath)))
                {
                    Directory.CreateDirectory(Path.Combine(appInfo.installpath, f.destpath));
                }

                if (f.isexe == false)
                {
                    System.IO.File.Copy(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename), Path.Combine(Path.Combine(appInfo.installpath, f.destpath), f.filename),true);
                }
                else
                {//W przypadku plików wykonywalnych, zapisujemy stary plik, aby zresetować go w przypadku braku zakończenia update'u
                    string path = Path.Combine(Path.Combine(appInfo.installpath, f.destpath), f.filename);

                    if (System.IO.File.Exists(path + "_old"))
                        System.IO.File.Delete(path + "_old");

                    if (System.IO.File.Exists(path) == true)
                    {
                        System.IO.File.Move(path, path + "_old");
                    }

                    System.IO.File.Copy(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename), path, true);
                }
                Application.DoEvents();
            }
        }

          /// <summary>
          /// Deletes every listed file that exists and then removes the whole temporary folder
          /// recursively. Directory.Delete throws if that folder is already gone.
          /// </summary>
          public static void DeleteDownloadFiles(string destDirectory, Update update)
        {

            foreach (File f in update.filesList)
            {
                if (System.IO.File.Exists(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename)))
                    System.IO.File.Delete(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename));
                Application.DoEvents();
            }

            Directory.Delete(destDirectory, true);
        }
 
        /// <summary>
        /// Removes the files named in deleteFilesList, relative to destDirectory, which callers
        /// pass as the install folder. Files that are not present are skipped.
        /// </summary>
        public static void DeleteFiles(string destDirectory, Update update)
        {

            foreach (File f in update.deleteFilesList)
            {
                string file = "";
                if (System.IO.File.Exists(Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename)))
                {
                    file = Path.Combine(Path.Combine(destDirectory, f.destpath), f.filename);
                    System.IO.File.Delete(file);
                }
                Application.DoEvents();
            }


        }
        
        /// <summary>
        /// Starts the worker for one file and pumps messages until it finishes. The download is
        /// therefore synchronous for the caller while the form stays responsive. Download errors
        /// are handled inside the worker by exiting, so the value returned here is true on every
        /// path.
        /// </summary>
        public bool GetFileFromFTP(string destDirectory, File f)
        {
            WorkerArgument workerArg = new WorkerArgument(f, destDirectory);
            backgroundWorkerDownload.RunWorkerAsync(workerArg);
            while(backgroundWorkerDownload.IsBusy)
            {
                Application.DoEvents();
            }

            return true;
        }


        /// <summary>
        /// Runs the same flow as the Shown event, with null event arguments.
        /// </summary>
        private void startUpdate()
        {
            startBtn_Click(this, null);
        }

        /// <summary>
        /// Wired to both the button's Click and the form's Shown event, so it runs as soon as the
        /// form appears. Outside FROMFILE mode it first runs UpdateSelf; if the updater changed, it
        /// starts itself again with the values from Updater.GetCommandLineArgs and exits. It then
        /// updates the application. After a successful update it either relaunches for the next
        /// available version or reports success and optionally restarts the application. Every path
        /// ends with Environment.Exit.
        /// </summary>
        private void startBtn_Click(object sender, EventArgs e)
        {
            if (SILENT_MODE != SILENT_MODE.FROMFILE)
            {
                startBtn.Enabled = false;

                try
                {
                    bool result = UpdateSelf();
                    if (result)
                    {
                        Process.Start(Updater.GetCommandLineArgs(0), Updater.GetCommandLineArgs(-1));
                        Environment.Exit(0);
                    }
                }
                catch (Exception ex)
                {
                    UpdateLog(ex.ToString());
                    MessageBox.Show(this, LocRM.GetString("strAfterUpdateUpdaterProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                    throw new Exception("Problem przy aktualizacji Updatera.", ex);
                }
            }
             try
            {
                bool result;
                if (SILENT_MODE == SILENT_MODE.FROMFILE)
                {
                  result  = UpdateApplicationFromFile();
                }
                else 
                {
                  result = UpdateApplication();
                }
                if (result)
                {
                    String[] commandArgs = Environment.GetCommandLineArgs();
                    ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);
                    // A successful update can still leave newer versions on the server. In that
                    // case a new updater process is started for the next step, instead of showing
                    // the success message.
                    if (HasMoreUpdates(GetVersionFromStr(appInfo.version), appInfo.appname))
                    {
                        setText(LocRM.GetString("strEndUpdate"));
                        Application.DoEvents();
                        Thread.Sleep(500);
                        Process.Start(Updater.GetCommandLineArgs(0), Updater.GetCommandLineArgs(-1));
                        Environment.Exit(0);
                    }
                    else
                    {
                        setText(LocRM.GetString("strEndUpdate"));
                        Application.DoEvents();
                        Thread.Sleep(500);
                        TopMost = false;
                        MessageBox.Show(this, LocRM.GetString("strEndUpdateSuccess"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // With UseShellExecute set to false, FileName must name an executable
                        // directly. It is built from installpath and exename. A failure to start
                        // is reported but does not change the exit code.
                        if (appInfo.restart)
                        {
                            try
                            {
                                System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo();
                                startInfo.FileName = System.IO.Path.Combine(appInfo.installpath, appInfo.exename);
                                startInfo.LoadUserProfile = true;
                                startInfo.UseShellExecute = false;
                                System.Diagnostics.Process.Start(startInfo);
                            }
                            catch (Exception)
                            {
                                MessageBox.Show(LocRM.GetString("strRestartAppProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                // Reached both after success and when the update returned false, so the process
                // always ends here with code 0 unless an exception occurred.
                Environment.Exit(0);

            }
            catch (Exception ex)
            {
                UpdateLog(ex.ToString());
                MessageBox.Show(this, LocRM.GetString("strUpdateAppProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                throw new Exception("Problem przy aktualizacji programu.", ex);
            }
        }
        public bool UpdateApplicationFromFile()
        {
            label1.Text = LocRM.GetString("strUpdateProgress");
            Application.DoEvents();

            String[] commandArgs = Environment.GetCommandLineArgs();
            if (commandArgs.Length < 3)
            {
                MessageBox.Show(LocRM.GetString("strNoParamsError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
           
            ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);
            // The updater's own app.xml supplies the version that checkUpdaterVersion compares
            // with the archive's requirement.
            ApplicationInfo updaterInfo = GetAppInfo(System.IO.Path.Combine(Application.StartupPath, "app.xml"));

            // Called only for its validation: a version string without exactly four parts exits
            // the process here, before anything is unpacked.
            GetVersionFromStr(appInfo.version);
            
            string filePath = Path.Combine(appInfo.installpath, "updateFromFile");

            // Any leftover folder from an earlier run is removed so that stale files cannot mix
            // with the new archive's contents.
            if (Directory.Exists(filePath))
                Directory.Delete(filePath,true);

            // Cleared so that the message boxes from the checks are not hidden behind the form. It
            // is set back to true on the success path.
            TopMost = false;
            Directory.CreateDirectory(filePath);

            

            try
            {                             
                //Rozpakowanie pliku do katalogu aktualizacji
               UnpackUpdateFile(archiveFilename, filePath);

                progressBarGlobal.Style = ProgressBarStyle.Marquee;
                progressBarGlobal.MarqueeAnimationSpeed = 30;
                label1.Text = LocRM.GetString("strInstallUpdate");
                Application.DoEvents();
                
                

                if (!System.IO.File.Exists(Path.Combine(appInfo.installpath, "updateFromFile\\files.xml")))
                {
                    UpdateLog("Problem przy rozpakowywaniu aktualizacji z pliku. Niepełne archiwum.");
                    MessageBox.Show(LocRM.GetString("strNotFullArchiveProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);

                    throw new Exception("Problem przy rozpakowywaniu aktualizacji z pliku. Niepełne archiwum.");
                }

                Update filesList = GetUpdateFile(Path.Combine(appInfo.installpath, "updateFromFile\\files.xml"));

                if (!checkProgramUpdate(filesList, appInfo))
                {
                    return false;
                }
                //Sprawdzenie, czy można dokonać aktualizacji za pomocą programu wykonywalnego wersji Y, o ile plik aktualizacji jest dla programu wersji X
                if (!checkUpdaterVersion(filesList, updaterInfo))
                {
                    return false;
                }
                
                //Sprawdzenie, czy można dokonać aktualizacji programu, o ile posiadana posiadana wersja programu jest starsza lub nowsza niż przewin w pliku update
                if (!checkNewUpdateVersion(filesList, appInfo))
                {
                    return false;
                }
               
                //Sprawdzenie, czy plik z aktualizacja nie został uszkodzony
                if (CheckDownloadFiles(Path.Combine(appInfo.installpath, "updateFromFile\\"), filesList) == false)
                {
                    UpdateLog("Nieprawidłowa zawartość archiwum. Archiwum jest nieprawidłowe.");
                    MessageBox.Show(LocRM.GetString("strNotCorrectArchiveError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                }

                CopyDownloadFiles(appInfo, Path.Combine(appInfo.installpath, "updateFromFile\\"), filesList);
                appInfo.version = GenerateNewVersionStr(filesList.newVersion, appInfo.version);
                // The version is saved to the XML path given on the command line, not to the
                // updater's own app.xml.
                SaveAppInfo(appInfo, commandArgs[1]);

                //Sprzątamy po pliku aktualizacji.
                DeleteDownloadFiles(Path.Combine(appInfo.installpath, "updateFromFile\\"), filesList);

                // DeleteDownloadFiles normally removes this folder already; the existence check
                // keeps a second Delete from throwing.
                if(Directory.Exists(Path.Combine(appInfo.installpath, "updateFromFile\\")))
                Directory.Delete(Path.Combine(appInfo.installpath, "updateFromFile\\"), true);
              
            }
            catch (Exception ex)
            {
                UpdateLog("Wystąpił problem w czasie aktualizacji z pliku."+ex.ToString());
                MessageBox.Show(LocRM.GetString("strUpdateFormFileError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);

                TopMost = true;
                return false;
            }

            TopMost = true;
            return true;
        }


        /// <summary>
        /// Sends a fire-and-forget start notification. It is sent only when clientCheck and
        /// serverCheck are both non-empty. The URL replaces "get_update" in updateGetLink with
        /// "start_update" and appends program, current version, both check values and the new
        /// version. FinishWebRequest closes the response.
        /// </summary>
        private void StartUpdateNotify(Update update)
        {
            if ((update.clientCheck != null && update.clientCheck.Length > 0) && update.serverCheck.Length > 0)
            {
                String getSaveNotifyUrl = updateGetLink.Replace("get_update", "start_update") + "?program=" + update.appName + "&lastversion=" + appInfoGlobal.version + "&client_check=" + update.clientCheck + "&server_check=" + update.serverCheck + "&new_version=" + update.newVersion;

                HttpWebRequest httpSaveReq;
                // Create and post http web request. This returns the response from server.
                httpSaveReq = (HttpWebRequest)WebRequest.Create(getSaveNotifyUrl);

                Thread.Sleep(500);
                httpSaveReq.BeginGetResponse(new AsyncCallback(FinishWebRequest), httpSaveReq);
            }
        }

        /// <summary>
        /// Runs as the asynchronous callback and only closes the response. For a WebException it
        /// also closes any error response that came back. Exceptions of other types are not caught
        /// here.
        /// </summary>
        public void FinishWebRequest(IAsyncResult result)
        {
            try
            {
                HttpWebResponse response = (result.AsyncState as HttpWebRequest).EndGetResponse(result) as HttpWebResponse;
                response.Close();
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                    ex.Response.Close();
            }
        }

        /// <summary>
        /// Called from the worker thread each time more than 1 MiB has arrived since the previous
        /// notification. Apart from the endpoint name it is the same as StartUpdateNotify, and it
        /// sends without the 500 ms pause.
        /// </summary>
        private void ProgressUpdateNotify(Update update)
        {
            if ((update.clientCheck != null && update.clientCheck.Length > 0) && update.serverCheck.Length > 0)
            {
                String getNotifyUrl = updateGetLink.Replace("get_update", "progress_update") + "?program=" + update.appName + "&lastversion=" + appInfoGlobal.version + "&client_check=" + update.clientCheck + "&server_check=" + update.serverCheck + "&new_version=" + update.newVersion;

                HttpWebRequest httpReq;
                // Create and post http web request. This returns the response from server.
                httpReq = (HttpWebRequest)WebRequest.Create(getNotifyUrl);

                httpReq.BeginGetResponse(new AsyncCallback(FinishWebRequest), httpReq);
            }
        }


        /// <summary>
        /// Sent after the files have been copied and the version saved, using the static updateInfo
        /// from the latest list fetch.
        /// </summary>
        private void EndUpdateNotify(Update update)
        {
            if ((update.clientCheck != null && update.clientCheck.Length > 0) && update.serverCheck.Length > 0)
            {
                String getEndNotifyUrl = updateGetLink.Replace("get_update", "end_update") + "?program=" + update.appName + "&lastversion=" + appInfoGlobal.version + "&client_check=" + update.clientCheck + "&server_check=" + update.serverCheck + "&new_version=" + update.newVersion;

                HttpWebRequest httpReq;
                // Create and post http web request. This returns the response from server.
                httpReq = (HttpWebRequest)WebRequest.Create(getEndNotifyUrl);

                httpReq.BeginGetResponse(new AsyncCallback(FinishWebRequest), httpReq);
            }
        }

        /// <summary>
        /// Downloads and installs the server update for the application named on the command line.
        /// If the received list carries an errorCode, DisplayErrorInfo shows the server message and
        /// exits. The download loop allows up to five verified passes, as in UpdateSelf. After
        /// verification the user is asked to close the application, and only then are files copied,
        /// the version saved and temporary or obsolete files deleted. The method returns false,
        /// with a message, when no newer version exists or verification keeps failing.
        /// </summary>
        public bool UpdateApplication()
        {
            String[] commandArgs = Environment.GetCommandLineArgs();
            if (commandArgs.Length < 3)
            {
                MessageBox.Show(this, LocRM.GetString("strNoParamsError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
            label1.Text = LocRM.GetString("strBeginUpdate");
            progressBarGlobal.MarqueeAnimationSpeed = 30;
            Application.DoEvents();
            

            ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);

            AppVersion resultVersion;
            Update updateInfo = GetUpdateXML(GetVersionFromStr(appInfo.version), appInfo.appname, out resultVersion);
            if (updateInfo != null)
            {
                MainForm.updateInfo = updateInfo;
                if (updateInfo.errorCode != null && updateInfo.errorCode != "")
                    DisplayErrorInfo();

                if (updateInfo.serverURL != "" && updateInfo.serverURL != null)
                    host = updateInfo.serverURL;

                StartUpdateNotify(updateInfo);
            }
            
            // resultVersion is filled by GetUpdateXML even when no file list came back, so this
            // label shows the server's newest version in both cases.
            infoLabel.Text = String.Format(LocRM.GetString("strUpdateToVersion"), resultVersion.version);

            if (updateInfo != null)
            {
                // A missing size leaves updateFilesSize at 0. The bar then stays in marquee style,
                // and the worker reports progress without a percentage.
                if(updateInfo.updateSize != null)
                    updateFilesSize = Convert.ToInt64(updateInfo.updateSize);
                else
                    updateFilesSize = 0;

                int i = 0;
                do
                {
                    if (i > 0)
                    {                        
                        updateInfo = GetUpdateXML(GetVersionFromStr(appInfo.version), appInfo.appname, out resultVersion);
                    }

                    if (updateInfo != null)
                    {
                        MainForm.updateInfo = updateInfo;
                        if (updateInfo.serverURL != "" && updateInfo.serverURL != null)
                            host = updateInfo.serverURL;
                        if (updateInfo.errorCode != null && updateInfo.errorCode != "")
                            DisplayErrorInfo();
                    }


                    // Block style is used only while a download pass with a known total size runs.
                    // Between passes the bar returns to marquee style.
                    if (updateFilesSize > 0)
                        progressBarGlobal.Style = ProgressBarStyle.Blocks;

                    DownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                    i++;
                    if (CancelApp == true)
                        break;

                    progressBarGlobal.Style = ProgressBarStyle.Marquee;
                }
                while ((CheckDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo) == false) && i < 5);

                if (CancelApp == true)
                    CancelUpdate(updateInfo, resultVersion);

                // Unlike UpdateSelf, a fifth failed verification here returns false after a
                // message instead of throwing.
                if (i == 5 && CheckDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo) == false)
                {
                    String text = LocRM.GetString("strFileCheckSumError");
                    UpdateLog("Problem z suma kontrolna plików pobieranych w czasie update'u.");
                    setText(text);
                    MessageBox.Show(this, text, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                else
                {
                   
                    // CloseApp runs after the download succeeds, so the target application keeps
                    // running during the download. Choosing cancel in that dialog exits before any
                    // file is replaced.
                    CanCancel = false;
                    this.Refresh();
                    Application.DoEvents();
                    Thread.Sleep(500);
                    CloseApp();

                    setText(LocRM.GetString("strCopyingFiles"));

                    CopyDownloadFiles(appInfo, Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                    appInfo.version = GenerateNewVersionStr(resultVersion.version.ToString(), appInfo.version);
                    SaveAppInfo(appInfo, commandArgs[1]);

                    DeleteDownloadFiles(Path.Combine(appInfo.installpath, "update" + resultVersion.version.ToString() + "\\"), updateInfo);
                    // Path.Combine with an empty second part returns the install path unchanged.
                    // This makes deleteFilesList entries relative to the install folder.
                    DeleteFiles(Path.Combine(appInfo.installpath, ""), updateInfo);
                    EndUpdateNotify(MainForm.updateInfo);
                    return true;
                }
            }
            else
            {
                TopMost = false;
                MessageBox.Show(this, LocRM.GetString("strNoNewProgramVersion") + appInfo.appfullname + ".", AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }


       

        /// <summary>
        /// Shows the errorMsg sent by the server in the static updateInfo and exits with -1; the
        /// throw is never reached.
        /// </summary>
        private void DisplayErrorInfo()
        {
            MessageBox.Show(this, updateInfo.errorMsg, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(-1);
            throw new Exception(updateInfo.errorMsg);
        }

        private int GetVersionFromStr(string versionStr)
        {
            string[] parts = versionStr.Split('.');

            if (parts.Length == 4)
            {
                return Convert.ToInt32(parts[3]);
            }
            else
            {
            TopMost = false;
            MessageBox.Show(this, LocRM.GetString("strGetVersionNumberFromConfigFileError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(-1);
            throw new Exception("Błąd przy pobieraniu numeru wersji z pliku konfiguracyjnego.");
               
            }
        }

        private void CancelUpdate(Update filesList, AppVersion newversion)
        {
            TopMost = false;
            MessageBox.Show(this, LocRM.GetString("strCancelUpdate"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            
            setText(LocRM.GetString("strDeleteTempFilesProgress"));
            
            String[] commandArgs = Environment.GetCommandLineArgs();
            if (commandArgs.Length < 3)
            {
                TopMost = false;
                MessageBox.Show(this, LocRM.GetString("strStartAppByAnotherProgram"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            ApplicationInfo appInfo = GetAppInfo(commandArgs[1]);
            DeleteDownloadFiles(System.IO.Path.Combine(appInfo.installpath, "update" + newversion.version.ToString() + "\\"), filesList);
            Thread.Sleep(1000);
            
            setText(LocRM.GetString("strCancelUpdateProgress"));
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the UI culture is set again before any LocRM lookup. If
        /// cancellation was already requested, CancelAsync makes CancellationPending true and the
        /// loop stops after the first chunk. The file is opened with FileMode.Create, which
        /// truncates any earlier partial copy.
        /// </summary>
        private void backgroundWorkerDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfo);

            BackgroundWorker worker = sender as BackgroundWorker;
            if(CancelApp)
               worker.CancelAsync();
            
            WorkerArgument arg = (WorkerArgument)e.Argument;
            string destDirectory = arg.destDirectory;
            File file = arg.file;

            if (!System.IO.Directory.Exists(destDirectory))
            {
                System.IO.Directory.CreateDirectory(destDirectory);
            }


            // destDirectory already includes the file's destpath, because DownloadFiles combines
            // the two before calling GetFileFromFTP.
            FileStream fs = new FileStream(Path.Combine(destDirectory, file.filename), FileMode.Create);

            // Pointing the variable at the file stream gives it a value on every path. On success
            // it is replaced by the network stream, and both catch blocks exit the process.
            Stream responseStream = fs;

            try
            {
                if (protocol == "HTTP")
                {
                    // For HTTP, every "ftp" in host becomes "http", and "/pub" is inserted before
                    // the file's ftppath and name. The file's ftppath is expected to start with a
                    // separator.
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(host.Replace("ftp", "http") + "/pub" + file.ftppath + file.filename);
                    req.Headers["Pragma"] = "no-cache";
                    req.Headers["Cache-Control"] = "no-cache";
                    req.Credentials = CredentialCache.DefaultCredentials;
                    HttpWebResponse response;

                    // The 10-second timeout covers waiting for the response; a timeout surfaces as
                    // a WebException and exits the process.
                    req.Timeout = 10000;
                    req.AllowWriteStreamBuffering = false;
                    response = (HttpWebResponse)req.GetResponse();
                    response = (HttpWebResponse)req.GetResponse();
                    responseStream = response.GetResponseStream();
                }

                else
                {
                    // For FTP, the URL is host plus ftppath plus filename, and the user name and
                    // password come from config.xml.
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create(host + file.ftppath + file.filename);
                    //request logon credentials
                    req.Headers["Pragma"] = "no-cache";
                    req.Headers["Cache-Control"] = "no-cache";
                    req.Credentials = new NetworkCredential(user, pass);
                    req.Method = WebRequestMethods.Ftp.DownloadFile;
                    FtpWebResponse response = (FtpWebResponse)req.GetResponse();
                    responseStream = response.GetResponseStream();
                }
            }
            catch (IOException)
            {
                UpdateLog("Błąd przy pobieraniu informacji z serwera. Problem w czasie pobierania plików aktualizacji. Przerwane połączenie sieciowe. Sprawdź połączenie sieciowe i spróbuj zaktualizować program jeszcze raz.");
                MessageBox.Show(LocRM.GetString("strLostInternetConnectionError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            catch (WebException)
            {
                UpdateLog("Błąd przy pobieraniu informacji z serwera. Problem w czasie pobierania plików aktualizacji. Sprawdź połączenie sieciowe i spróbuj zaktualizować program jeszcze raz.");
                MessageBox.Show(LocRM.GetString("strDownloadFilesUpdateWebError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
          

            // Copies the response in 2048-byte chunks. Each chunk is written before the next one
            // is read, and the loop ends when Read returns 0.
            int bufferSize = 2048;
            int progress = 0;
            // Buffer the data as data is received from the server.
            byte[] readBuffer = new byte[bufferSize];

            // Read the first segment of the file.
            int readsize = responseStream.Read(readBuffer, 0, bufferSize);


            while (readsize > 0)
            {

                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    break;
                }
                
                else
                {
                    try
                    {
                        fs.Write(readBuffer, 0, readsize);
                        readsize = responseStream.Read(readBuffer, 0, bufferSize);
                        downloadedLength = downloadedLength + readsize;

                        // The threshold is 1 MiB (1048576 bytes). For example, with the last mark
                        // at 0 and 1,050,000 bytes counted, a notification is sent and the mark
                        // moves to 1,050,000.
                        if (downloadedLength > lastProgressDownloadLength + 1048576)
                        {
                            ProgressUpdateNotify(MainForm.updateInfo);
                            lastProgressDownloadLength = downloadedLength;
                        }

                        if (updateFilesSize == 0)
                            progress = 0;
                        else
                            progress = (int)(((float)downloadedLength / (float)updateFilesSize) * 100);

                        if (updateFilesSize == 0)
                            worker.ReportProgress(progress, LocRM.GetString("strDownloadFiles"));
                        else
                        {
                            if (progress >= 100)
                                progress = 100;

                            worker.ReportProgress(progress, LocRM.GetString("strDownloadFilesProgress") + progress + "%");

                            // Where the platform supports it, the taskbar button mirrors the same
                            // percentage.
                            if (TaskbarManager.IsPlatformSupported)
                            {
                                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);
                                TaskbarManager.Instance.SetProgressValue(progress, 100);
                            }
                        }
                    }
                    catch (IOException)
                    {
                        UpdateLog("Błąd przy pobieraniu pliku. Problem w czasie pobierania plików aktualizacji. Przerwane połączenie sieciowe. Sprawdź połączenie sieciowe i spróbuj zaktualizować program jeszcze raz.");
                        MessageBox.Show(LocRM.GetString("strLostInternetConnectionProblem"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(-1);
                    }
                }
            }

            responseStream.Close();
            fs.Close();
            return;
        }



        


        /// <summary>
        /// Runs on the UI thread, so the controls can be set directly. UserState carries the label
        /// text built in DoWork.
        /// </summary>
        private void backgroundWorkerDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarGlobal.Value = e.ProgressPercentage;
            label1.Text = e.UserState.ToString();
        }

        /// <summary>
        /// An exception that escapes DoWork arrives here as e.Error. It is logged and the process
        /// exits with -1.
        /// </summary>
        private void backgroundWorkerDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                label1.Text = LocRM.GetString("strCancelDownload");
            }
            else if (e.Error != null)
            {
                UpdateLog(e.Error.ToString());
                MessageBox.Show(LocRM.GetString("strDownloadFilesUpdateWebError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                return;
            }
            else
            {
                progressBarGetting.Value = 100;
            }
        }


        /// <summary>
        /// The close request is always refused. Instead, CancelApp is raised and any running
        /// download is told to stop; the polling loops then end the process themselves through
        /// CancelUpdate or Environment.Exit.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorkerDownload.IsBusy)
                backgroundWorkerDownload.CancelAsync();


            CancelApp = true;
            e.Cancel = true;
        }

        /// <summary>
        /// Makes two passes. The first, with ZipFile, sums the uncompressed sizes and counts the
        /// file entries, which gives the total for the progress bar. The second streams the entries
        /// through a password-protected ZipInputStream and writes each file beneath destPath. It
        /// returns the number of file entries. Any failure, including an entry that resolves
        /// outside destPath, is logged and ends the process.
        /// </summary>
        private Int32 UnpackUpdateFile(string sourcePath, string destPath)
        {
            try
            {
                ZipFile z = new ZipFile(sourcePath);

                long size = 0;
                Int32 count = 0;

                foreach (ZipEntry ze in z)
                {
                    if (ze.IsFile)
                    {
                        size = size + ze.Size;
                        count++;
                    }
                }
                z.Close();
                long actualByte = 0;
                FileStream stream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);

                // Both paths are made absolute, so that entry names containing ".." are resolved
                // before the containment check. For example, the entry "..\x.dll" resolves to the
                // parent folder, fails the prefix test and is rejected.
                destPath = Path.GetFullPath(destPath);
                using (ZipInputStream zipInputStream = new ZipInputStream(stream))
                {
                    zipInputStream.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
                    ZipEntry theEntry;
                    while ((theEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        string displayFilePath = Path.GetFullPath(Path.Combine(destPath, theEntry.Name));
                        if (!displayFilePath.StartsWith(destPath + Path.DirectorySeparatorChar))
                            throw new Exception("Plik archiwum poza katalogiem aktualizacji: " + theEntry.Name);
                        string fileDirectory = Path.GetDirectoryName(displayFilePath);
                        if (!(String.IsNullOrEmpty(fileDirectory) || Directory.Exists(fileDirectory)))
                        {
                            Directory.CreateDirectory(fileDirectory);
                        }
                        if (theEntry.IsDirectory)
                        {
                            continue;
                        }
                        
                        byte[] buffer = new byte[4096];
                       FileStream streamWriter = System.IO.File.Create(displayFilePath);
                       using (streamWriter)
                       {
                            int n;
                            while ((n = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                            {                               
                                streamWriter.Write(buffer, 0, n);
                            }
                        }                      
                        FileInfo fi = new FileInfo(displayFilePath);
                        actualByte = actualByte + fi.Length;

                        // The percentage is bytes written so far over the total from the first
                        // pass. For example, 3 MB written of 12 MB gives 25.
                        progressBarGlobal.Value = (int)(((float)actualByte / (float)size) * 100);
                        
                        label1.Text = LocRM.GetString("strUnpackUpdate") + progressBarGlobal.Value.ToString()+"%";
                        Application.DoEvents();
                        // Cancellation is checked after each extracted file; closing the window
                        // here exits with code 0.
                        if (CancelApp == true)
                        {
                            MessageBox.Show(this, LocRM.GetString("strUserCancelUpdate"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Environment.Exit(0);
                        }                        
                    }
                    progressBarGetting.Value = 100;
                    label1.Text = LocRM.GetString("strUnpackUpdate") + progressBarGetting.Value.ToString() + "%";
                    Application.DoEvents();
                }
                return count;
            }

            catch (Exception ex)
            {
                UpdateLog("Problem przy rozpakowywaniu aktualizacji z pliku. Nieprawidłowy ciąg odkodowujący."+ex);
                MessageBox.Show(this, LocRM.GetString("strUnpackUpdateError"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(-1);

            throw new Exception("Problem przy rozpakowywaniu aktualizacji z pliku.", ex);

            }

        }

        /// <summary>
        /// Accepts the archive only when minimalVersion &lt;= current &lt; newVersion. For example,
        /// with minimal 35 and new 42: current 40 is accepted, 30 is too low, 42 is the same
        /// version and 45 is newer. Every rejection deletes the unpacked files and exits with -1.
        /// </summary>
        private bool checkNewUpdateVersion(Update update, ApplicationInfo appInfo)
        {
        int programVersion = GetVersionFromStr(appInfo.version);
        int minimalVersion = Convert.ToInt32(update.minimalVersion);
        int newVersion = Convert.ToInt32(update.newVersion);
        bool result;

        if(programVersion >= minimalVersion && programVersion < newVersion)
        {
        result = true;
        }
        else if (programVersion < minimalVersion)
        {
            UpdateLog("Nie można wykonać aktualizacji. Posiadasz niższą wersję programu, niż wymaga tego aktualizacja ze wskazanego pliku.");
            MessageBox.Show(this, LocRM.GetString("strUpdateErrorToLowVersion"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            result = false;
            }
        else if (programVersion > newVersion)
        {
        UpdateLog("Nie można wykonać aktualizacji. Posiadasz nowszą wersję aplikacji niż znajdująca się w pliku aktualizacyjnym.");
        MessageBox.Show(this, LocRM.GetString("strUpdateErrorToNewVersion"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
        result = false;
        }
        else if (programVersion == newVersion)
        {
            UpdateLog("Nie można wykonać aktualizacji. Posiadasz już wersję aplikacji ze wskazanego pliku aktualizującego.");
            MessageBox.Show(this, LocRM.GetString("strUpdateErrorActualVersion"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            result = false;
        }
        else
        {
            result = false;
        }

        if (!result)
        {
            DeleteDownloadFiles(Path.Combine(appInfo.installpath, "updateFromFile\\"), update);
            Environment.Exit(-1);
        }
        return result;
        }


        /// <summary>
        /// Zapewnia, aby zgadzał się plik pliku aktualizacji z aplikacją.
        /// </summary>
        /// <param name="update">Wskazany plik z aktualizacją.</param>
        /// <param name="appInfo">Pliki apliakcji.</param>
        /// <returns>Prawda, jeżeli zgadza się plik żądanej aplikacji.</returns>
private bool checkProgramUpdate(Update update, ApplicationInfo appInfo)
{
    // Uses a case-sensitive, ordinal string comparison of the two names. On a mismatch the process
    // exits, so false is never actually returned.
    if (appInfo.appname != update.appName)
    {
        UpdateLog("Nie można wykonać aktualizacji. Wskazany plik aktualizacyjny nie jest przeznaczony dla tego programu.");
        MessageBox.Show(this, LocRM.GetString("strUpdateFromFileAnotherApp"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        
        Environment.Exit(-1);
        return false;
    }
    else
        return true;
}

        
/// <summary>
/// Metoda sprawdza czy wersja programu, który wykonuje aktualizację posiada odpowiednio nowsza wersję programu dokonującego aktualizację niż wersja wymagana w dokumencie pliku.
/// </summary>
/// <param name="update">Update sciągnięty z dysku.</param>
/// <param name="appInfo">Dane na temat branej aplikacji.</param>
/// <returns>FALSE jeżeli wersja nie jest odpowiednia.</returns>
        private bool checkUpdaterVersion(Update update, ApplicationInfo appInfo)
        {
            // Compares the fourth version part of the updater's own app.xml with the archive's
            // requiredUpdaterVersion. A lower updater version ends the process with -1.
            int requiredUpdaterVersion = Convert.ToInt32(update.requiredUpdaterVersion);
            int updaterVersion = GetVersionFromStr(appInfo.version);

            if (updaterVersion >= requiredUpdaterVersion)
            {
                return true;
            }
            else if (updaterVersion < requiredUpdaterVersion)
            {
                UpdateLog("Nie można wykonać aktualizacji. Posiadasz starszą wersję programu aktualizującego, która nie obsługuje wskazanego pliku z aktualizacją.");
                MessageBox.Show(this, LocRM.GetString("strUpdateErrorToOldUpdater"), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.progressBarGlobal = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.startBtn = new System.Windows.Forms.Button();
            this.progressBarGetting = new System.Windows.Forms.ProgressBar();
            this.labelGetting = new System.Windows.Forms.Label();
            this.backgroundWorkerDownload = new System.ComponentModel.BackgroundWorker();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.appNameLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.openFileBtn = new System.Windows.Forms.Button();
            this.openArchiveDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarGlobal
            // 
            this.progressBarGlobal.AccessibleDescription = null;
            this.progressBarGlobal.AccessibleName = null;
            resources.ApplyResources(this.progressBarGlobal, "progressBarGlobal");
            this.progressBarGlobal.BackgroundImage = null;
            this.progressBarGlobal.Font = null;
            this.progressBarGlobal.MarqueeAnimationSpeed = 30;
            this.progressBarGlobal.Name = "progressBarGlobal";
            this.progressBarGlobal.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // startBtn
            // 
            this.startBtn.AccessibleDescription = null;
            this.startBtn.AccessibleName = null;
            resources.ApplyResources(this.startBtn, "startBtn");
            this.startBtn.BackgroundImage = null;
            this.startBtn.Font = null;
            this.startBtn.Name = "startBtn";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.startBtn_Click);
            // 
            // progressBarGetting
            // 
            this.progressBarGetting.AccessibleDescription = null;
            this.progressBarGetting.AccessibleName = null;
            resources.ApplyResources(this.progressBarGetting, "progressBarGetting");
            this.progressBarGetting.BackgroundImage = null;
            this.progressBarGetting.Font = null;
            this.progressBarGetting.Name = "progressBarGetting";
            // 
            // labelGetting
            // 
            this.labelGetting.AccessibleDescription = null;
            this.labelGetting.AccessibleName = null;
            resources.ApplyResources(this.labelGetting, "labelGetting");
            this.labelGetting.AutoEllipsis = true;
            this.labelGetting.BackColor = System.Drawing.Color.Transparent;
            this.labelGetting.Name = "labelGetting";
            // 
            // backgroundWorkerDownload
            // 
            this.backgroundWorkerDownload.WorkerReportsProgress = true;
            this.backgroundWorkerDownload.WorkerSupportsCancellation = true;
            this.backgroundWorkerDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDownload_DoWork);
            this.backgroundWorkerDownload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDownload_RunWorkerCompleted);
            this.backgroundWorkerDownload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerDownload_ProgressChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // appNameLabel
            // 
            this.appNameLabel.AccessibleDescription = null;
            this.appNameLabel.AccessibleName = null;
            resources.ApplyResources(this.appNameLabel, "appNameLabel");
            this.appNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.appNameLabel.Name = "appNameLabel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoLabel.Name = "infoLabel";
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // openFileBtn
            // 
            this.openFileBtn.AccessibleDescription = null;
            this.openFileBtn.AccessibleName = null;
            resources.ApplyResources(this.openFileBtn, "openFileBtn");
            this.openFileBtn.BackgroundImage = null;
            this.openFileBtn.Font = null;
            this.openFileBtn.Name = "openFileBtn";
            this.openFileBtn.UseVisualStyleBackColor = true;
            // 
            // openArchiveDialog
            // 
            resources.ApplyResources(this.openArchiveDialog, "openArchiveDialog");
            // 
            // MainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.openFileBtn);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.appNameLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelGetting);
            this.Controls.Add(this.progressBarGetting);
            this.Controls.Add(this.startBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBarGlobal);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.startBtn_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarGlobal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button startBtn;
        private System.Windows.Forms.ProgressBar progressBarGetting;
        private System.Windows.Forms.Label labelGetting;
        /// <summary>
        /// Set up to report progress and to accept cancellation. It runs once per file, and
        /// GetFileFromFTP waits for each run to finish before starting the next.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownload;
        private PictureBox pictureBox1;
        private Label appNameLabel;
        private Label infoLabel;
        private PictureBox pictureBox2;
        private Button openFileBtn;
        private OpenFileDialog openArchiveDialog;
        private System.ComponentModel.IContainer components = null;
        
    }
}
