using System;
using System.Collections.Generic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

namespace PC600.Infrastructure.Services
{
	/// <summary>
	/// The terminal's data: employees, punches, settings, messages and enrolled templates. Getters
	/// hand out copies; a change is kept only when it is passed back through an update member.
	/// </summary>
	public interface IDataService
	{
		ISystemInfo GetSystemInfo();
		/// <summary>With reload true the copy is taken again from the saved file.</summary>
		ISystemInfo GetSystemInfo(bool reload);
		void UpdateSystemInfo(ISystemInfo info);
		/// <summary>notifyHost: the change is meant for the host too.</summary>
		void UpdateSystemInfo(ISystemInfo info, bool notifyHost);
		void UpdateSystemInfoNow(ISystemInfo info);
		/// <summary>Default relay pulse of scheduled signals, in milliseconds.</summary>
		void SetScheduleDuration(int milliseconds);
		bool DSTModeEnabled { get; set; }
		void UpdateDatabaseTimeZone(string timeZone);
		ICompany GetCompany();

		IEnumerable<IEventLogItem> GetEventLogItems();
		void AddEventLogItem(LogZone zone, string detail, DateTime time);

		IEnumerable<IEmployee> GetEmployeeList();
		IEnumerable<IEmployee> GetEmployeeByPIN(string pin);
		IEnumerable<IEmployee> GetEmployeeByBadgeNumber(string badgeNumber);
		IEmployee GetEmployeeByID(int employeeID);
		int GetNextEmployeeID();
		EmployeeErrorType AddEmployee(IEmployee employee, ISupervisedEmployee supervision, out string badgeNumber, out string pin);
		EmployeeErrorType UpdateEmployee(IEmployee employee);
		IEnumerable<Guid> GetSupervisedEmployees(Guid supervisorID);
		IEnumerable<IDepartment> GetDepartmentsForEmployee(IEmployee employee);
		IEnumerable<IDepartment> GetDepartmentsByID(int departmentID);
		IEnumerable<IPayClass> GetPayClassesByID(int payClassID);
		IEnumerable<IEmployeeType> GetEmployeeTypesByID(int employeeTypeID);
		/// <summary>Adds the department, or replaces the stored one with its ID (host sync).</summary>
		void AddOrUpdateDepartment(IDepartment department);

		/// <summary>Records a supervisor override; forNextPunch lifts the employee's lockout for one punch.</summary>
		int AddSupervisorOverride(IEmployee supervisor, IEmployee employee, bool forNextPunch);
		bool EmployeeCanPunch(IEmployee employee);
		IPunch CreateRegistrationForEmployee(IEmployee employee, DateTime recordedOn, int overrideID, TransactionTypes source);
		IPunch CreateRegistrationForEmployee(IEmployee employee, DateTime recordedOn, InboundCommands command, TransactionTypes source);
		/// <summary>Stores the punch (In or Out after the employee's last one) unless it is a duplicate.</summary>
		RealtimeEmployeeInquiry AddPunch(IPunch punch);
		IPunch[] GetPunchesByIDAndDate(EntityIdentifier employeeID, DateTime date);
		void DeletePunch(IPunch punch);
		/// <summary>The stored punches the host has not received yet, oldest first.</summary>
		IPunch[] GetUnsentPunches();
		void MarkPunchesSent(IEnumerable<IPunch> punches);
		RealtimeEmployeeInquiry GetRealtimeEmployeeDetails(EntityIdentifier employeeID);
		DateTime LastPunchForUser(EntityIdentifier employeeID, out PunchStatus status, RealtimeEmployeeInquiry inquiry);
		WorkedHours GetWorkedHoursByID(EntityIdentifier employeeID);
		IEmployeeBenefit[] GetEmployeeBenefitsByID(EntityIdentifier employeeID, RealtimeEmployeeInquiry inquiry);
		string BenefitsTotalHoursForUser(EntityIdentifier employeeID, RealtimeEmployeeInquiry inquiry);
		void AddAmount(EntityIdentifier employeeID, decimal amount, int decimals, DateTime recordedOn);
		string TipsForUser(EntityIdentifier employeeID);

		IEnumerable<IEnvironment> GetEnvironmentsByID(int environmentID);
		IMessageRange[] GetMessageRangesByEnvironmentID(int environmentID);
		IAudioCue GetAudioCueByID(int audioCueID);
		IEnumerable<IAudioCue> GetAudioCues();
		IEnumerable<IMessage> GetMessageList();
		/// <summary>The employee's messages and those for everyone (employee ID 0).</summary>
		ICustomMessage[] GetCustomMessagesByID(EntityIdentifier employeeID, bool clockCreatedOnly, bool? inPunch);
		void AddOrUpdateCustomMessage(ICustomMessage message);
		void UpdateOrDeleteCustomMessage(ICustomMessage message, int remaining);

		IFingerprintFMD[] GetAllFingerprintFMDs();
		bool AddFingerprintFMDRow(EntityIdentifier employeeID, int savedIndex, int fingerID, string fmdXml, DateTime createdUtc, Guid id);
		bool UpdateFingerprintFMD(IFingerprintFMD fmd);
		bool DeleteFingerprintFMD(IFingerprintFMD fmd);

		IFaceIdTemplate[] GetAllFaceIdTemplates();
		bool AddFaceIdTemplate(IFaceIdTemplate template);
		bool UpdateFaceIdTemplate(IFaceIdTemplate template, bool notifyHost);
		bool DeleteFaceIdTemplate(IFaceIdTemplate template);

		string GetWebServiceAddress();
		bool TestHostedMode();
		bool DoesTerminalExist();
	}
}
