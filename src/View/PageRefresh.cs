/*
 * Builds the refresh workflow as a step container whose steps depend on whether a connection is
 * available. A connected run selects activations and ends on a success page. A disconnected run
 * starts with a single page that chooses the later steps itself.
 */
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRefresh : StepControl
    {
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Constructor

        public PageRefresh(PageBase parentPage, IUserActionHandler actionHandler, bool bConnected) : base(parentPage, actionHandler, Strings.NavTitleRefreshMoreActivations)
        {

            // With bConnected false, only the disconnected page is added; PageRefreshDisconnected
            // replaces the steps after it through SetFutureSteps.
            if (bConnected)
            {
                AddStep(new PageRefreshSelectActivations(this, actionHandler));
                AddStep(new PageRefreshEndSuccess(this, actionHandler, DataTransportContext.NotInitialized));
            }
            else
            {
                AddStep(new PageRefreshDisconnected(this, actionHandler));
            }
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Reports NavTitleRefresh, a different string from the one passed to the base constructor.
        /// </summary>
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRefresh; }
        }

        public override Presenter.PageID GetPageID
        {
            get { return PageID.Refresh; }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // 
            // PageRefresh
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }

        #endregion
    }
}
