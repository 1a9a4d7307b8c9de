using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class PageRehostEndInternetSuccess : PageBaseStepper
    {
        public PageRehostEndInternetSuccess(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler) { }
        
    }
}
