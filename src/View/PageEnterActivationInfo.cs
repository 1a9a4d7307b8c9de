/*
 * The page lists activation requests in a grid, one row per request, where the user types a serial
 * number and a product key. Each row's Tag holds its ActRequest, and edits are cleaned and written
 * back into that object. The page asks the action handler to add or remove requests, and it
 * changes its grid only when the "GetActivationRowAppended" and "GetActivationRowsRemoved"
 * notifications arrive, except on activation, when it rebuilds the grid from the handler's list.
 * Every validation sets the row's ErrorText and posts "NextStepEnableUpdated"; the next step is
 * allowed only when rows exist and none has error text.
 */
namespace TorvaZa.SolviTo.FTAManager.View
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using Presenter;
  using FTACore;

  /// <summary>
  /// Page for entering activation info (serial numbers and product keys) when creating activations
  /// </summary>
  public class PageEnterActivationInfo : PageBaseStepper
  {
    /// <summary>
    /// The parent page cast to StepControl; the constructor throws if the cast fails, so this is
    /// never null once construction has finished.
    /// </summary>
    private StepControl stepper;

    private System.ComponentModel.IContainer components;
    private CustomDataGrid dataGridActivationInfo;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
    private System.Windows.Forms.Label label2;
    private CustomDataGrid customDataGrid1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.Button buttonRemove;
    private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn colProductKey;
    private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;

    public PageEnterActivationInfo(PageBase parentPage, IUserActionHandler actionHandler)
      : base(parentPage, actionHandler)
    {
      InitializeComponent();

      // These handlers are how rows get added to and removed from the grid after a request to the
      // handler; Dispose unregisters them.
      NotificationCenter.AddObserver(this.OnActivationRowAppended, "GetActivationRowAppended");
      NotificationCenter.AddObserver(this.OnActivationRowsRemoved, "GetActivationRowsRemoved");

      this.stepper = this.ParentPage as StepControl;
      if (this.stepper == null)
      {
        throw new InvalidCastException("Parent of PageEnterActivationInfo must derive from StepControl");
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Removes every observer registered for this page, so the notification center stops
        // calling handlers on a disposed control.
        NotificationCenter.RemoveObserver(this);
      }

      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    public override string PageNavigationTitle
    {
      get { return Strings.NavTitleGetNewActStep2; }
    }

    public override PageID GetPageID
    {
      get { return PageID.GetNewActivationStep2; }
    }

    public override void PageDidBecomeActive()
    {
      // Each time the page becomes active, the steps that follow it are replaced with new quantity
      // and download pages.
      this.stepper.SetFutureSteps(new PageBaseStepper[] {
        new PageEnterQuantities(this.stepper, this.actionHandler),
        new PageShowDownloads(this.stepper, this.actionHandler),
      });

      // The grid is rebuilt from scratch from the handler's list, and each row's Tag keeps the
      // same ActRequest object, so later edits change the handler's items in place.
      dataGridActivationInfo.Rows.Clear();
      foreach (ActRequest item in this.actionHandler.OnGetActivationRequestList())
      {
        var newRowIndex = this.dataGridActivationInfo.Rows.Add();
        var row = this.dataGridActivationInfo.Rows[newRowIndex];
        row.Tag = item;
        row.Cells["colSerialNumber"].Value = item.serial;
        row.Cells["colProductKey"].Value = item.productKey;
      }

      // validate all rows
      foreach (DataGridViewRow row in dataGridActivationInfo.Rows)
      {
        // Each call also posts "NextStepEnableUpdated", once per row.
        ValidateRow(row);
      }

      // now there should be at least one activation row (if not, auto-add it)
      if (dataGridActivationInfo.Rows.Count < 1)
      {
        // No row is added here; a row appears only when the appended notification reaches
        // OnActivationRowAppended.
        this.actionHandler.OnAddActivationInfoRequest();
      }

      dataGridActivationInfo.RefreshEdit();
    }

    public override bool IsNextStepEnabled
    {
      // ErrorText is written only by ValidateRow, so a row that has never been validated counts as
      // valid here.
      get
      {
        // don't allow next step if there are no activation info line items
        if (dataGridActivationInfo.Rows.Count < 1)
        {
          return false;
        }

        // if any row has a non-empty ErrorText, we're not good to go    
        bool errorTextIsBlank = true;
        foreach (DataGridViewRow row in dataGridActivationInfo.Rows)
        {
          if (!string.IsNullOrEmpty(row.ErrorText))
          {
            errorTextIsBlank = false;
            break;
          }
        }
        return errorTextIsBlank;
      }
    }


    public override bool NavigateToNextPageApproved()
    {
      // Copies the current row's cleaned cells into its request before the query, so the web
      // service sees the latest values; the handler's result decides whether navigation goes
      // ahead.
      UpdateSerialNumberAndProductKey(dataGridActivationInfo.CurrentRow);
      return this.actionHandler.OnQueryWebService();
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
      // The new row is not added here but in OnActivationRowAppended.
      this.actionHandler.OnAddActivationInfoRequest();
    }


    private void OnActivationRowAppended(Object sender, NotificationEventArgs e)
    {
      // Ends any edit in progress so the cell being edited keeps its value before selection and
      // the current cell move.
      if (dataGridActivationInfo.CurrentRow != null)
        dataGridActivationInfo.EndEdit();

      foreach (DataGridViewRow checkRow in dataGridActivationInfo.Rows)
      {
        checkRow.Selected = false;
      }

      // The new row starts with empty cells even if the request already holds a serial or key;
      // only the Tag is set.
      var newRowIndex = dataGridActivationInfo.Rows.Add();
      dataGridActivationInfo.Rows[newRowIndex].Tag = e["ItemAdded"] as ActRequest;

      // Scrolls to the new row and puts the caret in its serial cell, so the user can type at
      // once.
      dataGridActivationInfo.FirstDisplayedScrollingRowIndex = newRowIndex;
      dataGridActivationInfo.CurrentCell = dataGridActivationInfo.Rows[newRowIndex].Cells["colSerialNumber"];
      dataGridActivationInfo.Focus();

      // validate the new row
      ValidateRow(dataGridActivationInfo.Rows[newRowIndex]);
    }

    private void buttonDelete_Click(object sender, EventArgs e)
    {
      ActRequestList requestsToBeRemoved = new ActRequestList();
      List<DataGridViewRow> rowsToBeRemoved = new List<DataGridViewRow>();

      // rows can be selected in two ways:  they might have selected the entire row, 
      // or they might have selected a single cell 
      if (dataGridActivationInfo.SelectedRows.Count > 0)
      {
        foreach (DataGridViewRow row in dataGridActivationInfo.SelectedRows)
        {
          rowsToBeRemoved.Add(row);
        }
      }
      else if (dataGridActivationInfo.SelectedCells.Count > 0)
      {
        // we have to get the row of the selected cell.  We're only supporting a 
        // single cell to be selected, so we can just get the first one (which is
        // guaranteed to be there since we're in this code block
        int rowIndex = dataGridActivationInfo.SelectedCells[0].RowIndex;
        rowsToBeRemoved.Add(dataGridActivationInfo.Rows[rowIndex]);
      }


      // get the total number of rows that have either S/N or product key set
      int nonEmptyRowCount = 0;
      // Confirmation is needed only when at least one chosen row has text; for example, deleting
      // two blank rows skips the dialog. The message is formatted with the total number of chosen
      // rows, not the non-empty count.
      foreach (DataGridViewRow row in rowsToBeRemoved)
      {
        var serial = row.Cells["colSerialNumber"].Value as string;
        var productKey = row.Cells["colProductKey"].Value as string;
        if (
          !string.IsNullOrEmpty(serial) ||
          !string.IsNullOrEmpty(productKey)
          ) ++nonEmptyRowCount;
      }
      // if any of those rows are non-empty, require confirmation before deletion
      if (nonEmptyRowCount > 0)
      {
        var deleteConfirmMessage = string.Format(Strings.GetActivationDeleteConfirm, rowsToBeRemoved.Count);
        var result = MessageBox.Show(
          this, 
          deleteConfirmMessage, 
          Strings.GetActivationDeleteConfirmCaption, 
          MessageBoxButtons.YesNo, 
          MessageBoxIcon.Question, 
          MessageBoxDefaultButton.Button2);
        // Button2 (No) is the default, so pressing Enter cancels; any answer other than Yes leaves
        // everything unchanged.
        if(result != System.Windows.Forms.DialogResult.Yes) return;  // jump out if 'no' selected
      }


      // Rows without an ActRequest tag are left out. The grid is not touched here; rows disappear
      // when OnActivationRowsRemoved gets the handler's notification.
      foreach (DataGridViewRow row in rowsToBeRemoved)
      {
        ActRequest request = row.Tag as ActRequest;
        if (request != null)
        {
          // we can't actually modify/prune the list, or we'll break the iteration process, so
          // just add them to another list and send that to the action handler
          requestsToBeRemoved.Add(request);
        }
      }

      this.actionHandler.OnRemoveActivationInfoRequest(requestsToBeRemoved);

    }


    /// <summary>
    /// Matches the Tag with == and returns the first matching row, or null when no row holds the
    /// request.
    /// </summary>
    private DataGridViewRow FindRowWithActRequest(ActRequest actRequest)
    {
      foreach (DataGridViewRow row in this.dataGridActivationInfo.Rows)
      {
        ActRequest actRequestInRow = row.Tag as ActRequest;
        if ((actRequestInRow != null) && (actRequestInRow == actRequest))
        {
          return row;
        }
      }

      return null;
    }

    private void OnActivationRowsRemoved(Object sender, NotificationEventArgs e)
    {
      // A missing payload, or one of another type, is ignored.
      ActRequestList removeActRequests = e["ItemsRemoved"] as ActRequestList;
      if (removeActRequests == null)
      {
        return;
      }

      foreach (ActRequest actRequest in removeActRequests)
      {
        DataGridViewRow removeRow = FindRowWithActRequest(actRequest);
        if (removeRow != null)
        {
          this.dataGridActivationInfo.Rows.Remove(removeRow);
        }
      }
      
      // The row count has changed, so the enabled state of the next step may have changed too, for
      // example to false when the grid becomes empty.
      NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
    }

    private void dataGridActivationInfo_SelectionChanged(object sender, EventArgs e)
    {
      this.buttonRemove.Enabled = this.dataGridActivationInfo.SelectedRows.Count > 0 || dataGridActivationInfo.SelectedCells.Count > 0;
    }

    private void dataGridActivationInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Stores the cleaned cell values in the row's request.
      UpdateSerialNumberAndProductKey(dataGridActivationInfo.Rows[e.RowIndex]);
      // The row is validated with the finished value too: the dirty-state handler sees only the
      // value before the last change, and Mono never raises it.
      ValidateRow(dataGridActivationInfo.Rows[e.RowIndex]);
    }

    private void UpdateSerialNumberAndProductKey(DataGridViewRow row)
    {
      ActRequest request = row.Tag as ActRequest;
      if (request == null)
      {
        return;   // this should never happen
      }

      // The request receives cleaned values, not the raw cell text: for example, " ab12cd34ef " is
      // stored as "AB12CD34EF".
      request.serial = this.SerialNumberFromRow(row);
      request.productKey = this.ProductKeyFromRow(row);

      Tracer.TraceVerbose("Committed query row s/n {0}", request.serial);
    }

    // used by ValidateRow below
    private bool IsStringComposedOnlyOfChars(string theString, string charSet)
    {
      // An empty string returns true; ValidateRow checks for empty values before calling this.
      foreach (char c in theString)
      {
        if (charSet.IndexOf(c) == -1)  // found char of theString not in charSet
        {
          return false;
        }
      }
      return true;   // found nothing in theString that wasn't in charSet
    }

    private string CleanSerialNumber(string sn)
    {
      return sn.Trim().ToUpper();
    }

    private string CleanProductKey(string pk)
    {
      // remove '-'; add one at index 5
      var cleanPk = pk.Trim().ToUpper().Replace("-", "");
      // For example, "abcde-fghij" becomes "ABCDEFGHIJ" and then "ABCDE-FGHIJ" (11 characters),
      // while "12-3" becomes "123" with no dash added. Any dashes the user types are dropped, so
      // the result holds at most one dash, at index 5.
      if (cleanPk.Length > 5)
      {
        cleanPk = cleanPk.Insert(5, "-"); 
      }
      return cleanPk;
    }

    private string SerialNumberFromRow(DataGridViewRow row)
    {
      var objSn = row.Cells["colSerialNumber"].Value;
      // A null cell value becomes an empty string, so validation reports a missing value instead
      // of throwing.
      var rowSn = objSn == null ? string.Empty : objSn.ToString();
      return CleanSerialNumber(rowSn);
    }

    private string ProductKeyFromRow(DataGridViewRow row)
    {
      var objPk = row.Cells["colProductKey"].Value;
      var rowPk = objPk == null ? string.Empty : objPk.ToString();
      return CleanProductKey(rowPk);
    }


    /// <summary>
    /// The checks run in order and only the first failure is reported. Values are checked after
    /// cleaning, so lowercase text or a misplaced dash can pass while the cell still shows what was
    /// typed. For example, key "abcde-fghi" cleans to "ABCDE-FGHI" (10 characters) and gets the
    /// bad-length error. The notification is posted on every call, even when ErrorText does not
    /// change.
    /// </summary>
    private void ValidateRow(DataGridViewRow rowToValidate)
    {
      var serial = SerialNumberFromRow(rowToValidate);
      var productKey = ProductKeyFromRow(rowToValidate);

      if (string.IsNullOrEmpty(serial))
      {
        rowToValidate.ErrorText = Strings.ValidateRowSerialNumberMissing;
      }
      else if (serial.Length != 10)
      {
        rowToValidate.ErrorText = Strings.ValidateRowSerialNumberBadLength;
      }
      else if (!IsStringComposedOnlyOfChars(serial, "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"))
      {
        rowToValidate.ErrorText = Strings.ValidateRowSerialNumberBadChars;
      }
      else if (string.IsNullOrEmpty(productKey))
      {
        rowToValidate.ErrorText = Strings.ValidateRowProductKeyMissing;
      }
      else if (productKey.Length != 11)
      {
        rowToValidate.ErrorText = Strings.ValidateRowProductKeyBadLength;
      }
      else if (!IsStringComposedOnlyOfChars(productKey, "-2346789ABCDEFGHJKLMNPQRTUVWXYZ"))
      {
        rowToValidate.ErrorText = Strings.ValidateRowProductKeyBadChars;
      }
      else
      {
        rowToValidate.ErrorText = string.Empty;
      }

      // and give a nice update notification
      NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
    }

    private void dataGridActivationInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
      // validate the row when it changes.  It was really just CellEndEdit, but that gives us lazy behavior...
      // you have to do stuff like tab yourself onto to another cell to validate
      // the row... CurrentCellDirtyStateChanged causes the row to be validated
      // as you edit a cell
      DataGridViewRow currentRow = dataGridActivationInfo.CurrentRow;
      if (currentRow == null)
      {
        return;
      }

      this.ValidateRow(currentRow);
      // Validation runs before this commit, so it reads the value from before the latest change.
      dataGridActivationInfo.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    private void dataGridActivationInfo_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      // ignore data errors... prevents unhandled exception messages
    }

    // the following is some shenanigans to turn off autosize behavior on the editing control.
    // autosizing causes the control to be a quirky size
    private void dataGridActivationInfo_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      if (e.Control is TextBoxBase)
      {
        (e.Control as TextBoxBase).AutoSize = false;
      }
    }

    /// <summary>
    /// The column Names must match the "colSerialNumber" and "colProductKey" keys used for cell
    /// lookups, and their MaxInputLength values of 10 and 11 match the lengths ValidateRow
    /// requires. Most text and layout come from the resource file through ApplyResources.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle activationCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageEnterActivationInfo));
      System.Windows.Forms.DataGridViewCellStyle customGridCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      this.dataGridActivationInfo = new CustomDataGrid();
      this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colProductKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.label1 = new System.Windows.Forms.Label();
      this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
      this.label2 = new System.Windows.Forms.Label();
      this.customDataGrid1 = new CustomDataGrid();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.label3 = new System.Windows.Forms.Label();
      this.button1 = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridActivationInfo)).BeginInit();
      this.tableLayoutPanelOuter.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.customDataGrid1)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridActivationInfo
      // 
      this.dataGridActivationInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.colSerialNumber,
        this.colProductKey,
        this.colBlank});
      activationCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      activationCellStyle.BackColor = System.Drawing.SystemColors.Window;
      activationCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
      activationCellStyle.ForeColor = System.Drawing.Color.Black;
      activationCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      activationCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      activationCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridActivationInfo.DefaultCellStyle = activationCellStyle;
      resources.ApplyResources(this.dataGridActivationInfo, "dataGridActivationInfo");
      this.dataGridActivationInfo.Name = "dataGridActivationInfo";
      this.dataGridActivationInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridActivationInfo_CellEndEdit);
      this.dataGridActivationInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridActivationInfo_CurrentCellDirtyStateChanged);
      this.dataGridActivationInfo.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridActivationInfo_DataError);
      this.dataGridActivationInfo.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridActivationInfo_EditingControlShowing);
      this.dataGridActivationInfo.SelectionChanged += new System.EventHandler(this.dataGridActivationInfo_SelectionChanged);
      // 
      // colSerialNumber
      // 
      this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.colSerialNumber.FillWeight = 30F;
      resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
      this.colSerialNumber.MaxInputLength = 10;
      this.colSerialNumber.Name = "colSerialNumber";
      // 
      // colProductKey
      // 
      this.colProductKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.colProductKey.FillWeight = 30F;
      resources.ApplyResources(this.colProductKey, "colProductKey");
      this.colProductKey.MaxInputLength = 11;
      this.colProductKey.Name = "colProductKey";
      // 
      // colBlank
      // 
      this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.colBlank, "colBlank");
      this.colBlank.Name = "colBlank";
      this.colBlank.ReadOnly = true;
      this.colBlank.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // tableLayoutPanelOuter
      // 
      resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
      this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanelOuter.Controls.Add(this.dataGridActivationInfo, 0, 1);
      this.tableLayoutPanelOuter.Controls.Add(this.panelButtons, 0, 2);
      this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.buttonRemove);
      this.panelButtons.Controls.Add(this.buttonAdd);
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.Name = "panelButtons";
      // 
      // buttonRemove
      // 
      resources.ApplyResources(this.buttonRemove, "buttonRemove");
      this.buttonRemove.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.UseVisualStyleBackColor = false;
      this.buttonRemove.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // buttonAdd
      // 
      resources.ApplyResources(this.buttonAdd, "buttonAdd");
      this.buttonAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.UseVisualStyleBackColor = false;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelUpperButtonsLeft, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.customDataGrid1, 0, 1);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // flowLayoutPanelUpperButtonsLeft
      // 
      resources.ApplyResources(this.flowLayoutPanelUpperButtonsLeft, "flowLayoutPanelUpperButtonsLeft");
      this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // customDataGrid1
      // 
      this.customDataGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.dataGridViewTextBoxColumn1,
        this.dataGridViewTextBoxColumn2,
        this.dataGridViewTextBoxColumn3});
      customGridCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      customGridCellStyle.BackColor = System.Drawing.SystemColors.Window;
      customGridCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      customGridCellStyle.ForeColor = System.Drawing.Color.Black;
      customGridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      customGridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      customGridCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.customDataGrid1.DefaultCellStyle = customGridCellStyle;
      resources.ApplyResources(this.customDataGrid1, "customDataGrid1");
      this.customDataGrid1.Name = "customDataGrid1";
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.dataGridViewTextBoxColumn1.FillWeight = 30F;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.MaxInputLength = 10;
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.dataGridViewTextBoxColumn2.FillWeight = 30F;
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.MaxInputLength = 11;
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn3.FillWeight = 40F;
      resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.BackColor = System.Drawing.Color.WhiteSmoke;
      this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = false;
      // 
      // PageEnterActivationInfo
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tableLayoutPanelOuter);
      this.Name = "PageEnterActivationInfo";
      ((System.ComponentModel.ISupportInitialize)(this.dataGridActivationInfo)).EndInit();
      this.tableLayoutPanelOuter.ResumeLayout(false);
      this.tableLayoutPanelOuter.PerformLayout();
      this.panelButtons.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.customDataGrid1)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
