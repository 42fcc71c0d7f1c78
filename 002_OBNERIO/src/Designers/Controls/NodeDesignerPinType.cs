/*
 * Classifies designer pins as property, method or event; Property is zero, the default value.
 */
namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public enum NodeDesignerPinType
    {
        Event = 2,
        Method = 1,
        Property = 0
    }
}
