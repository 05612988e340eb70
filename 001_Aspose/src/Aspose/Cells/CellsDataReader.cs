/*
 * Adapts a forward-only IDataReader to the ICellsDataTable interface. Column names come from the
 * reader's schema table, one schema row per field. Rows are read straight from the reader, and a
 * caller-given row count can cap how many are read.
 */
using System.Data;
namespace Aspose.Cells 
{
	class CellsDataReader : ICellsDataTable 
	{
		int m_Count;
		string[] m_Columns;
		IDataReader m_DataSource;
		int _Pos = -1;
		internal CellsDataReader(IDataReader dataReader, int rowCount)
		{
			m_DataSource = dataReader;
			m_Count = rowCount;
			DataTable datatable = dataReader.GetSchemaTable();
			m_Columns = new string[dataReader.FieldCount];
			for (int i = 0; i < m_Columns.Length; i++)
			{
				DataRow dr = datatable.Rows[i];
                m_Columns[i] = (string)dr["ColumnName"];
			}
		}
		public string[] Columns 
		{
			get{return m_Columns;}
		}
		public int Count 
		{
			get{return m_Count;}
		}
		public void BeforeFirst()
		{
			this._Pos = -1;
		}
		public object this[int index] 
		{
			get{return m_DataSource[index];}
		}
		public object this[string columnName]
		{
			get{return m_DataSource[columnName];}
		}
		/// <summary>
		/// If rowCount is below 1, rows are read until the reader runs out. Otherwise reading stops
		/// after rowCount rows. For example, with rowCount 3 the fourth call sees _Pos 3 and
		/// returns false without calling Read.
		/// </summary>
		public bool Next()
		{
			this._Pos++;
			if(m_Count < 1 || this._Pos < m_Count)
			{
				return m_DataSource.Read();
			}
			return false;
		}
	}
}
