/*
 * Wraps one of several ICounter3 implementations, chosen from the contents of a list, and forwards
 * every member to it. Create inspects the list once. A null or empty list gives EmptyIndexSet, a
 * list of only ints gives SortedIntSet, and a list of only ParserBase.LineRange gives
 * RangeIndexSet; any other mix leaves impl null. GetCount and AdjustCount go through the ICounter3
 * interface, while GetLevel and GetChildren cast impl to ParserBase. In SortedIntSet and
 * EmptyIndexSet, AdjustCount is a lookup that returns a position or -1 rather than changing a
 * count.
 */
using System;
using System.Collections.Generic;

internal sealed partial class IndexSet2 : ParserBase, ICounter3
{
    private ICounter3 impl;

    private IndexSet2(ICounter3 counter)
    {
        this.impl = counter;
    }

    public static int EmptyFormat = ParserBase.FormatEmpty;
    public static int ListFormat = ParserBase.FormatList;
    public static int RangeFormat = ParserBase.FormatRanges;

    /// <summary>
    /// The cast throws InvalidCastException if the chosen implementation does not derive from
    /// ParserBase.
    /// </summary>
    public override int GetLevel() => ((ParserBase)this.impl).GetLevel();

    public override List<object> GetChildren() => ((ParserBase)this.impl).GetChildren();

    public int GetCount() => this.impl.GetCount();

    public int AdjustCount(int value) => this.impl.AdjustCount(value);

    public static IndexSet2 Create(List<object> items)
    {
        ICounter3 counter;
        // Empty input is checked first, so IsIntegerList and IsRangeList never see an empty list
        // here; their own empty checks return false.
        if ((items == null) || (items.Count == 0))
        {
            counter = new EmptyIndexSet(items);
        }
        else
        {
            if (IsIntegerList(items))
            {
                counter = new SortedIntSet(items);
            }
            else
            {
                if (IsRangeList(items))
                {
                    counter = new RangeIndexSet(items);
                }
                else
                {
                    // A mixed list such as an int followed by a LineRange fails both checks and
                    // yields a wrapper with no implementation.
                    counter = null;
                }
            }
        }
        return new IndexSet2(counter);
    }

    private static bool IsIntegerList(List<object> items)
    {
        if ((items == null) || (items.Count == 0))
        {
            return false;
        }
        ICursor2<object> cursor = new ListCursor3<object>(items);
        while (cursor.MoveNext())
        {
            // Stops at the first element that is not a boxed int; a null element also fails the is
            // test.
            if (!((cursor.Next() is int)))
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsRangeList(List<object> items)
    {
        if ((items == null) || (items.Count == 0))
        {
            return false;
        }
        ICursor2<object> cursor = new ListCursor3<object>(items);
        while (cursor.MoveNext())
        {
            if (!((cursor.Next() is ParserBase.LineRange)))
            {
                return false;
            }
        }
        return true;
    }

    private sealed class SortedIntSet : TokenKindProvider, ICounter3
    {
        private int[] values;

        public SortedIntSet(List<object> items)
        {
            Load(items);
        }

        public override List<object> GetChildren()
        {
            List<object> items = new System.Collections.Generic.List<object>();
            if (values != null)
            {
                for (int i = 0, count = values.Length; i < count; i++)
                {
                    items.Add((object)values[i]);
                }
            }
            return items;
        }

        public override int GetCount2()
        {
            if (values == null)
                return 0;
            return values.Length;
        }

        public override int IndexOf(int value)
        {
            int index;
            // BinarySearch needs values in ascending order, which Load guarantees by keeping only
            // increasing ids. A miss returns a negative complement, which is reported here as -1:
            // for {2,5,9}, IndexOf(5) is 1 and IndexOf(6) is -1.
            int found = System.Array.BinarySearch<int>(values, value);
            int position = found;
            if (position >= 0)
            {
                index = position;
            }
            else
            {
                return -1;
            }
            return index;
        }

        public int GetCount() => this.GetCount2();

        public int AdjustCount(int value) => this.IndexOf(value);

        /// <summary>
        /// Only ids in 0..65535 are accepted. A value not greater than the last kept one is dropped
        /// without error, so duplicates and out-of-order ids are lost, and the array is trimmed to
        /// the ids kept.
        /// </summary>
        private void Load(List<object> items)
        {
            object item;
            int value;
            int count = 0;
            int total = items.Count;
            int last = -1;
            int[] result = new int[total];
            ICursor2<object> cursor = new ListCursor3<object>(items);
            while (cursor.MoveNext())
            {
                item = cursor.Next();
                if ((item is int))
                {
                    value = (int)item;
                    if ((value >= 0) && (value < 65536))
                    {
                        // Trace: [3,7,7,5,9] keeps 3, 7 and 9 with count 3, because the second 7
                        // and the 5 are not above last.
                        if (value > last)
                        {
                            result[count++] = last = value;
                        }
                    }
                    else
                    {
                        // Range and type errors throw at once, so values is never assigned when
                        // loading fails.
                        throw new System.Exception(StringDecoder2.GetString(1579571142) + value);
                    }
                }
                else
                {
                    throw new System.Exception(StringDecoder2.GetString(1579571178) + item);
                }
            }
            System.Array.Resize(ref result, count);
            values = result;
        }

        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append('{');
            // Renders the kept ids as a brace list, e.g. {2,5,9}, or {} when none were kept.
            for (int i = 0, count = values.Length; i < count; i++)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                builder.Append(values[i]);
            }
            builder.Append('}');
            return builder.ToString();
        }
    }

    private sealed partial class EmptyIndexSet : EmptyLayoutContext, ICounter3
    {
        public int GetCount() => 0;

        /// <summary>
        /// Every lookup misses because the set holds nothing.
        /// </summary>
        public int AdjustCount(int value) => -1;
    }

    private sealed partial class RangeIndexSet : RangeTable3, ICounter3
    {
        /// <summary>
        /// Maps value linearly from a range that starts at start and whose first item sits at
        /// startIndex: start 100, startIndex 3 and value 105 give 8.
        /// </summary>
        public override int IndexOf(int value, int start, int startIndex) => (startIndex + value) - start;

        public int GetCount() => this.GetCount2();

        public int AdjustCount(int value) => this.IndexOf(value);
    }
}
