internal sealed partial class RangeSequence : psj
{
    /// <summary>
    /// An enumerator that generates every integer covered by the ranges of a
    /// <see cref="RangeSequence"/>.
    /// </summary>
    private sealed class RangeEnumerator : dsp<int>
    {
        /// <summary>
        /// The index of the range from which output is currently generated. This value should be in the
        /// range <c>[0, outer.ranges.Length)</c>.
        /// </summary>
        private int rangeIndex;

        /// <summary>
        /// The last integer of the current range. When the current value reaches it our iterator
        /// proceeds to the next range.
        /// </summary>
        private int rangeEnd;

        /// <summary>
        /// A flag indicating if this enumerator has already proven to be able to produce output.
        /// </summary>
        private bool hasValue;

        /// <summary>
        /// The integer currently produced from the current range. It starts at the start of the range
        /// and is incremented until it reaches <see cref="rangeEnd"/>.
        /// </summary>
        private int current;

        /// <summary>
        /// A reference to the enumerable object that created this enumerator, exposing immutable properties
        /// that provide the context required by this enumerator.
        /// </summary>
        private RangeSequence owner;

        /// <summary>
        /// Create a new 'RangeEnumerator' instance that enumerates all of the integers covered by
        /// the specified enumerable object.
        /// </summary>
        public RangeEnumerator(RangeSequence a)
        {
            // Starts at range 0, loading its first and last integer.
            owner = a;
            current = owner.gqxq(rangeIndex);
            rangeEnd = owner.gqxr(rangeIndex);
            hasValue = true;
        }

        /// <summary>
        /// Return a value indicating if this enumerator can produce at least one value.
        /// </summary>
        /// <returns>A value indicating if this enumerator can produce at least one value.</returns>
        public bool MoveNext()
        {
            if (hasValue)
                return true;

            // This is an optimization to ensure that a 'while' loop terminates quickly when the ranges are
            // already known to be exhausted.
            if (rangeIndex >= owner.gqxp)
                return false;

            // rangeEnd is inclusive: for a range from 3 to 5, the values 3, 4 and 5 are produced
            // before moving to the next range.
            if (current < rangeEnd)
            {
                current++;
                hasValue = true;
                return true;
            }

            // Past the last range, rangeIndex stays at gqxp, so the check above ends later calls
            // at once.
            rangeIndex++;
            if (rangeIndex < owner.gqxp)
            {
                hasValue = true;
                current = owner.gqxq(rangeIndex);
                rangeEnd = owner.gqxr(rangeIndex);
                return true;
            }

            return false;
        }
    }
}
