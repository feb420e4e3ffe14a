using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using OpenNETCF.IoC;
using PC600.DAL.BusinessEntities;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using PC600.Services;

namespace PC600.DAL.BusinessLogic
{
	/// <summary>
	/// The terminal's local store. The tables are held in memory and the whole store is saved to
	/// one XML file after each change. On first start the file is made from the factory settings
	/// (SeedData.xml beside the program). Callers get copies of the rows; a change is kept only
	/// when it comes back through an update member.
	/// </summary>
	public class DataService : IDataService
	{
		/// <summary>A punch this soon after the last one repeats it and is not recorded.</summary>
		public static readonly TimeSpan DuplicatePunchWindow = TimeSpan.FromMinutes(1);

		private const int MaxEventLogItems = 500;

		private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(DataStoreContent));

		private const string HostAddressKey = "HostAddress";

		private readonly object m_lock = new object();
		private readonly string m_path;
		private DataStoreContent m_data;
		private string m_hostAddress = ConfigurationManager.AppSettings[HostAddressKey] ?? string.Empty;

		/// <summary>The store in the file named by the appSettings key "DataStorePath".</summary>
		public DataService()
			: this(SettingPath("DataStorePath", "DataStore.xml"))
		{
		}

		public DataService(string path)
		{
			m_path = Path.GetFullPath(path);
			// A missing or empty file is a first start.
			if (!File.Exists(m_path) || new FileInfo(m_path).Length == 0)
			{
				string directory = Path.GetDirectoryName(m_path);
				if (directory.Length > 0)
				{
					Directory.CreateDirectory(directory);
				}
				File.Copy(SeedPath, m_path, true);
			}
			m_data = Load();
		}

		/// <summary>The factory settings: SeedData.xml beside the program.</summary>
		private static string SeedPath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedData.xml"); }
		}

		/// <summary>A factory reset puts the factory settings back in the store.</summary>
		[EventSubscription("event:FactoryResetRequested", ThreadOption.Caller)]
		public void OnFactoryResetRequested(object sender, EventArgs e)
		{
			lock (m_lock)
			{
				File.Copy(SeedPath, m_path, true);
				m_data = Load();
			}
		}

		/// <summary>The path the appSettings key names (or the fallback), beside the program.</summary>
		internal static string SettingPath(string key, string fallback)
		{
			string path = ConfigurationManager.AppSettings[key];
			if (string.IsNullOrEmpty(path))
			{
				path = fallback;
			}
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
		}

		private DataStoreContent Load()
		{
			using (FileStream stream = File.OpenRead(m_path))
			{
				return (DataStoreContent)s_serializer.Deserialize(stream);
			}
		}

		private void Save()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				s_serializer.Serialize(stream, m_data);
				File.WriteAllBytes(m_path, stream.ToArray());
			}
		}

		private static T[] Copies<T>(IEnumerable<T> rows) where T : EntityBase
		{
			return rows.Select(r => r.Copy<T>()).ToArray();
		}

		#region System info

		public ISystemInfo GetSystemInfo()
		{
			return GetSystemInfo(false);
		}

		public ISystemInfo GetSystemInfo(bool reload)
		{
			lock (m_lock)
			{
				if (reload)
				{
					m_data = Load();
				}
				return m_data.SystemInfo.Copy<SystemInfo>();
			}
		}

		public void UpdateSystemInfo(ISystemInfo info)
		{
			lock (m_lock)
			{
				m_data.SystemInfo = ((SystemInfo)info).Copy<SystemInfo>();
				Save();
			}
		}

		/// <summary>
		/// notifyHost says the host should learn of the change; this store keeps no host queue and
		/// saves every change at once, so it is the same as the other overload.
		/// </summary>
		public void UpdateSystemInfo(ISystemInfo info, bool notifyHost)
		{
			UpdateSystemInfo(info);
		}

		public void UpdateSystemInfoNow(ISystemInfo info)
		{
			UpdateSystemInfo(info);
		}

		public void SetScheduleDuration(int milliseconds)
		{
			lock (m_lock)
			{
				m_data.SystemInfo.ScheduleDuration = milliseconds;
				Save();
			}
		}

		public bool DSTModeEnabled
		{
			get
			{
				lock (m_lock) return m_data.SystemInfo.DSTModeEnabled;
			}
			set
			{
				lock (m_lock)
				{
					m_data.SystemInfo.DSTModeEnabled = value;
					Save();
				}
			}
		}

		public void UpdateDatabaseTimeZone(string timeZone)
		{
			lock (m_lock)
			{
				m_data.SystemInfo.TimeZone = timeZone;
				Save();
			}
		}

		public ICompany GetCompany()
		{
			lock (m_lock)
			{
				return m_data.Company == null ? null : m_data.Company.Copy<Company>();
			}
		}

		/// <summary>Newest first.</summary>
		public IEnumerable<IEventLogItem> GetEventLogItems()
		{
			lock (m_lock)
			{
				return Copies(m_data.EventLog.OrderByDescending(i => i.EventTime));
			}
		}

		/// <summary>Only the latest MaxEventLogItems entries are kept.</summary>
		public void AddEventLogItem(LogZone zone, string detail, DateTime time)
		{
			lock (m_lock)
			{
				m_data.EventLog.Add(new EventLogItem { EventType = zone, EventDetail = detail, EventTime = time });
				if (m_data.EventLog.Count > MaxEventLogItems)
				{
					m_data.EventLog = m_data.EventLog.OrderByDescending(i => i.EventTime).Take(MaxEventLogItems).ToList();
				}
				Save();
			}
		}

		#endregion

		#region Employees

		private Employee EmployeeRow(int employeeID)
		{
			return m_data.Employees.FirstOrDefault(e => e.EmployeeID == employeeID);
		}

		private Employee EmployeeCopy(Employee row)
		{
			Employee copy = row.Copy<Employee>();
			copy.RealtimeEmployeeInfo = Inquiry(row.EmployeeID);
			return copy;
		}

		private IEmployee[] EmployeeCopies(Func<Employee, bool> filter)
		{
			return m_data.Employees.Where(filter).Select(e => (IEmployee)EmployeeCopy(e)).ToArray();
		}

		private bool PINUsedByOther(string pin, int employeeID)
		{
			return !string.IsNullOrEmpty(pin)
			       && m_data.Employees.Any(e => e.EmployeePIN == pin && e.EmployeeID != employeeID);
		}

		public IEnumerable<IEmployee> GetEmployeeList()
		{
			lock (m_lock) return EmployeeCopies(e => true);
		}

		public IEnumerable<IEmployee> GetEmployeeByPIN(string pin)
		{
			lock (m_lock) return EmployeeCopies(e => !string.IsNullOrEmpty(pin) && e.EmployeePIN == pin);
		}

		public IEnumerable<IEmployee> GetEmployeeByBadgeNumber(string badgeNumber)
		{
			lock (m_lock) return EmployeeCopies(e => !string.IsNullOrEmpty(badgeNumber) && e.BadgeNumber == badgeNumber);
		}

		public IEmployee GetEmployeeByID(int employeeID)
		{
			lock (m_lock)
			{
				Employee row = EmployeeRow(employeeID);
				return row == null ? null : EmployeeCopy(row);
			}
		}

		public int GetNextEmployeeID()
		{
			lock (m_lock)
			{
				return m_data.Employees.Count == 0 ? 1 : m_data.Employees.Max(e => e.EmployeeID) + 1;
			}
		}

		/// <summary>
		/// Adds the employee (taking the next free ID when its own is taken) and who supervises it.
		/// The out values are the badge number and PIN the employee is stored with.
		/// </summary>
		public EmployeeErrorType AddEmployee(IEmployee employee, ISupervisedEmployee supervision, out string badgeNumber, out string pin)
		{
			badgeNumber = string.Empty;
			pin = string.Empty;
			lock (m_lock)
			{
				int max = m_data.SystemInfo.MaxEmployees;
				if (max > 0 && m_data.Employees.Count >= max)
				{
					return EmployeeErrorType.MaxEmployeesExceeded;
				}
				if (PINUsedByOther(employee.EmployeePIN, employee.EmployeeID))
				{
					return EmployeeErrorType.PINAlreadyAssigned;
				}
				Employee row = ((Employee)employee).Copy<Employee>();
				if (row.EmployeeID <= 0 || EmployeeRow(row.EmployeeID) != null)
				{
					row.EmployeeID = GetNextEmployeeID();
					employee.EmployeeID = row.EmployeeID;
				}
				row.PunchStatus = PunchStatus.Unknown;
				m_data.Employees.Add(row);
				if (supervision != null)
				{
					m_data.SupervisedEmployees.Add(new SupervisorAssignment { EmployeeId = supervision.EmployeeId, SupervisorId = supervision.SupervisorId });
				}
				Save();
				badgeNumber = row.BadgeNumber;
				pin = row.EmployeePIN;
				return EmployeeErrorType.Success;
			}
		}

		/// <summary>
		/// Saves the employee's details. A PIN another employee already has is refused. The punch
		/// state and a pending override stay as the store knows them.
		/// </summary>
		public EmployeeErrorType UpdateEmployee(IEmployee employee)
		{
			lock (m_lock)
			{
				Employee row = EmployeeRow(employee.EmployeeID);
				if (row == null)
				{
					return EmployeeErrorType.EmployeeNotFound;
				}
				if (PINUsedByOther(employee.EmployeePIN, employee.EmployeeID))
				{
					return EmployeeErrorType.PINAlreadyAssigned;
				}
				Employee updated = ((Employee)employee).Copy<Employee>();
				updated.PunchStatus = row.PunchStatus;
				updated.OverrideNextPunch = row.OverrideNextPunch;
				updated.RealtimeEmployeeInfo = null;
				m_data.Employees[m_data.Employees.IndexOf(row)] = updated;
				Save();
				return EmployeeErrorType.Success;
			}
		}

		public IEnumerable<Guid> GetSupervisedEmployees(Guid supervisorID)
		{
			lock (m_lock)
			{
				return m_data.SupervisedEmployees.Where(s => s.SupervisorId == supervisorID).Select(s => s.EmployeeId).ToArray();
			}
		}

		public IEnumerable<IDepartment> GetDepartmentsForEmployee(IEmployee employee)
		{
			lock (m_lock)
			{
				Employee row = EmployeeRow(employee.EmployeeID);
				int[] allowed = row == null ? new int[0] : row.DepartmentIDs;
				return Copies(m_data.Departments.Where(d => allowed.Contains(d.DepartmentID)));
			}
		}

		public IEnumerable<IDepartment> GetDepartmentsByID(int departmentID)
		{
			lock (m_lock) return Copies(m_data.Departments.Where(d => d.DepartmentID == departmentID));
		}

		public IEnumerable<IPayClass> GetPayClassesByID(int payClassID)
		{
			lock (m_lock) return Copies(m_data.PayClasses.Where(p => p.PayClassID == payClassID));
		}

		public IEnumerable<IEmployeeType> GetEmployeeTypesByID(int employeeTypeID)
		{
			lock (m_lock) return Copies(m_data.EmployeeTypes.Where(t => t.EmployeeTypeID == employeeTypeID));
		}

		public void AddOrUpdateDepartment(IDepartment department)
		{
			Department row = ((Department)department).Copy<Department>();
			lock (m_lock)
			{
				int index = m_data.Departments.FindIndex(d => d.DepartmentID == row.DepartmentID);
				if (index >= 0)
				{
					m_data.Departments[index] = row;
				}
				else
				{
					m_data.Departments.Add(row);
				}
				Save();
			}
		}

		#endregion

		#region Punches

		public int AddSupervisorOverride(IEmployee supervisor, IEmployee employee, bool forNextPunch)
		{
			lock (m_lock)
			{
				int id = m_data.Overrides.Count == 0 ? 1 : m_data.Overrides.Max(o => o.OverrideID) + 1;
				m_data.Overrides.Add(new SupervisorOverride { OverrideID = id });
				Employee row = EmployeeRow(employee.EmployeeID);
				if (forNextPunch && row != null)
				{
					row.OverrideNextPunch = true;
				}
				Save();
				return id;
			}
		}

		/// <summary>An employee locked out by the host may punch only after a supervisor override.</summary>
		public bool EmployeeCanPunch(IEmployee employee)
		{
			lock (m_lock)
			{
				Employee row = EmployeeRow(employee.EmployeeID);
				return row != null && (!row.LockedOut || row.OverrideNextPunch);
			}
		}

		public IPunch CreateRegistrationForEmployee(IEmployee employee, DateTime recordedOn, int overrideID, TransactionTypes source)
		{
			return new Punch { PunchID = Guid.NewGuid(), EmployeeID = employee.EmployeeID, RecordedOn = recordedOn, OverrideID = overrideID, Source = source };
		}

		public IPunch CreateRegistrationForEmployee(IEmployee employee, DateTime recordedOn, InboundCommands command, TransactionTypes source)
		{
			return new Punch { PunchID = Guid.NewGuid(), EmployeeID = employee.EmployeeID, RecordedOn = recordedOn, Command = command, Source = source };
		}

		private List<Punch> PunchRows(int employeeID)
		{
			return m_data.Punches.Where(p => p.EmployeeID == employeeID).OrderBy(p => p.RecordedOn).ToList();
		}

		/// <summary>
		/// Stores the punch and returns the employee's state. The punch is In after an Out (or as
		/// the first one) and Out after an In; a punch with a department is a transfer: In when
		/// the employee was out, OutToIn when in. A punch within DuplicatePunchWindow after the
		/// previous one is not stored and comes back flagged LastPunchDupe.
		/// </summary>
		public RealtimeEmployeeInquiry AddPunch(IPunch punch)
		{
			Punch row = ((Punch)punch).Copy<Punch>();
			lock (m_lock)
			{
				Employee employee = EmployeeRow(row.EmployeeID);
				if (employee == null)
				{
					throw new ArgumentException("Employee " + row.EmployeeID + " is not in the store.", "punch");
				}
				Punch previous = PunchRows(row.EmployeeID).LastOrDefault(p => p.RecordedOn <= row.RecordedOn);
				bool dupe = previous != null && row.RecordedOn - previous.RecordedOn < DuplicatePunchWindow;
				if (!dupe)
				{
					row.TransactionTypeID = row.Department != null ? TransactionType.Transfer : TransactionType.Punch;
					m_data.Punches.Add(row);
					employee.OverrideNextPunch = false;
					UpdatePunchStates(employee);
					Save();
				}
				RealtimeEmployeeInquiry inquiry = Inquiry(row.EmployeeID);
				inquiry.LastPunchDupe = dupe;
				return inquiry;
			}
		}

		/// <summary>Works out In/Out of every punch of the employee in time order, and the employee's state.</summary>
		private void UpdatePunchStates(Employee employee)
		{
			bool isIn = false;
			PunchStatus status = PunchStatus.Unknown;
			foreach (Punch p in PunchRows(employee.EmployeeID))
			{
				if (p.TransactionTypeID == TransactionType.Transfer)
				{
					status = isIn ? PunchStatus.OutToIn : PunchStatus.In;
				}
				else
				{
					status = isIn ? PunchStatus.Out : PunchStatus.In;
				}
				p.PunchStatus = status;
				isIn = status != PunchStatus.Out;
			}
			employee.PunchStatus = status == PunchStatus.OutToIn ? PunchStatus.In : status;
		}

		public IPunch[] GetPunchesByIDAndDate(EntityIdentifier employeeID, DateTime date)
		{
			lock (m_lock)
			{
				return Copies(PunchRows(employeeID.ID).Where(p => p.RecordedOn.Date == date.Date));
			}
		}

		public void DeletePunch(IPunch punch)
		{
			lock (m_lock)
			{
				m_data.Punches.RemoveAll(p => p.PunchID == punch.PunchID);
				Employee employee = EmployeeRow(punch.EmployeeID);
				if (employee != null)
				{
					UpdatePunchStates(employee);
				}
				Save();
			}
		}

		public IPunch[] GetUnsentPunches()
		{
			lock (m_lock) return Copies(m_data.Punches.Where(p => !p.SentToHost).OrderBy(p => p.RecordedOn));
		}

		public void MarkPunchesSent(IEnumerable<IPunch> punches)
		{
			lock (m_lock)
			{
				foreach (IPunch punch in punches)
				{
					Punch row = m_data.Punches.FirstOrDefault(p => p.PunchID == punch.PunchID);
					if (row != null)
					{
						row.SentToHost = true;
					}
				}
				Save();
			}
		}

		private RealtimeEmployeeInquiry Inquiry(int employeeID)
		{
			List<Punch> punches = PunchRows(employeeID);
			Punch last = punches.LastOrDefault();
			RealtimeEmployeeInquiry inquiry = new RealtimeEmployeeInquiry();
			inquiry.EmployeeBenefits = Copies(m_data.Benefits.Where(b => b.EmployeeID == employeeID));
			if (last != null)
			{
				inquiry.LastPunchType = last.PunchStatus;
				inquiry.LastPunchTime = last.RecordedOn;
				inquiry.WorkedHours = WorkedHoursOf(punches, last.RecordedOn);
			}
			return inquiry;
		}

		/// <summary>The pay period is the week (Sunday to Saturday) holding the given time.</summary>
		private static DateTime PeriodStart(DateTime time)
		{
			return time.Date.AddDays(-(int)time.DayOfWeek);
		}

		/// <summary>Hours between each In and the next Out in the pay period of the last punch, as of that punch.</summary>
		private static WorkedHours WorkedHoursOf(List<Punch> punches, DateTime asOf)
		{
			DateTime periodStart = PeriodStart(asOf);
			double hours = 0;
			DateTime? inSince = null;
			foreach (Punch p in punches)
			{
				if (p.PunchStatus == PunchStatus.Out)
				{
					if (inSince.HasValue && p.RecordedOn > periodStart)
					{
						DateTime start = inSince.Value > periodStart ? inSince.Value : periodStart;
						hours += (p.RecordedOn - start).TotalHours;
					}
					inSince = null;
				}
				else if (!inSince.HasValue)
				{
					inSince = p.RecordedOn;
				}
			}
			return new WorkedHours
			{
				HoursThisPeriod = Math.Round((decimal)hours, 2),
				AsOf = DateTime.SpecifyKind(asOf, DateTimeKind.Local).ToUniversalTime()
			};
		}

		/// <summary>The inquiry arguments are the caller's last known state; the answers come from the stored punches.</summary>
		public RealtimeEmployeeInquiry GetRealtimeEmployeeDetails(EntityIdentifier employeeID)
		{
			lock (m_lock) return Inquiry(employeeID.ID);
		}

		public DateTime LastPunchForUser(EntityIdentifier employeeID, out PunchStatus status, RealtimeEmployeeInquiry inquiry)
		{
			RealtimeEmployeeInquiry current = GetRealtimeEmployeeDetails(employeeID);
			status = current.LastPunchType;
			return current.LastPunchTime;
		}

		/// <summary>Null when the employee has not punched.</summary>
		public WorkedHours GetWorkedHoursByID(EntityIdentifier employeeID)
		{
			return GetRealtimeEmployeeDetails(employeeID).WorkedHours;
		}

		public IEmployeeBenefit[] GetEmployeeBenefitsByID(EntityIdentifier employeeID, RealtimeEmployeeInquiry inquiry)
		{
			lock (m_lock) return Copies(m_data.Benefits.Where(b => b.EmployeeID == employeeID.ID));
		}

		public string BenefitsTotalHoursForUser(EntityIdentifier employeeID, RealtimeEmployeeInquiry inquiry)
		{
			return GetEmployeeBenefitsByID(employeeID, inquiry).Sum(b => b.Hours).ToString("0.00", CultureInfo.CurrentCulture);
		}

		public void AddAmount(EntityIdentifier employeeID, decimal amount, int decimals, DateTime recordedOn)
		{
			lock (m_lock)
			{
				m_data.Amounts.Add(new Amount { EmployeeID = employeeID.ID, Value = amount, Decimals = decimals, RecordedOn = recordedOn });
				Save();
			}
		}

		/// <summary>The sum of the employee's amounts in the pay period of the latest one.</summary>
		public string TipsForUser(EntityIdentifier employeeID)
		{
			lock (m_lock)
			{
				Amount[] amounts = m_data.Amounts.Where(a => a.EmployeeID == employeeID.ID).ToArray();
				if (amounts.Length == 0)
				{
					return 0m.ToString("F2", CultureInfo.CurrentCulture);
				}
				DateTime periodStart = PeriodStart(amounts.Max(a => a.RecordedOn));
				Amount[] inPeriod = amounts.Where(a => a.RecordedOn >= periodStart).ToArray();
				return inPeriod.Sum(a => a.Value).ToString("F" + inPeriod.Max(a => a.Decimals), CultureInfo.CurrentCulture);
			}
		}

		#endregion

		#region Messages and audio

		public IEnumerable<IEnvironment> GetEnvironmentsByID(int environmentID)
		{
			lock (m_lock) return Copies(m_data.Environments.Where(e => e.EnvironmentID == environmentID));
		}

		public IMessageRange[] GetMessageRangesByEnvironmentID(int environmentID)
		{
			lock (m_lock) return Copies(m_data.MessageRanges.Where(r => r.EnvironmentID == environmentID));
		}

		public IAudioCue GetAudioCueByID(int audioCueID)
		{
			lock (m_lock)
			{
				AudioCue cue = m_data.AudioCues.FirstOrDefault(a => a.AudioCueID == audioCueID);
				return cue == null ? null : cue.Copy<AudioCue>();
			}
		}

		public IEnumerable<IAudioCue> GetAudioCues()
		{
			lock (m_lock) return Copies(m_data.AudioCues);
		}

		public IEnumerable<IMessage> GetMessageList()
		{
			lock (m_lock) return Copies(m_data.Messages);
		}

		public ICustomMessage[] GetCustomMessagesByID(EntityIdentifier employeeID, bool clockCreatedOnly, bool? inPunch)
		{
			lock (m_lock)
			{
				return Copies(m_data.CustomMessages.Where(m => (m.EmployeeID.ID == employeeID.ID || m.EmployeeID.ID == 0)
				                                               && (!clockCreatedOnly || m.ClockCreated)
				                                               && (!inPunch.HasValue || m.InPunch == inPunch)));
			}
		}

		/// <summary>Replaces the stored message with the same ID, or adds it under a new ID.</summary>
		public void AddOrUpdateCustomMessage(ICustomMessage message)
		{
			CustomMessage row = ((CustomMessage)message).Copy<CustomMessage>();
			lock (m_lock)
			{
				int index = m_data.CustomMessages.FindIndex(m => m.CustomMessageID == row.CustomMessageID);
				if (row.CustomMessageID != 0 && index >= 0)
				{
					m_data.CustomMessages[index] = row;
				}
				else
				{
					row.CustomMessageID = m_data.CustomMessages.Count == 0 ? 1 : m_data.CustomMessages.Max(m => m.CustomMessageID) + 1;
					((CustomMessage)message).CustomMessageID = row.CustomMessageID;
					m_data.CustomMessages.Add(row);
				}
				Save();
			}
		}

		/// <summary>Stores the punches left; a message with none left is removed.</summary>
		public void UpdateOrDeleteCustomMessage(ICustomMessage message, int remaining)
		{
			lock (m_lock)
			{
				CustomMessage row = m_data.CustomMessages.FirstOrDefault(m => m.CustomMessageID == message.CustomMessageID);
				if (row == null)
				{
					return;
				}
				if (remaining <= 0)
				{
					m_data.CustomMessages.Remove(row);
				}
				else
				{
					row.Remaining = remaining;
				}
				Save();
			}
		}

		#endregion

		#region Fingerprints and faces

		public IFingerprintFMD[] GetAllFingerprintFMDs()
		{
			lock (m_lock) return Copies(m_data.Fingerprints);
		}

		public bool AddFingerprintFMDRow(EntityIdentifier employeeID, int savedIndex, int fingerID, string fmdXml, DateTime createdUtc, Guid id)
		{
			lock (m_lock)
			{
				if (m_data.Fingerprints.Any(f => f.ID == id))
				{
					return false;
				}
				m_data.Fingerprints.Add(new FingerprintFMD { ID = id, EmployeeID = employeeID.ID, SavedIndex = savedIndex, FingerID = fingerID, FMDString = fmdXml });
				Save();
				return true;
			}
		}

		public bool UpdateFingerprintFMD(IFingerprintFMD fmd)
		{
			lock (m_lock)
			{
				int index = m_data.Fingerprints.FindIndex(f => f.ID == fmd.ID);
				if (index < 0)
				{
					return false;
				}
				m_data.Fingerprints[index] = ((FingerprintFMD)fmd).Copy<FingerprintFMD>();
				Save();
				return true;
			}
		}

		public bool DeleteFingerprintFMD(IFingerprintFMD fmd)
		{
			lock (m_lock)
			{
				bool removed = m_data.Fingerprints.RemoveAll(f => f.ID == fmd.ID) > 0;
				Save();
				return removed;
			}
		}

		public IFaceIdTemplate[] GetAllFaceIdTemplates()
		{
			lock (m_lock) return Copies(m_data.FaceTemplates);
		}

		/// <summary>Stores the template under a new ID, which is also set on the given template.</summary>
		public bool AddFaceIdTemplate(IFaceIdTemplate template)
		{
			FaceIdTemplate row = ((FaceIdTemplate)template).Copy<FaceIdTemplate>();
			lock (m_lock)
			{
				row.FaceIdTemplateID = m_data.FaceTemplates.Count == 0 ? 1 : m_data.FaceTemplates.Max(t => t.FaceIdTemplateID) + 1;
				((FaceIdTemplate)template).FaceIdTemplateID = row.FaceIdTemplateID;
				m_data.FaceTemplates.Add(row);
				Save();
				return true;
			}
		}

		/// <summary>notifyHost: see UpdateSystemInfo; every change is saved at once.</summary>
		public bool UpdateFaceIdTemplate(IFaceIdTemplate template, bool notifyHost)
		{
			lock (m_lock)
			{
				int index = m_data.FaceTemplates.FindIndex(t => t.FaceIdTemplateID == template.FaceIdTemplateID);
				if (index < 0)
				{
					return false;
				}
				m_data.FaceTemplates[index] = ((FaceIdTemplate)template).Copy<FaceIdTemplate>();
				Save();
				return true;
			}
		}

		public bool DeleteFaceIdTemplate(IFaceIdTemplate template)
		{
			lock (m_lock)
			{
				bool removed = m_data.FaceTemplates.RemoveAll(t => t.FaceIdTemplateID == template.FaceIdTemplateID) > 0;
				Save();
				return removed;
			}
		}

		#endregion

		#region Host

		/// <summary>The host's service address: the appSettings key "HostAddress" (a URL), or empty.</summary>
		public string GetWebServiceAddress()
		{
			return m_hostAddress;
		}

		/// <summary>A new host address, kept as the "HostAddress" setting of the program's configuration file.</summary>
		public void SetWebServiceAddress(string address)
		{
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			config.AppSettings.Settings.Remove(HostAddressKey);
			config.AppSettings.Settings.Add(HostAddressKey, address);
			config.Save(ConfigurationSaveMode.Modified);
			m_hostAddress = address;
		}

		/// <summary>The host's service answers (GET {HostAddress}/ping).</summary>
		public bool TestHostedMode()
		{
			return HostAnswers("ping");
		}

		/// <summary>The host knows this terminal's serial number (GET {HostAddress}/terminals/{serial}).</summary>
		public bool DoesTerminalExist()
		{
			return HostAnswers("terminals/" + Uri.EscapeDataString(GetSystemInfo().DeviceSerialNumber ?? string.Empty));
		}

		private bool HostAnswers(string relativeUrl)
		{
			try
			{
				using (HttpWebResponse response = (HttpWebResponse)HostSyncService.Request(this, relativeUrl, "GET", null))
				{
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (WebException)
			{
				return false;
			}
			catch (UriFormatException)
			{
				return false;
			}
		}

		#endregion
	}
}
