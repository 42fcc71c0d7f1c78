/*
 * Two kinds of node connection, with Basic as the zero default value.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public enum NodeConnectionType
    {
        Basic = 0,
        PropertyProperty = 1
    }
}
