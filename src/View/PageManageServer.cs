/*
 * A page that shows the combined status of two servers in one coloured label and offers a refresh
 * button. A timer built in the designer ticks every second while the page is visible, and each
 * tick rebuilds the label from the handler's two status queries. A refresh disables the button,
 * shows a yellow temporary message and delays the next tick to ten seconds. The following tick
 * restores the live status, re-enables the button and sets the one-second interval again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;


namespace TorvaZa.SolviTo.FTAManager.View
{
	public class PageManageServer: PageBase
	{
		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonFNPServerRefresh;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelFNPServerStatus;
		private System.Windows.Forms.Timer timer;


		#endregion

		public PageManageServer(PageBase parentPage, IUserActionHandler actionHandler)
			: base(parentPage, actionHandler)
		{
			InitializeComponent();
			// The label is filled at construction, before the timer has ticked for the first time.
			UpdateServerStatus();
		}

		public override string PageNavigationTitle
		{
			get { return Strings.NavTitleRefreshServer; }
		}

		public override PageID GetPageID
		{
			get { return PageID.ManageServer; }
		}

		private void FlashTemporaryStatus(Label lbl, string message)
		{
			// The timer is stopped and restarted with the longer interval so that the temporary
			// message stays up for the full ten seconds before timer_Tick overwrites it.
			timer.Stop();
			timer.Interval = 10000;		// 10 second display
			lbl.BackColor = Color.Yellow;
			lbl.Text = message;			// set status label
			timer.Start();
		}

		#region Callbacks

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			// The refresh uses the stored RunCMNetworkServer preference and never asks for a
			// server restart.
			bool runAsServer = Singleton<AppPreference>.SharedInstance.RunCMNetworkServer;
			RefreshServer(runAsServer, false);
		}

		#endregion

		#region Set FNP Server State

		public void RefreshServer(bool bRunAsServer, bool bRestartCMServer)
		{
			// The button stays disabled until the next UpdateServerStatus call, which normally
			// comes from timer_Tick.
			buttonFNPServerRefresh.Enabled = false;
			FlashTemporaryStatus(labelFNPServerStatus, Strings.ServerStatusRefreshing);
			actionHandler.OnServerRefreshRequested(bRunAsServer, bRestartCMServer);
		}

		#endregion

		#region Update UI

		private void UpdateServerStatus()
		{
			buttonFNPServerRefresh.Enabled = true;
			SolviTo.FTACore.ServerStatus fnpServer = actionHandler.OnFNPServerGetStatus();
			SolviTo.FTACore.ServerStatus cmServer = actionHandler.OnCMServerGetStatus();
			// The conditions are checked in priority order: any Stopped status (red), then a CM
			// Paused, StartPending or StopPending status (yellow), then any Unknown status
			// (yellow), and otherwise running (green). For example, FNP Unknown together with CM
			// Paused shows the paused message, because the CM checks come before the Unknown
			// check.
			if (fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Stopped ||
				cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.Stopped)
			{
				if ((fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Stopped) &&
					(cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.Stopped))
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusStopped2, Strings.ShortNameFlexNet, Strings.ShortNameCodeMeter);
				}
				else if (fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Stopped)
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusStopped, Strings.ShortNameFlexNet);
				}
				else
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusStopped, Strings.ShortNameCodeMeter);
				}
				labelFNPServerStatus.BackColor = Color.Red;
			}
			else if (cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.Paused)
			{
				labelFNPServerStatus.Text = Strings.ServerStatusCMPaused;
				labelFNPServerStatus.BackColor = Color.Yellow;
			}
			else if (cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.StartPending)
			{
				labelFNPServerStatus.Text = Strings.ServerStatusCMStartPending;
				labelFNPServerStatus.BackColor = Color.Yellow;
			}
			else if (cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.StopPending)
			{
				labelFNPServerStatus.Text = Strings.ServerStatusCMStopPending;
				labelFNPServerStatus.BackColor = Color.Yellow;
			}
			else if (fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Unknown || cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.Unknown)
			{
				if (fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Unknown && cmServer == TorvaZa.SolviTo.FTACore.ServerStatus.Unknown)
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusUnknown2, Strings.ShortNameFlexNet, Strings.ShortNameCodeMeter);
				}
				else if (fnpServer == TorvaZa.SolviTo.FTACore.ServerStatus.Unknown)
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusUnknown, Strings.ShortNameFlexNet);
				}
				else
				{
					labelFNPServerStatus.Text = string.Format(Strings.ServerStatusUnknown, Strings.ShortNameCodeMeter);
				}
				labelFNPServerStatus.BackColor = Color.Yellow;
			}
			else
			{
				labelFNPServerStatus.BackColor = Color.LawnGreen;
				labelFNPServerStatus.Text = Strings.ServerStatusRunning;
			}
		}

		#endregion

		private void timer_Tick(object sender, EventArgs e)
		{
			UpdateServerStatus();			// reset UI, so as not to hold temporary strings
			// This restores the one-second polling rate after FlashTemporaryStatus set the
			// ten-second delay.
			timer.Interval = 1000;			// 1 second interval
		}

		private void PageManageServer_VisibleChanged(object sender, System.EventArgs e)
		{
			// Polling happens only while the page is visible.
			if (Visible)
				timer.Start();
			else
				timer.Stop();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageManageServer));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelFNPServerStatus = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonFNPServerRefresh = new System.Windows.Forms.Button();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelFNPServerStatus, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.buttonFNPServerRefresh, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// labelFNPServerStatus
			// 
			resources.ApplyResources(this.labelFNPServerStatus, "labelFNPServerStatus");
			this.labelFNPServerStatus.BackColor = System.Drawing.Color.LawnGreen;
			this.labelFNPServerStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelFNPServerStatus.Name = "labelFNPServerStatus";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// buttonFNPServerRefresh
			// 
			resources.ApplyResources(this.buttonFNPServerRefresh, "buttonFNPServerRefresh");
			this.buttonFNPServerRefresh.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonFNPServerRefresh.Name = "buttonFNPServerRefresh";
			this.buttonFNPServerRefresh.UseVisualStyleBackColor = false;
			this.buttonFNPServerRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// PageManageServer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PageManageServer";
			this.VisibleChanged += new System.EventHandler(this.PageManageServer_VisibleChanged);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
