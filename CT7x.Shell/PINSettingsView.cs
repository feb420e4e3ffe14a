/*
 * Edits one employee's PIN: it shows the current PIN or "[none]", routes edit and delete to the
 * presenter, and switches PIN validation on or off by changing only the PIN bit of the employee's
 * SupportedUserValidationTypes.
 */
using System;
using System.Windows.Forms;

using OpenNETCF;

using PC600.Infrastructure;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
	partial class PINSettingsView : BaseSettingsView
	{
		public PINSettingsView()
			: base()
		{
		}

		protected override void InitializeControls()
		{
			// InitializeComponent runs here, not in the constructor, so the designer settings are
			// applied before the base class sets up its controls.
			InitializeComponent();

			base.InitializeControls();
		}

		public override void OnActivated()
		{
			SuspendLayout();
			UpdateStrings();

			CurrentlyEnabled = this.PINEntryAllowed;

			// Delete is offered only when the employee has a PIN.
			if (System.StringExtensions.IsNullOrEmpty(Presenter.SupervisedEmployee.EmployeePIN))
			{
				DisableDelete();
			}
			else
			{
				EnableDelete();
			}
			ResumeLayout();
		}

		protected override void OnDeleteClick()
		{
			Presenter.ConfirmDeleteEmployeePIN();
		}

		protected override void OnEditClick()
		{
			Presenter.GetNewPINNumberForEmployee();
		}

		private bool PINEntryAllowed
		{
			get 
			{
				// Masking with PIN keeps other validation flags from affecting the answer; the
				// setter likewise sets or clears that one bit and leaves the others alone.
				return (Presenter.SupervisedEmployee.SupportedUserValidationTypes & UserValidationTypes.PIN) == UserValidationTypes.PIN;
			}
			set
			{
				if (value)
				{
					Presenter.SupervisedEmployee.SupportedUserValidationTypes |= UserValidationTypes.PIN;
				}
				else
				{
					Presenter.SupervisedEmployee.SupportedUserValidationTypes &= ~UserValidationTypes.PIN;
				}
			} 
		}

		protected override void OnDisableClick()
		{
			bool newValue = !PINEntryAllowed;

			// The stored flag and the display change only when the presenter reports that the
			// update succeeded, so a refused change leaves both as they were.
			if (Presenter.UpdateAdministeredEmployeeRegistrationMethods(UserValidationTypes.PIN, newValue))
			{
				PINEntryAllowed = newValue;
				CurrentlyEnabled = newValue;
			}
		}

		protected override void UpdateStrings()
		{
			base.UpdateStrings();

			CurrentValueLabel = "Current PIN Number";

			string pin = Presenter.SupervisedEmployee.EmployeePIN;
			if (System.StringExtensions.IsNullOrEmpty(pin))
			{
				CurrentValue = "[none]";
			}
			else
			{
				CurrentValue = pin;
			}

			HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper(); 
		}
	}
}
