/*
 * An empty control with no behaviour of its own.
 */
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public class DesignerControl : Control
    {
        public DesignerControl()
        {
        }
    }
}
