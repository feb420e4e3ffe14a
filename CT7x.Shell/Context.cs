using System;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
    /// <summary>
    /// The state of the transaction under way, shared by every presenter (one instance in
    /// RootWorkItem.Services): who is signed in, which flow the terminal is in and the one before
    /// it, and the terminal's connection settings. Reset clears the transaction when the terminal
    /// goes back to the home view.
    /// </summary>
    public class Context
    {
        private NavigationType m_currentNavigationType;

        /// <summary>
        /// The flow the terminal is in. Setting it keeps the flow it replaces as
        /// PreviousNavigationType, so a supervisor step can return to the interrupted flow.
        /// </summary>
        public NavigationType CurrentNavigationType
        {
            get { return m_currentNavigationType; }
            set
            {
                PreviousNavigationType = m_currentNavigationType;
                m_currentNavigationType = value;
            }
        }

        public NavigationType PreviousNavigationType { get; private set; }

        /// <summary>
        /// The employee the transaction is for (or the supervisor signed in); null at the home view.
        /// </summary>
        public IEmployee ActiveUser { get; set; }

        /// <summary>
        /// Set while a supervisor or administrator session is open; badge and finger reads are then
        /// not taken as new sign-ins.
        /// </summary>
        public bool AuthenticatedUserActive { get; set; }

        /// <summary>
        /// While set, a badge read belongs to the supervisor's badge replacement and not to a sign-in.
        /// </summary>
        public bool OverrideBadgeIsAuth { get; set; }

        /// <summary>
        /// While set, a typed PIN belongs to the supervisor's PIN replacement and not to a sign-in.
        /// </summary>
        public bool OverridePINIsAuth { get; set; }

        public bool HostedMode { get; set; }

        public ConnectionMode ConnectionMode { get; set; }

        /// <summary>
        /// Set when the program is being closed on purpose (not a crash or a reboot).
        /// </summary>
        public bool ShutdownRequested { get; set; }

        /// <summary>
        /// Ends the transaction: nobody is signed in and no badge or PIN replacement waits. The
        /// navigation types stay; the home view's tiles set the next one.
        /// </summary>
        public void Reset()
        {
            ActiveUser = null;
            AuthenticatedUserActive = false;
            OverrideBadgeIsAuth = false;
            OverridePINIsAuth = false;
        }
    }
}
