/*
 * Kinds of crawler data, each with a fixed number; Unknown is zero, the default value.
 */
namespace RENVOTEC.Crawler.API.Data
{
    public enum CrawlerDataType
    {
        ActionMeta = 2,
        ActionMetaData = 3,
        Actions = 1,
        Unknown = 0
    }
}
