/*
 * Abstract, memberless base class that metadata classes such as CategoryInfo derive from.
 */
namespace RENVOTEC.Crawler.API.Model.Meta
{
    public abstract class MetaDataBase
    {
        protected MetaDataBase()
        {
        }
    }
}
