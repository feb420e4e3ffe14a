namespace CT7x.Fingerprint
{
    using System;
	using System.Collections.Generic;
    using System.Linq;
    using OpenNETCF;
    using OpenNETCF.IoC;

	using PC600.Infrastructure.BusinessEntities;
    using PC600.Infrastructure.Constants;
	using PC600.Infrastructure.Services;

	/// <summary>
	/// Caches every template once, then splits the live ones into one collection per security
	/// level; any write sets m_cacheAll to null so the next read reloads from the data store.
	/// </summary>
	public class FingerprintStorageService
	{
		TemplateCollection[] m_cacheBySecurityLevel;
		TemplateCollection m_cacheAll;
        private Dictionary<int, bool> m_dictEmployeeDisable = new Dictionary<int, bool>();
		private IDataService DataService;

        public FingerprintStorageService()
        {
            DataService = RootWorkItem.Items.Get("item:LOCAL_DATA_STORE") as IDataService;
        }


        [EventSubscription("event:FingerTemplatesChanged", ThreadOption.UserInterface)]
        public void OnFingerTemplatesChanged(object sender, EventArgs e)
        {
            m_cacheAll = null;
        }

		/// <summary>
		/// Reuses an existing row so re-enrolling a slot does not add a second record for the same
		/// slot.
		/// </summary>
		public void StoreFingerprintFMD(IFingerprintFMD existingFmd, int fingerID, DPUruNet.Fmd fingerFMD)
		{
			// Set the finger as not deleted whilst we have it handy
			existingFmd.IsDeleted = false;

			// Update everything else
			existingFmd.FingerID = fingerID;
			existingFmd.FMDString = DPUruNet.Fmd.SerializeXml(fingerFMD);

			DataService.UpdateFingerprintFMD(existingFmd);
			m_cacheAll = null;
		}

        /// <summary>
        /// Looks for a soft-deleted row in the same saved slot before adding, so re-enrolling a
        /// deleted finger overwrites it rather than duplicating it.
        /// </summary>
        public void StoreFingerprintFMD(EntityIdentifier employeeID, int savedIndex, int fingerID, DPUruNet.Fmd fingerFMD)
        {
            IFingerprintFMD existingFmd = null;

            // We need to check for previously created deleted fingerprints so we don't create duplicates
            var fingerprints = GetTemplates(employeeID.ID);
            foreach (var fp in fingerprints)
            {
                if ((fp.IsDeleted) && (fp.SavedIndex == savedIndex))
                {
                    existingFmd = fp;
                    break;
                }
            }

			// If we have an existing deleted fingerprint in the same slot, then update otherwise add
            if (existingFmd != null)
            {
				existingFmd.IsDeleted = false;
                StoreFingerprintFMD(existingFmd, fingerID, fingerFMD);
            }
            else
            { 
				DataService.AddFingerprintFMDRow(employeeID, savedIndex, fingerID, DPUruNet.Fmd.SerializeXml(fingerFMD), DateTime.UtcNow, Guid.NewGuid());
            }

            m_cacheAll = null;
        }

        public void DeleteFingerprintsForUser(int employeeID)
        {
            var templates = GetTemplates(employeeID);
            // Deletion is soft: rows are flagged and updated, never removed, so a later enrollment
            // in the same slot can reuse them.
            foreach (var t in templates)
            {
                t.IsDeleted = true;
                UpdateFingerprintFMD(t);
                m_cacheAll = null;
            }
        }

        protected void RemoveFingerprintFMD(IFingerprintFMD fingerprintFmd)
        {
            DataService.DeleteFingerprintFMD(fingerprintFmd);
            m_cacheAll = null;
        }

        public bool UpdateFingerprintFMD(IFingerprintFMD fingerprintFmd)
        {
            return DataService.UpdateFingerprintFMD(fingerprintFmd);
        }

        /// <summary>
        /// Reads through the cache, so it reloads from the data store first if the cache was
        /// dropped.
        /// </summary>
        public IEnumerable<IFingerprintFMD> GetTemplates(int employeeID)
        {
            return (from t in Templates
                    where (t.EmployeeID == employeeID)      // using the cache - although this is linear
                    orderby t.FingerID
                    select t);
        }

        public TemplateCollection Templates
        {
            get
            {
                lock (this)
                {
                    if (m_cacheAll == null) UpdateCache();
                    return m_cacheAll;
                }
            }
        }

        /// <summary>
        /// Returns null for a level outside 1 to FINGERPRINT_SECURITY_LEVELS; callers must check
        /// for it.
        /// </summary>
        public TemplateCollection GetFmdsForSecurityLevel(int securityLevel)
        {
            lock (this)
            {
                if (m_cacheAll == null) UpdateCache();

                if ((securityLevel > 0) && (securityLevel <= FingerprintService.FINGERPRINT_SECURITY_LEVELS))
                {
                    return m_cacheBySecurityLevel[securityLevel - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// True for an employee with live templates who may not clock by fingerprint; false for
        /// any employee not in the dictionary.
        /// </summary>
        public bool GetDisabledStateForEmployee(int employeeID)
        {
            lock (this)
            {
                if (m_cacheAll == null) UpdateCache();
                if (!m_dictEmployeeDisable.ContainsKey(employeeID)) return false;
                return m_dictEmployeeDisable[employeeID];
            }
        }

        public void UpdateCacheBySecurityLevels()
        {
            lock (this)
            {
                // A write or a sync may have dropped the cache; reloading it also splits it by level.
                if (m_cacheAll == null)
                {
                    UpdateCache();
                    return;
                }

                m_cacheBySecurityLevel = new TemplateCollection[FingerprintService.FINGERPRINT_SECURITY_LEVELS];
                for (int i = 0; i < FingerprintService.FINGERPRINT_SECURITY_LEVELS; i++)
                {
                    m_cacheBySecurityLevel[i] = new TemplateCollection();
                }

                m_dictEmployeeDisable.Clear();

                // Deleted templates and templates whose employee no longer exists are left out of
                // every level, so they can never match.
                foreach (var fmd in m_cacheAll)
                {
                    if (!fmd.IsDeleted)
                    {
                        var employee = DataService.GetEmployeeByID(fmd.EmployeeID);
                        if (employee != null)
                        {
                            // Disabled: the employee may not clock by fingerprint.
                            m_dictEmployeeDisable[fmd.EmployeeID] =
                                (employee.SupportedUserValidationTypes & UserValidationTypes.Fingerprint) == 0;
                            var securityLevel = employee.FingerprintValidationThreshold;
                            // An employee threshold of 0, a negative one or one above 5 falls back to
                            // the default level 3.
                            if ((securityLevel > 0) && (securityLevel <= FingerprintService.FINGERPRINT_SECURITY_LEVELS))
                            {
                                m_cacheBySecurityLevel[securityLevel - 1].Add(fmd);
                            }
                            else
                            {
                                // The default
                                m_cacheBySecurityLevel[FingerprintService.FINGERPRINT_SECURITY_LEVEL_DEFAULT - 1].Add(fmd);
                            }
                        }
                    }
                }
            }
        }

        #region --- Cache ---

        private void UpdateCache()
		{
			// Locks the service itself, the same lock the sync handler and the readers take, so a
			// reload, a cache reset and a read do not overlap.
			lock (this)
			{
				m_cacheAll = new TemplateCollection();

				IFingerprintFMD[] list = DataService.GetAllFingerprintFMDs();
				foreach (IFingerprintFMD t in list)
				{
					// A template whose FMD cannot be read is left out, so it cannot stop the
					// others from loading.
					try
					{
						m_cacheAll.Add(t);
					}
					catch { }
				}
                UpdateCacheBySecurityLevels();
            }
		}

		[EventSubscription("event:UpdateRequired", ThreadOption.Caller)]
		public void UpdateRequiredHandler(object sender, GenericEventArgs<bool> updateStarting)
		{
			// Only the event that ends a sync (false) drops the cache; the start event is ignored.
			if (!updateStarting.Value)
			{
				lock (this)
				{
					// Force a cache update since a sync has just happened
					m_cacheAll = null;
				}
			}
		}

		[EventSubscription("event:FactoryResetRequested", ThreadOption.Caller)]
		private void AdminPresenter_FactoryResetRequested(object sender, EventArgs e)
		{
			// drop all fingerprint templates		
			DeleteAllTemplates();
		}

		public void DeleteAllTemplates()
		{
			TemplateCollection t = this.Templates;
			if (t != null)
			{
				// Removes rows outright rather than flagging them, so nothing is left to reuse
				// after a factory reset.
				foreach (IFingerprintFMD f in t)
					this.RemoveFingerprintFMD(f);
			}

			m_cacheAll = null;
			// Reloads at once so the per-level caches are empty rather than left holding stale
			// entries.
			UpdateCache();
		}

		#endregion
	}
}
