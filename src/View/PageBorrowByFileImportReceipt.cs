using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Borrow By File page - Import Receipt Page
    /// </summary>
    public partial class PageBorrowByFileImportReceipt : PageBaseStepper
    {
        public PageBorrowByFileImportReceipt(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler) 
        {
            InitializeComponent();
        }


        #region Page Status

        /// <summary>
        /// Gets name to display in History View
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitlePageBorrowByFileImportReceipt;
            }
        }

        /// <summary>
        /// Gets the associated page Id.
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.BorrowByFileImportReceipt;
            }
        }
        #endregion

        /// <summary>
        /// Called when the page becomes active
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // This runs every time the page becomes active, so the receipt import is requested
            // again on each visit, after the history is cleared.
            ClearHistory();
            string label = actionHandler.OnImportBorrowReceipt();
            // A non-empty result replaces the first label and blanks the second. A null or empty
            // result restores both default texts.
            if (!String.IsNullOrEmpty(label))
            {
                label1.Text = label;
                label3.Text = "";
            }
            else
            {
                label1.Text = Strings.BorrowByFileImportReceiptDefaultLabel1;
                label3.Text = Strings.BorrowByFileImportReceiptDefaultLabel2;
            }
        }
    }
}
