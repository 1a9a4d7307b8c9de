namespace TorvaZa.SolviTo.FTAManager.View
{
    partial class PageShowBindings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageShowBindings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridBindings = new CustomDataGrid();
            this.copyToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.colCopyButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridBindings, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dataGridBindings
            // 
            this.dataGridBindings.AllowUserToDeleteRows = false;
            this.dataGridBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCopyButton,
            this.colBinding,
            this.colDescription});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridBindings.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridBindings, "dataGridBindings");
            this.dataGridBindings.MultiSelect = false;
            this.dataGridBindings.Name = "dataGridBindings";
            this.dataGridBindings.ReadOnly = true;
            this.dataGridBindings.RowHeadersVisible = false;
            this.dataGridBindings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridBindings.ShowCellToolTips = false;
            this.dataGridBindings.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridBindings_CellContentClick);
            this.dataGridBindings.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridBindings_CellPainting);
            this.dataGridBindings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridBindings_KeyDown);
            // 
            // copyToolTip
            // 
            this.copyToolTip.AutoPopDelay = 1000;
            this.copyToolTip.InitialDelay = 0;
            this.copyToolTip.IsBalloon = true;
            this.copyToolTip.ReshowDelay = 100;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "copy.ico");
            // 
            // colCopyButton
            // 
            this.colCopyButton.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(this.colCopyButton, "colCopyButton");
            this.colCopyButton.Name = "colCopyButton";
            this.colCopyButton.ReadOnly = true;
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // PageShowBindings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageShowBindings";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private CustomDataGrid dataGridBindings;
        private System.Windows.Forms.ToolTip copyToolTip;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.DataGridViewButtonColumn colCopyButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
    }
}
