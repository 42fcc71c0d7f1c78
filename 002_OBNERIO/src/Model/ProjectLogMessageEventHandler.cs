/*
 * Handler signature that receives a sender and project log message event arguments.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public delegate void ProjectLogMessageEventHandler(object sender, ProjectLogMessageEventArgs e);
}
