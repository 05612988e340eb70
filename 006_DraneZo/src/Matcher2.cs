/*
 * Wraps one IIntCalculator strategy that Create picks from the element type of a list. Compute and
 * Combine are forwarded to that strategy, and GetCount and GetValues go to the same object cast to
 * IntSetBase. An integer list gets a matcher that uses the first number as a start index and the
 * rest as a lookup table. A list of range entries gets a matcher that maps indices through its
 * range map. A list of int-set wrappers gets a fixed-count matcher, and a null or empty list gets
 * an empty one. The constructor is private, so Create is the only way to build an instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class Matcher2 : IntSetBase, IIntCalculator
{
    /// <summary>
    /// The chosen strategy. Only the private constructor assigns it.
    /// </summary>
    private IIntCalculator inner;

    private Matcher2(IIntCalculator inner)
    {
        this.inner = inner;
    }

    public static int LowKind = IntSetBase.KindLow;
    public static int MidKind = IntSetBase.KindMid;
    public static int HighKind = IntSetBase.KindHigh;
    /// <summary>
    /// Count reported by ConstantMatcher. It is a writable static, so changing it changes the count
    /// of every ConstantMatcher.
    /// </summary>
    public static int FixedLength = 3;

    public override int GetCount()
    {
        return ((IntSetBase)inner).GetCount();
    }

    public override List<object> GetValues()
    {
        return ((IntSetBase)inner).GetValues();
    }

    public int Compute(int value)
    {
        return inner.Compute(value);
    }

    public int Combine(int first, int second)
    {
        return inner.Combine(first, second);
    }

    /// <summary>
    /// The strategy is chosen by the element type shared by every item. A null or empty list is
    /// caught first because the type checks return false on empty. A mixed list is rejected with
    /// ArgumentException.
    /// </summary>
    public static Matcher2 Create(List<object> values)
    {
        IIntCalculator calculator;
        if (values == null || values.Count == 0)
        {
            calculator = new EmptyMatcher(values);
        }
        else if (AllIntegers(values))
        {
            calculator = new SequenceMatcher(values);
        }
        else if (AllRangeEntries(values))
        {
            calculator = new SingleValueMatcher(values);
        }
        else if (AllIntSets(values))
        {
            calculator = new ConstantMatcher(values);
        }
        else
        {
            throw new ArgumentException("All items must share one element type.", "values");
        }
        return new Matcher2(calculator);
    }

    /// <summary>
    /// Returns false at the first item that isn't a boxed int. A null item fails this test too, so
    /// a list that holds a null passes none of the three checks and Create throws.
    /// </summary>
    private static bool AllIntegers(List<object> values)
    {
        if (values == null || values.Count == 0)
        {
            return false;
        }
        IValueCell<object> iterator = new ListIterator<object>(values);
        while (iterator.HasValue())
        {
            object item = iterator.GetValue();
            if (!(item is int))
            {
                return false;
            }
        }
        return true;
    }

    private static bool AllRangeEntries(List<object> values)
    {
        if (values == null || values.Count == 0)
        {
            return false;
        }
        IValueCell<object> iterator = new ListIterator<object>(values);
        while (iterator.HasValue())
        {
            object item = iterator.GetValue();
            if (!(item is IntSetBase.RangeEntry))
            {
                return false;
            }
        }
        return true;
    }

    private static bool AllIntSets(List<object> values)
    {
        if (values == null || values.Count == 0)
        {
            return false;
        }
        IValueCell<object> iterator = new ListIterator<object>(values);
        while (iterator.HasValue())
        {
            object item = iterator.GetValue();
            if (!(item is IntSetWrapper))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Compute ignores its argument and returns the map's length. Combine maps only the first
    /// argument through MapIndex and ignores the second.
    /// </summary>
    private sealed class SingleValueMatcher : CharacterRangeMap, IIntCalculator
    {
        public override int MapRange(int index, int length, int value)
        {
            return value;
        }

        public int Compute(int value)
        {
            return GetLength();
        }

        public int Combine(int first, int second)
        {
            return MapIndex(first);
        }
    }

    /// <summary>
    /// Returns 0 from Compute and -1 from Combine, whatever the input.
    /// </summary>
    private sealed class EmptyMatcher : EmptyIntSet, IIntCalculator
    {
        public int Compute(int value)
        {
            return 0;
        }

        public int Combine(int first, int second)
        {
            return -1;
        }
    }

    /// <summary>
    /// Gives the same Compute and Combine results as EmptyMatcher, but reports FixedLength as its
    /// count, which is 3 unless changed.
    /// </summary>
    private sealed class ConstantMatcher : EmptyIntSet, IIntCalculator
    {
        public override int GetCount()
        {
            return Matcher2.FixedLength;
        }

        public int Compute(int value)
        {
            return 0;
        }

        public int Combine(int first, int second)
        {
            return -1;
        }
    }

    /// <summary>
    /// Uses the first integer as a start index and stores the rest at consecutive indices from
    /// there. For example, [5, 10, 3, 7] gives start 5 and values [10, 3, 7]. GetAt(6) returns 3,
    /// GetAt(4) and GetAt(8) return -1, and GetNextIndex returns 11, one past the largest value.
    /// </summary>
    private sealed class SequenceMatcher : IntSequenceBase, IIntCalculator
    {
        private int start;
        private int[] values;
        /// <summary>
        /// Stays -1 when the list holds only the start, so GetNextIndex then returns 0.
        /// </summary>
        private int maxValue = -1;

        public SequenceMatcher(List<object> items)
        {
            Initialize(items);
        }

        public override List<object> GetValues()
        {
            // Rebuilds the input order: start first, then the remaining values.
            List<object> result = new List<object>();
            result.Add(start);
            if (values != null)
            {
                for (int i = 0, count = values.Length; i < count; i++)
                {
                    result.Add(values[i]);
                }
            }
            return result;
        }

        public override int GetNextIndex()
        {
            return maxValue + 1;
        }

        public override int GetAt(int index)
        {
            // An index below start gives a negative position and returns -1.
            int position = index - start;
            if (position >= 0)
            {
                if (position < values.Length)
                {
                    return values[position];
                }
            }
            return -1;
        }

        /// <summary>
        /// Ignores its argument. Combine likewise ignores its second argument.
        /// </summary>
        public int Compute(int value)
        {
            return GetNextIndex();
        }

        public int Combine(int first, int second)
        {
            return GetAt(first);
        }

        private void Initialize(List<object> items)
        {
            IValueCell<object> iterator = new ListIterator<object>(items);
            int first = 0;
            if (iterator.HasValue())
            {
                object head = iterator.GetValue();
                if (head is int)
                {
                    first = (int)head;
                }
                else
                {
                    // A head or later item that isn't an int throws a plain Exception, with the
                    // item appended to the message.
                    throw new Exception(string.Concat(StringTable5.Lookup(-843595102), head));
                }
            }
            int count = 0;
            int max = -1;
            // Sized to Count - 1 because the head has already been taken. Create only passes
            // non-empty lists; an empty list would ask for a length of -1.
            int[] collected = new int[items.Count - 1];
            while (iterator.HasValue())
            {
                object item = iterator.GetValue();
                if (item is int)
                {
                    int value = (int)item;
                    collected[count++] = value;
                    if (value > max)
                    {
                        max = value;
                    }
                }
                else
                {
                    throw new Exception(string.Concat(StringTable5.Lookup(-843594896), item));
                }
            }
            // The fields are set only after every item has been checked.
            start = first;
            values = collected;
            maxValue = max;
        }

        /// <summary>
        /// Writes start between two table strings, then the values separated by commas, then a
        /// closing table string.
        /// </summary>
        public string Describe()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Concat(StringTable5.Lookup(-843594971), start, StringTable5.Lookup(-843594945)));
            for (int i = 0, count = values.Length; i < count; i++)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                builder.Append(values[i]);
            }
            builder.Append(StringTable5.Lookup(-843594805));
            return builder.ToString();
        }
    }
}
