/*
 * Shows the closing page of a rehost done without an Internet connection. Each time the page
 * becomes active it records the NoInternet connection type with the action handler, clears the
 * page history and rebuilds a read-only grid with one row per rehost result. The print button
 * fetches the same results from the handler again and hands them, with the completion rich-text
 * control, to a RehostPrinter. The support phone number is put into the prompt label once, at
 * construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The page which represents the end of the rehost process for a NoInternet connection it contains:
    ///  a rehast explanation about NoInternet
    ///  print functionality for the summary
    /// </summary>
    ///  ---------------------------------------------------------------------------------
    /// |>PREVIOUS  NEXT          About \ Help \ Support                                  |
    ///  ---------------------------------------------------------------------------------
    /// |                                   SolviTo Activation Manager                |
    /// |                                                                                 |
    /// |    Rehost Data Has Been Successfully Applied                                    |
    /// |    Please contact Customer Support at {0} if you experience activation problems.|
    /// |                                                                                 |    
    /// |                      #################################                          |
    /// |                                                                                 |    
    /// |                      #################################                          |
    /// |                                                                                 |    
    /// |                      #################################                          |
    /// |                                                                                 |
    /// |                                                                                 |    
    ///  ---------------------------------------------------------------------------------
    /// |                                              (Print Button)            Close |
    ///  ---------------------------------------------------------------------------------
public class PageRehostEndNoInternet : PageBaseStepper
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelPrompt;
        private CustomDataGrid gridRehost;
        private Panel panel1;
        private Button buttonPrint;
        /// <summary>
        /// Read-only rich-text control whose content is passed to the printer together with the
        /// rehost results.
        /// </summary>
        private RichTextBoxPrintCtrl richTextCompletion;
        private DataGridViewTextBoxColumn colProductName;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewTextBoxColumn colRehostCode;
        /// <summary>
        /// Filler column sized with Fill so it takes the remaining grid width; no cell in it is
        /// ever given a value.
        /// </summary>
        private DataGridViewTextBoxColumn colBlank;

        //--------------------------------------------------------------------------
        public PageRehostEndNoInternet(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();

            // Fill Labels
            if (labelPrompt.Text.Contains("{0}"))
            {
                labelPrompt.Text = string.Format(labelPrompt.Text, Singleton<AppPreference>.SharedInstance.SupportPhoneNumber);
            }
        }


        //--------------------------------------------------------------------------
        public override string PageNavigationTitle
        {
            get { return Strings.NavTitleRehostEndNoInternet; }
        }


        //--------------------------------------------------------------------------
        public override PageID GetPageID
        {
            get { return PageID.RehostEndNoInternet; }
        }


        //--------------------------------------------------------------------------
        public override void PageDidBecomeActive()
        {
            // Runs on every activation, so the connection type is recorded again and the rows are
            // rebuilt each time the page is shown.
            actionHandler.OnSetRehostConnectionType(ConnectionType.NoInternet);
            ClearHistory();

            RehostList rehostList = actionHandler.OnGetRehostResults();
            
            // On a null list the grid keeps whatever rows it already had, because the clear only
            // happens after this check; an empty list leaves an empty grid.
            if (rehostList == null) return;
            gridRehost.Rows.Clear();
            foreach (RehostInfo ri in rehostList)
            {
                // Rows.Add() returns the index of the new empty row, and its cells are then
                // addressed by column Name rather than by position.
                int iRow = gridRehost.Rows.Add();
                DataGridViewRow row = gridRehost.Rows[iRow];
                row.Cells[colProductName.Name].Value = ri.ProductName;
                row.Cells[colSerialNumber.Name].Value = ri.SerialNumber;
                // CodeMeter entries show their binding description in the binding column, and all
                // other entries show their host ID there.
                if (ri is RehostCm)
                    row.Cells[colBinding.Name].Value = (ri as RehostCm).Binding.Description;
                else
                    row.Cells[colBinding.Name].Value = ri.HostID;
                row.Cells[colRehostCode.Name].Value = ri.RehostCode;
                // A row gets error text only when the entry's Error is non-empty; null and ""
                // leave the row without an error mark.
                if(!String.IsNullOrEmpty(ri.Error))
                    row.ErrorText = ri.Error;
            }
        }

        
        //--------------------------------------------------------------------------
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The results are fetched from the handler at click time, not read back from the grid,
            // so the printout reflects the handler's current list.
            RehostPrinter rehostPrinter = new RehostPrinter(Strings.PrintDocRehost, this.richTextCompletion);

            //Begin printing
            rehostPrinter.Print(actionHandler.OnGetRehostResults());
        }


        //--------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //--------------------------------------------------------------------------
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRehostEndNoInternet));
            DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelPrompt = new Label();
            this.gridRehost = new CustomDataGrid();
            this.panel1 = new Panel();
            this.richTextCompletion = new RichTextBoxPrintCtrl();
            this.buttonPrint = new Button();
            this.colProductName = new DataGridViewTextBoxColumn();
            this.colSerialNumber = new DataGridViewTextBoxColumn();
            this.colBinding = new DataGridViewTextBoxColumn();
            this.colRehostCode = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.gridRehost)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            // 
            // gridRehost
            // 
            this.gridRehost.AllowUserToDeleteRows = false;
            this.gridRehost.Columns.AddRange(new DataGridViewColumn[] {
                this.colProductName,
                this.colSerialNumber,
                this.colBinding,
                this.colRehostCode,
                this.colBlank});
            gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridCellStyle.BackColor = SystemColors.Window;
            gridCellStyle.Font = new Font("Arial", 9.75F);
            gridCellStyle.ForeColor = Color.Black;
            gridCellStyle.SelectionBackColor = SystemColors.Highlight;
            gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridRehost.DefaultCellStyle = gridCellStyle;
            resources.ApplyResources(this.gridRehost, "gridRehost");
            this.gridRehost.Name = "gridRehost";
            this.gridRehost.ReadOnly = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.richTextCompletion);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Name = "panel1";
            // 
            // richTextCompletion
            // 
            resources.ApplyResources(this.richTextCompletion, "richTextCompletion");
            this.richTextCompletion.Name = "richTextCompletion";
            this.richTextCompletion.ReadOnly = true;
            // 
            // buttonPrint
            // 
            resources.ApplyResources(this.buttonPrint, "buttonPrint");
            this.buttonPrint.BackColor = SystemColors.ButtonFace;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            // 
            // colProductName
            // 
            this.colProductName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProductName, "colProductName");
            this.colProductName.Name = "colProductName";
            this.colProductName.ReadOnly = true;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            // 
            // colRehostCode
            // 
            this.colRehostCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colRehostCode, "colRehostCode");
            this.colRehostCode.Name = "colRehostCode";
            this.colRehostCode.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // PageRehostEndNoInternet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRehostEndNoInternet";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.gridRehost)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
