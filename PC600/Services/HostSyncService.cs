using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using OpenNETCF;
using OpenNETCF.IoC;
using PC600.DAL.BusinessEntities;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>
	/// Sync with the host, asked for by Sync Now ("HostSyncImmediate") and, in hosted mode, after a
	/// fingerprint enrollment ("event:HostSyncRequired"). A sync downloads the host's departments,
	/// employees and their face templates (GET {HostAddress}/data, the tables in the shape of the
	/// store's file) into the store, an employee being the stored one with the same GUID or a new
	/// one, then sends the punches the host has not had (POST {HostAddress}/terminals/{serial}/punches).
	/// A failure is logged and published as "event:HostConnectionError" after the sync's finished
	/// event.
	/// </summary>
	public class HostSyncService
	{
		private static readonly XmlSerializer s_dataSerializer = new XmlSerializer(typeof(DataStoreContent));
		private static readonly XmlSerializer s_punchSerializer = new XmlSerializer(typeof(Punch[]), new XmlRootAttribute("Punches"));

		private readonly object m_syncLock = new object();
		private readonly IDataService m_dataService;
		private readonly ILogService m_logService;

		public HostSyncService(IDataService dataService, ILogService logService)
		{
			m_dataService = dataService;
			m_logService = logService;
		}

		[EventPublication("event:HostUpdateSyncStarted")]
		public event EventHandler HostUpdateSyncStarted;

		[EventPublication("event:HostUpdateSyncFinished")]
		public event EventHandler HostUpdateSyncFinished;

		/// <summary>True before the host's data goes into the store, false once it is in.</summary>
		[EventPublication("event:UpdateRequired")]
		public event EventHandler<GenericEventArgs<bool>> UpdateRequired;

		[EventPublication("event:HostConnectionError")]
		public event EventHandler HostConnectionError;

		/// <summary>The progress text of a running sync (for DownloadHostDataAlertView).</summary>
		public event EventHandler<GenericEventArgs<string>> SyncStatusChanged;

		[EventSubscription("HostSyncImmediate", ThreadOption.Caller)]
		public void OnHostSyncImmediate(object sender, EventArgs e)
		{
			BeginSync();
		}

		/// <summary>A change the host should have (a new fingerprint) is synced when the terminal works with a host.</summary>
		[EventSubscription("event:HostSyncRequired", ThreadOption.Caller)]
		public void OnHostSyncRequired(object sender, EventArgs e)
		{
			if (m_dataService.GetSystemInfo().IsHostedMode)
			{
				BeginSync();
			}
		}

		/// <summary>Syncs on a worker thread.</summary>
		public void BeginSync()
		{
			ThreadPool.QueueUserWorkItem(delegate { Sync(); });
		}

		/// <summary>
		/// Syncs now and returns whether it succeeded. A request while a sync runs is left to that
		/// sync (false, with no events).
		/// </summary>
		public bool Sync()
		{
			if (!Monitor.TryEnter(m_syncLock))
			{
				return false;
			}
			string failure = null;
			try
			{
				HostUpdateSyncStarted.Fire(this, EventArgs.Empty);
				DataStoreContent data;
				using (WebResponse response = Request(m_dataService, "data", "GET", null))
				using (Stream stream = response.GetResponseStream())
				{
					data = (DataStoreContent)s_dataSerializer.Deserialize(stream);
				}
				Status("Saving host data:\r\n" + data.Employees.Count + " employees");
				UpdateRequired.Fire(this, new GenericEventArgs<bool>(true));
				try
				{
					Store(data);
				}
				finally
				{
					UpdateRequired.Fire(this, new GenericEventArgs<bool>(false));
				}

				IPunch[] punches = m_dataService.GetUnsentPunches();
				if (punches.Length > 0)
				{
					Status("Sending " + punches.Length + "\r\npunches to the host");
					SendPunches(punches);
					m_dataService.MarkPunchesSent(punches);
				}
			}
			catch (Exception e)
			{
				if (!(e is WebException || e is InvalidOperationException || e is IOException || e is UriFormatException)) throw;
				failure = e.Message;
				m_logService.Log(LogZone.Error, "Host sync failed: " + failure);
			}
			finally
			{
				Monitor.Exit(m_syncLock);
				HostUpdateSyncFinished.Fire(this, EventArgs.Empty);
			}
			if (failure != null)
			{
				HostConnectionError.Fire(this, EventArgs.Empty);
			}
			return failure == null;
		}

		private void Status(string text)
		{
			SyncStatusChanged.Fire(this, new GenericEventArgs<string>(text));
		}

		/// <summary>
		/// The host's departments, and its employees: a stored employee with the same GUID is updated
		/// (keeping its ID on this terminal, and its fingerprint security level when the host gives
		/// none), another is added. An employee the store refuses (its PIN
		/// is taken, the terminal is full) is logged and skipped. An employee without an environment gets
		/// the global one.
		/// </summary>
		private void Store(DataStoreContent data)
		{
			foreach (Department department in data.Departments)
			{
				m_dataService.AddOrUpdateDepartment(department);
			}
			IEnvironment global = m_dataService.GetEnvironmentsByID(m_dataService.GetSystemInfo().GlobalEnvironmentID).FirstOrDefault();
			IEmployee[] stored = m_dataService.GetEmployeeList().ToArray();
			// The host's employee IDs and this terminal's, for the face templates.
			Dictionary<int, int> employeeIDs = new Dictionary<int, int>();
			foreach (Employee employee in data.Employees)
			{
				int hostID = employee.EmployeeID;
				if (employee.Environment == null)
				{
					((IEmployee)employee).Environment = global;
				}
				IEmployee existing = stored.FirstOrDefault(s => s.GUID == employee.GUID);
				EmployeeErrorType error;
				if (existing != null)
				{
					employee.EmployeeID = existing.EmployeeID;
					// The fingerprint security level is set on this terminal; the host gives none (0).
					if (employee.FingerprintValidationThreshold == 0)
					{
						employee.FingerprintValidationThreshold = existing.FingerprintValidationThreshold;
					}
					error = m_dataService.UpdateEmployee(employee);
				}
				else
				{
					string badgeNumber, pin;
					error = m_dataService.AddEmployee(employee, null, out badgeNumber, out pin);
				}
				if (error != EmployeeErrorType.Success)
				{
					m_logService.Log(LogZone.Warning, "Host employee " + employee.EmployeeNumber + " not stored: " + error);
				}
				else
				{
					employeeIDs[hostID] = employee.EmployeeID;
				}
			}
			StoreFaceTemplates(data.FaceTemplates, employeeIDs);
		}

		/// <summary>
		/// The host's face templates of the employees stored, each replacing the stored template of
		/// its employee with the same lock state, or added.
		/// </summary>
		private void StoreFaceTemplates(IEnumerable<FaceIdTemplate> templates, Dictionary<int, int> employeeIDs)
		{
			IFaceIdTemplate[] stored = m_dataService.GetAllFaceIdTemplates();
			foreach (FaceIdTemplate template in templates)
			{
				int employeeID;
				if (!employeeIDs.TryGetValue(template.EmployeeID, out employeeID))
				{
					continue;
				}
				template.EmployeeID = employeeID;
				IFaceIdTemplate existing = stored.FirstOrDefault(t => t.EmployeeID == employeeID && t.IsLocked == template.IsLocked && !t.IsDeleted);
				if (existing != null)
				{
					template.FaceIdTemplateID = existing.FaceIdTemplateID;
					m_dataService.UpdateFaceIdTemplate(template, false);
				}
				else
				{
					m_dataService.AddFaceIdTemplate(template);
				}
			}
		}

		private void SendPunches(IPunch[] punches)
		{
			string serial = m_dataService.GetSystemInfo().DeviceSerialNumber ?? string.Empty;
			using (MemoryStream content = new MemoryStream())
			{
				s_punchSerializer.Serialize(content, punches.Cast<Punch>().ToArray());
				using (Request(m_dataService, "terminals/" + Uri.EscapeDataString(serial) + "/punches", "POST", content.ToArray()))
				{
				}
			}
		}

		/// <summary>
		/// The host's answer to a request at the store's host address; a status other than success
		/// throws a WebException.
		/// </summary>
		internal static WebResponse Request(IDataService dataService, string relativeUrl, string method, byte[] content)
		{
			string address = dataService.GetWebServiceAddress();
			if (address.Length == 0)
			{
				throw new WebException("No host address is set.");
			}
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(address.TrimEnd('/') + "/"), relativeUrl));
			request.Method = method;
			request.Timeout = Math.Max(1000, dataService.GetSystemInfo().IsAvailableTimeout);
			if (content != null)
			{
				request.ContentType = "text/xml";
				request.ContentLength = content.Length;
				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(content, 0, content.Length);
				}
			}
			return request.GetResponse();
		}
	}
}
