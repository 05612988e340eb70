/*
 * Reads a big-endian table of integer ranges. The total count is at offset 8, the range count at
 * offset 12, and records follow from offset 16. Each 12-byte record holds a start, an end and an
 * offset. A code is looked up by binary search over the records, and the enumerator yields every
 * value from start to end inclusive, range after range.
 */
using System;
using System.Security.Permissions;

internal sealed class RecordTable2 : RangeSequence
{
	private int rangeCount;

	protected RecordTable2(BigEndianTable table, ProtocolVersion version) : base(table, 12, version)
	{
		rangeCount = gamf.ReadInt32Checked(12);
	}

	private int GetRangeStart(int index)
	{
		// Record i begins at 16 + i * 12, so record 2 has its start at 40, its end at 44 and its
		// offset at 48.
		return gamf.ReadInt32Checked(16 + index * 12);
	}

	private int GetRangeEnd(int index)
	{
		return gamf.ReadInt32Checked(16 + index * 12 + 4);
	}

	private int GetRangeOffset(int index)
	{
		return gamf.ReadInt32Checked(16 + index * 12 + 8);
	}

	public override int GetOffsetAt(int code)
	{
		// The offsets 16 and 20 match the start and end fields of the 12-byte records. A result of
		// -1 returns the shared fallback value instead of a record offset.
		int index = gamf.BinarySearchInt32(16, 12, 20, 12, rangeCount, code);
		if (index == -1)
		{
			return RecordTable7.akts;
		}
		return GetRangeOffset(index);
	}

	public override int GetCount()
	{
		return gamf.ReadInt32Checked(8);
	}

	public override ICursor<int> CreateEnumerator()
	{
		return new RecordEnumerator(this);
	}

	internal sealed class RecordTableFactory : RangeSequence.ProviderFactoryBase
	{
		protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
		{
			return new RecordTable2(table, GetTargetObject());
		}
	}

	private sealed class RecordEnumerator : ICursor<int>
	{
		private int rangeIndex;
		private int rangeEnd;
		/// <summary>
		/// True while current has been found but not yet taken by GetCurrent, so repeated MoveNext
		/// calls do not skip values.
		/// </summary>
		private bool hasPending;
		private int current;
		private RecordTable2 table;

		public RecordEnumerator(RecordTable2 table)
		{
			this.table = table;
			if (this.table.rangeCount > 0)
			{
				current = this.table.GetRangeStart(rangeIndex);
				rangeEnd = this.table.GetRangeEnd(rangeIndex);
				hasPending = true;
			}
		}

		/// <summary>
		/// With ranges [3,5] and [9,9], the enumerator yields 3, 4 and 5. When current reaches 5 it
		/// moves to the next range and yields 9, then returns false. An empty table returns false
		/// at once.
		/// </summary>
		public bool MoveNext()
		{
			if (hasPending)
			{
				return true;
			}
			if (rangeIndex >= table.rangeCount)
			{
				return false;
			}
			if (current < rangeEnd)
			{
				current++;
				hasPending = true;
				return true;
			}
			rangeIndex++;
			if (rangeIndex < table.rangeCount)
			{
				hasPending = true;
				current = table.GetRangeStart(rangeIndex);
				rangeEnd = table.GetRangeEnd(rangeIndex);
				return true;
			}
			return false;
		}

		public int GetCurrent()
		{
			if (!hasPending && !MoveNext())
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580482704));
			}
			hasPending = false;
			return current;
		}

		public void Reset()
		{
			throw new NotSupportedException(StringDecoder2.GetString(1580483407));
		}
	}
}
