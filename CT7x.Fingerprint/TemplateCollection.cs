/*
 * Holds fingerprint records together with their parsed FMDs in two parallel lists, so that an
 * index from matching against FMDs selects the matching record. Add parses before appending so
 * that both lists stay the same length.
 */
namespace CT7x.Fingerprint
{
    using System.Collections.Generic;
    using DPUruNet;
    using PC600.Infrastructure.BusinessEntities;

    public class TemplateCollection : IEnumerable<IFingerprintFMD>
    {
        private object m_syncRoot;
        private List<IFingerprintFMD> m_list;
        /// <summary>
        /// Entry i is the FMD parsed from m_list[i]'s FMDString.
        /// </summary>
        private List<Fmd> m_fmdList;

        /// <summary>
        /// Initializes a new instance of the TemplateCollection class.
        /// </summary>
        public TemplateCollection()
        {
            m_syncRoot = new object();
            m_list = new List<IFingerprintFMD>();
            m_fmdList = new List<Fmd>();
        }

        /// <summary>
        /// Reads without taking the lock.
        /// </summary>
        public IFingerprintFMD this[int index]
        {
            get
            {
                return m_list[index];
            }
        }

        public void Add(IFingerprintFMD template)
        {
            lock (m_syncRoot)
            {
                // Deserializing first means a malformed FMDString throws before either list
                // grows, so the two stay aligned.
                Fmd fmd = Fmd.DeserializeXml(template.FMDString);
                m_list.Add(template);
                m_fmdList.Add(fmd);
            }
        }

        public void AddRange(IEnumerable<IFingerprintFMD> list)
        {
            lock (m_syncRoot)
            {
                foreach (var item in list)
                {
                    this.Add(item);
                }
            }
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, in the same order as the indexer.
        /// </summary>
        public IEnumerable<Fmd> FMDs
        {
            get
            {
                return m_fmdList;
            }
        }

        /// <summary>
        /// Matches by reference and removes the entry at the same index from both lists.
        /// </summary>
        public void Remove(IFingerprintFMD template)
        {
            lock (m_syncRoot)
            {
                for (int i = 0; i < m_list.Count; i++)
                {
                    if (template == m_list[i])
                    {
                        m_list.RemoveAt(i);
                        m_fmdList.RemoveAt(i);
                    }
                }
            }
        }

        #region IEnumerable<IFingerprintFMD> Members

        /// <summary>
        /// Only obtaining the enumerator is locked; iteration then walks the live list.
        /// </summary>
        public IEnumerator<IFingerprintFMD> GetEnumerator()
        {
            IEnumerator<IFingerprintFMD> enumerator = null;
            lock (m_syncRoot)
            {
                enumerator = m_list.GetEnumerator();
            }
            return enumerator;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
