using System;

namespace PC600.Infrastructure.Constants
{
	/// <summary>
	/// What an identification at the terminal is for. The face flow's names and the screen markers
	/// share the values of the PIN flow's names that lead to the same PINPresenter path.
	/// </summary>
	public enum NavigationType
	{
		AdminMenu = 1,
		Settings = AdminMenu,
		SupervisorOverride = 2,
		FingerprintChange = 3,
		FaceEnrollment = FingerprintChange,
		EnrollEmployee = FingerprintChange,
		Enroll = FingerprintChange,
		PunchIn = 4,
		SupervisorTransactions = PunchIn,
		Supervisor = PunchIn,
		NonIdOverride = 5,
		ClockInOut = NonIdOverride,
		PunchInWithTips = 6,
		TransferJob = PunchInWithTips,
		Department = PunchInWithTips,
		Department_Dialog = PunchInWithTips,
		Punchout = 7,
		Amounts = Punchout,
		SendAmounts_Dialog = Punchout,
		Totals = 8,
		VTotal = Totals,
		EmployeeMenu = Totals,
		SupervisorSpecificTotals = 9,
		SupervisorMenu = SupervisorSpecificTotals,
		SupervisorFingerprintMenu = 10,
		SupervisorBadgeOverride = 11,
		AcquireFingerprint_Action = 12,
		PinEntryEnroll = 13,
		TakeHomeUpload = 14,
		Back = 15
	}

	/// <summary>Ways an employee may identify; an employee or the system holds a combination.</summary>
	[Flags]
	public enum UserValidationTypes
	{
		None = 0,
		PIN = 1,
		Individual = PIN,
		PINOnly = PIN,
		Badge = 2,
		BadgeOnly = Badge,
		Fingerprint = 4,
		FacialRecognition = 8,
		FaceScan = FacialRecognition,
		SkipWelcomeScreen = 16
	}

	public enum PunchStatus
	{
		Unknown = 0,
		In = 1,
		Out = 2,
		/// <summary>A transfer while punched in: the old department is left and the new one entered.</summary>
		OutToIn = 3
	}

	/// <summary>Where a punch was recorded.</summary>
	public enum TransactionTypes
	{
		PunchClock = 0,
		WebApp = 1
	}

	/// <summary>Commands a punch can carry besides an override.</summary>
	public enum InboundCommands
	{
		None = 0,
		AddPunch = 1
	}

	/// <summary>What the relay does: nothing, pulse on each punch, or pulse on the signal schedule.</summary>
	public enum RelayMode
	{
		Off = 0,
		DoorAccess = 1,
		OnPunch = DoorAccess,
		Signal = 2,
		Both = Signal
	}

	public enum LogZone
	{
		Warning = 1,
		Error = 2
	}

	public enum TimeSource
	{
		Local = 0,
		ntp = 1,
		time = 2
	}

	public enum ConnectionMode
	{
		Automatic = 0,
		PayClockLocal = Automatic,
		CDMA = 1,
		PayClockOnline = CDMA,
		Online = 2,
		Active = 3,
		ActiveSync = 4
	}

	public enum ConnectionState
	{
		Disconnected = 0,
		Connected = 1
	}

	public enum UpdateAvailableStatus
	{
		NoUpdate = 0,
		UpdateAvailable = 1,
		Critical = 2,
		UnableToCheck = 3
	}

	public enum EmployeeStatus
	{
		Active = 0,
		Salaried = 1
	}

	/// <summary>Result of adding or updating an employee in the store.</summary>
	public enum EmployeeErrorType
	{
		Success = 0,
		MaxEmployeesExceeded = 1,
		PINAlreadyAssigned = 2,
		EmployeeNotFound = 3
	}
}
