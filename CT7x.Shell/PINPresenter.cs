/*
 * Handles what happens after someone identifies at the clock by typed PIN, badge or fingerprint.
 * PINEntered looks up the employee, checks that the method is allowed for both the system and the
 * employee, and then moves to a view chosen by the navigation type held in the shared Context.
 * Most flows set Context.ActiveUser and Context.AuthenticatedUserActive, which the badge and
 * fingerprint handlers check before acting. A punch is stored through DataService, and its
 * confirmation text and audio come from custom messages, environment settings or time-of-day
 * message ranges. The presenter also publishes an idle-screen toggle and unauthenticated PIN
 * entries, and can fill the store with sample departments, employees and punches.
 */
using System;
using System.Linq;
using System.Drawing;
using DPUruNet;
using PC600.DAL.BusinessEntities;
using PC600.DAL.BusinessLogic;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace CT7x.Shell
{
	internal class PINPresenter : PresenterBase
	{
		/// <summary>
		/// Subscribers on this topic receive it only from ToggleScreenIdleDetection, with
		/// EventArgs.Empty.
		/// </summary>
		[EventPublication("event:ToggleIdleScreenEnabled")]
		public event EventHandler ToggleIdleScreenEnabled;

		/// <summary>
		/// Published on the "event:PINEntered" topic. It fires only when a PIN is typed while
		/// OverridePINIsAuth is set, and carries the raw PIN instead of authenticating it.
		/// </summary>
		[EventPublication("event:PINEntered")]
		public event EventHandler<GenericEventArgs<string>> NonAuthPINEntered;

		private IAudioService _audioService;
		private IAudioService AudioService
		{
			get { return _audioService; }
			set { _audioService = value; }
		}

		private IDeviceService _deviceService;
		private IDeviceService DeviceService
		{
			get { return _deviceService; }
			set { _deviceService = value; }
		}

		public PINPresenter()
		{
			// With a debugger attached, the thresholds drop so that the name filter views appear
			// once there are more than 10 employees or more than 3 departments.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				base.MaxEmployeesBeforeFiltering = 10;
				base.MaxDepartmentsBeforeFiltering = 3;
			}

			// GetOrAdd registers the services if they are missing, so the Get call below finds the
			// device service.
			this.AudioService = RootWorkItem.Services.GetOrAdd<IAudioService>();
			this.DeviceService = RootWorkItem.Services.GetOrAdd<IDeviceService>();

			// start checking free program memory
			var deviceService = RootWorkItem.Services.Get<IDeviceService>();
			deviceService.StartMemoryCheck(this.ConfigurationService.GetCurrentConfiguration().ProgramMemoryThreshold);
		}

		protected override void OnBadgePresented(string badgeNumber)
		{
			// While OverrideBadgeIsAuth is set, badge swipes are not handled here at all.
			if (OverrideBadgeIsAuth) return;

			// Only use badge if not already authenticated
			if (!this.Context.AuthenticatedUserActive)
			{
				// The badge number travels as the pin with the Badge method, so GetEmployeeByPIN
				// searches badge numbers instead of PINs.
				PINEntered(badgeNumber, UserValidationTypes.Badge);
			}
		}

		/// <summary>
		/// Runs on the raising thread and only sounds the buzzer. Authentication comes later
		/// through the success or failure events.
		/// </summary>
		[EventSubscription("event:FingerCaptured", ThreadOption.Caller)]
		public void OnFingerCaptured(object sender, EventArgs e)
		{
			// play "finger captured" sound
			if (DeviceService != null)
				DeviceService.PlayBadgeBuzzer();
		}

		/// <summary>
		/// Returns the first matching employee, or null for an empty credential so that callers
		/// show not-found. The fingerprint handler passes an empty PIN together with a resolved
		/// employee, and PINEntered returns early when both are missing, so that handler never
		/// reaches the Fingerprint case.
		/// </summary>
		private IEmployee GetEmployeeByPIN(string pin, UserValidationTypes authMethod)
		{
			if (pin.IsNullOrEmpty()) return null;

			switch (authMethod)
			{
				case UserValidationTypes.PIN:
					return this.DataService.GetEmployeeByPIN(pin).FirstOrDefault();
				case UserValidationTypes.Badge:
					return this.DataService.GetEmployeeByBadgeNumber(pin).FirstOrDefault();
				case UserValidationTypes.Fingerprint:
					throw new NotSupportedException();
				case UserValidationTypes.FacialRecognition:
					throw new NotSupportedException();
				default:
					throw new ArgumentException();
			}
		}

        [EventSubscription("event:FingerAuthenticateFailure", ThreadOption.UserInterface)]
        public void FingerprintService_IdentifyFailure(object sender, EventArgs e)
        {
			// During a fingerprint-change flow, scans taken outside PINEntryView belong to
			// enrollment and are not treated as login attempts.
			if ((this.Context.CurrentNavigationType == NavigationType.FingerprintChange) && !(this.NavigationService.CurrentView is PINEntryView)) return;

			// Once a user is authenticated, later scan failures raise no error.
			if (!this.Context.AuthenticatedUserActive)
			{
				ShowNotAuthorized();
			}
        }

		[EventSubscription("event:FingerAuthenticateSuccess", ThreadOption.UserInterface)]
        public void FingerprintService_IdentifyMatch(object sender, GenericEventArgs<IEmployee> e)
        {
			if ((this.Context.CurrentNavigationType == NavigationType.FingerprintChange) && !(this.NavigationService.CurrentView is PINEntryView)) return;

			if (!this.Context.AuthenticatedUserActive)
			{
				// The matched employee goes in directly with an empty PIN, so no lookup by
				// credential is made.
				PINEntered(string.Empty, e.Value, UserValidationTypes.Fingerprint);
			}
        }

		public void PINEntered(string pin, UserValidationTypes authMethod)
		{
			PINEntered(pin, null, authMethod);
		}

		public void PINEntered(string pin, IEmployee emp, UserValidationTypes authMethod)
		{
			// With neither an employee nor a PIN there is nothing to identify, and nothing is
			// shown.
			if ((emp == null) && (pin.IsNullOrEmpty())) return;

			// Fetched once here and used both for the admin password and for the system-wide check
			// of allowed methods.
			ISystemInfo sysInfo = this.DataService.GetSystemInfo();

			// In override mode a typed PIN is handed to subscribers unchecked. Badge and
			// fingerprint input still goes through the normal checks.
			if (authMethod == UserValidationTypes.PIN && PresenterBase.OverridePINIsAuth)
			{
				EventHandlerExtensions.Fire<GenericEventArgs<string>>(this.NonAuthPINEntered, this, new GenericEventArgs<string>(pin));
				return;
			}

			IEmployee employee = emp;

			// Navigation types without a case here do nothing.
			switch (this.CurrentNavigationType)
			{
				case NavigationType.AdminMenu:
					// The raw PIN is compared with the admin password, and no employee lookup is
					// made.
					if (sysInfo.AdminPassword == pin)
					{
						Context.AuthenticatedUserActive = true;
						NavigateForward<AdminMenuView>();
						break;
					}

					ShowAdministratorNotAuthorized();
					break;
				// A supervisor approves a step that is waiting. The PreviousNavigationType chooses
				// which step continues, acting on Context.ActiveUser, the employee who needed
				// approval.
				case NavigationType.SupervisorOverride:
					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
						break;
					}

					// Class IDs are compared rather than object references.
					if (employee.EmployeeClass.EmployeeClassID != EntityService.SupervisorClass.EmployeeClassID)
					{
						ShowSupervisorNotAuthorized();
						break;
					}

					if (!IsValidationTypeAllowedForUser(employee, authMethod))
					{
						ShowNotAuthorized();
						break;
					}

					// next is PunchIn or PunchOut so fill it in
					switch (this.Context.PreviousNavigationType)
					{
						case NavigationType.NonIdOverride:
							// The override is recorded against the waiting employee. Its nonzero
							// ID makes the confirmation go back two views (see backCount in
							// AddEmployeePunchAndShowConfirmation).
							int overrideID = this.DataService.AddSupervisorOverride(employee, this.Context.ActiveUser, false);
							this.AddEmployeePunchAndShowConfirmation(this.Context.ActiveUser, overrideID);
							break;
						case NavigationType.PunchInWithTips:
							// The waiting employee's departments are counted, not the
							// supervisor's, to choose between the filter and the full list.
							int departmentCount = this.DataService.GetDepartmentsForEmployee(this.Context.ActiveUser).Count();
							if (departmentCount > MaxDepartmentsBeforeFiltering)
							{
								this.ShowNameFilterView();
							}
							else
							{
								ShowAllDepartments();
							}
							break;
						case NavigationType.Punchout:
							this.NavigateForward<TipEntryView>(delegate(TipEntryView t)
								{
									t.AmountDecimals = base.ConfigurationService.GetCurrentConfiguration().AmountDecimals;
								}
							);
							break;
					}
					break;
				// Fingerprint enrollment may be opened with the admin password or by a supervisor.
				// Either way the chosen user becomes Context.ActiveUser, whose GUID limits the
				// enrollment list.
				case NavigationType.FingerprintChange:
					{
						IEmployee activeUser = null;
						// The admin password is checked before any employee lookup, so a PIN equal
						// to it is never searched as an employee PIN.
						if (sysInfo.AdminPassword == pin)
						{
							activeUser = new EmployeeAdmin();
							Context.ActiveUser = activeUser;
						}
						else
						{
							if (employee == null)
							{
								employee = GetEmployeeByPIN(pin, authMethod);
								if (employee == null)
								{
									ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
									// This break ends the outer switch section, so enrollment is
									// not opened.
									break;
								}
							}

							if (employee.EmployeeClass.EmployeeClassID != EntityService.SupervisorClass.EmployeeClassID)
							{
								ShowSupervisorNotAuthorized();
								break;
							}

							activeUser = employee;
							Context.ActiveUser = activeUser;
						}

						// More than MaxEmployeesBeforeFiltering employees under the active user
						// opens the filtered enrollment view. For example, 12 employees with the
						// debug threshold of 10 gives the filtered view.
						int employeeCount = EmployeeService.GetEmployees(Context.ActiveUser.GUID).Count();
						Context.AuthenticatedUserActive = true;
						if (employeeCount > MaxEmployeesBeforeFiltering)
						{
							ShowFilteredEmployeesForEnrollment();
						}
						else
						{
							ShowAllEmployeesForEnrollment();
						}
						break;
					}
				// This case admits only supervisor-class employees, then lists the employees
				// linked to that supervisor's GUID.
				case NavigationType.PunchIn:
					// CheckValidationTypeSupported shows the error itself, so callers only break.
					if (!CheckValidationTypeSupported(sysInfo, authMethod))
						break;

					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
						break;
					}
					else if (employee.EmployeeClass.EmployeeClassID != EntityService.SupervisorClass.EmployeeClassID)
					{
						ShowSupervisorNotAuthorized();
						break;
					}

					if (!IsValidationTypeAllowedForUser(employee, authMethod))
					{
						ShowNotAuthorized();
						break;
					}

					Context.ActiveUser = employee;
					int numberOfEmployees = EmployeeService.GetEmployees(employee.GUID).Count();
					// The supervisor stays authenticated, so further badge and fingerprint input
					// is ignored while the list is open.
					Context.AuthenticatedUserActive = true;
					if (numberOfEmployees > MaxEmployeesBeforeFiltering)
					{
						NavigationService.ShowNameFilterView();
						break;
					}
					else
					{
						NavigateForward<EmployeeListView>();
					}

					break;

				// Punches directly for the identified employee without a supervisor.
				case NavigationType.NonIdOverride:
					if (!CheckValidationTypeSupported(sysInfo, authMethod))
						break;

					// While a department list is on screen, credentials are ignored.
					if (NavigationService.CurrentView is DepartmentListView)
						break;

					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						// Only PIN and Badge show a message. A fingerprint arrives with an
						// employee already resolved.
						switch (authMethod)
						{
							case UserValidationTypes.PIN:
								ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.AdministratorRed);
								break;
							case UserValidationTypes.Badge:
								ShowBadgeNotFound(pin, this.GraphicsService.Images.Watermarks.AdministratorRed);
								break;
						}
						break;
					}
					else if (!IsValidationTypeAllowedForUser(employee, authMethod))
					{
						ShowNotAuthorized();
						break;
					}

					// Leaving nobody authenticated lets the badge and fingerprint handlers accept
					// the next person.
					Context.AuthenticatedUserActive = false;

					Context.ActiveUser = employee;

					// An employee who cannot punch gets a lockout alert instead, and no punch is
					// stored.
					if (!this.DataService.EmployeeCanPunch(employee))
					{
						NavigationService.ShowLockoutAlert(employee, this.CurrentNavigationType);
					}
					else
					{
						this.AddEmployeePunchAndShowConfirmation(employee, 0);
					}
					break;

				// The employee chooses a department before the punch. With no departments allowed,
				// an error is shown and the navigation type is left unchanged.
				case NavigationType.PunchInWithTips:
					if (!CheckValidationTypeSupported(sysInfo, authMethod))
						break;

					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						this.ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
						break;
					}

					if (!this.IsValidationTypeAllowedForUser(employee, authMethod))
					{
						this.ShowNotAuthorized();
						break;
					}

					this.Context.ActiveUser = employee;
					if (!this.DataService.EmployeeCanPunch(employee))
					{
						NavigationService.ShowLockoutAlert(employee, this.CurrentNavigationType);
						break;
					}

					int numberOfDepartments = this.DataService.GetDepartmentsForEmployee(employee).Count();
					if (numberOfDepartments == 0)
					{
						ShowNoDepartments();
					}
					else
					{
						if (numberOfDepartments > MaxDepartmentsBeforeFiltering)
						{
							NavigationService.ShowNameFilterView();
						}
						else
						{
							ShowAllDepartments();
						}
						// Switching to NonIdOverride makes the next identification punch directly.
						// While DepartmentListView is current, the NonIdOverride case ignores
						// credentials.
						Context.CurrentNavigationType = NavigationType.NonIdOverride;
					}
					break;
				case NavigationType.Punchout:
					if (!CheckValidationTypeSupported(sysInfo, authMethod))
						break;

					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
						break;
					}

					if (!IsValidationTypeAllowedForUser(employee, authMethod))
					{
						ShowNotAuthorized();
						break;
					}

					this.Context.ActiveUser = employee;
					if (!this.DataService.EmployeeCanPunch(employee))
					{
						NavigationService.ShowLockoutAlert(employee, this.CurrentNavigationType);
						break;
					}

					// BackCount 2 makes the tip view go back past the PIN entry as well.
					this.NavigateForward<TipEntryView>((t) =>
					{
						t.BackCount = 2;
						t.AmountDecimals = base.ConfigurationService.GetCurrentConfiguration().AmountDecimals;
					});
					// The next identification after tip entry is handled as a direct punch.
					Context.CurrentNavigationType = NavigationType.NonIdOverride;
					break;
				case NavigationType.Totals:
					if (!CheckValidationTypeSupported(sysInfo, authMethod))
						break;

					if (employee == null)
					{
						employee = GetEmployeeByPIN(pin, authMethod);
					}

					if (employee == null)
					{
						ShowPINNotFound(pin, this.GraphicsService.Images.Watermarks.SupervisorRed);
						break;
					}

					if (!IsValidationTypeAllowedForUser(employee, authMethod))
					{
						ShowNotAuthorized();
						break;
					}

					this.Context.ActiveUser = employee;

					// The argument 2 is passed the same way as the back counts used elsewhere in
					// this class.
					this.NavigationService.ShowTotalsView(2);
					Context.CurrentNavigationType = NavigationType.NonIdOverride;
					break;
			}
		}

		/// <summary>
		/// Every bit of authMethod must be set in the employee's mask. For example, a mask of
		/// PIN|Badge ANDed with Fingerprint gives 0, which is not Fingerprint, so the result is
		/// false.
		/// </summary>
		private bool IsValidationTypeAllowedForUser(IEmployee employee, UserValidationTypes authMethod)
		{
			if ((employee.SupportedUserValidationTypes & authMethod) != authMethod)
				return false;
			return true;
		}

		private bool CheckValidationTypeSupported(ISystemInfo sysInfo, UserValidationTypes authMethod)
		{
			// Fingerprint skips the system-wide mask and is checked only against the employee.
			if (authMethod == UserValidationTypes.Fingerprint)
				return true;

			// The system mask is cast to the flags enum and tested in the same way as the employee
			// mask.
			if (((UserValidationTypes)sysInfo.SupportedUserValidationTypes & authMethod) != authMethod)
			{
				ShowNotAuthorized();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stores a punch, then shows either the duplicate view or the confirmation. The order
		/// matters because the message and audio helpers read the RealtimeEmployeeInfo and
		/// PunchStatus that are set here.
		/// </summary>
		internal void AddEmployeePunchAndShowConfirmation(IEmployee employee, int overrideID)
		{
			// add punch, get employee info
			DateTime now = this.TimeService.GetCurrentTime();
			IPunch registration = this.DataService.CreateRegistrationForEmployee(employee, now, overrideID, TransactionTypes.PunchClock);
			RealtimeEmployeeInquiry info = this.DataService.AddPunch(registration);
			// These two assignments must come before the custom-message, audio and text lookups
			// below, which read them from the employee.
			employee.RealtimeEmployeeInfo = info;
			employee.PunchStatus = info.LastPunchType;

			//Actual switch to RELAY
			if (employee.AllowAccess)
				RunRelayIfNecessary();

			// A duplicate shows no message or audio and does not use up any custom message count.
			if (info.LastPunchDupe)
			{
				DateTime dateTime = TimeService.CurrentTime;
				// For example, a current time of 08:05 and a last punch at 08:02 give a span of 3
				// minutes.
				TimeSpan timeSpan = dateTime - info.LastPunchTime;
				string formattedTime = StringService.GetFormattedTime(dateTime, !Use24HourClock);
				NavigationService.ShowTransactionDuplicate(employee, formattedTime, timeSpan);
			}
			else
			{
				// Get Punch In Message to be displayed on Confirmation Screen
				ICustomMessage customMessage = GetAndUpdateCustomMessagesForEmployee(employee);

				// Get Punch In Audio to play
				IAudioCue audio = GetPunchInAudio(employee, customMessage);

				// Play music
				if (audio != null && audio.Filename != null)
				{
					// A playback failure does not stop the confirmation. It breaks into the
					// debugger only when one is attached.
					try
					{
						AudioService.PlayPunchAudio(audio.Filename);
					}
					catch (Exception)
					{
						if (System.Diagnostics.Debugger.IsAttached)
							System.Diagnostics.Debugger.Break();
					}
				}

				// get message under portrait on confirmation page
				string message = GetPunchInText(employee,customMessage);
				string messageTitle = string.Empty; // message title for button 1

				// Get IMAGE and MESSAGE
				Image punchIcon = null;
				// Only the icon depends on the status here. Any status other than In or Out shows
				// no icon.
				switch (info.LastPunchType)
				{
					case PunchStatus.In:
						string textIn = StringService.GetString("In");
						punchIcon = GraphicsService.Images.General.PunchIn;
						break;
					case PunchStatus.Out:
						string textOut = StringService.GetString("Out");
						punchIcon = GraphicsService.Images.General.PunchOut;
						break;
					default:
						messageTitle = string.Empty;
						punchIcon = null;
						break;
				}

				// Show Punch-in or Punch-out Confirmation
				employee.OverrideNextPunch = false;
				// With overrideID 0 the back count is 1. A supervisor override gives a nonzero ID
				// and 2. Coming from Punchout forces 2 because the tip view was added in between.
				int backCount = overrideID == 0 ? 1 : 2;
                if (Context.PreviousNavigationType == NavigationType.Punchout)
                {
                    backCount = 2;
                }
				// A placeholder cue with a null Filename counts as audio here, so the audio ==
				// null flag is false even though nothing was played.
				this.NavigationService.ShowPunchConfirmationView(employee, punchIcon, now, info, message, audio == null, backCount);
			}
		}

        /// <summary>
        /// Returns the first range, in stored order, that has a cue ID above 0 and whose start and
        /// stop times of day contain the current time, both ends included. Date parts are ignored.
        /// For example, a range of 11:00 to 13:00 matches at 12:30 and at 13:00 exactly, but not at
        /// 13:01.
        /// </summary>
        private IMessageRange FetchFirstApplicableMessageRange(IEnvironment env)
        {
            IMessageRange applicableMessageRange = null;

            // Fetch Audio for MessageRange
            IMessageRange[] messageRanges = DataService.GetMessageRangesByEnvironmentID(env.EnvironmentID);

            DateTime currentTime = CurrentTime;
            foreach (IMessageRange messageRangeItem in messageRanges)
            {
                TimeSpan startTime = messageRangeItem.StartTime.TimeOfDay;
                TimeSpan stopTime = messageRangeItem.StopTime.TimeOfDay;

                if (messageRangeItem.AudioCueID > 0)
                {
                    if (currentTime.TimeOfDay >= startTime && currentTime.TimeOfDay <= stopTime)
                    {
                        applicableMessageRange = messageRangeItem;
                        break;
                    }
                }
            }

            return applicableMessageRange;
        }

        #region Audio and Message

        /// <summary>
        /// Precedence: an OutToIn punch gets no audio. Next comes the custom message's cue, then
        /// the employee environment's ranges. Otherwise the global environment supplies either its
        /// ranges or its In/Out cue IDs.
        /// </summary>
        public IAudioCue GetPunchInAudio(IEmployee employee, ICustomMessage customMessage)
		{
			IAudioCue audio = null;
            
			RealtimeEmployeeInquiry info = employee.RealtimeEmployeeInfo;
			
			if (info.LastPunchType == PunchStatus.OutToIn)
				return null;

			if ((customMessage == null) && (employee.Environment != null))
			{
				if (!employee.Environment.UseRanges)
				{
					IEnvironment environment = DataService.GetEnvironmentsByID(DataService.GetSystemInfo().GlobalEnvironmentID).FirstOrDefault();
					// -1 means no cue. It stays -1 on the ranges path, so the cue found from the
					// range is kept.
					int audioCueID = -1;

					if (environment.UseRanges)
					{
                        audio = FetchMessageRangeAudioCue(environment);
					}
					else
					{
						if (employee.RealtimeEmployeeInfo.LastPunchType == PunchStatus.In)
						{
							audioCueID = environment.InAudioCueID;
						}
						else if (employee.RealtimeEmployeeInfo.LastPunchType == PunchStatus.Out)
						{
							audioCueID = environment.OutAudioCueID;
						}
					}

					// Cue ID 999 produces a placeholder cue whose Filename is null. The caller
					// then plays nothing but still sees a non-null cue.
					if (audioCueID == 999)
					{
						audio = EntityService.CreateAudioCue();
						audio.Filename = null;
						audio.FriendlyName = "DO NOT PLAY";
						audio.AudioCueID = -1;
					}
					else if (audioCueID > 0)
						audio = DataService.GetAudioCueByID(audioCueID);
				}
				else
				{
					audio = FetchMessageRangeAudioCue(employee.Environment);
				}
			}
			else if (customMessage != null)
			{
				// A custom message without a cue ID asks for cue 0.
				audio = DataService.GetAudioCueByID(customMessage.AudioCueID.HasValue ? customMessage.AudioCueID.Value : 0);
			}
			return audio;
		}

        /// <summary>
        /// Returns the cue of the first applicable range, or null when no range matches or the
        /// range's cue is not found.
        /// </summary>
        private IAudioCue FetchMessageRangeAudioCue(IEnvironment env)
        {
			// Fetch Audio for MessageRange
            IAudioCue audioCue = null;
			
            IMessageRange[] messageRanges = DataService.GetMessageRangesByEnvironmentID(env.EnvironmentID);
			DateTime currentTime = this.TimeService.CurrentTime;
            IMessageRange messageRange = FetchFirstApplicableMessageRange(env);

            if (messageRange != null)
            {
                audioCue = DataService.GetAudioCueByID(messageRange.AudioCueID);
            }

            return audioCue;
        }

		/// <summary>
		/// Follows the same precedence as GetPunchInAudio. The employee-ranges branch, however,
		/// picks the first range with a non-empty Message whatever its cue ID, so text and audio
		/// can come from different ranges.
		/// </summary>
		public string GetPunchInText(IEmployee employee, ICustomMessage customMessage)
		{
			string message = string.Empty;

			RealtimeEmployeeInquiry info = employee.RealtimeEmployeeInfo;
			if (info.LastPunchType == PunchStatus.OutToIn) return string.Empty;

			if ((customMessage == null) && employee.Environment != null)
			{
				if (!employee.Environment.UseRanges)
				{
                    IEnvironment environment = DataService.GetEnvironmentsByID(DataService.GetSystemInfo().GlobalEnvironmentID).FirstOrDefault();
					if (environment.UseRanges)
					{
						// This path requires a cue ID above 0, so a global range that has a
						// message but no cue gives no text here.
						IMessageRange msgRange = FetchFirstApplicableMessageRange(environment);
						if (msgRange != null)
						{
							message = msgRange.Message;
						}
					}
					else
					{
						if (employee.RealtimeEmployeeInfo.LastPunchType == PunchStatus.In)
						{
							message = environment.InMessage;
						}
						else if (employee.RealtimeEmployeeInfo.LastPunchType == PunchStatus.Out)
						{
							message = environment.OutMessage;
						}
					}
				}
				else
				{
					IMessageRange[] messageRanges = DataService.GetMessageRangesByEnvironmentID(employee.Environment.EnvironmentID);

					DateTime currentTime = CurrentTime;
					foreach (IMessageRange messageRange in messageRanges)
					{
                        TimeSpan startTime = messageRange.StartTime.TimeOfDay;
                        TimeSpan stopTime = messageRange.StopTime.TimeOfDay;

						// Ranges with an empty message are skipped, so a later range with text can
						// still match.
						if (!string.IsNullOrEmpty(messageRange.Message))
						{
							if (currentTime.TimeOfDay >= startTime && currentTime.TimeOfDay <= stopTime)
							{
								message = messageRange.Message;
								break;
							}
						}
					}
				}
			}
			else if (customMessage != null)
			{
				// A custom message with a null Message leaves the text empty rather than falling
				// back to the environment text.
				if (customMessage.Message != null)
					message = customMessage.Message;
			}

			return message;
		}

		/// <summary>
		/// Picks the newest general message (InPunch null) by ClockCreated, with ties broken by
		/// lower EmployeeID.ID. Otherwise a direction-specific one is chosen, and any limited count
		/// is used up.
		/// </summary>
		public ICustomMessage GetAndUpdateCustomMessagesForEmployee(IEmployee employee)
		{
			// try to get and update custom message
			ICustomMessage customMessage = null;

			// PunchStatus was set from the stored punch just before this call. Any status other
			// than In counts as an out punch.
			bool inPunch = (employee.PunchStatus == PunchStatus.In) ? true : false;

			customMessage = null;
			customMessage =
				(from e in DataService.GetCustomMessagesByID(employee.GetID(), false, null)
				 where !e.InPunch.HasValue
				 orderby e.ClockCreated descending, e.EmployeeID.ID ascending
				 select e).FirstOrDefault();


			// Direction-specific messages are used only when no general one exists, the employee
			// has an environment other than the global one, and the punch is not OutToIn.
			if ((employee.Environment != null)
				&& (DataService.GetSystemInfo().GlobalEnvironmentID != employee.Environment.EnvironmentID)
				&& (customMessage == null)
				&& (employee.PunchStatus != PunchStatus.OutToIn))
			{
				ICustomMessage[] custMessages = DataService.GetCustomMessagesByID(employee.GetID(), false, null);

				// For example, an Out punch selects messages with InPunch false. Among those, the
				// highest EmployeeID.ID wins.
				customMessage =
					(from e in custMessages
					 where (e.InPunch.HasValue && (e.InPunch.Value == inPunch))
					 orderby e.EmployeeID.ID descending
					 select e).FirstOrDefault();
			}

			int remaining = 0;
			if (customMessage != null)
			{
				if (customMessage.Remaining.HasValue)
				{
					// The count is lowered before the message is shown, so a message with
					// Remaining 1 is still shown this time and 0 is passed to
					// UpdateOrDeleteCustomMessage. Messages with no Remaining are returned
					// unchanged.
					customMessage.Remaining = customMessage.Remaining.Value - 1;
					remaining = customMessage.Remaining.Value;
					DataService.UpdateOrDeleteCustomMessage(customMessage, remaining);
				}
			}

			return customMessage;
		}

        #endregion

		private void RunRelayIfNecessary()
		{
            // The relay is driven only in OnPunch mode, for the configured SignalDuration.
            if (DataService.GetSystemInfo().RelayMode == RelayMode.OnPunch)
            {
                this.DeviceService.ActivateRelay(DataService.GetSystemInfo().SignalDuration);
            }
		}

		public void ToggleScreenIdleDetection()
		{
			EventHandlerExtensions.Fire(this.ToggleIdleScreenEnabled, this, EventArgs.Empty);
		}

		public void ChangeActiveMode()
		{
			IConnectivityService cService = RootWorkItem.Services.Get<IConnectivityService>();
			// Toggles between Online and Active. Any other mode switches to Online.
			if (cService.ConnectionMode == ConnectionMode.Online)
				cService.ConnectionMode = ConnectionMode.Active;
			else
				cService.ConnectionMode = ConnectionMode.Online;
		}

		public void ShowWiFiNetworkList()
		{
			this.NavigateForward<WiFiNetworkListView>();
		}

		private void ShowNoDepartments()
		{
			this.NavigationService.ShowAuthError(string.Empty, string.Empty, "No allowed departments", "Error!", this.GraphicsService.Images.Alerts.RedError, null);
		}

		private void ShowNotAuthorized()
		{
			this.NavigationService.ShowAuthError("NOT AUTHORIZED", null, "Not Authorized", string.Empty, this.GraphicsService.Images.General.Error, null);
		}

		private void ShowSupervisorNotAuthorized()
		{
			this.NavigationService.ShowSupervisorRedAlert("SUPERVISOR NOT AUTHORIZED", "Not Authorized", "Please try again.");
		}

		private void ShowAdministratorNotAuthorized()
		{
			this.NavigationService.ShowAdministratorYellowAlert("ADMIN NOT AUTHORIZED", "Not Authorized", string.Empty);
		}

		/// <summary>
		/// The PIN appears in the message text. The caller picks the watermark.
		/// </summary>
		private void ShowPINNotFound(string pin, Image watermark)
		{
			this.NavigationService.ShowAuthError("ERROR", string.Empty, string.Format("PIN {0} Not Found", pin), "NOT FOUND", this.GraphicsService.Images.General.ErrorPortrait134, watermark);
		}

		private void ShowBadgeNotFound(string pin, Image watermark)
		{
			this.NavigationService.ShowAuthError("ERROR", string.Empty, string.Format("Badge {0} Not Found", pin), "NOT FOUND", this.GraphicsService.Images.General.ErrorPortrait134, watermark);
		}

		#region Sample data

		private const string SampleSupervisorPIN = "9000";
		private const int SampleDepartmentFirstID = 901;
		private static readonly string[] SampleDepartmentNames = { "Assembly", "Bakery", "Cashier", "Delivery", "Kitchen", "Maintenance", "Office", "Shipping" };
		private static readonly string[] SampleFirstNames = { "Anna", "Ben", "Carla", "David", "Elena", "Frank", "Grace", "Henry", "Irene", "Jack", "Karen", "Leo" };
		private static readonly string[] SampleLastNames = { "Adams", "Baker", "Clark", "Davis", "Evans", "Foster", "Green", "Hill", "Irwin", "Jones", "King", "Lewis" };

		/// <summary>
		/// Debug PIN: fills the store with sample departments, a supervisor (PIN 9000) and twelve
		/// employees he supervises (PINs 9001-9012); a badge number is the PIN followed by 0. The
		/// employees may transfer to every sample department and have punched in and out on each of
		/// the last three days. Sample employees already in the store (PIN taken) are left as they are.
		/// </summary>
		public void PopulateSampleData()
		{
			// The department IDs run on from the first ID, giving 901 to 908 for the eight names.
			int[] departmentIDs = new int[SampleDepartmentNames.Length];
			for (int i = 0; i < SampleDepartmentNames.Length; i++)
			{
				departmentIDs[i] = SampleDepartmentFirstID + i;
				this.DataService.AddOrUpdateDepartment(new Department { DepartmentID = departmentIDs[i], DepartmentName = SampleDepartmentNames[i] });
			}

			// An employee already holding the supervisor PIN is reused rather than added again.
			IEmployee supervisor = this.DataService.GetEmployeeByPIN(SampleSupervisorPIN).FirstOrDefault()
				?? AddSampleEmployee("Sam", "Sample", SampleSupervisorPIN, EntityService.SupervisorClass, departmentIDs, null);
			// If both the lookup and the add fail, nothing else is added.
			if (supervisor == null)
				return;

			DateTime today = this.TimeService.CurrentTime.Date;
			for (int i = 0; i < SampleFirstNames.Length; i++)
			{
				// For example, i = 0 gives "9001" and i = 11 gives "9012".
				string pin = (int.Parse(SampleSupervisorPIN) + i + 1).ToString();
				if (this.DataService.GetEmployeeByPIN(pin).Any())
					continue;

				IEmployee employee = AddSampleEmployee(SampleFirstNames[i], SampleLastNames[i], pin, EntityService.RegularClass, departmentIDs, supervisor);
				if (employee == null)
					continue;

				// One shift a day, starting a minute later for each employee.
				for (int day = 3; day >= 1; day--)
				{
					// For example, employee i = 2 on day 3 punches in at 08:02 three days ago and
					// out at 16:32.
					DateTime shiftStart = today.AddDays(-day).AddHours(8).AddMinutes(i);
					AddSamplePunch(employee, shiftStart);
					AddSamplePunch(employee, shiftStart.AddHours(8.5));
				}
			}

			// Reloads the employee list so the new employees show up in the lists and counts used
			// for filtering.
			this.EmployeeService.RefreshEmployeeList();
		}

		/// <summary>
		/// Builds a sample employee who may use PIN, badge or fingerprint, has the first department
		/// as home and the global environment. It returns null when AddEmployee reports anything
		/// but Success.
		/// </summary>
		private IEmployee AddSampleEmployee(string firstName, string lastName, string pin, IEmployeeClass employeeClass, int[] departmentIDs, IEmployee supervisor)
		{
			ISystemInfo sysInfo = this.DataService.GetSystemInfo();

			Employee row = new Employee();
			row.DepartmentIDs = departmentIDs;
			IEmployee employee = row;
			employee.EmployeeID = this.DataService.GetNextEmployeeID();
			employee.EmployeeNumber = employee.EmployeeID.ToString();
			employee.GUID = Guid.NewGuid();
			employee.EmployeePIN = pin;
			// For example, PIN "9001" gives badge "90010".
			employee.BadgeNumber = pin + "0";
			employee.FirstName = firstName;
			employee.LastName = lastName;
			employee.EmployeeClass = employeeClass;
			employee.EmployeeStatus = EmployeeStatus.Active;
			employee.PayClass = this.DataService.GetPayClassesByID(1).FirstOrDefault();
			employee.Department = this.DataService.GetDepartmentsByID(departmentIDs[0]).FirstOrDefault();
			employee.EmployeeType = this.DataService.GetEmployeeTypesByID(1).FirstOrDefault();
			employee.Environment = this.DataService.GetEnvironmentsByID(sysInfo.GlobalEnvironmentID).FirstOrDefault();
			employee.SupportedUserValidationTypes = UserValidationTypes.PIN | UserValidationTypes.Badge | UserValidationTypes.Fingerprint;

			// Only regular employees get a supervision link. The supervisor itself is added with
			// none.
			ISupervisedEmployee supervision = null;
			if (supervisor != null)
			{
				supervision = EntityService.CreateSupervisedEmployee();
				supervision.EmployeeId = employee.GUID;
				supervision.SupervisorId = supervisor.GUID;
			}

			string badgeNumber;
			string storedPIN;
			if (this.DataService.AddEmployee(employee, supervision, out badgeNumber, out storedPIN) != EmployeeErrorType.Success)
				return null;
			return employee;
		}

		private void AddSamplePunch(IEmployee employee, DateTime recordedOn)
		{
			// Uses override ID 0 and discards the AddPunch result, so no confirmation, relay or
			// message handling takes place.
			IPunch punch = this.DataService.CreateRegistrationForEmployee(employee, recordedOn, 0, TransactionTypes.PunchClock);
			this.DataService.AddPunch(punch);
		}

		#endregion
	}
}
