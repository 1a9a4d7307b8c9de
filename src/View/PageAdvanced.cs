/*
 * Builds the Advanced sidebar page. The constructor creates eight child pages and registers each
 * one through AddPage, and the two overrides supply the navigation title and page identifier for
 * this category. The base constructor also receives this category's learn-more string.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // This is the main control which holds all the other controls for the Advanced nav category
    public class PageAdvanced : SidebarPageControl
    {
        private System.ComponentModel.IContainer components;

        public PageAdvanced(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, Strings.LearnMoreAdvanced)
        {
            // The server-management page is created first because the CM-server configuration page
            // below takes this same instance as a constructor argument.
            PageManageServer manageServer = new PageManageServer(this, actionHandler);
            AddPage(manageServer);

            PageConfigCMServer configCMServer = new PageConfigCMServer(this, actionHandler, manageServer);
            AddPage(configCMServer);

            PageConfigAutoRenewal configAutoRenewal = new PageConfigAutoRenewal(this, actionHandler);
            AddPage(configAutoRenewal);

            PageFileAccess fileAccess = new PageFileAccess(this, actionHandler);
            AddPage(fileAccess);

            PageShowBindings showBindings = new PageShowBindings(this, actionHandler);
            AddPage(showBindings);

            PageManualRehost manualrehost = new PageManualRehost(this, actionHandler);
            AddPage(manualrehost);

            PageBorrowByFileSetup borrowByFileSetup = new PageBorrowByFileSetup(this, actionHandler);
            AddPage(borrowByFileSetup);

            PageReturnByFileSetup returnByFileSetup = new PageReturnByFileSetup(this, actionHandler);
            AddPage(returnByFileSetup);
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleAdvanced;
            }
        }

        /// <summary>
        /// Returns a fixed identifier, so every instance of this page reports PageID.Advanced.
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.Advanced;
            }
        }

        /// <summary>
        /// Disposes the designer container only when it was created and only when called from
        /// Dispose rather than a finalizer, then lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageAdvanced));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PageAdvanced";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
