using System;
using System.Drawing;
using PC600.Infrastructure.Constants;

namespace PC600.Infrastructure.BusinessEntities
{
	public interface IEmployee
	{
		int EmployeeID { get; set; }
		Guid GUID { get; set; }
		string EmployeeNumber { get; set; }
		string EmployeePIN { get; set; }
		string BadgeNumber { get; set; }
		string FirstName { get; set; }
		char MiddleInitial { get; set; }
		string LastName { get; set; }
		IEmployeeClass EmployeeClass { get; set; }
		EmployeeStatus EmployeeStatus { get; set; }
		IPayClass PayClass { get; set; }
		IDepartment Department { get; set; }
		IEmployeeType EmployeeType { get; set; }
		IEnvironment Environment { get; set; }
		UserValidationTypes SupportedUserValidationTypes { get; set; }
		RealtimeEmployeeInquiry RealtimeEmployeeInfo { get; set; }
		PunchStatus PunchStatus { get; set; }
		/// <summary>Whether a punch of this employee opens the door (relay in OnPunch mode).</summary>
		bool AllowAccess { get; }
		/// <summary>A supervisor lifted the lockout for the next punch.</summary>
		bool OverrideNextPunch { get; set; }
		/// <summary>Fingerprint matching strictness 1 (loose) to 5 (strict); other values mean the default.</summary>
		int FingerprintValidationThreshold { get; set; }
		/// <summary>The photo from the host, or null.</summary>
		Image Picture { get; }

		EntityIdentifier GetID();
		string GetDisplayableName();
		Image GetEmployeePortrait();
	}

	public interface IEmployeeClass
	{
		int EmployeeClassID { get; }
	}

	public interface ISupervisedEmployee
	{
		Guid EmployeeId { get; set; }
		Guid SupervisorId { get; set; }
	}

	public interface IPayClass
	{
		int PayClassID { get; }
	}

	public interface IDepartment
	{
		int DepartmentID { get; }
		string DepartmentName { get; }
	}

	public interface IEmployeeType
	{
		int EmployeeTypeID { get; }
	}

	public interface ICompany
	{
		string CompanyName { get; }
		string LicenseCode { get; }
	}

	public interface ISystemInfo
	{
		RelayMode RelayMode { get; set; }
		/// <summary>Relay pulse length in seconds.</summary>
		int SignalDuration { get; set; }
		string DeviceSerialNumber { get; }
		/// <summary>The time zone name in its stored form.</summary>
		string TimeZone { get; }
		int TimeSyncMode { get; set; }
		bool IsHostedMode { get; set; }
		int CommunicationMode { get; set; }
		int IsAvailableTimeout { get; set; }
		string AdminPassword { get; }
		/// <summary>The UserValidationTypes the terminal accepts, as an int.</summary>
		int SupportedUserValidationTypes { get; set; }
		int GlobalEnvironmentID { get; }
	}

	public interface ITransactionType
	{
		/// <summary>0 for a punch, 1 for a transfer to a department.</summary>
		int TransactionTypeID { get; }
	}

	public interface IPunch
	{
		Guid PunchID { get; }
		int EmployeeID { get; }
		DateTime RecordedOn { get; }
		ITransactionType TransactionType { get; }
		/// <summary>The department transferred to, or null for a plain punch.</summary>
		IDepartment Department { get; set; }
		Guid SupervisorId { get; set; }
	}

	public interface IEmployeeBenefit
	{
		string BenefitName { get; }
		decimal Hours { get; }
	}

	public interface ICustomMessage
	{
		int CustomMessageID { get; }
		EntityIdentifier EmployeeID { get; set; }
		string Message { get; set; }
		int? AudioCueID { get; set; }
		/// <summary>True: only on punch in; false: only on punch out; null: on any punch.</summary>
		bool? InPunch { get; set; }
		/// <summary>Created at the terminal rather than received from the host.</summary>
		bool ClockCreated { get; set; }
		/// <summary>Punches left before the message is used up; null for no limit.</summary>
		int? Remaining { get; set; }
	}

	public interface IAudioCue
	{
		int AudioCueID { get; set; }
		string Filename { get; set; }
		string FriendlyName { get; set; }
	}

	public interface IMessageRange
	{
		DateTime StartTime { get; }
		DateTime StopTime { get; }
		int AudioCueID { get; }
		string Message { get; }
	}

	public interface IEnvironment
	{
		int EnvironmentID { get; }
		bool UseRanges { get; }
		int InAudioCueID { get; }
		int OutAudioCueID { get; }
		string InMessage { get; }
		string OutMessage { get; }
	}

	/// <summary>A canned text message a supervisor can send to an employee.</summary>
	public interface IMessage
	{
		string MessageText { get; }
	}

	public interface IEventLogItem
	{
		LogZone EventType { get; }
		DateTime EventTime { get; }
		string EventDetail { get; }
	}

	public interface IFingerprintFMD
	{
		Guid ID { get; }
		int EmployeeID { get; }
		/// <summary>0 for the primary slot, 1 for the secondary.</summary>
		int SavedIndex { get; }
		bool IsPrimary { get; }
		/// <summary>The finger (0 left little .. 9 right little).</summary>
		int FingerID { get; set; }
		/// <summary>The same value as FingerID.</summary>
		int FingerIndex { get; }
		string FMDString { get; set; }
		bool IsDeleted { get; set; }
	}

	public interface IFaceIdTemplate
	{
		int FaceIdTemplateID { get; }
		int EmployeeID { get; set; }
		int FaceNumber { get; set; }
		int Flags { get; set; }
		byte[] Template { get; set; }
		/// <summary>Kept on this terminal only (not synced to the other clocks).</summary>
		bool IsLocked { get; set; }
		bool IsDeleted { get; set; }
	}
}
