/*
 * Empty metadata class tagged with the "Category" data type through MetaData.
 */
namespace RENVOTEC.Crawler.API.Model.Meta
{
    [MetaData("Category")]
    public class CategoryInfo : MetaDataBase
    {
        public CategoryInfo()
        {
        }
    }
}
