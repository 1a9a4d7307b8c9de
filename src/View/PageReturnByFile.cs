using TorvaZa.SolviTo.FTAManager;
using TorvaZa.SolviTo.FTAManager.Presenter;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Class for the page used to return the context file via a file that the user copies
    /// Inherits from PageBase.
    /// </summary>
    public partial class PageReturnByFile : PageBaseStepper
    {
        /// <summary>
        /// Never null after construction, because the constructor throws otherwise.
        /// </summary>
        StepControl stepper;                        // Stepper we add pages to
        /// <summary>
        /// Records which set of future steps is currently installed in the stepper.
        /// </summary>
        DataTransportContext currentContext;        // Context of the stepper pages

        /// <summary>
        /// Constructor
        /// Calls the base class constructor
        /// </summary>
        public PageReturnByFile(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();

            // Store a reference to the parent step page for adding sub-pages
            stepper = ParentPage as StepControl;
            // The future steps are added through the parent, so a parent of any other type is
            // rejected at construction.
            if (stepper == null)
            {
                throw new System.InvalidCastException("Parent of PageReturnByFile must derive from StepControl");
            }
        }

        /// <summary>
        /// Components are disposed here because the designer part of this class has no Dispose of
        /// its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleReturnByFileStep1;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.ReturnByFile;
            }
        }

        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();

            // Re-selects the radio for the path already chosen when the user steps back to this
            // page.
            switch (currentContext)
            {
                case DataTransportContext.ReturnByFileUpdate:
                    radioGetUpdate.Checked = true;
                    break;
                case DataTransportContext.ReturnByFileImport:
                    radioImportUpdate.Checked = true;
                    break;
                case DataTransportContext.ReturnByFileReceipt:
                    radioImportReceipt.Checked = true;
                    break;
                // Any context other than the three listed falls through to the first option.
                default:
                case DataTransportContext.ReturnByFileSelect:
                    radioGetContext.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Event handler for the radio context button
        /// </summary>
        private void OnGetContextCheckChanged(object sender, System.EventArgs e)
        {
            // Steps are rebuilt only when the selection moves to a different context; a repeat
            // event for the context already in effect leaves the installed pages in place.
            if (currentContext != DataTransportContext.ReturnByFileSelect)
            {
                // Set all future steps
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileSelect),
                  new PageReturnByFileSelect(stepper, actionHandler),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileSelect)
                });
                currentContext = DataTransportContext.ReturnByFileSelect;
            }
        }

        /// <summary>
        /// Event handler for the radio get update button
        /// </summary>
        private void OnGetUpdateCheckChanged(object sender, System.EventArgs e)
        {
            // Same three-page pattern as the other paths: read a data file, process it, then write
            // a data file for the same context.
            if (currentContext != DataTransportContext.ReturnByFileUpdate)
            {
                // Set all future steps
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileUpdate),
                  new PageReturnByFileImportContextCreateUpdate(stepper, actionHandler),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileUpdate)
                });
                currentContext = DataTransportContext.ReturnByFileUpdate;
            }

        }

        /// <summary>
        /// Event handler for the radio import update button
        /// </summary>
        private void OnImportUpdateCheckChanged(object sender, System.EventArgs e)
        {
            if (currentContext != DataTransportContext.ReturnByFileImport)
            {
                // Set all future steps
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileImport),
                  new PageReturnByFileImportUpdateCreateReceipt(stepper, actionHandler),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileImport)
                });
                currentContext = DataTransportContext.ReturnByFileImport;
            }
        }

        /// <summary>
        /// Event handler for the radio import receipt button
        /// </summary>
        private void OnImportReceiptCheckChanged(object sender, System.EventArgs e)
        {
            // This path has only two steps; it ends by importing the receipt, with no data file
            // written afterwards.
            if (currentContext != DataTransportContext.ReturnByFileReceipt)
            {
                // Set all future steps
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.ReturnByFileReceipt),
                  new PageReturnByFileImportReceipt(stepper, actionHandler)
                });
                // Updated after SetFutureSteps, so a later event for this context does not install
                // the pages again.
                currentContext = DataTransportContext.ReturnByFileReceipt;
            }
        }
    }
}
