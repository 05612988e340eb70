using System;
using System.Data;

namespace Aspose.Cells 
{
	/// <summary>
	/// Export objects for DataTable.
	/// </summary>

	class  CellsDataTable : ICellsDataTable 
	{
		internal string[] m_Columns;
		internal DataTable m_DataSource;
		DataRow m_DataRow;
		/// <summary>
		/// -1 means before the first row; Next increments before reading, so the first call lands
		/// on row 0.
		/// </summary>
		int m_Y = -1;

		/// <summary>
		/// DataTable constructor. To rapidly import data from DataTable.
		/// </summary>
		/// <param name="dt"></param>
		public CellsDataTable(DataTable dt)
		{
			m_DataSource = dt;
			m_Columns = new string[dt.Columns.Count];
			for (int i = 0; i < dt.Columns.Count; i++)
			{
				m_Columns[i] = dt.Columns[i].ColumnName;
			}
		}

		/// <summary>
		/// Get this object columns.
		/// </summary>
		public string[] Columns
		{
			get{return m_Columns;}
		}

		/// <summary>
		/// Get this objects recrods count.
		/// </summary>
		public int Count
		{
			get{return m_DataSource.Rows.Count;}
		}

		/// <summary>
		/// Set current object point to the first record.
		/// </summary>
		public void BeforeFirst()
		{
			m_Y = -1;
			// The indexers dereference m_DataRow, so they fail until Next has returned true.
			m_DataRow = null;
		}

		/// <summary>
		/// Get this columns value of current record point.
		/// </summary>
		public object this[int index]
		{
			get{return m_DataRow[index];}
		}

		/// <summary>
		/// Get this columns value of current record point.
		/// </summary>
		public object this[string columnName]
		{
			get{return m_DataRow[columnName];}
		}

		/// <summary>
		/// Moves the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>Returns true if the enumerator was successfully advanced to the next element; 
		/// false if the enumerator has passed the end of the collection.</returns>
		public bool Next()
		{  
			m_Y++;
			// Rows.Count is read on every call, so rows added to the table during iteration are
			// also visited.
			if (m_Y < m_DataSource.Rows.Count)
			{
				// After the end m_Y keeps growing, so later calls keep returning false until
				// BeforeFirst.
				m_DataRow = m_DataSource.Rows[m_Y];
				return true;
			}
			return false;
		}
	}
}
