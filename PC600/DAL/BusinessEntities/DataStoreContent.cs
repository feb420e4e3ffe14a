/*
 * Holds the whole terminal store as one object graph, which XmlSerializer reads and writes under
 * the root element DataStore. DataService keeps a single instance in memory. It loads it at start
 * and after a factory reset, changes its lists in place, and serializes all of it again after
 * every change.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PC600.Infrastructure.BusinessEntities;

namespace PC600.DAL.BusinessEntities
{
	/// <summary>Every table of the terminal's data store, as saved in its XML file.</summary>
	[XmlRoot("DataStore")]
	public class DataStoreContent
	{
		/// <summary>
		/// Every list, and SystemInfo, starts non-null. A table with no element in the file
		/// therefore comes back empty rather than null, and DataService's Where, Any and Max calls
		/// on it do not fail.
		/// </summary>
		public DataStoreContent()
		{
			SystemInfo = new SystemInfo();
			EmployeeClasses = new List<EmployeeClass>();
			PayClasses = new List<PayClass>();
			Departments = new List<Department>();
			EmployeeTypes = new List<EmployeeType>();
			Environments = new List<EnvironmentSetting>();
			MessageRanges = new List<MessageRange>();
			AudioCues = new List<AudioCue>();
			Messages = new List<CannedMessage>();
			CustomMessages = new List<CustomMessage>();
			Employees = new List<Employee>();
			SupervisedEmployees = new List<SupervisorAssignment>();
			Overrides = new List<SupervisorOverride>();
			Punches = new List<Punch>();
			Amounts = new List<Amount>();
			Benefits = new List<EmployeeBenefit>();
			EventLog = new List<EventLogItem>();
			Fingerprints = new List<FingerprintFMD>();
			FaceTemplates = new List<FaceIdTemplate>();
		}

		public SystemInfo SystemInfo { get; set; }
		/// <summary>
		/// Company is not created by the constructor, so it stays null when the file has no Company
		/// element; GetCompany checks for this and returns null.
		/// </summary>
		public Company Company { get; set; }
		public List<EmployeeClass> EmployeeClasses { get; set; }
		public List<PayClass> PayClasses { get; set; }
		public List<Department> Departments { get; set; }
		public List<EmployeeType> EmployeeTypes { get; set; }
		public List<EnvironmentSetting> Environments { get; set; }
		public List<MessageRange> MessageRanges { get; set; }
		public List<AudioCue> AudioCues { get; set; }
		public List<CannedMessage> Messages { get; set; }
		public List<CustomMessage> CustomMessages { get; set; }
		public List<Employee> Employees { get; set; }
		public List<SupervisorAssignment> SupervisedEmployees { get; set; }
		public List<SupervisorOverride> Overrides { get; set; }
		public List<Punch> Punches { get; set; }
		public List<Amount> Amounts { get; set; }
		public List<EmployeeBenefit> Benefits { get; set; }
		public List<EventLogItem> EventLog { get; set; }
		public List<FingerprintFMD> Fingerprints { get; set; }
		public List<FaceIdTemplate> FaceTemplates { get; set; }
	}
}
