using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using OpenNETCF.IoC;
using OpenNETCF.Schedule;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell
{
    /// <summary>
    /// The stack of views shown one at a time in the shell window. The top of the stack is the
    /// view on screen; going back closes views from the top and shows the one below again. A view
    /// marked INonStackableView is closed as soon as another view is shown over it. The service
    /// calls OnActivated when a view comes on screen and OnDeactivated when it leaves, and closed
    /// views are disposed. The Show... methods build the alert and entry views; the Confirm... and
    /// Verify... methods wait for the user's answer (the message loop keeps running) and close
    /// the alert before they return.
    /// One instance lives in RootWorkItem.Services; views and presenters reach it from there, and
    /// the shell window hands it the control to put views into with Initialize.
    /// </summary>
    public class NavigationService
    {
        private readonly List<BaseView> m_stack = new List<BaseView>();
        private Control m_host;
        private BaseView m_shown;

        /// <summary>
        /// Views are placed at the top left of the host and sized by themselves (800x480).
        /// </summary>
        public void Initialize(Control host)
        {
            m_host = host;
            // The handle lets calls from other threads and the deferred disposal be posted to the
            // UI thread, so Initialize runs on the UI thread.
            GC.KeepAlive(m_host.Handle);
            if (m_shown != null)
            {
                Attach(m_shown);
            }
        }

        /// <summary>
        /// The view on screen, or null before the first view is shown.
        /// </summary>
        public BaseView CurrentView
        {
            get { return (m_stack.Count == 0) ? null : m_stack[m_stack.Count - 1]; }
        }

        #region Navigation

        public void NavigateForward<T>() where T : BaseView, new()
        {
            OnUIThread(() => Push(new T()));
        }

        /// <summary>
        /// With replaceCurrent the current view is closed, so going back skips it.
        /// </summary>
        public void NavigateForward<T>(bool replaceCurrent) where T : BaseView, new()
        {
            OnUIThread(() =>
            {
                T view = new T();
                if (replaceCurrent && CurrentView != null)
                {
                    Close(CurrentView);
                }
                Push(view);
            });
        }

        /// <summary>
        /// init runs on the new view before it is shown.
        /// </summary>
        public void NavigateForward<T>(Action<T> init) where T : BaseView, new()
        {
            OnUIThread(() =>
            {
                T view = new T();
                init(view);
                Push(view);
            });
        }

        public void NavigateForward(BaseView view)
        {
            OnUIThread(() => Push(view));
        }

        public void NavigateBack()
        {
            NavigateBack(1);
        }

        /// <summary>
        /// Closes count views from the top, the current one included, and shows the view below.
        /// Going back past the bottom of the stack shows the home view.
        /// </summary>
        public void NavigateBack(int count)
        {
            OnUIThread(() =>
            {
                if (count <= 0)
                {
                    return;
                }
                if (count >= m_stack.Count)
                {
                    ShowHomeView();
                    return;
                }
                for (int i = 0; i < count; i++)
                {
                    Close(CurrentView);
                }
                Display(CurrentView);
            });
        }

        public void NavigatePop(int count)
        {
            NavigateBack(count);
        }

        /// <summary>
        /// Closes count views from the top without showing the ones below, then shows a new T.
        /// </summary>
        public void NavigatePopAndNavigate<T>(int count) where T : BaseView, new()
        {
            OnUIThread(() =>
            {
                T view = new T();
                for (int i = 0; i < count && m_stack.Count > 0; i++)
                {
                    Close(CurrentView);
                }
                Push(view);
            });
        }

        /// <summary>
        /// Closes every view and shows the home view, keeping the home view at the bottom of the
        /// stack when there is one.
        /// </summary>
        public void ShowHomeView()
        {
            OnUIThread(() =>
            {
                if (m_stack.Count == 1 && m_stack[0] is HomeView && m_shown == m_stack[0])
                {
                    return;
                }

                Hide();
                while (m_stack.Count > 1 || (m_stack.Count == 1 && !(m_stack[0] is HomeView)))
                {
                    Close(CurrentView);
                }
                if (m_stack.Count == 0)
                {
                    m_stack.Add(new HomeView());
                }
                Display(m_stack[0]);
            });
        }

        /// <summary>
        /// Keeps the current view on screen however long the screen stays idle.
        /// </summary>
        public void DisableViewTimeout()
        {
            OnUIThread(() =>
            {
                if (CurrentView != null)
                {
                    CurrentView.ViewTimeoutDisabled = true;
                }
            });
        }

        /// <summary>
        /// Called by the idle filter when the screen has been idle: the current view gets
        /// OnScreenTimeout unless DisableViewTimeout was called for it.
        /// </summary>
        public void ScreenTimeout()
        {
            OnUIThread(() =>
            {
                BaseView view = CurrentView;
                if (view != null && !view.ViewTimeoutDisabled)
                {
                    view.OnScreenTimeout();
                }
            });
        }

        #endregion

        #region Alerts and entry views

        /// <summary>
        /// Shows an alert and runs yes on Yes or OK and no on No or Cancel. The alert stays on the
        /// stack while the action runs, so an action that goes back counts the alert as one view;
        /// a missing action, or one that leaves the alert on screen, just closes the alert.
        /// </summary>
        public void ShowAlert(AlertViewBase alert, Action yes, Action no)
        {
            OnUIThread(() =>
            {
                EventHandler handler = null;
                handler = delegate
                {
                    alert.ButtonClicked -= handler;
                    RunAnswer(alert, alert.AlertResult, yes, no);
                };
                alert.ButtonClicked += handler;
                Push(alert);
            });
        }

        /// <summary>
        /// Shows a Yes/No alert, waits for the answer and closes the alert. Leaving the alert any
        /// other way counts as No.
        /// </summary>
        public bool Confirm(AlertViewBase alert)
        {
            return OnUIThread(() =>
            {
                bool answered = false;
                EventHandler handler = delegate { answered = true; };
                alert.ButtonClicked += handler;
                Push(alert);
                WaitWhile(alert, () => !answered);
                alert.ButtonClicked -= handler;
                CloseIfCurrent(alert);
                return answered && alert.AlertResult == DialogResult.Yes;
            });
        }

        public bool ConfirmFactoryReset()
        {
            return Confirm(new FactoryResetConfirmAlertView());
        }

        public bool VerifyServerConnectionTypeChange()
        {
            return Confirm(new ChangeConnectionModeConfirmAlertView());
        }

        public bool VerifyRelayEventDelete()
        {
            return Confirm(new DeleteRelayEventConfirmAlertView());
        }

        public bool VerifyFingerprintDelete()
        {
            return Confirm(new DeleteFingerprintConfirmAlertView());
        }

        public bool ConfirmOverrideRequest(IEmployee employee, NavigationType navigationType)
        {
            return Confirm(new OverrideLockoutConfirmAlertView(employee, navigationType));
        }

        /// <summary>
        /// Asks for an address on the keypad view and returns the text entered, or null when the
        /// entry is cancelled. An unset address (Any or None) starts as an empty entry.
        /// </summary>
        public string ShowNetworkAddressEntry(string title, IPAddress initial)
        {
            return OnUIThread(() =>
            {
                var view = new NetworkAddressEntryView();
                view.Title = title;
                if (initial != null && !initial.Equals(IPAddress.Any) && !initial.Equals(IPAddress.None))
                {
                    view.Text = initial.ToString();
                }

                bool? accepted = null;
                view.Accepted += delegate { accepted = true; };
                view.Cancelled += delegate { accepted = false; };
                Push(view);
                WaitWhile(view, () => accepted == null);

                string result = (accepted == true) ? view.Text : null;
                CloseIfCurrent(view);
                return result;
            });
        }

        public void ShowRelayEventEdit(RecurringEvent recurringEvent)
        {
            OnUIThread(() => Push(new AdminSignalEditView(recurringEvent)));
        }

        public void ShowNameFilterView()
        {
            OnUIThread(() => Push(new NameFilterView()));
        }

        public void ShowFaceScanCompleteView()
        {
            OnUIThread(() => Push(new FaceEnrollCompleteView()));
        }

        /// <summary>
        /// The restart button restarts at once instead of waiting for the countdown. The screen
        /// saver asks for each clock property of a minute; one countdown is shown.
        /// </summary>
        public void ShowRebootForLowMemoryScreen()
        {
            OnUIThread(() =>
            {
                if (!(CurrentView is RebootView))
                {
                    ShowAlert(new RebootView(), () => RootWorkItem.Services.GetOrAdd<AdminPresenter>().Reboot(), null);
                }
            });
        }

        /// <summary>
        /// Shown while a host sync runs; it closes itself when the sync reports that it finished.
        /// </summary>
        public void ShowDownloadingHostDataView()
        {
            OnUIThread(() => Push(new DownloadHostDataAlertView()));
        }

        [EventSubscription("event:HostUpdateSyncFinished", ThreadOption.UserInterface)]
        public void OnHostUpdateSyncFinished(object sender, EventArgs e)
        {
            OnUIThread(() =>
            {
                if (CurrentView is DownloadHostDataAlertView)
                {
                    NavigateBack();
                }
            });
        }

        /// <summary>
        /// The alert's OK and back go back through the supervisor presenter by themselves.
        /// </summary>
        public void ShowConnectionError()
        {
            OnUIThread(() => Push(new HostConnectErrorAlertView()));
        }

        /// <summary>
        /// The alert's override button hands the flow to a supervisor: the PIN screen opens in
        /// SupervisorOverride, with the interrupted flow as the previous navigation type.
        /// </summary>
        public void ShowLockoutAlert(IEmployee employee, NavigationType navigationType)
        {
            ShowAlert(new LockoutAlertView(employee), () =>
            {
                var context = RootWorkItem.Services.GetOrAdd<Context>();
                // Set twice so that PreviousNavigationType is the interrupted flow.
                context.CurrentNavigationType = navigationType;
                context.CurrentNavigationType = NavigationType.SupervisorOverride;
                NavigateForward<PINEntryView>();
            }, null);
        }

        /// <summary>
        /// The active user's own totals; back goes backCount views back.
        /// </summary>
        public void ShowTotalsView(int backCount)
        {
            OnUIThread(() =>
            {
                RootWorkItem.Services.GetOrAdd<Context>().CurrentNavigationType = NavigationType.EmployeeMenu;
                var view = new TotalsView();
                view.BackCount = backCount;
                Push(view);
            });
        }

        /// <summary>
        /// The supervised employee's totals, opened from the supervisor screens.
        /// </summary>
        public void ShowTotalsView(NavigationType navigationType)
        {
            OnUIThread(() => Push(new TotalsView()));
        }

        public void ShowTransactionDuplicate(IEmployee employee, string formattedTime, TimeSpan elapsed)
        {
            OnUIThread(() => Push(new TransactionErrorAlertView(employee, formattedTime, elapsed)));
        }

        /// <summary>
        /// The view shows the employee's portrait (the unknown-employee portrait when there is no
        /// photo) and says IN or OUT in words, so the punch icon is not drawn; a tap or back goes
        /// backCount views back. noAudio only says that no audio cue played with the punch.
        /// </summary>
        public void ShowPunchConfirmationView(IEmployee employee, Image punchIcon, DateTime punchTime,
            RealtimeEmployeeInquiry status, string message, bool noAudio, int backCount)
        {
            OnUIThread(() =>
            {
                var view = new PunchConfirmationView();
                Image portrait = employee.GetEmployeePortrait() ?? RootWorkItem.Services.GetOrAdd<GraphicsService>().Images.General.UnknownPortrait134;
                view.UpdateFields(employee, portrait, punchTime, status, message);
                view.NavBackCount = backCount;
                Push(view);
            });
        }

        public void ShowDeletePunchConfirmation(IEmployee employee, IPunch punch, bool useAMPM, Action yes, Action no)
        {
            OnUIThread(() => ShowAlert(new DeletePunchConfirmAlertView(employee, punch, useAMPM), yes, no));
        }

        public void ShowTextMessageAlert(string headerText, string messageText, Action yes, Action no)
        {
            OnUIThread(() => ShowAlert(new MessageConfirmAlertView(headerText, messageText, true), yes, no));
        }

        public void ShowAudioMessageAlert(string headerText, string audioName, Action yes, Action no)
        {
            OnUIThread(() => ShowAlert(new MessageConfirmAlertView(headerText, audioName, false), yes, no));
        }

        /// <summary>
        /// A red OK alert for a refused identification; OK goes back to the entry screen.
        /// </summary>
        public void ShowAuthError(string headerPrimaryText, string headerSecondaryText, string titleText,
            string text, Image icon, Image watermark)
        {
            ShowAlert(AlertViewButtons.OK, ViewColoring.Red, headerPrimaryText, headerSecondaryText,
                titleText, text, null, icon, watermark, null, null);
        }

        public void ShowSupervisorRedAlert(string headerText, string text, string secondaryText)
        {
            var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            ShowAlert(AlertViewButtons.OK, ViewColoring.Red, headerText, null, null, text, secondaryText,
                graphics.Images.Alerts.RedError, graphics.Images.Watermarks.SupervisorRed, null, null);
        }

        public void ShowAdministratorYellowAlert(string headerText, string text, string secondaryText)
        {
            var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            ShowAlert(AlertViewButtons.OK, ViewColoring.Yellow, headerText, null, null, text, secondaryText,
                graphics.Images.Alerts.YellowExclamation, graphics.Images.Watermarks.AdministratorYellow, null, null);
        }

        public void ShowSupervisorError(string text, string secondaryText)
        {
            var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            ShowAlert(AlertViewButtons.OK, ViewColoring.Red, string.Empty, null, null, text, secondaryText,
                graphics.Images.Alerts.RedError, graphics.Images.Watermarks.SupervisorRed, null, null);
        }

        public void ShowSupervisorYesNo(string headerText, string text, Font textFont, string secondaryText,
            Font secondaryTextFont, Image image, Action yes, Action no)
        {
            ShowSupervisorYesNo(headerText, text, textFont, secondaryText, secondaryTextFont, image, yes, no, ViewColoring.Green);
        }

        public void ShowSupervisorYesNo(string headerText, string text, Font textFont, string secondaryText,
            Font secondaryTextFont, Image image, Action yes, Action no, ViewColoring coloring)
        {
            OnUIThread(() =>
            {
                AlertView alert = BuildAlert(AlertViewButtons.YesNo, coloring, headerText, null, null, text,
                    secondaryText, image, null);
                alert.PrimaryTextFont = textFont;
                alert.SecondaryTextFont = secondaryTextFont;
                ShowAlert(alert, yes, no);
            });
        }

        /// <summary>
        /// Asks whether to add a punch at punchTime for the employee: the date as title, the time
        /// as text.
        /// </summary>
        public void ShowAddPunchConfirmation(IEmployee employee, DateTime punchTime, bool useAMPM, Action yes, Action no)
        {
            OnUIThread(() =>
            {
                var strings = RootWorkItem.Services.GetOrAdd<StringService>();
                string date = string.Format("{0} {1} {2}", strings.GetDayOfWeekString(punchTime.DayOfWeek),
                    strings.GetMonthName(punchTime.Month), punchTime.Day);
                ShowAlert(AlertViewButtons.YesNo, ViewColoring.Green, employee.GetDisplayableName().ToUpper(), "Add Punch",
                    date, strings.GetFormattedTime(punchTime, useAMPM), "Add this punch?",
                    employee.GetEmployeePortrait(), null, yes, no);
            });
        }

        public void ShowAddEmployeeConfirmation(int employeeID, Image image, Action yes, Action no)
        {
            ShowAlert(AlertViewButtons.YesNo, ViewColoring.Green, "ADD EMPLOYEE", null, null,
                string.Format("Add employee {0}?", employeeID), null, image, null, yes, no);
        }

        public void ShowCheckingForUpdates()
        {
            ShowAlert(AlertViewButtons.None, ViewColoring.Black, "SOFTWARE UPDATE", null, null,
                "Checking for updates...", null, null, null, null, null);
        }

        /// <summary>
        /// A critical update is only announced (OK); any other update asks Yes or No. The alert
        /// stays on screen: the caller goes back or shows the next step. Leaving it from the
        /// header counts as No.
        /// </summary>
        public DialogResult ShowUpdatesAvailable(UpdateAvailableStatus status)
        {
            return OnUIThread(() =>
            {
                var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
                AlertView alert = (status == UpdateAvailableStatus.Critical)
                    ? BuildAlert(AlertViewButtons.OK, ViewColoring.Red, "SOFTWARE UPDATE", null,
                        "Critical update available", "The update must be installed", null,
                        graphics.Images.Alerts.RedExclamation, null)
                    : BuildAlert(AlertViewButtons.YesNo, ViewColoring.Yellow, "SOFTWARE UPDATE", null,
                        "Software update available", "Install the update now?", null,
                        graphics.Images.Alerts.YellowExclamation, null);

                bool answered = false;
                EventHandler handler = delegate { answered = true; };
                alert.ButtonClicked += handler;
                Push(alert);
                WaitWhile(alert, () => !answered);
                alert.ButtonClicked -= handler;

                return (answered && alert.AlertResult != DialogResult.Cancel) ? alert.AlertResult : DialogResult.No;
            });
        }

        public void ShowCheckUpdateStarting()
        {
            ShowAlert(AlertViewButtons.None, ViewColoring.Green, "SOFTWARE UPDATE", null, null,
                "Installing the update...", null, null, null, null, null);
        }

        public void ShowCheckUpdateRestart()
        {
            var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            ShowAlert(AlertViewButtons.None, ViewColoring.Yellow, "SOFTWARE UPDATE", null, null,
                "Installing the update...", "The device restarts when it is done",
                graphics.Images.Alerts.YellowExclamation, null, null, null);
        }

        public void ShowUpdatesUpToDate(Action ok)
        {
            ShowAlert(AlertViewButtons.OK, ViewColoring.Green, "SOFTWARE UPDATE", null, null,
                "The software is up to date", null, null, null, ok, null);
        }

        public void ShowCheckUpdateError(string message)
        {
            var graphics = RootWorkItem.Services.GetOrAdd<GraphicsService>();
            ShowAlert(AlertViewButtons.OK, ViewColoring.Red, "SOFTWARE UPDATE", null, null,
                "Unable to check for updates", message, graphics.Images.Alerts.RedError, null, null, null);
        }

        /// <summary>
        /// Builds an AlertView; its whole header is a tap that means Cancel, so it shows no back
        /// arrow.
        /// </summary>
        private AlertView BuildAlert(AlertViewButtons buttons, ViewColoring coloring, string headerPrimaryText,
            string headerSecondaryText, string titleText, string text, string secondaryText, Image image, Image watermark)
        {
            var alert = new AlertView(buttons, coloring, headerPrimaryText, headerSecondaryText, titleText, text, image, watermark);
            alert.SecondaryText = secondaryText;
            alert.HeaderBlock.ShowBackButton = false;
            return alert;
        }

        private void ShowAlert(AlertViewButtons buttons, ViewColoring coloring, string headerPrimaryText,
            string headerSecondaryText, string titleText, string text, string secondaryText, Image image,
            Image watermark, Action yes, Action no)
        {
            OnUIThread(() =>
            {
                AlertView alert = BuildAlert(buttons, coloring, headerPrimaryText, headerSecondaryText,
                    titleText, text, secondaryText, image, watermark);
                // An alert without buttons takes no answer, not even from its header.
                if (buttons == AlertViewButtons.None)
                {
                    Push(alert);
                }
                else
                {
                    ShowAlert(alert, yes, no);
                }
            });
        }

        /// <summary>
        /// AlertView counterpart of ShowAlert(AlertViewBase, ...).
        /// </summary>
        private void ShowAlert(AlertView alert, Action yes, Action no)
        {
            EventHandler handler = null;
            handler = delegate
            {
                alert.ButtonClicked -= handler;
                RunAnswer(alert, alert.AlertResult, yes, no);
            };
            alert.ButtonClicked += handler;
            Push(alert);
        }

        private void RunAnswer(BaseView alert, DialogResult result, Action yes, Action no)
        {
            Action action = (result == DialogResult.Yes || result == DialogResult.OK) ? yes : no;
            if (action != null)
            {
                action();
            }
            CloseIfCurrent(alert);
        }

        /// <summary>
        /// Keeps the message loop running while the view waits for its answer and is still on the
        /// stack.
        /// </summary>
        private void WaitWhile(BaseView view, Func<bool> waiting)
        {
            // The button whose click opened the view still holds the mouse; taking the capture
            // and letting it go sends the next touches to the view.
            if (m_host != null)
            {
                m_host.Capture = true;
                m_host.Capture = false;
            }
            while (waiting() && m_stack.Contains(view))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void CloseIfCurrent(BaseView view)
        {
            if (CurrentView == view)
            {
                NavigateBack(1);
            }
        }

        #endregion

        #region Stack handling

        /// <summary>
        /// Shows view on top of the stack. A non-stackable view on top is closed first.
        /// </summary>
        private void Push(BaseView view)
        {
            if (m_stack.Contains(view))
            {
                return;
            }

            Hide();
            BaseView top = CurrentView;
            if (top is INonStackableView)
            {
                Close(top);
            }
            m_stack.Add(view);
            Display(view);
        }

        private void Display(BaseView view)
        {
            if (m_shown == view)
            {
                return;
            }
            Hide();
            Attach(view);
            m_shown = view;
            view.OnActivated();
        }

        private void Attach(BaseView view)
        {
            if (m_host == null)
            {
                return;
            }
            if (view.Parent != m_host)
            {
                view.Location = Point.Empty;
                m_host.Controls.Add(view);
            }
            view.Visible = true;
            view.BringToFront();
        }

        private void Hide()
        {
            if (m_shown == null)
            {
                return;
            }
            BaseView view = m_shown;
            m_shown = null;
            view.OnDeactivated();
            view.Visible = false;
        }

        /// <summary>
        /// Takes a view off the stack and disposes it once the current event has finished, since
        /// it is often closed from one of its own handlers.
        /// </summary>
        private void Close(BaseView view)
        {
            if (view == m_shown)
            {
                Hide();
            }
            m_stack.Remove(view);
            if (m_host != null)
            {
                m_host.Controls.Remove(view);
            }

            if (m_host != null && m_host.IsHandleCreated && !m_host.IsDisposed)
            {
                m_host.BeginInvoke(new MethodInvoker(view.Dispose));
            }
            else
            {
                view.Dispose();
            }
        }

        private void OnUIThread(Action action)
        {
            if (m_host != null && m_host.InvokeRequired)
            {
                m_host.Invoke(action);
            }
            else
            {
                action();
            }
        }

        private T OnUIThread<T>(Func<T> function)
        {
            if (m_host != null && m_host.InvokeRequired)
            {
                return (T)m_host.Invoke(function);
            }
            return function();
        }

        #endregion
    }
}
