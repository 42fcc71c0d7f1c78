namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// The tree list of the project explorer and of the node lists.
    /// </summary>
    public class TreeListEx : DevExpress.XtraTreeList.TreeList
    {
    }
}
