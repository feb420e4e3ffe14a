/*
 * Defines the rows of the store and the values handed to its callers. Most row classes derive from
 * EntityBase, whose Copy makes the member-wise clones DataService returns and stores in place of
 * the caller's objects. Enum properties that must survive XML are saved through int companion
 * properties. Employee decodes its photo lazily from the saved bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using PC600.Infrastructure.Constants;

namespace PC600.Infrastructure.BusinessEntities
{
	/// <summary>Base of the stored rows: the store hands out copies, never its own rows.</summary>
	public abstract class EntityBase
	{
		/// <summary>
		/// MemberwiseClone is shallow. Value members are duplicated, but arrays (DepartmentIDs,
		/// PictureData, Template) and referenced objects (EmployeeClass, Department, a
		/// CustomMessage's EmployeeID) stay shared with the stored row. Editing their contents on a
		/// copy also changes the row in memory, though nothing saves it. The cast throws if T is
		/// not the runtime type or one of its bases; Copy&lt;Employee&gt; on an EmployeeAdmin
		/// returns an EmployeeAdmin.
		/// </summary>
		internal T Copy<T>() where T : EntityBase
		{
			return (T)MemberwiseClone();
		}
	}

	/// <summary>Identifies an employee in the store (the employee ID; 0 means every employee).</summary>
	public class EntityIdentifier
	{
		/// <summary>
		/// Needed by XmlSerializer. ID stays 0, which GetCustomMessagesByID matches for every
		/// employee.
		/// </summary>
		public EntityIdentifier()
		{
		}

		public EntityIdentifier(int id)
		{
			ID = id;
		}

		public int ID { get; set; }
	}

	public class EmployeeClass : EntityBase, IEmployeeClass
	{
		public const int RegularClassID = 1;
		public const int SupervisorClassID = 2;

		public int EmployeeClassID { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// Not an EntityBase, so it has no Copy. It links employees by GUID rather than by EmployeeID,
	/// and GetSupervisedEmployees filters these rows by SupervisorId.
	/// </summary>
	public class SupervisorAssignment : ISupervisedEmployee
	{
		public Guid EmployeeId { get; set; }
		public Guid SupervisorId { get; set; }
	}

	public class PayClass : EntityBase, IPayClass
	{
		public int PayClassID { get; set; }
	}

	public class Department : EntityBase, IDepartment
	{
		public int DepartmentID { get; set; }
		public string DepartmentName { get; set; }
	}

	public class EmployeeType : EntityBase, IEmployeeType
	{
		public int EmployeeTypeID { get; set; }
	}

	public class Company : EntityBase, ICompany
	{
		public string CompanyName { get; set; }
		public string LicenseCode { get; set; }
	}

	public class EnvironmentSetting : EntityBase, IEnvironment
	{
		public int EnvironmentID { get; set; }
		public bool UseRanges { get; set; }
		public int InAudioCueID { get; set; }
		public int OutAudioCueID { get; set; }
		public string InMessage { get; set; }
		public string OutMessage { get; set; }
	}

	public class Employee : EntityBase, IEmployee
	{
		/// <summary>
		/// A private field, so XmlSerializer ignores it. Once Picture has decoded an image it keeps
		/// returning that one, even if PictureData is set again on the same object.
		/// </summary>
		private Image m_picture;

		/// <summary>
		/// Defaults of empty strings and an empty DepartmentIDs array keep PIN and badge
		/// comparisons, name joining and the Contains in GetDepartmentsForEmployee working on an
		/// employee built without them.
		/// </summary>
		public Employee()
		{
			EmployeeNumber = string.Empty;
			EmployeePIN = string.Empty;
			BadgeNumber = string.Empty;
			FirstName = string.Empty;
			LastName = string.Empty;
			AllowAccess = true;
			DepartmentIDs = new int[0];
		}

		public int EmployeeID { get; set; }
		public Guid GUID { get; set; }
		public string EmployeeNumber { get; set; }
		public string EmployeePIN { get; set; }
		public string BadgeNumber { get; set; }
		public string FirstName { get; set; }
		public char MiddleInitial { get; set; }
		public string LastName { get; set; }
		public EmployeeClass EmployeeClass { get; set; }
		public EmployeeStatus EmployeeStatus { get; set; }
		public PayClass PayClass { get; set; }
		public Department Department { get; set; }
		public EmployeeType EmployeeType { get; set; }
		public EnvironmentSetting Environment { get; set; }
		[XmlIgnore]
		public UserValidationTypes SupportedUserValidationTypes { get; set; }
		/// <summary>SupportedUserValidationTypes as saved (the enum has several names per value).</summary>
		[XmlElement("SupportedUserValidationTypes")]
		public int SupportedUserValidationTypesValue
		{
			// Saves the number, so any value round-trips, including one with no name of its own.
			get { return (int)SupportedUserValidationTypes; }
			set { SupportedUserValidationTypes = (UserValidationTypes)value; }
		}
		/// <summary>
		/// DataService recalculates this after each stored or deleted punch and never keeps a
		/// caller's value. UpdateEmployee puts the stored state back.
		/// </summary>
		public PunchStatus PunchStatus { get; set; }
		public bool AllowAccess { get; set; }
		/// <summary>
		/// Set by AddSupervisorOverride and cleared by the next stored punch, so it lets a
		/// LockedOut employee punch exactly once.
		/// </summary>
		public bool OverrideNextPunch { get; set; }
		/// <summary>Locked out of punching (outside the schedule the host sent).</summary>
		public bool LockedOut { get; set; }
		public int FingerprintValidationThreshold { get; set; }
		/// <summary>Departments the employee may transfer to.</summary>
		public int[] DepartmentIDs { get; set; }
		/// <summary>The photo as image file bytes.</summary>
		public byte[] PictureData { get; set; }

		/// <summary>
		/// Never saved. DataService fills it on every copy it hands out and clears it before
		/// storing an update.
		/// </summary>
		[XmlIgnore]
		public RealtimeEmployeeInquiry RealtimeEmployeeInfo { get; set; }

		[XmlIgnore]
		public Image Picture
		{
			get
			{
				// Decodes only on first use; with no PictureData the result is null.
				if (m_picture == null && PictureData != null)
				{
					m_picture = Image.FromStream(new MemoryStream(PictureData));
				}
				return m_picture;
			}
		}

		/// <summary>
		/// These setters cast, so assigning another implementation of the interface throws
		/// InvalidCastException, while null passes through.
		/// </summary>
		IEmployeeClass IEmployee.EmployeeClass
		{
			get { return EmployeeClass; }
			set { EmployeeClass = (EmployeeClass)value; }
		}

		IPayClass IEmployee.PayClass
		{
			get { return PayClass; }
			set { PayClass = (PayClass)value; }
		}

		IDepartment IEmployee.Department
		{
			get { return Department; }
			set { Department = (Department)value; }
		}

		IEmployeeType IEmployee.EmployeeType
		{
			get { return EmployeeType; }
			set { EmployeeType = (EmployeeType)value; }
		}

		IEnvironment IEmployee.Environment
		{
			get { return Environment; }
			set { Environment = (EnvironmentSetting)value; }
		}

		public EntityIdentifier GetID()
		{
			return new EntityIdentifier(EmployeeID);
		}

		public string GetDisplayableName()
		{
			// Trim drops the space when one part is empty: "Administrator" and "" give
			// "Administrator".
			return (FirstName + " " + LastName).Trim();
		}

		public Image GetEmployeePortrait()
		{
			return Picture;
		}
	}

	public class SystemInfo : EntityBase, ISystemInfo
	{
		/// <summary>
		/// Same pattern as Employee.SupportedUserValidationTypes: RelayModeValue carries the number
		/// in the XML.
		/// </summary>
		[XmlIgnore]
		public RelayMode RelayMode { get; set; }
		/// <summary>RelayMode as saved (the enum has several names per value).</summary>
		[XmlElement("RelayMode")]
		public int RelayModeValue
		{
			get { return (int)RelayMode; }
			set { RelayMode = (RelayMode)value; }
		}
		public int SignalDuration { get; set; }
		public string DeviceSerialNumber { get; set; }
		public string TimeZone { get; set; }
		public int TimeSyncMode { get; set; }
		public bool IsHostedMode { get; set; }
		public int CommunicationMode { get; set; }
		public int IsAvailableTimeout { get; set; }
		public string AdminPassword { get; set; }
		public int SupportedUserValidationTypes { get; set; }
		public int GlobalEnvironmentID { get; set; }
		public bool DSTModeEnabled { get; set; }
		/// <summary>Default pulse of scheduled signals in milliseconds.</summary>
		public int ScheduleDuration { get; set; }
		/// <summary>Most employees the terminal holds (its licence); 0 for no limit.</summary>
		public int MaxEmployees { get; set; }
	}

	/// <summary>
	/// Not a stored row; Punch builds a new one each time IPunch.TransactionType is read.
	/// </summary>
	public class TransactionType : ITransactionType
	{
		/// <summary>
		/// 0 is also the default int, so a punch whose type was never set reads as Punch. AddPunch
		/// sets Transfer whenever the punch has a Department.
		/// </summary>
		public const int Punch = 0;
		public const int Transfer = 1;

		public TransactionType(int id)
		{
			TransactionTypeID = id;
		}

		public int TransactionTypeID { get; private set; }
	}

	public class Punch : EntityBase, IPunch
	{
		public Guid PunchID { get; set; }
		public int EmployeeID { get; set; }
		public DateTime RecordedOn { get; set; }
		/// <summary>
		/// Recomputed for every punch of the employee in time order on each add or delete, so it
		/// follows RecordedOn, not insertion order.
		/// </summary>
		public PunchStatus PunchStatus { get; set; }
		public int TransactionTypeID { get; set; }
		public Department Department { get; set; }
		public Guid SupervisorId { get; set; }
		public int OverrideID { get; set; }
		public InboundCommands Command { get; set; }
		public TransactionTypes Source { get; set; }
		/// <summary>The host has received the punch (host sync).</summary>
		public bool SentToHost { get; set; }

		ITransactionType IPunch.TransactionType
		{
			get { return new TransactionType(TransactionTypeID); }
		}

		IDepartment IPunch.Department
		{
			get { return Department; }
			set { Department = (Department)value; }
		}
	}

	public class WorkedHours
	{
		/// <summary>
		/// Rounded to two places. For example, In at 09:00 and Out at 17:20 in the same week gives
		/// 8.33.
		/// </summary>
		public decimal HoursThisPeriod { get; set; }
		/// <summary>When the hours were counted (UTC).</summary>
		public DateTime AsOf { get; set; }
	}

	/// <summary>An employee's state after a punch or on enquiry.</summary>
	public class RealtimeEmployeeInquiry
	{
		/// <summary>
		/// WorkedHours is left null, so an employee with no punches reports LastPunchTime MinValue,
		/// no hours and no benefits.
		/// </summary>
		public RealtimeEmployeeInquiry()
		{
			LastPunchTime = DateTime.MinValue;
			EmployeeBenefits = new IEmployeeBenefit[0];
		}

		public PunchStatus LastPunchType { get; set; }
		/// <summary>DateTime.MinValue when the employee has not punched.</summary>
		public DateTime LastPunchTime { get; set; }
		/// <summary>The punch was refused as a repeat of the last one (within a minute).</summary>
		public bool LastPunchDupe { get; set; }
		public WorkedHours WorkedHours { get; set; }
		public IEmployeeBenefit[] EmployeeBenefits { get; set; }
	}

	public class EmployeeBenefit : EntityBase, IEmployeeBenefit
	{
		public int EmployeeID { get; set; }
		public string BenefitName { get; set; }
		public decimal Hours { get; set; }
	}

	/// <summary>An amount (tip) an employee entered.</summary>
	public class Amount : EntityBase
	{
		public int EmployeeID { get; set; }
		public DateTime RecordedOn { get; set; }
		public decimal Value { get; set; }
		/// <summary>
		/// TipsForUser formats the period's sum with the largest Decimals among its amounts: 2.5
		/// (1) plus 3.25 (2) is shown with "F2" as 5.75.
		/// </summary>
		public int Decimals { get; set; }
	}

	public class SupervisorOverride : EntityBase
	{
		/// <summary>
		/// Only the number is stored. The next one is the highest existing plus 1, starting at 1.
		/// </summary>
		public int OverrideID { get; set; }
	}

	public class CustomMessage : EntityBase, ICustomMessage
	{
		/// <summary>
		/// Keeps EmployeeID non-null when the XML has none; ID 0 addresses every employee.
		/// </summary>
		public CustomMessage()
		{
			EmployeeID = new EntityIdentifier();
		}

		/// <summary>
		/// 0 or an unknown ID makes AddOrUpdateCustomMessage assign the highest ID plus 1.
		/// </summary>
		public int CustomMessageID { get; set; }
		public EntityIdentifier EmployeeID { get; set; }
		public string Message { get; set; }
		public int? AudioCueID { get; set; }
		/// <summary>
		/// A message whose InPunch is null is returned only when the caller passes no inPunch
		/// filter.
		/// </summary>
		public bool? InPunch { get; set; }
		public bool ClockCreated { get; set; }
		/// <summary>
		/// UpdateOrDeleteCustomMessage sets this, and removes the message instead when the count
		/// reaches 0 or below.
		/// </summary>
		public int? Remaining { get; set; }
	}

	public class AudioCue : EntityBase, IAudioCue
	{
		public int AudioCueID { get; set; }
		public string Filename { get; set; }
		public string FriendlyName { get; set; }
	}

	public class MessageRange : EntityBase, IMessageRange
	{
		public int EnvironmentID { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime StopTime { get; set; }
		public int AudioCueID { get; set; }
		public string Message { get; set; }
	}

	public class CannedMessage : EntityBase, IMessage
	{
		public string MessageText { get; set; }
	}

	public class EventLogItem : EntityBase, IEventLogItem
	{
		public LogZone EventType { get; set; }
		public DateTime EventTime { get; set; }
		public string EventDetail { get; set; }
	}

	public class FingerprintFMD : EntityBase, IFingerprintFMD
	{
		public Guid ID { get; set; }
		public int EmployeeID { get; set; }
		public int SavedIndex { get; set; }
		public int FingerID { get; set; }
		public string FMDString { get; set; }
		public bool IsDeleted { get; set; }

		public bool IsPrimary
		{
			// The finger saved at index 0 counts as the primary one.
			get { return SavedIndex == 0; }
		}

		public int FingerIndex
		{
			get { return FingerID; }
		}
	}

	public class FaceIdTemplate : EntityBase, IFaceIdTemplate
	{
		/// <summary>
		/// AddFaceIdTemplate overwrites whatever the caller set here with the highest existing ID
		/// plus 1, starting at 1.
		/// </summary>
		public int FaceIdTemplateID { get; set; }
		public int EmployeeID { get; set; }
		public int FaceNumber { get; set; }
		public int Flags { get; set; }
		public byte[] Template { get; set; }
		public bool IsLocked { get; set; }
		public bool IsDeleted { get; set; }
	}
}
