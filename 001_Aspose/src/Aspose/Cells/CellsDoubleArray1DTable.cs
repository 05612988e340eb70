/*
 * Exposes a double array as a one-dimensional table through CellsArray1DTable. It is built either
 * from explicit column names or from an orientation, where vertical gives one column and
 * horizontal gives one column per element.
 */
namespace Aspose.Cells 
{
	class CellsDoubleArray1DTable : CellsArray1DTable 
	{
		readonly double[] m_DataSource;

		internal CellsDoubleArray1DTable(double[] dt, string[] columnNames)
			: base(columnNames)
		{
			m_DataSource = dt;
		}

		internal CellsDoubleArray1DTable(double[] dt, bool isVertical)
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
