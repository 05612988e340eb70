/*
 * Cell cache that stores nothing. The cached position always reads -1 and ignores writes, cached
 * lookups return null, and every request builds a new Cell.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class EmptyCellCache : AbstractCellCache
	{
		public override int CachedRawPosition
		{
			get
			{
				return -1;
			}
			set
			{
			}
		}

		internal EmptyCellCache(Row row)
			: base(row)
		{
		}

		public override void Clear()
		{
		}

		public override Cell GetCell(int dataPos)
		{
			CellData dataTo = new CellData();
			dataTo = m_Row.RowData.ToCellData(dataPos, dataTo, 7);
			return new Cell(m_Row, dataPos);
		}

		public override Cell GetCachedCell(int column)
		{
			return null;
		}

		/// <summary>
		/// Passes -1 as the position to CreateItem.
		/// </summary>
		public override Cell GetCell(int columnIndex, bool isNull, bool updateGlobalIndex)
		{
			return CreateItem(columnIndex, -1, isNull, updateGlobalIndex);
		}

		public override void OnDispose(Cell cell)
		{
		}
	}
}
