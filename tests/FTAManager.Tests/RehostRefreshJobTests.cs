/*
 * Exercises the rehost and refresh wizards on three routes. Online, the web service refuses.
 * Offline, a transport file is written, the other computer's answer is planted into it with
 * ContainerUpdates, and the file is read back. By hand, the program shows rehost codes.
 * StartDisconnected opens an offline wizard at its phase choice, restarting it if it was left on
 * its last step. Confirm answers the rehost confirmation and returns its serial and quantity
 * pairs. AssertWhole checks that grid columns show their values uncut, and Read loads a transport
 * file from disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// Rehosting and refreshing activations: online against a web service that refuses, through a
    /// transport file carried to another computer, and by hand (rehost codes).
    /// </summary>
    public class RehostRefreshJobTests
    {
        /// <summary>
        /// A valid rehost code in these pages is five hyphen-joined groups of five digits or
        /// uppercase letters.
        /// </summary>
        private const string RehostCode = "^[0-9A-Z]{5}(-[0-9A-Z]{5}){4}$";

        /// <summary>
        /// The expiry date is formatted with the invariant culture, so the month is written the
        /// same way on any machine. It is ten days ahead: not yet passed, and these are the
        /// activations the refresh pages list.
        /// </summary>
        private static readonly string Soon = DateTime.Now.AddDays(10).ToString("d-MMM-yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// An activation is rehosted online while the web service refuses. The wizard ends on the
        /// failure page, and the activation line stays in its file.
        /// </summary>
        [Fact]
        public void OnlineTheRefusedRehostEndsOnTheFailurePageAndKeepsTheActivation()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // Row 0 is the single cad activation. Row 1 is cam, counted with quantity 4, which
                // is the only row with a quantity list.
                string licence = program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"), Scratch.Feature("cam", Scratch.ThisHost, "SN2", "4"));
                program.Navigate(PageID.Rehost);
                Assert.Equal(PageID.RehostSelectActivationsWithInternet, program.Leaf);
                PageBase select = program.LeafPage;
                DataGridView grid = program.Grid(select, "gridSelect");

                // Entering and leaving the counted activation's quantity ticks nothing; choosing a
                // quantity in its list, as a click there does, ticks the row at once.
                program.Run(() =>
                {
                    // Only moving the current cell into and out of the quantity cell must leave
                    // row 1 unticked.
                    grid.CurrentCell = grid.Rows[1].Cells["colQuantityToRehost"];
                    grid.CurrentCell = grid.Rows[1].Cells["colProductForRehost"];
                });
                Assert.NotEqual("True", program.Column(grid, "colSelectForRehost")[1]);
                program.Run(() =>
                {
                    grid.CurrentCell = grid.Rows[1].Cells["colQuantityToRehost"];
                    // While the quantity cell is current, the grid's editing control is its combo
                    // box. OnSelectionChangeCommitted is protected, so reflection raises it as a
                    // user's pick of 2 would.
                    ComboBox quantity = (ComboBox)grid.EditingControl;
                    quantity.SelectedItem = "2";
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                    .Invoke(quantity, new object[] { EventArgs.Empty });
                });
                Assert.Equal("True", program.Column(grid, "colSelectForRehost")[1]);
                // The predicate ticks only row 0. Row 1 is already ticked by the quantity choice.
                program.SetCells(grid, "colSelectForRehost", true, r => r.Index == 0);

                // Worked example: the single activation is listed with quantity 1, and the counted
                // one with the 2 chosen from its list.
                Assert.Equal(new[] { "SN1 1", "SN2 2" }, program.Next(select, () => Confirm(program)));
                Assert.Equal(PageID.RehostEndInternetFail, program.Leaf);
                Assert.Contains("refused the rehost request", program.Texts(program.LeafPage));
                // The refused rehost leaves SN1's line in the activation file.
                Assert.Contains("SN=SN1", File.ReadAllText(licence));
            }
        }

        /// <summary>
        /// The initiate leg writes the rehost code into a transport file, and the activation file
        /// stays on this computer. The complete leg reads back a planted rehost update, replaces
        /// the activation, and leaves a receipt. A second run with two updates shows a row error.
        /// </summary>
        [Fact]
        public void ThroughAnotherComputerTheRehostCodesGoOutAndTheRehostedActivationComesIn()
        {
            using (ProgramHarness program = new ProgramHarness(null))
            {
                string licence = program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                string transportFile = Path.Combine(program.Scratch.Folder, "rehost.xml");

                // Initiate: the chosen activation and its rehost code are written into the file.
                PageBase fileName = StartDisconnected(program, PageID.Rehost, PageID.RehostDisconnectedStart, "radioButtonInitiateRehost");
                // A path of spaces names no file: Browse opens on the default data file, on the desktop.
                program.SetText(fileName, "textBoxFileLocation", "  ");
                // The desktop folder is created so the Open dialog can start there. Cancelling it
                // leaves the location empty, and the real path is then typed in.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                IAsyncResult browse = program.BeginClick(fileName, "buttonBrowse");
                program.Click(program.WaitForForm(f => f.Text == "Open"), "Cancel");
                program.End(browse);
                program.SetText(fileName, "textBoxFileLocation", transportFile);
                program.Next(fileName);
                PageBase select = program.LeafPage;
                Assert.Equal(PageID.RehostSelectActivationsNearInternet, select.GetPageID);
                program.SetCells(program.Grid(select, "gridSelect"), "colSelectForRehost", true);
                Assert.Equal(new[] { "SN1 1" }, program.Next(select, () => Confirm(program)));
                Assert.Equal(PageID.RehostEndOtherInternet, program.Leaf);
                // After the initiate leg, the file holds one entry for SN1 with a well-formed
                // code, and the activation file is still present.
                RehostInfo written = Read(transportFile).RehostList.Single();
                Assert.Equal("SN1", written.SerialNumber);
                Assert.Matches(RehostCode, written.RehostCode);
                Assert.True(File.Exists(licence));

                // Complete: the other computer sent back the rehosted activation for this one.
                TransportFile back = Read(transportFile);
                // The other computer's answer is planted by hand: a rehost update for this host,
                // keyed by this computer's DNS name in upper case, that carries SN1 with quantity
                // 4.
                ContainerUpdate update = new ContainerUpdate(Scratch.ThisHost, "Local", "", "", ContainerUpdateType.Rehost);
                update.Data = Encoding.ASCII.GetBytes(Scratch.Feature("cad", Scratch.ThisHost, "SN1", "4") + Environment.NewLine);
                update.FileName = "cad-rehosted.lic";
                update.AddDetail("SN1", "Product cad", "1.0", "1.0", 0u, "0", 0u, 4, null);
                back.Add(Dns.GetHostName().ToUpperInvariant(), update);
                back.Write();

                fileName = StartDisconnected(program, PageID.Rehost, PageID.RehostDisconnectedStart, "radioButtonCompleteRehost");
                // The activation file is not a transport file, so Next stays disabled until the
                // transport file's path replaces it.
                program.SetText(fileName, "textBoxFileLocation", licence);
                Assert.False(program.Run(() => fileName.Parent.Parent.Parent.Controls.Find("buttonNext", true).Single().Enabled));
                program.SetText(fileName, "textBoxFileLocation", transportFile);
                // The confirmation lists SN1 with the quantity 4 taken from the update's detail.
                Assert.Equal(new[] { "SN1 4" }, program.Next(fileName, () => Confirm(program)));

                Assert.Equal(PageID.RehostEndOtherInternetPhase2, program.Leaf);
                // The old activation file is removed and the update is written under its own file
                // name. The transport file then holds a receipt for SN1 and no pending updates.
                Assert.False(File.Exists(licence));
                Assert.Contains("SN=SN1 ", File.ReadAllText(Path.Combine(program.Scratch.Activations, "cad-rehosted.lic")));
                Assert.Equal(new[] { "SN1" }, program.Column(program.Grid(program.LeafPage, "gridRehost"), "colSerialNumber"));
                TransportFile receipt = Read(transportFile);
                Assert.Equal("SN1", receipt.Receipts.Single().Details.Single().SerialNumber);
                Assert.Empty(receipt.ContainerUpdates);

                // Of two updates of the activation, the second cannot be written: its row shows the failure.
                back = Read(transportFile);
                // The second update has an empty file name. Both updates are for SN1, and the
                // result grid's first row must carry an error text.
                foreach (string name in new[] { "cad-again.lic", "" })
                {
                    update = new ContainerUpdate(Scratch.ThisHost, "Local", "", "", ContainerUpdateType.Rehost);
                    update.Data = Encoding.ASCII.GetBytes(Scratch.Feature("cad", Scratch.ThisHost, "SN1", "4") + Environment.NewLine);
                    update.FileName = name;
                    update.AddDetail("SN1", "Product cad", "1.0", "1.0", 0u, "0", 0u, 4, null);
                    back.Add(Dns.GetHostName().ToUpperInvariant(), update);
                }
                back.Write();
                fileName = StartDisconnected(program, PageID.Rehost, PageID.RehostDisconnectedStart, "radioButtonCompleteRehost");
                program.SetText(fileName, "textBoxFileLocation", transportFile);
                program.Next(fileName, () => Confirm(program));
                DataGridView results = program.Grid(program.LeafPage, "gridRehost");
                Assert.NotEmpty(program.Run(() => results.Rows[0].ErrorText));
            }
        }

        /// <summary>
        /// Only SN1 is ticked for the manual rehost. Its line leaves cad.lic while SN2's stays, and
        /// client.lic, which has a SERVER line and USE_SERVER, is left in place.
        /// </summary>
        [Fact]
        public void ManualRehostDeletesTheActivationAndShowsItsRehostCode()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                string licence = program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"), Scratch.Feature("cam", Scratch.ThisHost, "SN2"));
                string client = program.Scratch.Write(program.Scratch.Activations, "client.lic", "SERVER licsrv ANY 27000", "USE_SERVER");
                program.Navigate(PageID.ManualRehost);
                PageBase select = program.LeafPage;
                Assert.Equal(PageID.RehostSelectActivationsNoInternet, select.GetPageID);
                // The predicate picks the row by its serial cell, so cam's row stays unticked
                // whatever the row order.
                program.SetCells(program.Grid(select, "gridSelect"), "colSelectForRehost", true, r => (string)r.Cells["colSerialForRehost"].Value == "SN1");
                Assert.Equal(new[] { "SN1 1" }, program.Next(select, () => Confirm(program)));

                Assert.Equal(PageID.RehostEndNoInternet, program.Leaf);
                DataGridView results = program.Grid(program.LeafPage, "gridRehost");
                Assert.Equal(new[] { "SN1" }, program.Column(results, "colSerialNumber"));
                Assert.Matches(RehostCode, program.Column(results, "colRehostCode").Single());
                AssertWhole(program, results, "colProductName", "colRehostCode");
                // The trailing space after each serial keeps it from matching a longer serial that
                // starts with the same characters.
                Assert.DoesNotContain("SN=SN1 ", File.ReadAllText(licence));
                Assert.Contains("SN=SN2 ", File.ReadAllText(licence));
                Assert.True(File.Exists(client));
            }
        }

        /// <summary>
        /// Checks that a refusal to refresh is shown on the activation's row and keeps Next
        /// disabled. An imported data file from another computer then adds a row under that
        /// computer's name.
        /// </summary>
        [Fact]
        public void OnlineTheRefusedRefreshIsShownOnItsRow()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1", expiry: Soon));
                program.Navigate(PageID.Refresh);
                Assert.Equal(PageID.RefreshSelections, program.Leaf);
                PageBase select = program.LeafPage;
                DataGridView grid = program.Grid(select, "gridSelect");
                Assert.Equal(new[] { "SN1" }, program.Column(grid, "colSerialNumber"));
                // The refusal appears both as the row's error text and in its Notes column.
                Assert.Contains("refused the can refresh request", program.Run(() => grid.Rows[0].ErrorText));
                Assert.Contains("refused the can refresh request", program.Column(grid, "colNotes").Single());

                // Ticked as a click does (on the current row), the row still does not enable Next.
                program.Run(() => grid.CurrentCell = grid.Rows[0].Cells["colProductName"]);
                program.SetCells(grid, "colSelect", true);
                Assert.False(program.Run(() => select.Parent.Parent.Parent.Controls.Find("buttonNext", true).Single().Enabled));

                // Another computer's refresh data file is imported: its activation is listed under that computer.
                string dataFile = Path.Combine(program.Scratch.Folder, "other.xml");
                TransportFile other = new TransportFile(dataFile);
                // The imported file holds a single refresh entry, for SN9 on a computer named
                // OTHERPC.
                other.RefreshList.Add(new RefreshInfo(new RehostFnp("SN9", "HOSTNAME=other", "Product other", 0, 0, "2099-01-01", "1.0", "1.0", 0u, "0", 0u, "OTHERPC", null, true)));
                other.Write();
                // The dialog opens on the desktop, which Mono's dialog needs to exist, as it does on a user's computer.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                IAsyncResult import = program.BeginClick(select, "buttonImport");
                Form open = program.WaitForForm(f => f.Text == "Open");
                // The path is typed into the Open dialog's editable combo box, which is the one
                // with DropDown style, and the dialog is then confirmed with Open.
                program.Run(() => open.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = dataFile);
                program.Click(open, "Open");
                program.End(import);
                // Rows from an imported file show their computer's name in front of the binding.
                Assert.Contains("OTHERPC: HOSTNAME=other", program.Column(grid, "colBinding"));
            }
        }

        /// <summary>
        /// The initiate leg writes this computer's bindings and SN1 into a refresh data file. The
        /// complete leg applies an update that renews SN1 and replaces the old activation file.
        /// </summary>
        [Fact]
        public void DisconnectedRefreshWritesTheRequestAndAppliesTheRenewedActivation()
        {
            using (ProgramHarness program = new ProgramHarness(null))
            {
                string licence = program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1", expiry: Soon));
                string folder = Path.Combine(program.Scratch.Folder, "stick");
                Directory.CreateDirectory(folder);
                string dataFile = Path.Combine(folder, "refresh.xml");

                // Initiate: the data file carries this computer's bindings and what to refresh.
                PageBase getDataFile = StartDisconnected(program, PageID.Refresh, PageID.RefreshDisconnected, "radioButtonPhaseInitiate");
                program.SetText(getDataFile, "textBoxFileLocation", folder);
                program.SetText(getDataFile, "textBoxFileName", "refresh");
                program.Next(getDataFile);
                Assert.Equal(PageID.RefreshCreateDataFile, program.Leaf);
                // The data file is polled until it exists and holds a refresh entry, since the
                // file is not finished when the page appears.
                program.WaitUntil(() => File.Exists(dataFile) && Read(dataFile).RefreshList.Any(), "the refresh list");
                TransportFile request = Read(dataFile);
                Assert.Contains(Scratch.ThisHost, request.Bindings.EverythingEnumerator.Select(b => b.HostID));
                Assert.Equal("SN1", request.RefreshList.Single().RehostInfo.SerialNumber);

                // Complete: the other computer sent back the renewed activation.
                TransportFile back = Read(dataFile);
                // This update is of the import-and-apply type, not a rehost. It carries SN1 with a
                // later expiry in a new file name.
                ContainerUpdate update = new ContainerUpdate(Scratch.ThisHost, "Local", "", "", ContainerUpdateType.ImportAndApply);
                update.Data = Encoding.ASCII.GetBytes(Scratch.Feature("cad", Scratch.ThisHost, "SN1", expiry: "1-jan-2099") + Environment.NewLine);
                update.FileName = "cad-renewed.lic";
                update.AddDetail("SN1", "Product cad", "1.0", "1.0", 0u, "0", 0u, 0, new DateTime(2099, 1, 1));
                back.Add(Dns.GetHostName().ToUpperInvariant(), update);
                back.Write();

                PageBase transportFile = StartDisconnected(program, PageID.Refresh, PageID.RefreshDisconnected, "radioButtonPhaseComplete");
                program.SetText(transportFile, "textBoxFileLocation", dataFile);
                program.Next(transportFile);

                Assert.Equal(PageID.RefreshEndSuccessDisconnected, program.Leaf);
                // The renewed activation replaces the old file, and the end page lists SN1.
                Assert.False(File.Exists(licence));
                Assert.Contains("1-jan-2099", File.ReadAllText(Path.Combine(program.Scratch.Activations, "cad-renewed.lic")));
                Assert.Equal(new[] { "SN1" }, program.Column(program.Grid(program.LeafPage, "gridRehost"), "colSerialNumber"));
            }
        }

        /// <summary>
        /// Opens an offline wizard at its phase choice, picks the leg, and goes to its next page.
        /// </summary>
        private static PageBase StartDisconnected(ProgramHarness program, PageID wizard, PageID choice, string leg)
        {
            program.Navigate(wizard);
            // If the wizard reopens on its last step rather than on its phase choice, one Next
            // returns it to that choice before the leg is picked.
            if (program.Leaf != choice)
            {
                // Next on the last step starts the wizard again.
                program.Next(program.LeafPage);
            }
            PageBase choose = program.LeafPage;
            Assert.Equal(choice, choose.GetPageID);
            program.Check(choose, leg);
            program.Next(choose);
            return program.LeafPage;
        }

        /// <summary>Confirms the rehost dialog and returns the serial numbers and quantities it listed.</summary>
        private static string[] Confirm(ProgramHarness program)
        {
            // Before OK is clicked, the product column must show its values uncut, and the listed
            // pairs are read.
            Form dialog = program.WaitForForm(f => f is DialogConfirmRehost);
            DataGridView grid = program.Grid(dialog, "gridRehost");
            AssertWhole(program, grid, "colProduct");
            // Serials and quantities are paired row by row, so a row with SN1 and 1 becomes "SN1
            // 1".
            string[] listed = program.Column(grid, "colSerialNumber").Zip(program.Column(grid, "colQuantity"), (s, q) => s + " " + q).ToArray();
            program.Click(dialog, "buttonOK");
            return listed;
        }

        /// <summary>Each column is as wide as its longest value.</summary>
        private static void AssertWhole(ProgramHarness program, DataGridView grid, params string[] columns)
        {
            // The grid must have at least one row, because Max over no rows throws. Each named
            // column must be at least as wide as its widest cell's preferred width.
            foreach (string column in columns)
                Assert.True(program.Run(() => grid.Columns[column].Width >= grid.Rows.Cast<DataGridViewRow>().Max(r => r.Cells[column].PreferredSize.Width)), column + " cuts its values off.");
        }

        /// <summary>
        /// The file is loaded from disk each time, so every call sees what was last written there.
        /// </summary>
        private static TransportFile Read(string path)
        {
            TransportFile file = new TransportFile(path);
            file.Read();
            return file;
        }
    }
}
