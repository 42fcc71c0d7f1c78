using System.Windows.Forms;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Designers.Forms
{
    /// <summary>
    /// Keeps the controls of a node while the node has no designer.
    /// </summary>
    public class NodeForm : Form
    {
        /// <summary>
        /// The node handed to the constructor; the form keeps no other state.
        /// </summary>
        internal Node node;

        public NodeForm(Node node)
        {
            this.node = node;
        }
    }
}
