/*
 * Shows the server's release notes for a new version in an embedded browser, as a fixed-size
 * scrolling block styled by the update site's stylesheet.
 */
using System.Windows.Forms;
using Updater;

namespace CheckerUpdate
{
    public partial class UpdateDetails : Form
    {
        public UpdateDetails(AppVersion appVersion)
        {
            InitializeComponent();
            // Loading about:blank first gives the control a Document to write into; the
            // description is inserted as raw HTML.
            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.Write("<html><link href=\"http://update.lanrovex.example/site/style.css\" type=\"text/css\" rel=\"stylesheet\"><body scroll=\"no\" style=\"margin:0; padding: 0;\"><div style=\"overflow-x: hidden; overflow-y: scroll; width:500; height:300; margin-left: 0px; margin-right: 10px;\">" + appVersion.description + "</div></body></html>");

        }
    }
}
