using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class PageHomeContainer : SidebarPageControl
    {
        public PageHomeContainer(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler, "") { }
        
    }
}
