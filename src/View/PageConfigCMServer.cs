using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;
using System;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Class for the page used to configure the CodeMeter Server.
    /// Inherits from PageBase.
    /// </summary>
    public partial class PageConfigCMServer : PageBase
    {
        /// <summary>
        /// Store a reference to the parent page
        /// </summary>
        PageManageServer pageManageServer;

        #region Private Members

        // Time spacing used for preference read events
        private Int32 timerCount = 0;

        // Last CM settings read from preferences
        private bool isNetworkServer = false;
        private bool isFavorCM = false;
        #endregion

        #region Constructor

        public PageConfigCMServer(PageBase parentPage, IUserActionHandler actionHandler, PageManageServer pageManageServer)
            : base(parentPage, actionHandler)
        {
            // The check boxes must exist before GetCMsettings writes preference values into them.
            InitializeComponent();

            // Store a reference to the parent pageManageServer
            this.pageManageServer = pageManageServer;

            // Get current CodeMeter Server settings from preferences
            GetCMsettings(true);
        }
        #endregion

        #region Public Interface

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleConfigCMServer;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.ConfigCMServer;
            }
        }

        public override void PageDidBecomeActive()
        {
            GetCMsettings(true);
            // Setting a check box in GetCMsettings raises CheckedChanged before the matching field
            // is updated, so the Apply state is recomputed here against the final values.
            UpdateCMApplyProperties();
        }

        //When page become inactive, if any setting changed not applied, ask user about it
        public override bool PageDidBecomeInactive()
        {
            //if changes were never applied
            if (buttonCMApply.Enabled == true)
            {
                DialogResult result = MessageBox.Show(Strings.ConfigCMServerApplyPrompt, Strings.ConfigCMServersApplyTitle, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                {
                    // Returning false reports Cancel to the caller, with the unapplied edits still
                    // on screen.
                    return false;
                }
                else if (result == DialogResult.No)
                {
                    // No discards the edits by reading the saved values back over the check boxes.
                    GetCMsettings(true);
                    return true;
                }
                else
                {
                    ApplyCMServerChanges();
                    return true;
                }
            }
            return true;
        }

        //Apply function on applychanges button
        void ApplyCMServerChanges()
        {
            // Write any new CM settings if it has been changed
            if (isFavorCM != chkboxFavorCM.Checked)
            {
                // The favour setting is saved on its own, before and regardless of the
                // network-server prompt below.
                actionHandler.OnSetFavorCM(chkboxFavorCM.Checked);
                isFavorCM = chkboxFavorCM.Checked;
            }
            if (isNetworkServer != chkboxRunNetworkServer.Checked)
            {
                // ask the user to confirm his choice
                // this seems to be consistent with the rest of the GUI
                if (chkboxRunNetworkServer.Checked == true)
                {
                    // Only switching the network server on asks for confirmation; switching it off
                    // goes straight to RefreshServer.
                    if (MessageBox.Show(this, Strings.CodeMeterServerWarning, Strings.CodeMeterSeverCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        chkboxRunNetworkServer.Checked = false;
                        isNetworkServer = false;
                        // Declining restores the off state and returns before the reload below,
                        // while any favour change made above stays saved.
                        return;
                    }
                }

                // stop activity on the server being replaced
                pageManageServer.RefreshServer(chkboxRunNetworkServer.Checked, true);
            }

            // Reload CM settings and disable "Apply" button
            GetCMsettings(true);
            UpdateCMApplyProperties();
        }

        // Read CM settings from AppPrefs and set form controls
        void GetCMsettings(bool forceRead)
        {
            // If a check box differs from the last values read, then a setting has been changed
            // (the Apply button reads as disabled under Mono while a prompt is open)
            if (forceRead || (isNetworkServer == chkboxRunNetworkServer.Checked && isFavorCM == chkboxFavorCM.Checked))
            {
                // In the chained assignment the field is set first, so the CheckedChanged that the
                // check box raises finds no change to apply.
                chkboxRunNetworkServer.Checked = isNetworkServer = AppPreference.SharedInstance.RunCMNetworkServer;
                chkboxFavorCM.Checked = isFavorCM = AppPreference.SharedInstance.FavorCM;
            }
        }
        #endregion

        #region Form controls handlers
        private void timer_Tick(object sender, EventArgs e)
        {
            this.timer.Interval = 1000;  // Keep the timer interval at 1 second

            // Update the display from preferences every 5 seconds
            if ((timerCount % 5) == 0)
            {
                // timerCount starts at 0, so ticks 0, 5, 10 read at 0 s, 5 s and 10 s. Passing
                // false skips the read while a setting is changed, so polling never overwrites
                // unapplied edits.
                GetCMsettings(false);
            }

            this.timerCount++;
        }

        private void PageConfigCMServer_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible == true)
            {
                // Preferences are polled only while the page is shown.
                this.timer.Start();
            }
            else
            {
                this.timer.Stop();
            }
        }

        private void CmSeverSel_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCMApplyProperties();
        }

        private void FavorCM_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCMApplyProperties();
        }

        //controls operation of the apply changes button
        void UpdateCMApplyProperties()
        {
            // if setting has been changed ennable the button
            if (isNetworkServer != chkboxRunNetworkServer.Checked || isFavorCM != chkboxFavorCM.Checked)
            {
                // buttonCMApply.Enabled doubles as the pending-changes flag read by
                // PageDidBecomeInactive, so it must track whether either check box differs from
                // the last values read.
                buttonCMApply.Enabled = true;
                lblCMApply.Enabled = true;
            }
            else
            {
                buttonCMApply.Enabled = false;
                lblCMApply.Enabled = false;
            }
        }

        private void buttonCMWebAdmin_Click(object sender, EventArgs e)
        {
            actionHandler.OnCMWebAdmin();
        }

        private void buttonCMApply_Click(object sender, EventArgs e)
        {
            // ApplyCMServerChanges skips its own reload when the user declines the network-server
            // prompt, so the reload below covers that path too.
            ApplyCMServerChanges();

            //When "Apply changes" button is pressed, refresh the flags by latest setting, and disable the "Apply change button"
            GetCMsettings(true);
            UpdateCMApplyProperties();
        }
        #endregion
    }
}
