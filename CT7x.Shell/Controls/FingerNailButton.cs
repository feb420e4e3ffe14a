/*
 * Image-only button that shows a finger or thumb picture in one of three looks: off, on or gray.
 * Content selects the look, and while Content is Empty a press shows the on image until release.
 * The image set is chosen from the control's width on the first paint, and the selected image is
 * drawn unscaled at the top-left corner.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
    public class FingerNailButton : AudibleClickControl
    {
        private Image nailOff;
        private Image nailOn;
        private Image nailInUse;

        private bool buttonDown;

        /// <summary>
        /// Selected always shows the on image and InUse the gray one, whether pressed or not.
        /// </summary>
        private ButtonContent _content;

        public enum ButtonContent
        {
            Empty,
            Selected,
            InUse
        }
       

        public FingerNailButton()
        {
            InitializeComponent();           
        }

        public ButtonContent Content
        {
            get
            {
                return _content;
            }
            set
            {
                // Refresh repaints at once, and only when the value actually changes.
                if (value != _content)
                {
                    _content = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Widths under 37 pick the finger set, so the default 36x51 size gives finger images;
        /// wider controls get the thumb set.
        /// </summary>
        private void UpdateContent()
        {
            // Thumb or finger?
            if (this.Size.Width < 37)
            {
                // Finger
                nailOff = Resources.Finger_OFF;
                nailOn = Resources.Finger_ON;
                nailInUse = Resources.FingerGray;
            }
            else
            {
                nailOff = Resources.Thumb_OFF;
                nailOn = Resources.Thumb_ON;
                nailInUse = Resources.ThumbGray;
            }
        }
     
        protected override void OnPaint(PaintEventArgs e)
        {
            // Loaded once; the images are not chosen again if the control is resized later.
            if (nailOff == null || nailOn == null)
            {
                UpdateContent();
            }

            Image nail = null;

            switch (Content)
            {
                case ButtonContent.Empty:
                    if (buttonDown)
                    {
                        nail = nailOn;
                    }
                    else
                    {
                        nail = nailOff;
                    }
                    break;
                case ButtonContent.InUse:
                    nail = nailInUse;
                    break;
                case ButtonContent.Selected:
                    nail = nailOn;
                    break;
                // Draws nothing for a value outside the three named members.
                default:
                    nail = null;
                    break;
            }

            if (nail != null)
            {
                e.Graphics.DrawImage(nail, 0, 0);
            }           
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Repaints synchronously, so the pressed image is on screen before the base handler
            // signals the click event.
            buttonDown = true;
            Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Cleared and repainted before the base handler raises ButtonPressed, so handlers see
            // the released look.
            buttonDown = false;
            Refresh();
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


        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FingerNailButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "FingerNailButton";
            this.Size = new System.Drawing.Size(36, 51);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
