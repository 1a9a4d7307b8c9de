/*
 * Presents the top-level pages as tabs of a TabControl and acts as the root container of the
 * PageBase tree. Each tab stores its page in Tag, which is how ChildPages, GetLeafPage and the tab
 * events map tabs back to pages. A tab switch made by the user goes through NavigateTo. A switch
 * that navigation makes itself through ActivateChildAtIndex is marked by isManuallyTabbing, so the
 * tab events do not start navigation again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class TabPageControl : PageBase
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        /// <summary>
        /// True except while ActivateChildAtIndex changes the selection in code.
        /// </summary>
        private bool isManuallyTabbing = true;

        public TabPageControl()
        {
            InitializeComponent();
        }

        public void AddPage(PageBase page)
        {
            this.tabControl.TabPages.Add(page.PageNavigationTitle);
            // The new tab is the last one, so tab order and ChildPages order both follow the order
            // of AddPage calls.
            TabPage aTab =  this.tabControl.TabPages[(this.tabControl.TabPages.Count - 1)];
            aTab.Tag = page;
            aTab.Controls.Add(page);
            aTab.BackColor = Color.White;
            page.Dock = DockStyle.Fill;
        }

        public override PageBase GetLeafPage
        {
            // Follows the selected tab's page down to its own leaf; a tab whose Tag is not a page
            // gives null.
            get { return (this.tabControl.SelectedTab.Tag as PageBase) == null ? null : (this.tabControl.SelectedTab.Tag as PageBase).GetLeafPage; }
        }

        public override void ActivateChildAtIndex(int index) {
            // Lowering the flag stops the Selecting handler from calling NavigateTo again in the
            // middle of a navigation.
            isManuallyTabbing = false;
            this.tabControl.SelectedIndex = index;
            isManuallyTabbing = true;
        }

        public override IList<PageBase> ChildPages
        {
            get
            {
                List<PageBase> childPages = new List<PageBase>();
                foreach (TabPage aTab in this.tabControl.TabPages) {
                    childPages.Add(aTab.Tag as PageBase);
                }

                return childPages;
            }
        }

        public override string PageNavigationTitle
        {
            get { return ""; }
        }

        public override PageID GetPageID
        {
            get { return PageID.OuterTabContainer; }
        }

        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // When reached off the control's thread, the handler is re-posted to that thread and
            // returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new TabControlCancelEventHandler(tabControl_Selecting), new object[] { sender, e });
                return;
            }

            // if no manually tabbing, skip
            if (!isManuallyTabbing)
                return;

            PageBase page = e.TabPage.Tag as PageBase;

            if (page == null)
            {
                e.Cancel = true;
                return;
            }

            // Selecting a tab by hand runs full navigation to that tab's page.
            NavigateTo(page.GetPageID);
        }

        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // if no manually tabbing, skip
            if (!isManuallyTabbing)
                return;

            PageBase page = e.TabPage.Tag as PageBase;

            if (page == null)
            {
                e.Cancel = true;
                return;
            }

            // The leaving tab's active leaf may refuse to become inactive, which keeps the current
            // tab selected.
            if (!page.GetLeafPage.PageDidBecomeInactive())
            {
                e.Cancel = true;
                return;
            }
        }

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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(546, 356);
            this.tabControl.TabIndex = 0;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            // 
            // TabPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TabPageControl";
            this.Size = new System.Drawing.Size(546, 356);
            this.ResumeLayout(false);
        }
    }
}
