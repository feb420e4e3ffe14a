using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    /// <summary>
    /// Watches the application's touch and key messages. After ViewTimeoutSeconds without one the
    /// view on screen times out (NavigationService.ScreenTimeout), and again after each further
    /// such period (a new view on screen counts as a touch); after ScreenSaverTimeoutSeconds the
    /// home view gives way to the screen saver.
    /// Views switch the filter off while a long job must not be interrupted (Enabled); the secret
    /// PIN switches idle detection off and on (event:ToggleIdleScreenEnabled).
    /// Made on the UI thread: it joins the application's message filters and checks the idle time
    /// with a forms timer.
    /// </summary>
    public class SystemIdleFilter : IMessageFilter, IDisposable
    {
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYLAST = 0x0109;
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x020E;

        private readonly Timer m_timer;
        private int m_lastInputTicks;
        private int m_lastTimeoutTicks;
        private bool m_enabled = true;
        private bool m_detectionEnabled = true;
        private bool m_screenSaverShown;
        private BaseView m_view;

        public SystemIdleFilter()
        {
            ConfigurationService config = RootWorkItem.Services.GetOrAdd<ConfigurationService>();
            ViewTimeout = config.ViewTimeoutSeconds * 1000;
            ScreenSaverTimeout = config.ScreenSaverTimeoutSeconds * 1000;

            m_lastInputTicks = m_lastTimeoutTicks = Environment.TickCount;
            Application.AddMessageFilter(this);

            m_timer = new Timer();
            m_timer.Interval = 1000;
            m_timer.Tick += new EventHandler(OnTimerTick);
            m_timer.Enabled = true;
        }

        /// <summary>
        /// Idle milliseconds before the view on screen times out.
        /// </summary>
        public int ViewTimeout { get; set; }

        /// <summary>
        /// Idle milliseconds before the screen saver replaces the home view.
        /// </summary>
        public int ScreenSaverTimeout { get; set; }

        /// <summary>
        /// While false nothing times out. Turning it on starts the idle time afresh.
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (value)
                {
                    RestartIdleTime();
                }
            }
        }

        /// <summary>
        /// The secret PIN's switch: idle detection off, or on again with a fresh idle time.
        /// </summary>
        [EventSubscription("event:ToggleIdleScreenEnabled", ThreadOption.UserInterface)]
        public void OnToggleIdleScreenEnabled(object sender, EventArgs e)
        {
            m_detectionEnabled = !m_detectionEnabled;
            RestartIdleTime();
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
            {
                RestartIdleTime();
            }
            // The message always goes on to its control.
            return false;
        }

        private void RestartIdleTime()
        {
            m_lastInputTicks = m_lastTimeoutTicks = Environment.TickCount;
            m_screenSaverShown = false;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            CheckIdleTime(Environment.TickCount);
        }

        /// <summary>
        /// Acts on the idle time at now (Environment.TickCount milliseconds).
        /// </summary>
        internal void CheckIdleTime(int now)
        {
            if (!m_enabled || !m_detectionEnabled)
            {
                return;
            }

            NavigationService navigation = RootWorkItem.Services.Get<NavigationService>();
            if (navigation == null)
            {
                return;
            }

            // A view that has just come on screen (after a badge or a finger, say) starts the idle
            // time afresh, as a touch would.
            if (navigation.CurrentView != m_view)
            {
                m_view = navigation.CurrentView;
                m_lastInputTicks = m_lastTimeoutTicks = now;
                m_screenSaverShown = false;
                return;
            }

            if (!m_screenSaverShown && ScreenSaverTimeout > 0 && now - m_lastInputTicks >= ScreenSaverTimeout
                && navigation.CurrentView is HomeView)
            {
                // The screen saver stays until a touch; its own view timeout would end it.
                m_screenSaverShown = true;
                m_lastTimeoutTicks = now;
                navigation.NavigateForward<ScreenSaverView>();
                navigation.DisableViewTimeout();
                return;
            }

            if (ViewTimeout > 0 && now - m_lastTimeoutTicks >= ViewTimeout)
            {
                m_lastTimeoutTicks = now;
                navigation.ScreenTimeout();
            }
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
            m_timer.Dispose();
        }
    }
}
