/*
 * Row cache that stores nothing. Cached lookups return null, and each GetRow call wraps the stored
 * row data in a new Row.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class EmptyRowCache : AbstractRowCache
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

		internal EmptyRowCache(Cells cells, RowCollection rows)
			: base(cells, rows)
		{
		}

		public override void Clear()
		{
		}

		public override Row GetCachedRow(int rowIndex)
		{
			return null;
		}

		/// <summary>
		/// dataPos is a position in the row collection, not a row index; the row stored there is
		/// fetched and wrapped.
		/// </summary>
		public override Row GetRow(int dataPos, bool cacheCell)
		{
			return new Row(m_Cells, m_Rows, m_Rows.RowsData.GetRowByPosition(dataPos, true), cacheCell);
		}

		public override Row GetRow(int rowIndex, bool isNull, bool updateGlobalIndex, bool cacheCell)
		{
			return CreateItem(rowIndex, isNull, updateGlobalIndex, cacheCell);
		}
	}
}
