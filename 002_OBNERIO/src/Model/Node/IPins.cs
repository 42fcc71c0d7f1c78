#region
using System.Collections.Generic;

#endregion
namespace RENVOTEC.Crawler.API.Model
{
    public interface IPins
    {
        #region
        List<NodePin> Pins { get; set; }
        #endregion
    }
}
