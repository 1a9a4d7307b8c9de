/*
 * Shows a fixed-size modal list of the activations a rehost will affect and waits for the user's
 * choice. The constructor runs InitializeComponent to create the controls. It then puts the
 * caller's message in the label and adds one read-only grid row per RehostInfo. Cells are looked
 * up by the column Name strings set in InitializeComponent, so those names and the constructor's
 * keys must stay equal. The caller reads the answer from DialogResult after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Asks the user to confirm a rehost: the message says what happens, the grid lists the
    /// activations to be rehosted. OK returns DialogResult.OK; Cancel, Escape and the close box
    /// return DialogResult.Cancel.
    /// </summary>
    public class DialogConfirmRehost : Form
    {
        #region Instance Data Members

        private TableLayoutPanel tableLayoutPanel1;
        private Label labelMessage;
        private CustomDataGrid gridRehost;
        private DataGridViewTextBoxColumn colProduct;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colQuantity;
        /// <summary>
        /// Fills the width the three content-sized columns leave, so they keep their fitted widths.
        /// </summary>
        private DataGridViewTextBoxColumn colBlank;
        private FlowLayoutPanel flowLayoutPanelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        #endregion

        #region Constructor

        /// <param name="rehostList">The activations to be rehosted; null shows an empty list.</param>
        /// <param name="message">What the rehost will do, shown above the list.</param>
        public DialogConfirmRehost(RehostList rehostList, string message)
        {
            // Must run first, because labelMessage and gridRehost stay null until it creates them.
            InitializeComponent();

            this.labelMessage.Text = message;

            // A null list leaves the grid empty, but the message and buttons still show.
            if (rehostList != null)
            {
                foreach (RehostInfo rehostInfo in rehostList)
                {
                    // Add with no values appends an empty row and returns its index. Setting cell
                    // values from code works even though the grid and its columns are read-only.
                    int index = this.gridRehost.Rows.Add();
                    DataGridViewRow row = this.gridRehost.Rows[index];
                    // An unknown column name here throws, so any change to a column's Name must be
                    // made in these keys too.
                    row.Cells["colProduct"].Value = rehostInfo.ProductName;
                    row.Cells["colSerialNumber"].Value = rehostInfo.SerialNumber;
                    // A partial quantity, when one was chosen, is the quantity to rehost; an
                    // uncounted activation (quantity 0) is one, as the list it was chosen in shows.
                    row.Cells["colQuantity"].Value = (rehostInfo.PartialQuantity > 0) ? rehostInfo.PartialQuantity : Math.Max(rehostInfo.Quantity, 1);
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays the dialog out in code: the message, the list of fixed size below it, and the
        /// buttons. The form sizes itself to the table.
        /// </summary>
        private void InitializeComponent()
        {
            // The list shows the same columns as the grid the activations were chosen in, so the
            // product and serial number headers come from PageRehostSelectActivations' resources.
            // The layout is set here in code.
            System.ComponentModel.ComponentResourceManager selectResources = new System.ComponentModel.ComponentResourceManager(typeof(PageRehostSelectActivations));
            DataGridViewCellStyle gridRehostCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.gridRehost = new TorvaZa.SolviTo.FTAManager.View.CustomDataGrid();
            this.colProduct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).BeginInit();
            this.flowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelButtons, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(12);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // labelMessage
            //
            this.labelMessage.AutoSize = true;
            this.labelMessage.Margin = new System.Windows.Forms.Padding(3, 0, 3, 12);
            this.labelMessage.MaximumSize = new System.Drawing.Size(520, 0);
            this.labelMessage.Name = "labelMessage";
            //
            // gridRehost
            //
            this.gridRehost.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProduct,
            this.colSerialNumber,
            this.colQuantity,
            this.colBlank});
            gridRehostCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridRehostCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridRehostCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            gridRehostCellStyle.ForeColor = System.Drawing.Color.Black;
            gridRehostCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridRehostCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridRehostCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridRehost.DefaultCellStyle = gridRehostCellStyle;
            this.gridRehost.Name = "gridRehost";
            this.gridRehost.ReadOnly = true;
            this.gridRehost.RowHeadersVisible = false;
            this.gridRehost.Size = new System.Drawing.Size(520, 180);
            this.gridRehost.StandardTab = true;
            this.gridRehost.TabIndex = 2;
            //
            // colProduct
            //
            this.colProduct.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colProduct.HeaderText = selectResources.GetString("colProductForRehost.HeaderText");
            this.colProduct.Name = "colProduct";
            this.colProduct.ReadOnly = true;
            //
            // colSerialNumber
            //
            this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSerialNumber.HeaderText = selectResources.GetString("colSerialForRehost.HeaderText");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            //
            // colQuantity
            //
            this.colQuantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQuantity.HeaderText = Strings.ColumnQuantity;
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.ReadOnly = true;
            //
            // colBlank
            //
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBlank.HeaderText = "";
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            //
            // flowLayoutPanelButtons
            //
            this.flowLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanelButtons.AutoSize = true;
            this.flowLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelButtons.Controls.Add(this.buttonOK);
            this.flowLayoutPanelButtons.Controls.Add(this.buttonCancel);
            this.flowLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.TabIndex = 0;
            this.flowLayoutPanelButtons.WrapContents = false;
            //
            // buttonOK
            //
            this.buttonOK.AutoSize = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = Strings.OK;
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = Strings.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // DialogConfirmRehost
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogConfirmRehost";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Strings.Confirm;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRehost)).EndInit();
            this.flowLayoutPanelButtons.ResumeLayout(false);
            this.flowLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
