/*
 * Keeps a base integer buffer, a value buffer and a list of Segment objects that by default has
 * one entry per value index, plus an enabled flag that gates per-index annotations. Methods read
 * and slice the values and segments, compare values against another buffer, clone, concatenate,
 * merge several sequences and move a block of entries, keeping values and segments in step.
 * Segment holds either a start and length or a flat array of start/end pairs, plus a property
 * dictionary created on first use. Clashing property values are combined through IValueMerger
 * instances kept in a static table keyed by property name, and Segment.Union collects, sorts and
 * joins the ranges of several segments and folds all their properties into the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Concurrent;

internal sealed partial class AnnotatedSequence
{
    /// <summary>
    /// Base buffer; its limit bounds the default segments built in the constructor.
    /// </summary>
    private IntBuffer baseSequence;
    /// <summary>
    /// Value buffer; its limit is the value count that bounds GetValueRange, GetSegmentRange,
    /// CompareTo and MoveBlock.
    /// </summary>
    private IntBuffer values;
    /// <summary>
    /// Segments indexed in parallel with values; GetSegmentRange clamps against the value count, so
    /// it expects an entry for each value index it reads.
    /// </summary>
    private List<AnnotatedSequence.Segment> segments;
    /// <summary>
    /// When false, SetAnnotation does nothing and GetAnnotation returns null.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// Each null argument is replaced by a default, in this order because each default depends on
    /// the one before: the base buffer gets DefaultCapacity, the value buffer gets the base
    /// buffer's capacity, and the segments come from both limits through CreateDefaultSegments.
    /// </summary>
    public AnnotatedSequence(IntBuffer baseBuffer, IntBuffer valueBuffer, List<AnnotatedSequence.Segment> segmentList, bool isEnabled)
    {
        if (baseBuffer == null)
        {
            baseBuffer = IntBuffer.Create(DefaultCapacity);
        }
        if (valueBuffer == null)
        {
            valueBuffer = IntBuffer.Create(baseBuffer.GetCapacity());
        }
        if (segmentList == null)
        {
            segmentList = CreateDefaultSegments(baseBuffer.GetLimit(), valueBuffer.GetLimit());
        }
        baseSequence = baseBuffer;
        values = valueBuffer;
        segments = segmentList;
        enabled = isEnabled;
    }
    /// <summary>
    /// Capacity of the base buffer created when the constructor receives null.
    /// </summary>
    static int DefaultCapacity = 8;
    public IntBuffer GetBaseSequence()
    {
        return baseSequence;
    }
    /// <summary>
    /// With copy set, returns a new array exactly as long as the limit; otherwise returns the live
    /// backing array, which shares storage and may be longer than the limit.
    /// </summary>
    public int[] GetBaseArray(bool copy)
    {
        if (copy)
        {
            return ToArray(baseSequence);
        }
        else
        {
            return baseSequence.GetBackingArray();
        }
    }
    public int GetBaseLength()
    {
        return baseSequence.GetLimit();
    }
    public int GetValueAt(int index)
    {
        return values.GetAt(index);
    }
    /// <summary>
    /// Values above 65535 are stored as 65535, while negative values are stored as given; for
    /// example, 70000 is stored as 65535.
    /// </summary>
    public void SetValueAt(int index, int value)
    {
        if (value > 65535)
        {
            value = 65535;
        }
        values.PutAt(index, value);
    }
    public IntBuffer GetValueSequence()
    {
        return values;
    }
    /// <summary>
    /// Start is clamped into the range from 0 to the value count, and a negative length means
    /// everything from start to the end; a non-negative length is used as given. With 5 values,
    /// (-2, -1) gives start 0 and length 5, and (7, -1) gives start 5 and length 0, an empty array.
    /// </summary>
    public int[] GetValueRange(int start, int length)
    {
        int index;
        int count = this.GetValueCount();
        if (start < 0)
        {
            start = 0;
        }
        else if (start > count)
        {
            start = count;
        }
        if (length < 0)
        {
            length = count - start;
        }
        int[] result = new int[length];
        {
            index = start;
            int position;
            int end = start + length;
            position = 0;
            for (; index < end; index++)
            {
                if (position < result.Length)
                {
                    result[position++] = values.GetAt(index);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Same copy rule as GetBaseArray, applied to the value buffer.
    /// </summary>
    public int[] GetValueArray(bool copy)
    {
        if (copy)
        {
            return ToArray(values);
        }
        else
        {
            return values.GetBackingArray();
        }
    }
    public int GetValueCount()
    {
        return values.GetLimit();
    }
    public AnnotatedSequence.Segment GetSegment(int index)
    {
        return segments[index];
    }
    public List<AnnotatedSequence.Segment> GetSegments()
    {
        return segments;
    }
    /// <summary>
    /// Uses the same clamping as GetValueRange, with the value count rather than the segment count
    /// as the bound, and returns the same Segment objects rather than copies.
    /// </summary>
    public AnnotatedSequence.Segment[] GetSegmentRange(int start, int length)
    {
        int index;
        int count = this.GetValueCount();
        if (start < 0)
        {
            start = 0;
        }
        else if (start > count)
        {
            start = count;
        }
        if (length < 0)
        {
            length = count - start;
        }
        AnnotatedSequence.Segment[] result = new AnnotatedSequence.Segment[length];
        {
            index = start;
            int position;
            int end = start + length;
            position = 0;
            for (; index < end; index++)
            {
                if (position < result.Length)
                {
                    result[position++] = segments[index];
                }
            }
        }
        return result;
    }
    public void SetEnabled(bool value)
    {
        enabled = value;
    }
    public bool IsEnabled()
    {
        return enabled;
    }
    /// <summary>
    /// The index goes through GetSegmentRange, so a negative index annotates segment 0. AddProperty
    /// throws if the key already exists on that segment, and a disabled sequence ignores the call.
    /// </summary>
    public void SetAnnotation(int index, string key, object value)
    {
        if (enabled)
        {
            GetSegmentRange(index, 1)[0].AddProperty(key, value);
        }
    }
    /// <summary>
    /// Returns null when disabled or when the segment has no properties yet; a key missing from an
    /// existing dictionary makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public object GetAnnotation(int index, string key)
    {
        if (enabled)
        {
            return GetSegmentRange(index, 1)[0].GetProperty(key);
        }
        return null;
    }
    /// <summary>
    /// Walks up to the other buffer's limit and returns the sign of the first differing value. If
    /// the other buffer is longer, reaching this sequence's end gives -1; if this one is longer
    /// with an equal prefix, the result is 0. For example, [1,2] against [1,2,3] gives -1, [1,2,3]
    /// against [1,2] gives 0, and [1,5] against [1,3] gives 1.
    /// </summary>
    public int CompareTo(IntBuffer other)
    {
        int index, own, theirs;
        int count = this.GetValueCount();
        {
            index = 0;
            int limit = other.GetLimit();
            for (; index < limit; index++)
            {
                if (index < count)
                {
                    own = values.GetAt(index);
                    theirs = other.GetAt(index);
                    if (own > theirs)
                    {
                        return 1;
                    }
                    else if (own < theirs)
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// The constructor receives the current fields so it builds no defaults, and those fields are
    /// then replaced with copies. Buffers are copied element by element, but the segment list is
    /// copied shallowly, so both sequences share the same Segment objects and their properties. Any
    /// exception yields null.
    /// </summary>
    public object Clone()
    {
        try
        {
            AnnotatedSequence result = new AnnotatedSequence(baseSequence, values, segments, enabled);
            result.baseSequence = CopyBuffer(baseSequence);
            result.values = CopyBuffer(values);
            result.segments = CopySegments(segments);
            return result;
        }
        catch (Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Writes the three parts between decoded separator strings and closes with ']' and '}'.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append('{');
        builder.Append(StringDecoder2.GetString(1579524789));
        builder.Append(baseSequence);
        builder.Append(StringDecoder2.GetString(1579527493));
        builder.Append(values);
        builder.Append(StringDecoder2.GetString(1579527505));
        builder.Append(segments);
        builder.Append(']');
        builder.Append('}');
        return builder.ToString();
    }
    /// <summary>
    /// The same reference, including two nulls, counts as equal and a single null does not;
    /// otherwise the lengths and then each element must match.
    /// </summary>
    public static bool ArraysEqual(int[] first, int[] second)
    {
        if (first == second)
        {
            return true;
        }
        if (first == null || second == null)
        {
            return false;
        }
        if (first.Length != second.Length)
        {
            return false;
        }
        {
            for (int index = 0, length = first.Length; index < length; index++)
            {
                if (first[index] != second[index])
                {
                    return false;
                }
                continue;
            }
        }
        return true;
    }
    /// <summary>
    /// Null arrays are skipped. The buffer is sized to the sum of the non-null lengths and filled
    /// in argument order, then Flip is called, as Merge also does after writing.
    /// </summary>
    public static IntBuffer Concat(int[] first, int[] second, int[] third)
    {
        int total = 0;
        if (first != null)
        {
            total += first.Length;
        }
        if (second != null)
        {
            total += second.Length;
        }
        if (third != null)
        {
            total += third.Length;
        }
        IntBuffer buffer = IntBuffer.Create(total);
        if (first != null)
        {
            buffer.PutAll(first);
        }
        if (second != null)
        {
            buffer.PutAll(second);
        }
        if (third != null)
        {
            buffer.PutAll(third);
        }
        buffer.Flip();
        return buffer;
    }
    /// <summary>
    /// Returns null, not an empty list, when all three arrays are null or empty; otherwise the list
    /// holds the same Segment objects in argument order.
    /// </summary>
    public static List<AnnotatedSequence.Segment> ConcatSegments(AnnotatedSequence.Segment[] first, AnnotatedSequence.Segment[] second, AnnotatedSequence.Segment[] third)
    {
        int total = 0;
        if (first != null)
        {
            total += first.Length;
        }
        if (second != null)
        {
            total += second.Length;
        }
        if (third != null)
        {
            total += third.Length;
        }
        if (total > 0)
        {
            List<AnnotatedSequence.Segment> list = new List<AnnotatedSequence.Segment>(total);
            if (first != null)
            {
                {
                    for (int index = 0; index < first.Length; index++)
                    {
                        list.Add(first[index]);
                    }
                }
            }
            if (second != null)
            {
                {
                    for (int index = 0; index < second.Length; index++)
                    {
                        list.Add(second[index]);
                    }
                }
            }
            if (third != null)
            {
                {
                    for (int index = 0; index < third.Length; index++)
                    {
                        list.Add(third[index]);
                    }
                }
            }
            return list;
        }
        return null;
    }
    /// <summary>
    /// A first pass totals the value and segment counts so the buffer and list are allocated once
    /// at exact size, and a second pass appends each sequence's values and segments in array order.
    /// The base buffer and enabled flag come from the template, whose own values are included only
    /// if it also appears in the array. Segments are shared, not cloned.
    /// </summary>
    public static AnnotatedSequence Merge(AnnotatedSequence template, AnnotatedSequence[] sequences)
    {
        int index, position;
        int valueTotal = 0;
        int segmentTotal = 0;
        {
            index = 0;
            int count = sequences.Length;
            for (; index < count; index++)
            {
                AnnotatedSequence sequence = sequences[index];
                int valueCount = sequence.GetValueSequence().GetLimit();
                int segmentCount = sequence.GetSegments().Count;
                valueTotal += valueCount;
                segmentTotal += segmentCount;
            }
        }
        IntBuffer mergedValues = IntBuffer.Create(valueTotal);
        List<AnnotatedSequence.Segment> mergedSegments = new List<AnnotatedSequence.Segment>(segmentTotal);
        {
            position = 0;
            int length = sequences.Length;
            for (; position < length; position++)
            {
                AnnotatedSequence item = sequences[position];
                mergedValues.PutBuffer(item.GetValueSequence());
                mergedSegments.AddRange(item.GetSegments());
            }
        }
        mergedValues.Flip();
        return new AnnotatedSequence(template.GetBaseSequence(), mergedValues, mergedSegments, template.IsEnabled());
    }
    /// <summary>
    /// Moves the count entries starting at from so they land before original index to, rebuilding
    /// values and segments together into new arrays; equal from and to returns the same instance.
    /// </summary>
    public static AnnotatedSequence MoveBlock(AnnotatedSequence sequence, int from, int count, int to)
    {
        if (from != to)
        {
            int forwardIndex, backwardIndex;
            int[] movedValues;
            AnnotatedSequence.Segment[] movedSegments;
            int[] oldValues;
            AnnotatedSequence.Segment[] oldSegments;
            int total = sequence.GetValueCount();
            // The backing array may be longer than the value count; only the first total entries
            // are read.
            oldValues = sequence.GetValueArray(false);
            movedValues = new int[total];
            oldSegments = sequence.GetSegmentRange(0, total);
            movedSegments = new AnnotatedSequence.Segment[total];
            int beforeIndex, afterIndex, blockIndex, restIndex, leadIndex, movedIndex, shiftedIndex, trailIndex;
            // Forward move: the prefix [0, from), then [from + count, to), then the block, then
            // [to, total). With a b c d e f, from 1, count 2 and to 4, the pieces a, d, b c, e f
            // give a d b c e f. The pieces fill exactly total slots only when to is at or past
            // from + count.
            if (from < to)
            {
                forwardIndex = 0;
                {
                    beforeIndex = 0;
                    int beforeEnd = from;
                    while (beforeIndex < beforeEnd)
                    {
                        movedValues[forwardIndex] = oldValues[beforeIndex];
                        movedSegments[forwardIndex] = oldSegments[beforeIndex];
                        beforeIndex++;
                        forwardIndex++;
                    }
                }
                {
                    afterIndex = from + count;
                    int afterEnd = to;
                    while (afterIndex < afterEnd)
                    {
                        movedValues[forwardIndex] = oldValues[afterIndex];
                        movedSegments[forwardIndex] = oldSegments[afterIndex];
                        afterIndex++;
                        forwardIndex++;
                    }
                }
                {
                    blockIndex = from;
                    int blockEnd = from + count;
                    while (blockIndex < blockEnd)
                    {
                        movedValues[forwardIndex] = oldValues[blockIndex];
                        movedSegments[forwardIndex] = oldSegments[blockIndex];
                        blockIndex++;
                        forwardIndex++;
                    }
                }
                {
                    restIndex = to;
                    int restEnd = total;
                    while (restIndex < restEnd)
                    {
                        movedValues[forwardIndex] = oldValues[restIndex];
                        movedSegments[forwardIndex] = oldSegments[restIndex];
                        restIndex++;
                        forwardIndex++;
                    }
                }
            }
            else
            {
                // Backward move: the prefix [0, to), then the block, then [to, from), then [from +
                // count, total). With a b c d e f, from 3, count 2 and to 1, the pieces a, d e, b
                // c, f give a d e b c f.
                backwardIndex = 0;
                {
                    leadIndex = 0;
                    int leadEnd = to;
                    while (leadIndex < leadEnd)
                    {
                        movedValues[backwardIndex] = oldValues[leadIndex];
                        movedSegments[backwardIndex] = oldSegments[leadIndex];
                        leadIndex++;
                        backwardIndex++;
                    }
                }
                {
                    movedIndex = from;
                    int movedEnd = from + count;
                    while (movedIndex < movedEnd)
                    {
                        movedValues[backwardIndex] = oldValues[movedIndex];
                        movedSegments[backwardIndex] = oldSegments[movedIndex];
                        movedIndex++;
                        backwardIndex++;
                    }
                }
                {
                    shiftedIndex = to;
                    int shiftedEnd = from;
                    while (shiftedIndex < shiftedEnd)
                    {
                        movedValues[backwardIndex] = oldValues[shiftedIndex];
                        movedSegments[backwardIndex] = oldSegments[shiftedIndex];
                        shiftedIndex++;
                        backwardIndex++;
                    }
                }
                {
                    trailIndex = from + count;
                    int trailEnd = total;
                    while (trailIndex < trailEnd)
                    {
                        movedValues[backwardIndex] = oldValues[trailIndex];
                        movedSegments[backwardIndex] = oldSegments[trailIndex];
                        trailIndex++;
                        backwardIndex++;
                    }
                }
            }
            // The reordered values and segments go to the seven-argument constructor along with
            // the source sequence.
            return new AnnotatedSequence(sequence, null, movedValues, null, null, movedSegments, null);
        }
        return sequence;
    }
    /// <summary>
    /// A null buffer gives an empty array; otherwise exactly the limit's worth of elements is
    /// copied out through GetRange.
    /// </summary>
    private static int[] ToArray(IntBuffer buffer)
    {
        if (buffer != null)
        {
            int length = buffer.GetLimit();
            int[] result = new int[length];
            {
                buffer.GetRange(result, 0, length);
            }
            return result;
        }
        return new int[0];
    }
    /// <summary>
    /// Creates one segment per value index, passing the index and a second argument that is 1 while
    /// the index is below the base length and 0 from there on. For example, base length 3 and 5
    /// values give the arguments (0,1), (1,1), (2,1), (3,0), (4,0).
    /// </summary>
    private static List<AnnotatedSequence.Segment> CreateDefaultSegments(int baseLength, int valueLength)
    {
        List<AnnotatedSequence.Segment> list = new List<AnnotatedSequence.Segment>(valueLength);
        {
            int limit = baseLength;
            int clamped, index;
            int count = valueLength;
            index = 0;
            for (; index < count; index++)
            {
                clamped = index > limit ? limit : index;
                list.Add(new AnnotatedSequence.Segment(index, clamped != limit ? 1 : 0));
            }
        }
        return list;
    }
    /// <summary>
    /// Copies the whole backing capacity, not just up to the limit, and wraps the copy with the
    /// source position and a length of limit minus position.
    /// </summary>
    private static IntBuffer CopyBuffer(IntBuffer buffer)
    {
        if (buffer != null)
        {
            int[] copy = new int[buffer.GetCapacity()];
            int position = buffer.GetPosition();
            int limit = buffer.GetLimit();
            Array.Copy(buffer.GetBackingArray(), 0, copy, 0, copy.Length);
            return IntBuffer.Wrap(copy, position, limit - position);
        }
        return null;
    }
    /// <summary>
    /// The new list holds the same Segment instances; null stays null.
    /// </summary>
    private static List<AnnotatedSequence.Segment> CopySegments(List<AnnotatedSequence.Segment> list)
    {
        if (list != null)
        {
            List<AnnotatedSequence.Segment> copy = new List<AnnotatedSequence.Segment>(list);
            return copy;
        }
        return list;
    }
    internal sealed partial class Segment
    {
        /// <summary>
        /// Start and length describe the segment when ranges is null; GetEnd is start plus length.
        /// </summary>
        private int start;
        private int length;
        /// <summary>
        /// Flat start/end pairs, so pair i sits at 2i and 2i+1; null when the segment is a single
        /// span.
        /// </summary>
        private int[] ranges;
        private System.Collections.Generic.Dictionary<string, object> properties;
        /// <summary>
        /// Shared by all segments and keyed by property name; ResolveValue consults it whenever
        /// AddOrMerge meets an existing key.
        /// </summary>
        private static volatile System.Collections.Generic.Dictionary<string, AnnotatedSequence.Segment.IValueMerger> mergers;
        /// <summary>
        /// Gap sequences for SortRanges: shortIncrements is used when fewer than 21 pairs are
        /// sorted, longIncrements otherwise.
        /// </summary>
        private static int[] longIncrements;
        private static int[] shortIncrements;
        /// <summary>
        /// A ranges array of two or fewer entries is dropped, so a single pair such as [4, 9]
        /// leaves HasRanges false and only start and length apply.
        /// </summary>
        public Segment(int start, int length, int[] ranges)
        {
            this.start = start;
            this.length = length;
            this.ranges = ranges != null && ranges.Length > 2 ? ranges : null;
        }
        public int GetStart()
        {
            return start;
        }
        public int GetLength()
        {
            return length;
        }
        public int GetStartRange()
        {
            return GetStart();
        }
        public int GetEnd()
        {
            return GetStart() + GetLength();
        }
        public bool HasRanges()
        {
            return ranges != null;
        }
        public int[] GetRanges()
        {
            return ranges;
        }
        /// <summary>
        /// Integer division, so an odd-length array counts only complete pairs: 5 entries give 2.
        /// </summary>
        public int GetRangeCount()
        {
            if (ranges == null)
            {
                return 0;
            }
            return ranges.Length / 2;
        }
        /// <summary>
        /// The test is containment within [offset, offset + count]. Without ranges, the segment
        /// must start at or after offset and end at or before offset + count; with ranges, any
        /// single pair lying wholly inside is enough. For start 3 and length 2, (2, 4) gives true
        /// since 3 &gt;= 2 and 5 &lt;= 6, while (4, 4) gives false since 3 &lt; 4.
        /// </summary>
        public bool Overlaps(int offset, int count)
        {
            int index;
            int first;
            first = offset;
            int last = offset + count;
            if (!HasRanges())
            {
                int rangeStart = GetStartRange();
                int rangeEnd = GetEnd();
                if (rangeStart < first)
                {
                    return false;
                }
                return rangeEnd <= last;
            }
            {
                int rangeCount = GetRangeCount();
                for (index = 0; index < rangeCount; index++)
                {
                    int low = ranges[2 * index];
                    int high = ranges[2 * index + 1];
                    if (low >= first && high <= last)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The dictionary is created on first use. Dictionary.Add throws ArgumentException for a
        /// key already present, so repeated keys need AddOrMerge.
        /// </summary>
        public void AddProperty(string key, object value)
        {
            if (properties == null)
            {
                properties = new Dictionary<string, object>();
            }
            if (properties != null)
            {
                properties.Add(key, value);
            }
        }
        /// <summary>
        /// Returns null when no property was ever added; once the dictionary exists, a missing key
        /// throws KeyNotFoundException.
        /// </summary>
        public object GetProperty(string key)
        {
            if (properties != null)
            {
                return properties[key];
            }
            return null;
        }
        /// <summary>
        /// A new key is added as is; an existing key's value is replaced by what ResolveValue
        /// returns for the stored and incoming values.
        /// </summary>
        public void AddOrMerge(string key, object value)
        {
            if (properties == null)
            {
                properties = new Dictionary<string, object>();
            }
            if (properties != null)
            {
                if (properties.ContainsKey(key))
                {
                    object existing = properties[key];
                    object incoming = value;
                    properties[key] = ResolveValue(key, existing, incoming);
                }
                else
                {
                    properties.Add(key, value);
                }
            }
        }
        /// <summary>
        /// A merger registered for the key decides. Without one, the incoming value wins unless it
        /// is null, in which case the existing value stays: with existing 5, incoming null gives 5
        /// and incoming 7 gives 7.
        /// </summary>
        public static object ResolveValue(string key, object existing, object value)
        {
            AnnotatedSequence.Segment.IValueMerger merger = FindMerger(key);
            if (merger != null)
            {
                return merger.Merge(key, existing, value);
            }
            else if (value != null)
            {
                return value;
            }
            else
            {
                return existing;
            }
        }
        /// <summary>
        /// Folds every property of the other segment into this one through AddOrMerge; this
        /// segment's ranges, start and length are not touched.
        /// </summary>
        public void MergeFrom(AnnotatedSequence.Segment other)
        {
            if (other.properties != null)
            {
                {
                    foreach (System.Collections.Generic.KeyValuePair<string, object> entry in other.properties)
                    {
                        string key = entry.Key;
                        object value = entry.Value;
                        AddOrMerge(key, value);
                    }
                }
            }
        }
        /// <summary>
        /// The copy shares the ranges array and gets its own dictionary holding the same value
        /// objects; any exception yields null.
        /// </summary>
        public object Clone()
        {
            AnnotatedSequence.Segment copy = null;
            object result = default(object);
            try
            {
                copy = new AnnotatedSequence.Segment(start, length, ranges);
                if (properties != null)
                {
                    copy.properties = new System.Collections.Generic.Dictionary<string, object>(properties);
                }
                result = copy;
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Creates the shared table on first registration; registering the same key twice throws
        /// from Dictionary.Add.
        /// </summary>
        public static void RegisterMerger(string key, AnnotatedSequence.Segment.IValueMerger merger)
        {
            if (mergers == null)
            {
                mergers = new Dictionary<string, AnnotatedSequence.Segment.IValueMerger>();
            }
            if (mergers != null)
            {
                mergers.Add(key, merger);
            }
        }
        /// <summary>
        /// Returns null when no merger was ever registered or none exists for the key, since
        /// TryGetValue leaves the out value null on a miss.
        /// </summary>
        public static AnnotatedSequence.Segment.IValueMerger FindMerger(string key)
        {
            if (mergers != null)
            {
                AnnotatedSequence.Segment.IValueMerger merger;
                mergers.TryGetValue(key, out merger);
                return merger;
            }
            return null;
        }
        /// <summary>
        /// Each slot gets a separate Clone of the template, so the copies have their own
        /// dictionaries but share its ranges array.
        /// </summary>
        public static AnnotatedSequence.Segment[] CloneMany(AnnotatedSequence.Segment template, int count)
        {
            int index;
            AnnotatedSequence.Segment[] result = new AnnotatedSequence.Segment[count];
            for (index = 0; index < result.Length; index++)
            {
                result[index] = (AnnotatedSequence.Segment)template.Clone();
            }
            return result;
        }
        /// <summary>
        /// The sorted pairs decide the result's shape: none gives an empty segment at 0, exactly
        /// one gives a start/length segment spanning it, and several are first joined by
        /// JoinRanges. The properties of every item are then merged in array order, with later
        /// items going through ResolveValue on clashing keys.
        /// </summary>
        public static AnnotatedSequence.Segment Union(AnnotatedSequence.Segment[] items)
        {
            int[] pairs = CollectRanges(items);
            AnnotatedSequence.Segment result;
            if (pairs == null || pairs.Length == 0)
            {
                result = new AnnotatedSequence.Segment(0, 0);
            }
            else if (pairs.Length == 2)
            {
                int first = pairs[0];
                int last = pairs[1];
                result = new AnnotatedSequence.Segment(first, last - first);
            }
            else
            {
                result = new AnnotatedSequence.Segment(JoinRanges(pairs));
            }
            return MergeAll(result, items);
        }
        private static AnnotatedSequence.Segment MergeAll(AnnotatedSequence.Segment target, AnnotatedSequence.Segment[] items)
        {
            {
                foreach (AnnotatedSequence.Segment item in items)
                {
                    target.MergeFrom(item);
                }
            }
            return target;
        }
        /// <summary>
        /// Finds the smallest start among the pairs, with the largest end floored at 0 and the
        /// start capped at that end. For example, [2,5,8,12] gives 2, and an empty array gives 0
        /// because the floored end 0 caps int.MaxValue.
        /// </summary>
        private static int GetMinStart(int[] pairs)
        {
            int maximum;
            int minimum = int.MaxValue;
            maximum = int.MinValue;
            if (pairs != null)
            {
                {
                    for (int index = 0; index < pairs.Length; index += 2)
                    {
                        int low = pairs[index];
                        int high = pairs[index + 1];
                        if (low < minimum)
                        {
                            minimum = low;
                        }
                        if (high > maximum)
                        {
                            maximum = high;
                        }
                    }
                }
                if (maximum < 0)
                {
                    maximum = 0;
                }
                if (minimum > maximum)
                {
                    minimum = maximum;
                }
            }
            return minimum;
        }
        /// <summary>
        /// Uses the same scan and limits as GetMinStart and returns the largest end minus the
        /// smallest start. For example, [2,5,8,12] gives 10, and [-5,-3] floors the end to 0 and
        /// gives 5.
        /// </summary>
        private static int GetSpan(int[] pairs)
        {
            int maximum;
            int minimum = int.MaxValue;
            maximum = int.MinValue;
            if (pairs != null)
            {
                {
                    for (int index = 0; index < pairs.Length; index += 2)
                    {
                        int low = pairs[index];
                        int high = pairs[index + 1];
                        if (low < minimum)
                        {
                            minimum = low;
                        }
                        if (high > maximum)
                        {
                            maximum = high;
                        }
                    }
                }
                if (maximum < 0)
                {
                    maximum = 0;
                }
                if (minimum > maximum)
                {
                    minimum = maximum;
                }
            }
            return maximum - minimum;
        }
        /// <summary>
        /// The first pass counts one pair per plain segment and GetRangeCount pairs per segment
        /// with ranges, so the parallel arrays are allocated once. The second pass fills them,
        /// using start and GetEnd for plain segments.
        /// </summary>
        private static int[] CollectRanges(AnnotatedSequence.Segment[] items)
        {
            int position;
            int total = 0;
            int pairIndex, index, itemIndex;
            AnnotatedSequence.Segment item;
            int[] starts, ends, pairs;
            {
                index = 0;
                AnnotatedSequence.Segment current;
                int count = items.Length;
                for (; index < count; index++)
                {
                    current = items[index];
                    if (current.HasRanges())
                    {
                        total += current.GetRangeCount();
                    }
                    else
                    {
                        total++;
                    }
                }
            }
            starts = new int[total];
            ends = new int[total];
            {
                itemIndex = 0;
                position = 0;
                for (; itemIndex < items.Length; itemIndex++)
                {
                    item = items[itemIndex];
                    if (item.HasRanges())
                    {
                        pairs = item.GetRanges();
                        for (pairIndex = 0; pairIndex < pairs.Length; pairIndex += 2)
                        {
                            starts[position] = pairs[pairIndex];
                            ends[position] = pairs[pairIndex + 1];
                            position++;
                        }
                    }
                    else
                    {
                        starts[position] = item.GetStartRange();
                        ends[position] = item.GetEnd();
                        position++;
                    }
                }
            }
            return SortRanges(starts, ends);
        }
        /// <summary>
        /// Gapped insertion sort over the parallel start and end arrays. Each pass moves an entry
        /// back across entries gap apart while their start is larger, or equal with a larger end,
        /// so the order key is start then end. The arrays are sorted in place and then interleaved
        /// into [s0, e0, s1, e1, ...].
        /// </summary>
        private static int[] SortRanges(int[] starts, int[] ends)
        {
            int slot;
            int index;
            int position;
            int count = starts.Length;
            foreach (int gap in count < 21 ? shortIncrements : longIncrements)
            {
                {
                    position = gap;
                    int previousStart, current, end;
                    end = count;
                    for (; position < end; position++)
                    {
                        int currentStart = starts[position];
                        int currentEnd = ends[position];
                        int previousEnd;
                        current = position;
                        for (slot = current; slot >= gap; slot -= gap)
                        {
                            previousStart = starts[slot - gap];
                            previousEnd = ends[slot - gap];
                            if (previousStart > currentStart)
                            {
                                starts[slot] = previousStart;
                                ends[slot] = previousEnd;
                            }
                            else
                            {
                                // Stops at a smaller start, or at an equal start whose end is not
                                // larger, which keeps equal pairs in their current order.
                                if (previousStart != currentStart || previousEnd <= currentEnd)
                                {
                                    break;
                                }
                                starts[slot] = previousStart;
                                ends[slot] = previousEnd;
                            }
                        }
                        starts[slot] = currentStart;
                        ends[slot] = currentEnd;
                    }
                }
            }
            int[] result = new int[count * 2];
            {
                for (index = 0; index < count; index++)
                {
                    result[index * 2] = starts[index];
                    result[index * 2 + 1] = ends[index];
                }
                return result;
            }
        }
        /// <summary>
        /// Expects pairs sorted by start. The first pass only counts runs so the result can be
        /// sized exactly, and the second repeats the same walk and writes them. A pair starts a new
        /// run only when its start is past the current run's end, so touching pairs such as [1,3]
        /// and [3,5] are joined; for example, [1,3, 2,6, 8,9] gives [1,6, 8,9].
        /// </summary>
        private static int[] JoinRanges(int[] pairs)
        {
            int index, currentEnd, count, currentStart;
            int[] result;
            int length, firstStart, firstEnd, nextStart, nextEnd, slot;
            int total = pairs.Length;
            {
                index = 0;
                length = total;
                count = 0;
                // -1 marks that no run exists yet; a run whose end is negative also makes the next
                // pair start a new run.
                currentStart = currentEnd = -1;
                for (; index < length; index += 2)
                {
                    firstStart = pairs[index];
                    firstEnd = pairs[index + 1];
                    if (currentEnd < 0 || firstStart > currentEnd)
                    {
                        currentStart = firstStart;
                        currentEnd = firstEnd;
                        count++;
                    }
                    else if (firstStart >= currentStart && firstEnd > currentEnd)
                    {
                        currentEnd = firstEnd;
                    }
                }
            }
            result = new int[count * 2];
            {
                index = 0;
                length = total;
                count = 0;
                currentStart = currentEnd = -1;
                for (; index < length; index += 2)
                {
                    nextStart = pairs[index];
                    nextEnd = pairs[index + 1];
                    slot = count * 2;
                    if (currentEnd < 0 || nextStart > currentEnd)
                    {
                        currentStart = nextStart;
                        currentEnd = nextEnd;
                        result[slot] = currentStart;
                        result[slot + 1] = currentEnd;
                        count++;
                    }
                    else if (nextStart >= currentStart)
                    {
                        if (nextEnd > currentEnd)
                        {
                            currentEnd = nextEnd;
                        }
                        // slot - 1 is the end entry of the latest run, because count has not
                        // advanced since that run was written.
                        result[slot - 1] = currentEnd;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Per-key merge callback whose return value replaces the stored property.
        /// </summary>
        internal interface IValueMerger
        {
            object Merge(string key, object existing, object value);
        }
    }
}
