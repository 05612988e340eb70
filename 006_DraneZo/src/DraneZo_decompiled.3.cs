/*
 * Holds several unrelated internal helpers that share a common string table for their literal
 * text. GrowableList is an array-backed list that doubles its capacity as it grows and can hand
 * out its backing array, slices and a struct enumerator. The attribute element classes each keep
 * the one attribute of their kind seen during a visit, then either apply it to a render context or
 * write it back followed by a fixed code. NamedTargetGroup answers range and sub-node lookups and
 * offers a shallow Clone and a deep Copy. CheckboxGlyph centers itself in a square and pre-renders
 * an unchecked and a checked appearance before writing its state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
internal sealed partial class GrowableList<T0> : IIndexedList2<T0>, IIndexedList<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable {
    /// <summary>
    /// Backing store; slots at index count and above are unused, and it stays null while capacity
    /// is zero.
    /// </summary>
    private T0[] items;

    private int count;

    /// <summary>
    /// A capacity of zero leaves the backing array null, so the first Add allocates it.
    /// </summary>
    public GrowableList(int a)
    {
        if (a < 0)
        {
            ThrowNegativeCapacity();
        }
        items = ((a > 0) ? new T0[a] : null);
        count = 0;
    }

    /// <summary>
    /// Adopts the given array directly as a full list, so count equals its length and the next Add
    /// must grow it.
    /// </summary>
    internal GrowableList(T0[] a)
    {
        items = a;
        count = a.Length;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ThrowNegativeCapacity()
    {
        ArgumentGuard2.gaml(StringTable5.Lookup(-843608767), StringTable5.Lookup(-843608734));
    }

    internal int GetCapacity()
    {
        if (items != null)
        {
            return items.Length;
        }
        return 0;
    }

    /// <summary>
    /// Grows or shrinks the backing array to exactly a slots, keeping the first count elements. A
    /// value below count goes to ArgumentGuard2.gamk, a value equal to the current capacity does
    /// nothing, and zero with an empty list sets the array back to null.
    /// </summary>
    internal void SetCapacity(int a)
    {
        if (a < count)
        {
            ArgumentGuard2.gamk(StringTable5.Lookup(-844755475), a);
        }
        else if (a != ((items != null) ? items.Length : 0))
        {
            if (a > 0)
            {
                T0[] array = new T0[a];
                if (count > 0)
                {
                    Array.Copy(items, 0, array, 0, count);
                }
                items = array;
            }
            else
            {
                items = null;
            }
        }
    }

    public int GetCount()
    {
        return count;
    }

    public T0 this[int a]
    {
        get
        {
            return items[a];
        }
        internal set
        {
            items[a] = value;
        }
    }

    /// <summary>
    /// Passes the other list's backing array, limited to its first count elements, to the slice
    /// overload of AddRange, so unused tail slots of the source are never added.
    /// </summary>
    public void AddRange<TSource>(GrowableList<TSource> a) where TSource : class, T0
    {
        T0[] array = a.items;
        AddRange(new ArraySlice<T0>(array, 0, a.count));
    }

    /// <summary>
    /// Capacity doubles when full, with a floor of 4: 0 becomes 4, 4 becomes 8, 8 becomes 16.
    /// Array.Resize also creates the array when it is still null.
    /// </summary>
    public void Add(T0 a)
    {
        int num = GetCapacity();
        if (count == num)
        {
            Array.Resize(ref items, Math.Max(num * 2, 4));
        }
        items[count++] = a;
    }

    /// <summary>
    /// Only the used slots are cleared, so that the array stops holding references to removed
    /// elements; capacity is kept for reuse.
    /// </summary>
    public void Clear()
    {
        if (count > 0)
        {
            Array.Clear(items, 0, count);
            count = 0;
        }
    }

    /// <summary>
    /// Sorts only the first count elements, leaving the unused tail slots out of the comparison.
    /// </summary>
    public void Sort(IComparer<T0> comparer)
    {
        if (count > 1)
        {
            Array.Sort(items, 0, count, comparer);
        }
    }

    public void Append(T0 a)
    {
        Add(a);
    }

    /// <summary>
    /// Reads the final element, then removes it through RemoveAt. The list must be non-empty, since
    /// otherwise the index is -1.
    /// </summary>
    public T0 RemoveLast()
    {
        int num = count - 1;
        T0 result = this[num];
        RemoveAt(num);
        return result;
    }

    /// <summary>
    /// Hands out the backing array itself together with the used length. Only the first length
    /// slots are meaningful, and a later Add that grows the list replaces the array, leaving the
    /// exported one stale.
    /// </summary>
    public void ExportBuffer(out T0[] buffer, out int length)
    {
        buffer = items;
        length = count;
    }

    /// <summary>
    /// Shrinks to count only when the spare slots exceed a. With capacity 16, count 5 and a of 10,
    /// there are 11 spare slots, so capacity becomes 5.
    /// </summary>
    public void TrimExcess(int a)
    {
        if (GetCapacity() - count > a)
        {
            SetCapacity(count);
        }
    }

    public ArraySlice2<T0> AsReadOnlySegment()
    {
        return new ArraySlice2<T0>(items, 0, count);
    }

    public ArraySlice<T0> AsSegment()
    {
        return new ArraySlice<T0>(items, 0, count);
    }

    /// <summary>
    /// Returns a fresh array of exactly count elements, and a new empty array when the list is
    /// empty.
    /// </summary>
    public T0[] ToArray()
    {
        if (count == 0)
        {
            return new T0[0];
        }
        T0[] array = new T0[count];
        Array.Copy(items, 0, array, 0, count);
        return array;
    }

    /// <summary>
    /// The enumerator captures the current array and count, so elements added afterwards are not
    /// visited, and after a resize it keeps reading the old array.
    /// </summary>
    public GrowableListEnumerator GetStructEnumerator()
    {
        return new GrowableListEnumerator(items, count);
    }

    IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
    {
        return GetStructEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetStructEnumerator();
    }

    internal partial struct GrowableListEnumerator : IEnumerator<T0>, IDisposable, IEnumerator
    {
        private readonly T0[] array;

        private readonly int length;

        private int index;

        private T0 current;

        internal GrowableListEnumerator(T0[] a, int b)
        {
            this = default(GrowableListEnumerator);
            index = 0;
            array = a;
            length = b;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Yields the elements in index order from 0 up to length minus 1, then moves to the end
        /// state.
        /// </summary>
        public bool MoveNext()
        {
            if (index < length)
            {
                current = array[index];
                index++;
                return true;
            }
            return MoveToEnd();
        }

        /// <summary>
        /// Puts index past length so that repeated MoveNext calls keep returning false and Current
        /// reads as default.
        /// </summary>
        private bool MoveToEnd()
        {
            index = length + 1;
            current = default(T0);
            return false;
        }

        /// <summary>
        /// Rewinds to the first element so that enumeration can start again over the same captured
        /// array and length.
        /// </summary>
        public void Reset()
        {
            index = 0;
            current = default(T0);
        }

        public T0 Current => current;
    }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
internal sealed class ResourceStrings
{
    private static global::System.Resources.ResourceManager resourceManager;

    private static global::System.Globalization.CultureInfo culture;

    /// <summary>
    /// Creates the ResourceManager on first use, with the base name from the string table and this
    /// class's assembly, and reuses it on later calls.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(StringTable5.Lookup(-844714469), typeof(ResourceStrings).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }

    /// <summary>
    /// Only stores and returns the culture set through SetCulture; nothing here reads it when
    /// looking up resources.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetCulture()
    {
        return culture;
    }

    internal static void SetCulture(global::System.Globalization.CultureInfo a)
    {
        culture = a;
    }
}

internal sealed class DiagnosticReportTask : BuildStepBase {
    /// <summary>
    /// Registers a DocumentStep built from cepv and cepw, then runs the worker, and returns itself
    /// so that calls can be chained.
    /// </summary>
    internal override BuildStepBase Run(System.Collections.Generic.List<string> a = null) {
        ceqa(new DocumentStep(cepv, cepw));
        __n4f6d36a613abdd9750c823e3(a);
        return this;
    }
    /// <summary>
    /// Freezes cepw first, then scans a string-table text for square-bracket pairs into a new list,
    /// and replaces the document with that list only when cepw is a CacheHost.
    /// </summary>
    internal override void __n4f6d36a613abdd9750c823e3(System.Collections.Generic.List<string> a) {
        cepw.IsFrozen(true);
        List<string> list = new List<string>();
        TextScanner.blbs(StringTable5.Lookup(-843775157), TextUtils.BracketPair.SquareBrackets, list);
        if (cepw is CacheHost) {
            ((CacheHost)(object)cepw).ReplaceDocument(list);
        }
    }
}

internal sealed class FontRecord5 {
    public string name;
    public string family;
    public string style;
    public bool isBold;

    public string data;

    public string start;

    public string end;

    public string left;

    public string right;

    public string top;

    public string bottom;

    public string brush;

    public string pen;

    public string text;

    public int width;

    public int height;

    /// <summary>
    /// Copies each string field and isBold from a, or clears them when a is null; width and height
    /// are not touched in either case.
    /// </summary>
    public void CopyFrom(FontRecord5 a)
    {
        if (a == null)
        {
            brush = null;
            pen = null;
            text = null;
            data = null;
            start = null;
            end = null;
            left = null;
            right = null;
            isBold = false;
            top = null;
            bottom = null;
            name = null;
            family = null;
            style = null;
        }
        else
        {
            name = a.name;
            family = a.family;
            style = a.style;
            data = a.data;
            start = a.start;
            end = a.end;
            left = a.left;
            right = a.right;
            top = a.top;
            bottom = a.bottom;
            isBold = a.isBold;
            brush = a.brush;
            pen = a.pen;
            text = a.text;
        }
    }

    /// <summary>
    /// Compares only three traits: whether data is present, isBold, and whether both start and end
    /// are set. A record with start set but end null counts the same as one with neither set, since
    /// both give false.
    /// </summary>
    public static bool AreEquivalent(FontRecord5 a, FontRecord5 b)
    {
        if (a == null)
        {
            return b == null;
        }
        if (b == null)
        {
            return false;
        }
        if ((a.data == null) != (b.data == null))
        {
            return false;
        }
        if (a.isBold != b.isBold)
        {
            return false;
        }
        bool result = a.start != null && a.end != null;
        bool result2 = b.start != null && b.end != null;
        return result == result2;
    }
}

/// <summary>
/// Derives a layout table from the source element's document in Initialize, which must run before
/// the other members use layout.
/// </summary>
internal abstract class ElementBase15 : ElementHost {
    protected ContainerElement source;
    protected ConstantTable layout;

    protected bool isFinished;
    public ElementBase15(ContainerElement a)
        : base(a)
    {
        source = a;
    }

    /// <summary>
    /// Uses the first cache key returned for the document handle, together with its minor value and
    /// the source's numeric offset for this element, to build the layout. An empty key array would
    /// fail here.
    /// </summary>
    public override void Initialize()
    {
        DocumentHandle handle = source.__nbb918e2ebcfd71d98d6247f4().__n621240e56e5d554384ebd0cf();
        CacheKey3[] array = source.epit().bjee(handle);
        layout = handle.gzhw(array[0], ((INumericValue2)source.epit().bjds).Offset(this), array[0].GetMinor());
        ezxk(source.epja());
    }

    protected override ChildElement3 __ne89bbaf18ab0841ad50934a2(ShapeStyle4 a)
    {
        return new ChildElement3(layout, ((INumericValue2)source.epjb().dgji(this).__nc8564fb7cf7f676737687b1b()).Offset(this), source.epiw(), source.epix(), source.epiy(), source.epiz(), a.GetTransform());
    }

    public override void __nc31e9cbbf4630d75d3eced61(IValueCell<AnnotationEntry> a, ShapeStyle4 b)
    {
        base.__nc31e9cbbf4630d75d3eced61(a, b);
        if (!isFinished)
        {
            __na8463ba2a9c7627a55690ac7().eico(source.epjc(), (IResourceTarget)ezxd);
        }
    }

    /// <summary>
    /// Writes the difference between gndf and gndh, then gndf itself, between the source's other
    /// attributes.
    /// </summary>
    protected void WriteAttributes(IAttributeWriter2 a)
    {
        LayoutHelper.agem(a, source.__n778e4ef03615385c4998a8ce());
        LayoutHelper.agen(a, source.__n172f7ab4e214864383e712b5());
        a.anuq(layout.gndf() - layout.gndh());
        a.agki(layout.gndf());
        LayoutHelper.agej(a, layout);
        a.anvj(PropertyRegistry.ColorId, source.epiu());
        LayoutHelper.agel(a, source.__nc9796836c4fc2559df0c98e3());
        LayoutHelper.agek(a, source.epiv());
    }

    /// <summary>
    /// Sums the per-character values from the layout for each character of a; an empty string gives
    /// 0.
    /// </summary>
    protected int MeasureText(string a)
    {
        int num = 0;
        for (int i = 0; i < a.Length; i++)
        {
            num += layout.gndv(a[i]);
        }
        return num;
    }

    protected int GetPageCount()
    {
        return source.bnsh();
    }
}

internal sealed class BoundingBoxElement2 : AttributeValue2 {
    private Attribute3 boundingBox;

    /// <summary>
    /// Does nothing until a bounding-box attribute has been captured. Otherwise it reads four
    /// floats, clamps the rectangle against the context's target and fills it there.
    /// </summary>
    public override void ApplyEntry(RenderContext2 a)
    {
        if (boundingBox != null)
        {
            float[] array = AttributeValue2.GetFloatQuad(boundingBox);
            RectangleF forScaleAndTranslation = AttributeValue2.GetClampedRectangle(array, a.__nb905b5d755922750d24dffae());
            ((IDrawContext)a.__nb905b5d755922750d24dffae()).FillRectangle(forScaleAndTranslation, true);
        }
    }

    public override string Name()
    {
        return AttributeValue2.ToHexString(153);
    }

    /// <summary>
    /// Writes the stored attribute and then code 153, the same code that Name renders as hex.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 a)
    {
        AttributeValue2.WriteAttribute(boundingBox, a);
        a.godk(153);
    }

    /// <summary>
    /// Keeps only attributes named BoundingBox; a later matching attribute replaces an earlier one.
    /// </summary>
    protected internal override void VisitNode(Attribute3 a)
    {
        if (a.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox)
        {
            boundingBox = a;
        }
    }

    public Attribute3 GetBoundingBox()
    {
        return boundingBox;
    }

    public void SetBoundingBox(Attribute3 a)
    {
        boundingBox = a;
    }
}
internal sealed class ColorTreatmentElement : AttributeValue2 {
    private Attribute3 colorTreatment;

    /// <summary>
    /// Applies nothing unless a color-treatment attribute was captured; its integer value is
    /// converted through ColorMath.dtlj before it is passed on.
    /// </summary>
    public override void ApplyEntry(RenderContext2 a)
    {
        IIndexedCollection collection = (IIndexedCollection)(object)a;
        if (colorTreatment != null)
        {
            int fillColor = AttributeValue2.GetIntValue(colorTreatment);
            collection.__nc6801e9380e9b8c4367ff749().__nd31334c93079739adb61f502(ColorMath.dtlj(fillColor));
        }
    }

    public override string Name()
    {
        return AttributeValue2.ToHexString(88);
    }

    /// <summary>
    /// Writes the stored attribute and then code 88, matching Name.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 a)
    {
        AttributeValue2.WriteAttribute(colorTreatment, a);
        a.godk(88);
    }

    /// <summary>
    /// Keeps the most recent attribute named ColorTreatment and ignores all others.
    /// </summary>
    protected internal override void VisitNode(Attribute3 a)
    {
        if (a.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.ColorTreatment)
        {
            colorTreatment = a;
        }
    }

    public Attribute3 GetColorTreatment()
    {
        return colorTreatment;
    }

    public void SetColorTreatment(Attribute3 a)
    {
        colorTreatment = a;
    }
}
[System.Serializable]
internal sealed class TypeListSerializer : SerializableBase {
    private bool initialized;

    /// <summary>
    /// initialized always starts false on a new instance, so InitializeTypes runs once for each
    /// construction.
    /// </summary>
    public TypeListSerializer()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetDataName()
    {
        return StringTable5.Lookup(-845022914);
    }

    /// <summary>
    /// Declares one expected operand type, an integer.
    /// </summary>
    private void InitializeTypes()
    {
        coxn = new Type[1] { typeof(IntegerValue) };
    }

    /// <summary>
    /// Reads the integer on top of the stack as an item count. A negative count is reported as an
    /// error. Otherwise the items are popped into an array filled from the last slot down, so with
    /// a count of 3 the pops fill slots 2, 1 and 0, and the items keep the order in which they were
    /// pushed. The resulting list is then pushed. True is returned in both cases.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack a)
    {
        IntegerValue value = a.PeekAsIntValue();
        if (value.GetInt() < 0)
        {
            DocumentItem.ReportError(a, new DisplayNameProvider());
        }
        else
        {
            DocumentItem[] array = new DocumentItem[value.GetInt()];
            for (int num = value.GetInt() - 1; num >= 0; num--)
            {
                array[num] = a.PopItem();
            }
            a.Push(new ValueList3(array, a.IsBusy()));
        }
        return true;
    }
}
[Serializable]
internal sealed partial class NamedTargetGroup : DocumentItem {
    private string name;
    /// <summary>
    /// Per-range data lives in the parallel arrays rangeStarts, rangeEnds and rangeKeys, which are
    /// read at the same index and must have matching lengths.
    /// </summary>
    internal int[] indexes;

    internal int level;

    internal int extra;

    private int order;

    private ConfigSection[] children;

    internal int[] rangeStarts;

    internal int[] rangeEnds;

    internal int[] rangeKeys;

    private bool readyOverride;

    internal bool isReady;

    internal GlyphInfo3[] subNodes;

    public NamedTargetGroup()
        : base(StringTable5.Lookup(-844871659), true)
    {
    }

    public NamedTargetGroup(SerializationInfo info, StreamingContext context)
        : base(StringTable5.Lookup(-844871659), true)
    {
    }

    public NamedTargetGroup(string name, ConfigSection[] children)
        : base(StringTable5.Lookup(-844871659), true)
    {
        this.name = name;
        this.children = children;
    }

    /// <summary>
    /// Returns the index of the first sub-node whose exth gives a non-null result, paired with that
    /// result, or -1 and null when none does. subNodes must not be null.
    /// </summary>
    internal object[] FindMatch(int a, int b)
    {
        int num = -1;
        object obj = null;
        for (int i = 0; i < subNodes.Length; i++)
        {
            if ((obj = subNodes[i].exth(a, b)) != null)
            {
                num = i;
                break;
            }
        }
        return new object[2] { num, obj };
    }

    /// <summary>
    /// None when there are no ranges; Inside when some entry has key b and a lies between its start
    /// and end inclusive; otherwise Outside. For example, with the single range 10..20 and key 3,
    /// the pair (15, 3) is Inside and the pair (25, 3) is Outside.
    /// </summary>
    internal RangeKind GetRangeKind(int a, int b)
    {
        RangeKind result = RangeKind.None;
        for (int i = 0; i < rangeStarts.Length; i++)
        {
            if (rangeKeys[i] == b && a >= rangeStarts[i] && a <= rangeEnds[i])
            {
                result = RangeKind.Inside;
                break;
            }
            result = RangeKind.Outside;
        }
        return result;
    }

    internal bool IsReady()
    {
        return isReady;
    }

    internal void SetReadyOverride(bool a)
    {
        readyOverride = a;
    }

    /// <summary>
    /// Equality and the hash code depend only on Label and the exact runtime type, so groups with
    /// different ranges or children still compare equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this == obj)
        {
            return true;
        }
        if (obj.GetType() != GetType())
        {
            return false;
        }
        if ((obj as NamedTargetGroup).Label.Equals(Label))
        {
            return true;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return Label.GetHashCode();
    }

    /// <summary>
    /// Shallow copy: the new group shares the children, index, range and sub-node arrays with this
    /// one, and its name is taken from Label.
    /// </summary>
    public override object Clone()
    {
        NamedTargetGroup group = new NamedTargetGroup(Label, children);
        group.indexes = indexes;
        group.level = level;
        group.order = order;
        group.rangeStarts = rangeStarts;
        group.rangeEnds = rangeEnds;
        group.subNodes = subNodes;
        group.rangeKeys = rangeKeys;
        return group;
    }

    /// <summary>
    /// Deep copy: each non-null child is copied through DeepCopy, null slots stay null, and
    /// sub-nodes are copied through exti. Empty or null range and sub-node arrays are shared
    /// instead of copied. rangeEnds and rangeKeys are copied whenever rangeStarts is non-empty, so
    /// they must be non-null then.
    /// </summary>
    public override DocumentItem Copy()
    {
        ConfigSection[] array = null;
        if (children != null && children.Length != 0)
        {
            array = new ConfigSection[children.Length];
            for (int num = 0; num < children.Length; num++)
            {
                ConfigSection child = children[num];
                if (child != null)
                {
                    array[num] = (ConfigSection)child.DeepCopy();
                }
            }
        }
        NamedTargetGroup group = new NamedTargetGroup(new string(Label.ToCharArray()), array);
        if (indexes != null)
        {
            group.indexes = new int[indexes.Length];
            Array.Copy(indexes, 0, group.indexes, 0, indexes.Length);
        }
        group.level = level;
        group.order = order;
        if (rangeStarts != null && rangeStarts.Length != 0)
        {
            group.rangeStarts = new int[rangeStarts.Length];
            Array.Copy(rangeStarts, 0, group.rangeStarts, 0, rangeStarts.Length);
            group.rangeEnds = new int[rangeEnds.Length];
            Array.Copy(rangeEnds, 0, group.rangeEnds, 0, rangeEnds.Length);
            group.rangeKeys = new int[rangeKeys.Length];
            Array.Copy(rangeKeys, 0, group.rangeKeys, 0, rangeKeys.Length);
        }
        else
        {
            group.rangeStarts = rangeStarts;
            group.rangeEnds = rangeEnds;
            group.rangeKeys = rangeKeys;
        }
        if (subNodes != null && subNodes.Length != 0)
        {
            group.subNodes = new GlyphInfo3[subNodes.Length];
            for (int i = 0; i < subNodes.Length; i++)
            {
                group.subNodes[i] = subNodes[i].exti();
            }
        }
        else
        {
            group.subNodes = subNodes;
        }
        return group;
    }

    public string GetName4()
    {
        return name;
    }

    public void SetName(string name)
    {
        this.name = name;
    }

    public ConfigSection[] GetChildren()
    {
        return children;
    }

    public void SetChildren(ConfigSection[] children)
    {
        this.children = children;
    }

    public int GetOrder()
    {
        return order;
    }

    public void SetOrder(int order)
    {
        this.order = order;
    }

    /// <summary>
    /// Returns a fixed string-table value that is the same for every instance, unlike GetName4,
    /// which returns this group's own name.
    /// </summary>
    public override string GetName()
    {
        return StringTable5.Lookup(-845032199);
    }
}

internal sealed class CheckboxGlyph : FormElement2 {
    private readonly bool isChecked;

    private EmbeddedImage2 onImage;

    private EmbeddedImage2 offImage;

    /// <summary>
    /// The checked state comes only from a CheckBoxElement whose Checked is true. Both appearances
    /// are built here, so the write methods can rely on them being present.
    /// </summary>
    internal CheckboxGlyph(DataTarget target, Element6 element, RectangleF bounds)
        : base(target, element, CenterSquare(bounds))
    {
        if (element is CheckBoxElement && ((CheckBoxElement)element).Checked)
        {
            isChecked = true;
        }
        CreateAppearances();
    }

    /// <summary>
    /// Fits the largest square centered inside a. Bounds at (10, 20) of size 40 by 20 give a side
    /// of 20, placed at (20, 20).
    /// </summary>
    private static RectangleF CenterSquare(RectangleF a)
    {
        float num = Math.Min(a.Width, a.Height);
        PointF location = a.Location;
        float result = location.X + (a.Width - num) / 2f;
        location = a.Location;
        return new RectangleF(new PointF(result, location.Y + (a.Height - num) / 2f), new SizeF(num, num));
    }

    protected override ShapeKind3 __nf137bbded1c75dbcfb9edee7()
    {
        return ShapeKind3.None;
    }

    /// <summary>
    /// The opening state entry is written only when the box is checked. Two nested levels then map
    /// the off and on keys to the two images' references, and the final entry names the current
    /// state.
    /// </summary>
    protected override void WriteBody(AttributeWriter a)
    {
        if (isChecked)
        {
            a.fjjo(StringTable5.Lookup(-845087635), isChecked ? StringTable5.Lookup(-845087624) : StringTable5.Lookup(-845087629));
        }
        a.fjji(StringTable5.Lookup(-844711987));
        a.fjjm();
        a.fjji(StringTable5.Lookup(-845089637));
        a.fjjm();
        a.fjjj(StringTable5.Lookup(-845087629));
        a.fjjj(offImage.gqpn());
        a.fjjj(StringTable5.Lookup(-845087624));
        a.fjjj(onImage.gqpn());
        a.fjjn();
        a.fjjn();
        a.fjjo(StringTable5.Lookup(-845087730), isChecked ? StringTable5.Lookup(-845087624) : StringTable5.Lookup(-845087629));
    }

    protected override void WriteBothPaths(AttributeWriter a)
    {
        onImage.WriteContent(a);
        offImage.WriteContent(a);
    }

    /// <summary>
    /// Both images share a rectangle at the origin with the glyph's size. The off image gets only
    /// the base drawing from bwut, while the on image gets the same base drawing with a check mark
    /// drawn over it.
    /// </summary>
    private void CreateAppearances()
    {
        RectangleF rectangleF = bwvd();
        RectangleF rectangleF2 = new RectangleF(0f, 0f, rectangleF.Width, rectangleF.Height);
        offImage = new EmbeddedImage2(Registry3);
        offImage.SetBounds(rectangleF2);
        offImage.SetImageData(new MemoryStream());
        bwut(new GraphicsWriter(offImage.GetImageData()), offImage.GetBounds());
        onImage = new EmbeddedImage2(Registry3);
        onImage.SetBounds(rectangleF2);
        onImage.SetImageData(new MemoryStream());
        GraphicsWriter writer = new GraphicsWriter(onImage.GetImageData());
        bwut(writer, rectangleF2);
        DrawCheckMark(writer, rectangleF2);
    }

    /// <summary>
    /// Draws through three points set by fractions of the box, each x followed by fjjk before its
    /// y: (0.2, 0.5), (0.4, 0.2) and (0.8, 0.8) of the width and height from Left and Top. A 10 by
    /// 10 box at the origin gives (2, 5), (4, 2) and (8, 8).
    /// </summary>
    private static void DrawCheckMark(GraphicsWriter a, RectangleF b)
    {
        a.fjji(StringTable5.Lookup(-845090137));
        a.fjji(b.Left + b.Width * 0.2f);
        a.fjjk();
        a.fjji(b.Top + b.Height * 0.5f);
        a.fjji(StringTable5.Lookup(-845090132));
        a.fjji(b.Left + b.Width * 0.4f);
        a.fjjk();
        a.fjji(b.Top + b.Height * 0.2f);
        a.fjji(StringTable5.Lookup(-845087724));
        a.fjji(b.Left + b.Width * 0.8f);
        a.fjjk();
        a.fjji(b.Top + b.Height * 0.8f);
        a.fjji(StringTable5.Lookup(-845087724));
        a.fjji(StringTable5.Lookup(-845087718));
    }
}

internal sealed class LookupTables3 {
    private uint checksum;

    /// <summary>
    /// Both dictionaries are keyed by name, one mapping to int values and the other to short codes.
    /// Nothing in this class reads or fills them.
    /// </summary>
    private Dictionary<string, int> indexByName = new Dictionary<string, int>();

    private Dictionary<string, short> codeByName = new Dictionary<string, short>();
}
