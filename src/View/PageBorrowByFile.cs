using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class PageBorrowByFile : PageBaseStepper
    {
        public PageBorrowByFile(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler) { }
        
    }
}
