/*
 * Defines a black 800x480 view, based on BaseView, that shows the header block and notification
 * bar but hides the menu bar and watermark. Back clicks go to the shared HomePresenter, which the
 * constructor resolves before the designer setup and InitializeView run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PC600.Infrastructure.Constants;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public class CopyView : BaseView
    {
        /// <summary>
        /// HomePresenter; used for back navigation
        /// </summary>
        HomePresenter Presenter;

        #region Component methods

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        /// <summary>
        /// Designer method - required to support the designer
        /// It must contain the same contents as the old InitializeComponent()
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // CopyView
            // 
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CopyView";
            this.BackColor = System.Drawing.Color.Black;
            this.Size = new System.Drawing.Size(800,480);           
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        public CopyView()
        {
            // GetOrAdd returns the HomePresenter already registered with the root work item's
            // services, or creates and registers one, so this view shares that presenter with
            // other views.
            this.Presenter = RootWorkItem.Services.GetOrAdd<HomePresenter>();

            this.InitializeComponent();
            this.InitializeView();
        }

        protected override void InitializeControls()
        {
            this.Watermark = null;
            this.HeaderBlock.Visible = true;
            this.NotificationBar.Visible = true;
            this.MenuBar.Visible = false;
        }

        protected override void OnBackClick(object sender, EventArgs e)
        {
            // Relies on Presenter having been set in the constructor.
            this.Presenter.NavigateBack();
        }

        #endregion

        /// <summary>
        /// The view has no strings of its own, so there is nothing to refresh here.
        /// </summary>
        protected override void UpdateStrings()
        {
        }
    }
}
