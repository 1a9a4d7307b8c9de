/*
 * Shows a step page with support contact instructions and an image. The instructions text is set
 * on the label after InitializeComponent, and the page reports its own navigation title and page
 * ID.
 */
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTAManager.Properties;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public partial class PageTechSupport : PageBaseStepper
    {
        public PageTechSupport(PageBase parentPage,
                               IUserActionHandler actionHandler) :
            base(parentPage, actionHandler)
        {
            InitializeComponent();

            labelInstructions.Text = Strings.ContactSupportInstructions;
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetNewActStepTechSupport; }
        }

        public override PageID GetPageID
        {
            get { return PageID.GetNewActivationStepTechSupport; }
        }
    }
}
