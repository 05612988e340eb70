using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells
{
    /// <summary>
    /// Representing object collections. These objects must have list attributes.
    /// </summary>	

    class CellsZalvetorObjects : ICellsDataTable
    {
        /// <summary>
        /// Set whenever the sample is not IDictionary&lt;string, object&gt;; the indexers then cast
        /// every row to Hashtable.
        /// </summary>
        bool _isHashtable;
        internal string[] m_Columns;
        internal ICollection m_DataSource;
        IEnumerator m_IEnumerator;
        internal CellsZalvetorObjects(System.Collections.ICollection list,  object v)
        {
            m_DataSource = list;
            // Column names come only from the sample item v, so every row should carry the same
            // keys.
            IDictionary<string, object> idic = v as IDictionary<string, object>;
            if (idic != null)
            {
                ICollection<string> cc = idic.Keys;
                m_Columns = new string[cc.Count];
                int j = 0;

                // Columns follow the dictionary's own key enumeration order.
                foreach (string key in cc)
                {
                    m_Columns[j] = key;
                    j++;
                }
            }
            else
            {
                Hashtable htable = v as Hashtable;
                if (htable != null)
                {
                    List<string> list2 = new List<string>();
                    int j = 0;
                    // Hashtable key enumeration order is not insertion order, so column order here
                    // follows the table's internal layout.
                    foreach (object key in htable.Keys)
                    {
                        // A null key is named "Column" plus a counter that advances only for null
                        // keys, e.g. Column0.
                        list2.Add(key == null?"Column" + (j++) : key.ToString());
                    }
                    m_Columns = list2.ToArray();
                }
                _isHashtable = true;
            }
            // Created here so Next can be called without BeforeFirst.
            m_IEnumerator = m_DataSource.GetEnumerator();
        }
        /// <summary>
        /// Get this object columns.
        /// </summary>
        public string[] Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Get this object records count, 
        /// </summary>
        public int Count
        {
            get { return m_DataSource.Count; }
        }
        /// <summary>
        /// Set current object point to the first record
        /// </summary>
        public void BeforeFirst()
        {
            m_IEnumerator = m_DataSource.GetEnumerator();
        }

        /// <summary>
        /// Get the value of the specified column. index from 0
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (_isHashtable)
                {
                    // A Hashtable row returns null for a missing key.
                    return ((Hashtable)m_IEnumerator.Current)[m_Columns[index]];
                }
                else return ((IDictionary<string, object>)m_IEnumerator.Current)[m_Columns[index]];
            }
        }

        /// <summary>
        /// Gets the value stored in the specified column.
        /// </summary>
        public object this[string columnName]
        {
            get
            {
                if (_isHashtable)
                {
                    return ((Hashtable)m_IEnumerator.Current)[columnName];
                }
                else return ((IDictionary<string, object>)m_IEnumerator.Current)[columnName];
            }
        }

        /// <summary>
        /// Moves the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>Returns true if the enumerator was successfully advanced to the next element; 
        /// false if the enumerator has passed the end of the collection.</returns>
        public bool Next()
        {
            if (m_IEnumerator == null) return false;
            else return m_IEnumerator.MoveNext();
        }
    }
}
