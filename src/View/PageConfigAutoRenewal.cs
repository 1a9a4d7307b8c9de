using System;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	/// <summary>
	/// The PageConfigAutoRenewal class is a subclass of PageBase and represents the 
	/// page for the Configure Auto Renewal page.
	/// </summary>
	public class PageConfigAutoRenewal : PageBase
	{
		private bool isAutoRenewalEnabled;

		private int periodicCheckRenewal;

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Timer timer;
		private Label ConfigAutoRenewalLabel;
		private ErrorProvider errorProvider;
		private Label CheckRenewalMinutesLabel;
		private Button applyButton;
		private TextBox periodicTimeTextBox;
		private Label applyButtonLabel;
		private CheckBox autoRenewEnabledCheckBox;
		private Label AutoRenewalEnabledLabel;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentPage">The parent page containing this page</param>
		/// <param name="actionHandler">object responsible for sending messages to the presenter on behalf of this view.</param>
		public PageConfigAutoRenewal(PageBase parentPage, TorvaZa.SolviTo.FTAManager.Presenter.IUserActionHandler actionHandler) : base(parentPage, actionHandler)
		{
			InitializeComponent();
		}
		/// <summary>
		/// The title of the Page in the navigation pane
		/// </summary>
		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleConfigureAutoRenewals;
			}
		}

		/// <summary>
		/// Gets the PageId for this page
		/// </summary>
		public override PageID GetPageID
		{
			get
			{
				return PageID.ConfigAutoRenewal;
			}
		}

		/// <summary>
		/// This page is shown.
		/// </summary>
		public override void PageDidBecomeActive()
		{
			// All controls are enabled first, then filled from stored preferences, so the Apply
			// state reflects the loaded values.
			EnableAllProperties();
			InitializeControlsFromRegistry();
			UpdateApplyProperties();
		}

		/// <summary>
		/// This page is no longer shown.
		/// </summary>
		/// <returns>return true to allow the deactivate, return false to prevent the deactivation.</returns>
		public override bool PageDidBecomeInactive()
		{
			// A disabled Apply button means there is nothing unsaved, so the page can be left
			// without asking.
			if (applyButton.Enabled == false)
			{
				return true;
			}

			// Yes applies the changes and leaves the page, No restores the stored values and
			// leaves, and Cancel keeps the page open.
			DialogResult result = MessageBox.Show(Strings.ConfigAutoRenewalApplyPrompt, Strings.ConfigAutoRenewalApplyTitle, MessageBoxButtons.YesNoCancel);
			if (result == DialogResult.Cancel)
			{
				return false;
			}

			if (result == DialogResult.No)
			{
				// No, we don't want to apply our current changes.  Return UI to current enabled state.
				InitializeControlsFromRegistry();
				return true;
			}

			// Yes, we do want to apply our current change and make it the current enabled setting
			ApplyAutoRenewSettings();
			return true;
		}

		/// <summary>
		/// This will get each of the control values from the registry.
		/// </summary>
		private void InitializeControlsFromRegistry()
		{
			// The loaded values are kept as the baseline the Apply button compares against.
			this.isAutoRenewalEnabled = autoRenewEnabledCheckBox.Checked = AppPreference.SharedInstance.GetAutoRenewalEnabled();
			// The stored interval is in minutes, while the text box shows days.
			this.periodicCheckRenewal = AppPreference.SharedInstance.GetPeriodicAutoRenewalTime(true);

			// Set up the days value and update the control.
			float nDayValue = (float)this.periodicCheckRenewal / 24f / 60f;
			periodicTimeTextBox.Text = nDayValue.ToString();
			UpdateApplyProperties();
		}

		/// <summary>
		/// Will enable or disable the apply button depending if there are changes that can be applied.
		/// </summary>
		private void UpdateApplyProperties()
		{
			// Apply is enabled only when the interval is valid and either the checkbox or the
			// interval differs from the loaded values.
			if (IsPeriodicCheckRenewTimeValid())
			{
				if (HasAutoRenewalEnabledBeenUpdated() || HasPeriodicCheckRenewTimeBeenUpdated())
				{
					EnableApplyProperties();
					return;
				}
			}

			DisableApplyProperties();
		}

		/// <summary>
		/// Convenience function to disable the proerties on a page.
		/// </summary>
		private void DisableAllProperties()
		{
			ConfigureAllProperties(false);
		}

		/// <summary>
		/// Convenience function to enable the proerties on a page.
		/// </summary>
		private void EnableAllProperties()
		{
			ConfigureAllProperties(true);
		}

		/// <summary>
		/// Will enable or disable the settings for this page
		/// </summary>
		/// <param name="isEnabled">True to enable, false to disable the controls.</param>
		private void ConfigureAllProperties(bool isEnabled)
		{
			if (isEnabled)
			{
				EnableApplyProperties();
			}
			else
			{
				DisableApplyProperties();
			}

			AutoRenewalEnabledLabel.Enabled = isEnabled;
			autoRenewEnabledCheckBox.Enabled = isEnabled;	
	
			CheckRenewalMinutesLabel.Enabled = isEnabled;
			periodicTimeTextBox.Enabled = isEnabled;
			if (isEnabled == false)
			{
				// When disabled, the text box is cleared and any error icon on it is removed.
				periodicTimeTextBox.Text = String.Empty;
				errorProvider.SetError(periodicTimeTextBox, String.Empty);
			}

			ConfigAutoRenewalLabel.Text = isEnabled ? Strings.ConfigAutoRenewalAllowed : Strings.ConfigAutoRenewalNotAllowed;
		}

		/// <summary>
		/// Convenience function to disable the apply button.
		/// </summary>
		private void DisableApplyProperties()
		{
			applyButton.Enabled = false;
			applyButtonLabel.Enabled = false;
		}

		/// <summary>
		/// Convenience function to enable the apply button.
		/// </summary>
		private void EnableApplyProperties()
		{
			applyButton.Enabled = true;
			applyButtonLabel.Enabled = true;
		}

		/// <summary>
		/// This will determine if the checkbox has been updated from the first time loaded.
		/// </summary>
		/// <returns>True if the value has changed. </returns>
		private bool HasAutoRenewalEnabledBeenUpdated()
		{
			return this.isAutoRenewalEnabled != autoRenewEnabledCheckBox.Checked;
		}

		/// <summary>
		/// This will determine if the setting for the renewal time has been updated from when the page was loaded.
		/// </summary>
		/// <returns>True if the value has changed. </returns>
		private bool HasPeriodicCheckRenewTimeBeenUpdated()
		{
			try
			{
				// Convert the value from days to minutes and compare it with the stored value

				double nTimeInMinutes = (Convert.ToDouble(periodicTimeTextBox.Text) * 24 * 60);
				
				// The cast truncates toward zero before the comparison with the stored minutes.
				if ((int)nTimeInMinutes != this.periodicCheckRenewal)
				{
					return true;
				}
			}
			catch (System.FormatException)
			{
				return true;
			}
			catch (System.OverflowException)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method filters the input of the periodic time text box.
		/// </summary>
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			KeyFilter.NumericDigits(sender, e);
		}

		/// <summary>
		/// This method is called when the periodic time text changes.  'sender' is the textbox being validated and 'e' is not used here.
		/// </summary>
		private void PeriodicTime_Validate(object sender, EventArgs e)
		{
			UpdateApplyProperties();
		}

		/// <summary>
		/// This will determine if the value to set as the periodic check time textbox is valid.
		/// </summary>
		/// <returns>
		///     True if the value is valid. 
		///     If not valid, the invalid value will be stored, however an error will be set with the errorProvider control.  
		///     In this case, the apply button will also remain disabled.
		///</returns>
		private bool IsPeriodicCheckRenewTimeValid()
		{
			bool isValid = false;
			try
			{
				// Only whole numbers from 1 to 10 days pass; fractions, empty text or values
				// beyond the Int32 range get the out-of-range error.
				int checkRenew = Convert.ToInt32(periodicTimeTextBox.Text);

				// Time is in days, must be between 1 and 10 inclusive.
				if (checkRenew >= 1 && checkRenew <= 10)
				{
					errorProvider.SetError(periodicTimeTextBox, String.Empty);
					isValid = true;
				}
			}
			catch (System.FormatException)
			{
				// do nothing, this will set our error below.
			}
			catch (System.OverflowException)
			{
				// do nothing, this will set our error below.
			}

			// If we didn't return true in the above code, we have a formatting issue.  Set the error in the errorProvider.
			if (!isValid)
			{
				errorProvider.SetError(periodicTimeTextBox, Strings.ValidatePeriodicRenewTimeOutOfRange);
			}
			return isValid;
		}

		/// <summary>
		/// Called when the checkbox for autorenewal is clicked.
		/// </summary>
		private void OnAutoRenewalEnabledChanged(object sender, EventArgs e)
		{
			UpdateApplyProperties();
		}

		/// <summary>
		/// Will apply the new settings for apply and periodic check renewal time, as long as those settings have changed.
		/// </summary>
		private void ApplyAutoRenewSettings()
		{
			if (HasAutoRenewalEnabledBeenUpdated())
			{
				bool isAutoRenewalEnabled = autoRenewEnabledCheckBox.Checked;
                actionHandler.ConfigureAutoRenewal(isAutoRenewalEnabled);
			}

			if (HasPeriodicCheckRenewTimeBeenUpdated())
			{
				// Convert the value from days to minutes and pass it on
				int nPeriodicTimeInMinutes = (Convert.ToInt32(periodicTimeTextBox.Text) * 24 * 60);

                actionHandler.ConfigureAutoRenewTimer(nPeriodicTimeInMinutes);
			}
			// Force the apply button to disable now that the settings are applied
			DisableApplyProperties();
		}

		/// <summary>
		/// Called when the apply button is clicked.  This should apply all changes that occurred.
		/// </summary>
		private void OnApply(object sender, EventArgs e)
		{
			ApplyAutoRenewSettings();
			// After applying, the values are read back from the stored preferences so the baseline
			// matches what was saved.
			InitializeControlsFromRegistry();
			UpdateApplyProperties();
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

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageConfigAutoRenewal));
			tableLayoutPanel1 = new TableLayoutPanel();
			ConfigAutoRenewalLabel = new Label();
			periodicTimeTextBox = new TextBox();
			applyButton = new Button();
			applyButtonLabel = new Label();
			autoRenewEnabledCheckBox = new CheckBox();
			CheckRenewalMinutesLabel = new Label();
			AutoRenewalEnabledLabel = new Label();
			timer = new System.Windows.Forms.Timer(components);
			errorProvider = new ErrorProvider(components);
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(ConfigAutoRenewalLabel, 0, 0);
			tableLayoutPanel1.Controls.Add(periodicTimeTextBox, 0, 3);
			tableLayoutPanel1.Controls.Add(applyButton, 0, 4);
			tableLayoutPanel1.Controls.Add(applyButtonLabel, 1, 4);
			tableLayoutPanel1.Controls.Add(autoRenewEnabledCheckBox, 0, 1);
			tableLayoutPanel1.Controls.Add(CheckRenewalMinutesLabel, 1, 3);
			tableLayoutPanel1.Controls.Add(AutoRenewalEnabledLabel, 1, 1);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// ConfigAutoRenewalLabel
			// 
			resources.ApplyResources(ConfigAutoRenewalLabel, "ConfigAutoRenewalLabel");
			tableLayoutPanel1.SetColumnSpan(ConfigAutoRenewalLabel, 2);
			ConfigAutoRenewalLabel.Name = "ConfigAutoRenewalLabel";
			// 
			// periodicTimeTextBox
			// 
			resources.ApplyResources(periodicTimeTextBox, "periodicTimeTextBox");
			periodicTimeTextBox.Name = "periodicTimeTextBox";
			periodicTimeTextBox.TextChanged += new EventHandler(PeriodicTime_Validate);
			periodicTimeTextBox.KeyPress += new KeyPressEventHandler(OnKeyPress);
			// 
			// applyButton
			// 
			resources.ApplyResources(applyButton, "applyButton");
			applyButton.Name = "applyButton";
			applyButton.UseVisualStyleBackColor = true;
			applyButton.Click += new EventHandler(OnApply);
			// 
			// applyButtonLabel
			// 
			resources.ApplyResources(applyButtonLabel, "applyButtonLabel");
			applyButtonLabel.Name = "applyButtonLabel";
			// 
			// autoRenewEnabledCheckBox
			// 
			resources.ApplyResources(autoRenewEnabledCheckBox, "autoRenewEnabledCheckBox");
			autoRenewEnabledCheckBox.Name = "autoRenewEnabledCheckBox";
			autoRenewEnabledCheckBox.UseVisualStyleBackColor = true;
			autoRenewEnabledCheckBox.CheckedChanged += new EventHandler(OnAutoRenewalEnabledChanged);
			// 
			// CheckRenewalMinutesLabel
			// 
			resources.ApplyResources(CheckRenewalMinutesLabel, "CheckRenewalMinutesLabel");
			CheckRenewalMinutesLabel.Name = "CheckRenewalMinutesLabel";
			// 
			// AutoRenewalEnabledLabel
			// 
			resources.ApplyResources(AutoRenewalEnabledLabel, "AutoRenewalEnabledLabel");
			AutoRenewalEnabledLabel.Name = "AutoRenewalEnabledLabel";
			// 
			// errorProvider
			// 
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			errorProvider.ContainerControl = this;
			// 
			// PageConfigAutoRenewal
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(tableLayoutPanel1);
			Name = "PageConfigAutoRenewal";
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
