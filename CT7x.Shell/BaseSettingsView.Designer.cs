using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    partial class BaseSettingsView : BaseView
    {
        #region Instance fields

        protected internal SupervisorPresenter Presenter;

        private bool m_currentlyEnabled = false;
        #endregion

        public BaseSettingsView()
        {
            this.Presenter = RootWorkItem.Services.GetOrAdd<SupervisorPresenter>();

            InitializeComponent();
            InitializeView();
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected CT7x.Shell.Controls.MetroButton edit;
        protected CT7x.Shell.Controls.MetroButton delete;
        protected CT7x.Shell.Controls.MetroButton disable;
        protected CT7x.Shell.Controls.MetroLabel currentValue;
        private System.Windows.Forms.Label currentValueLabel;

        protected override void InitializeControls()
        {
            this.Watermark = null;

            this.edit.BackColor = base.GraphicsService.Colors.SettingsBar;
            this.edit.ActiveColor = base.GraphicsService.Colors.SettingsBar;
            this.edit.ForeColor = base.GraphicsService.Colors.TextColor;
            this.edit.UpImage = base.GraphicsService.Images.Settings.EditUp;
            this.edit.DownImage = base.GraphicsService.Images.Settings.EditDown;
            this.edit.Font = base.GraphicsService.Fonts.SettingsButton;
            this.edit.BorderWidth = 0;
            this.edit.Click += new EventHandler(edit_Click);

            this.delete.BackColor = base.GraphicsService.Colors.SettingsBar;
            this.delete.ActiveColor = base.GraphicsService.Colors.SettingsBar;
            this.delete.ForeColor = base.GraphicsService.Colors.TextColor;
            this.delete.UpImage = base.GraphicsService.Images.Settings.DeleteUp;
            this.delete.DownImage = base.GraphicsService.Images.Settings.DeleteDown;
            this.delete.Font = base.GraphicsService.Fonts.SettingsButton;
            this.delete.BorderWidth = 0;
            this.delete.Click += new EventHandler(delete_Click);

            this.disable.BackColor = base.GraphicsService.Colors.SettingsBar;
            this.disable.ActiveColor = base.GraphicsService.Colors.SettingsBar;
            this.disable.ForeColor = base.GraphicsService.Colors.TextColor;
            this.disable.UpImage = base.GraphicsService.Images.Settings.DisableUp;
            this.disable.DownImage = base.GraphicsService.Images.Settings.DisableDown;
            this.disable.Font = base.GraphicsService.Fonts.SettingsButton;
            this.disable.BorderWidth = 0;
            this.disable.Click += new System.EventHandler(this.disable_Click);

            this.currentValue.BorderWidth = 2;
            this.currentValue.BorderColor = base.GraphicsService.Colors.ThemeColor;
            this.currentValue.Font = base.GraphicsService.Fonts.SettingsCurrentValue;
            this.currentValue.BackColor = base.GraphicsService.Colors.ViewBack;
            this.currentValue.ForeColor = base.GraphicsService.Colors.TextColor;
            this.currentValue.TextAlign = HorizontalAlignment.Center;
            this.currentValue.TextOffset = new Point(-1, -7);

            this.currentValueLabel.Font = base.GraphicsService.Fonts.SettingsCurrentValueLabel;
            this.currentValueLabel.BackColor = base.GraphicsService.Colors.ViewBack;
            this.currentValueLabel.ForeColor = base.GraphicsService.Colors.TextColor;

            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

        protected void DisableDelete()
        {
            this.delete.UpImage = base.GraphicsService.Images.Settings.DeleteDisabled;
            this.delete.Enabled = false;
            this.delete.ForeColor = base.GraphicsService.Colors.SettingsDisabledText;
        }

        protected void EnableDelete()
        {
            this.delete.UpImage = base.GraphicsService.Images.Settings.DeleteUp;
            this.delete.Enabled = true;
            this.delete.ForeColor = base.GraphicsService.Colors.TextColor;
        }

        protected void DisableEdit()
        {
            this.edit.Enabled = false;
            this.edit.ForeColor = base.GraphicsService.Colors.SettingsDisabledText;
        }

        protected void EnableEdit()
        {
            this.edit.Enabled = true;
            this.edit.ForeColor = base.GraphicsService.Colors.TextColor;
        }

        /// <summary>
        /// A fixed caption for the disable button, kept instead of "Disable"/"Enable".
        /// </summary>
        protected string DisableText
        {
            get { return m_disableText; }
            set { m_disableText = value; this.disable.Text = value; }
        }
        private string m_disableText;

        public bool CurrentlyEnabled
        {
            get { return m_currentlyEnabled; }
            set 
            {
                m_currentlyEnabled = value;

                if (m_currentlyEnabled)
                {
                    this.disable.UpImage = base.GraphicsService.Images.Settings.DisableUp;
                    this.disable.DownImage = base.GraphicsService.Images.Settings.DisableDown;
                    this.disable.Text = DisableText ?? "Disable";
                }
                else
                {
                    this.disable.UpImage = base.GraphicsService.Images.Settings.EnableUp;
                    this.disable.DownImage = base.GraphicsService.Images.Settings.EnableDown;
                    this.disable.Text = DisableText ?? "Enable";
                }

            }
        }

        protected virtual void OnEditClick()
        {
        }

        protected virtual void OnDeleteClick()
        {
        }

        protected virtual void OnDisableClick()
        {
        }

        private void edit_Click(object sender, EventArgs e)
        {
            OnEditClick();
        }

        private void disable_Click(object sender, EventArgs e)
        {
            OnDisableClick();
        }

        private void delete_Click(object sender, EventArgs e)
        {
            OnDeleteClick();
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            this.Presenter.NavigateBack();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            using (SolidBrush settingsBar = new SolidBrush(GraphicsService.Colors.SettingsBar))
            {
                e.Graphics.FillRectangle(settingsBar, 0, 262, 800, 110);
            }
        }

        protected string CurrentValue
        {
            get { return this.currentValue.Text; }
            set
            {
                this.currentValue.Text = value;
                this.currentValue.Refresh();
            }
        }

        protected string CurrentValueLabel
        {
            get { return this.currentValueLabel.Text; }
            set 
            {
                this.currentValueLabel.Text = value;
                this.currentValueLabel.Refresh();
            }
        }

        protected override void UpdateStrings()
        {
            this.edit.Text = "Edit";
            this.delete.Text = "Delete";
            this.disable.Text = CurrentlyEnabled ? "Disable" : "Enable";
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
            this.edit = new CT7x.Shell.Controls.MetroButton();
            this.delete = new CT7x.Shell.Controls.MetroButton();
            this.disable = new CT7x.Shell.Controls.MetroButton();
            this.currentValue = new CT7x.Shell.Controls.MetroLabel();
            this.currentValueLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // edit
            // 
            this.edit.Location = new System.Drawing.Point(234, 262);
            this.edit.Name = "edit";
            this.edit.Size = new System.Drawing.Size(84, 98);
            this.edit.TabIndex = 0;
            // 
            // delete
            // 
            this.delete.Location = new System.Drawing.Point(358, 262);
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(84, 98);
            this.delete.TabIndex = 1;
            // 
            // disable
            // 
            this.disable.Location = new System.Drawing.Point(482, 262);
            this.disable.Name = "disable";
            this.disable.Size = new System.Drawing.Size(84, 98);
            this.disable.TabIndex = 2;
            // 
            // currentValue
            // 
            this.currentValue.Location = new System.Drawing.Point(231, 96);
            this.currentValue.Name = "currentValue";
            this.currentValue.Size = new System.Drawing.Size(338, 77);
            this.currentValue.TabIndex = 3;
            // 
            // currentValueLabel
            // 
            this.currentValueLabel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.currentValueLabel.Location = new System.Drawing.Point(231, 186);
            this.currentValueLabel.Name = "currentValueLabel";
            this.currentValueLabel.Size = new System.Drawing.Size(338, 38);
            this.currentValueLabel.Text = "[value label]";
            this.currentValueLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BaseSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.currentValueLabel);
            this.Controls.Add(this.currentValue);
            this.Controls.Add(this.disable);
            this.Controls.Add(this.delete);
            this.Controls.Add(this.edit);
            this.Name = "BaseSettingsView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
