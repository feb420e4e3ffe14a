/*
 * Builds a header view, based on BaseView, with DPI-based scaling and a background taken from the
 * GraphicsService menu back color.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PC600.Infrastructure.Constants;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    public class HeaderView : BaseView
    {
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
                // The constructor's InitializeComponent call creates components, so this disposes
                // that container.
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion

        #region Constructor

        public HeaderView()
        {
            this.InitializeComponent();
            // The color comes from the shared GraphicsService color set rather than a value fixed
            // in the designer method.
            this.BackColor = this.GraphicsService.Colors.MenuBackColor;
        }
        #endregion
    }
}
