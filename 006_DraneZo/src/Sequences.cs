/*
 * Three enumerator state machines chained together, each serving as its own enumerable.
 * PowerOfTwoSequence yields doublings without end. AccumulatedSequence folds those into a running
 * value and stops after Amount items, and TransformedSequence XORs up to seven of those values
 * with a seed and, in some cases, with constants. In state, -2 means not yet enumerated, 0 means
 * before the first step, 1 means after a yield, -3 means a step is running with the inner source
 * open, and -1 means finished.
 */
using System;
using System.Diagnostics;

internal static partial class Sequences
{
    internal sealed class PowerOfTwoSequence : IElementSequence<int>, IProvider2, IValueProvider<int>, IFlushable2, IIteratorSource
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int power;

        [DebuggerHidden]
        public PowerOfTwoSequence(int initialState)
        {
            state = initialState;
            initialThreadId = Environment.CurrentManagedThreadId;
        }

        [DebuggerHidden]
        void IFlushable2.Flush()
        {
            // Going back to -2 lets a later GetEnumerator on the same thread reuse this instance
            // and restart it at state 0.
            state = -2;
        }

        /// <summary>
        /// Yields 1, then doubles each step. When the doubling reaches 64, 5 takes its place, so
        /// the run is 1, 2, 4, 8, 16, 32, 5, 10, 20, 40 and onward, with nothing here ending it.
        /// </summary>
        bool IIteratorSource.__n0c21dc0636e3912efd536715()
        {
            switch (state)
            {
                case 0:
                    state = -1;
                    power = 1;
                    break;
                // Any state other than 0 or 1, including -2 for an instance never passed through
                // GetEnumerator, yields nothing.
                default:
                    return false;
                case 1:
                    state = -1;
                    power += power;
                    if (power != 64)
                    {
                        break;
                    }
                    power = 5;
                    break;
            }
            current = power;
            state = 1;
            return true;
        }

        [DebuggerHidden]
        int IValueProvider<int>.Value()
        {
            return current;
        }

        [DebuggerHidden]
        void IIteratorSource.__n13bbe3aecd5ceb864ec4edc0()
        {
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object IIteratorSource.Value()
        {
            return current;
        }

        [DebuggerHidden]
        IValueProvider<int> IElementSequence<int>.GetEnumerator()
        {
            PowerOfTwoSequence sequence;
            // Reuse needs both the untouched -2 state and the creating thread. Another thread, or
            // a second call, gets a new instance, so two enumerations never share a position.
            if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
            {
                state = 0;
                sequence = this;
            }
            else
            {
                sequence = new PowerOfTwoSequence(0);
            }
            return sequence;
        }

        /// <summary>
        /// The non-generic request goes through the generic GetEnumerator, so both follow the same
        /// reuse rule.
        /// </summary>
        [DebuggerHidden]
        IIteratorSource IProvider2.__n13e438d836b545159675ab64()
        {
            return ((IElementSequence<int>)this).GetEnumerator();
        }
    }

    internal sealed partial class TransformedSequence : IElementSequence<int>, IProvider2, IValueProvider<int>, IFlushable2, IIteratorSource
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int activeSeed;

        /// <summary>
        /// Read only in GetEnumerator, which copies it into activeSeed, so changing Seed later
        /// leaves enumerators already handed out unchanged.
        /// </summary>
        public int Seed;

        private int remaining;

        private IValueProvider<int> source;

        [DebuggerHidden]
        public TransformedSequence(int initialState)
        {
            state = initialState;
            initialThreadId = Environment.CurrentManagedThreadId;
        }

        /// <summary>
        /// Caps output at seven values and draws them from an AccumulatedSequence whose Amount is
        /// the seed. Seed 3 yields three values and Seed 10 yields seven. A seed of 0 or below puts
        /// no count limit on the inner sequence, so seven values are yielded.
        /// </summary>
        bool IIteratorSource.__n0c21dc0636e3912efd536715()
        {
            bool handled = false;
            try
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        remaining = 7;
                        AccumulatedSequence inner = new AccumulatedSequence(-2);
                        inner.Amount = activeSeed;
                        // The new inner instance is still at -2 on this thread, so GetEnumerator
                        // returns that same instance with its remaining set to the seed.
                        source = ((IElementSequence<int>)inner).GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        if (remaining == 0)
                        {
                            ReleaseSource();
                            handled = true;
                            return false;
                        }
                        break;
                    default:
                        handled = true;
                        return false;
                }
                if (source.__n0c21dc0636e3912efd536715())
                {
                    // The first constant applies when the low two bits are zero, and the
                    // low-four-bit test then looks at the already changed value. With seed 1 and
                    // inner value 1 the XOR gives 0, so 2005660044 is applied.
                    int value = source.Value() ^ activeSeed;
                    if ((value & 3) == 0)
                    {
                        value ^= 2005660044;
                    }
                    remaining--;
                    if ((value & 0xF) == 0)
                    {
                        value ^= -1189707964;
                    }
                    current = value;
                    state = 1;
                    handled = true;
                    return true;
                }
                ReleaseSource();
                source = null;
                handled = true;
                return false;
            }
            finally
            {
                // Every return sets handled, so this Flush runs only when an exception leaves the
                // step.
                if (!handled)
                {
                    ((IFlushable2)this).Flush();
                }
            }
        }

        /// <summary>
        /// Marking the sequence finished before flushing the inner source sends any later step to
        /// the default case, which returns false.
        /// </summary>
        private void ReleaseSource()
        {
            state = -1;
            if (source != null)
            {
                source.Flush();
            }
        }

        [DebuggerHidden]
        int IValueProvider<int>.Value()
        {
            return current;
        }

        [DebuggerHidden]
        void IIteratorSource.__n13bbe3aecd5ceb864ec4edc0()
        {
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object IIteratorSource.Value()
        {
            return current;
        }

        [DebuggerHidden]
        IValueProvider<int> IElementSequence<int>.GetEnumerator()
        {
            TransformedSequence sequence;
            if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
            {
                state = 0;
                sequence = this;
            }
            else
            {
                sequence = new TransformedSequence(0);
            }
            sequence.activeSeed = Seed;
            return sequence;
        }

        [DebuggerHidden]
        IIteratorSource IProvider2.__n13e438d836b545159675ab64()
        {
            return ((IElementSequence<int>)this).GetEnumerator();
        }
    }

    internal sealed partial class AccumulatedSequence : IElementSequence<int>, IProvider2, IValueProvider<int>, IFlushable2, IIteratorSource
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int remaining;

        /// <summary>
        /// GetEnumerator copies this into remaining. Amount 3 yields three values, while 0 or a
        /// negative Amount never reaches the zero check and runs as long as the source does.
        /// </summary>
        public int Amount;

        private int previous;

        private int value;

        private IValueProvider<int> source;

        private int power;

        [DebuggerHidden]
        public AccumulatedSequence(int initialState)
        {
            state = initialState;
            initialThreadId = Environment.CurrentManagedThreadId;
        }

        /// <summary>
        /// The first value is 1. Each later one combines the last two values, the remaining count
        /// and the power fetched on the previous step.
        /// </summary>
        bool IIteratorSource.__n0c21dc0636e3912efd536715()
        {
            bool handled = false;
            try
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        previous = 0;
                        value = 1;
                        source = ((IElementSequence<int>)new PowerOfTwoSequence(-2)).GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        // Decrementing before the check makes Amount the exact count: with Amount
                        // 1, the second call sees 0 and stops.
                        remaining--;
                        if (remaining == 0)
                        {
                            ReleaseSource();
                            handled = true;
                            return false;
                        }
                        int last = value;
                        // + binds tighter than ^, so this is (last + previous + remaining) ^
                        // (-1358275320 + power). With last 1, previous 0, remaining 2 and power 1
                        // it is 3 ^ -1358275319. power still holds the previous item's fetch,
                        // because the source advances only after this line.
                        value = last + previous + remaining ^ -1358275320 + power;
                        previous = last;
                        break;
                    default:
                        handled = true;
                        return false;
                }
                if (source.__n0c21dc0636e3912efd536715())
                {
                    // The value yielded now was computed before this fetch, so the stored power
                    // feeds the next step's formula.
                    power = source.Value();
                    current = value;
                    state = 1;
                    handled = true;
                    return true;
                }
                ReleaseSource();
                source = null;
                handled = true;
                return false;
            }
            finally
            {
                if (!handled)
                {
                    ((IFlushable2)this).Flush();
                }
            }
        }

        private void ReleaseSource()
        {
            state = -1;
            if (source != null)
            {
                source.Flush();
            }
        }

        [DebuggerHidden]
        int IValueProvider<int>.Value()
        {
            return current;
        }

        [DebuggerHidden]
        void IIteratorSource.__n13bbe3aecd5ceb864ec4edc0()
        {
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object IIteratorSource.Value()
        {
            return current;
        }

        [DebuggerHidden]
        IValueProvider<int> IElementSequence<int>.GetEnumerator()
        {
            AccumulatedSequence sequence;
            if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
            {
                state = 0;
                sequence = this;
            }
            else
            {
                sequence = new AccumulatedSequence(0);
            }
            sequence.remaining = Amount;
            return sequence;
        }

        [DebuggerHidden]
        IIteratorSource IProvider2.__n13e438d836b545159675ab64()
        {
            return ((IElementSequence<int>)this).GetEnumerator();
        }
    }
}
