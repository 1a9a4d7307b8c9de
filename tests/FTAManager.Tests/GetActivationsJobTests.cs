using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// Getting new activations: online through the activation web service, and near an internet
    /// connection through a data file.
    /// </summary>
    public class GetActivationsJobTests
    {
        [Fact]
        public void OnlineTheRefusedQueryIsShownAndTheStepStays()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Navigate(PageID.GetNewActivations);
                PageEnterActivationInfo page = program.Page<PageEnterActivationInfo>();
                DataGridView grid = program.Grid(page, "dataGridActivationInfo");
                program.Type(grid, 0, "colSerialNumber", "ABCDE12345");
                program.Type(grid, 0, "colProductKey", "ABCDE-FGHJK");

                string shown = program.Next(page, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("ABCDE12345", shown);

                Assert.Equal(PageID.GetNewActivationStep2, program.Run(() => program.Form.Controls.Find("tabPageControl", true).OfType<PageBase>().Single().GetLeafPage.GetPageID));
            }
        }
    }
}
