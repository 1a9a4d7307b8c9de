using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class PageManageActivations : SidebarPageControl
    {
        public PageManageActivations(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler, "") { }
        
    }
}
