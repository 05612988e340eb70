/*
 * Provides a growable generic array whose backing buffer `items` and live length `Count` are kept
 * apart, so capacity can exceed the element count. The array also answers dynamic member access by
 * numeric id, exposing its buffer, its count and method bindings. Alongside it sit small data
 * holders for events, nodes and hyperlinks, and a font mapper that converts between character
 * codes and glyph ids in both directions. A layout element and a set of sample statistics helpers
 * complete the file. The array instances share one recursion counter for text rendering.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using Ap = DraneZo;

internal sealed partial class DynamicArray<T0> : DynamicMemberBase, IDynamicObject, IPropertyAccessor, IAccessor
{
    private static bool initialized;
    public static int nestingDepth;
    public static int defaultCapacity;
    public int Count;
    public T0[] items;

    /// <summary>
    /// Every closed generic type runs its own static constructor, but all of them write the fields
    /// of DynamicArray&lt;object&gt;, so the nesting counter is shared by every element type; the
    /// flag makes only the first run reset it.
    /// </summary>
    static DynamicArray()
    {
        if (DynamicArray<object>.initialized)
        {
            return;
        }
        DynamicArray<object>.initialized = true;
        DynamicArray<object>.nestingDepth = 0;
        DynamicArray<object>.defaultCapacity = 4;
    }

    public DynamicArray(T0[] a)
    {
        DynamicArray<object>.Initialize<T0>(this, a);
    }

    public DynamicArray()
    {
        DynamicArray<object>.Initialize<T0>(this);
    }

    /// <summary>
    /// Adopts the caller's array as the buffer without copying, so later writes through either
    /// reference are visible to both, and Count becomes the full array length.
    /// </summary>
    private static void Initialize<T_c>(DynamicArray<T_c> a, T_c[] b)
    {
        a.Count = b.Length;
        a.items = b;
    }

    private static void Initialize<T_c>(DynamicArray<T_c> a)
    {
        a.Count = 0;
        a.items = new T_c[0];
    }

    public static object ResolveObject<T_c_c>(IDynamicObject a)
    {
        if (null == a)
        {
            return null;
        }

        object result = a.GetAs<T_c_c>();

        return result;
    }

    public static DynamicArray<X> FromArray<X>(X[] a)
    {
        DynamicArray<X> result = new DynamicArray<X>(a);

        return result;
    }

    /// <summary>
    /// The new array is all default values and Count already equals the capacity, so
    /// WithCapacity(3) gives three default elements rather than an empty list with room for three.
    /// </summary>
    public static DynamicArray<Y> WithCapacity<Y>(int a)
    {
        DynamicArray<Y> result = new DynamicArray<Y>(new Y[a]);

        return result;
    }

    /// <summary>
    /// Only the live ranges are copied, so spare capacity in either operand never appears in the
    /// result; neither operand is changed.
    /// </summary>
    public DynamicArray<T0> Concat(DynamicArray<T0> a)
    {
        T0[] combined = new T0[Count + a.Count];

        Array.Copy((Array)items, 0, combined, 0, Count);
        Array.Copy((Array)a.items, 0, combined, Count, a.Count);

        return new DynamicArray<T0>(combined);
    }

    /// <summary>
    /// When the buffer has spare room the new items are copied in place; otherwise the buffer grows
    /// to exactly the new count, with no doubling. For example, Count 3 in a buffer of 4 plus two
    /// items gives newCount 5, so a 5-slot array is allocated.
    /// </summary>
    public void AddRange(T0[] a)
    {
        T0[] buffer = items;
        int newCount = Count + a.GetLength(0);

        if (buffer.GetLength(0) >= newCount)
        {
            Array.Copy((Array)a, 0, buffer, Count, a.GetLength(0));
        }
        else
        {
            T0[] grown = new T0[newCount];

            Array.Copy((Array)buffer, 0, grown, 0, Count);
            Array.Copy((Array)a, 0, grown, Count, a.GetLength(0));

            items = grown;
        }

        Count = newCount;
    }

    /// <summary>
    /// Doubles the capacity when full, starting from 4 when Count is 0; for example Count 4 in a
    /// 4-slot buffer grows to 8. The return value is the count after the append.
    /// </summary>
    public int Add(T0 a)
    {
        if (Count >= items.GetLength(0))
        {
            T0[] grown = new T0[Count != 0 ? Count << 1 : 4];

            items.CopyTo((Array)grown, 0);

            items = grown;
        }

        items[Count] = a;

        int newCount = Count + 1;

        Count = newCount;

        return newCount;
    }

    /// <summary>
    /// Follows start/end slicing: a negative start or end counts back from Count, a missing end
    /// means Count, and the end is clamped to Count. For example, Count 5 with Slice(-2, none)
    /// gives start 3, end 5 and copies elements 3 and 4. A start past the end yields an empty
    /// array, and the source is never changed.
    /// </summary>
    public DynamicArray<T0> Slice(int a, OptionalValue<int> b)
    {
        if (a < 0)
        {
            a = Count + a;

            if (a < 0)
            {
                a = 0;
            }
        }

        if (!b.HasValue)
        {
            b = new OptionalValue<int>(Count, true);
        }
        else
        {
            if (b.Value < 0)
            {
                b = new OptionalValue<int>(Count + b.Value, true);
            }
        }

        if (b.Value > Count)
        {
            b = new OptionalValue<int>(Count, true);
        }

        int length = b.Value - a;

        if (length < 0)
        {
            // Reached when start lies beyond end, including a start larger than Count; a start
            // equal to end instead produces a zero-length copy below.
            return new DynamicArray<T0>();
        }

        T0[] slice = new T0[length];
        Array.Copy((Array)items, a, slice, 0, length);

        return new DynamicArray<T0>(slice);
    }

    /// <summary>
    /// The empty case returns early, so ForEachInRange never receives -1 as its second bound.
    /// </summary>
    public void ForEach(ArgumentDispatcher a)
    {
        if (Count == 0)
        {
            return;
        }
        ForEachInRange(0, Count - 1, a);
    }

    /// <summary>
    /// Removes up to b elements starting at a and returns them as a new array. A negative count
    /// removes nothing, a negative start counts back from Count, a start past Count removes
    /// nothing, and the count is clamped to the elements remaining.
    /// </summary>
    public DynamicArray<T0> Extract(int a, int b)
    {
        if (b < 0)
        {
            return new DynamicArray<T0>();
        }
        if (a < 0)
        {
            a = Count + a;
            if (a < 0)
            {
                a = 0;
            }
        }
        if (a > Count)
        {
            a = 0;
            b = 0;
        }
        else if (a + b > Count)
        {
            b = Count - a;
            if (b < 0)
            {
                b = 0;
            }
        }

        T0[] buffer = items;
        T0[] removed = new T0[b];
        Array.Copy((Array)buffer, a, removed, 0, b);
        DynamicArray<T0> result = new DynamicArray<T0>(removed);

        // Shifts the tail left over the removed block. For example, Count 5 with Extract(1, 2)
        // moves elements 3 and 4 to positions 1 and 2, leaving Count at 3.
        int end = a + b;
        Array.Copy((Array)buffer, end, buffer, a, Count - end);
        Count -= b;

        // Clears the vacated slots at the old end to default values, slots 4 then 3 in the example
        // above, so the buffer holds no stale references past Count.
        while ((b = b - 1) >= 0)
        {
            buffer[Count + b] = default(T0);
        }

        return result;
    }

    /// <summary>
    /// Applies the same index rules as Extract, but discards the removed elements instead of
    /// building a result array.
    /// </summary>
    public void RemoveRange(int a, int b)
    {
        if (b < 0)
        {
            return;
        }
        if (a < 0)
        {
            a = Count + a;
            if (a < 0)
            {
                a = 0;
            }
        }
        if (a > Count)
        {
            a = 0;
            b = 0;
        }
        else if (a + b > Count)
        {
            b = Count - a;
            if (b < 0)
            {
                b = 0;
            }
        }

        T0[] buffer = items;
        int end = a + b;
        Array.Copy((Array)buffer, end, buffer, a, Count - end);
        Count -= b;

        while ((b = b - 1) >= 0)
        {
            buffer[Count + b] = default(T0);
        }
    }

    /// <summary>
    /// Guards against runaway recursion when arrays render nested arrays. Beyond five levels of
    /// shared depth, a fixed decoded string is returned instead of calling GetTag.
    /// </summary>
    public string GetText()
    {
        string result;

        if (DynamicArray<object>.nestingDepth >= 5)
        {
            return StringDecoder2.DecodeString(1581071795);
        }

        DynamicArray<object>.nestingDepth++;

        try
        {
            string tag = GetTag();
            // The counter is decremented on both the success path and the failure path so it stays
            // balanced; without that, one failure would shorten the allowed nesting for every
            // later call.
            DynamicArray<object>.nestingDepth = DynamicArray<object>.nestingDepth - 1;
            result = tag;
        }
        catch (Exception ex)
        {
            // Records the exception before rethrowing it in its unwrapped form, and the depth
            // counter is restored first.
            ExceptionTrace.CurrentException = ex;
            object error = WrappedException.Wrap(ex).GetWrappedError();
            DynamicArray<object>.nestingDepth--;
            throw (Exception)WrappedException.Unwrap(error);
        }

        return result;
    }

    /// <summary>
    /// Shifts all live elements right by one and writes the new one at index 0. A full buffer grows
    /// to 2 × count + 1, so an empty zero-length buffer becomes 1 slot. The in-place branch depends
    /// on Array.Copy handling overlapping source and destination ranges correctly.
    /// </summary>
    public void AddFirst(T0 a)
    {
        T0[] buffer = items;
        int count = Count;

        if (count >= buffer.Length)
        {
            T0[] grown = new T0[(count << 1) + 1];
            Array.Copy((Array)buffer, 0, grown, 1, count);
            items = grown;
        }
        else
        {
            Array.Copy((Array)buffer, 0, buffer, 1, count);
        }

        items[0] = a;
        Count++;
    }

    /// <summary>
    /// A negative index counts back from Count and is clamped at 0. An index at or past the end
    /// appends through Add, and index 0 goes through AddFirst, so the remaining branches only
    /// handle strictly interior positions.
    /// </summary>
    public void Insert(int a, T0 b)
    {
        int count = Count;

        if (a < 0)
        {
            a = count + a;
            if (a < 0)
            {
                a = 0;
            }
        }

        if (a >= count)
        {
            Add(b);
            return;
        }

        if (a == 0)
        {
            AddFirst(b);
            return;
        }

        // When full, the element is placed while copying into a buffer of 2 × Count + 1, which
        // leaves the gap at index a without a second shift.
        if (count >= items.Length)
        {
            T0[] grown = new T0[(Count << 1) + 1];
            Array.Copy((Array)items, 0, grown, 0, a);
            grown[a] = b;
            Array.Copy((Array)items, a, grown, a + 1, count - a);
            items = grown;
            Count++;
            return;
        }

        T0[] buffer = items;
        Array.Copy((Array)buffer, a, buffer, a + 1, count - a);
        Array.Copy((Array)buffer, 0, buffer, 0, a);
        buffer[a] = b;
        Count++;
    }

    /// <summary>
    /// The copy is trimmed to exactly Count slots, so its capacity equals its length.
    /// </summary>
    public DynamicArray<T0> CloneList()
    {
        int count = Count;
        T0[] copy = new T0[count];

        Array.Copy((Array)items, 0, copy, 0, count);

        return new DynamicArray<T0>(copy);
    }

    public IndexedWrapper<T0> AsReadOnly()
    {
        return new IndexedWrapper<T0>(this);
    }

    public DynamicItemList<T0> AsCollectionView()
    {
        return new DynamicItemList<T0>(this);
    }

    /// <summary>
    /// Sets the length to a. Growing keeps existing elements through Array.Resize and exposes
    /// whatever the buffer holds between the old and new count. Shrinking goes through RemoveRange,
    /// which clears the dropped slots.
    /// </summary>
    public void Select(int a)
    {
        if (Count < a)
        {
            if (items.Length < a)
            {
                Array.Resize<T0>(ref items, a);
            }
            Count = a;
            return;
        }

        if (Count > a)
        {
            RemoveRange(a, Count - a);
        }
    }

    /// <summary>
    /// Writes at any index, growing the buffer when needed. Writing exactly at the buffer length
    /// doubles it to 2 × index + 1, while writing further out allocates exactly index + 1. For
    /// example, with a 4-slot buffer, SetAt(4, x) allocates 9 slots and SetAt(10, x) allocates 11.
    /// Count then extends to index + 1, and any gap is left at default values.
    /// </summary>
    public T0 SetAt(int a, T0 b)
    {
        uint index = (uint)a;
        T0[] buffer = items;

        if ((long)index >= buffer.Length)
        {
            uint newSize = index + 1u;
            if ((long)index == buffer.Length)
            {
                newSize = (index << 1) + 1u;
            }
            T0[] grown = new T0[(int)newSize];
            buffer.CopyTo((Array)grown, 0);
            buffer = grown;
            items = buffer;
        }

        if ((long)index >= Count)
        {
            Count = (int)index + 1;
        }

        buffer[(int)index] = b;
        return b;
    }

    /// <summary>
    /// Writes straight into the buffer without changing Count. An index beyond Count but within
    /// capacity stores a value outside the live range, and an index past the buffer length throws
    /// from the array access.
    /// </summary>
    public T0 Replace(int a, T0 b)
    {
        items[a] = b;

        return b;
    }

    /// <summary>
    /// The id handled here is the same one GetFlags answers with Count, so assigning a number
    /// through it truncates the value toward zero and sets the length directly, without resizing
    /// the buffer.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        if (b == 520590566)
        {
            Count = (int)c;
            return c;
        }

        return base.GetDoubleWithFlag(a, b, c, d);
    }

    /// <summary>
    /// The buffer and the count are assigned independently here, with no check that Count fits
    /// within the new array. The array case requires the value to be a T0[], otherwise the cast
    /// throws.
    /// </summary>
    public override object SetMemberValue(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 4745537:
                items = (T0[])c;
                return c;
            case 520590566:
                Count = StringOps.ToInt32(c);
                return c;
            default:
                return base.SetMemberValue(a, b, c, d);
        }
    }

    /// <summary>
    /// Resolves a member id to the raw buffer, to Count, or to a TargetMethodBinding holding this
    /// array, a decoded name and the same id. Unknown ids fall through to the base class.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 4745537:
                return items;
            case 520590566:
                return Count;
            case 5442204:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580658821), 5442204);
            case 5594513:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580473778), 5594513);
            case 76061764:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580436764), 76061764);
            case 87367608:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580726249), 87367608);
            case 142301684:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580433793), 142301684);
            case 328878574:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579499146), 328878574);
            case 359333139:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888520), 359333139);
            case 452737314:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580409577), 452737314);
            case 501039929:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579633457), 501039929);
            case 746281503:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580436836), 746281503);
            case 946786476:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888417), 946786476);
            case 1067353468:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888337), 1067353468);
            case 1103412149:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580454527), 1103412149);
            case 1181037546:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580916795), 1181037546);
            case 1204816148:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580236791), 1204816148);
            case 1247875546:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580917443), 1247875546);
            case 1257164128:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579328881), 1257164128);
            case 1280845662:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580438299), 1280845662);
            case 1282943179:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579328578), 1282943179);
            case 1352786672:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579329256), 1352786672);
            case 1532710347:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579330872), 1532710347);
            case 1620824029:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579331567), 1620824029);
            case 1621420777:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579331576), 1621420777);
            case 1623148745:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888378), 1623148745);
            case 1915412854:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579333515), 1915412854);
            case 1916009602:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579333559), 1916009602);
            case 2025055113:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888356), 2025055113);
            case 2082663554:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580888349), 2082663554);
            case 2127021138:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580448251), 2127021138);
            default:
                return base.GetFlags(a, b, c, d, e);
        }
    }

    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        if (b == 520590566)
        {
            double count = Count;
            return count;
        }

        return base.GetNumberWithFlags(a, b, c, d);
    }

    /// <summary>
    /// Appends this type's two names to the caller's list before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.DecodeString(1579383858));
        a.Add(StringDecoder2.DecodeString(1580726757));
        base.SetHandler(a);
    }

    public T0 this[int a]
    {
        get
        {
            return GetAt(a);
        }
        set
        {
            SetAt(a, value);
        }
    }

    object IDynamicObject.this[int a]
    {
        get
        {
            return GetAt(a);
        }
        set
        {
            SetAt(a, (T0)value);
        }
    }

    /// <summary>
    /// Goes through GetText, so the shared nesting limit also applies to string conversion.
    /// </summary>
    public override string ToString()
    {
        return GetText();
    }
}

/// <summary>
/// Stores a name and a target element, and both overrides do nothing.
/// </summary>
internal sealed class NamedChange : ModelBase
{
    public NamedChange(string a, ReportElement b)
    {
        name = a;
        target = b;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Release()
    {
    }
}

internal class ItemEventArgs : EventArgs
{
    private int order = 0;
    private bool flagged = false;
    private StyleOrigin target = null;
    private NodeKind11 source;
    private string name;
    private long offset;
    private long length;

    internal ItemEventArgs(string a, NodeKind11 b)
    {
        name = a;
        source = b;
    }

    internal int GetOrder()
    {
        return order;
    }

    internal void SetOrder(int a)
    {
        order = a;
    }

    internal StyleOrigin GetTarget()
    {
        return target;
    }

    internal void SetTarget(StyleOrigin a)
    {
        target = a;
    }

    internal bool GetFlagged()
    {
        return flagged;
    }

    /// <summary>
    /// Uses OR so the flag can only be raised: after MarkFlagged(true), a later MarkFlagged(false)
    /// leaves it true.
    /// </summary>
    internal void MarkFlagged(bool a)
    {
        flagged |= a;
    }

    internal NodeKind11 GetSource()
    {
        return source;
    }

    internal void SetSource(NodeKind11 a)
    {
        source = a;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string a)
    {
        name = a;
    }

    internal long GetOffset()
    {
        return offset;
    }

    internal void SetOffset(long a)
    {
        offset = a;
    }

    internal long GetLength()
    {
        return length;
    }

    internal void SetLength(long a)
    {
        length = a;
    }
}

internal sealed class IntArrayNode : NodeBinding2
{
    /// <summary>
    /// Holds the caller's array by reference, and GetValues returns that same array.
    /// </summary>
    internal int[] Values;

    public IntArrayNode(AttributeType a, PclParameter b, int[] c) : base(a)
    {
        link = b;
        Values = c;
    }

    public int[] GetValues()
    {
        return Values;
    }

    public void SetValues(int[] a)
    {
        Values = a;
    }
}

internal sealed class HyperlinkInfo
{
    /// <summary>
    /// Fixed at construction, unlike the text, fragments and bounds, which have setters.
    /// </summary>
    public readonly Ap.Annotations.LinkAnnotation Link;
    private string text;
    private Ap.Text.TextFragmentCollection fragments;
    private Ap.Rectangle bounds;

    public HyperlinkInfo(string a, Ap.Text.TextFragmentCollection b, Ap.Rectangle c, Ap.Annotations.LinkAnnotation d)
    {
        SetText(a);
        SetFragments(b);
        SetBounds(c);
        Link = d;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string a)
    {
        text = a;
    }

    public Ap.Text.TextFragmentCollection GetFragments()
    {
        return fragments;
    }

    public void SetFragments(Ap.Text.TextFragmentCollection a)
    {
        fragments = a;
    }

    public Ap.Rectangle GetBounds()
    {
        return bounds;
    }

    public void SetBounds(Ap.Rectangle a)
    {
        bounds = a;
    }
}

/// <summary>
/// Translates between character codes and glyph ids using the font's lookup table, falling back to
/// its name table. Lookup goes from code to glyph, and FindId goes from glyph back to code.
/// </summary>
internal sealed class GlyphMapper2 : IObjectTable
{
    private OpenTypeFont font;
    /// <summary>
    /// Reverse table indexed by glyph id, built lazily on the first FindId call and reused
    /// afterwards for this mapper.
    /// </summary>
    private uint[] glyphToCode;

    internal GlyphMapper2(OpenTypeFont a)
    {
        font = a;
    }

    /// <summary>
    /// Returns 0 for anything that is not a SymbolKey, and for any glyph with no known code.
    /// </summary>
    public uint FindId(GlyphInfo a)
    {
        SymbolKey b = a as SymbolKey;

        if (null == b)
        {
            return 0u;
        }

        ComponentRecord2 c = font.GetTables().GetLookupTable() != null ? font.GetTables().GetLookupTable().GetPrimaryEntry() : null;

        // The reverse table is used when a primary entry exists, unless that entry has kind 3 and
        // index 0; in that case, or with no entry, the name-table path below is used.
        if (c != null && (c.GetKind() != 3 || c.GetIndex() != 0))
        {
            if (glyphToCode == null)
            {
                glyphToCode = new uint[(int)font.GetTables().GetProfile().GetGlyphCount()];

                System.Collections.Generic.List<uint> d = c.GetOffsets();

                // Each code is translated to its glyph, and the code is stored at that glyph's
                // slot. Glyph 0 and out-of-range glyphs are skipped, and when several codes map to
                // one glyph, the last one visited wins.
                foreach (var e in d)
                {
                    uint f = c.Translate((ushort)e);

                    if (f != 0u && f < glyphToCode.Length)
                    {
                        glyphToCode[f] = (ushort)e;
                    }
                }
            }

            if (b.GetRawValue() < 0u || b.GetRawValue() >= font.GetTables().GetProfile().GetGlyphCount())
            {
                return 0u;
            }

            return glyphToCode[b.GetRawValue()];
        }

        // Looks up the glyph's name and, unless it equals one decoded constant, parses it into a
        // code truncated to 16 bits.
        if (font.GetTables().GetNameTable() != null)
        {
            string f = font.GetTables().GetNameTable().GetName(b.GetRawValue());

            if (f != StringDecoder2.DecodeString(1580668227))
            {
                return (ushort)CharacterClassifier2.Instance().ParseCode(f);
            }
        }

        return 0u;
    }

    /// <summary>
    /// The arguments reach VisitPair in reversed order, b first.
    /// </summary>
    public void Remap(uint a, uint b)
    {
        font.GetTables().GetLookupTable().VisitPair(b, a);
    }

    public GlyphInfo LookupGlyph(uint a)
    {
        return Lookup(a);
    }

    /// <summary>
    /// With a primary lookup entry, a SymbolKey is always returned, even for glyph 0. Otherwise the
    /// name table is searched for the formatted code. The method throws only when both tables are
    /// absent, and returns null when the name table lacks the code.
    /// </summary>
    public GlyphInfo Lookup(uint a)
    {
        ComponentRecord2 record = null;

        if (font.GetTables().GetLookupTable() != null)
        {
            record = font.GetTables().GetLookupTable().GetPrimaryEntry();
        }

        uint glyph = 0u;

        if (record != null)
        {
            glyph = MapCode(record, a);
            return new SymbolKey(glyph);
        }

        if (font.GetTables().GetNameTable() != null)
        {
            string code = CharacterClassifier2.Instance().FormatCode(a);

            glyph = font.GetTables().GetNameTable().FindIndex(code);

            if (glyph != 0u)
            {
                return new SymbolKey(glyph);
            }
        }

        if (font.GetTables().GetLookupTable() == null && font.GetTables().GetNameTable() == null)
        {
            throw new FontTableException(StringDecoder2.DecodeString(1580469648));
        }

        return null;
    }

    /// <summary>
    /// Uses the first entry for the spec's platform and encoding, so at least one entry must exist.
    /// A non-EncodingSpec argument returns null.
    /// </summary>
    public GlyphInfo Register(TableSpec a, uint b)
    {
        EncodingSpec spec = a as EncodingSpec;
        SymbolKey key = null;

        if (spec != null)
        {
            ComponentRecord2[] entries = font.GetTables().GetLookupTable().GetEntries(spec.GetPlatformId(), spec.GetEncodingId());

            key = new SymbolKey(entries[0].Translate(b));
        }

        return key;
    }

    /// <summary>
    /// A glyph at or beyond font.Depth() is treated as 0. An unmapped code below 256 is retried at
    /// 61440 plus the code, so 65 retries at 61505, and that result gets the same range check.
    /// </summary>
    private uint MapCode(ComponentRecord2 a, uint b)
    {
        uint glyph = a.Translate(b);

        if ((long)glyph < font.Depth())
        {
            if (glyph == 0u && b < 256u)
            {
                glyph = a.Translate((ushort)(61440u + b));

                if ((long)glyph >= font.Depth())
                {
                    glyph = 0u;
                }
            }
        }
        else
        {
            glyph = 0u;
        }

        return glyph;
    }
}

/// <summary>
/// Placement data for one element. EmitEnd loads bindings for this element, AttachPainter stores
/// the painter, and EmitBegin does nothing.
/// </summary>
internal sealed class LayoutBox6 : ReportElement
{
    public float Left;
    public float Top;
    public float Scale;
    public ReadFlags Style4;
    public int Rank;
    public int Slot;
    public override string ElementName()
    {
        return StringDecoder2.DecodeString(1580633352);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void AttachPainter(LayoutNode6 a)
    {
        Painter = a;
    }

    public override void EmitBegin(LayoutNode6 a)
    {
    }
}

internal sealed class Statistics
{
    /// <summary>
    /// Returns 0 for a null or empty list instead of dividing by zero.
    /// </summary>
    internal static double Mean(List<double> items)
    {
        if (items == null || items.Count == 0)
        {
            return 0;
        }

        double a = 0;

        foreach (double item in items)
        {
            a += item;
        }

        return a / items.Count;
    }

    /// <summary>
    /// Computes the variance as the mean of squares minus the square of the mean, scaled by n/(n-1)
    /// for a sample estimate. For example, 1, 2, 3 gives mean 2 and mean of squares 14/3, so (14/3
    /// − 4) × 3/2 = 1 and std is 1.
    /// </summary>
    internal static void MeanAndStdDev(List<double> items, out double mean, out double std)
    {
        if (items == null || items.Count == 0)
        {
            mean = 0;
            std = 0;

            return;
        }

        var power = new System.Collections.Generic.List<double>(items.Count);

        foreach (var item in items)
        {
            power.Add(item * item);
        }

        mean = Mean(items);

        // A single item makes the divisor zero, so double.MaxValue is used. For one value the two
        // means cancel to 0, so std is still 0.
        double num2 = (items.Count - 1) != 0 ? (double)items.Count / (items.Count - 1) : double.MaxValue;

        std = Math.Sqrt((Mean(power) - mean * mean) * num2);
    }

    /// <summary>
    /// Returns std divided by mean, so 1, 2, 3 gives 0.5. A zero mean, including the null and empty
    /// cases, returns 1 instead.
    /// </summary>
    internal static double CoefficientOfVariation(List<double> items, out double mean, out double std)
    {
        MeanAndStdDev(items, out mean, out std);

        if (mean != 0)
        {
            return std / mean;
        }
        else
        {
            return 1;
        }
    }
}
