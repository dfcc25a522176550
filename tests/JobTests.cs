/*
 * End-to-end tests that start the built CheckerUpdate and Updater under Mono, with the local
 * update server from Servers. Each test builds its own temp tree: an installed app under "app",
 * and a "releases" folder laid out as program/version/files. Results are judged from three things:
 * the server's console log, the app files and the programs' own app.xml or logfile.txt. Tests run
 * one at a time because each Servers binds the same fixed ports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Updater;
using Xunit;
using File = System.IO.File;

namespace UpdateSystem.Tests
{
    // Zadania obu programów uruchamiane tak jak przez użytkownika: zbudowane programy pod Mono, pod Xvfb.
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test works in its own fresh temp
        /// folder.
        /// </summary>
        private readonly string folder = Tools.NewFolder();

        /// <summary>
        /// For example, In("app", "app.xml") gives &lt;folder&gt;/app/app.xml.
        /// </summary>
        private string In(params string[] parts)
        {
            return Path.Combine(folder, Path.Combine(parts));
        }

        /// <summary>
        /// readme.txt holding "v1" is what later assertions use to tell whether the file was
        /// replaced.
        /// </summary>
        private void WriteApp(string version)
        {
            Tools.Write(In("app", "app.xml"), Tools.AppXml(version));
            Tools.Write(In("app", "readme.txt"), "v1");
        }

        private string AppXml()
        {
            return File.ReadAllText(In("app", "app.xml"));
        }

        [Fact]
        public void Check_exits_200_when_a_newer_version_is_published_and_500_when_not()
        {
            Tools.Write(In("releases", "Demo", "2", "readme.txt"), "v2");
            WriteApp("1.0.0.1");
            Tools.Write(In("latest", "app.xml"), Tools.AppXml("1.0.0.2"));

            using (new Servers(In("releases"), "HTTP"))
            {
                // Both checkers run at once, and only their exit codes are compared, with a 60 s
                // limit each.
                Process newer = Tools.Mono(Path.Combine(Tools.Bin, "CheckerUpdate.exe"), "\"" + In("app", "app.xml") + "\" 1 CHECK");
                Process latest = Tools.Mono(Path.Combine(Tools.Bin, "CheckerUpdate.exe"), "\"" + In("latest", "app.xml") + "\" 1 CHECK");
                Assert.True(newer.WaitForExit(60000) && latest.WaitForExit(60000));
                Assert.Equal(200, newer.ExitCode);
                // 500 & 0xFF is 244, so that is the code a process that exits with 500 reports
                // here.
                Assert.Equal(500 & 0xFF, latest.ExitCode); // kod wyjścia w Linuksie to tylko młodszy bajt
            }
        }

        [Fact]
        public void Online_update_over_http_updates_the_updater_then_the_application_version_by_version()
        {
            string programs = Tools.CopyPrograms(folder);
            Tools.Write(In("releases", "Demo", "2", "readme.txt"), "v2");
            Tools.Write(In("releases", "Demo", "2", "data", "new.txt"), "new");
            Tools.Write(In("releases", "Demo", "2", "Demo.exe"), "exe v2");
            // Release 2 replaces Demo.exe, adds data/new.txt and lists old.txt in delete.txt for
            // removal. Release 3 only changes readme.txt, so ending on "v3" shows that both
            // releases were applied.
            Tools.Write(In("releases", "Demo", "2", "delete.txt"), "old.txt");
            Tools.Write(In("releases", "Demo", "3", "readme.txt"), "v3");
            Directory.CreateDirectory(In("releases", "Updater", "2"));
            File.Copy(Path.Combine(programs, "Updater.exe"), In("releases", "Updater", "2", "Updater.exe"));
            WriteApp("1.0.0.1");
            Tools.Write(In("app", "Demo.exe"), "exe v1");
            Tools.Write(In("app", "old.txt"), "old");
            // The assertion at the end requires this update2 folder to be gone.
            Tools.Write(In("app", "update2", "readme.txt"), "damaged"); // uszkodzony plik z przerwanej aktualizacji
            Directory.CreateDirectory(In("running"));
            // /bin/sleep copied under the name Demo gives a process named like exename without
            // ".exe", which is what CloseAppForm looks for. It sleeps 600 s, so it stays up until
            // it is killed.
            File.Copy("/bin/sleep", In("running", "Demo"));
            Process application = Tools.Start(In("running", "Demo"), "600"); // uruchomiona aplikacja o nazwie z exename

            using (Servers servers = new Servers(In("releases"), "HTTP"))
            {
                // The updater is started without waiting for it. Progress is followed only through
                // the server log.
                Tools.Mono(Path.Combine(programs, "Updater.exe"), "\"" + In("app", "app.xml") + "\" 1 NOSILENT EN");
                // CloseAppForm: Enter naciska "Zamknij program"
                Assert.True(Tools.WaitFor(() =>
                {
                    if (!application.HasExited)
                        Tools.Start("xdotool", "key Return").WaitForExit();
                    return application.HasExited;
                }, 120));
                bool ended = Tools.WaitFor(() => servers.Text.Contains("end_update: program=Demo lastversion=1.0.0.2 new_version=3"), 120);
                // Killing before asserting means a failed assertion leaves no restarted Updater
                // behind.
                Tools.KillAll(programs);

                // The whole server log is the failure message, so a timeout shows how far the
                // update got.
                Assert.True(ended, servers.Text);
                Assert.Contains("start_update: program=Demo lastversion=1.0.0.1 new_version=2", servers.Text);
                Assert.Contains("end_update: program=Demo lastversion=1.0.0.1 new_version=2", servers.Text);
            }

            // The expected end state has four parts. Demo.exe is replaced and its previous copy is
            // kept as Demo.exe_old. old.txt is deleted and data/new.txt is created. Neither
            // update2 nor update3 is left.
            Assert.Contains("<version>1.0.0.2</version>", File.ReadAllText(Path.Combine(programs, "app.xml")));
            Assert.True(File.Exists(Path.Combine(programs, "Updater.exe_old")));
            Assert.Contains("<version>1.0.0.3</version>", AppXml());
            Assert.Equal("v3", File.ReadAllText(In("app", "readme.txt")));
            Assert.Equal("new", File.ReadAllText(In("app", "data", "new.txt")));
            Assert.Equal("exe v2", File.ReadAllText(In("app", "Demo.exe")));
            Assert.Equal("exe v1", File.ReadAllText(In("app", "Demo.exe_old")));
            Assert.False(File.Exists(In("app", "old.txt")));
            Assert.False(Directory.Exists(In("app", "update2")) || Directory.Exists(In("app", "update3")));
        }

        [Fact]
        public void Notification_answered_with_an_error_status_does_not_throw()
        {
            using (new Servers(In("releases"), "HTTP"))
            {
                MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm)); // bez konstruktora, który czyta argumenty programu
                // Without this, the finalizer would run on a form whose constructor never ran.
                GC.SuppressFinalize(form);
                // The file does not exist, so the server answers 404. FinishWebRequest thus gets a
                // response that ends in an error status, and the test passes as long as no
                // exception escapes.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://update.example/pub/Demo/2/missing.txt");
                form.FinishWebRequest(request.BeginGetResponse(null, request));
            }
        }

        [Fact]
        public void Online_update_over_ftp_installs_the_new_version()
        {
            string programs = Tools.CopyPrograms(folder);
            Tools.Write(In("releases", "Demo", "2", "readme.txt"), "v2");
            Tools.Write(In("releases", "Demo", "2", "data", "new.txt"), "new");
            WriteApp("1.0.0.1");

            using (Servers servers = new Servers(In("releases"), "FTP"))
            {
                // No Demo process is started here, so no CloseAppForm step is needed.
                Tools.Mono(Path.Combine(programs, "Updater.exe"), "\"" + In("app", "app.xml") + "\" 1 NOSILENT PL");
                bool ended = Tools.WaitFor(() => servers.Text.Contains("end_update: program=Demo lastversion=1.0.0.1 new_version=2"), 120);
                Tools.KillAll(programs);

                Assert.True(ended, servers.Text);
                // In FTP mode the files must come from the FTP server, so any /pub/ request in the
                // HTTP log fails the test.
                Assert.DoesNotContain("/pub/", servers.Text);
            }

            Assert.Contains("<version>1.0.0.2</version>", AppXml());
            Assert.Equal("v2", File.ReadAllText(In("app", "readme.txt")));
            Assert.Equal("new", File.ReadAllText(In("app", "data", "new.txt")));
        }

        /// <summary>
        /// Builds update.zip for the FROMFILE tests. files.xml is an Update serialized the way the
        /// server answers, carrying hashes of the contents.
        /// </summary>
        private void WriteArchive(string appName)
        {
            Dictionary<string, string> files = new Dictionary<string, string> { { "readme.txt", "v2" }, { "data/new.txt", "new" } };
            Update update = new Update { appName = appName, minimalVersion = "1", newVersion = "2", requiredUpdaterVersion = "1" };
            foreach (KeyValuePair<string, string> file in files)
                update.filesList.Add(new Updater.File { filename = Path.GetFileName(file.Key), destpath = Path.GetDirectoryName(file.Key), sha1 = Tools.Sha1(file.Value) });
            StringWriter filesXml = new StringWriter();
            new XmlSerializer(typeof(Update)).Serialize(filesXml, update);
            // files.xml is added after the loop, so it is not listed in its own filesList.
            files.Add("files.xml", filesXml.ToString());

            using (ZipOutputStream zip = new ZipOutputStream(File.Create(In("update.zip"))))
            {
                // Setting Password before the first entry makes every entry, files.xml included,
                // encrypted.
                zip.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
                foreach (KeyValuePair<string, string> file in files)
                {
                    zip.PutNextEntry(new ZipEntry(file.Key));
                    byte[] bytes = Encoding.UTF8.GetBytes(file.Value);
                    zip.Write(bytes, 0, bytes.Length);
                }
            }
        }

        // uruchamia program w trybie FROMFILE i wybiera w oknie dialogowym archiwum aktualizacji
        private string StartFromFile(string program, string appName)
        {
            string programs = Tools.CopyPrograms(folder);
            WriteApp("1.0.0.1");
            WriteArchive(appName);

            // FROMFILE opens a file dialog, and EN makes its title the one searched for below.
            Tools.Mono(Path.Combine(programs, program), "\"" + In("app", "app.xml") + "\" 1 FROMFILE EN");
            // xdotool search exits with 0 only once a matching window exists. It is polled for up
            // to 60 s.
            Assert.True(Tools.WaitFor(() => { Process p = Tools.Start("xdotool", "search --name \"Choose the update file\""); p.WaitForExit(); return p.ExitCode == 0; }, 60));
            Thread.Sleep(1000); // okno dialogowe jest już widoczne, ale jeszcze nie przyjmuje klawiszy
            Tools.Start("xdotool", "type \"" + In("update.zip") + "\"").WaitForExit();
            Tools.Start("xdotool", "key Return").WaitForExit();
            // The programs folder is returned so the caller can kill whatever runs from it.
            return programs;
        }

        [Fact]
        public void Update_from_file_installs_the_archived_version_without_a_server()
        {
            string programs = StartFromFile("CheckerUpdate.exe", "Demo");
            bool done = Tools.WaitFor(() => AppXml().Contains("<version>1.0.0.2</version>") && !Directory.Exists(In("app", "updateFromFile")), 60);
            Tools.KillAll(programs);

            Assert.True(done);
            Assert.Equal("v2", File.ReadAllText(In("app", "readme.txt")));
            Assert.Equal("new", File.ReadAllText(In("app", "data", "new.txt")));
        }

        [Fact]
        public void Update_from_file_refuses_an_archive_for_another_program()
        {
            // The archive names Other while app.xml names Demo. Updater.exe writes the refusal to
            // logfile.txt beside the copied programs.
            string programs = StartFromFile("Updater.exe", "Other");
            string log = Path.Combine(programs, "logfile.txt");
            bool refused = Tools.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("nie jest przeznaczony dla tego programu"), 60);
            Tools.KillAll(programs);

            Assert.True(refused);
            Assert.Contains("<version>1.0.0.1</version>", AppXml());
            Assert.Equal("v1", File.ReadAllText(In("app", "readme.txt")));
        }
    }
}
