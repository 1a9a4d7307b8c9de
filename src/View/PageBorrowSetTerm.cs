using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	/// <summary>
	/// Step 2 of the online borrow: the user sets how long the chosen activations are borrowed, by
	/// calendar date, whole days or hours, up to the maximum the presenter allows. Next borrows them.
	/// The same choice is made for borrowing by file in PageBorrowByFileSetTerm.
	/// </summary>
	public class PageBorrowSetTerm : PageBaseStepper
	{
		/// <summary>
		/// Maximum amount of hours.
		/// </summary>
		private int maxBorrowHours;

		/// <summary>
		/// Maximum amount of days, based on the maxBorrowHours.
		/// </summary>
		private int maxBorrowDays;

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label1;
		private RadioButton radioButtonCalendar;
		private RadioButton radioButtonDays;
		private RadioButton radioButtonHours;
		private DateTimePicker dateTimePicker;
		private TextBox textBoxDays;
		private TextBox textBoxHours;
		private ErrorProvider errorProvider;

		/// <summary>
		/// True while the chosen term is valid; it enables Next.
		/// </summary>
		private bool isValid = true;

		public PageBorrowSetTerm(PageBase parentPage, IUserActionHandler actionHandler)
		: base(parentPage, actionHandler)
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// The title of the Page in the navigation area
		/// </summary>
		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleBorrowSetTerm;
			}
		}

		/// <summary>
		/// Returns the page PageID
		/// </summary>
		public override PageID GetPageID
		{
			get
			{
				return PageID.BorrowSetTerm;
			}
		}

		#endregion

		/// <summary>
		/// The PageBorrowSetTerm is about to appear. The limits are read again on every visit,
		/// because they follow the activations chosen on the previous step.
		/// </summary>
		public override void PageDidBecomeActive()
		{
			maxBorrowHours = actionHandler.OnGetMaxBorrowHours();
			// Whole days only, so a maximum of 47 hours gives 1 day and 23 hours gives 0 days.
			maxBorrowDays = maxBorrowHours / 24;

			DateTime minDate = DateTime.Now;
			DateTime maxDate = DateTime.Now + new System.TimeSpan(maxBorrowHours, 0, 0);

			// The min date is 01/01/1753. It is widened first because the picker rejects a MaxDate
			// earlier than its current MinDate.
			dateTimePicker.MinDate = new DateTime(1753, 1, 1);
			dateTimePicker.MaxDate = maxDate;
			dateTimePicker.MinDate = minDate;
			// Option 1: calendar; the default value is the max value.
			dateTimePicker.Value = maxDate;

			// Option 2: X days
			textBoxDays.Text = maxBorrowDays.ToString();

			// Option 3: hours. The default is 8, or the maximum when the maximum is below 8.
			if (maxBorrowHours >= 8)
			{
				textBoxHours.Text = "8";
			}
			else
			{
				textBoxHours.Text = maxBorrowHours.ToString();
			}

			// With fewer than 24 hours, both the calendar and the days options are switched off
			// and the hours option is selected instead. The option is chosen after the texts are
			// set, because setting a text selects its own option.
			bool enableDays = (maxBorrowHours >= 24);

			radioButtonCalendar.Enabled = enableDays;
			dateTimePicker.Enabled = enableDays;
			radioButtonDays.Enabled = enableDays;
			textBoxDays.Enabled = enableDays;

			if (enableDays)
				radioButtonCalendar.Checked = true;
			else
				radioButtonHours.Checked = true;

			// Checking an option that is already checked raises no event, so the data is
			// validated here once more.
			ValidateData();
		}

		/// <summary>
		/// Indicate if Next buttons is enabled.
		/// </summary>
		public override bool IsNextStepEnabled
		{
			get
			{
				return isValid;
			}
		}

		/// <summary>
		/// The user pressed Next: the term is passed to the presenter, and the chosen activations
		/// are borrowed. The presenter shows the progress; the next page shows the results.
		/// </summary>
		/// <returns>true if navigation is approved.</returns>
		public override bool NavigateToNextPageApproved()
		{
			int hours = 0;
			if (radioButtonCalendar.Checked)
			{
				// Duration() makes the span positive, so a picked time that has already slipped
				// into the past still yields a positive hour count. Hours round up, so 30 minutes
				// ahead becomes 1 hour.
				TimeSpan delta = dateTimePicker.Value - DateTime.Now;
				hours = Convert.ToInt32(System.Math.Ceiling(delta.Duration().TotalHours));
			}
			else if (radioButtonDays.Checked)
			{
				try
				{
					hours = int.Parse(textBoxDays.Text) * 24;
				}
				catch (Exception ex)
				{
					Tracer.TraceVerbose(ex.Message);
				}
			}
			else if (radioButtonHours.Checked)
			{
				try
				{
					hours = int.Parse(textBoxHours.Text);
				}
				catch (Exception ex)
				{
					Tracer.TraceVerbose(ex.Message);
				}
			}

			actionHandler.OnSetBorrowHours(hours);
			actionHandler.OnFeatureBorrowRequested();
			return true;
		}

		private void ValidateData()
		{
			// This starts false, so any branch that does not set it to true, including when no
			// option is checked, leaves Next disabled.
			isValid = false;

			if (radioButtonCalendar.Checked)
			{
				errorProvider.SetError(textBoxDays, "");
				errorProvider.SetError(textBoxHours, "");
				errorProvider.SetError(dateTimePicker, "");

				// A datetimepicker can't have the wrong value embed : it's automatically capped
				isValid = true;
			}
			else if (radioButtonDays.Checked)
			{
				errorProvider.SetError(dateTimePicker, "");
				errorProvider.SetError(textBoxHours, "");

				int daysValue = 0;
				if (Int32.TryParse(textBoxDays.Text, out daysValue))
				{
					if (daysValue < 1)
					{
						errorProvider.SetError(textBoxDays, Strings.BorrowDurationAtLeastOneDay);
					}
					else if (daysValue > maxBorrowDays)
					{
						string error;
						// With a maximum of one day, the singular message is used because there is
						// no count to format.
						if (1 == maxBorrowDays)
						{
							error = Strings.BorrowDurationDaysTooBigSingular;
						}
						else
						{
							error = String.Format(Strings.BorrowDurationDaysTooBigPlural, maxBorrowDays.ToString());
						}

						errorProvider.SetError(textBoxDays, error);
					}
					else
					{
						errorProvider.SetError(textBoxDays, "");
						isValid = true;
					}
				}
				else
				{
					errorProvider.SetError(textBoxDays, Strings.InvalidNumber);
				}
			}
			else if (radioButtonHours.Checked)
			{
				errorProvider.SetError(dateTimePicker, "");
				errorProvider.SetError(textBoxDays, "");

				int hoursValue = 0;
				if (Int32.TryParse(textBoxHours.Text, out hoursValue))
				{
					if (hoursValue < 1)
					{
						errorProvider.SetError(textBoxHours, Strings.BorrowDurationAtLeastOneHour);
					}
					else if (hoursValue > maxBorrowHours)
					{
						string error;
						if (1 == maxBorrowHours)
						{
							error = Strings.BorrowDurationHoursTooBigSingular;
						}
						else
						{
							error = String.Format(Strings.BorrowDurationHoursTooBigPlural, maxBorrowHours.ToString());
						}

						errorProvider.SetError(textBoxHours, error);
					}
					else
					{
						errorProvider.SetError(textBoxHours, "");
						isValid = true;
					}
				}
				else
				{
					errorProvider.SetError(textBoxHours, Strings.InvalidNumber);
				}
			}

			// Posted on every outcome so the stepper re-reads IsNextStepEnabled.
			NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
		}

		#region Event Handlers

		private void textBoxNumeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyFilter.NumericDigits(sender, e);
		}

		private void radioButtonCalendar_CheckedChanged(object sender, EventArgs e)
		{
			dateTimePicker.TabStop = true;
			textBoxDays.TabStop = false;
			textBoxHours.TabStop = false;
			ValidateData();
		}

		private void radioButtonDays_CheckedChanged(object sender, EventArgs e)
		{
			dateTimePicker.TabStop = false;
			textBoxDays.TabStop = true;
			textBoxHours.TabStop = false;
			ValidateData();
		}

		private void radioButtonHours_CheckedChanged(object sender, EventArgs e)
		{
			dateTimePicker.TabStop = false;
			textBoxDays.TabStop = false;
			textBoxHours.TabStop = true;
			ValidateData();
		}

		private void dateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			// Selecting the matching option here raises its CheckedChanged handler, so
			// ValidateData can run twice for one edit.
			radioButtonCalendar.Checked = true;
			ValidateData();
		}

		private void textBoxDays_TextChanged(object sender, EventArgs e)
		{
			radioButtonDays.Checked = true;
			ValidateData();
		}

		private void textBoxHours_TextChanged(object sender, EventArgs e)
		{
			radioButtonHours.Checked = true;
			ValidateData();
		}

		private void dateTimePicker_MouseDown(object sender, MouseEventArgs e)
		{
			radioButtonCalendar.Checked = true;
		}

		private void textBoxDays_MouseDown(object sender, MouseEventArgs e)
		{
			radioButtonDays.Checked = true;
		}

		private void textBoxHours_MouseDown(object sender, MouseEventArgs e)
		{
			radioButtonHours.Checked = true;
		}

		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// The three options are the same as on PageBorrowByFileSetTerm, so their texts come
			// from its resources (as PageRefreshEndInternetFail takes PageRehostEndInternetFail's).
			// The layout is set here in code.
			System.ComponentModel.ComponentResourceManager twinResources = new System.ComponentModel.ComponentResourceManager(typeof(PageBorrowByFileSetTerm));
			tableLayoutPanel1 = new TableLayoutPanel();
			label1 = new Label();
			radioButtonCalendar = new RadioButton();
			radioButtonDays = new RadioButton();
			radioButtonHours = new RadioButton();
			dateTimePicker = new DateTimePicker();
			textBoxDays = new TextBox();
			textBoxHours = new TextBox();
			errorProvider = new ErrorProvider(components);
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowCount = 5;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(radioButtonCalendar, 0, 1);
			tableLayoutPanel1.Controls.Add(radioButtonDays, 0, 2);
			tableLayoutPanel1.Controls.Add(radioButtonHours, 0, 3);
			tableLayoutPanel1.Controls.Add(dateTimePicker, 1, 1);
			tableLayoutPanel1.Controls.Add(textBoxDays, 1, 2);
			tableLayoutPanel1.Controls.Add(textBoxHours, 1, 3);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Padding = new Padding(10);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.TabIndex = 0;
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			label1.AutoSize = true;
			label1.Margin = new Padding(3, 0, 3, 10);
			tableLayoutPanel1.SetColumnSpan(label1, 2);
			label1.Name = "label1";
			label1.Text = Strings.DialogSetMoveTermLabel;
			// 
			// radioButtonCalendar
			// 
			radioButtonCalendar.Anchor = AnchorStyles.Left;
			radioButtonCalendar.AutoSize = true;
			radioButtonCalendar.Name = "radioButtonCalendar";
			radioButtonCalendar.TabIndex = 1;
			radioButtonCalendar.TabStop = true;
			radioButtonCalendar.Text = twinResources.GetString("radioButtonCalendar.Text");
			radioButtonCalendar.UseVisualStyleBackColor = true;
			radioButtonCalendar.CheckedChanged += new EventHandler(radioButtonCalendar_CheckedChanged);
			// 
			// radioButtonDays
			// 
			radioButtonDays.Anchor = AnchorStyles.Left;
			radioButtonDays.AutoSize = true;
			radioButtonDays.Name = "radioButtonDays";
			radioButtonDays.TabIndex = 3;
			radioButtonDays.TabStop = true;
			radioButtonDays.Text = twinResources.GetString("radioButtonDays.Text");
			radioButtonDays.UseVisualStyleBackColor = true;
			radioButtonDays.CheckedChanged += new EventHandler(radioButtonDays_CheckedChanged);
			// 
			// radioButtonHours
			// 
			radioButtonHours.Anchor = AnchorStyles.Left;
			radioButtonHours.AutoSize = true;
			radioButtonHours.Name = "radioButtonHours";
			radioButtonHours.TabIndex = 5;
			radioButtonHours.TabStop = true;
			radioButtonHours.Text = twinResources.GetString("radioButtonHours.Text");
			radioButtonHours.UseVisualStyleBackColor = true;
			radioButtonHours.CheckedChanged += new EventHandler(radioButtonHours_CheckedChanged);
			// 
			// dateTimePicker
			// 
			dateTimePicker.Anchor = AnchorStyles.Left;
			dateTimePicker.Format = DateTimePickerFormat.Short;
			dateTimePicker.MinDate = new DateTime(2009, 1, 1, 0, 0, 0, 0);
			dateTimePicker.Name = "dateTimePicker";
			dateTimePicker.Size = new System.Drawing.Size(200, 20);
			dateTimePicker.TabIndex = 2;
			dateTimePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
			dateTimePicker.MouseDown += new MouseEventHandler(dateTimePicker_MouseDown);
			// 
			// textBoxDays
			// 
			textBoxDays.Anchor = AnchorStyles.Left;
			textBoxDays.MaxLength = 5;
			textBoxDays.Name = "textBoxDays";
			textBoxDays.Size = new System.Drawing.Size(60, 20);
			textBoxDays.TabIndex = 4;
			textBoxDays.TextChanged += new EventHandler(textBoxDays_TextChanged);
			textBoxDays.KeyPress += new KeyPressEventHandler(textBoxNumeric_KeyPress);
			textBoxDays.MouseDown += new MouseEventHandler(textBoxDays_MouseDown);
			// 
			// textBoxHours
			// 
			textBoxHours.Anchor = AnchorStyles.Left;
			textBoxHours.MaxLength = 6;
			textBoxHours.Name = "textBoxHours";
			textBoxHours.Size = new System.Drawing.Size(60, 20);
			textBoxHours.TabIndex = 6;
			textBoxHours.TextChanged += new EventHandler(textBoxHours_TextChanged);
			textBoxHours.KeyPress += new KeyPressEventHandler(textBoxNumeric_KeyPress);
			textBoxHours.MouseDown += new MouseEventHandler(textBoxHours_MouseDown);
			// 
			// errorProvider
			// 
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			errorProvider.ContainerControl = this;
			// 
			// PageBorrowSetTerm
			// 
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(tableLayoutPanel1);
			Name = "PageBorrowSetTerm";
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
