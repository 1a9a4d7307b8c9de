/*
 * Shows an about box whose caption and version lines are filled once, in the constructor, after
 * InitializeComponent has built the labels. The main version comes from the running application
 * and the four component versions from the action handler. The handler is kept so that the legal
 * notices link can hand a help request back to it. The OK button is both the accept and the cancel
 * button, so Enter and Escape both close the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// About box: the program's version, the versions of the four components it runs on, and a
    /// link to the legal notices.
    /// </summary>
    public class DialogAbout : Form
    {
        #region Instance Data Members

        /// <summary>
        /// Kept past construction only for the link click, which calls back into it.
        /// </summary>
        private IUserActionHandler actionHandler;

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelVersionMain;
        private Label labelFTACoreDescr;
        private Label labelFTACoreVersion;
        private Label labelBoostServiceDescr;
        private Label labelBoostServiceVersion;
        private Label labelFLEXnetDescr;
        private Label labelFLEXnetVersion;
        private Label labelCMDescr;
        private Label labelCMVersion;
        private LinkLabel linkLabelLegalNotices;
        private Button buttonOK;

        #endregion

        #region Constructor

        public DialogAbout(IUserActionHandler actionHandler)
        {
            this.actionHandler = actionHandler;
            // Must run before the label texts below are set, since it is what creates the labels;
            // the fields are null until then.
            InitializeComponent();

            this.Text = Application.ProductName;
            // The product version fills the placeholder of the localized format string.
            this.labelVersionMain.Text = String.Format(Strings.AboutVersionMain, Application.ProductVersion);
            this.labelFTACoreVersion.Text = actionHandler.FTACoreVersion;
            this.labelBoostServiceVersion.Text = actionHandler.FTABoostVersion;
            this.labelFLEXnetVersion.Text = actionHandler.FLEXnetVersion;
            this.labelCMVersion.Text = actionHandler.CMVersion;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Opens the legal notices help topic.
        /// </summary>
        private void linkLabelLegalNotices_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A one-item list asks for the legal notices page alone.
            actionHandler.OnLearnMoreRequest(new List<PageID> { PageID.LegalNotices });
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays the dialog out in code: a two-column table of descriptions and versions, the link
        /// and the button below. The form sizes itself to the table.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelVersionMain = new System.Windows.Forms.Label();
            this.labelFTACoreDescr = new System.Windows.Forms.Label();
            this.labelFTACoreVersion = new System.Windows.Forms.Label();
            this.labelBoostServiceDescr = new System.Windows.Forms.Label();
            this.labelBoostServiceVersion = new System.Windows.Forms.Label();
            this.labelFLEXnetDescr = new System.Windows.Forms.Label();
            this.labelFLEXnetVersion = new System.Windows.Forms.Label();
            this.labelCMDescr = new System.Windows.Forms.Label();
            this.labelCMVersion = new System.Windows.Forms.Label();
            this.linkLabelLegalNotices = new System.Windows.Forms.LinkLabel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowCount = 7;
            for (int row = 0; row < 7; row++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            }
            this.tableLayoutPanel1.Controls.Add(this.labelVersionMain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFTACoreDescr, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelFTACoreVersion, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelBoostServiceDescr, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelBoostServiceVersion, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelFLEXnetDescr, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelFLEXnetVersion, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelCMDescr, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelCMVersion, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.linkLabelLegalNotices, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 6);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(320, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(12);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // labelVersionMain
            //
            this.labelVersionMain.AutoSize = true;
            this.labelVersionMain.Margin = new System.Windows.Forms.Padding(3, 0, 3, 12);
            this.tableLayoutPanel1.SetColumnSpan(this.labelVersionMain, 2);
            this.labelVersionMain.Name = "labelVersionMain";
            //
            // labelFTACoreDescr
            //
            this.labelFTACoreDescr.AutoSize = true;
            this.labelFTACoreDescr.Margin = new System.Windows.Forms.Padding(3, 0, 12, 6);
            this.labelFTACoreDescr.Name = "labelFTACoreDescr";
            this.labelFTACoreDescr.Text = Strings.AboutFTACoreDescr;
            //
            // labelFTACoreVersion
            //
            this.labelFTACoreVersion.AutoSize = true;
            this.labelFTACoreVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelFTACoreVersion.Name = "labelFTACoreVersion";
            //
            // labelBoostServiceDescr
            //
            this.labelBoostServiceDescr.AutoSize = true;
            this.labelBoostServiceDescr.Margin = new System.Windows.Forms.Padding(3, 0, 12, 6);
            this.labelBoostServiceDescr.Name = "labelBoostServiceDescr";
            this.labelBoostServiceDescr.Text = Strings.AboutBoostServiceDescr;
            //
            // labelBoostServiceVersion
            //
            this.labelBoostServiceVersion.AutoSize = true;
            this.labelBoostServiceVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelBoostServiceVersion.Name = "labelBoostServiceVersion";
            //
            // labelFLEXnetDescr
            //
            this.labelFLEXnetDescr.AutoSize = true;
            this.labelFLEXnetDescr.Margin = new System.Windows.Forms.Padding(3, 0, 12, 6);
            this.labelFLEXnetDescr.Name = "labelFLEXnetDescr";
            this.labelFLEXnetDescr.Text = Strings.AboutFLEXnetDescr;
            //
            // labelFLEXnetVersion
            //
            this.labelFLEXnetVersion.AutoSize = true;
            this.labelFLEXnetVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelFLEXnetVersion.Name = "labelFLEXnetVersion";
            //
            // labelCMDescr
            //
            this.labelCMDescr.AutoSize = true;
            this.labelCMDescr.Margin = new System.Windows.Forms.Padding(3, 0, 12, 6);
            this.labelCMDescr.Name = "labelCMDescr";
            this.labelCMDescr.Text = Strings.AboutCMDescr;
            //
            // labelCMVersion
            //
            this.labelCMVersion.AutoSize = true;
            this.labelCMVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.labelCMVersion.Name = "labelCMVersion";
            //
            // linkLabelLegalNotices
            //
            this.linkLabelLegalNotices.AutoSize = true;
            this.linkLabelLegalNotices.Margin = new System.Windows.Forms.Padding(3, 6, 3, 12);
            this.tableLayoutPanel1.SetColumnSpan(this.linkLabelLegalNotices, 2);
            this.linkLabelLegalNotices.Name = "linkLabelLegalNotices";
            this.linkLabelLegalNotices.TabIndex = 1;
            this.linkLabelLegalNotices.TabStop = true;
            this.linkLabelLegalNotices.Text = Strings.LegalNotices;
            this.linkLabelLegalNotices.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLegalNotices_LinkClicked);
            //
            // buttonOK
            //
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.buttonOK, 2);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = Strings.OK;
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // DialogAbout
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
