using System;
using System.Windows.Forms;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
    partial class BadgeSettingsView : BaseSettingsView
    {
        #region Instance fields
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public BadgeSettingsView()
        {
        }

        protected override void InitializeControls()
        {
            this.InitializeComponent();
            base.InitializeControls();
        }

        
        public override void OnActivated()
        {
            this.SuspendLayout();

            this.UpdateStrings();
            this.CurrentlyEnabled = this.BadgingAllowed;

            if (Presenter.SupervisedEmployee.BadgeNumber.IsNullOrEmpty())
            {
                this.DisableDelete();
            }
            else
            {
                this.EnableDelete();
            }

            this.ResumeLayout();
        }

        protected override void OnDeleteClick()
        {
            Presenter.ConfirmDeleteEmployeeBadge();
        }

        protected override void OnEditClick()
        {
            Presenter.GetNewBadgeNumberForEmployee(); 
        }

        private bool BadgingAllowed
        {
            get { return (Presenter.SupervisedEmployee.SupportedUserValidationTypes & UserValidationTypes.Badge) == UserValidationTypes.Badge; }
            set
            {
                if (value) Presenter.SupervisedEmployee.SupportedUserValidationTypes |= UserValidationTypes.Badge;
                else Presenter.SupervisedEmployee.SupportedUserValidationTypes &= ~UserValidationTypes.Badge;
            }
        }

        protected override void OnDisableClick()
        {
            bool toggleValue = !BadgingAllowed;
            if (this.Presenter.UpdateAdministeredEmployeeRegistrationMethods(UserValidationTypes.Badge, toggleValue))
            {
                this.BadgingAllowed = toggleValue;
                this.CurrentlyEnabled = toggleValue;
            }
        }

        protected override void UpdateStrings()
        {
            base.UpdateStrings();

            this.CurrentValueLabel = "Current Badge Number";
            string currentBadge = this.Presenter.SupervisedEmployee.BadgeNumber;
            if(currentBadge.IsNullOrEmpty())
            {
                this.CurrentValue = "[none]";
            }
            else
            {
                this.CurrentValue = currentBadge;
            }

            this.HeaderBlock.Text = this.Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BadgeSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "BadgeSettingsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
