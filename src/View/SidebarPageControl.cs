/*
 * Shows child pages one at a time inside a two-column page: a fixed-width sidebar of links on the
 * left, and a content panel holding every child page, all but one hidden. AddPage records the page
 * in pages, adds its link above the learn-more link and docks the page, hidden, into panelContent.
 * ActivateChildAtIndex shows one page and bolds its link, relying on link i being sidebar control
 * i. Clicking a link does not switch pages; it passes the page's id to the presenter's
 * OnNavigationRequest.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// A page that shows one of its child pages at a time, with a side list of their titles to
    /// choose from and a "learn more" link under it.
    /// </summary>
    public class SidebarPageControl : PageBase
    {
        #region Fields

        private readonly List<PageBase> pages = new List<PageBase>();
        /// <summary>
        /// -1 means no page has been shown yet; GetLeafPage then returns this page.
        /// </summary>
        private int activeIndex = -1;

        private TableLayoutPanel tableLayoutPanel;
        private FlowLayoutPanel flowLayoutPanelSidebar;
        private LinkLabel linkLabelLearnMore;
        private Panel panelContent;

        #endregion

        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="parentPage">The page holding this one</param>
        /// <param name="actionHandler">The presenter</param>
        /// <param name="learnMore">Text of the link to the help of this group of pages</param>
        public SidebarPageControl(PageBase parentPage, IUserActionHandler actionHandler, string learnMore)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            linkLabelLearnMore.Text = learnMore;
            // With null or empty text the link is hidden, as for PageHomeContainer.
            linkLabelLearnMore.Visible = !string.IsNullOrEmpty(learnMore);
        }

        /// <summary>
        /// Adds a child page, with its title in the side list. The first page added is shown.
        /// </summary>
        public void AddPage(PageBase page)
        {
            // Read before Add, so it is the new page's position in pages.
            int index = pages.Count;
            pages.Add(page);

            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Margin = new Padding(3, 6, 3, 6);
            link.Name = "linkLabel" + page.GetPageID;
            link.Text = page.PageNavigationTitle;
            link.Tag = page;
            link.LinkClicked += linkLabelPage_LinkClicked;
            flowLayoutPanelSidebar.Controls.Add(link);
            // Moves the learn-more link to the last slot, which keeps it below the page links and
            // leaves link i at sidebar control index i.
            flowLayoutPanelSidebar.Controls.SetChildIndex(linkLabelLearnMore, flowLayoutPanelSidebar.Controls.Count - 1);

            page.Dock = DockStyle.Fill;
            // Every page starts hidden; only ActivateChildAtIndex makes one visible.
            page.Visible = false;
            panelContent.Controls.Add(page);

            if (0 == index)
            {
                // Only the first page is shown automatically; later pages wait for
                // ActivateChildAtIndex.
                ActivateChildAtIndex(0);
            }
        }

        #region PageBase

        public override IList<PageBase> ChildPages
        {
            get { return pages; }
        }

        public override void ActivateChildAtIndex(int index)
        {
            // An out-of-range index is ignored and the active page stays as it was.
            if (index < 0 || index >= pages.Count)
                return;

            activeIndex = index;
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Visible = (i == index);
                // The same i indexes both lists because AddPage keeps the learn-more link last.
                LinkLabel link = flowLayoutPanelSidebar.Controls[i] as LinkLabel;
                if (link != null)
                {
                    // A new Font is built from the sidebar font on each call, so only the active
                    // link is bold.
                    link.Font = new Font(flowLayoutPanelSidebar.Font, (i == index) ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }

        public override PageBase GetLeafPage
        {
            // Descends through nested containers to the innermost active page.
            get { return (activeIndex < 0) ? this : pages[activeIndex].GetLeafPage; }
        }

        #endregion

        #region Event Handlers

        private void linkLabelPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PageBase page = ((LinkLabel)sender).Tag as PageBase;
            if (page != null)
            {
                // Navigation goes by page id through the presenter rather than calling
                // ActivateChildAtIndex directly.
                actionHandler.OnNavigationRequest(page.GetPageID);
            }
        }

        private void linkLabelLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            actionHandler.OnLearnMoreRequest(PageContext);
        }

        #endregion

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.flowLayoutPanelSidebar = new FlowLayoutPanel();
            this.linkLabelLearnMore = new LinkLabel();
            this.panelContent = new Panel();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelSidebar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanelSidebar, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelContent, 1, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Margin = new Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // flowLayoutPanelSidebar
            // 
            this.flowLayoutPanelSidebar.BackColor = Color.WhiteSmoke;
            this.flowLayoutPanelSidebar.Controls.Add(this.linkLabelLearnMore);
            this.flowLayoutPanelSidebar.Dock = DockStyle.Fill;
            this.flowLayoutPanelSidebar.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanelSidebar.Name = "flowLayoutPanelSidebar";
            this.flowLayoutPanelSidebar.Padding = new Padding(6);
            this.flowLayoutPanelSidebar.WrapContents = false;
            // 
            // linkLabelLearnMore
            // 
            this.linkLabelLearnMore.AutoSize = true;
            this.linkLabelLearnMore.Margin = new Padding(3, 24, 3, 6);
            this.linkLabelLearnMore.MaximumSize = new Size(170, 0);
            this.linkLabelLearnMore.Name = "linkLabelLearnMore";
            this.linkLabelLearnMore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelLearnMore_LinkClicked);
            // 
            // panelContent
            // 
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Margin = new Padding(0);
            this.panelContent.Name = "panelContent";
            // 
            // SidebarPageControl
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "SidebarPageControl";
            this.Size = new Size(760, 480);
            this.flowLayoutPanelSidebar.ResumeLayout(false);
            this.flowLayoutPanelSidebar.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
