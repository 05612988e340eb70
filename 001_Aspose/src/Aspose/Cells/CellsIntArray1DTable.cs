/*
 * Exposes an int array as a one-dimensional table. It is built either from explicit column names
 * or from an orientation, where vertical gives one column and horizontal gives one column per
 * element.
 */
namespace Aspose.Cells 
{
	class CellsIntArray1DTable : CellsArray1DTable 
	{
		readonly int[] m_DataSource;
		internal CellsIntArray1DTable(int[] dt, string[] columnNames) 
			: base(columnNames)
		{
			m_DataSource = dt;
		}
		internal CellsIntArray1DTable(int[] dt, bool isVertical)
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
