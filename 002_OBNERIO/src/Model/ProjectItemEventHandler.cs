/*
 * Handler signature that receives a sender and project item event arguments.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public delegate void ProjectItemEventHandler(object sender, ProjectItemEventArgs e);
}
