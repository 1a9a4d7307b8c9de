/*
 * Walks the get-new-activations wizard in its two forms: online, where the activation web service
 * refuses the query, and near an internet connection, where a data file is written and downloaded
 * activations are later moved in. A separate test checks that a worker thread's report reaches the
 * progress dialog's text box on the program's UI thread, even while the dialog is still loading.
 * StartDataFile repeats the initiate leg up to the bindings page, and it reuses the same
 * phase-choice page each time.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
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
        /// <summary>
        /// The serial and product key typed on the first row are sent to the web service. The
        /// service refuses, so the progress dialog shows the refusal and the wizard does not move
        /// past step 2.
        /// </summary>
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

                // Next starts the query, and the progress dialog is answered once its text
                // contains "refused". The shown text must also name the serial that was queried.
                string shown = program.Next(page, () => program.Answer(f => f is ProgressFormBase, "refused", "Close"));
                Assert.Contains("ABCDE12345", shown);

                Assert.Equal(PageID.GetNewActivationStep2, program.Leaf);
            }
        }

        [Fact]
        public void AWorkersResultsReachTheProgressDialogOnItsOwnThreadEvenWhileItLoads()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // The dialog is created inside program.Run, so its controls belong to the thread
                // that Run uses. That thread is also recorded as ui below.
                ProgressFormBase dialog = program.Run(() => new ProgressFormIndeterminate("Query", ""));
                TextBox results = program.Run(() => dialog.Controls.Find("textBoxResults", true).OfType<TextBox>().Single());
                // changedOn records whichever thread raised TextChanged on the results box. The
                // final assertion requires it to be the UI thread, not the worker.
                Thread ui = program.Run(() => Thread.CurrentThread), changedOn = null;
                results.TextChanged += delegate { changedOn = Thread.CurrentThread; };

                // Mono raises Load before the dialog's thread owns its window, so a worker that
                // reports then sees no InvokeRequired.
                dialog.Load += delegate
                {
                    // The worker adds a result and closes the dialog from a thread of its own.
                    // Joining it inside Load means both calls finish while the dialog is still
                    // loading, before it is shown.
                    Thread worker = new Thread(() => { dialog.AddResultAsync("refused"); dialog.ThreadSafeClose(); });
                    worker.Start();
                    worker.Join();
                };
                // ShowDialog blocks until the dialog closes, so it is begun asynchronously and
                // ended after the dialog has been answered.
                IAsyncResult shown = program.Begin(() => dialog.ShowDialog(program.Form));
                program.Answer(f => f == dialog, "refused", "Close");
                program.End(shown);
                Assert.Same(ui, changedOn);
            }
        }

        /// <summary>
        /// The harness is built with null, as the offline cases are, so getting activations goes
        /// through the phase choice and a data file. The test covers the initiate leg twice and
        /// then the complete leg twice.
        /// </summary>
        [Fact]
        public void NearInternetTheDataFileCarriesTheBindingsAndTheDownloadedFilesAreMovedIn()
        {
            using (ProgramHarness program = new ProgramHarness(null))
            {
                // The dongle container's serial must appear as a hostId binding in the written
                // data file, without being ticked by the test.
                program.Scratch.Containers("<Container serial=\"3-1000001\" type=\"CodeMeterDongle\" description=\"CmStick\" />");
                string dataFolder = Path.Combine(program.Scratch.Folder, "stick");
                Directory.CreateDirectory(dataFolder);

                // Initiate: the data file gets the bindings ticked, the dongle from the start and
                // this computer by a click, which Mono toggles only in the cell's editing value.
                program.Navigate(PageID.GetNewActivations);
                PageChooseInternetNearPhase choose = program.Page<PageChooseInternetNearPhase>();
                PageGetBindings getBindings = StartDataFile(program, choose, dataFolder, "request");
                DataGridView bindings = program.Grid(getBindings, "dataGridBindings");
                // This computer's binding row is found by its value, and its cell is made current
                // before the click, as a real click on the cell would make it.
                int host = Array.IndexOf(program.Column(bindings, "colBinding"), Scratch.ThisHost);
                program.Run(() => bindings.CurrentCell = bindings.Rows[host].Cells["colSelected"]);
                program.End(program.ClickCell(bindings, host, "colSelected"));
                program.Next(getBindings);
                Assert.Equal(PageID.GetNewActivationStepCreateDataFile, program.Leaf);

                // The file is named after the text typed on the data file page, with .xml added.
                string written = File.ReadAllText(Path.Combine(dataFolder, "request.xml"));
                Assert.Contains("hostId=\"3-1000001\"", written);
                Assert.Contains("transferRequest=", written);
                Assert.Contains("hostId=\"" + Scratch.ThisHost + "\"", written);

                // Again: both rows are still ticked when the grid is left, as a click on Next leaves it.
                program.Next(program.LeafPage);
                // The second data file is begun on the same bindings grid. EndEdit commits the
                // pending cell edit, as leaving the grid by clicking Next does.
                StartDataFile(program, choose, dataFolder, "again");
                program.Run(() => bindings.EndEdit());
                program.Next(getBindings);
                Assert.Contains("hostId=\"" + Scratch.ThisHost + "\"", File.ReadAllText(Path.Combine(dataFolder, "again.xml")));

                // Complete: the activations downloaded for this computer are moved into its folder.
                string downloads = Path.Combine(program.Scratch.Folder, "downloads");
                // One activation for this host is placed in the downloads folder for the complete
                // leg to pick up.
                program.Scratch.Write(downloads, "new.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN7"));
                program.Navigate(PageID.GetNewActivations);
                program.Check(choose, "radioButtonPhaseComplete");
                program.Next(choose);
                PageGetDownloadedFilesLocation location = program.Page<PageGetDownloadedFilesLocation>();
                program.SetText(location, "textBoxFileLocation", downloads);
                program.Next(location);

                Assert.Equal(PageID.GetNewActivationCopyFilesConfirmation, program.Leaf);
                // The file must have been moved, not copied: it now exists in the activation
                // folder and is gone from downloads.
                Assert.True(File.Exists(Path.Combine(program.Scratch.Activations, "new.lic")));
                Assert.False(File.Exists(Path.Combine(downloads, "new.lic")));
                Assert.Equal(1, program.Run(() => program.Grid(program.Page<PageCopyFilesConfirmation>(), "dataGridFiles").Rows.Count));

                // Files for another computer only are not taken, and no earlier move is shown as done.
                program.Scratch.Write(downloads, "other.lic", Scratch.Feature("cad", "HOSTNAME=otherpc", "SN8"));
                program.Next(program.LeafPage);
                program.Check(choose, "radioButtonPhaseComplete");
                program.Next(choose);
                location = program.Page<PageGetDownloadedFilesLocation>();
                program.SetText(location, "textBoxFileLocation", downloads);
                program.Next(location);
                // other.lic holds only another computer's line, so it stays in downloads. The
                // confirmation grid is empty because the earlier move is not listed again.
                Assert.True(File.Exists(Path.Combine(downloads, "other.lic")));
                Assert.Equal(0, program.Run(() => program.Grid(program.Page<PageCopyFilesConfirmation>(), "dataGridFiles").Rows.Count));
            }
        }

        /// <summary>Starts a data file of the given name and goes on to the bindings.</summary>
        private static PageGetBindings StartDataFile(ProgramHarness program, PageChooseInternetNearPhase choose, string folder, string name)
        {
            // The initiate leg sets the folder and name on the data file page, and the wizard must
            // then land on the bindings step.
            program.Check(choose, "radioButtonPhaseInitiate");
            program.Next(choose);
            PageGetDataFile getDataFile = program.Page<PageGetDataFile>();
            program.SetText(getDataFile, "textBoxFileLocation", folder);
            program.SetText(getDataFile, "textBoxFileName", name);
            program.Next(getDataFile);
            Assert.Equal(PageID.GetNewActivationStepGetBindings, program.Leaf);
            return program.Page<PageGetBindings>();
        }
    }
}
