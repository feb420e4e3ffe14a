/*
 * Manages face scan settings for the presenter's SupervisedEmployee. On activation it copies the
 * employee's FaceScan validation flag into the check box. If the face presenter finds existing
 * enrollments, Edit and Delete are enabled and the scan button only shows status; otherwise only
 * the add button is enabled. The scan button and Edit both start enrollment through the face
 * presenter, and Delete asks it to confirm removal. The check box changes the FaceScan flag only
 * after the presenter accepts the change.
 */
using System;
using System.Collections.Generic;

using OpenNETCF.IoC;
using System.Drawing;
using CT7x.Shell.Controls;

namespace CT7x.Shell
{
    internal partial class FaceSettingsView : BaseSettingsView
    {
        #region Attributes

        private FaceIdPresenter facePresenter;

        #endregion

        public FaceSettingsView()
        {
            facePresenter = RootWorkItem.Services.GetOrAdd<FaceIdPresenter>();
        }

        #region BaseView Events

        protected override void InitializeControls()
        {
            // The designer controls are created here, before the base setup runs, rather than in
            // the constructor.
            InitializeComponent();

            base.InitializeControls();

            disable.CheckOnLeft = true;

            // With Edit at x 231 and Delete at x 485, the check box fills the 170 px gap from 315
            // to 485 exactly.
            edit.Location = new System.Drawing.Point(231, edit.Location.Y);
            delete.Location = new System.Drawing.Point(485, delete.Location.Y);
            // The check box goes between Edit and Delete, not over Delete.
            disable.Bounds = new Rectangle(315, disable.Top, 170, disable.Height);

            btnFaceScan.ForeColor = Color.White;
            btnFaceScan.Font = GraphicsService.Fonts.Normal16pt;
            btnFaceScan.Enabled = false;

            currentValue.Visible = false;

            MenuState = MenuState.Hidden;
        }

        public override void OnActivated()
        {
            SuspendLayout();
            UpdateStrings();

            CurrentlyEnabled = FaceScanAllowed;

            btnFaceScan.Click += new EventHandler(btnFaceScan_Click);

            bool? locked;
            // locked may be null; GetValueOrDefault treats null as unlocked, so only true shows
            // the locked face scan content.
            if (facePresenter.EmployeeHasEnrollments(Presenter.SupervisedEmployee, out locked))
            {
                EnableDelete();
                EnableEdit();

                var btnContext = FingerprintButton.ButtonContent.FaceScan;

                if (locked.GetValueOrDefault(false))
                    btnContext = FingerprintButton.ButtonContent.FaceScanLocked;

                btnFaceScan.Content = btnContext;
                // With an enrollment present, the button only shows status; changes go through
                // Edit and Delete.
                btnFaceScan.Enabled = false;
            }
            else
            {
                DisableDelete();
                DisableEdit();

                btnFaceScan.Content = FingerprintButton.ButtonContent.AddFaceScan;
                btnFaceScan.Enabled = true; 
            }

            ResumeLayout();
        }

        public override void OnDeactivated()
        {
            // OnActivated hooks this handler again on every activation, so it is unhooked here to
            // stop one click from starting enrollment more than once.
            btnFaceScan.Click -= new EventHandler(btnFaceScan_Click);

            base.OnDeactivated();
        }

        void btnFaceScan_Click(object sender, EventArgs e)
        {
            OnEditClick();
        }

        protected override void OnDeleteClick()
        {
            facePresenter.ConfirmDeleteFaceScan();
        }

        protected override void OnEditClick()
        {
            facePresenter.EnrollEmployee(Presenter.SupervisedEmployee);
            facePresenter.EnrollEmployeeFromEditView = true;
        }

        private bool FaceScanAllowed
        {
            get
            {
                // True only when the FaceScan bit is set in the employee's validation flags; the
                // setter sets or clears that bit alone and leaves the others untouched.
                return ((Presenter.SupervisedEmployee.SupportedUserValidationTypes & PC600.Infrastructure.Constants.UserValidationTypes.FaceScan) == PC600.Infrastructure.Constants.UserValidationTypes.FaceScan);
            }
            set
            {
                if (value)
                    Presenter.SupervisedEmployee.SupportedUserValidationTypes |= PC600.Infrastructure.Constants.UserValidationTypes.FaceScan;
                else
                    Presenter.SupervisedEmployee.SupportedUserValidationTypes &= ~PC600.Infrastructure.Constants.UserValidationTypes.FaceScan;
            }
        }

        protected override void OnDisableClick()
        {
            // Flips the current state. The employee's flag and the check box change only if the
            // presenter reports that the update succeeded, so a failed update leaves both as they
            // were.
            var enabling = !FaceScanAllowed;

            if (Presenter.UpdateAdministeredEmployeeRegistrationMethods(PC600.Infrastructure.Constants.UserValidationTypes.FaceScan, enabling))
            {
                FaceScanAllowed = enabling;
                CurrentlyEnabled = enabling;
            }
        }

        protected override void UpdateStrings()
        {
            base.UpdateStrings();

            DisableText = "Allow Face Scan";
            CurrentValueLabel = "";
            CurrentValue = "";
            // The header shows the supervised employee's display name in upper case.
            HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
        }

        #endregion

    }
}
