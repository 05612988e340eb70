/*
 * Exposes an object array as a one-dimensional table. It is built either from explicit column
 * names or from an orientation, where vertical gives one column and horizontal gives one column
 * per element.
 */
namespace Aspose.Cells 
{
	class CellsObjectArray1DTable : CellsArray1DTable 
	{
		readonly object[] m_DataSource;
		internal CellsObjectArray1DTable(object[] dt, string[] columnNames)
			: base(columnNames)
		{
			m_DataSource = dt;
		}

		internal CellsObjectArray1DTable(object[] dt, bool isVertical)
			: base(isVertical ? 1 : dt.Length)
		{
			m_DataSource = dt;
		}

		internal override int ArrayLength
		{
			get{return m_DataSource.Length;}
		}

		internal override object getArrayItem(int index)
		{
			return m_DataSource[index];
		}
	}
}
