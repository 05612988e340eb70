/*
 * Wraps one of four IIntOperations implementations, chosen from the element types of a list, and
 * forwards each call to it. Create picks EmptySequence for a null or empty list, OffsetSequence
 * when every element is an int, PassthroughSequence when every element is a LineRange, and
 * ConstantSequence when every element is an IndexSet2; a mixed list leaves the inner
 * implementation null. OffsetSequence treats the first int as an offset and the remaining ints as
 * a lookup table.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class IntegerSequence : ParserBase, IIntOperations
{
    private IIntOperations inner;
    private IntegerSequence(IIntOperations operations)
    {
        inner = operations;
    }
    public static int FirstKind = ParserBase.PrimaryKind;
    public static int SecondKind = ParserBase.SecondaryKind;
    public static int ThirdKind = ParserBase.TertiaryKind;
    public static int ConstantLength = 3;
    public override int GetLevel()
    {
        // The cast requires the chosen implementation to be a ParserBase; otherwise it throws
        // InvalidCastException.
        return ((ParserBase)inner).GetLevel();
    }
    public override List<object> GetChildren()
    {
        return ((ParserBase)inner).GetChildren();
    }
    public int ValueAt(int index)
    {
        return inner.ValueAt(index);
    }
    public int ValueBetween(int first, int second)
    {
        return inner.ValueBetween(first, second);
    }
    public static IntegerSequence Create(List<object> items)
    {
        IIntOperations operations;
        // The checks run in this order and the first match wins. Each Contains* test requires
        // every element to share one type, so a list that mixes types falls through to null.
        if (items == null || items.Count == 0)
        {
            operations = new IntegerSequence.EmptySequence(items);
        }
        else if (ContainsOnlyIntegers(items))
        {
            operations = new IntegerSequence.OffsetSequence(items);
        }
        else if (ContainsOnlyLineRanges(items))
        {
            operations = new IntegerSequence.PassthroughSequence(items);
        }
        else if (ContainsOnlyIndexSets(items))
        {
            operations = new IntegerSequence.ConstantSequence(items);
        }
        else
        {
            operations = null;
        }
        return new IntegerSequence(operations);
    }
    private static bool ContainsOnlyIntegers(List<object> items)
    {
        if (items == null || items.Count == 0)
        {
            return false;
        }
        ICursor2<object> cursor = new ListCursor3<object>(items);
        // Returns false at the first non-int element; a null element also fails, because "is int"
        // is false for null.
        while (cursor.MoveNext())
        {
            if (!(cursor.Next() is int))
            {
                return false;
            }
        }
        return true;
    }
    private static bool ContainsOnlyLineRanges(List<object> items)
    {
        if (items == null || items.Count == 0)
        {
            return false;
        }
        ICursor2<object> cursor = new ListCursor3<object>(items);
        while (cursor.MoveNext())
        {
            if (!(cursor.Next() is ParserBase.LineRange))
            {
                return false;
            }
        }
        return true;
    }
    private static bool ContainsOnlyIndexSets(List<object> items)
    {
        if (items == null || items.Count == 0)
        {
            return false;
        }
        ICursor2<object> cursor = new ListCursor3<object>(items);
        while (cursor.MoveNext())
        {
            if (!(cursor.Next() is IndexSet2))
            {
                return false;
            }
        }
        return true;
    }
    private sealed partial class PassthroughSequence : RangeTable3, IIntOperations
    {
        /// <summary>
        /// Returns the value argument as given and ignores start and end.
        /// </summary>
        public override int Resolve(int start, int end, int value)
        {
            return value;
        }
        public int ValueAt(int index)
        {
            // Ignores index and returns the count reported by the base table.
            return GetCount2();
        }
        public int ValueBetween(int first, int second)
        {
            return Resolve(first);
        }
    }
    private sealed partial class EmptySequence : EmptyLayoutContext, IIntOperations
    {
        public int ValueAt(int index)
        {
            return 0;
        }
        public int ValueBetween(int first, int second)
        {
            return -1;
        }
    }
    private sealed partial class ConstantSequence : EmptyLayoutContext, IIntOperations
    {
        /// <summary>
        /// Reports the fixed ConstantLength of 3 instead of a computed level.
        /// </summary>
        public override int GetLevel()
        {
            return IntegerSequence.ConstantLength;
        }
        public int ValueAt(int index)
        {
            return 0;
        }
        public int ValueBetween(int first, int second)
        {
            return -1;
        }
    }
    private sealed class OffsetSequence : TokenKindProvider, IIntOperations
    {
        private int offset;
        private int[] values;
        /// <summary>
        /// Stays -1 when the list holds only the offset, or when every value is negative, so
        /// GetCount2 returns 0.
        /// </summary>
        private int maxValue = -1;
        public OffsetSequence(List<object> items)
        {
            Load(items);
        }
        /// <summary>
        /// Rebuilds the original list form, with the offset first and then each value in order, for
        /// example [5, 2, 7, 3].
        /// </summary>
        public override List<object> GetChildren()
        {
            List<object> children = new List<object>();
            children.Add(offset);
            if (values != null)
            {
                for (int i = 0, length = values.Length; i < length; i++)
                {
                    children.Add(values[i]);
                }
            }
            return children;
        }
        public override int GetCount2()
        {
            // One past the largest stored value, not the number of entries; for the values [2, 7,
            // 3] this is 8.
            return maxValue + 1;
        }
        public override int Resolve(int index)
        {
            // With offset 5 and values [2, 7, 3], Resolve(6) gives position 1 and returns 7, while
            // Resolve(4) and Resolve(8) fall outside the table and return -1.
            int position = index - offset;
            if (position >= 0)
            {
                if (position < values.Length)
                {
                    return values[position];
                }
            }
            return -1;
        }
        public int ValueAt(int index)
        {
            return GetCount2();
        }
        public int ValueBetween(int first, int second)
        {
            // Only first is used, as an absolute index looked up through Resolve.
            return Resolve(first);
        }
        private void Load(List<object> items)
        {
            ICursor2<object> cursor = new ListCursor3<object>(items);
            object head, current;
            int max, value;
            int first = 0;
            // The head element becomes the offset; a head that is not an int throws with the
            // decoded message plus the element's text.
            if (cursor.MoveNext())
            {
                head = cursor.Next();
                if (head is int)
                {
                    first = (int)head;
                }
                else
                {
                    throw new Exception(StringDecoder2.GetString(1579570327) + (head != null ? head.ToString() : null));
                }
            }
            int count = 0;
            // Sized for every element after the head; Create reaches this path only with a
            // non-empty list, so the length is at least 0.
            int length = items.Count - 1;
            max = -1;
            int[] entries = new int[length];
            while (cursor.MoveNext())
            {
                current = cursor.Next();
                if (current is int)
                {
                    value = (int)current;
                    entries[count++] = value;
                    if (value > max)
                    {
                        max = value;
                    }
                }
                else
                {
                    throw new Exception(StringDecoder2.GetString(1579571041) + (current != null ? current.ToString() : null));
                }
            }
            // The fields are assigned only after the whole list has parsed, so a thrown exception
            // leaves them at their defaults.
            offset = first;
            values = entries;
            maxValue = max;
        }
        public string Describe()
        {
            StringBuilder builder = new StringBuilder();
            // Writes the offset between two decoded texts, then the values separated by commas,
            // then a decoded closing text.
            builder.Append(StringDecoder2.GetString(1579570970) + offset.ToString() + StringDecoder2.GetString(1579570976));
            for (int i = 0, length = values.Length; i < length; i++)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                builder.Append(values[i]);
            }
            builder.Append(StringDecoder2.GetString(1579571148));
            return builder.ToString();
        }
    }
}
