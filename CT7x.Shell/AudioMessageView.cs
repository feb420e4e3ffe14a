using CT7x.Shell.Controls;
using PC600.Infrastructure.BusinessEntities;

namespace CT7x.Shell
{
    /// <summary>
    /// Paged list of the audio cues a supervisor can queue for the supervised employee's next
    /// punch. A tap asks for confirmation through ConfirmSendAudioMessage.
    /// </summary>
    public class AudioMessageView : MessageListViewBase
    {
        private System.ComponentModel.IContainer components = null;

        public AudioMessageView()
        {
            InitializeComponent();
        }

        internal override object[] GetMessages(int offset, int count)
        {
            return Presenter.GetAudioCues(offset, count);
        }

        public override void MessageButtonClicked(MetroButton button)
        {
            // The button's Tag holds the IAudioCue drawn on it.
            Presenter.ConfirmSendAudioMessage(button.Tag as IAudioCue);
        }

        protected override string ConvertListItemToString(object item)
        {
            return (item as IAudioCue).FriendlyName;
        }

        protected override bool MoreItemsAvailable
        {
            get
            {
                // More exist while PageNumber*PageSize plus the shown count is below
                // the total.
                return (PageNumber * PageSize + VisibleItems) < Presenter.TotalAudioCues;
            }
        }

        protected override void UpdateStrings()
        {
            this.HeaderBlock.Text = Presenter.SupervisedEmployee.GetDisplayableName().ToUpper();
            this.HeaderBlock.SecondaryText = "Audio Message";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AudioMessageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "AudioMessageView";
            this.Size = new System.Drawing.Size(800, 480);
            this.ResumeLayout(false);
        }
    }
}
