/*
 * Exercises the shell's drawn controls directly: changing a checked state or a size must
 * invalidate them, odd sizes and logo changes must draw without throwing, a disabled
 * FingerprintButton must dispose its old buffer, and NotificationBar instances must be subscribed
 * to the shared NotificationPresenter only while their screen is open. Controls are built or
 * reached inside m_shell.Ui, and Draw paints them offscreen, so the drawing tests pass when no
 * exception escapes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CT7x.Shell;
using CT7x.Shell.Controls;
using OpenNETCF.IoC;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// The shell's drawn controls as the screens use them: they redraw when their state changes,
    /// draw any size and image they are given, and let go of what they hold.
    /// </summary>
    [Collection("Shell")]
    public class ControlTests : ShellTest
    {
        public ControlTests(ShellFixture shell) : base(shell)
        {
        }

        private static void Draw(Control control)
        {
            // A Bitmap cannot have a zero side, so Max(1, …) keeps a zero-size control drawable;
            // the image itself is thrown away, and only the paint code runs.
            using (var bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height)))
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
        }

        [Fact]
        public void ADayOfTheShownSignalEventIsRedrawnWhenItIsChecked()
        {
            m_shell.Ui(() => m_shell.Navigation.ShowRelayEventEdit(null));
            AdminSignalEditView edit = m_shell.WaitForView<AdminSignalEditView>();
            bool redrawn = m_shell.Ui(() =>
            {
                CheckedImageButton monday = Field<CheckedImageButton>(edit, "cbxMon");
                // Pending painting is flushed before the handler is attached, so only an
                // invalidation caused by setting Checked is counted.
                monday.Update();
                bool invalidated = false;
                monday.Invalidated += delegate { invalidated = true; };
                monday.Checked = true;
                return invalidated;
            });
            Assert.True(redrawn);
        }

        [Fact]
        public void AResizedEventLogRowTellsItsHandlersAndIsRedrawn()
        {
            Click(OpenAdminMenu(), "supportButton");
            Click(m_shell.WaitForView<AdminSupportMenuView>(), "errorLogButton");
            EventLogView log = m_shell.WaitForView<EventLogView>();
            string[] seen = m_shell.Ui(() =>
            {
                LogItem row = Field<LogItem[]>(log, "m_buttons")[0];
                row.Update();
                var events = new System.Collections.Generic.List<string>();
                row.Resize += delegate { events.Add("resize"); };
                row.Invalidated += delegate { events.Add("invalidated"); };
                // Shrinking the row by 10 pixels raises Resize; Distinct drops repeated events.
                row.Height -= 10;
                return events.Distinct().ToArray();
            });
            // Sorting descending gives resize before invalidated whatever order they came in, so
            // only their presence is checked.
            Assert.Equal(new[] { "resize", "invalidated" }, seen.OrderByDescending(e => e));
        }

        [Fact]
        public void ACentredButtonNarrowerThanAnEllipsisDrawsItsText()
        {
            m_shell.Ui(() =>
            {
                // At 6 pixels wide not even an ellipsis fits; the test passes if drawing throws
                // nothing.
                using (var button = new MetroButton { Size = new Size(6, 40), Text = "OK" })
                    Draw(button);
            });
        }

        [Fact]
        public void AMenuBarDrawsWithItsLogoSetAgainOrTakenAway()
        {
            m_shell.Ui(() =>
            {
                using (var menu = new MetroMenu { Size = new Size(800, 84) })
                {
                    var logo = new Bitmap(60, 35);
                    // The same bitmap is set twice and then removed, and a draw follows each
                    // change.
                    menu.Logo = logo;
                    menu.Logo = logo;
                    Draw(menu);
                    menu.Logo = null;
                    Draw(menu);
                }
            });
        }

        [Fact]
        public void AFingerprintSlotLetsGoOfItsOldLookWhenItIsDisabled()
        {
            m_shell.Ui(() =>
            {
                using (var slot = new FingerprintButton { Content = FingerprintButton.ButtonContent.Fingerprint })
                {
                    Draw(slot);
                    // The private m_upBuffer is taken after the first draw, then the slot is
                    // disabled.
                    Bitmap before = Field<Bitmap>(slot, "m_upBuffer");
                    slot.Enabled = false;
                    // A disposed bitmap no longer has a size.
                    Assert.Throws<ArgumentException>(() => before.Width);
                }
            });
        }

        // The status bars subscribed to the shared status presenter.
        private static Control[] SubscribedBars()
        {
            var presenter = RootWorkItem.Services.GetOrCreate<NotificationPresenter>();
            // C# keeps a field-like event in a private field of the same name, so reading it lists
            // the subscribers; each delegate's Target is the subscribing object, and only
            // NotificationBar targets are kept.
            var handler = (PropertyChangedEventHandler)typeof(PresenterBase)
                .GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presenter);
            return handler.GetInvocationList().Select(d => d.Target).OfType<NotificationBar>().ToArray();
        }

        [Fact]
        public void StatusBarsFollowTheStatusWhileShownAndLetGoWhenTheirScreenCloses()
        {
            HomeView home = m_shell.WaitForView<HomeView>();
            NotificationBar bar = m_shell.Ui(() => home.NotificationBar);
            m_shell.Ui(() =>
            {
                // Turning Visible off and on must leave the bar subscribed.
                bar.Visible = false;
                bar.Visible = true;
            });
            Assert.Contains(bar, m_shell.Ui(() => SubscribedBars()));

            Click(OpenAdminMenu(), "deviceInfo");
            DeviceInfoView info = m_shell.WaitForView<DeviceInfoView>();
            NotificationBar closed = m_shell.Ui(() => info.NotificationBar);
            m_shell.Ui(() => m_shell.Navigation.ShowHomeView());
            // Going home closes the device info screen; once its bar is disposed, it must no
            // longer be among the subscribers.
            Until(() => m_shell.Ui(() => closed.IsDisposed), "the screen was not closed");
            Assert.DoesNotContain(closed, m_shell.Ui(() => SubscribedBars()));
        }
    }
}
