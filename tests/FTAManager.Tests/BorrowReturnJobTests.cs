using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// Borrowing and returning activations, online and by file, against licence servers and a
    /// CodeMeter runtime that refuse every transfer.
    /// </summary>
    public class BorrowReturnJobTests
    {
        private const string Containers =
            "<Container serial=\"3-1000001\" type=\"CustomerContainer\" description=\"Lab server\">" +
            "<License feature=\"cad\" product=\"CAD\" version=\"2.0\" productVersion=\"2024\" serialNumber=\"S1\" quantity=\"3\" borrowHours=\"72\" /></Container>" +
            "<Container serial=\"3-2000002\" type=\"CodeMeterDongle\" description=\"CmStick\">" +
            "<License feature=\"cam\" product=\"CAM\" version=\"1.0\" productVersion=\"2023\" serialNumber=\"S2\" quantity=\"1\" borrowedFrom=\"3-1000001\" borrowStart=\"2026-12-01T08:00:00Z\" borrowEnd=\"2027-01-01T08:00:00Z\" /></Container>";

        [Fact]
        public void OnlineBorrowAndReturnReportTheRefusals()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Scratch.Containers(Containers);
                program.RefreshFeatures();

                program.Navigate(PageID.BorrowActivations);
                PageBorrowSelect select = program.Page<PageBorrowSelect>();
                DataGridView borrowGrid = program.Grid(select, "gridSelect");
                Assert.Equal(new[] { "cad" }, program.Column(borrowGrid, "colActivation"));
                program.SetCells(borrowGrid, "colSelect", true);
                program.Next(select);

                PageBorrowSetTerm term = program.Page<PageBorrowSetTerm>();
                string shown = program.Next(term, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("cad: The CodeMeter runtime refused the borrow", shown);
                Assert.Equal(PageID.BorrowResults, program.Leaf);
                Assert.Empty(program.Column(program.Grid(program.Page<PageBorrowResults>(), "gridResults"), "colActivation"));

                program.Navigate(PageID.ReturnActivations);
                PageReturnSelect returnSelect = program.Page<PageReturnSelect>();
                DataGridView returnGrid = program.Grid(returnSelect, "gridSelect");
                Assert.Equal(new[] { "cam" }, program.Column(returnGrid, "colActivation"));
                program.SetCells(returnGrid, "colSelect", true);
                shown = program.Next(returnSelect, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("cam: The CodeMeter runtime refused the return", shown);
            }
        }

        [Fact]
        public void ProductContainersFromVersion4Point10LendTheirLicences()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                string licence = "<License feature=\"{0}\" product=\"P\" serialNumber=\"{0}\" quantity=\"2\" borrowHours=\"24\" />";
                program.Scratch.Containers(
                    "<Container serial=\"3-4009\" type=\"ProductContainer\" boxVersion=\"4.9\">" + string.Format(licence, "v4_9") + "</Container>" +
                    "<Container serial=\"3-4010\" type=\"ProductContainer\" boxVersion=\"4.10\">" + string.Format(licence, "v4_10") + "</Container>" +
                    "<Container serial=\"3-5002\" type=\"ProductContainer\" boxVersion=\"5.2\">" + string.Format(licence, "v5_2") + "</Container>");
                program.RefreshFeatures();

                program.Navigate(PageID.BorrowActivations);
                string[] listed = program.Column(program.Grid(program.Page<PageBorrowSelect>(), "gridSelect"), "colActivation");
                Assert.Equal(new[] { "v4_10", "v5_2" }, listed.OrderBy(n => n).ToArray());
            }
        }
    }
}
