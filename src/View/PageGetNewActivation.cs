/*
 * Builds a step sequence for getting new activations whose first step depends on bConnected: with
 * a connection it starts at PageEnterActivationInfo, otherwise at PageChooseInternetNearPhase with
 * true passed in. The page fills its parent and reports its own navigation title and page ID.
 */
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using FTACore = TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class PageGetNewActivation : StepControl
    {
        public PageGetNewActivation(PageBase parentPage, IUserActionHandler actionHandler, bool bConnected) 
            : base(parentPage, actionHandler, Strings.NavTitleGetMoreActivations)
        {
            if (bConnected)
                AddStep(new PageEnterActivationInfo(this, actionHandler));
            else
                AddStep(new PageChooseInternetNearPhase(this, actionHandler, true));
            Dock = DockStyle.Fill;
        }

        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleGetNewAct; }
        }
        public override PageID GetPageID
        {
            get
            {
                return PageID.GetNewActivations;
            }
        }
    }
}
