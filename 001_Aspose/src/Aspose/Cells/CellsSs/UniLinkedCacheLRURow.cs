/*
 * Keeps up to a fixed number of Row wrappers in a singly linked list ordered from most to least
 * recently used, with m_Most as the head. Both GetRow overloads move a found row to the head or
 * create and prepend a missing one. Once the list reaches m_Count entries they reuse the tail node
 * for the new row. GetCachedRow only searches and promotes, never creates, and CachedRawPosition
 * records the last data position passed to the position-based GetRow.
 */
using System;

namespace Aspose.Cells.CellsSs
{
	class UniLinkedCacheLRURow : AbstractRowCache
	{
		class UniCacheRow
		{
			internal UniCacheRow Next;
			internal Row Item;
		}

		readonly int m_Count;
		int m_RawPos;
		UniCacheRow m_Most;

		internal UniLinkedCacheLRURow(int size, Cells cells, RowCollection rows)
            : base(cells, rows)
        {
            m_Count = size;
            m_RawPos = -1;
		}

		/// <summary>
		/// Passes the new string pool to the row data of every cached row, from head to tail.
		/// </summary>
		internal override void SetStringPool(IStringPool pool)
		{
			if (m_Most == null) return;
			UniCacheRow row = m_Most;
			for (; ; )
			{
				row.Item.RowData.OnStringPoolChanged(pool);
				if (null == (row = row.Next)) return;
			}
		}

        public override int CachedRawPosition
        {
            get { return m_RawPos; }
            set { m_RawPos = value; }
        }

		/// <summary>
		/// Clears each cached row's cell cache while unlinking it, leaving the list empty.
		/// </summary>
		public override void Clear()
		{
			while (m_Most != null)
			{
				m_Most.Item.CellCache.Clear();
				m_Most = m_Most.Next;
			}
		}

		public override Row GetCachedRow(int rowIndex)
		{
			if (m_Most == null) return null;
			if (m_Most.Item.Index == rowIndex) return m_Most.Item;

			UniCacheRow prior = m_Most;

			for (UniCacheRow entry = m_Most.Next; entry != null; entry = entry.Next)
			{
				if (entry.Item.Index == rowIndex)
				{
					//take over
					prior.Next = entry.Next;
					entry.Next = m_Most;
					m_Most = entry;
					return m_Most.Item;
				}
				prior = entry;
			}
			return null;
		}

		/// <summary>
		/// Looks a row up by data position: the position is translated to a row index, and a cached
		/// hit is re-synced with SyncData(dataPos) before it is returned at the head.
		/// </summary>
		public override Row GetRow(int dataPos, bool cacheCell)
		{
			m_RawPos = dataPos;
			if (m_Most == null)
			{
				m_Most = new UniCacheRow();
				m_Most.Item = new Row(m_Cells, m_Rows, m_Rows.RowsData.GetRowByPosition(dataPos,true), cacheCell);
				return m_Most.Item;
			}

			int rowIndex = m_Rows.RowsData.GetIdByPosition(dataPos);
			
			//the command row, Much faster
			if (m_Most.Item.Index == rowIndex)
			{
				m_Most.Item.RowData.SyncData(dataPos);
				return m_Most.Item;
			}

			UniCacheRow item, prior = m_Most;
			// count is the list length up to and including item, starting at 2 for the node after
			// the head. When it reaches m_Count without a hit, item must be the tail, which is
			// detached and reused as the new head. With m_Count 3 and rows A, B, C cached, asking
			// for D reuses C's node, giving D, A, B.
			int count = 2;
			for (item = m_Most.Next;; prior = item, item = item.Next, ++count)
			{
				if (item == null)
				{
					//create & insert before prior
					item = new UniCacheRow();
					item.Item = new Row(m_Cells, m_Rows, m_Rows.RowsData.GetRowByPosition(dataPos, true), cacheCell);
					item.Next = m_Most;
					m_Most = item;
					return m_Most.Item;
				}
				if (item.Item.Index == rowIndex)
				{
					//Take over
					item.Item.RowData.SyncData(dataPos);
					prior.Next = item.Next;
					item.Next = m_Most;
					m_Most = item;
					return m_Most.Item;
				}

				//Not found, need create a new row
				if (count >= m_Count)
				{
					if (item.Next != null) throw new CellsException(ExceptionType.InvalidData, "Invalid logic in UniLinkedCacheLRURow");
					//replace last
					prior.Next = null;
					item.Item = new Row(m_Cells, m_Rows, m_Rows.RowsData.GetRowByPosition(dataPos, true),cacheCell);
					item.Next = m_Most;
					m_Most = item;
					return m_Most.Item;
				}
			}
		}

		/// <summary>
		/// Index-based lookup that can also drop rows. RefreshItem decides whether a cached row is
		/// still valid; if not, its node is unlinked and null is returned. When CreateItem returns
		/// null the list is left unchanged.
		/// </summary>
		public override Row GetRow(int rowIndex, bool isNull, bool updateGlobalIndex, bool cacheCell)
		{
			if (m_Most == null)
			{
				Row row = CreateItem(rowIndex, isNull, updateGlobalIndex, cacheCell);
				if (row == null) return null;

				m_Most = new UniCacheRow();
				m_Most.Item = row;
				return row;
			}
			
			//the command row, Much faster
			if (m_Most.Item.RowData.RowIndex == rowIndex)
			{
				if (RefreshItem(m_Most.Item, isNull, updateGlobalIndex))
				{
					return m_Most.Item;
				}
				else
				{
					//delete the first one
					m_Most = m_Most.Next;
					return null;
				}
			}

			UniCacheRow item, prior = m_Most;
			int count = 2;
			for (item = m_Most.Next;; prior = item, item = item.Next, ++count)
			{
				if (item == null)
				{
					//create & insert before prior
					Row row = CreateItem(rowIndex, isNull, updateGlobalIndex, cacheCell);
					if (row == null) return null;

					item = new UniCacheRow();
					item.Next = m_Most;
					item.Item = row;
					m_Most = item;
					return row;
				}
				if (item.Item.RowData.RowIndex == rowIndex)
				{
					if (RefreshItem(item.Item, isNull, updateGlobalIndex))
					{
						//Take over
						prior.Next = item.Next;
						item.Next = m_Most;
						m_Most = item;
						return m_Most.Item;
					}
					else
					{
						//delete it
						prior.Next = item.Next;
						return null;
					}

				}

				//Not found, need create a new row
				if (count >= m_Count)
				{
					Row row = CreateItem(rowIndex, isNull, updateGlobalIndex, cacheCell);
					if (row == null) return null;

					if (item.Next != null) throw new CellsException(ExceptionType.InvalidData, "Invalid logic in UniLinkedCacheLRURow");
					//replace last
					prior.Next = null;
					item.Item = row;
					item.Next = m_Most;
					m_Most = item;
					return row;
				}
			}
		}
	}
}
