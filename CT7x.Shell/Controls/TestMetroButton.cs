/*
 * MetroButton that shows a test-progress indicator image instead of text: UpdateTestState maps a
 * TestProgressState to one of three images.
 */
using System.Windows.Forms;
using System.Drawing;
using CT7x.Shell.Properties;

namespace CT7x.Shell.Controls
{
    public class TestMetroButton : MetroButton
    {
        public TestMetroButton() 
            :base()
        {
            InitializeComponent();
            BorderStyle = BorderStyle.None;

            // Black frame on a black background, with black text even when disabled.
            ForeColor = Color.Black;
            BackColor = Color.Black;

            DisabledForeColor = Color.Black;
        }

        public void UpdateTestState(TestProgressState State)
        {
            Image img = Resources.TestBlackBox;
            switch (State)
            {
                case TestProgressState.Failure:
                    img = Resources.TestRedX;
                    break;
                case TestProgressState.InProgress:
                    img = Resources.TestBlackBox;
                    break;
                case TestProgressState.Success:
                    img = Resources.TestCheckBox;
                    break;
                case TestProgressState.Waiting:
                default:
                    img = Resources.TestBlackBox;
                    break;
            }

            // Writes the fields directly to skip each setter's Refresh, then invalidates once; the
            // same image is used pressed, released and disabled, so the look does not change with
            // state.
            m_downImage = m_upImage = m_disabledImage = img;

            ResetBuffers();
        }


        #region Designer Code
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestMetroButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "MetroButton";
            this.Size = new System.Drawing.Size(167, 61);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
