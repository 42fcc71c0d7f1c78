/*
 * Base form for the tab documents of the main window. The constructor fills the form with one
 * docked tab control for pages and creates an image collection. Subclasses override CanSave,
 * CanDelete and DoSave.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace RENVOTEC.Crawler.Forms.Edit
{
    /// <summary>
    /// Base of the documents that the main window shows as tabs: pages of items, saved to a file.
    /// </summary>
    public class EditXtraForm : XtraForm
    {
        protected internal XtraTabControl pagesXtraTabControl;
        protected internal ImageCollection imageCollection;
        internal string filePath = "";

        public EditXtraForm()
        {
            imageCollection = new ImageCollection();
            pagesXtraTabControl = new XtraTabControl();
            pagesXtraTabControl.Dock = DockStyle.Fill;
            pagesXtraTabControl.Name = "pagesXtraTabControl";
            Controls.Add(pagesXtraTabControl);
        }

        public PopupMenu PopupMenu { get; set; }

        /// <summary>
        /// A subclass that does not override this property reports that it cannot be saved.
        /// </summary>
        public virtual bool CanSave
        {
            get { return false; }
        }

        public virtual bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// The base method writes nothing and only keeps the path in filePath. An override that
        /// calls base keeps filePath current.
        /// </summary>
        public virtual void DoSave(string filePath)
        {
            this.filePath = filePath;
        }
    }
}
