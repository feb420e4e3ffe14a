/*
 * Caches employee lists read from the IDataService in RootWorkItem. It keeps a full list sorted by
 * last name and a list filtered for the supervisor passed to GetEmployees. Both lists are filled
 * lazily and cleared by RefreshEmployeeList. The first GetAllEmployees call also hooks
 * RefreshEmployeeList to the connectivity service's state-change and mode-change events.
 * GetEmployees filters only in hosted mode; otherwise it returns everyone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpenNETCF.IoC;

using PC600.Infrastructure.Services;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;

namespace CT7x.Shell.Services
{
    class EmployeeService
    {
        private IEmployee[] m_employeeList;
        private IEmployee[] m_AllEmployeeList;
        /// <summary>
        /// The supervisor the filtered list was built for. It is Guid.Empty until a call sets it,
        /// and again after a non-hosted build.
        /// </summary>
        private Guid m_currentSupervisorGuid;

        private IConnectivityService m_connectivityService;

        public EmployeeService()
        {
        }

        private IDataService DataService { get { return OpenNETCF.IoC.RootWorkItem.Services.Get<IDataService>(); } }

        public void RefreshEmployeeList()
        {
            m_employeeList = null;
            m_AllEmployeeList = null;
        }

        public int TotalEmployees
        {
            get 
            {
                if (m_employeeList == null)
                {
                    // -1 means the filtered list has not been built since the last refresh.
                    // Filling only the full list does not change this value.
                    return -1;
                }
                return m_employeeList.Length;
            }
        }

        protected IEnumerable<IEmployee> GetAllEmployees()
        {
            if (m_connectivityService == null)
            {
                // Subscription happens once, on the first call, and the handlers are not removed
                // anywhere in this class.
                m_connectivityService = OpenNETCF.IoC.RootWorkItem.Services.Get<IConnectivityService>();

                // If we change connectivity state we need to refresh any lists we may have JIT cached
                // This ensures the lists are always up to date
                m_connectivityService.ConnectionStateChanged += (d, e) => RefreshEmployeeList();
                m_connectivityService.ConnectionModeChanged += (d, e) => RefreshEmployeeList();
            }

            if (m_AllEmployeeList == null)
            {
                var employees = DataService.GetEmployeeList();
                // Sorted once by LastName here. A filtered list built from this one is sorted
                // again below.
                m_AllEmployeeList = (from e in employees orderby e.LastName select e).ToArray();
            }
            return m_AllEmployeeList;
        }

        public IEnumerable<IEmployee> GetEmployees(Guid supervisorID)
        {
            // A different supervisor drops the filtered list. In non-hosted mode the ID is reset
            // to Guid.Empty below, so a later call with supervisor X again differs and rebuilds
            // the list each time.
            if (!m_currentSupervisorGuid.Equals(supervisorID))
            {
                m_employeeList = null;
                m_currentSupervisorGuid = supervisorID;
            }

            if (m_AllEmployeeList == null)
            {
                // Called for its side effects: it fills m_AllEmployeeList and subscribes to the
                // events. The returned sequence is not used.
                GetAllEmployees();
            }

            if (m_employeeList == null)
            {
                var info = DataService.GetSystemInfo();
                if (info.IsHostedMode)
                {
                    if (supervisorID.Equals(Guid.Empty))
                    {
                        m_employeeList = m_AllEmployeeList;
                    }
                    else
                    {
                        var superviseeIDs = DataService.GetSupervisedEmployees(supervisorID);
                        List<IEmployee> list = new List<IEmployee>();
                        foreach (IEmployee emp in m_AllEmployeeList)
                        {
                            // Keeps employees whose GUID appears among the supervisor's
                            // supervisees. An ID in that set with no match in the full list adds
                            // nothing.
                            if (superviseeIDs.Contains(emp.GUID))
                            {
                                list.Add(emp);
                            }
                        }
                        m_employeeList = (from e in list orderby e.LastName select e).ToArray();
                    }
                }
                else
                {
                    // Stuff all employees into supervisees
                    m_employeeList = m_AllEmployeeList;
                    m_currentSupervisorGuid = Guid.Empty;
                }
            }
            return m_employeeList;
        }
    }
}
