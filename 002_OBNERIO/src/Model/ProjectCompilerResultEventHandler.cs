/*
 * Handler signature that receives a sender and project compiler result event arguments.
 */
namespace RENVOTEC.Crawler.API.Model
{
    public delegate void ProjectCompilerResultEventHandler(object sender, ProjectCompilerResultEventArgs e);
}
