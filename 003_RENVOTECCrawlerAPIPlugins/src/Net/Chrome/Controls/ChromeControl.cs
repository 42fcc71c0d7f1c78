using System;
using System.Windows.Forms;
using Skybound.Gecko;

namespace RENVOTEC.Crawler.API.Plugins.Net.Chrome.Controls
{
    /// <summary>
    /// The browser of a Chrome node: tells the node, and its wires, when its page is loaded.
    /// </summary>
    public class ChromeControl : UserControl
    {
        internal ChromeNode node;
        /// <summary>
        /// The browser fills this control, which in turn fills its parent.
        /// </summary>
        internal GeckoWebBrowser webBrowser = new GeckoWebBrowser { Dock = DockStyle.Fill };

        public ChromeControl(ChromeNode node)
        {
            this.node = node;
            Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;
        }

        void webBrowser_DocumentCompleted(object sender, EventArgs e)
        {
            // docLoaded is set before notifying, so handlers reading DocumentLoaded already see
            // true.
            node.docLoaded = true;
            node.NotifyPropertyChange("Chrome"); // wired nodes read the new page
            node.NotifyPropertyChange("DocumentLoaded");
        }
    }
}
