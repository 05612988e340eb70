/*
 * Walks the records in a RecordBuffer whose column, held in record.bwab, lies between a first and
 * a last column. The same record object is reused for every step. MoveNext and Seek read the next
 * record into it through tfh and advance position. Reset returns to the position and column saved
 * by the constructor.
 */
using System.Runtime.CompilerServices;
namespace Aspose.Cells;
internal sealed class RangeEnumerator : LayoutMetricsBase
{
	private readonly RecordBuffer buffer;

	private readonly short startColumn;

	private readonly short endColumn;

	private readonly int startPosition;

	private readonly int length;

	private int position;

	private readonly CellRecord4 record = new CellRecord4();

	internal RangeEnumerator(RecordBuffer recordBuffer, int firstColumn, int lastColumn)
	{
		buffer = recordBuffer;
		length = recordBuffer.GetLength();
		// A negative first column starts reading at the fixed offset 10, with no lower column
		// bound.
		if (firstColumn < 0)
		{
			record.bwab = -1;
			position = 10;
			startPosition = position;
			startColumn = record.bwab;
			endColumn = (short)lastColumn;
			return;
		}
		record.bwab = (short)firstColumn;
		position = recordBuffer.tfh(record, -1, (short)(-1), false, false);
		// If the lookup finds nothing, position is set to the end and both bounds to -1, so
		// MoveNext returns false at once.
		if (position < 0)
		{
			position = length;
			startPosition = position;
			startColumn = -1;
			endColumn = -1;
			return;
		}
		startPosition = position;
		// Reset restores one less than the column left in record after the lookup.
		record.bwab--;
		startColumn = record.bwab;
		endColumn = (short)lastColumn;
	}

	public override bool MoveNext()
	{
		if (position >= length)
		{
			record.bwab = -1;
			return false;
		}
		position = buffer.tfh(position, record);
		// A record past endColumn makes this return false, but position has still advanced past
		// it.
		return record.bwab <= endColumn;
	}

	[SpecialName]
	public override int GetFirstMetric()
	{
		return buffer.tfh();
	}

	[SpecialName]
	public override int GetSecondMetric()
	{
		return position;
	}

	[SpecialName]
	public override CellRecord4 GetDefaultStyle()
	{
		return record;
	}

	[SpecialName]
	public override object Current2()
	{
		return record;
	}

	public override void Reset()
	{
		base.Reset();
		position = startPosition;
		record.bwab = startColumn;
	}

	/// <summary>
	/// Returns true when it lands on the requested column, or on the first later column within
	/// endColumn. With records at columns 2, 5 and 9 and an endColumn of 10, Seek(4) stops on 5 and
	/// returns true. A target behind the current record restarts the scan from the beginning, and a
	/// target below startColumn yields the first record.
	/// </summary>
	public bool Seek(int column)
	{
		if (record.bwab == column)
		{
			return true;
		}
		if (column < startColumn)
		{
			Reset();
			return MoveNext();
		}
		if (column > endColumn)
		{
			return false;
		}
		if (record.bwab > column)
		{
			Reset();
		}
		else if (position == length)
		{
			return false;
		}
		position = buffer.tfh(position, record);
		if (record.bwab >= column)
		{
			return record.bwab <= endColumn;
		}
		while (position < length)
		{
			position = buffer.tfh(position, record);
			if (record.bwab >= column)
			{
				return record.bwab <= endColumn;
			}
		}
		return false;
	}
}
