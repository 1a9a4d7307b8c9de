/*
 * Drives the running program through finding activations, printing the get-activation and rehost
 * summaries, and opening help and About, and checks what a user would see. Each test opens a
 * ProgramHarness, seeds its scratch folders with containers or activation files, navigates to a
 * page, and reads grids, dialogs and printed text. Controls are read and changed only inside
 * program.Run. A click that opens a modal dialog is begun, the dialog is answered, and then
 * program.End waits for the click to return before the next step. Print and Line build the
 * expected printed lines from the program's own resource strings, so the assertions follow its
 * wording rather than fixed text.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// Finding the available activations with their uses and borrows, printing the get-activation
    /// and rehost summaries, and help, learn more and About.
    /// </summary>
    public class FindPrintHelpJobTests
    {
        /// <summary>
        /// One container licence has three seats, two of them in use, and one of those two is
        /// borrowed. An expired local activation sits beside it. The test checks the counts, the
        /// expiry warning, and the two detail dialogs behind the counts.
        /// </summary>
        [Fact]
        public void FindListsCountsAndOpensTheUsesAndBorrowsAndWarnsOfExpiry()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // Worked example: quantity 3 gives Total 3. The two Use elements give In use 2,
                // since ann's and bob's uses both count. Only bob's has borrowed="true", so
                // Borrowed is 1.
                program.Scratch.Containers(
                    "<Container serial=\"3-1000001\" type=\"CustomerContainer\" description=\"Lab server\">" +
                    "<License feature=\"cad\" product=\"CAD\" version=\"2.0\" serialNumber=\"S1\" quantity=\"3\" inUse=\"2\" borrowHours=\"72\">" +
                    "<Use user=\"ann\" computer=\"PC1\" quantity=\"1\" start=\"2026-01-01T08:00:00\" borrowed=\"false\" />" +
                    "<Use user=\"bob\" computer=\"LAPTOP2\" quantity=\"1\" start=\"2026-02-01T08:00:00\" end=\"2026-02-04T08:00:00\" borrowed=\"true\" />" +
                    "</License></Container>");
                // This expired activation is written for this host, so the find page lists it, and
                // its row carries the expiry error checked below.
                program.Scratch.Write(program.Scratch.Activations, "old.lic", Scratch.Feature("old", Scratch.ThisHost, "SN9", expiry: "1-jan-2020"));
                program.RefreshFeatures();

                program.Navigate(PageID.FindAvailableActivations);
                DataGridView grid = program.Grid(program.Page<PageFindActivations>(), "dataGridViewActivations");
                // Rows are found by activation name rather than position, because the grid's row
                // order is not asserted.
                int cad = Array.IndexOf(program.Column(grid, "colActActivation"), "cad");
                int old = Array.IndexOf(program.Column(grid, "colActActivation"), "old");
                // For the cad row this reads Total, In use and Borrowed in that order and expects
                // "3", "2", "1".
                Assert.Equal(new[] { "3", "2", "1" }, new[] { "colActTotal", "colActInUse", "colActBorrowed" }.Select(c => program.Column(grid, c)[cad]).ToArray());
                // The expected text formats the ExpiredWarning resource with the expiry converted
                // to local time and shown as a long date, which is the form the row's ErrorText
                // must match.
                Assert.Equal(String.Format(program.Run(() => Strings.ExpiredWarning), new DateTime(2020, 1, 1).ToLocalTime().ToLongDateString()),
                             program.Run(() => grid.Rows[old].ErrorText));

                // Clicking the in-use cell opens a modal dialog, so the click stays pending until
                // OK closes it. End is called only after that.
                IAsyncResult click = program.ClickCell(grid, cad, "colActInUse");
                Form inUse = program.WaitForForm(f => f is DialogInUseDetail);
                // The in-use count counts the borrowed uses too.
                DataGridView uses = program.Grid(inUse, "gridDetails");
                // Both uses appear in the order of their Use elements: the plain use first, then
                // the borrowed one.
                Assert.Equal(new[] { "PC1", "LAPTOP2" }, program.Column(uses, "colComputer"));
                Assert.Equal(new[] { "In use", "Borrowed" }, program.Column(uses, "colType"));
                program.Click(inUse, "buttonOK");
                program.End(click);

                // The borrowed cell opens a different dialog, which lists only the borrowed use
                // (LAPTOP2), not the plain use on PC1.
                click = program.ClickCell(grid, cad, "colActBorrowed");
                Form borrows = program.WaitForForm(f => f is DialogBorrowDetail);
                Assert.Equal(new[] { "LAPTOP2" }, program.Column(program.Grid(borrows, "gridDetails"), "colComputer"));
                program.Click(borrows, "buttonOK");
                program.End(click);
            }
        }

        /// <summary>
        /// A delivered activation request is planted so that step 4 has a summary to print. A
        /// manual rehost of a local activation then gives the rehost summary, and its text is paged
        /// through the print control until it ends.
        /// </summary>
        [Fact]
        public void TheGetActivationAndRehostSummariesArePrinted()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // The refusing web service never fills the request list, so it is left as a
                // delivered request leaves it.
                program.Navigate(PageID.GetNewActivations);
                program.Run(() =>
                {
                    // The presenter's own request list is cleared and refilled in place, so the
                    // step 4 page reads this request and not a fresh one.
                    ActRequestList requests = program.Presenter.OnGetActivationRequestList();
                    requests.Clear();
                    requests.Add(new ActRequest
                    {
                        serial = "ABCDE12345", productKey = "ABCDE-FGHJK", productDesc = "CAD Suite", numberRequest = 2, numberAvail = 5,
                        success = eActReqSuccess.GotIt, HostID = BindingInfo.Create(BindingTypeCode.Local, Scratch.ThisHost, null, false),
                        Destination = program.Scratch.Activations, filename = "new.lic", acknowledgeStatus = new AcknowledgeStatus(true, null),
                        SelectedProductVersionItem = new ProductVersionItem("2024", TechSupportedFlags.FlexNet, LicensingService.eLicenseType.Counted)
                    });
                });
                program.Navigate(PageID.GetNewActivationStep4);
                Assert.Equal(PageID.GetNewActivationStep4, program.Leaf);
                // Print cancels the print dialog and returns the summary's text split into lines,
                // so each expected line is matched whole.
                string[] printed = Print(program, program.LeafPage);
                Assert.Contains(Line(program, Strings.GetActPrintProduct, "CAD Suite"), printed);
                Assert.Contains(Line(program, Strings.GetActPrintSerial, "ABCDE12345"), printed);

                // Manual rehost of a local activation ends on the page that prints the rehost code.
                program.Scratch.Write(program.Scratch.Activations, "cad.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN5"));
                program.Navigate(PageID.ManualRehost);
                PageBase select = program.LeafPage;
                Assert.Equal(PageID.RehostSelectActivationsNoInternet, program.Leaf);
                program.SetCells(program.Grid(select, "gridSelect"), "colSelectForRehost", true);
                // Next opens the rehost confirmation, which is answered with OK so the rehost goes
                // ahead and the wizard reaches its end page.
                program.Next(select, () => program.Answer(f => f is DialogConfirmRehost, "", "buttonOK"));
                Assert.Equal(PageID.RehostEndNoInternet, program.Leaf);

                printed = Print(program, program.LeafPage);
                // Single also asserts that the rehost produced exactly one result. Its code is
                // read back so that the printed code line can be compared exactly.
                string code = program.Run(() => program.Presenter.OnGetRehostResults().Single().RehostCode);
                Assert.False(String.IsNullOrEmpty(code));
                Assert.Contains(Line(program, Strings.RehostPrintProduct, "Product cad"), printed);
                Assert.Contains(Line(program, Strings.RehostPrintSerialNumber, "SN5"), printed);
                Assert.Contains(Line(program, Strings.RehostPrintRehostCode, code), printed);

                // The summary is printed page by page to its end.
                RichTextBoxPrintCtrl text = (RichTextBoxPrintCtrl)program.Run(() => program.LeafPage.Controls.Find("richTextCompletion", true).Single());
                program.Run(() =>
                {
                    using (Bitmap bitmap = new Bitmap(400, 400))
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        // The margin rectangle is 200 pixels wide and only three font lines high,
                        // so the summary cannot fit on one page. Each Print call must therefore
                        // stop early and return where it stopped.
                        PrintPageEventArgs page = new PrintPageEventArgs(graphics, new Rectangle(10, 10, 200, 3 * text.Font.Height), new Rectangle(0, 0, 400, 400), new PageSettings());
                        int index = 0, pages = 0;
                        // Each pass starts at the index the previous pass returned. The assertion
                        // that the index grows keeps the loop from spinning forever if a page
                        // prints nothing.
                        while (index < text.TextLength)
                        {
                            int next = text.Print(index, text.TextLength, page);
                            Assert.True(next > index);
                            index = next;
                            pages++;
                        }
                        Assert.Equal(text.TextLength, index);
                        // More than one page shows that the three-line height actually forced page
                        // breaks, rather than everything printing in one call.
                        Assert.True(pages > 1);
                    }
                });
            }
        }

        /// <summary>
        /// Help first fails with a not-found message before any pages exist. Once the shipped pages
        /// are copied in, the help link, F1 on the find page, and the About dialog's legal notices
        /// each ask for a viewer for their own page.
        /// </summary>
        [Fact]
        public void HelpLearnMoreAndAboutReachTheShippedPages()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // The resource strings are read on the program's thread, and the caption later
                // tells the help error box apart from the viewer message.
                string caption = program.Run(() => Strings.HelpErrorCaption);
                string notFound = program.Run(() => Strings.HelpErrorFileNotFound);
                // No help pages exist yet, so the help link shows the error box, whose text must
                // contain the file-not-found message.
                IAsyncResult click = program.ClickLink(program.Form, "linkLabelHelp");
                program.Answer(f => f.Text == caption, notFound, "OK");
                program.End(click);

                // The pages that ship with the program, where the model looks for them.
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help");
                // The shipped pages are copied from the test output's Help folder into the model's
                // help directory, which is where the program looks for them.
                Directory.CreateDirectory(program.Scratch.Model.HelpDirectory);
                foreach (string page in Directory.GetFiles(shipped))
                    File.Copy(page, Path.Combine(program.Scratch.Model.HelpDirectory, Path.GetFileName(page)));
                // The two page files that the F1 and legal-notices steps expect must be among the
                // shipped pages.
                Assert.True(File.Exists(Path.Combine(shipped, "22699.htm")) && File.Exists(Path.Combine(shipped, "196866.htm")));

                // No help viewer is installed here, so Mono says so, naming the page.
                click = program.ClickLink(program.Form, "linkLabelHelp");
                // Any form other than the help error box is taken as the viewer message, and its
                // text must name index.htm, the page the help link opens.
                Assert.Contains("index.htm", program.Answer(f => f.Text != caption, "help viewer", "OK"));
                program.End(click);

                program.Navigate(PageID.FindAvailableActivations);
                // OnHelpRequested is protected, so reflection raises it on the main form as F1
                // would. It is begun asynchronously because it ends in a modal message.
                click = program.Begin(() => typeof(Control).GetMethod("OnHelpRequested", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                                           .Invoke(program.Form, new object[] { new HelpEventArgs(Point.Empty) }));
                // With the find page showing, context help asks for that page's own file rather
                // than index.htm.
                Assert.Contains("22699.htm", program.Answer(f => f.Text != caption, "help viewer", "OK"));
                program.End(click);

                IAsyncResult about = program.ClickLink(program.Form, "linkLabelAbout");
                Form dialog = program.WaitForForm(f => f is DialogAbout);
                string shown = program.Texts(dialog);
                // Each of the four version strings must be non-empty and must appear somewhere in
                // the About dialog's text.
                foreach (string version in program.Run(() => new[] { program.Presenter.FTACoreVersion, program.Presenter.FTABoostVersion, program.Presenter.FLEXnetVersion, program.Presenter.CMVersion }))
                {
                    Assert.False(String.IsNullOrEmpty(version));
                    Assert.Contains(version, shown);
                }
                Assert.Contains("Legal notices", shown);
                click = program.ClickLink(dialog, "linkLabelLegalNotices");
                // The wait skips the About dialog itself and the help error box, so only the
                // viewer message for the legal notices page is answered.
                Assert.Contains("196866.htm", program.Answer(f => f != dialog && f.Text != caption, "help viewer", "OK"));
                program.End(click);
                program.Click(dialog, "buttonOK");
                program.End(about);
            }
        }

        /// <summary>Clicks the page's Print, cancels the print dialog, and returns the lines printed.</summary>
        private static string[] Print(ProgramHarness program, Control page)
        {
            // Print opens a modal print dialog, so the click is begun. The dialog, captioned
            // Print, is cancelled, and the click is then ended before the text is read.
            IAsyncResult click = program.BeginClick(page, "buttonPrint");
            program.Answer(f => f.Text == "Print", "", "Cancel");
            program.End(click);
            // The summary is read back from richTextCompletion and split on '\n', so each printed
            // key/value line becomes one array entry.
            return program.Run(() => page.Controls.Find("richTextCompletion", true).Single().Text.Split('\n'));
        }

        /// <summary>A printed key/value line.</summary>
        private static string Line(ProgramHarness program, string key, string value)
        {
            // The key/value format holds bold tags, but the rich text control shows plain text.
            // The tags are stripped so that, for example, the product key with "CAD Suite" matches
            // the printed line exactly.
            return program.Run(() => String.Format(Strings.PrintKeyValueFormat, key, value).Replace("<b>", "").Replace("</b>", ""));
        }
    }
}
