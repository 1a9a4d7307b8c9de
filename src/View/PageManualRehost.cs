/*
 * A two-step wizard page for rehosting without an internet connection. It adds an activation
 * selection step and an ending step to the StepControl base. Each time the page becomes active it
 * tells the handler to use the no-internet connection type.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageManualRehost : StepControl
	{
		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		public PageManualRehost(PageBase parentPage, IUserActionHandler actionHandler)
			: base(parentPage, actionHandler, Strings.NavTitleManualRehost)
		{
			// The steps are added in order, selection first and the ending page second. Both get
			// this page as their parent.
			AddStep(new PageRehostSelectActivations(this, actionHandler, ConnectionType.NoInternet));
			AddStep(new PageRehostEndNoInternet(this, actionHandler));
			this.Dock = DockStyle.Fill;	// Need to resize the parent control
		}

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleManualRehost; }
		}

		public override PageID GetPageID
		{
			get { return PageID.ManualRehost; }
		}

		public override void PageDidBecomeActive()
		{
			// This is repeated on every activation, so the handler holds the no-internet type even
			// after another page has set a different one.
			actionHandler.OnSetRehostConnectionType(ConnectionType.NoInternet);	// Inform Model of connection type
		}

		#region Code generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
