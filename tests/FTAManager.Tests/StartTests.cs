using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainWindowOpensWithItsTabsAndListsTheActivationFiles()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                TabControl tabs = program.Run(() => program.Form.Controls.Find("tabControl", true).OfType<TabControl>().Single());
                Assert.Equal(new[] { "Home", "Manage activations", "Advanced" }, program.Run(() => tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray()));

                program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN100"));
                program.Navigate(TorvaZa.SolviTo.FTAManager.Presenter.PageID.FindAvailableActivations);
                DataGridView grid = program.Run(() => program.Page<PageFindActivations>().DataGridActivations);
                program.RefreshFeatures();
                Assert.Equal(1, program.Run(() => grid.Rows.Count));
                Assert.Equal("SN100", program.Run(() => grid.Rows[0].Cells["colActSerialNumber"].Value));
                Assert.Equal("Product cad", program.Run(() => grid.Rows[0].Cells["colActProduct"].Value));
                Assert.Equal(1, program.Run(() => tabs.SelectedIndex));
            }
        }
    }
}
