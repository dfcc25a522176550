/*
 * Helpers the job tests share: temp folders, the Demo app.xml text, and SHA-1 in the lowercase hex
 * form of File.sha1. They also start processes with MONO_IOMAP and optional output capture, and
 * poll for conditions. Servers starts the update server under Mono, plus pyftpdlib for FTP, waits
 * until they answer and kills them on Dispose. Its captured console output is the log the tests
 * search. The assembly attribute turns off parallel test runs, since every Servers binds the same
 * fixed ports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UpdateSystem.Tests
{
    // Uruchamianie zbudowanych programów pod Mono, serwera aktualizacji i serwera FTP.
    static class Tools
    {
        /// <summary>
        /// Folder of the test assembly, where the built programs and config.xml are expected.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "updsys-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
        }

        public static string Sha1(string text)
        {
            // BitConverter gives uppercase pairs joined by dashes, such as "AB-CD-…". Removing the
            // dashes and lowercasing turns the 20-byte hash into 40 lowercase hex digits.
            return BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
        }

        public static string AppXml(string version)
        {
            // installpath is empty, and one settings test replaces that element. exename Demo.exe
            // is matched by CloseAppForm as process "Demo".
            return "<ApplicationInfo><appname>Demo</appname><appfullname>Program Demo</appfullname><version>" + version
                + "</version><installpath /><exename>Demo.exe</exename><restart>false</restart></ApplicationInfo>";
        }

        // kopia programów, bo Updater zapisuje obok siebie app.xml i logfile.txt
        public static string CopyPrograms(string folder)
        {
            string programs = Path.Combine(folder, "programs");
            foreach (string file in Directory.GetFiles(Bin, "*", SearchOption.AllDirectories))
            {
                // TrimStart('/') keeps the relative part from starting with a slash, which would
                // make Path.Combine drop the programs folder.
                string target = Path.Combine(programs, file.Substring(Bin.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                System.IO.File.Copy(file, target);
            }
            return programs;
        }

        public static Process Start(string program, string arguments, StringBuilder output = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            // MONO_IOMAP=all makes Mono map backslashes and ignore case in file paths.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.RedirectStandardOutput = output != null;
            psi.RedirectStandardError = output != null;
            Process process = Process.Start(psi);
            if (output != null)
            {
                // The handlers run on other threads, so both streams append to one builder under a
                // lock. Servers.Text reads under the same lock.
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }
            return process;
        }

        public static Process Mono(string exe, string arguments, StringBuilder output = null)
        {
            // The exe path is quoted so that paths with spaces stay one argument. The arguments
            // are passed as given.
            return Start("mono", "\"" + exe + "\" " + arguments, output);
        }

        public static bool WaitFor(Func<bool> done, int seconds)
        {
            // Polls every 250 ms, seconds*4 times, then checks once more. So WaitFor(f, 20) calls
            // f up to 81 times over about 20 s.
            for (int i = 0; i < seconds * 4; i++)
            {
                if (done())
                    return true;
                Thread.Sleep(250);
            }
            return done();
        }

        public static void KillAll(string folder) // Updater uruchamia się ponownie sam, więc kończymy każdy proces z tego folderu
        {
            // pkill -f matches whole command lines. It therefore kills every process whose
            // arguments contain the folder path, including mono running the copied programs.
            Start("pkill", "-f \"" + folder + "\"").WaitForExit();
        }
    }

    // Serwer aktualizacji (stubs/UpdateServer) na folderze wydań, a przy FTP także serwer pyftpdlib.
    sealed class Servers : IDisposable
    {
        /// <summary>
        /// Gets both output streams of the server process, and is read through Text.
        /// </summary>
        public readonly StringBuilder Log = new StringBuilder();
        private readonly Process server;
        private readonly Process ftp;

        public Servers(string releases, string protocol)
        {
            // pyftpdlib serves the same releases folder on port 21. A file's ftppath, such as
            // /Demo/2/, therefore maps onto a release folder.
            server = Tools.Mono(Path.Combine(Tools.Bin, "UpdateServer.exe"), "\"" + releases + "\" " + protocol, Log);
            if (protocol == "FTP")
                ftp = Tools.Start("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -u update -P update2026 -d \"" + releases + "\"", new StringBuilder());
            // Ready means three things: the server printed its start line, ConnectionExists can
            // connect on port 80, and, for FTP, port 21 accepts. If not ready within 20 s, the
            // constructor fails the test.
            Assert.True(Tools.WaitFor(() => Text.Contains("Serwer aktualizacji") && Updater.Updater.ConnectionExists() && (ftp == null || FtpListens()), 20));
        }

        private static bool FtpListens()
        {
            try
            {
                new System.Net.Sockets.TcpClient("update.example", 21).Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string Text
        {
            get { lock (Log) return Log.ToString(); }
        }

        /// <summary>
        /// Each process is killed and waited for, so the next test can bind the same ports.
        /// </summary>
        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            if (ftp != null)
            {
                ftp.Kill();
                ftp.WaitForExit();
            }
        }
    }
}
