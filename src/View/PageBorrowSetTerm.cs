using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class PageBorrowSetTerm : PageBaseStepper
    {
        public PageBorrowSetTerm(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler) { }
        
    }
}
