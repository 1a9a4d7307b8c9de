/*
 * A modal progress dialog that a worker thread drives through the public methods, each of which
 * OnUiThread runs on the thread that created the form. The dialog never stops the work itself: a
 * confirmed Cancel only sets isCanceled, which the worker reads through IsCanceled. isDone splits
 * the running state, where any close turns into a cancel request, from the finished state, where
 * the dialog may close. A ThreadSafeClose that arrives before Load is stored in closeRequested and
 * run again from OnLoad. The two subclasses differ only in the bar style, which ReportProgress
 * checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// A modal progress dialog fed by a worker thread: a status line, a progress bar, the results
    /// (errors) reported on the way, and Cancel. When the work ends with results, the dialog stays
    /// open so they can be read, and Cancel becomes Close. Every member may be called from any thread.
    /// </summary>
    public class ProgressFormBase : Form
    {
        #region Fields

        /// <summary>
        /// Volatile so that reads of IsFormLoaded from other threads see the value set on the UI
        /// thread.
        /// </summary>
        private volatile bool isFormLoaded;
        /// <summary>
        /// Written only on the UI thread by AskToCancel; volatile because the worker polls it.
        /// </summary>
        private volatile bool isCanceled;
        /// <summary>
        /// Set only by ThreadSafeClose after Load; while false, OnFormClosing cancels every close.
        /// </summary>
        private bool isDone;
        /// <summary>
        /// Set when ThreadSafeClose runs before Load; OnLoad then repeats the call.
        /// </summary>
        private bool closeRequested;
        /// <summary>
        /// Taken at construction, so the form must be created on the thread that will run its
        /// message loop.
        /// </summary>
        private readonly Thread uiThread = Thread.CurrentThread;

        protected Label labelStatus;
        protected ProgressBar progressBar;
        private TextBox textBoxResults;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel;

        #endregion

        protected ProgressFormBase(string caption, string initialStatus)
        {
            InitializeComponent();
            Text = caption;
            labelStatus.Text = initialStatus;
        }

        #region Properties

        /// <summary>True once the dialog can take updates.</summary>
        public bool IsFormLoaded
        {
            get { return isFormLoaded; }
        }

        /// <summary>True once the user has confirmed Cancel.</summary>
        public bool IsCanceled
        {
            get { return isCanceled; }
        }

        #endregion

        #region Thread-safe methods

        public void ReportProgress(string message, int done, int total)
        {
            OnUiThread(delegate
            {
                labelStatus.Text = message;
                if (progressBar.Style != ProgressBarStyle.Marquee && total > 0)
                {
                    // With the default Maximum of 100, done 3 of total 8 gives 300 / 8 = 37; the
                    // clamp keeps out-of-range counts valid, and total 0 is skipped above, which
                    // avoids a division by zero.
                    progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, done * progressBar.Maximum / total));
                }
            });
        }

        public void UpdateProgress(string message)
        {
            OnUiThread(delegate { labelStatus.Text = message; });
        }

        public void AddResultAsync(string result)
        {
            OnUiThread(delegate
            {
                // The box is hidden until the first result arrives.
                textBoxResults.Visible = true;
                textBoxResults.AppendText(result + Environment.NewLine);
            });
        }

        /// <summary>
        /// Ends the work: closes the dialog, or, when results were reported, lets the user close it.
        /// </summary>
        public void ThreadSafeClose()
        {
            OnUiThread(delegate
            {
                // Before Load the request is only recorded; OnLoad replays it.
                if (!isFormLoaded)
                {
                    closeRequested = true;
                    return;
                }

                isDone = true;
                // Any reported result keeps the dialog open for reading instead of closing it.
                if (textBoxResults.TextLength > 0)
                {
                    // A marquee bar is switched to Continuous so the full value can show.
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Value = progressBar.Maximum;
                    labelStatus.Text = Strings.OperationCompletedWithErrors;
                    buttonCancel.Text = Strings.Close;
                    // Enabled again because a confirmed cancel in AskToCancel disables the button.
                    buttonCancel.Enabled = true;
                }
                else
                {
                    // isDone is already true, so OnFormClosing lets this Close through.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            });
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            isFormLoaded = true;
            if (closeRequested)
            {
                // Queued rather than called, so the close runs after OnLoad has returned.
                BeginInvoke(new MethodInvoker(ThreadSafeClose));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While the work runs, closing the dialog asks to cancel it.
            if (!isDone)
            {
                e.Cancel = true;
                AskToCancel();
            }
            base.OnFormClosing(e);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Once the work is done the button reads Close.
            if (isDone)
                Close();
            else
                AskToCancel();
        }

        private void AskToCancel()
        {
            // After a confirmed cancel, further requests ask nothing.
            if (isCanceled)
                return;

            // Button2 (No) is the default, so pressing Enter does not cancel.
            if (DialogResult.Yes == MessageBox.Show(this, Strings.ConfirmCancellationText, Strings.ConfirmCancellationCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                isCanceled = true;
                labelStatus.Text = Strings.Canceling;
                // With results it is enabled again by ThreadSafeClose; with none the dialog simply
                // closes.
                buttonCancel.Enabled = false;
            }
        }

        #endregion

        private void OnUiThread(MethodInvoker action)
        {
            // Mono's InvokeRequired stays false on every thread until after Load, so the threads are compared.
            if (Thread.CurrentThread != uiThread)
            {
                try
                {
                    // BeginInvoke does not wait, so the worker is never blocked; actions run later
                    // on the UI thread in the order they were posted.
                    BeginInvoke(action);
                }
                catch (InvalidOperationException)
                {
                    // The dialog is already gone.
                }
            }
            else if (!IsDisposed)
            {
                // On the UI thread the action runs at once, unless the form has been disposed.
                action();
            }
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelStatus = new Label();
            this.progressBar = new ProgressBar();
            this.textBoxResults = new TextBox();
            this.buttonCancel = new Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelStatus, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxResults, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonCancel, 0, 3);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new Padding(9);
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // labelStatus
            // 
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.Dock = DockStyle.Fill;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(440, 36);
            // 
            // progressBar
            // 
            this.progressBar.Dock = DockStyle.Fill;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(440, 20);
            // 
            // textBoxResults
            // 
            this.textBoxResults.Dock = DockStyle.Fill;
            this.textBoxResults.Multiline = true;
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.ReadOnly = true;
            this.textBoxResults.ScrollBars = ScrollBars.Vertical;
            this.textBoxResults.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Right;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = Strings.Cancel;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // ProgressFormBase
            // 
            this.ClientSize = new Size(480, 260);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressFormBase";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Progress dialog with a progress bar that shows how much is done.
    /// </summary>
    public class ProgressForm : ProgressFormBase
    {
        public ProgressForm(string caption)
            : base(caption, String.Empty)
        {
            // With Continuous, ReportProgress sets Value from the counts.
            progressBar.Style = ProgressBarStyle.Continuous;
            Name = "ProgressForm";
        }
    }

    /// <summary>
    /// Progress dialog for work of unknown length.
    /// </summary>
    public class ProgressFormIndeterminate : ProgressFormBase
    {
        public ProgressFormIndeterminate(string caption, string initialStatus)
            : base(caption, initialStatus)
        {
            // With Marquee, ReportProgress ignores the counts and updates only the text.
            progressBar.Style = ProgressBarStyle.Marquee;
            Name = "ProgressFormIndeterminate";
        }
    }
}
