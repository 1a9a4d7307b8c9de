using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// First step of borrowing a CodeMeter activation by file between two computers. Each radio
    /// button installs the steps of one leg in the owning StepControl, as PageReturnByFile does for
    /// return by file:
    /// (a) destination: create the borrow request file;
    /// (b) source: choose the activation and the term, and write the borrow update;
    /// (c) destination: import the borrow update and write the receipt;
    /// (d) source: import the receipt.
    /// </summary>
    public class PageBorrowByFile : PageBaseStepper
    {
        #region Instance Data Members

        /// <summary>
        /// Never null after construction, because the constructor throws otherwise.
        /// </summary>
        private StepControl stepper;                        // Stepper we add pages to
        /// <summary>
        /// Records which set of future steps is currently installed in the stepper.
        /// </summary>
        private DataTransportContext currentContext;        // Context of the stepper pages

        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton radioCreateRequest;
        private RadioButton radioCreateUpdate;
        private RadioButton radioImportUpdate;
        private RadioButton radioImportReceipt;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// Calls the base class constructor
        /// </summary>
        public PageBorrowByFile(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();

            // Store a reference to the parent step page for adding sub-pages. The future steps are
            // added through the parent, so a parent of any other type is rejected at construction.
            stepper = ParentPage as StepControl;
            if (stepper == null)
            {
                throw new System.InvalidCastException("Parent of PageBorrowByFile must derive from StepControl");
            }
        }

        #endregion

        #region PageBase Overrides

        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleBorrowByFileStep1;
            }
        }

        public override PageID GetPageID
        {
            get
            {
                return PageID.BorrowByFile;
            }
        }

        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();

            // Re-selects the radio for the leg already chosen when the user steps back to this
            // page. On the first visit the first leg is chosen, which installs its steps.
            switch (currentContext)
            {
                case DataTransportContext.BorrowByFileUpdate:
                    radioCreateUpdate.Checked = true;
                    break;
                case DataTransportContext.BorrowByFileImport:
                    radioImportUpdate.Checked = true;
                    break;
                case DataTransportContext.BorrowByFileReceipt:
                    radioImportReceipt.Checked = true;
                    break;
                default:
                case DataTransportContext.BorrowByFileGet:
                    radioCreateRequest.Checked = true;
                    break;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Destination computer: write its CodeMeter binding (the borrow request) into the file.
        /// </summary>
        private void OnCreateRequestCheckChanged(object sender, System.EventArgs e)
        {
            // Steps are rebuilt only when the checked radio moves to a different leg; the event of
            // the radio being unchecked, and a repeat for the leg in effect, change nothing.
            if (radioCreateRequest.Checked && currentContext != DataTransportContext.BorrowByFileGet)
            {
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileGet),
                  new PageGetBindings(stepper, actionHandler, true),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileGet)
                });
                currentContext = DataTransportContext.BorrowByFileGet;
            }
        }

        /// <summary>
        /// Source computer: choose the activation and the term, and write the borrow update.
        /// </summary>
        private void OnCreateUpdateCheckChanged(object sender, System.EventArgs e)
        {
            if (radioCreateUpdate.Checked && currentContext != DataTransportContext.BorrowByFileUpdate)
            {
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileUpdate),
                  new PageBorrowByFileSelect(stepper, actionHandler),
                  new PageBorrowByFileSetTerm(stepper, actionHandler),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileUpdate)
                });
                currentContext = DataTransportContext.BorrowByFileUpdate;
            }
        }

        /// <summary>
        /// Destination computer: import the borrow update and write the receipt.
        /// </summary>
        private void OnImportUpdateCheckChanged(object sender, System.EventArgs e)
        {
            if (radioImportUpdate.Checked && currentContext != DataTransportContext.BorrowByFileImport)
            {
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileImport),
                  new PageBorrowByFileImportUpdateCreateReceipt(stepper, actionHandler),
                  new PageCreateDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileImport)
                });
                currentContext = DataTransportContext.BorrowByFileImport;
            }
        }

        /// <summary>
        /// Source computer: import the receipt. This leg ends with the import; no file is written
        /// afterwards.
        /// </summary>
        private void OnImportReceiptCheckChanged(object sender, System.EventArgs e)
        {
            if (radioImportReceipt.Checked && currentContext != DataTransportContext.BorrowByFileReceipt)
            {
                stepper.SetFutureSteps(new PageBaseStepper[]
                { new PageGetDataFile(stepper, actionHandler, DataTransportContext.BorrowByFileReceipt),
                  new PageBorrowByFileImportReceipt(stepper, actionHandler)
                });
                currentContext = DataTransportContext.BorrowByFileReceipt;
            }
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioCreateRequest = new System.Windows.Forms.RadioButton();
            this.radioCreateUpdate = new System.Windows.Forms.RadioButton();
            this.radioImportUpdate = new System.Windows.Forms.RadioButton();
            this.radioImportReceipt = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.radioCreateRequest, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioCreateUpdate, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioImportUpdate, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.radioImportReceipt, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // radioCreateRequest
            //
            this.radioCreateRequest.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioCreateRequest.AutoSize = true;
            this.radioCreateRequest.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.radioCreateRequest.Name = "radioCreateRequest";
            this.radioCreateRequest.TabIndex = 0;
            this.radioCreateRequest.TabStop = true;
            this.radioCreateRequest.Text = Strings.BorrowByFileSelectFileLabel;
            this.radioCreateRequest.UseVisualStyleBackColor = true;
            this.radioCreateRequest.CheckedChanged += new System.EventHandler(this.OnCreateRequestCheckChanged);
            //
            // radioCreateUpdate
            //
            this.radioCreateUpdate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioCreateUpdate.AutoSize = true;
            this.radioCreateUpdate.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.radioCreateUpdate.Name = "radioCreateUpdate";
            this.radioCreateUpdate.TabIndex = 1;
            this.radioCreateUpdate.TabStop = true;
            this.radioCreateUpdate.Text = Strings.BorrowByFileUpdateLabel;
            this.radioCreateUpdate.UseVisualStyleBackColor = true;
            this.radioCreateUpdate.CheckedChanged += new System.EventHandler(this.OnCreateUpdateCheckChanged);
            //
            // radioImportUpdate
            //
            this.radioImportUpdate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioImportUpdate.AutoSize = true;
            this.radioImportUpdate.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.radioImportUpdate.Name = "radioImportUpdate";
            this.radioImportUpdate.TabIndex = 2;
            this.radioImportUpdate.TabStop = true;
            this.radioImportUpdate.Text = Strings.BorrowByFileImportLabel;
            this.radioImportUpdate.UseVisualStyleBackColor = true;
            this.radioImportUpdate.CheckedChanged += new System.EventHandler(this.OnImportUpdateCheckChanged);
            //
            // radioImportReceipt
            //
            this.radioImportReceipt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioImportReceipt.AutoSize = true;
            this.radioImportReceipt.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.radioImportReceipt.Name = "radioImportReceipt";
            this.radioImportReceipt.TabIndex = 3;
            this.radioImportReceipt.TabStop = true;
            this.radioImportReceipt.Text = Strings.BorrowByFileReceiptLabel;
            this.radioImportReceipt.UseVisualStyleBackColor = true;
            this.radioImportReceipt.CheckedChanged += new System.EventHandler(this.OnImportReceiptCheckChanged);
            //
            // PageBorrowByFile
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageBorrowByFile";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
