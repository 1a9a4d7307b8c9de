/*
 * Hosts the main window: a white banner with help and about links above a TabPageControl that
 * holds the home, activations and advanced pages. Link clicks and the form's help request are
 * forwarded to the IUserActionHandler together with the tab control's current page context. On
 * load it closes the splash screen, asks the handler to refresh features and navigates to the page
 * given at construction. Windows device arrival and removal messages become a "DeviceChange"
 * notification posted through NotificationCenter on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Main FTA Manager user interface.
    /// 
    /// Responsibilities:
    /// - Top level User Interface
    /// </summary>
    public class FormMain : Form
    {
        private IUserActionHandler actionHandler;
        private PageID initialPage;

        /// <summary>
        /// Windows device-change message and the two event codes in its WParam that trigger a
        /// notification; other device events pass through untouched.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBanner;
        private System.Windows.Forms.LinkLabel linkLabelHelp;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabelAbout;
        private System.Windows.Forms.Label labelSeparator;
        private TabPageControl tabPageControl;

        #region Constructor
        /// <summary>
        /// Controls are built before pages are added, because AddPage needs the tab control created
        /// by InitializeComponent. Pages become tab indexes 0, 1 and 2 in the order added, which is
        /// the index order PageBase navigation uses.
        /// </summary>
        public FormMain( IUserActionHandler actionHandler, PageID initialPage )
        {
            this.actionHandler = actionHandler;
            this.initialPage = initialPage;

            InitializeComponent();
            
            // Stays on top only until the Load handler clears it, after the splash screen is
            // closed.
            TopMost = true;
            // Row 0 holds the banner panel, so this fixes the banner height at 80.
            this.tableLayoutPanel1.RowStyles[0].Height = 80;

            SidebarPageControl pageHome = new PageHomeContainer( tabPageControl, actionHandler );
            this.tabPageControl.AddPage(pageHome);

            SidebarPageControl pageManageActivations = new PageManageActivations(tabPageControl, actionHandler);
            this.tabPageControl.AddPage(pageManageActivations);

            SidebarPageControl pageAdvanced = new PageAdvanced(tabPageControl, actionHandler);
            this.tabPageControl.AddPage(pageAdvanced);
        }

        #region devices change
        // notify advanced page when device has been changed.
        private void PostDeviceChangeNotification()
        {
            NotificationCenter.PostNotification(this, "DeviceChange");
        }

        protected override void WndProc(ref Message m)
        {
            if (WM_DEVICECHANGE == m.Msg)
            {
                if ((DBT_DEVICEARRIVAL == (int)m.WParam) ||
                    (DBT_DEVICEREMOVECOMPLETE == (int)m.WParam))
                {
                    // device has been changed, reset advanced page
                    // some sn tools will handle messages advanced page, make it async
                    DeviceChangeDelegate d = new DeviceChangeDelegate(PostDeviceChangeNotification);
                    // The notification is posted to the UI thread and runs once this message is
                    // handled, so its handlers run on the UI thread without blocking it.
                    BeginInvoke(d);
                }
            }

            base.WndProc(ref m);
        }

        private delegate void DeviceChangeDelegate();

        #endregion

        #endregion

        #region Event Handlers

        /// <summary>
        /// The splash is closed before TopMost is cleared, and navigation to the initial page comes
        /// last, after the feature refresh request.
        /// </summary>
        private void FormMain_Load( object sender, EventArgs e )
        {
            SplashScreen.ThreadSafeClose();
            actionHandler.OnFeatureRefreshRequested();
            TopMost = false;
            NavigateTo(initialPage);
        }

        /// <summary>
        /// Raised on the form's help request, such as F1, and passes the leaf-to-root page IDs of
        /// the visible page.
        /// </summary>
        private void FormMain_HelpRequested( object sender, HelpEventArgs hlpevent )
        {
            this.actionHandler.OnLearnMoreRequest( this.tabPageControl.PageContext );
        }

        private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.actionHandler.OnHelpRequest( this.tabPageControl.PageContext );
        }

        /// <summary>
        /// The about dialog is modal to this form and is disposed when it closes.
        /// </summary>
        private void linkLabelAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using DialogAbout d = new DialogAbout(this.actionHandler);
            d.ShowDialog(this);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the full PageBase navigation on the tab control, including the leave check on the
        /// current page.
        /// </summary>
        public void NavigateTo( PageID pageID )
        {
            this.tabPageControl.NavigateTo( pageID );
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelBanner = new System.Windows.Forms.TableLayoutPanel();
            this.linkLabelAbout = new System.Windows.Forms.LinkLabel();
            this.linkLabelHelp = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.tabPageControl = new TabPageControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanelBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelBanner, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabPageControl, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanelBanner
            // 
            this.tableLayoutPanelBanner.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanelBanner, "tableLayoutPanelBanner");
            this.tableLayoutPanelBanner.Controls.Add(this.linkLabelAbout, 3, 0);
            this.tableLayoutPanelBanner.Controls.Add(this.linkLabelHelp, 1, 0);
            this.tableLayoutPanelBanner.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanelBanner.Controls.Add(this.labelSeparator, 2, 0);
            this.tableLayoutPanelBanner.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanelBanner.Name = "tableLayoutPanelBanner";
            // 
            // linkLabelAbout
            // 
            resources.ApplyResources(this.linkLabelAbout, "linkLabelAbout");
            this.linkLabelAbout.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelAbout.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelAbout.LinkColor = System.Drawing.Color.White;
            this.linkLabelAbout.Name = "linkLabelAbout";
            this.linkLabelAbout.TabStop = true;
            this.linkLabelAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAbout_LinkClicked);
            // 
            // linkLabelHelp
            // 
            resources.ApplyResources(this.linkLabelHelp, "linkLabelHelp");
            this.linkLabelHelp.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelHelp.LinkColor = System.Drawing.Color.White;
            this.linkLabelHelp.Name = "linkLabelHelp";
            this.linkLabelHelp.TabStop = true;
            this.linkLabelHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHelp_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelSeparator
            // 
            resources.ApplyResources(this.labelSeparator, "labelSeparator");
            this.labelSeparator.BackColor = System.Drawing.Color.Transparent;
            this.labelSeparator.ForeColor = System.Drawing.Color.White;
            this.labelSeparator.Name = "labelSeparator";
            // 
            // tabPageControl
            // 
            this.tabPageControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPageControl, "tabPageControl");
            this.tabPageControl.Name = "tabPageControl";
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FormMain";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormMain_HelpRequested);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanelBanner.ResumeLayout(false);
            this.tableLayoutPanelBanner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
