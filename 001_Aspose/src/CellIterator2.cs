/*
 * Walks one column across a range of rows. It asks a row source for row nodes and keeps only those
 * whose node locates the column. Each stop exposes the row, the cell's record and a Cell, all
 * built lazily and cached. MoveNext and Reset clear the cached values. The iterator can reuse one
 * shared CellRecord4 for every read, so a record stays valid only until the next read.
 */
using Aspose.Cells;

internal sealed class CellIterator2 : RowCursorBase
{
	private readonly int readFlags;

	[FieldFlag]
	private readonly RowCollection rows;

	private readonly EmptyRowSource source;

	private readonly short column;

	private readonly bool reuseRecord;

	private readonly CellRecord4 sharedRecord;

	private readonly bool skipEmpty;

	private int cellIndex = -1;

	private bool finished;

	[FieldFlag]
	private CellRecord4 record;

	[FieldFlag]
	private TreeNode node;

	[FieldFlag]
	private Row row;

	private Cell cell;

	/// <summary>
	/// The column index is cast to short, so it must fit in 16 bits. startRow and endRow bound the
	/// row source. When skipBlocks is true, bit 0 is cleared from flags.
	/// </summary>
	internal CellIterator2(Cells c, int startRow, int endRow, int columnIndex, bool shareRecord, int flags, bool skipBlocks)
	{
		column = (short)columnIndex;
		rows = c.Rows;
		// Shared-record reuse is chosen only in memory-optimized mode with shareRecord set.
		// Outside that mode reuseRecord is true but sharedRecord is null, so ReadValueAt receives
		// null as its target.
		if (c.GetSettings().IsMemoryOptimized())
		{
			if (shareRecord)
			{
				reuseRecord = true;
				sharedRecord = new CellRecord4();
			}
			else
			{
				reuseRecord = false;
				sharedRecord = null;
			}
		}
		else
		{
			reuseRecord = true;
			sharedRecord = null;
		}
		// A null source means there are no rows in range: the iterator starts finished and every
		// MoveNext returns false.
		source = c.Rows.Store.GetRowSource(startRow, endRow, false);
		if (source == null)
		{
			finished = true;
			skipEmpty = false;
			readFlags = flags;
			return;
		}
		finished = false;
		// skipEmpty becomes true only when skipBlocks is set and the source reports no more data
		// at construction. MoveNext then flushes and skips past each visited node before
		// advancing.
		if (skipBlocks)
		{
			readFlags = flags & -2;
			if (source.HasMore())
			{
				skipEmpty = false;
				return;
			}
			skipEmpty = true;
		}
		else
		{
			skipEmpty = false;
			readFlags = flags;
		}
	}

	/// <summary>
	/// Construction leaves the iterator before the first row, so the first MoveNext lands on the
	/// first row whose node holds the column. Rows whose LocateIndex returns -1 are passed over,
	/// and running out of rows sets finished for good.
	/// </summary>
	public override bool MoveNext()
	{
		if (finished)
		{
			return false;
		}
		record = null;
		cell = null;
		row = null;
		if (skipEmpty && node != null)
		{
			source.Flush();
			source.SkipRange(node.GetDepth(), source.GetRowIndex());
		}
		if (source.MoveNext())
		{
			node = source.GetFormat();
			cellIndex = node.LocateIndex(column);
			if (cellIndex > -1)
			{
				return true;
			}
			while (source.MoveNext())
			{
				node = source.GetFormat();
				cellIndex = node.LocateIndex(column);
				if (cellIndex > -1)
				{
					return true;
				}
			}
		}
		finished = true;
		return false;
	}

	public override object Current()
	{
		return GetCurrentCell();
	}

	/// <summary>
	/// Unlike the constructor, Reset leaves the iterator already on the first matching row (or
	/// finished). With skipEmpty set, it first flushes and calls SkipRange(-1, -1) before rewinding
	/// the source.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		record = null;
		cell = null;
		row = null;
		if (source != null)
		{
			finished = false;
			if (skipEmpty)
			{
				source.Flush();
				source.SkipRange(-1, -1);
			}
			source.Reset();
			if (!source.MoveNext())
			{
				finished = true;
				return;
			}
			node = source.GetFormat();
			cellIndex = node.LocateIndex((int)column);
			if (cellIndex > -1)
			{
				return;
			}
			while (source.MoveNext())
			{
				node = source.GetFormat();
				cellIndex = node.LocateIndex((int)column);
				if (cellIndex > -1)
				{
					return;
				}
			}
			finished = true;
		}
	}

	public override CellCollection GetOwner()
	{
		return rows.Owner;
	}

	public override RowCollection GetRows()
	{
		return rows;
	}

	/// <summary>
	/// This returns the source's current row index, not a count of rows.
	/// </summary>
	public override int GetRowCount()
	{
		return source.GetRowIndex();
	}

	public override TreeNode GetContext()
	{
		return node;
	}

	public override int GetFirstMetric()
	{
		return node.GetDepth();
	}

	public override Row GetCurrentRow()
	{
		if (row == null)
		{
			row = source.GetRow();
		}
		return row;
	}

	public override int GetSecondMetric()
	{
		return cellIndex;
	}

	/// <summary>
	/// The record is read once per position and cached. With reuseRecord set, every position reads
	/// into the same sharedRecord instance, so an earlier result is overwritten on the next move.
	/// </summary>
	public override CellRecord4 GetDefaultStyle()
	{
		if (record == null)
		{
			if (reuseRecord)
			{
				record = node.ReadValueAt(cellIndex, sharedRecord, readFlags);
			}
			else
			{
				record = node.ReadValueAt(cellIndex, new CellRecord4(), readFlags);
			}
		}
		return record;
	}

	/// <summary>
	/// The last argument is true when the cached record is the shared instance, which lets the Cell
	/// know its record is reused across positions.
	/// </summary>
	public override Cell GetCurrentCell()
	{
		if (cell == null)
		{
			cell = new Cell(GetCurrentRow(), cellIndex, GetDefaultStyle(), record == sharedRecord);
		}
		return cell;
	}
}
