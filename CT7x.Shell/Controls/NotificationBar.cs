/*
 * A status strip that paints battery, cloud and Wi-Fi signal icons at fixed horizontal positions
 * into one cached bitmap. All bars share one static NotificationPresenter, fetched from the
 * RootWorkItem service collection by the first bar created. Each bar subscribes to the presenter's
 * PropertyChanged event, and relevant changes discard the bitmap and force an immediate repaint.
 * BuildBuffers reads the presenter's current battery, terminal, connection and signal values on
 * every rebuild, so the picture reflects the presenter as it is at that moment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell.Controls
{
    public class NotificationBar : UserControl
    {
        /// <summary>
        /// Left x positions, in pixels, of each icon; every icon is centred vertically.
        /// </summary>
        const int BatteryLeft = 15;
        const int CloudLeft = 64;
        const int SyncLeft = 114;
        const int SignalLeft = 151;

        private Bitmap m_backBuffer;

        /// <summary>
        /// Static, so every bar uses the same presenter instance.
        /// </summary>
        private static NotificationPresenter Presenter { get; set; }

        Image m_signalImage;
        /// <summary>
        /// Starts at -2 so the first real signal value differs from it and selects an image.
        /// </summary>
        private int m_signal = -2;
        
        public NotificationBar()
        {
            this.InitializeComponent();

            if (Presenter == null)
            {
                Presenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            }
            Presenter.PropertyChanged += Presenter_PropertyChanged;
        }

        new public bool Visible
        {
            get => base.Visible;
            set
            {
                // Hiding unsubscribes from the presenter and showing subscribes again, once, so a
                // bar shown after being hidden updates by itself.
                Presenter.PropertyChanged -= Presenter_PropertyChanged;
                if (value)
                {
                    Presenter.PropertyChanged += Presenter_PropertyChanged;
                }
                base.Visible = value;
            }
        }

        void Presenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any of these changes can alter which icons are shown, so the bitmap is dropped and
            // Refresh rebuilds it at once. Other property names are ignored.
            switch (e.PropertyName)
            {
                case "ConnectionMode":
                case "ConnectionState":
                case "Voltage":
                case "IsHostedMode":
                case "HostUpdateInProgress":
                case "ACPowerPresent":
                case "BatteryState":
                case "TerminalInDbState":
                    ResetBuffers();
                    Refresh();
                    break;
                case "SignalStrength":
                    // The signal image is updated before the rebuild. BuildBuffers also reads
                    // SignalStrength, so both paths agree.
                    WiFiSignal = Presenter.SignalStrength;
                    ResetBuffers();
                    Refresh();
                    break;
            }
        }

        /// <summary>
        /// Write-only. Maps a strength from 0 to 5 to the matching icon; any other value, such as
        /// -1, hides the icon. Assigning the current value again does nothing.
        /// </summary>
        public int WiFiSignal
        {
            set
            {
                if (m_signal == value) return;

                m_signal = value;

                switch (value)
                {
                    case 0:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_0;
                        break;
                    case 1:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_1;
                        break;
                    case 2:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_2;
                        break;
                    case 3:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_3;
                        break;
                    case 4:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_4;
                        break;
                    case 5:
                        m_signalImage = Presenter.GraphicsService.Images.Notification.Signal_5;
                        break;
                    default:
                        m_signalImage = null;
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            // The presenter is shared and outlives the bar.
            Presenter.PropertyChanged -= Presenter_PropertyChanged;
            ResetBuffers();
            base.Dispose(disposing);
        }

        internal void ResetBuffers()
        {
            if (m_backBuffer != null)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_backBuffer == null)
            {
                BuildBuffers();
            }

            e.Graphics.DrawImage(m_backBuffer, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we don't paint the background, we paint OnPaint instead
        }

        protected virtual void BuildBuffers()
        {
            // An ObjectDisposedException raised during the rebuild is caught and ignored.
            try
            {
                // Refreshes the signal icon from the presenter, so a bar built before any
                // SignalStrength event still shows it.
                WiFiSignal = Presenter.SignalStrength;

                m_backBuffer = new Bitmap(Width, Height);

                using (var gfx = System.Drawing.Graphics.FromImage(m_backBuffer))
                {
                    gfx.Clear(BackColor);

                    int left;
                    int top;

                    // Full and Low draw their icon at BatteryLeft, centred vertically; on the
                    // default 40-pixel bar, a 24-pixel icon gets top = 8. Any other battery state
                    // draws no battery icon.
                    switch (Presenter.BatteryState)
                    {
                        case NotificationPresenter.eBattState.Full:
                            {
                                left = BatteryLeft;
                                top = (Height - Presenter.GraphicsService.Images.Notification.BatteryFull.Height) / 2;

                                gfx.DrawImage(Presenter.GraphicsService.Images.Notification.BatteryFull, left, top);
                            }
                            break;
                        case NotificationPresenter.eBattState.Low:
                            {
                                left = BatteryLeft;
                                top = (Height - Presenter.GraphicsService.Images.Notification.BatteryLow.Height) / 2;

                                gfx.DrawImage(Presenter.GraphicsService.Images.Notification.BatteryLow, left, top);
                            }
                            break;
                        case NotificationPresenter.eBattState.NotShown:
                            // we still want to show the cloud icon if the device is in an active terminal
                            // made into its own case for easier readibility
                            break;
                    }

                    // The cloud is shown only for a terminal in the database, and then only while
                    // a host update is in progress or an ActiveSync connection is connected.
                    if (Presenter.IsTerminalInDb)
                    {
                        if (Presenter.HostUpdateInProgress ||
                            (Presenter.ConnectionMode == ConnectionMode.ActiveSync && Presenter.ConnectionState == ConnectionState.Connected))
                        {
                            left = CloudLeft;
                            top = (Height - Presenter.GraphicsService.Images.Notification.Cloud.Height) / 2;

                            gfx.DrawImage(Presenter.GraphicsService.Images.Notification.Cloud, left, top);
                        }
                    }

                    // Null when the last signal value was outside 0 to 5, so no signal icon is
                    // drawn.
                    if (m_signalImage != null)
                    {
                        left = SignalLeft;
                        top = (Height - m_signalImage.Height) / 2;
                        gfx.DrawImage(m_signalImage, left, top);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        #region Designer Generated Code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NotificationBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "NotificationBar";
            this.Size = new System.Drawing.Size(200, 40);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
