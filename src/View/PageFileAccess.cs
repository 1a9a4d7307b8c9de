/*
 * A page with three buttons, each of which forwards its click to the action handler with the page
 * itself as the first argument, so the page keeps no state of its own.
 */
using TorvaZa.SolviTo.FTAManager.Presenter;
using System;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Class for the page used to access the activation folder, options file and diagnostics.
    /// Inherits from PageBase.
    /// </summary>
    public partial class PageFileAccess: PageBase
    {

        public PageFileAccess(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            // This must run before any click, since it creates the buttons and attaches the
            // handlers below.
            InitializeComponent();
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleFileAccess;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.FileAccess;
            }
        }

        private void buttonBrowseActivationFolder_Click(object sender, EventArgs e)
        {
            actionHandler.OnBrowseActivationDirectory(this);
        }

        private void buttonEditOptionsFile_Click(System.Object sender, System.EventArgs e)
        {
            // The options file is named here by the fixed name flexsvr.opt, with null passed as
            // the second argument.
            actionHandler.OnEditTextFile(this, null, "flexsvr.opt");
        }

        private void buttonViewDiagnostics_Click(System.Object sender, System.EventArgs e)
        {
            actionHandler.OnViewDiagnostics(this);
        }
    }
}
