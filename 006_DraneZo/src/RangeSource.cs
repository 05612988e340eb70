/*
 * Iterates every integer in the ranges of a RangeSource, walking the ranges in index order and
 * treating each end as inclusive.
 */
using System;

internal sealed partial class RangeSource : SourceBase
{
    private sealed class RangeCursor : CursorBase<int>
    {
        private int index;
        private int rangeStart;
        private int rangeEnd;
        private int current;
        private bool hasValue;
        private RangeSource owner;

        /// <summary>
        /// A pending value makes Advance return true without moving. A negative rangeStart yields
        /// the start of the range at index; later calls step up to rangeEnd, so the range 2 to 4
        /// yields 2, 3 and 4.
        /// </summary>
        public bool Advance()
        {
            if (hasValue)
            {
                return true;
            }

            while (index < owner.Count)
            {
                if (rangeStart < 0)
                {
                    rangeStart = owner.GetRangeStart(index);
                    rangeEnd = owner.GetRangeEnd(index);
                    current = rangeStart;
                    hasValue = true;
                    return true;
                }

                if (current < rangeEnd)
                {
                    current++;
                    hasValue = true;
                    return true;
                }

                index++;
                rangeStart = -1;
            }

            return false;
        }
    }
}
