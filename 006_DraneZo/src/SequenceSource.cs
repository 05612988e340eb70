internal sealed partial class SequenceSource : SequenceSourceBase
{
	private sealed class RangeEnumerator : IIndexCursor<int>
	{
		private int rangeIndex;

		private int rangeEnd;

		private bool hasPending;

		private int current;

		private SequenceSource owner;

		/// <summary>
		/// With no ranges, hasPending stays false and MoveNext returns false at once because
		/// rangeIndex 0 is not below RangeCount 0.
		/// </summary>
		public RangeEnumerator(SequenceSource parent)
		{
			owner = parent;
			if (owner.RangeCount <= 0)
			{
				return;
			}
			current = owner.GetRangeStart(rangeIndex);
			rangeEnd = owner.GetRangeEnd(rangeIndex);
			hasPending = true;
		}

		public bool MoveNext()
		{
			// A value that is still pending is reported again without advancing.
			if (hasPending)
			{
				return true;
			}
			if (rangeIndex >= owner.RangeCount)
			{
				return false;
			}
			// Each range includes its end value: start 2 and end 4 yield 2, 3 and 4, and then the
			// next range begins.
			if (current < rangeEnd)
			{
				current++;
				hasPending = true;
				return true;
			}
			rangeIndex++;
			if (rangeIndex < owner.RangeCount)
			{
				hasPending = true;
				current = owner.GetRangeStart(rangeIndex);
				rangeEnd = owner.GetRangeEnd(rangeIndex);
				return true;
			}
			return false;
		}
	}
}
