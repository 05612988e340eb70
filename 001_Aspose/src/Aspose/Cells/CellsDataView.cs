using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
namespace Aspose.Cells 
{
	class CellsDataView : ICellsDataTable 
	{
		internal string[] m_Columns;
		internal DataView m_DataSource;
		DataRowView m_DataRow;
		IEnumerator m_Enumerator;
		internal CellsDataView(DataView dt)
		{
			m_DataSource = dt;
			// Columns come from the underlying table; the view filters and sorts rows only.
			m_Columns = new string[dt.Table.Columns.Count];
			for (int i = 0; i < dt.Table.Columns.Count; i++)
			{
				m_Columns[i] = dt.Table.Columns[i].ColumnName;
			}
			// The view enumerator yields DataRowView items in the view's sort and filter order.
			m_Enumerator = m_DataSource.GetEnumerator();
		}
		/// <summary>
		/// Get this object columns.
		/// </summary>
		public string[] Columns
		{
			get{return m_Columns;}
		}

		/// <summary>
		/// Get this object records count.
		/// </summary>
		public int Count
		{
			// Counts only the rows the view exposes, which can be fewer than the table holds.
			get{return m_DataSource.Count;}
		}

		/// <summary>
		/// Set current object point to the first record.
		/// </summary>
		public void BeforeFirst()
		{
			m_Enumerator = m_DataSource.GetEnumerator();
			// Cleared so the indexers fail until Next has returned true.
			m_DataRow = null;
		}

		/// <summary>
		/// Get this columns value of current record point. Index from 0.
		/// </summary>
		public object this[int index]
		{
			get
			{ return m_DataRow[index];}
		}

		/// <summary>
		/// Get this columns value of current record point.
		/// </summary>
		public object this[string columnName]
		{
			get
			{ return m_DataRow[columnName];}
		}

		/// <summary>
		/// Moves the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>Returns true if the enumerator was successfully advanced to the next element; 
		/// false if the enumerator has passed the end of the collection.</returns>
		public bool Next()
		{
			if (m_Enumerator == null) return false;
			else if (m_Enumerator.MoveNext())
			{
				// Cached so the indexers need no cast on every read.
				m_DataRow = (DataRowView)m_Enumerator.Current;
				return true;
			}
			return false;
		}
	}
}
