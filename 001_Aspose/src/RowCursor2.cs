/*
 * Gives indexed, cached access to the rows of a cell store. The constructor walks the store and
 * builds rowKeys in one of two layouts. When baseRow is set, a row's slot is its row index minus
 * baseRow. When baseRow is -1, keys sit in a compact list whose positions come from agw.tdd.
 * GetRow, GetCell and GetOrCreateCell pass through a three-entry recency cache and then LoadRow,
 * which adds store rows to rowKeys the first time they are asked for. CreateIterator picks an
 * iterator to suit the layout and how many keys are loaded.
 */
using System;
using Aspose.Cells;

internal sealed class RowCursor2 : hxu, RowCollection3
{
	/// <summary>
	/// Bit 1 of options collects every row's key up front. Otherwise only the first qualifying row
	/// and the rows at the end up to the last one with values are recorded, and the layout is
	/// chosen from the span between them.
	/// </summary>
	internal RowCursor2(Cells cells, RowCollection rows, jbm options)
	{
		this.cells = cells;
		this.rows = rows;
		CellCollection store = rows.choo;
		this.store = store;
		object[] keys = null;
		// With bit 2 of options clear, skipEmpty is true and rows with no entries are passed over.
		bool skipEmpty = ((int)options & 2) == 0;
		this.skipEmpty = skipEmpty;
		int lastRow = -1;
		int firstRow = -1;
		int baseRow = -1;
		int count = 0;
		if (store.GetSize() > 0)
		{
			if (((int)options & 1) != 0)
			{
				keys = new object[store.GetSize()];
				IPositionCursor cursor = store.FindSegment(-1, -1, false);
				fmh node = null;
				while (true)
				{
					int position = cursor.Position();
					if (position < 0)
					{
						break;
					}
					node = store.ong(position, true);
					if (skipEmpty && node.GetSize() <= 0)
					{
						continue;
					}
					keys[count++] = node.GetState();
				}
				if (count < keys.Length)
				{
					object[] trimmed = new object[count];
					Array.Copy(keys, 0, trimmed, 0, count);
					keys = trimmed;
				}
				// node is still the last row visited, so it is checked first. The backward walk
				// then gives firstRow the depth of the latest row with entries, and lastRow the
				// depth of the latest row with a nonzero column.
				if (count > 0)
				{
					int index = count - 1;
					if (node.GetSize() > 0)
					{
						index--;
						firstRow = node.GetDepth();
						if (this.HasValues(node))
						{
							lastRow = node.GetDepth();
						}
					}
					if (lastRow < 0 && index > -1)
					{
						do
						{
							object key = keys[index];
							// A non-negative ont result is taken as the size without loading the
							// row. Only a negative result makes ong load the row so its size can
							// be read, and a size of zero skips the row.
							int size = store.ont(key);
							if (size < 0)
							{
								node = store.ong(key);
								size = node.GetSize();
							}
							else if (size > 0)
							{
								node = store.ong(key);
							}
							if (size > 0)
							{
								if (firstRow < 0)
								{
									firstRow = node.GetDepth();
								}
								if (this.HasValues(node))
								{
									lastRow = node.GetDepth();
									break;
								}
							}
							index--;
						}
						while (index >= 0);
					}
				}
			}
			else
			{
				// Scans forward to the first qualifying row, which becomes baseRow. Rows skipped
				// before it shrink the slot array; for example, 10 store rows with 2 skipped give
				// 8 slots.
				IPositionCursor cursor = store.FindSegment(-1, -1, false);
				int skipped = 0;
				fmh node;
				while (true)
				{
					int position = cursor.Position();
					if (position < 0)
					{
						break;
					}
					node = store.ong(position, true);
					if (!skipEmpty || (node.GetSize() > 0 && this.HasValues(node)))
					{
						baseRow = node.GetDepth();
						keys = new object[store.GetSize() - skipped];
						keys[0] = node.GetState();
						// A single slot ends the search here. The row sets firstRow and lastRow
						// when it has entries and a nonzero column, or in every case when
						// skipEmpty is true.
						if (keys.Length != 1)
						{
							break;
						}
						if (skipEmpty || node.GetSize() > 0)
						{
							firstRow = baseRow;
						}
						if (skipEmpty || this.HasValues(node))
						{
							lastRow = baseRow;
						}
						count = 1;
						break;
					}
					skipped++;
				}
				if (baseRow > -1 && keys.Length > 1)
				{
					// The second pass runs from the end of the store and fills keys downward from
					// the last slot until it reaches a row with a nonzero column.
					count = keys.Length - 1;
					cursor = store.FindSegment(-1, -1, true);
					int span = -1;
					while (true)
					{
						int position = cursor.Position();
						if (position < 0)
						{
							break;
						}
						node = store.ong(position, true);
						if (node.GetSize() == 0)
						{
							if (skipEmpty)
							{
								continue;
							}
						}
						else if (firstRow < 0)
						{
							firstRow = node.GetDepth();
						}
						// Reaching baseRow from the end means that row is the only one kept, so
						// keys shrinks to that single key.
						if (node.GetDepth() == baseRow)
						{
							if (skipEmpty || this.HasValues(node))
							{
								lastRow = firstRow;
							}
							count = 1;
							keys = new object[]
							{
								keys[0]
							};
							break;
						}
						if (this.HasValues(node))
						{
							keys[count--] = node.GetState();
							lastRow = node.GetDepth();
							if (span > -1)
							{
								break;
							}
							// span counts the rows from baseRow to this row inclusive; for
							// example, baseRow 5 and row 12 give 8.
							span = lastRow - baseRow + 1;
						}
						else
						{
							if (skipEmpty)
							{
								continue;
							}
							keys[count--] = node.GetState();
							if (span > -1)
							{
								continue;
							}
							span = node.GetDepth() - baseRow + 1;
						}
						// When the span exceeds the slot count by more than half the slot count,
						// offset indexing is dropped: baseRow becomes -1 and keys keeps its first
						// key in an array sized to the store. For example, 8 slots over a span of
						// 20 give 12 > 4, so the layout turns compact; over a span of 10, 2 > 4
						// fails and the offset layout stays.
						if (span - keys.Length > keys.Length >> 1)
						{
							baseRow = -1;
							if (store.GetSize() != keys.Length)
							{
								object firstKey = keys[0];
								keys = new object[store.GetSize()];
								keys[0] = firstKey;
							}
							count = 1;
						}
						else
						{
							count++;
							object key = keys[count];
							bool inPlace;
							object[] target;
							// If the span equals the array length, keys are moved to their slots
							// in place. Otherwise a new array of span length is filled, starting
							// with the baseRow key.
							if (span == keys.Length)
							{
								inPlace = true;
								target = keys;
							}
							else
							{
								inPlace = false;
								target = new object[span];
								target[0] = keys[0];
							}
							// onq gives the row index for a key, and that index minus baseRow is
							// the key's slot. A negative result clears the rest of the in-place
							// array and restarts the count at 1.
							span = store.onq(key);
							if (span < 0)
							{
								if (inPlace)
								{
									ArrayUtil.FillObjects(keys, count, keys.Length, null);
								}
								count = 1;
								span = 0;
							}
							else
							{
								span -= baseRow;
								if (inPlace)
								{
									if (span != count)
									{
										target[span] = key;
										keys[count] = null;
									}
								}
								else
								{
									target[span] = key;
								}
								count++;
								if (skipEmpty)
								{
									if (count > 2)
									{
										count = 2;
									}
								}
								else if (count < keys.Length)
								{
									// Without skipEmpty, every remaining key is moved to its slot
									// as well. For example, 8 keys with count 6 give a new count
									// of 8 - 6 + 2 = 4.
									int newCount = keys.Length - count + ((count > 1) ? 2 : 1);
									do
									{
										key = keys[count];
										span = store.onq(key) - baseRow;
										if (inPlace)
										{
											if (span != count)
											{
												target[span] = key;
												keys[count] = null;
											}
										}
										else
										{
											target[span] = key;
										}
										count++;
									}
									while (count != keys.Length);
									count = newCount;
								}
								else
								{
									count = 2;
								}
							}
							if (!inPlace)
							{
								keys = target;
							}
						}
						// Stops once a row with a nonzero column has fixed lastRow. Other rows
						// enter rowKeys later, through LoadRow.
						if (lastRow > -1)
						{
							break;
						}
					}
				}
			}
		}
		this.firstRowIndex = firstRow;
		this.lastRowIndex = lastRow;
		this.rowKeys = keys;
		this.baseRow = baseRow;
		this.count = count;
		// rowStates has the same length as the key array. Its first count entries start at -1 and
		// the rest stay 0.
		if (count > 0)
		{
			this.rowStates = new int[keys.Length];
			ArrayUtil.FillInts(this.rowStates, 0, count, -1);
			return;
		}
		this.rowStates = null;
	}

	/// <summary>
	/// Returns true as soon as any column in the row's segment has a nonzero GetColumn value. An
	/// empty segment gives false.
	/// </summary>
	private bool HasValues(fmh node)
	{
		IPositionCursor cursor = node.GetSegment();
		int column;
		do
		{
			column = cursor.Position();
			if (column < 0)
			{
				return false;
			}
		}
		while (node.GetColumn(column) == 0);
		return true;
	}

	public int Count()
	{
		return this.count;
	}

	public int GetValueAt(int index)
	{
		return this.store.onq(this.rowKeys[index]);
	}

	public IAttemptTracker Sheet()
	{
		return new IntArrayEnumerator(this);
	}

	public bool IsHidden()
	{
		return false;
	}

	/// <summary>
	/// Returns onq for each of the first count keys, in key order.
	/// </summary>
	public int[] Columns()
	{
		int[] columns = new int[this.count];
		for (int i = 0; i < columns.Length; i++)
		{
			columns[i] = this.store.onq(this.rowKeys[i]);
		}
		return columns;
	}

	public int GetRowHeightKey(int index)
	{
		return this.store.ons(this.rowKeys[index]);
	}

	public bool IsValid()
	{
		return true;
	}

	public Cells Cells()
	{
		return this.cells;
	}

	public int FirstRowIndex()
	{
		return this.firstRowIndex;
	}

	public int LastRowIndex()
	{
		return this.lastRowIndex;
	}

	internal fmh GetRowKeyData(int index)
	{
		return this.store.ong(this.rowKeys[index]);
	}

	/// <summary>
	/// Rebuilds a Row for a slot and hands it the state saved in rowStates, which GetCell keeps up
	/// to date.
	/// </summary>
	internal Row CreateRow(int index)
	{
		Row row = new Row(this.cells, this.rows, this.GetRowKeyData(index), false);
		row.chnt.aiwi(this.rowStates[index]);
		return row;
	}

	internal Row WrapRowData(fmh data)
	{
		return new Row(this.cells, this.rows, data, false);
	}

	/// <summary>
	/// In the offset layout the slot is simply written. In the compact layout, later keys and
	/// states first shift right by one, which needs count to be below the array length; LoadRow
	/// checks this before calling.
	/// </summary>
	internal fmh InsertRowAt(int position, int index)
	{
		fmh data;
		if (this.baseRow > -1)
		{
			data = this.store.ong(position, true);
			this.rowKeys[index] = data.GetState();
		}
		else
		{
			if (index < this.count)
			{
				Array.Copy(this.rowKeys, index, this.rowKeys, index + 1, this.count - index);
				Array.Copy(this.rowStates, index, this.rowStates, index + 1, this.count - index);
			}
			data = this.store.ong(position, true);
			this.rowKeys[index] = data.GetState();
		}
		this.count++;
		return data;
	}

	public fmh GetRowData(int rowIndex)
	{
		if (this.count < 1)
		{
			return null;
		}
		Row row = this.GetRow(rowIndex);
		if (row == null)
		{
			return null;
		}
		return row.chnu;
	}

	public Row GetRow(int rowIndex)
	{
		if (this.count < 1)
		{
			return null;
		}
		Row row;
		// cachedRow1 to cachedRow3 act as a recency cache, and cacheState encodes their order. 0
		// means empty, 1 means one row, 2 and 3 mean two rows, and 4 to 9 are the six orders of
		// three rows; for example, 8 means row3, row1, row2. A hit moves the row to the front. A
		// miss overwrites the least recent entry, so in state 8 a miss replaces cachedRow2 and
		// moves to state 7. A null load leaves the cache unchanged.
		switch (this.cacheState)
		{
		case 1:
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow1;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 3;
				this.cachedRow2 = row;
			}
			return row;
		case 2:
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow1;
			}
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 3;
				return this.cachedRow2;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 8;
				this.cachedRow3 = row;
			}
			return row;
		case 3:
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow2;
			}
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 2;
				return this.cachedRow1;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 9;
				this.cachedRow3 = row;
			}
			return row;
		case 4:
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow1;
			}
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 6;
				return this.cachedRow2;
			}
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 8;
				return this.cachedRow3;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 8;
				this.cachedRow3 = row;
			}
			return row;
		case 5:
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow1;
			}
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 8;
				return this.cachedRow3;
			}
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 6;
				return this.cachedRow2;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 6;
				this.cachedRow2 = row;
			}
			return row;
		case 6:
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow2;
			}
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 4;
				return this.cachedRow1;
			}
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 9;
				return this.cachedRow3;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 9;
				this.cachedRow3 = row;
			}
			return row;
		case 7:
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow2;
			}
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 9;
				return this.cachedRow3;
			}
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 4;
				return this.cachedRow1;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 4;
				this.cachedRow1 = row;
			}
			return row;
		case 8:
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow3;
			}
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 5;
				return this.cachedRow1;
			}
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 7;
				return this.cachedRow2;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 7;
				this.cachedRow2 = row;
			}
			return row;
		case 9:
			if (this.cachedRow3.chnu.GetDepth() == rowIndex)
			{
				return this.cachedRow3;
			}
			if (this.cachedRow2.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 7;
				return this.cachedRow2;
			}
			if (this.cachedRow1.chnu.GetDepth() == rowIndex)
			{
				this.cacheState = 5;
				return this.cachedRow1;
			}
			row = this.LoadRow(rowIndex);
			if (row != null)
			{
				this.cacheState = 5;
				this.cachedRow1 = row;
			}
			return row;
		}
		row = this.LoadRow(rowIndex);
		if (row != null)
		{
			this.cacheState = 1;
			this.cachedRow1 = row;
		}
		return row;
	}

	private Row LoadRow(int rowIndex)
	{
		int index;
		// In the offset layout the slot is rowIndex minus baseRow. A slot outside the array
		// returns null, and so does removedMarker. Any other stored key builds the row, and an
		// empty slot falls through to the store lookup.
		if (this.baseRow > -1)
		{
			index = rowIndex - this.baseRow;
			if (index < 0 || index >= this.rowKeys.Length)
			{
				return null;
			}
			if (this.rowKeys[index] != null)
			{
				this.currentIndex = index;
				if (this.rowKeys[index] == this.removedMarker)
				{
					return null;
				}
				return this.CreateRow(index);
			}
		}
		else
		{
			// In the compact layout a negative agw.tdd result becomes an insertion slot through
			// -index-1. If the array is already full there is no room for another row, so null is
			// returned.
			index = agw.tdd(this, rowIndex, this.currentIndex);
			if (index > -1)
			{
				this.currentIndex = index;
				return this.CreateRow(this.currentIndex);
			}
			index = -index - 1;
			if (this.count == this.rowKeys.Length)
			{
				if (index == this.count)
				{
					index--;
				}
				this.currentIndex = index;
				return null;
			}
		}
		this.currentIndex = index;
		// storeIndex serves as the start hint for the lookup. A miss keeps the insertion point for
		// the next call, and a hit adds the store row to rowKeys at currentIndex.
		index = this.store.FindPositionInRange(rowIndex, this.storeIndex);
		if (index < 0)
		{
			this.storeIndex = -index - 1;
			return null;
		}
		this.storeIndex = index;
		fmh data = this.InsertRowAt(index, this.currentIndex);
		return new Row(this.cells, this.rows, data, false);
	}

	public Cell GetCell(int rowIndex, int column)
	{
		if (this.count < 1)
		{
			return null;
		}
		Row row = this.GetRow(rowIndex);
		if (row == null)
		{
			return null;
		}
		Cell cell = row.chnt.aiwg(column, true, false);
		// Saves the row's state at currentIndex so that CreateRow can restore it when the row is
		// rebuilt.
		this.rowStates[this.currentIndex] = row.chnt.aiwh();
		return cell;
	}

	public CellRecord4 GetOrCreateCell(int rowIndex, CellRecord4 record, int option)
	{
		if (this.count < 1)
		{
			return null;
		}
		Row row = this.GetRow(rowIndex);
		if (row == null)
		{
			return null;
		}
		// An existing Cell object is used first. Otherwise bwab is mapped to a position in the row
		// data, and a negative position means there is no such cell.
		Cell cell = row.chnt.aiwh((int)record.bwab);
		if (cell != null)
		{
			cell.snd();
			return cell.cbju;
		}
		int index = row.chnt.aiwj(record.bwab);
		if (index < 0)
		{
			return null;
		}
		return row.chnu.ReadValueAt(index, record, option);
	}

	public EmptyRowSource CreateIterator(int startRow, int endRow, bool fromEnd)
	{
		// No keys gives an empty source. The offset layout uses ReverseRowIterator when every slot
		// is loaded and RangeRowIterator otherwise. The compact layout uses ForwardRowIterator
		// when fromEnd is true and BackwardRowIterator otherwise.
		if (this.count < 1)
		{
			return new EmptyRowSource();
		}
		if (this.baseRow > -1)
		{
			if (this.count == this.rowKeys.Length)
			{
				return new RowCursor2.ReverseRowIterator(this, startRow, endRow, fromEnd);
			}
			return new RowCursor2.RangeRowIterator(this, startRow, endRow, fromEnd);
		}
		else
		{
			if (fromEnd)
			{
				return new RowCursor2.ForwardRowIterator(this, startRow, endRow);
			}
			return new RowCursor2.BackwardRowIterator(this, startRow, endRow);
		}
	}

	private readonly int lastRowIndex;

	private readonly int firstRowIndex;

	[FieldFlag]
	private Cells cells;

	[FieldFlag]
	private readonly RowCollection rows;

	[FieldFlag]
	private readonly CellCollection store;

	/// <summary>
	/// Store keys, laid out by offset when baseRow is set and compactly when it is -1. A null entry
	/// marks a slot that is not loaded yet.
	/// </summary>
	private readonly object[] rowKeys;

	private readonly int[] rowStates;

	private readonly int baseRow;

	private readonly bool skipEmpty;

	/// <summary>
	/// The slot last resolved by LoadRow, which is also passed to agw.tdd as a hint.
	/// </summary>
	private int currentIndex;

	private int storeIndex;

	private int count;

	private readonly object removedMarker = string.Empty;

	private Row cachedRow1;

	private Row cachedRow2;

	private Row cachedRow3;

	private int cacheState;

	private abstract class RowIteratorBase : EmptyRowSource
	{
		internal RowIteratorBase(RowCursor2 owner)
		{
			this.owner = owner;
		}

		protected readonly RowCursor2 owner;

		protected int index;

		protected fmh currentData;

		protected Row currentRow;
	}

	private sealed class ForwardRowIterator : RowCursor2.BoundedRowIterator
	{
		internal ForwardRowIterator(RowCursor2 owner, int startRow, int endRow) : base(owner, startRow, endRow, true)
		{
			this.index = this.endIndex;
		}
	}

	private sealed class RangeRowIterator : RowCursor2.ReverseRowIterator
	{
		internal RangeRowIterator(RowCursor2 owner, int startRow, int endRow, bool fromEnd) : base(owner, startRow, endRow, fromEnd)
		{
			if (this.endOffset <= this.startOffset)
			{
				this.cursor = null;
				return;
			}
			// Clamps the row range to the window the slots cover before locating the store
			// segment. For example, baseRow 10 with 20 slots limits rows to 10 through 29.
			int limit = owner.baseRow;
			if (startRow < limit)
			{
				startRow = limit;
			}
			limit += owner.rowKeys.Length;
			if (endRow >= limit)
			{
				endRow = limit - 1;
			}
			this.cursor = owner.store.LocateSegment(startRow, endRow, fromEnd);
		}

		private readonly IPositionCursor cursor;
	}

	private abstract class BoundedRowIterator : RowCursor2.RowIteratorBase
	{
		protected abstract void Advance();

		internal BoundedRowIterator(RowCursor2 owner, int startRow, int endRow, bool fromEnd) : base(owner)
		{
			this.position = -1;
			int count = owner.count;
			this.loadedCount = count;
			CellCollection store = owner.store;
			// When both bounds are negative, every row is in range. loadedOnly is cleared only
			// when some store rows are not yet in rowKeys, and the store cursor then supplies the
			// first and last row positions.
			if (startRow < 0 && endRow < 0)
			{
				this.total = owner.rowKeys.Length;
				this.startIndex = 0;
				this.endIndex = count;
				if (count < this.total)
				{
					this.loadedOnly = false;
					this.cursor = store.FindSegment(-1, -1, fromEnd);
					this.storeIndex = this.cursor.Position();
					if (fromEnd)
					{
						this.lastRow = store.FindPosition(this.storeIndex);
						this.firstRow = store.FindPosition(store.FindBoundary(-1, false));
						return;
					}
					this.firstRow = store.FindPosition(this.storeIndex);
					this.lastRow = store.FindPosition(store.FindBoundary(-1, true));
					return;
				}
				else
				{
					this.loadedOnly = true;
					this.storeIndex = -1;
					this.firstRow = startRow;
					this.lastRow = endRow;
				}
			}
			else
			{
				this.storeIndex = -1;
				int found = -1;
				int first = startRow;
				int last = endRow;
				if (count < owner.rowKeys.Length)
				{
					// found counts the store positions inside the range, where 0 means none. first
					// and last come from the positions at each end, depending on the direction.
					this.cursor = store.LocateSegment(startRow, endRow, fromEnd);
					if (this.cursor != null)
					{
						this.storeIndex = this.cursor.Position();
						if (this.storeIndex >= 0)
						{
							if (fromEnd)
							{
								last = store.FindPosition(this.storeIndex);
							}
							else
							{
								first = store.FindPosition(this.storeIndex);
							}
							found = 1;
							for (;;)
							{
								int next = this.cursor.Position();
								if (next < 0)
								{
									break;
								}
								found++;
								this.storeIndex = next;
							}
							if (fromEnd)
							{
								first = store.FindPosition(this.storeIndex);
							}
							else
							{
								last = store.FindPosition(this.storeIndex);
							}
						}
						else
						{
							found = 0;
						}
					}
					else
					{
						found = 0;
					}
				}
				else
				{
					this.loadedOnly = true;
				}
				if (found == 0)
				{
					this.total = 0;
					this.firstRow = startRow;
					this.lastRow = endRow;
					this.startIndex = -1;
					this.endIndex = -1;
					this.loadedOnly = true;
					return;
				}
				this.endIndex = -1;
				if (startRow < 0)
				{
					this.startIndex = 0;
				}
				else
				{
					// A negative agw.tdd result becomes an insertion index. When start equals end,
					// the range covers one slot if that row is loaded and is empty otherwise.
					this.startIndex = agw.tdd(owner, startRow, -1);
					if (this.startIndex < 0)
					{
						this.startIndex = -this.startIndex - 1;
						if (endRow == startRow)
						{
							this.endIndex = this.startIndex;
						}
					}
					else if (endRow == startRow)
					{
						this.endIndex = this.startIndex + 1;
					}
				}
				if (endRow < 0)
				{
					this.endIndex = count;
				}
				else if (this.endIndex < 0)
				{
					this.endIndex = agw.tdd(owner, endRow, -1);
					if (this.endIndex < 0)
					{
						this.endIndex = -this.endIndex - 1;
					}
					else
					{
						this.endIndex++;
					}
				}
				if (found < 0)
				{
					// When every key is loaded, first and last come from the keys at the two ends
					// of the index range.
					this.total = this.endIndex - this.startIndex;
					if (this.total > 1)
					{
						first = owner.GetValueAt(this.startIndex);
						last = owner.GetValueAt(this.endIndex - 1);
					}
					else if (this.total == 1)
					{
						first = owner.GetValueAt(this.startIndex);
						last = first;
					}
				}
				else
				{
					this.total = found;
					// If the loaded index range already covers at least as many rows as the store
					// found, loadedOnly is set and the cursor is dropped. Otherwise the cursor is
					// rewound to its first position.
					if (this.endIndex - this.startIndex >= this.total)
					{
						this.loadedOnly = true;
						this.cursor = null;
						this.storeIndex = -1;
					}
					else
					{
						this.loadedOnly = false;
						this.cursor.Rewind();
						this.storeIndex = this.cursor.Position();
					}
				}
				this.firstRow = first;
				this.lastRow = last;
			}
		}

		protected IPositionCursor cursor;

		protected readonly int firstRow;

		protected readonly int lastRow;

		protected readonly int total;

		protected int startIndex;

		protected int endIndex;

		protected int position;

		protected int storeIndex;

		private int loadedCount;

		private bool loadedOnly;
	}

	private class ReverseRowIterator : RowCursor2.RowIteratorBase
	{
		internal ReverseRowIterator(RowCursor2 owner, int startRow, int endRow, bool fromEnd) : base(owner)
		{
			int baseRow = owner.baseRow;
			// Offsets are slot bounds with an exclusive end. For example, baseRow 10, startRow 12,
			// endRow 15 and 20 slots give offsets 2 and 6, and index starts at 6 when fromEnd is
			// true and at 1 otherwise.
			this.startOffset = ((startRow <= baseRow) ? 0 : (startRow - baseRow));
			this.endOffset = ((endRow < 0) ? owner.rowKeys.Length : Math.Min(owner.rowKeys.Length, endRow - baseRow + 1));
			this.fromEnd = fromEnd;
			this.index = (fromEnd ? this.endOffset : (this.startOffset - 1));
		}

		protected readonly int startOffset;

		protected readonly int endOffset;

		protected readonly bool fromEnd;
	}

	private sealed class BackwardRowIterator : RowCursor2.BoundedRowIterator
	{
		internal BackwardRowIterator(RowCursor2 owner, int startRow, int endRow) : base(owner, startRow, endRow, false)
		{
			this.index = this.startIndex - 1;
		}
	}
}
