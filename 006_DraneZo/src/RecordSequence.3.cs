/*
 * Exposes a section as a series of integer ranges, one entry per range, spaced 12 apart from 8208,
 * with the range start first and its end 4 further on. The enumerator walks the entries in order
 * and expands each into every integer it covers. Current both returns and consumes the pending
 * value, so callers may alternate MoveNext and Current or call Current alone.
 */
using System;

internal sealed class RecordSequence : SectionBase
{
	/// <summary>
	/// Number of range entries; it bounds the enumerator's walk over them.
	/// </summary>
	private int rangeCount;

	protected RecordSequence(IDataSource5 source, SectionSource sectionSource)
		: base(source, 8, sectionSource)
	{
		rangeCount = bdvd.gfor(8204);
	}

	private int GetRangeStart(int index)
	{
		IDataSource5 data = bdve();
		return data.gfor(8208 + index * 12);
	}

	private int GetRangeEnd(int index)
	{
		IDataSource5 data = bdve();
		return data.gfor(8208 + index * 12 + 4);
	}

	public override int ReadBits(int index)
	{
		IDataSource5 data = bdve();
		// Passes the entry layout (base 8208, stride 12, end field at 8212) and the range count on
		// to gfpb.
		return data.gfpb(8208, 12, 8212, 12, rangeCount, index);
	}

	public override int __n970108cfac59c78097612bca()
	{
		return bdvd.gfor(8);
	}

	public override IEnumerator2<int> __n5743edbb1311532d065a1381()
	{
		return new RecordEnumerator(this);
	}

	internal sealed class RecordSequenceFactory : SectionBase.SectionFactory
	{
		protected override Section Create(IDataSource5 source)
		{
			return new RecordSequence(source, fhgu());
		}
	}

	private sealed class RecordEnumerator : IEnumerator2<int>
	{
		private int rangeIndex;

		private int rangeStart;

		private int rangeEnd;

		private int current;

		private bool hasCurrent;

		private RecordSequence owner;

		public RecordEnumerator(RecordSequence sequence)
		{
			rangeIndex = 0;
			// A start of -1 marks that the entry at rangeIndex has not been loaded yet.
			rangeStart = -1;
			owner = sequence;
		}

		public bool MoveNext()
		{
			// A value not yet taken by Current stays pending, so repeated MoveNext calls do not
			// skip it.
			if (hasCurrent)
			{
				return true;
			}
			// Ranges include both ends: entries [3,5] and [9,9] yield 3, 4, 5, 9.
			while (rangeIndex < owner.rangeCount)
			{
				if (rangeStart < 0)
				{
					rangeStart = owner.GetRangeStart(rangeIndex);
					rangeEnd = owner.GetRangeEnd(rangeIndex);
					current = rangeStart;
					hasCurrent = true;
					return true;
				}
				// If an end is below its start, only the start is produced before moving to the
				// next entry.
				if (current < rangeEnd)
				{
					current++;
					hasCurrent = true;
					return true;
				}
				rangeIndex++;
				rangeStart = -1;
			}
			return false;
		}

		public int Current()
		{
			if (!hasCurrent && !MoveNext())
			{
				throw new InvalidOperationException(StringTable3.fnyf(-1479958189));
			}
			// Clearing the flag consumes the value, so the next MoveNext or Current advances.
			hasCurrent = false;
			return current;
		}

		public void Reset()
		{
			throw new NotSupportedException(StringTable3.fnyf(-1479958154));
		}
	}
}
