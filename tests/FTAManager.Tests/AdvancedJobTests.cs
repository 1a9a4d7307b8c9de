/*
 * Drives the Advanced tab end to end through ProgramHarness. Each test opens a fresh harness,
 * navigates to a page, works its controls as a user would, and checks what the page shows and what
 * the presenter or the preferences file then holds. A click that opens a modal dialog is only
 * started, with an IAsyncResult; the dialog is then found or answered, and End is called
 * afterwards so the click has finished before the next assertion. Strings and control properties
 * are read through program.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.View;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// The Advanced tab: servers, the search path, CodeMeter and renewal settings, file access and
    /// bindings.
    /// </summary>
    public class AdvancedJobTests
    {
        [Fact]
        public void TheSearchPathIsEditedAndSavedOnlyBySave()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                PageFindActivations find = program.Page<PageFindActivations>();
                program.Navigate(PageID.FindAvailableActivations);
                // The link opens a modal dialog, so the click is only started here and is
                // completed by End once the dialog has been saved.
                IAsyncResult open = program.ClickLink(find, "linkPathUpdate");
                DialogSearchPath dialog = (DialogSearchPath)program.WaitForForm(f => f is DialogSearchPath);
                DataGridView grid = program.Grid(dialog, "dataGridViewPaths");
                // Before any edit, the dialog lists just the scratch activations folder.
                Assert.Equal(new[] { program.Scratch.Activations }, program.Column(grid, "colPathPath"));

                program.Click(dialog, "buttonAdd");
                // Typed as a user does; a bad port is flagged until it is corrected.
                foreach (string port in new[] { "27000", "99999", "27000" })
                {
                    // Each pass retypes row 1. 99999 is above the largest port number, 65535, so
                    // only that pass leaves the row's error text set, and the final 27000 must
                    // clear it again.
                    program.Type(grid, 1, "colPathPath", port + "@licserver", "colPathSelected");
                    Assert.Equal(port == "99999" ? program.Run(() => Strings.PathValidationIllegalPortNumber) : "", program.Run(() => grid.Rows[1].ErrorText));
                }
                program.SetCells(grid, "colPathSelected", true, r => r.Index == 1);

                // A click on the dialog's background saves nothing.
                program.Run(() => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, new object[] { EventArgs.Empty }));
                Assert.True(program.Run(() => dialog.Visible));
                Assert.DoesNotContain("licserver", program.Run(() => program.Presenter.SearchPath.Select(e => e.Text).ToArray()));

                program.Click(dialog, "buttonSave1");
                program.End(open);
                // Only after Save does the presenter's path hold the new entry, placed after the
                // folder.
                Assert.Equal(new[] { program.Scratch.Activations, "27000@licserver" }, program.Run(() => program.Presenter.SearchPath.Select(e => e.Text).ToArray()));

                // The Find page lists the server, and that it does not answer.
                DataGridView paths = program.Grid(find, "dataGridViewPaths");
                program.WaitUntil(() => program.Run(() => paths.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["colPathPath"].Value == "27000@licserver" && r.ErrorText == Strings.ServerStatusFnpUnresponsive)), "the server's status");
            }
        }

        [Fact]
        public void TheServicesAreShownAndRefreshed()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Navigate(PageID.ManageServer);
                PageManageServer page = program.Page<PageManageServer>();
                string running = program.Run(() => Strings.ServerStatusRunning);
                // The stopped message is a format string; it is filled here with the service's
                // short name to match the text on the page.
                program.WaitUntil(() => program.Texts(page).Contains(String.Format(program.Run(() => Strings.ServerStatusStopped), program.Run(() => Strings.ShortNameFlexNet))), "the stopped FlexNet service");

                program.Click(page, "buttonFNPServerRefresh");
                program.WaitUntil(() => program.Texts(page).Contains(running), "the running services");
            }
        }

        [Fact]
        public void CodeMeterAndRenewalSettingsAreKept()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // The settings are checked in the preferences file under the scratch folder, not
                // only on the page.
                string preferences = Path.Combine(program.Scratch.Folder, "data", "preferences.txt");

                program.Navigate(PageID.ConfigCMServer);
                PageConfigCMServer codeMeter = program.Page<PageConfigCMServer>();
                program.Check(codeMeter, "chkboxFavorCM");
                program.Check(codeMeter, "chkboxRunNetworkServer");
                IAsyncResult apply = program.BeginClick(codeMeter, "buttonCMApply");
                // The page's timer reads the settings every 5 s; the choice outlasts it.
                program.WaitForForm(f => f.Text == program.Run(() => Strings.CodeMeterSeverCaption));
                // 6000 ms spans one whole 5 s timer period plus a margin, so at least one timer
                // read happens while the question is open.
                System.Threading.Thread.Sleep(6000);
                program.Answer(f => f.Text == program.Run(() => Strings.CodeMeterSeverCaption), "", "Yes");
                program.End(apply);
                Assert.Contains("FavorCM=True", File.ReadAllText(preferences));
                Assert.Contains("RunCMNetworkServer=True", File.ReadAllText(preferences));

                // No program here opens the WebAdmin address: the user is told, and the program stays.
                IAsyncResult webAdmin = program.BeginClick(codeMeter, "buttonCMWebAdmin");
                program.Answer(f => f.Text == program.Run(() => Strings.WebsiteErrorCaption), "", "OK");
                program.End(webAdmin);

                program.Navigate(PageID.ConfigAutoRenewal);
                PageConfigAutoRenewal renewal = program.Page<PageConfigAutoRenewal>();
                program.Check(renewal, "autoRenewEnabledCheckBox");
                // Days out of range show the error's icon (on Mono a child of the box's layout panel) once laid out.
                program.SetText(renewal, "periodicTimeTextBox", "15");
                // 15 days is outside the accepted range, so the box carries the out-of-range
                // message.
                Assert.Equal(program.Run(() => Strings.ValidatePeriodicRenewTimeOutOfRange), program.ErrorsShown(renewal, "periodicTimeTextBox"));
                Assert.True(program.Run(() =>
                {
                    Control panel = renewal.Controls.Find("periodicTimeTextBox", true).Single().Parent;
                    // Layout is forced here, so the check does not depend on when the panel last
                    // laid itself out.
                    panel.PerformLayout();
                    return panel.Controls.Cast<Control>().Any(c => c.GetType().Name == "ErrorWindow" && c.Visible && c.Height > 0);
                }), "The error's icon is not shown.");
                program.SetText(renewal, "periodicTimeTextBox", "3");
                program.Click(renewal, "applyButton");
                Assert.Contains("AutoRenewalEnabled=True", File.ReadAllText(preferences));
                // The 3 days typed into the box are stored as minutes: 3 × 24 × 60 = 4320.
                Assert.Contains("PeriodicAutoRenewalMinutes=4320", File.ReadAllText(preferences));
            }
        }

        [Fact]
        public void FileAccessReportsWhatCannotBeOpenedAndBindingsAreListed()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.Navigate(PageID.FileAccess);
                PageFileAccess files = program.Page<PageFileAccess>();
                IAsyncResult click = program.BeginClick(files, "buttonViewDiagnostics");
                // The message text that is returned is asserted below to name the viewer program
                // that could not be found.
                string shown = program.Answer(f => f.Text == program.Run(() => Strings.CaptionCantFindDiagnosticsViewer), "FTDiagViewer.exe", "OK");
                program.End(click);
                Assert.Contains("FTDiagViewer.exe", shown);

                program.Navigate(PageID.ShowBindings);
                PageShowBindings bindings = program.Page<PageShowBindings>();
                // The bindings grid must include this machine's own host name in HOSTNAME= form.
                Assert.Contains("HOSTNAME=" + Dns.GetHostName(), program.Column(program.Grid(bindings, "dataGridBindings"), "colBinding"));
            }
        }
    }
}
