/*
 * Builds the Home tab as a sidebar container that holds a single PageHome, which lists one link
 * per activation task. A click on a link sends that task's PageID to the presenter through
 * OnNavigationRequest; the page does no navigation of its own. The container passes null as the
 * learn-more text, so its sidebar link is hidden.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The Home tab.
    /// </summary>
    public class PageHomeContainer : SidebarPageControl
    {
        public PageHomeContainer(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, null)
        {
            // As the first page added, PageHome is shown at once by AddPage.
            AddPage(new PageHome(this, actionHandler));
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleHome; }
        }

        public override PageID GetPageID
        {
            get { return PageID.HomeContainer; }
        }
    }

    /// <summary>
    /// The home page: links to the activation tasks.
    /// </summary>
    public class PageHome : PageBase
    {
        private FlowLayoutPanel flowLayoutPanel;
        private Label labelTitle;

        public PageHome(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            // Must run before AddTask, which adds links to flowLayoutPanel.
            InitializeComponent();

            // The panel flows top-down and already holds the title, so links appear below it in
            // the order of these calls.
            AddTask(Strings.NavTitleFindAvailableActivations, PageID.FindAvailableActivations);
            AddTask(Strings.NavTitleGetNewAct, PageID.GetNewActivations);
            AddTask(Strings.NavTitleBorrowActivations, PageID.BorrowActivations);
            AddTask(Strings.NavTitleReturnActivations, PageID.ReturnActivations);
            AddTask(Strings.NavTitleRehost, PageID.Rehost);
            AddTask(Strings.NavTitleRefresh, PageID.Refresh);
            AddTask(Strings.NavTitleAdvanced, PageID.Advanced);
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleHome; }
        }

        public override PageID GetPageID
        {
            get { return PageID.Home; }
        }

        private void AddTask(string title, PageID pageID)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Margin = new Padding(12, 6, 3, 6);
            // The name comes from the PageID's string form, so it is unique only while each PageID
            // is added once.
            link.Name = "linkLabel" + pageID;
            link.Text = title;
            // The anonymous method captures the pageID parameter, so each link keeps its own id.
            link.LinkClicked += delegate { actionHandler.OnNavigationRequest(pageID); };
            flowLayoutPanel.Controls.Add(link);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.labelTitle = new Label();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.labelTitle);
            this.flowLayoutPanel.Dock = DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new Padding(12);
            this.flowLayoutPanel.WrapContents = false;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.labelTitle.Margin = new Padding(3, 3, 3, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = Strings.NavTitleHome;
            // 
            // PageHome
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "PageHome";
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
