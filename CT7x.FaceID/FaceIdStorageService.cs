/*
 * Caches the face templates held by the local data store and builds one matcher cell for each
 * employee who has an active template. UpdateCache loads every record into m_cacheAll. It then
 * picks one non-deleted template per employee, preferring a locked one, for m_cacheActive, and
 * makes a parallel FaceTemplateCell list with running indexes. Writes go to the data service and
 * set m_cacheAll to null, which is the shared signal that makes the next property read rebuild all
 * three lists. Two subscribed events either clear the cache or permanently delete every template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CT7x.FaceID;
using FaceID;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Services;
using OpenNETCF.IoC;
using OpenNETCF;

namespace CT7x.FaceID
{
    public class FaceIdStorageService
    {
        /// <summary>
        /// Resolved with "as", so it is null if the container item is not an IDataService, and
        /// every store call then throws.
        /// </summary>
        private IDataService DataService;
        /// <summary>
        /// Every loaded record, including soft-deleted ones; null means stale and triggers a reload
        /// on the next property read.
        /// </summary>
        private List<IFaceIdTemplate> m_cacheAll;
        /// <summary>
        /// Cells built for m_cacheActive, with cell k matching m_cacheActive[k]; the old cells are
        /// disposed on each rebuild.
        /// </summary>
        private List<FaceTemplateCell> m_cacheFTC = null;
        /// <summary>
        /// At most one non-deleted template per employee, in the order each employee first appears
        /// in the store.
        /// </summary>
        private List<IFaceIdTemplate> m_cacheActive;

        public FaceIdStorageService()
        {
            DataService =
                OpenNETCF.IoC.RootWorkItem.Items.Get("item:LOCAL_DATA_STORE") as IDataService;
        }

        /// <summary>
        /// Unlike FaceIdRecords this includes deleted and duplicate records, which is what the
        /// lookups and deletes need.
        /// </summary>
        protected List<IFaceIdTemplate> FaceIdAll
        {
            get
            {
                if (m_cacheAll == null)
                    UpdateCache();

                return m_cacheAll;
            }
        }

        public List<IFaceIdTemplate> FaceIdRecords
        {
            get
            {
                if (m_cacheAll == null)
                    UpdateCache();

                return m_cacheActive;
            }
        }

        /// <summary>
        /// Holds one matcher cell per entry of FaceIdRecords, in the same order. Like the other
        /// lists it rebuilds after any write, which clears m_cacheAll.
        /// </summary>
        public List<FaceTemplateCell> TemplateCells
        {
            get
            {
                if (m_cacheAll == null)
                    UpdateCache();

                return m_cacheFTC;
            }
        }

        public bool StoreTemplate(IFaceIdTemplate template)
        {
            // These lookups read every non-deleted template, so for someone with both kinds each
            // is found and updated rather than added again.
            IFaceIdTemplate lockedTemplate =
                this.GetTemplateByLockedState(template.EmployeeID, true);
            IFaceIdTemplate unlockedTemplate =
                this.GetTemplateByLockedState(template.EmployeeID, false);

            // Only a record with the same lock state is replaced; storing a locked template for
            // someone who has only an unlocked one adds a second record, and the rebuild then
            // matches on the locked one.
            if (template.IsLocked)
            {
                if (lockedTemplate != null)
                {
                    lockedTemplate.FaceNumber = template.FaceNumber;
                    lockedTemplate.Flags = template.Flags;
                    lockedTemplate.IsLocked = template.IsLocked;
                    lockedTemplate.Template = template.Template;
                    // Clearing the cache before the write means the next read reloads the store
                    // even if the write fails.
                    m_cacheAll = null;
                    return DataService.UpdateFaceIdTemplate(lockedTemplate, true);
                }
                else
                {
                    m_cacheAll = null;
                    return DataService.AddFaceIdTemplate(template);
                }
            }
            else
            {
                if (unlockedTemplate != null)
                {
                    unlockedTemplate.FaceNumber = template.FaceNumber;
                    unlockedTemplate.Flags = template.Flags;
                    unlockedTemplate.IsLocked = template.IsLocked;
                    unlockedTemplate.Template = template.Template;
                    m_cacheAll = null;
                    return DataService.UpdateFaceIdTemplate(unlockedTemplate, true);
                }
                else
                {
                    m_cacheAll = null;
                    return DataService.AddFaceIdTemplate(template);
                }
            }
        }

        public bool UpdateTemplate(IFaceIdTemplate template)
        {
            // The cache is cleared after the write whatever it returns, so a failed write also
            // forces a reload.
            bool ret = DataService.UpdateFaceIdTemplate(template, true);
            m_cacheAll = null;
            return ret;
        }

        /// <summary>
        /// Returns the first match in store load order, or null if there is none.
        /// </summary>
        public IFaceIdTemplate GetTemplateByLockedState(int employeeID, bool LockedState)
        {
            IEnumerable<IFaceIdTemplate> items = FaceIdAll.Where(t => (t.EmployeeID == employeeID) && (t.IsLocked == LockedState) && !t.IsDeleted);
            if (items == null)
                return null;

            return items.FirstOrDefault();
        }

        public IFaceIdTemplate GetTemplate(int employeeID, bool deletedRecordOK)
        {
            IEnumerable<IFaceIdTemplate> items;

            // The deleted-record path searches every record; the other path searches
            // FaceIdRecords, which holds at most one entry per employee.
            if (deletedRecordOK)
                items = FaceIdAll.Where(t => (t.EmployeeID == employeeID));
            else
                items = FaceIdRecords.Where(t => (t.EmployeeID == employeeID)).OrderByDescending(t => t.IsLocked);

            if (items != null)
            {
                // More than one match can only come from the deleted-record path; it pauses an
                // attached debugger and still returns the first match.
                if (items.Count() > 1)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();

                    return items.FirstOrDefault();
                }

                return items.FirstOrDefault();
            }

            return null;
        }

        protected void UpdateCache()
        {
            // Does nothing while the cache is current, so callers must null m_cacheAll first to
            // force a reload.
            if (m_cacheAll == null)
            {
                List<int> empIds = new List<int>();
                List<IFaceIdTemplate> activeTemplates = new List<IFaceIdTemplate>();

                IFaceIdTemplate[] templates = DataService.GetAllFaceIdTemplates();
                m_cacheAll = new List<IFaceIdTemplate>();
                m_cacheActive = new List<IFaceIdTemplate>();

                // Old cells are disposed before the list is replaced, and exceptions from Dispose
                // are ignored so one bad cell cannot stop the rebuild.
                if (m_cacheFTC != null)
                {
                    foreach (FaceTemplateCell ftc in m_cacheFTC)
                    {
                        try
                        {
                            ftc.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                m_cacheFTC = new List<FaceTemplateCell>();

                // Counts only the cells that are built, so indexes run 0, 1, 2… without gaps and
                // line up with m_cacheActive.
                int nIndex = 0;
                for (int i = 0; i < templates.Length; i++)
                {
                    IFaceIdTemplate template = templates[i];

                    m_cacheAll.Add(template);
                    if (template.IsDeleted == false)
                    {
                        activeTemplates.Add(template);
                        // empIds keeps the first-seen order of employees, which fixes the order of
                        // m_cacheActive and the cell indexes.
                        if (!empIds.Contains(template.EmployeeID))
                        {
                            empIds.Add(template.EmployeeID);
                        }
                    }
                }

                foreach (int empId in empIds)
                {
                    // Sorting on the bool puts locked (true) records first, and the stable sort
                    // keeps load order among equal ones. For example, if employee 3 has an
                    // unlocked record loaded first and a locked one later, the locked one is
                    // chosen.
                    IEnumerable<IFaceIdTemplate> items =
                        activeTemplates.Where(t => (t.EmployeeID == empId)).OrderByDescending(t => t.IsLocked);
                    if (items != null)
                    {
                        IFaceIdTemplate template = items.FirstOrDefault();
                        if (template != null)
                        {
                            FaceTemplateCell ftc = new FaceTemplateCell(nIndex++, template.FaceNumber, template.Template);
                            m_cacheActive.Add(template);
                            m_cacheFTC.Add(ftc);
                        }
                    }
                }
            }
        }

        [EventSubscription("event:UpdateRequired", ThreadOption.Caller)]
        public void UpdateRequiredHandler(object sender, GenericEventArgs<bool> updateStarting)
        {
            // Only a false value clears the cache; a true value is ignored.
            if (updateStarting.Value == false)
            {
                lock (this)
                {
                    m_cacheAll = null;
                }
            }
        }

        [EventSubscription("event:FactoryResetRequested", ThreadOption.Caller)]
        private void AdminPresenter_FactoryResetRequested(object sender, System.EventArgs e)
        {
            // A factory reset permanently removes every stored record, including soft-deleted
            // ones.
            DeleteAllTemplates();
        }

        public void SoftDelete(IEmployee emp)
        {
            // Deletes every active template of the employee, locked and unlocked, so none of them
            // is left to match.
            foreach (IFaceIdTemplate t in FaceIdAll.Where(f => (f.EmployeeID == emp.EmployeeID) && !f.IsDeleted).ToList())
            {
                t.IsDeleted = true;
                // Each call clears the cache; the list being iterated is a copy, so the loop is
                // unaffected.
                UpdateTemplate(t);
            }
        }

        protected void DeleteTemplatePermanently(IFaceIdTemplate f)
        {
            // Does not touch the cache, so the caller must clear m_cacheAll afterwards.
            DataService.DeleteFaceIdTemplate(f);
        }

        public void DeleteAllTemplates()
        {
            // Deletes every cached record, deleted ones included, and then reloads so the lists
            // and cells match the store.
            List<IFaceIdTemplate> items = FaceIdAll;
            if (items != null)
            {
                foreach (IFaceIdTemplate template in items)
                {
                    DeleteTemplatePermanently(template);
                }
            }
            m_cacheAll = null;
            UpdateCache();
        }
    }
}
