// Stand-in for the vendor's update server, which can't be had here. It answers what CheckerUpdate and
// Updater call (update_info4.php, get_update3.php, get_update4.php, start_update.php, progress_update.php,
// end_update.php and the files under /pub/) on 127.0.0.1 port 80, for the hosts update.example and
// lanrovex.example, and computes every answer from a releases folder laid out as
// <program>/<version number>/<files, in subfolders as installed>.
// Usage: UpdateServer.exe <releases folder> [HTTP|FTP]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Updater;
using File = Updater.File;

namespace UpdateServer
{
    static class Program
    {
        private const string DescriptionFile = "description.html"; // opis wersji (AppVersion.description)
        private const string DeleteListFile = "delete.txt"; // ścieżki zainstalowanych plików do usunięcia, po jednej w wierszu

        private static string releases;
        private static string protocol;

        static void Main(string[] args)
        {
            releases = Path.GetFullPath(args[0]);
            protocol = args.Length > 1 ? args[1] : "HTTP";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://update.example:80/");
            listener.Prefixes.Add("http://lanrovex.example:80/");
            listener.Start();
            Log("Serwer aktualizacji: " + releases + ", protokół " + protocol);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Log(ex.ToString());
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string program = request.QueryString["program"];
            Log(request.HttpMethod + " " + request.Url.PathAndQuery);

            if (path.StartsWith("/pub/"))
            {
                string file = Path.Combine(releases, path.Substring(5));
                if (System.IO.File.Exists(file))
                    Send(response, System.IO.File.ReadAllBytes(file), "application/octet-stream");
                else
                    response.StatusCode = 404;
            }
            else if (path == "/update_info4.php")
            {
                int lastversion = Convert.ToInt32(request.QueryString["lastversion"]);
                AppVersion version = new AppVersion();
                version.version = GetVersions(program).Where(v => v > lastversion).DefaultIfEmpty(lastversion).Min();
                string description = Path.Combine(VersionFolder(program, version.version), DescriptionFile);
                if (version.version > lastversion && System.IO.File.Exists(description))
                    version.description = System.IO.File.ReadAllText(description);
                SendXml(response, version);
            }
            else if (path == "/get_update3.php" || path == "/get_update4.php")
            {
                SendXml(response, GetUpdate(program, Convert.ToInt32(request.QueryString["version"]), request.QueryString["lastversion"]));
            }
            else if (path == "/start_update.php" || path == "/progress_update.php" || path == "/end_update.php")
            {
                Log(path.Substring(1, path.Length - 5) + ": program=" + program + " lastversion=" + request.QueryString["lastversion"]
                    + " new_version=" + request.QueryString["new_version"] + " client_check=" + request.QueryString["client_check"]
                    + " server_check=" + request.QueryString["server_check"]);
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private static Update GetUpdate(string program, int version, string lastversion)
        {
            Update update = new Update();
            update.appName = program;
            update.newVersion = version.ToString();

            if (!GetVersions(program).Contains(version))
            {
                update.errorCode = "404";
                update.errorMsg = "Wersja " + version + " programu " + program + " nie jest opublikowana.";
                return update;
            }

            string folder = VersionFolder(program, version);
            long size = 0;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(folder.Length + 1);
                if (relative == DescriptionFile || relative == DeleteListFile)
                    continue;

                string subfolder = Path.GetDirectoryName(relative);
                File f = new File();
                f.filename = Path.GetFileName(relative);
                f.destpath = subfolder.Replace('/', '\\');
                f.ftppath = "/" + program + "/" + version + "/" + (subfolder.Length > 0 ? subfolder.Replace('\\', '/') + "/" : "");
                f.sha1 = MainForm.GetSHA1Hash(file);
                f.isexe = f.filename.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
                update.filesList.Add(f);
                size += new FileInfo(file).Length;
            }

            string deleteList = Path.Combine(folder, DeleteListFile);
            if (System.IO.File.Exists(deleteList))
            {
                foreach (string line in System.IO.File.ReadAllLines(deleteList).Where(l => l.Trim().Length > 0))
                {
                    string installed = line.Trim().Replace('/', '\\');
                    int slash = installed.LastIndexOf('\\');
                    File f = new File();
                    f.filename = installed.Substring(slash + 1);
                    f.destpath = slash > 0 ? installed.Substring(0, slash) : "";
                    update.deleteFilesList.Add(f);
                }
            }

            update.updateSize = size.ToString();
            update.protocol = protocol;
            update.clientCheck = Guid.NewGuid().ToString("N");
            update.serverCheck = Guid.NewGuid().ToString("N");
            Log("get_update: program=" + program + " lastversion=" + lastversion + " new_version=" + version
                + " client_check=" + update.clientCheck + " server_check=" + update.serverCheck);
            return update;
        }

        private static IEnumerable<int> GetVersions(string program)
        {
            string folder = Path.Combine(releases, program ?? "");
            if (program == null || !Directory.Exists(folder))
                return new int[0];

            List<int> versions = new List<int>();
            foreach (string dir in Directory.GetDirectories(folder))
            {
                int v;
                if (int.TryParse(Path.GetFileName(dir), out v))
                    versions.Add(v);
            }
            return versions;
        }

        private static string VersionFolder(string program, int version)
        {
            return Path.Combine(Path.Combine(releases, program), version.ToString());
        }

        private static void SendXml(HttpListenerResponse response, object answer)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(answer.GetType()).Serialize(writer, answer);
            Send(response, Encoding.UTF8.GetBytes(writer.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"")), "text/xml; charset=utf-8");
        }

        private static void Send(HttpListenerResponse response, byte[] body, string contentType)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        private static void Log(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + message);
        }
    }
}
