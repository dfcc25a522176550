/*
 * Holds the update until no process named after exename is running. A one-second timer, also run
 * once on Load, ends the dialog with OK as soon as no process matches. The close button kills each
 * match and waits for it to exit, then returns OK. Cancel, by button or Escape, ends the dialog
 * with Cancel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Updater
{
    // Okno zamykające aktualizowaną aplikację przed podmianą jej plików.
    public partial class CloseAppForm : Form
    {
        private ApplicationInfo appInfo;

        public CloseAppForm(ApplicationInfo appInfo)
        {
            InitializeComponent();
            this.appInfo = appInfo;
            appNameLabel.Text = appInfo.appfullname;
        }

        private Process[] GetAppProcesses()
        {
            // Process names carry no extension, so exename "Demo.exe" is looked up as "Demo".
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(appInfo.exename));
        }

        private void checkTimer_Tick(object sender, EventArgs e) // aplikacja nie jest uruchomiona - można kontynuować aktualizację
        {
            if (GetAppProcesses().Length == 0)
            {
                checkTimer.Stop();
                DialogResult = DialogResult.OK;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            foreach (Process process in GetAppProcesses())
            {
                process.Kill();
                process.WaitForExit();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
