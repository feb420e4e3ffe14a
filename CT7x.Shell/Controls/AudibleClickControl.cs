/*
 * Base user control for touch buttons: every mouse press signals a named, auto-reset system event
 * while AudibleClickEnabled is on, and every release raises ButtonPressed. Subclasses override the
 * mouse handlers and must call the base versions for both of these to keep happening.
 */
using System.Windows.Forms;
using System;
using OpenNETCF.Windows.Forms;
using OpenNETCF.Threading;

namespace CT7x.Shell.Controls
{
    public class AudibleClickControl : UserControl
    {
        #region Events

        public event Action<object> ButtonPressed;
        /// <summary>
        /// Static, so all instances share one handle to the event, which is opened or created by
        /// name and so can be waited on outside this process.
        /// </summary>
        private static EventWaitHandle m_clickEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "PC600_CLICK_EVENT");
        #endregion

        #region Constructors / Destructors

        public AudibleClickControl()
        {
            InitializeComponent();
            this.AudibleClickEnabled = true;
        }

        #region Properties

        public bool AudibleClickEnabled { get; set; }

        #endregion

        #region Overriden Methods

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (AudibleClickEnabled)
            {
                m_clickEvent.Set();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Raised on every release, wherever the pointer is, before the base handler runs, with
            // the control as the argument.
            if (this.ButtonPressed != null)
            {
                this.ButtonPressed(this);
            }

            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Designer Code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion
    }
}
