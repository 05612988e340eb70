using Aspose.Cells.Internal.Porting;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Aspose.Cells 
{
    /// <summary>
    ///  Lazy mode. The 2-dimensional list object can be imported to quickly generate a worksheet.
    /// </summary>
    class CellsList2DTable : ICellsDataTable 
    {
        internal string[] m_Columns;
        internal ICollection m_DataSource;
        IEnumerator m_IEnumerator;
        internal System.Collections.Hashtable map;
        internal object[] current;
        /// <summary>
        /// When set, the first element of the list is the header row and never a data row.
        /// </summary>
        private bool HasHeader;
        /// <summary>
        /// 2-Dimensional list constructor. 
        /// 2 dimensional list table object can quickly import dataset into worksheet.
        /// </summary>
        internal CellsList2DTable(ICollection list, object[] v, bool isHeader)
        {
            // Must be set before BeforeFirst, which skips the header only when this flag is true.
            this.HasHeader = isHeader;
            m_DataSource = list;
            BeforeFirst();
            m_Columns = new string[v.Length];
            map = new Hashtable();
            for (int i = 0; i < v.Length; i++)
            {
                // Generated names are one-based: "Column 1", "Column 2" and so on.
                m_Columns[i] = isHeader ? v[i].ToString() : "Column " + PalFormatter.IntToStr(i + 1);
                // Maps a column name to its index; with duplicate names the later index wins.
                map[m_Columns[i]] = i;
            }
        }

        internal CellsList2DTable(ICollection list, ICollection v, bool isHeader)
        {
            this.HasHeader = isHeader;
            m_DataSource = list;
            BeforeFirst();
            m_Columns = new string[v.Count];
            map = new Hashtable();
            if (isHeader)
            {
                int i = 0;
                foreach (var o in v)
                {
                    // A null header cell falls back to a generated one-based name.
                    m_Columns[i] = o == null ? "Column " + PalFormatter.IntToStr(i + 1) : o.ToString();
                    map[m_Columns[i]] = i;
                    i++;
                }
            }
            else
            {
                for (int i = 0; i < v.Count; i++)
                {
                    m_Columns[i] = "Column " + PalFormatter.IntToStr(i + 1);
                    map[m_Columns[i]] = i;
                }
            }
            
        }
        /// <summary>
        /// Get this columns of the 2-dimensional list
        /// </summary>
        public string[] Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Get this 2-Dimensional list records count.
        /// </summary>
        public int Count
        {
            get 
            {
                // The header row is excluded: 11 elements with a header give 10 records.
                return HasHeader ? m_DataSource.Count - 1 : m_DataSource.Count; 
            }
        }
        /// <summary>
        /// Set current object point to the first record.
        /// </summary>
        public void BeforeFirst()
        {
            m_IEnumerator = m_DataSource.GetEnumerator();
            if (HasHeader)
            {
                // Consumes the header row so the first Next lands on the first data row.
                m_IEnumerator.MoveNext();
            }
        }

        /// <summary>
        /// Get specified column index value of the 2-Dimensional list
        /// </summary>
        public object this[int index]
        {
            get { return current[index]; }
        }

        /// <summary>
        /// Get specified column value of the 2-Dimensional list
        /// </summary>
        public object this[string columnName]
        {
            get 
            { 
                var index = map[columnName];
                // An unknown column name yields null.
                return index == null ? null : this[(int)index]; 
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
            bool ret = m_IEnumerator.MoveNext();
            if (ret)
            {
                // Each element must be an object[], used as is, or an ICollection, copied in its
                // enumeration order.
                object[] data = m_IEnumerator.Current as object[];
                if (data == null)
                {
                    ICollection ic = m_IEnumerator.Current as ICollection;
                    data = new object[ic.Count];
                    ic.CopyTo(data, 0);
                }
                // Kept after Next returns false, so the last row stays readable until the next
                // call.
                this.current = data;
            }
            return ret;
        }
    }
}
