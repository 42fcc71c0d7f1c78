/*
 * Opens the main window from a cleaned state and checks that the program starts with a new project
 * showing the designer of its single program, and that the status bar's clock fills in. App.Clean
 * runs before and after, so the test starts and ends in the same cleaned state.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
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
                var clock = App.Get<BarStaticItem>(form, "timeBarStaticItem"); // the status bar's clock ticks
                // Pumps messages every 20 ms for at most three seconds, because the caption can
                // still be empty right after Show; the match then requires the hh:mm:ss form.
                for (DateTime until = DateTime.Now.AddSeconds(3); string.IsNullOrEmpty(clock.Caption) && DateTime.Now < until; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.Matches(@"^\d\d:\d\d:\d\d$", clock.Caption);
                form.Close();
            }
            App.Clean();
        }
    }
}
