// Stand-in for Skybound.Gecko.GeckoWebBrowser (GeckoFX): loads a page synchronously into a DOM and shows its HTML source read-only.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Skybound.Gecko
{
    public class GeckoWebBrowser : Control
    {
        readonly RichTextBox view = new RichTextBox { ReadOnly = true, WordWrap = false, Dock = DockStyle.Fill };

        public GeckoWebBrowser()
        {
            Controls.Add(view);
        }

        public Uri Url { get; private set; }
        public GeckoDocument Document { get; private set; } = new GeckoDocument("");
        public GeckoWindow Window { get; } = new GeckoWindow();

        public event EventHandler DocumentCompleted;

        public void Navigate(string url)
        {
            Uri uri;
            if (string.IsNullOrWhiteSpace(url)) return;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                if (!File.Exists(url)) return;
                uri = new Uri(Path.GetFullPath(url));
            }
            Url = uri;
            string html;
            try
            {
                if (uri.IsFile)
                {
                    html = File.ReadAllText(uri.LocalPath);
                }
                else
                {
                    using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                    {
                        html = client.DownloadString(uri);
                    }
                }
            }
            catch (Exception ex)
            {
                Document = new GeckoDocument("");
                view.Text = ex.Message;
                return;
            }
            Document = new GeckoDocument(html);
            view.Text = html;
            // In this stub DocumentCompleted fires inside Navigate, before it returns, and never
            // fires on a failed load. In GeckoFX navigation is asynchronous, so the event fires
            // after Navigate has returned.
            DocumentCompleted?.Invoke(this, EventArgs.Empty);
        }
    }

    public class GeckoWindow
    {
        SimpleObjectForScripting scriptObject;

        public SimpleObjectForScripting CreateScriptObject()
        {
            return scriptObject ?? (scriptObject = new SimpleObjectForScripting());
        }
    }

    // Accepts JavaScript without running it (no script engine in this stand-in); keeps the last code given.
    public class SimpleObjectForScripting
    {
        public string LastCode { get; private set; }

        public void RunRawJavaScriptOnClient(string code, bool wait)
        {
            LastCode = code;
        }
    }
}
