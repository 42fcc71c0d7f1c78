using System.Windows.Forms;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensNewProjectWithItsFirstProgram()
        {
            App.Clean();
            using (var form = new MainXtraForm())
            {
                Program.mainForm = form;
                form.Show();
                Application.DoEvents();
                var pf = Assert.IsType<ProjectXtraForm>(form.ActiveMdiChild);
                Assert.Single(pf.project.Programs);
                Assert.IsType<ProgramDesignerControl>(pf.pagesXtraTabControl.SelectedTabPage.Controls[0]);
                form.Close();
            }
            App.Clean();
        }
    }
}
