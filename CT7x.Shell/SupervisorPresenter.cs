/*
 * Drives the supervisor screens of the clock: browsing and filtering supervised employees,
 * viewing, adding and deleting their punches, adding employees, and changing their badge, PIN and
 * messages. Most actions navigate to a view, or show a yes/no confirmation whose accept callback
 * does the data work through DataService and whose cancel callback navigates back.
 * SupervisedEmployee and PunchFilterDate hold the current selection that later calls read. The
 * badge and PIN changes keep pending values in fields between the confirmation and its callback,
 * so the show, confirm and apply calls must happen in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CT7x.Shell.Services;
using OpenNETCF;
using PC600.Infrastructure;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;

namespace CT7x.Shell
{
	internal class SupervisorPresenter : PresenterBase
	{
		private DateTime m_punchFilter;

		public IEmployee SupervisedEmployee { get; set; }
		private EmployeeService EmployeeService { get; set; }

		/// <summary>
		/// The base filter is cleared before anything else, so the first employee list built from
		/// this presenter is not narrowed by a letter.
		/// </summary>
		public SupervisorPresenter()
		{
			ClearEmployeeFilter();
			EmployeeService = RootWorkItem.Services.GetOrAdd<EmployeeService>();
		}

		#region Main Menu Navigation

		public void ShowPunchCalendar()
		{
			NavigateForward<PunchCalendarView>();
		}

		/// <summary>
		/// Both list views read the presenter's filter, so clearing it first makes a fingerprint or
		/// plain list show every employee of the active supervisor.
		/// </summary>
		public void ShowAllEmployees()
		{
			ClearEmployeeFilter();

			switch (Context.CurrentNavigationType) {
				case NavigationType.SupervisorFingerprintMenu:
					NavigateForward<EmployeeFingerprintListView>();
					break;
				default:
					NavigateForward<EmployeeListView>();
					break;
			}
		}

		public void ShowFilteredEmployees(char firstLetterOfLastName)
		{
			// The match ignores case on both sides: a letter 'm' keeps both "Miller" and "mason".
			// The closure keeps the letter until the filter is replaced or cleared.
			m_currentEmployeeFilter = delegate(IEmployee e) { return ((char.ToUpper(e.LastName[0]) == char.ToUpper(firstLetterOfLastName))); };
			EmployeeFilterSet = true;

			switch (Context.CurrentNavigationType) {
				case NavigationType.SupervisorFingerprintMenu:
					NavigateForward<EmployeeFingerprintListView>();
					break;
				default:
					NavigateForward<EmployeeListView>();
					break;
			}
		}

		#endregion

		#region SupervisedEmployeeDetails

		/// <summary>
		/// The employee is stored before navigating so the details view can read
		/// SupervisedEmployee, and the flag is handed on to that view unchanged.
		/// </summary>
		public void ShowEmployeeDetails(IEmployee supervisedEmployee, bool comingFromConfirmation)
		{
			SupervisedEmployee = supervisedEmployee;
			NavigateForward<EmployeeDetailsView>(comingFromConfirmation);
		}

		public void ShowSupervisedEmployeeSettings()
		{
			NavigateForward<EmployeeSettingsView>(false);
		}

		#endregion

		#region Messaging 

		public void ShowMessagingMenu()
		{
			NavigateForward<MessageMenuView>();
		}

		#endregion

		#region Punch Calendar

		public DateTime PunchFilterDate 
		{
			get {
				return m_punchFilter;
			}
			// Setting the same date again returns early, so no PropertyChanged is raised and bound
			// views do not reload.
			set {
				if (PunchFilterDate.Equals(value)) {
					return;
				}
				m_punchFilter = value;
				RaisePropertyChanged("PunchFilterDate");
			}
		}

		public IPunch[] TodaysPunchesForSupervisedEmployee
		{
			get {
				// DateTime.MinValue means no day has been chosen yet, and an empty array is
				// returned without querying.
				if (PunchFilterDate == DateTime.MinValue) {
					return new IPunch[0];
				}
				// Punches are sorted by RecordedOn, earliest first, for the selected employee and
				// day.
				return DataService.GetPunchesByIDAndDate(SupervisedEmployee.GetID(), PunchFilterDate).OrderBy(e => e.RecordedOn).ToArray();
			}
		}

		/// <summary>
		/// The view is pushed only when it is not already current, so picking another day from the
		/// punches view does not stack a second copy. The date is set afterwards, and its change
		/// notification is what refreshes the list.
		/// </summary>
		public void ShowPunchesForDay(DateTime selectedDate)
		{
			if (!(NavigationService.CurrentView is PunchesByDayView)) {
				NavigateForward<PunchesByDayView>();
			}
			PunchFilterDate = selectedDate;
		}

		#endregion

		#region View Punches

		public void ShowAddPunch()
		{
			if (!IsLiveAndConnected) {
				return;
			}

			// The new punch starts on the selected day at the current time of day; a selected day
			// with a clock reading of 14:35 gives that day at 14:35.
			var start = PunchFilterDate.Date.Add(TimeService.CurrentTime.TimeOfDay);

			NavigateForward<AddPunchView>(delegate(AddPunchView v) {
				v.PunchDate = start;
			});
		}

		public int TotalEmployees
		{
			get {
				// Counts only employees that pass the current letter filter, matching what
				// GetEmployees pages through.
				return EmployeeService.GetEmployees(Context.ActiveUser.GUID).Where(m_currentEmployeeFilter).Count();
			}
		}

		public int TotalMessages
		{
			get { return DataService.GetMessageList().Count(); }
		}

		public char[] GetUniqueFirstLetterOfLastNameList()
		{
			// GetEmployees(0, -1) returns every employee that passes the current filter. The first
			// letters are lower-cased before Distinct, so "Miller" and "mason" give one 'm'.
			return GetEmployees(0, -1).Select(n => { return char.ToLower(n.LastName[0]); }).Distinct().ToArray();
		}

		/// <summary>
		/// Paging helper for the list views: a negative first is raised to 0, and a count of zero
		/// or less returns everything after first. With first 10 and count 5 the filtered items 10
		/// to 14 are returned; with count -1 all from 10 on.
		/// </summary>
		public IEnumerable<IEmployee> GetEmployees(int first, int count)
		{
			if (first < 0) {
				first = 0;
			}

			if (count > 0) {
				return EmployeeService.GetEmployees(Context.ActiveUser.GUID).Where(m_currentEmployeeFilter).Skip(first).Take(count);
			}
			else {
				return EmployeeService.GetEmployees(Context.ActiveUser.GUID).Where(m_currentEmployeeFilter).Skip(first);
			}
		}

		#endregion

		#region AddEmployee

		/// <summary>
		/// Creation can fail, and a null result stops here so no details screen is shown. After a
		/// success, the details view opens with comingFromConfirmation set, and the employee list
		/// is then refreshed so it includes the new entry.
		/// </summary>
		private void AddNewEmployee(int nextEmployeeID)
		{
			var newEmployee = CreateNewEmployee(nextEmployeeID);

			if (newEmployee == null) {
				return;
			}

			ShowEmployeeDetails(newEmployee, true);

			EmployeeService.RefreshEmployeeList();
		}

		/// <summary>
		/// Builds a placeholder employee with empty badge, PIN and number, and first and last name
		/// both set to the formatted "NewEmployeeFormatted" string for the new ID. Pay class,
		/// department, type and environment are looked up by ID 1, and FirstOrDefault leaves each
		/// null when none exists.
		/// </summary>
		private IEmployee CreateNewEmployee(int nextEmployeeID)
		{
			var e = EntityService.CreateEmployee();
			var systemInfo = DataService.GetSystemInfo();

			var employee = EntityService.CreateEmployee();
			employee.EmployeeID = nextEmployeeID;
			employee.EmployeeNumber = string.Empty;
			employee.GUID = Guid.NewGuid();
			employee.EmployeePIN = string.Empty;
			employee.EmployeeClass = EntityService.CreateEmployeeClass();
			employee.FirstName = string.Format(StringService.GetString("NewEmployeeFormatted"), nextEmployeeID);
			employee.LastName = string.Format(StringService.GetString("NewEmployeeFormatted"), nextEmployeeID);
			employee.EmployeeClass = EntityService.RegularClass;
			employee.EmployeeStatus = EmployeeStatus.Salaried;
			employee.PayClass = DataService.GetPayClassesByID(1).FirstOrDefault();
			employee.Department = DataService.GetDepartmentsByID(1).FirstOrDefault();
			employee.EmployeeType = DataService.GetEmployeeTypesByID(1).FirstOrDefault();
			employee.Environment = DataService.GetEnvironmentsByID(1).FirstOrDefault();
			employee.BadgeNumber = string.Empty;
			// The new employee starts with the validation types the system reports as supported.
			employee.SupportedUserValidationTypes = (UserValidationTypes)systemInfo.SupportedUserValidationTypes;

			string badgeNumber = string.Empty;
			string pin = string.Empty;

			// The supervised-employee record links the new employee's GUID to the active
			// supervisor's GUID, and it is passed to AddEmployee together with the employee.
			var se = EntityService.CreateSupervisedEmployee();
			se.EmployeeId = employee.GUID;
			se.SupervisorId = Context.ActiveUser.GUID;
			EmployeeErrorType errorCode = DataService.AddEmployee(employee, se, out badgeNumber, out pin);

			// Returning null here makes AddNewEmployee stop before it navigates or refreshes the
			// list; the supervisor is told why.
			if (errorCode == EmployeeErrorType.MaxEmployeesExceeded) {
				ShowMaxEmployeesExceeded(pin);
				return null;
			}
			if (errorCode != EmployeeErrorType.Success) {
				NavigationService.ShowSupervisorError("Error!", "The employee could not be added.");
				return null;
			}

			// After AddEmployee returns, its two out strings are stored as the new employee's
			// badge number and PIN.
			employee.BadgeNumber = badgeNumber;
			employee.EmployeePIN = pin;

			return employee;
		}

		#endregion

		#region AddPunch

		public void ConfirmAddPunch(TimeSpan punchTime)
		{
			// The punch time is the chosen TimeSpan added to the selected day's midnight; 08:30
			// gives that day at 08:30.
			DateTime punchDT = PunchFilterDate.Date.Add(punchTime);

			// Yes runs AddPunch with the computed time and No navigates back. The clock format
			// flag is inverted because the confirmation takes a 12-hour flag.
			NavigationService.ShowAddPunchConfirmation(SupervisedEmployee, punchDT, !Use24HourClock, () => AddPunch(punchDT), NavigateBack);
		}

		private void AddPunch(DateTime punchTime)
		{
			if (punchTime == DateTime.MinValue) {
				return;
			}

			// The punch is stamped with the active supervisor's GUID before it is stored.
			var punch = DataService.CreateRegistrationForEmployee(SupervisedEmployee, punchTime, InboundCommands.AddPunch, TransactionTypes.WebApp);
			punch.SupervisorId = Context.ActiveUser.GUID;

			var realTime = DataService.AddPunch(punch);

			// The employee's realtime info and punch status are updated from what AddPunch
			// returns, without reloading the employee.
			SupervisedEmployee.RealtimeEmployeeInfo = realTime;
			SupervisedEmployee.PunchStatus = realTime.LastPunchType;

			// Goes back two steps, past the confirmation and the add-punch screen.
			NavigateBack(2);
		}

		#endregion

		#region DeletePunch

		public void ConfirmDeletePunch(IPunch punch)
		{
			if (punch == null) {
				return;
			}

			if (!IsLiveAndConnected) {
				return;
			}

			// The delete runs only on Yes. The punch is captured in the lambda, so the one shown
			// is the one deleted.
			NavigationService.ShowDeletePunchConfirmation(SupervisedEmployee, punch, !Use24HourClock, () => DoDeletePunch(punch), NavigateBack);
		}

		private void DoDeletePunch(IPunch punchToDelete)
		{
			if (punchToDelete == null) {
				return;
			}

			// The supervisor's GUID is set on the punch before the delete call, and the employee
			// list is refreshed afterwards.
			punchToDelete.SupervisorId = Context.ActiveUser.GUID;
			DataService.DeletePunch(punchToDelete);
			EmployeeService.RefreshEmployeeList();

			NavigateBack();
		}

		#endregion

		#region Employee Session Licenses

		public void ShowAddUserConfirmation()
		{
			// The ID is fetched before the confirmation and captured, so the number shown to the
			// supervisor is the one passed to AddNewEmployee.
			var nextEmployeeID = DataService.GetNextEmployeeID();

			NavigationService.ShowAddEmployeeConfirmation(nextEmployeeID, GraphicsService.Images.General.ErrorPortrait134, () => { AddNewEmployee(nextEmployeeID); }, NavigateBack);
		}

		#endregion

		#region Employee Settings

		public void ShowBadgeSettings()
		{
			NavigateForward<BadgeSettingsView>();
		}

		public void ShowPINSettings()
		{
			NavigateForward<PINSettingsView>();
		}

		public void ConfirmAndSetOverrideForEmployeesNextPunch()
		{
			// ConfirmOverrideRequest returns the answer directly, and the override is recorded
			// only when it is true.
			if (NavigationService.ConfirmOverrideRequest(SupervisedEmployee, NavigationType.SupervisorBadgeOverride)) {
				DataService.AddSupervisorOverride(Context.ActiveUser, SupervisedEmployee, true);
			}
		}

		/// <summary>
		/// Both flags are set before the badge screen opens, so a badge read while that screen is
		/// current reaches ConfirmReplaceEmployeeBadge through OnBadgePresented.
		/// </summary>
		public void GetNewBadgeNumberForEmployee()
		{
			OverrideBadgeIsAuth = true;
			m_waitingForBadge = true;
			NavigateForward<PresentBadgeView>();
		}

		protected override void OnBadgePresented(string badgeNumber)
		{
			// Badge reads arriving when no replacement was requested are ignored.
			if (m_waitingForBadge) {
				ConfirmReplaceEmployeeBadge(badgeNumber);
			}
		}

		/// <summary>
		/// The badge wait flag and the pending badge number carry state from
		/// GetNewBadgeNumberForEmployee and the confirmation into DoReplaceBadge, which takes no
		/// arguments.
		/// </summary>
		private bool m_waitingForBadge = false;
		private string m_newBadgeNumber = null;

		public void ConfirmReplaceEmployeeBadge(string badgeNumber)
		{
			// Stored because the accept callback DoReplaceBadge reads the number from this field.
			m_newBadgeNumber = badgeNumber;

			NavigationService.ShowSupervisorYesNo(SupervisedEmployee.GetDisplayableName().ToUpper(),
				"Accept Badge",
				GraphicsService.Fonts.Alerts.PrimaryTextSmall,
				string.Format("{0}?", badgeNumber), GraphicsService.Fonts.Alerts.SecondaryTextLarge,
				SupervisedEmployee.GetEmployeePortrait(),
				DoReplaceBadge,
				delegate {
					// Cancelling clears the wait state. StopWaitingForBadge also navigates back
					// once, so this path goes back two screens in all, as accepting does.
					StopWaitingForBadge();
					NavigateBack();
				});
		}

		private void DoReplaceBadge()
		{
			// The duplicate check leaves out the supervised employee, so presenting the badge they
			// already hold is not a conflict. On a conflict the wait state is kept, so another
			// badge can be presented.
			var existingEmployee = GetEmployeeForBadge(m_newBadgeNumber);

			if (existingEmployee != null) {
				NavigationService.ShowSupervisorError(string.Format("Error! Badge {0}", m_newBadgeNumber), string.Format("already assigned to {0}",
				                                                existingEmployee.GetDisplayableName()));
				return;
			}

			// Read before the overwrite, because it decides whether badge validation has to be
			// enabled afterwards.
			bool hadNoBadge = SupervisedEmployee.BadgeNumber.IsNullOrEmpty();

			SupervisedEmployee.BadgeNumber = m_newBadgeNumber;
			// The wait state is cleared, and StopWaitingForBadge also goes back once. With the
			// NavigateBack below, this path goes back two steps in all.
			StopWaitingForBadge();

			DataService.UpdateEmployee(SupervisedEmployee);

			if (hadNoBadge) {
				// we need to add it as an authentication type for the employee
				UpdateAdministeredEmployeeRegistrationMethods(UserValidationTypes.BadgeOnly, true);
			}
			NavigateBack();
		}

		public void StopWaitingForBadge()
		{
			EndBadgeWait();
			NavigateBack();
		}

		/// <summary>
		/// Ends the badge wait without navigating; the ADD BADGE screen calls it however it is left.
		/// </summary>
		public void EndBadgeWait()
		{
			OverrideBadgeIsAuth = false;
			m_waitingForBadge = false;
			m_newBadgeNumber = null;
		}

		/// <summary>
		/// Only the badge number is cleared on Yes; the employee's validation types are left as
		/// they are.
		/// </summary>
		public void ConfirmDeleteEmployeeBadge()
		{
			NavigationService.ShowSupervisorYesNo(SupervisedEmployee.GetDisplayableName().ToUpper(),
				"Delete Badge",
				GraphicsService.Fonts.Alerts.PrimaryTextSmall,
				string.Format("{0}?", SupervisedEmployee.BadgeNumber), GraphicsService.Fonts.Alerts.SecondaryTextLarge,
				SupervisedEmployee.GetEmployeePortrait(),
				DoDeleteBadge,
				NavigateBack,
				ViewColoring.Yellow);
		}

		private void DoDeleteBadge()
		{
			SupervisedEmployee.BadgeNumber = string.Empty;
			DataService.UpdateEmployee(SupervisedEmployee);
			NavigateBack();
		}

		public void GetNewPINNumberForEmployee()
		{
			// PIN replacement uses only the override flag, with no wait flag; ChangePINView
			// supplies the PIN through ConfirmReplaceEmployeePIN.
			OverridePINIsAuth = true;
			NavigateForward<ChangePINView>();
		}

		public void ConfirmReplaceEmployeePIN(string pin)
		{
			// Stored for DoReplacePIN, which is the accept callback and takes no arguments.
			m_newPIN = pin;

			NavigationService.ShowSupervisorYesNo(SupervisedEmployee.GetDisplayableName().ToUpper(),
				"Accept PIN",
				GraphicsService.Fonts.Alerts.PrimaryTextSmall,
				string.Format("{0}?", pin), GraphicsService.Fonts.Alerts.SecondaryTextLarge,
				SupervisedEmployee.GetEmployeePortrait(),
				DoReplacePIN,
				NavigateBack);
		}

		public void ConfirmDeleteEmployeePIN()
		{
			NavigationService.ShowSupervisorYesNo(SupervisedEmployee.GetDisplayableName().ToUpper(),
				"Delete PIN",
				GraphicsService.Fonts.Alerts.PrimaryTextSmall,
				string.Format("{0}?", SupervisedEmployee.EmployeePIN), GraphicsService.Fonts.Alerts.SecondaryTextLarge,
				SupervisedEmployee.GetEmployeePortrait(),
				DoDeletePIN,
				NavigateBack,
				ViewColoring.Yellow);
		}
		#endregion

		#region Messaging

		public void ConfirmSendTextMessage(IMessage message)
		{
			NavigationService.ShowTextMessageAlert(SupervisedEmployee.GetDisplayableName().ToUpper(), message.MessageText,
				() => DoAddTextMessage(message), NavigateBack);
		}

		private void DoAddTextMessage(IMessage message)
		{
			// A text message uses AudioCueID 0 and carries the text, is marked ClockCreated and
			// has no punch attached; NavigateBack(2) then leaves the alert and the list.
			var customMessage = EntityService.CreateCustomMessage();
			customMessage.EmployeeID = SupervisedEmployee.GetID();
			customMessage.AudioCueID = 0;
			customMessage.Message = message.MessageText;
			customMessage.InPunch = null;
			customMessage.ClockCreated = true;
			DataService.AddOrUpdateCustomMessage(customMessage);
			NavigateBack(2);
		}

		public void ConfirmSendAudioMessage(IAudioCue audioCue)
		{
			NavigationService.ShowAudioMessageAlert(SupervisedEmployee.GetDisplayableName().ToUpper(), audioCue.FriendlyName,
				() => DoAddAudioMessage(audioCue), NavigateBack);
		}

		private void DoAddAudioMessage(IAudioCue audioCue)
		{
			// An audio message carries only the cue ID; Message and ClockCreated are left as
			// CreateCustomMessage set them.
			var customMessage = EntityService.CreateCustomMessage();
			customMessage.EmployeeID = SupervisedEmployee.GetID();
			customMessage.AudioCueID = audioCue.AudioCueID;
			customMessage.InPunch = null;
			DataService.AddOrUpdateCustomMessage(customMessage);
			NavigateBack(2);
		}

		#endregion

		/// <summary>
		/// Pending PIN held between ConfirmReplaceEmployeePIN and DoReplacePIN; StopWaitingForPIN
		/// resets it to null.
		/// </summary>
		private string m_newPIN;

		private void DoReplacePIN()
		{
			// As with badges, the supervised employee is left out of the duplicate check, and a
			// conflict returns with the pending PIN kept.
			var existingEmployee = GetEmployeeForPIN(m_newPIN);

			if (existingEmployee != null) {
				NavigationService.ShowSupervisorError(string.Format("Error! PIN {0}", m_newPIN),
				                                      string.Format("already assigned to {0}", existingEmployee.GetDisplayableName()));
				return;
			}

			// Checked before the overwrite so PIN validation is enabled only for an employee who
			// had no PIN.
			bool hadNoPIN = SupervisedEmployee.EmployeePIN.IsNullOrEmpty();

			SupervisedEmployee.EmployeePIN = m_newPIN;

			DataService.UpdateEmployee(SupervisedEmployee);
			
			if (hadNoPIN) {
				// we need to add it as an authentication type for the employee
				UpdateAdministeredEmployeeRegistrationMethods(UserValidationTypes.PINOnly, true);
			}

			// StopWaitingForPIN goes back once and the next line once more, two steps in all.
			StopWaitingForPIN();
			NavigateBack();
		}

		public void StopWaitingForPIN()
		{
			OverridePINIsAuth = false;
			m_newPIN = null;
			NavigateBack();
		}

		private void DoDeletePIN()
		{
			SupervisedEmployee.EmployeePIN = string.Empty;
			DataService.UpdateEmployee(SupervisedEmployee);
			NavigateBack();
		}

		private void ShowMaxEmployeesExceeded(string pin)
		{
			NavigationService.ShowSupervisorError("Error!", "Maximum employees limit reached.");
		}

		private IEmployee GetEmployeeForBadge(string badgeNumber)
		{
			// The returned matches are filtered again for an exact badge match and a different
			// EmployeeID; null means the badge is free.
			return DataService.GetEmployeeByBadgeNumber(badgeNumber).Where(n => n.BadgeNumber == badgeNumber && n.EmployeeID != SupervisedEmployee.EmployeeID).FirstOrDefault();
		}

		private IEmployee GetEmployeeForPIN(string pinNumber)
		{
			// Same rule as for badges: null means no other employee holds this exact PIN.
			return DataService.GetEmployeeByPIN(pinNumber).Where(n => n.EmployeePIN == pinNumber && n.EmployeeID != SupervisedEmployee.EmployeeID).FirstOrDefault();
		}

		#region Message List Screens

		public void ShowAudioMessageList()
		{
			NavigateForward<AudioMessageView>();
		}

		public void ShowTextMessageList()
		{
			NavigateForward<TextMessageView>();
		}

		/// <summary>
		/// A count of zero or less returns every message from first on.
		/// </summary>
		public IMessage[] GetMessageList(int first, int count)
		{
			if (count > 0) {
				return DataService.GetMessageList().Skip(first).Take(count).ToArray();
			}
			else {
				return DataService.GetMessageList().Skip(first).ToArray();
			}
		}

		/// <summary>
		/// Same paging rule as GetMessageList, applied to the audio cues.
		/// </summary>
		public IAudioCue[] GetAudioCues(int first, int count)
		{
			IAudioCue[] audioCues;
			if (count > 0) {
				audioCues = DataService.GetAudioCues().Skip(first).Take(count).ToArray();
			}
			else {
				audioCues = DataService.GetAudioCues().Skip(first).ToArray();
			}
			return audioCues;
		}

		public int TotalAudioCues
		{
			get { return DataService.GetAudioCues().Count(); }
		}

		#endregion

		public void ShowEmployeeTotals()
		{
			NavigationService.ShowTotalsView(NavigationType.SupervisorSpecificTotals);
		}

		public string GetBenefitsTotalHoursForEmployee(IEmployee employee)
		{
			return DataService.BenefitsTotalHoursForUser(employee.GetID(), employee.RealtimeEmployeeInfo);
		}

		/// <summary>
		/// A null employee gives null rather than an empty array.
		/// </summary>
		public IEmployeeBenefit[] GetEmployeeBenefitsForEmployee(IEmployee employee)
		{
			if (employee == null) {
				return null;
			}
			return DataService.GetEmployeeBenefitsByID(employee.GetID(), employee.RealtimeEmployeeInfo);
		}

		public DateTime GetLastPunchForEmployee(IEmployee employee)
		{
			return GetLastPunchForEmployee(employee, false);
		}

		public RealtimeEmployeeInquiry GetEmployeeTotals(IEmployee employee)
		{
			return DataService.GetRealtimeEmployeeDetails(employee.GetID());
		}

		public DateTime GetLastPunchForEmployee(IEmployee employee, bool forceGetLatest)
		{
			PunchStatus status = default(PunchStatus);
			// The punch status output is discarded; only the last punch time is returned.
			return DataService.LastPunchForUser(employee.GetID(), out status, employee.RealtimeEmployeeInfo);
		}

		public string GetTipsForEmployee(IEmployee employee)
		{
			return DataService.TipsForUser(employee.GetID());
		}

		/// <summary>
		/// Returns false with 0 hours and DateTime.MinValue when no worked-hours record exists;
		/// otherwise AsOf is converted to local time.
		/// </summary>
		public bool GetWorkedHoursForEmployee(IEmployee employee, out decimal hours, out DateTime asOf)
		{
			var worked = DataService.GetWorkedHoursByID(employee.GetID());
			if (worked == null) {
				hours = 0;
				asOf = DateTime.MinValue;
				return false;
			}
			hours = worked.HoursThisPeriod;
			asOf = TimeService.GetLocalTime(worked.AsOf);
			return true;
		}

		public DateTime GetLocalTime(DateTime utcTime)
		{
			return TimeService.GetLocalTime(utcTime);
		}

		#region Hub Integration

		/// <summary>
		/// Enabling ORs the flag into the employee's validation types and disabling clears only
		/// that bit. Enabling BadgeOnly for an employee with PINOnly keeps both, and disabling
		/// PINOnly leaves BadgeOnly set. The employee is saved again, and the result is true only
		/// for EmployeeErrorType.Success.
		/// </summary>
		public bool UpdateAdministeredEmployeeRegistrationMethods(UserValidationTypes uvt, bool enable)
		{
			int userValidationTypes = 0;

			if (enable) {
				userValidationTypes = (int)(SupervisedEmployee.SupportedUserValidationTypes | uvt);
			}
			else {
				userValidationTypes = (int)(SupervisedEmployee.SupportedUserValidationTypes & ~uvt);
			}

			SupervisedEmployee.SupportedUserValidationTypes = (UserValidationTypes)userValidationTypes;

			return DataService.UpdateEmployee(SupervisedEmployee) == EmployeeErrorType.Success;
		}

		#endregion
	}
}
