/*
 * Unit tests that call static helpers of MainForm and Crypto directly, with no processes or
 * servers. They cover three things: the shipped config.xml must decrypt to the server settings,
 * app.xml must fall back to its own folder, and downloaded files must pass or fail the hash check.
 */
using System.IO;
using Updater;
using Xunit;

namespace UpdateSystem.Tests
{
    public class SettingsTests
    {
        private const string SharedSecret = "SHARED_SECRET_PLACEHOLDER";

        [Fact]
        public void Shipped_config_gives_the_update_server_through_crypto()
        {
            // config.xml is read from the test output folder. Each field is openssl-style base64
            // decrypted with the same shared secret.
            ConfigFile config = MainForm.GetConfigFile(Path.Combine(Tools.Bin, "config.xml"));

            Assert.Equal("ftp://update.example", Crypto.DecryptStringAES(config.s1, SharedSecret));
            Assert.Equal("update", Crypto.DecryptStringAES(config.s2, SharedSecret));
            Assert.Equal("update2026", Crypto.DecryptStringAES(config.s3, SharedSecret));
            Assert.Equal("http://update.example/update_info.php", Crypto.DecryptStringAES(config.s4, SharedSecret));
            Assert.Equal("http://update.example/get_update.php", Crypto.DecryptStringAES(config.s5, SharedSecret));
        }

        [Fact]
        public void App_info_falls_back_to_its_folder_when_installpath_does_not_exist()
        {
            string folder = Tools.NewFolder();
            string file = Path.Combine(folder, "app.xml");
            // Replacing the empty installpath element gives a folder that doesn't exist.
            // GetAppInfo must then report the folder that holds app.xml.
            Tools.Write(file, Tools.AppXml("1.0.0.4").Replace("<installpath />", "<installpath>/no/such/folder</installpath>"));

            ApplicationInfo appInfo = MainForm.GetAppInfo(file);

            Assert.Equal(folder, appInfo.installpath);
            Assert.Equal("1.0.0.4", appInfo.version);
        }

        [Fact]
        public void Damaged_download_fails_the_checksum()
        {
            string folder = Tools.NewFolder();
            Tools.Write(Path.Combine(folder, "data", "new.txt"), "new");
            Update update = new Update();
            // With a listed hash other than that of "new", the check must fail. With the lowercase
            // hex hash from Tools.Sha1, it must pass.
            update.filesList.Add(new Updater.File { filename = "new.txt", destpath = "data", sha1 = "f31c4fd6b5d3ba8f5b4e3b9c6f1f0b9f1c8f3d53" });
            Assert.False(MainForm.CheckDownloadFiles(folder, update));

            update.filesList[0].sha1 = Tools.Sha1("new");
            Assert.True(MainForm.CheckDownloadFiles(folder, update));
        }
    }
}
