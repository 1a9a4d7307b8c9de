using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class DialogConfirmRehost : Form
    {
        public DialogConfirmRehost(RehostList rehostList, string message) { }
        
    }
}
