/*
 * Exposes an object array, either rectangular or jagged, as a table. The getItem method reads
 * whichever array the constructor stored.
 */
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells 
{
	class CellsObjectArray2DTable : CellsArray2DTable 
	{
		object[,] _data;
		object[][] _data2;

		internal CellsObjectArray2DTable(object[,] data)
			: base(PalArrayUtil.GetUpperBound(data, 0) + 1, PalArrayUtil.GetUpperBound(data, 1) + 1) 
		{
			this._data = data;
		}

		/// <summary>
		/// With a header, the first jagged row supplies the column names and is not counted as
		/// data. For example, 4 rows give 3 data rows. A null header cell becomes "Column n" with n
		/// starting at 1. Without a header, the given columns are used, or generated names when
		/// they are null.
		/// </summary>
		internal CellsObjectArray2DTable(object[][] data, bool hasHeader, string[] columns)
			: base(hasHeader ? data.Length - 1 : data.Length, data[0].Length + 1) 
		{
			this._data2 = data;
			this.HasHeader = hasHeader;
			if (hasHeader)
			{
				m_Columns = new string[data[0].Length];
				for (int i = 0; i < data[0].Length; i++)
				{
					m_Columns[i] = data[0][i] == null ? "Column " + PalFormatter.IntToStr(i + 1) : data[0][i].ToString();
				}
			}
			else 
			{
				m_Columns = columns;
				if (columns == null)
				{
					m_Columns = new string[data[0].Length];
					for (int i = 0; i < data[0].Length; i++)
					{
						m_Columns[i] = "Column " + PalFormatter.IntToStr(i + 1);
					}
				}
			}
			BeforeFirst();
		}

		internal CellsObjectArray2DTable(object[,] data, string[] columns)
			: base(PalArrayUtil.GetUpperBound(data, 0) + 1, columns)
		{
			this._data = data;
		}

		internal override object getItem(int row, int col)
		{
			return _data != null ? _data[row, col] : _data2[row][col];
		}
	}
}
