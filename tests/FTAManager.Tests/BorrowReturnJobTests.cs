/*
 * Runs the borrow and return wizards through ProgramHarness against scratch containers written as
 * XML, and every transfer the runtime is asked for is refused. Each test writes its containers and
 * calls RefreshFeatures so the pages see them. It then walks the wizard pages with Next and checks
 * what is listed, what is written to the data file and which refusal is shown. StartByFile brings
 * either by-file wizard to its data-file step, so one test can play the borrowing and then the
 * lending computer against the same file.
 */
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
        /// <summary>
        /// Two containers share one licence. The first lends cad (3 units, up to 72 borrow hours).
        /// The second holds 1 unit whose borrowedFrom names the first's serial, so that borrowed
        /// copy is what the return pages list.
        /// </summary>
        private const string Containers =
            "<Container serial=\"3-1000001\" type=\"CustomerContainer\" description=\"Lab server\">" +
            "<License feature=\"cad\" product=\"CAD\" version=\"2.0\" productVersion=\"2024\" serialNumber=\"S1\" quantity=\"3\" borrowHours=\"72\" /></Container>" +
            "<Container serial=\"3-2000002\" type=\"CodeMeterDongle\" description=\"CmStick\">" +
            "<License feature=\"cad\" product=\"CAD\" version=\"2.0\" productVersion=\"2024\" serialNumber=\"S1\" quantity=\"1\" borrowedFrom=\"3-1000001\" borrowStart=\"2026-12-01T08:00:00Z\" borrowEnd=\"2027-01-01T08:00:00Z\" /></Container>";

        [Fact]
        public void OnlineBorrowAndReturnReportTheRefusals()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // A third, empty computer container is added so the borrow has somewhere to go.
                program.Scratch.Containers(Containers + "<Container serial=\"3-3000003\" type=\"CodeMeterComputer\" description=\"Laptop\" />");
                program.RefreshFeatures();

                program.Navigate(PageID.BorrowActivations);
                PageBorrowSelect select = program.Page<PageBorrowSelect>();
                DataGridView borrowGrid = program.Grid(select, "gridSelect");
                // Only one cad row appears, although both containers hold it.
                Assert.Equal(new[] { "cad" }, program.Column(borrowGrid, "colActivation"));
                // The destination shows its name while it is chosen too.
                string chosen = program.Run(() => { borrowGrid.CurrentCell = borrowGrid.Rows[0].Cells["colDestination"]; return borrowGrid.EditingControl.Text; });
                Assert.Equal(program.Column(borrowGrid, "colDestination").Single(), chosen);
                program.SetCells(borrowGrid, "colSelect", true);
                program.Next(select);

                PageBorrowSetTerm term = program.Page<PageBorrowSetTerm>();
                // Next ends in a progress form; the lambda answers it with Close, and the returned
                // text is checked for the refusal below.
                string shown = program.Next(term, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("cad: The CodeMeter runtime refused the borrow", shown);
                Assert.Equal(PageID.BorrowResults, program.Leaf);
                // The refused borrow leaves the results page with no rows.
                Assert.Empty(program.Column(program.Grid(program.Page<PageBorrowResults>(), "gridResults"), "colActivation"));

                program.Navigate(PageID.ReturnActivations);
                PageReturnSelect returnSelect = program.Page<PageReturnSelect>();
                DataGridView returnGrid = program.Grid(returnSelect, "gridSelect");
                Assert.Equal(new[] { "cad" }, program.Column(returnGrid, "colActivation"));
                program.SetCells(returnGrid, "colSelect", true);
                shown = program.Next(returnSelect, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("cad: The CodeMeter runtime refused the return", shown);
            }
        }

        [Fact]
        public void ProductContainersFromVersion4Point10LendTheirLicences()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // {0} fills both the feature name and the serial number, so each licence is named
                // after its container's boxVersion.
                string licence = "<License feature=\"{0}\" product=\"P\" serialNumber=\"{0}\" quantity=\"2\" borrowHours=\"24\" />";
                program.Scratch.Containers(
                    "<Container serial=\"3-4009\" type=\"ProductContainer\" boxVersion=\"4.9\">" + string.Format(licence, "v4_9") + "</Container>" +
                    "<Container serial=\"3-4010\" type=\"ProductContainer\" boxVersion=\"4.10\">" + string.Format(licence, "v4_10") + "</Container>" +
                    "<Container serial=\"3-5002\" type=\"ProductContainer\" boxVersion=\"5.2\">" + string.Format(licence, "v5_2") + "</Container>");
                program.RefreshFeatures();

                program.Navigate(PageID.BorrowActivations);
                string[] listed = program.Column(program.Grid(program.Page<PageBorrowSelect>(), "gridSelect"), "colActivation");
                // Versions compare as numbers, not text: 4.10 counts as above 4.9 because 10 > 9,
                // though "4.10" sorts before "4.9" as text. Only the 4.9 container's licence is
                // left out. The listed names are sorted before the comparison, so the grid's own
                // order is not part of the check.
                Assert.Equal(new[] { "v4_10", "v5_2" }, listed.OrderBy(n => n).ToArray());
            }
        }
    
        [Fact]
        public void BorrowByFileCarriesTheRequestAndReportsTheRefusedUpdate()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Scratch.Containers(Containers + "<Container serial=\"3-3000003\" type=\"CodeMeterComputer\" description=\"Laptop\" />");
                program.RefreshFeatures();
                // The folder is created up front, so the data-file page is given a folder that
                // already exists.
                string folder = Path.Combine(program.Scratch.Folder, "stick");
                Directory.CreateDirectory(folder);

                // The borrowing computer writes its container's request (by its universal binding) into an empty data file.
                PageGetDataFile getDataFile = StartByFile(program, PageID.BorrowByFileSetup, "radioCreateRequest", folder);
                program.Next(getDataFile);
                PageGetBindings getBindings = program.Page<PageGetBindings>();
                DataGridView bindings = program.Grid(getBindings, "dataGridBindings");
                // All three container serials are offered as bindings. All but the empty computer
                // container are cleared, so the request is made for that one alone.
                Assert.Equal(new[] { "3-1000001", "3-2000002", "3-3000003" }, program.Column(bindings, "colBinding"));
                program.SetCells(bindings, "colSelected", false, r => (string)r.Cells["colBinding"].Value != "3-3000003");
                program.Next(getBindings);
                // The name borrow, given by StartByFile, ends up as borrow.xml in the folder.
                Assert.Contains("transferRequest=", File.ReadAllText(Path.Combine(folder, "borrow.xml")));

                // The lending computer picks the licence and term; the runtime refuses the update.
                getDataFile = StartByFile(program, PageID.BorrowByFileSetup, "radioCreateUpdate", folder);
                program.Next(getDataFile);
                PageBorrowByFileSelect select = program.Page<PageBorrowByFileSelect>();
                program.SetCells(program.Grid(select, "gridSelect"), "colSelect", true);
                program.Next(select);
                PageBorrowByFileSetTerm term = program.Page<PageBorrowByFileSetTerm>();
                program.Next(term);

                // The refused update keeps the wizard on the term step rather than moving on.
                Assert.Equal(PageID.BorrowByFileSetTerm, program.Leaf);
                Assert.Equal(program.Run(() => TorvaZa.SolviTo.FTAManager.Strings.BorrowByFileInvalidUpdate), program.ErrorsShown(term, "dateTimePicker", "textBoxDays", "textBoxHours"));
                // Nothing of the refused update reaches the data file.
                Assert.DoesNotContain("ContainerUpdate", File.ReadAllText(Path.Combine(folder, "borrow.xml")));
            }
        }

        [Fact]
        public void ReturnByFileCarriesTheReturnContextAndReportsTheRefusedUpdate()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Scratch.Containers(Containers);
                program.RefreshFeatures();

                // The borrowing computer writes the return context into the data file.
                PageGetDataFile getDataFile = StartByFile(program, PageID.ReturnByFileSetup, "radioGetContext", program.Scratch.Folder);
                program.Next(getDataFile);
                PageReturnByFileSelect select = program.Page<PageReturnByFileSelect>();
                program.SetCells(program.Grid(select, "gridSelect"), "colSelect", true);
                program.Next(select);
                // return.xml sits directly in the scratch folder, because that folder was given to
                // this wizard.
                Assert.Contains("<ReturnContext>", File.ReadAllText(Path.Combine(program.Scratch.Folder, "return.xml")));

                // The lending computer finds the lent licence; the runtime's refusal is shown.
                getDataFile = StartByFile(program, PageID.ReturnByFileSetup, "radioGetUpdate", program.Scratch.Folder);
                program.Next(getDataFile);
                PageBase update = program.LeafPage;
                program.Next(update);
                // The refusal names 3-1000001, the container the borrowed copy was taken from.
                Assert.Contains("The CodeMeter runtime refused the return for container 3-1000001.", program.Texts(update));
            }
        }

        /// <summary>Opens a by-file wizard on the given leg and names its data file.</summary>
        private static PageGetDataFile StartByFile(ProgramHarness program, PageID setup, string leg, string folder)
        {
            program.Navigate(setup);
            // The two setup pages lead to different first steps, picked here from the setup ID.
            PageID firstStep = setup == PageID.BorrowByFileSetup ? PageID.BorrowByFile : PageID.ReturnByFile;
            if (program.Leaf != firstStep)
            {
                // Next on the last step starts the wizard again.
                program.Next(program.LeafPage);
            }
            PageBase first = program.LeafPage;
            // leg names the radio button that picks which side of the exchange this run plays.
            program.Check(first, leg);
            program.Next(first);
            PageGetDataFile getDataFile = (PageGetDataFile)program.LeafPage;
            program.SetText(getDataFile, "textBoxFileLocation", folder);
            // The file name is given without an extension.
            program.SetText(getDataFile, "textBoxFileName", setup == PageID.BorrowByFileSetup ? "borrow" : "return");
            return getDataFile;
        }
    }
}
