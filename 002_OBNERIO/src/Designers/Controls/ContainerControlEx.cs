/*
 * A user control that turns on support for a transparent background colour.
 */
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public class ContainerControlEx : UserControl
    {
        internal bool mouseEnabled = false;

        public ContainerControlEx()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();
        }
    }
}
