/*
 * Node that hosts a Gecko browser control and navigates it to the URL input. The control is
 * created together with a NodeForm and placed on it; creating the designer moves the control into
 * the designer's container, and DestroyDesigner puts it back on the form. Navigation needs the
 * browser's window handle. The URL setter therefore navigates right away only when the handle
 * exists; otherwise the HandleCreated handler navigates to the stored url once the handle appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Forms;
using RENVOTEC.Crawler.API.Plugins.Net.Chrome.Controls;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Plugins.Net.Chrome
{
    [NodeInfo("Chrome", null, Category = "Chrome", Description = "Chrome Browser", DefaultHeight = 200, DefaultWidth = 430)]
    [NodeInfo.NodeInfoIcon(typeof(global::RENVOTEC.Crawler.API.Plugins.Properties.Resources), "Chrome")]
    public class ChromeNode : Node
    {
        private NodeContainerDesigner nodeDesigner;
        internal ChromeControl chrome;
        internal bool docLoaded = false;

        public ChromeNode(Program program) : base(program)
        {
            nodeForm = new NodeForm(this);
            chrome = new ChromeControl(this);
            chrome.webBrowser.Visible = true;
            chrome.webBrowser.HandleCreated += new EventHandler(chrome_HandleCreated);
            nodeForm.Controls.Add(chrome);
        }

        /// <summary>
        /// Disposes the browser control before the base node.
        /// </summary>
        public override void Dispose()
        {
            chrome.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Navigates only when the browser has no Url yet or its Url text differs from the stored
        /// url. A later HandleCreated on a browser already at that url therefore does not reload
        /// the page.
        /// </summary>
        void chrome_HandleCreated(object sender, EventArgs e)
        {
            if (chrome.webBrowser.Url == null)
            {
                chrome.webBrowser.Visible = true;
                chrome.webBrowser.Navigate(url);
            }
            else
            {
                if (chrome.webBrowser.Url.ToString() != url)
                {
                    chrome.webBrowser.Visible = true;
                    chrome.webBrowser.Navigate(url);
                }
            }
        }

        /// <summary>
        /// The container is hidden while the node is being resized and shown again when resizing
        /// ends.
        /// </summary>
        protected override void OnDesignerBeginSizing()
        {
            base.OnDesignerBeginSizing();
            nodeDesigner.ContainerControl.DesignerContainer.Visible = false;
        }

        protected override void OnDesignerEndSizing()
        {
            base.OnDesignerEndSizing();
            nodeDesigner.ContainerControl.DesignerContainer.Visible = true;
        }

        /// <summary>
        /// Replaces the default designer with a NodeContainerDesigner instead of calling
        /// base.CreateDesigner. The control is removed from nodeForm before it is added to the
        /// container, and navigation is repeated if the handle already exists.
        /// </summary>
        public override void CreateDesigner()
        {
            nodeDesigner = new NodeContainerDesigner(this);
            designer = nodeDesigner;

            designer.Control.BackColor = System.Drawing.Color.Peru;
            // Insets the browser 10 pixels on the left, right and bottom, and 30 at the top.
            nodeDesigner.ContainerControl.ContainerPadding = new System.Windows.Forms.Padding(10, 30, 10, 10);
            nodeForm.Controls.Remove(chrome);
            nodeDesigner.ContainerControl.DesignerContainer.Controls.Add(chrome);
            if (chrome.webBrowser.IsHandleCreated)
            {
                chrome.webBrowser.Visible = true;
                chrome.webBrowser.Navigate(url);
            }
        }

        /// <summary>
        /// Returns the browser control to nodeForm after the base designer is torn down.
        /// </summary>
        public override void DestroyDesigner()
        {
            base.DestroyDesigner();
            nodeForm.Controls.Add(chrome);
        }

        [Browsable(false)]
        [NodePropertyPin(NodePinDirection.Output)]
        public ChromeControl Chrome
        {
            get { return chrome; }
        }

        [NodePropertyPin(NodePinDirection.Output)]
        [Browsable(false)]
        public bool DocumentLoaded
        {
            get { return docLoaded; }
        }

        private string url = "";

        [NodePropertyPin(NodePinDirection.Input)]
        public string URL
        {
            get { return url; }
            set
            {
                // Writing the same url is ignored. A new url is stored either way, but navigation
                // and the "URL" notification happen only when the handle already exists; otherwise
                // chrome_HandleCreated navigates later.
                if (url != value)
                {
                    url = value;
                    if (chrome.webBrowser.IsHandleCreated)
                    {
                        chrome.webBrowser.Visible = true;
                        chrome.webBrowser.Navigate(url);
                        NotifyPropertyChange("URL");
                    }
                }
            }
        }
    }
}
