using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class SidebarPageControl : PageBase
    {
        public SidebarPageControl(PageBase parentPage, IUserActionHandler actionHandler, string learnMore) : base(parentPage, actionHandler) { }
        public void AddPage(PageBase page) { }
    }
}
