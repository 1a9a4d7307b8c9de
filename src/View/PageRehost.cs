/*
 * Sets up the rehost wizard and chooses its steps by whether the computer is connected. The
 * presenter is told the connection type first, and then the matching step pages are added. The
 * disconnected path starts with a single step, PageRehostDisconnected, which adds the later steps
 * itself once the user picks a phase.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageRehost : StepControl
    {
        private System.ComponentModel.IContainer components;

        public PageRehost(PageBase parentPage, IUserActionHandler actionHandler, bool bConnected)
            : base(parentPage, actionHandler, Strings.NavTitleRehostMoreActivations)
        {
            // When bConnected is true, the wizard has two steps: activation selection, then a
            // success page. When it is false, the wizard starts with one step.
            if (bConnected)
            {
                actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnThisComputer);
                AddStep(new PageRehostSelectActivations(this, actionHandler, ConnectionType.InternetOnThisComputer));
                AddStep(new PageRehostEndInternetSuccess(this, actionHandler));
            }
            else
            {
                actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnAnotherComputer);
                AddStep(new PageRehostDisconnected(this, actionHandler));
            }
            Dock = DockStyle.Fill;
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRehost;
            }
        }

        public override PageID GetPageID
        {
            get { return PageID.Rehost; }
        }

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
