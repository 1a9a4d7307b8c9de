using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    // PLACEHOLDER
    public class DialogRestartWarning : Form
    {
        public DialogRestartWarning() { }
        
    }
}
