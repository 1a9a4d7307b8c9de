/*
 * Asks for the folder that holds downloaded license files and passes it to the action handler when
 * the step is approved. Becoming active, and device-change notifications while the box is blank,
 * start a search for incoming license files. A "FoundIncomingLicenseFiles" result fills in the
 * folder only while the text box is blank, so it never overwrites a path already entered. Each
 * text change posts "NextStepEnableUpdated", and the stepper then re-checks the folder on disk.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageGetDownloadedFilesLocation : PageBaseStepper
    {
        public PageGetDownloadedFilesLocation(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
        {
            InitializeComponent();
            textBoxFileLocation.Text = String.Empty;
            NotificationCenter.AddObserver(OnDeviceChange, "DeviceChange");
            NotificationCenter.AddObserver(OnFoundIncomingLicenseFiles, "FoundIncomingLicenseFiles");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotificationCenter.RemoveObserver(this);
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text made only of whitespace counts as blank and gets replaced.
        /// </summary>
        private void UpdateDefaultLocation(string folder)
        {
            if (textBoxFileLocation.Text.Trim().Length > 0)
            {
                return;
            }
            textBoxFileLocation.Text = folder;
        }

        #region TitleBarBase overrides
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetDownloadedFilesLocation; }
        }
        #endregion

        #region PageBase overrides
        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationGetDownloadedFilesLocation; }
        }
        #endregion

        #region PageBase overrides
        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();
            actionHandler.StartIncomingLicenseFileSearch();
        }
        #endregion

        #region PageBaseStepper overrides
        /// <summary>
        /// The folder must exist and directly contain a .lic file or, failing that, a .WibuCmRaU
        /// file. Example: 0 .lic files and 2 .WibuCmRaU files means the second search returns 2, so
        /// the result is true. Any exception, such as a malformed path, gives false. The disk is
        /// searched on every query.
        /// </summary>
        public override bool IsNextStepEnabled
        {
            get
            {
                try
                {
                    if (String.IsNullOrEmpty(textBoxFileLocation.Text))
                    {
                        return false;
                    }

                    if (!Directory.Exists(textBoxFileLocation.Text))
                    {
                        return false;
                    }

                    string[] filesInSelectedPath = Directory.GetFiles(textBoxFileLocation.Text, "*.lic", SearchOption.TopDirectoryOnly);
                    int totalLicenseFiles = filesInSelectedPath.Length;
                    if (totalLicenseFiles < 1)
                    {
                        totalLicenseFiles = Directory.GetFiles(textBoxFileLocation.Text, "*.WibuCmRaU", SearchOption.TopDirectoryOnly).Length;
                    }
                    return totalLicenseFiles > 0;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Any exception keeps the user on this page, without a message.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            try
            {
                actionHandler.OnMoveToDefaultFrom(textBoxFileLocation.Text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// The dialog opens at the current text. Only OK replaces the text, and TextChanged then
        /// re-evaluates the Next button.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog.SelectedPath = textBoxFileLocation.Text;
            folderBrowserDialog.Description = Strings.SourceFolderBrowserPrompt;
            DialogResult result = folderBrowserDialog.ShowDialog(this);
            if (DialogResult.OK == result)
            {
                textBoxFileLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void textBoxFileLocation_TextChanged(object sender, EventArgs e)
        {
            NotificationCenter.PostNotification(this,"NextStepEnableUpdated");
        }

        private void textBoxFileLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyFilter.FilePath(sender, e);
        }

        /// <summary>
        /// Notifications can arrive on another thread, so BeginInvoke repeats the call on the UI
        /// thread. The search restarts only while the box is blank.
        /// </summary>
        private void OnDeviceChange(object sender, NotificationEventArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, NotificationEventArgs>(OnDeviceChange), new object[] { sender, args });
                return;
            }

            if (textBoxFileLocation.Text.Trim().Length <= 0)
            {
                actionHandler.StartIncomingLicenseFileSearch();
            }
            return;
        }

        /// <summary>
        /// Uses the same thread marshaling. A missing or empty "Folder" value is ignored.
        /// </summary>
        private void OnFoundIncomingLicenseFiles(object sender, NotificationEventArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, NotificationEventArgs>(OnFoundIncomingLicenseFiles), new object[] { sender, args });
                return;
            }

            string folder = args["Folder"] as string;
            if (!String.IsNullOrEmpty(folder))
            {
                UpdateDefaultLocation(folder);
            }
        }
    }
}
