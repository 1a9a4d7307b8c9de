/*
 * Lets the user set how long a borrow lasts in one of three ways: an end date on a calendar, a
 * number of whole days, or a number of hours. Each choice is capped by the maximum hours the
 * action handler reports. PageDidBecomeActive reads that cap, sets the picker range and the
 * default texts, and then checks one option. The change handlers keep the checked option matched
 * to the control the user edits or clicks, and rerun ValidateData, which sets isValid and the
 * error marks and posts "NextStepEnableUpdated". On Next, SelectedHours turns the chosen option
 * into hours, passes them to the action handler and asks it to write the update; a returned error
 * blocks navigation.
 */
using System;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	/// <summary>
	/// Page where the user can specify the number of days/hours a borrow should last.
	/// </summary>
	public class PageBorrowByFileSetTerm : PageBaseStepper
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
		protected Label label1;
		private RadioButton radioButtonCalendar;
		private RadioButton radioButtonDays;
		private RadioButton radioButtonHours;
		private DateTimePicker dateTimePicker;
		private TextBox textBoxDays;
		private TextBox textBoxHours;
		protected Label label2;
		private ErrorProvider errorProvider;

		/// <summary>
		/// True is the page PageBorrowByFileSetTerm is descibing valid data. 
		/// </summary>
		private bool isValid = true;

		public PageBorrowByFileSetTerm(PageBase parentPage, IUserActionHandler actionHandler)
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
				return Strings.NavTitleBorrowByFileSetTerm;
			}
		}

		/// <summary>
		/// Returns the page PageID
		/// </summary>
		public override PageID GetPageID
		{
			get
			{
				return PageID.BorrowByFileSetTerm;
			}
		}

		#endregion

		/// <summary>
		/// Date normalized to beginning of day.
		/// </summary>
		private DateTime Today
		{
			get
			{
				DateTime today = DateTime.Now;
				// Keeps only year, month and day, so the time of day is midnight.
				return new DateTime(today.Year, today.Month, today.Day);
			}
		}

		/// <summary>
		/// The PageBorrowByFileSetTerm is about to appear
		/// </summary>
		public override void PageDidBecomeActive()
		{
			maxBorrowHours = actionHandler.OnGetMaxBorrowHours();
			// Integer division drops partial days: 50 hours gives 2 days, and anything under 24
			// hours gives 0.
			maxBorrowDays  = maxBorrowHours / 24 ;

			DateTime minDate = DateTime.Now;
			// With a cap of 72 hours, the latest date is exactly three days from now.
			DateTime maxDate = DateTime.Now + new System.TimeSpan( maxBorrowHours, 0, 0 );

			// The min date is 01/01/1753
			dateTimePicker.MinDate = new DateTime( 1753, 1, 1);
			// A DateTimePicker rejects a MaxDate below its current MinDate, and the designer gives
			// MinDate a fixed start. MinDate is therefore lowered first, then MaxDate is set, and
			// only then is MinDate raised to now.
			dateTimePicker.MaxDate = maxDate;
			dateTimePicker.MinDate = minDate;
			// Option 1: calendar
			dateTimePicker.Value = maxDate; // default value is the max value, 

			// Option 2: X days
			textBoxDays.Text = maxBorrowDays.ToString();

			// The calendar and days options need at least one full day; with a cap of 10 hours
			// only the hours option stays usable.
			bool enableDays = (maxBorrowHours >= 24);

			// Disable the Days option if it's too soon
			radioButtonCalendar.Enabled = enableDays;
			dateTimePicker.Enabled = enableDays;
			radioButtonDays.Enabled = enableDays;
			textBoxDays.Enabled = enableDays;

			// Option 3: hours
			if (maxBorrowHours >= 8)
			{
				// Defaults to 8 hours, or to the whole cap when it is smaller, so a cap of 5 shows
				// "5".
				textBoxHours.Text = "8";
			}
			else
			{
				textBoxHours.Text = maxBorrowHours.ToString();
			}

			// The option is chosen after the texts are set, as setting a text checks its option.
			if (enableDays)
				radioButtonCalendar.Checked = true;
			else
				radioButtonHours.Checked = true;

			Validate();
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
		/// The user pressed the button that will navigate to the next page, should we consider writing to the FileDevice.
		/// </summary>
		/// <returns>true if navigation is approved.</returns>
		public override bool NavigateToNextPageApproved()
		{
			// Save the hours defined by the user and do try to write into the file
			int hours = SelectedHours();

			// The hours are stored before the write is requested, so the write uses this value.
			actionHandler.OnSetBorrowHours(hours);
			string error = actionHandler.OnWriteBorrowUpdate();
			if (String.IsNullOrEmpty(error))
			{
				return true;
			}
			else
			{
				// Marks the input of the active option and sets isValid to false, so Next stays
				// off until an edit reruns ValidateData.
				SetError(error);
				return false;
			}
		}

		/// <summary>
		/// The borrow term the user chose, in hours.
		/// </summary>
		protected int SelectedHours()
		{
			int hours = 0;
			if (radioButtonCalendar.Checked)
			{
				TimeSpan delta = dateTimePicker.Value - DateTime.Now;
				// Duration makes the span positive, and Ceiling rounds a partial hour up. Time
				// passes after the default date is set, so a 72-hour cap leaves about 71.99 hours,
				// which rounds back to 72.
				hours = Convert.ToInt32(System.Math.Ceiling(delta.Duration().TotalHours));
			}
			else if (radioButtonDays.Checked)
			{
				try
				{
					// Empty or too-long text throws; the exception is traced and hours stays 0.
					hours = int.Parse(textBoxDays.Text) * 24 ;
				}
				catch (Exception ex)
				{
					Tracer.TraceVerbose(ex.Message);
				}
			}
			else if(radioButtonHours.Checked)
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
			// 0 when no option is checked or the text could not be parsed.
			return hours;
		}

		private void SetError(string strError)
		{
			if (radioButtonCalendar.Checked)
			{
				errorProvider.SetError(dateTimePicker, strError);
			}
			else if (radioButtonDays.Checked)
			{
				errorProvider.SetError(textBoxDays, strError);
			}
			else if(radioButtonHours.Checked)
			{
				errorProvider.SetError(textBoxHours, strError); 
			}
			isValid =false;

			NotificationCenter.PostNotification(this , "NextStepEnableUpdated") ;			
		}

		private void ValidateData()
		{
			// Starts as false, so every failing branch leaves the page invalid; only an in-range
			// value sets it true.
			isValid = false;


			if (radioButtonCalendar.Checked)
			{

				errorProvider.SetError(textBoxDays, "");
				errorProvider.SetError(textBoxHours, "");
				// The picker value always lies between MinDate and MaxDate, so all three marks are
				// cleared.
				errorProvider.SetError(dateTimePicker, "");

				// A datetimepicker can't have the wrong value embed : it's automatically capped
				isValid = true;
			}
			else if (radioButtonDays.Checked)
			{
				errorProvider.SetError(dateTimePicker, "");
				errorProvider.SetError(textBoxHours, "");

				int daysValue = 0;
				// TryParse fails on empty text and on values too large for an int. "0" gets the
				// at-least-one-day message; "5" with a 3-day cap gets the plural message with 3.
				if(Int32.TryParse(textBoxDays.Text , out daysValue))
				{
                    if(daysValue < 1)
                    {
						errorProvider.SetError(textBoxDays, Strings.BorrowDurationAtLeastOneDay);
					}
					else if (daysValue > maxBorrowDays)
					{						
						string error;
						// The singular wording is used only when the cap is exactly one day.
						if( 1 == maxBorrowDays)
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
			else if(radioButtonHours.Checked)
			{
				errorProvider.SetError(dateTimePicker, "");
				errorProvider.SetError(textBoxDays, "");

				int hoursValue = 0;
				if(Int32.TryParse(textBoxHours.Text , out hoursValue))
				{
					if(hoursValue < 1)
					{
						errorProvider.SetError(textBoxHours, Strings.BorrowDurationAtLeastOneHour);
					}
					else if (hoursValue > maxBorrowHours)
					{
						string error;
						// The singular wording is used only when the cap is exactly one hour.
						if( 1 == maxBorrowHours)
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


			// Posted after every run, whether the data is valid or not, so listeners always see
			// the latest isValid.
			NotificationCenter.PostNotification(this , "NextStepEnableUpdated");		
		
		}


		private void textBoxNumeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyFilter.NumericDigits(sender, e);
		}

		private void radioButtonCalendar_CheckedChanged(object sender, EventArgs e)
		{
			// Only the input paired with the checked option stays in the tab order.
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
			// Checking a button that is already checked raises no CheckedChanged, so validation is
			// called here directly.
			radioButtonCalendar.Checked = true;
			ValidateData();
		}

		private void textBoxDays_TextChanged(object sender, EventArgs e)
		{
			// Typing in the days box selects the days option, then validates the new text.
			radioButtonDays.Checked = true;
			ValidateData();
		}

		private void textBoxHours_TextChanged(object sender, EventArgs e)
		{
			// Typing in the hours box selects the hours option, then validates the new text.
			radioButtonHours.Checked = true;
			ValidateData();
		}

		private void dateTimePicker_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicking only checks the option; validation comes from the CheckedChanged handler
			// when the state changes.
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

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, places them in a two-column grid and hooks up their handlers. The
		/// picker's MinDate set here is replaced when the page becomes active.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageBorrowByFileSetTerm));
			tableLayoutPanel1 = new TableLayoutPanel();
			label2 = new Label();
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
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(label2, 0, 4);
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(radioButtonCalendar, 0, 1);
			tableLayoutPanel1.Controls.Add(radioButtonDays, 0, 2);
			tableLayoutPanel1.Controls.Add(radioButtonHours, 0, 3);
			tableLayoutPanel1.Controls.Add(dateTimePicker, 1, 1);
			tableLayoutPanel1.Controls.Add(textBoxDays, 1, 2);
			tableLayoutPanel1.Controls.Add(textBoxHours, 1, 3);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			tableLayoutPanel1.SetColumnSpan(label2, 2);
			label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			tableLayoutPanel1.SetColumnSpan(label1, 2);
			label1.Name = "label1";
			// 
			// radioButtonCalendar
			// 
			resources.ApplyResources(radioButtonCalendar, "radioButtonCalendar");
			radioButtonCalendar.Name = "radioButtonCalendar";
			radioButtonCalendar.TabStop = true;
			radioButtonCalendar.UseVisualStyleBackColor = true;
			radioButtonCalendar.CheckedChanged += new EventHandler(radioButtonCalendar_CheckedChanged);
			// 
			// radioButtonDays
			// 
			resources.ApplyResources(radioButtonDays, "radioButtonDays");
			radioButtonDays.Name = "radioButtonDays";
			radioButtonDays.TabStop = true;
			radioButtonDays.UseVisualStyleBackColor = true;
			radioButtonDays.CheckedChanged += new EventHandler(radioButtonDays_CheckedChanged);
			// 
			// radioButtonHours
			// 
			resources.ApplyResources(radioButtonHours, "radioButtonHours");
			radioButtonHours.Name = "radioButtonHours";
			radioButtonHours.TabStop = true;
			radioButtonHours.UseVisualStyleBackColor = true;
			radioButtonHours.CheckedChanged += new EventHandler(radioButtonHours_CheckedChanged);
			// 
			// dateTimePicker
			// 
			resources.ApplyResources(dateTimePicker, "dateTimePicker");
			dateTimePicker.MinDate = new DateTime(2009, 1, 1, 0, 0, 0, 0);
			dateTimePicker.Name = "dateTimePicker";
			dateTimePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
			dateTimePicker.MouseDown += new MouseEventHandler(dateTimePicker_MouseDown);
			// 
			// textBoxDays
			// 
			resources.ApplyResources(textBoxDays, "textBoxDays");
			textBoxDays.Name = "textBoxDays";
			textBoxDays.TextChanged += new EventHandler(textBoxDays_TextChanged);
			textBoxDays.KeyPress += new KeyPressEventHandler(textBoxNumeric_KeyPress);
			textBoxDays.MouseDown += new MouseEventHandler(textBoxDays_MouseDown);
			// 
			// textBoxHours
			// 
			resources.ApplyResources(textBoxHours, "textBoxHours");
			textBoxHours.Name = "textBoxHours";
			textBoxHours.TextChanged += new EventHandler(textBoxHours_TextChanged);
			textBoxHours.KeyPress += new KeyPressEventHandler(textBoxNumeric_KeyPress);
			textBoxHours.MouseDown += new MouseEventHandler(textBoxHours_MouseDown);
			// 
			// errorProvider
			// 
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			errorProvider.ContainerControl = this;
			// 
			// PageBorrowByFileSetTerm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(tableLayoutPanel1);
			Name = "PageBorrowByFileSetTerm";
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
