using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class DialogInUseDetail : Form
    {
        public DialogInUseDetail(IUserActionHandler actionHandler, FeatureInfo feature) { }
        
    }
}
