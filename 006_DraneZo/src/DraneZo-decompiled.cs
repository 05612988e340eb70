/*
 * Holds several unrelated helpers for a layout and rendering pipeline. TiledPanel splits a width
 * into equal columns of StepCounter children and tracks a current page among them.
 * BufferedArrayReader hands an integer array to a RangeEnumerator either in place or through a
 * private copy, and writes that copy back when the range is released. MeterInstrumentFactory wraps
 * a System.Diagnostics.Metrics Meter and disposes it. ReportElement resolves style flags by
 * walking up its parents, and builds and inherits attribute bindings. The marker and clip-region
 * operators parse, apply and write single graphics settings.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>
/// A row of equal-width child counters, one per column, where a 1-based current page selects one
/// child.
/// </summary>
internal sealed class TiledPanel : TextRangeProperty
{
    private int capacity;

    private int spacing;

    private int currentPage;

    private bool isDirty;

    public TiledPanel(int x, int y, int totalWidth, int height, int columns, int gap)
        : base(x, y, totalWidth, height, 1)
    {
        currentPage = 1;
        capacity = columns;
        spacing = gap;
        // Subtracts the gaps between columns and splits the rest evenly, dropping any remainder:
        // totalWidth 100, gap 5 and 4 columns give (100 - 15) / 4 = 21. A columns value of zero
        // throws DivideByZeroException.
        int width = (totalWidth - gap * (columns - 1)) / columns;
        for (int i = 0; i < columns; i++)
        {
            // With width 21 and gap 5, the lefts are x, x+26, x+52 and x+78, so the last column
            // can end short of the total width.
            int left = x + i * (width + gap);
            int top = y;
            StepCounter counter = new StepCounter(left, top, width, height, columns);
            AddChild(counter);
            // Counters are numbered from 1, matching the 1-based currentPage that CurrentChild and
            // IsLastPage use.
            counter.SetCount(i + 1);
        }
    }

    public int Capacity()
    {
        return capacity;
    }

    public int CurrentPage()
    {
        return currentPage;
    }

    public override void OnArrange()
    {
    }

    public bool IsDirty()
    {
        return isDirty;
    }

    /// <summary>
    /// Maps the 1-based page to a 0-based child index, so page 1 returns the first child added in
    /// the constructor.
    /// </summary>
    public TextRangeProperty CurrentChild()
    {
        return (TextRangeProperty)GetChildren()[currentPage - 1];
    }

    /// <summary>
    /// Returns the largest child extent, or 0 when there are no children or none has a positive
    /// extent, because num starts at 0.
    /// </summary>
    public int MaxValue()
    {
        TextRangeProperty largest = null;
        int num = 0;
        foreach (TextRangeProperty item in GetChildren())
        {
            TextRangeProperty child = item;
            if (child.GetExtent() <= num)
            {
                continue;
            }
            largest = child;
            num = largest.GetExtent();
        }
        return num;
    }

    /// <summary>
    /// Sums every child's extent and returns 0 for an empty panel.
    /// </summary>
    public int TotalValue()
    {
        TextRangeProperty child = null;
        int num = 0;
        foreach (TextRangeProperty item in GetChildren())
        {
            child = item;
            num += child.GetExtent();
        }
        return num;
    }

    public bool IsLastPage()
    {
        return currentPage == capacity;
    }

    /// <summary>
    /// Only the upper bound is clamped: a page above capacity becomes the last page, and lower
    /// values are stored as given.
    /// </summary>
    public void SetCurrentPage(int page)
    {
        if (page <= capacity)
        {
            currentPage = page;
        }
        else
        {
            currentPage = capacity;
        }
    }

    public void MarkDirty()
    {
        isDirty = true;
    }

    /// <summary>
    /// Stores the style on the panel and passes the same instance to every child, so all columns
    /// share it.
    /// </summary>
    public override void SetStyle(ChildContainer style)
    {
        Style = style;
        foreach (TextRangeProperty child in GetChildren())
        {
            child.SetStyle(style);
        }
    }

    /// <summary>
    /// The space left is the panel's height minus the extent already used.
    /// </summary>
    public override int GetRemainingHeight()
    {
        return Height6 - Extent;
    }

    public override void OnReset()
    {
    }
}

/// <summary>
/// Exposes an integer array to a RangeEnumerator one segment per MoveNext cycle. Depending on the
/// source flags, the segment is shared or copied.
/// </summary>
internal sealed class BufferedArrayReader : FeatureBase
{
    private readonly int[] data;

    private int[] buffer;

    private bool finished;

    public BufferedArrayReader(int[] data, RangeEnumerator source)
        : base(source)
    {
        this.data = data;
    }

    /// <summary>
    /// Works as a two-step cycle. A call with no current segment publishes one and returns true.
    /// The next call, seeing that segment, writes back any copy, clears the state and returns
    /// false.
    /// </summary>
    public override bool MoveNext()
    {
        if (finished)
        {
            return false;
        }
        if (Source.Current != null)
        {
            // Copied-out values go back into the shared array only when the source does not
            // include its start. Array.Copy uses End as the element count, the same count used
            // when copying out.
            if (buffer != null && !Source.IncludeStart)
            {
                Array.Copy(buffer, 0L, data, Source.Start, Source.End);
            }
            Refresh();
            return false;
        }
        // A partial range that includes its end gets a private buffer of End elements, copied from
        // Start, so changes stay off the shared array until release.
        if (!Source.IsFullRange && Source.IncludeEnd)
        {
            buffer = new int[Source.End];
            Array.Copy(data, Source.Start, buffer, 0L, Source.End);
            Source.SetCurrent(new SegmentInfo3(buffer, Source.Source));
        }
        else
        {
            // Otherwise the segment points straight into the shared array at Start with length
            // End, so no copy is made.
            Source.SetCurrent(new SegmentInfo3(data, Source.Start, Source.End, Source.Source));
        }
        return true;
    }

    /// <summary>
    /// Clears the published segment and the buffer, so the next MoveNext starts a new cycle.
    /// </summary>
    public override void Refresh()
    {
        Source.SetCurrent(null);
        finished = false;
        buffer = null;
    }
}

internal static class ChannelFactory
{
    /// <summary>
    /// The dependency guard runs first, so the wrapper is built only after EnsureLoaded returns.
    /// </summary>
    internal static IOcrEngine CreateChannel(bool enabled)
    {
        OptionalDependencyGuard.EnsureLoaded();
        return new OcrEngineWrapper(enabled);
    }
}

internal sealed class PathResolver5 : LocalizedParser
{
    public override bool CanParse(string value)
    {
        return LayoutUtils.IsEscapeSequence(value);
    }

    /// <summary>
    /// A hyperlink reference is always added, even when the source is suppressed and no splitting
    /// happens. In that case url stays null and the reference text is just the decoded prefix,
    /// because concatenating null adds nothing.
    /// </summary>
    public override ParseResult Parse(string value)
    {
        string url = null;
        string text = null;
        if (!Source.IsSuppressed())
        {
            RtfParser.SplitControlWord(value, out url, out text);
        }
        Source.AddReference(new SourceReference2(ErrorCode.FieldHyperlink, StringDecoder2.GetString(1579452435) + url));
        // When the context has failed, the displayed text is dropped but the reference stays. The
        // method emits the text itself and returns no parse result.
        if (Context.HasFailed())
        {
            text = null;
        }
        EmitText(text);
        return null;
    }
}

/// <summary>
/// Turns Meter instrument creation into this library's writer and recorder types. Each Create call
/// wraps a new instrument from the same meter.
/// </summary>
internal sealed class MeterInstrumentFactory : LazyHelperBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Meter meter;

    public MeterInstrumentFactory(Meter meter)
    {
        this.meter = meter;
    }

    [SpecialName]
    public override string GetName()
    {
        return meter.Name;
    }

    public override MetricWriter<T> CreateBuffer<T>(string name, string unit, string description) where T : struct
    {
        return new CounterInstrument<T>(meter.CreateCounter<T>(name, unit, description));
    }

    public override ValueAttributeBase<T> CreateHistogram<T>(string name, string unit, string description) where T : struct
    {
        return new HistogramRecorder<T>(meter.CreateHistogram<T>(name, unit, description));
    }

    public override ValueWriter3<T> CreateUpDownCounter<T>(string name, string unit, string description) where T : struct
    {
        return new UpDownCounterInstrument<T>(meter.CreateUpDownCounter<T>(name, unit, description));
    }

    /// <summary>
    /// Nulls the meter after disposing it, so a second Dispose call skips it and still reaches the
    /// base.
    /// </summary>
    protected override void Dispose17(bool disposing)
    {
        if (meter != null)
        {
            meter.Dispose();
            meter = null;
        }
        base.Dispose17(disposing);
    }
}

/// <summary>
/// Base for markup-driven report elements. It carries raw attributes, the bindings built from them,
/// and the position, size and image data used in layout.
/// </summary>
internal abstract class ReportElement : LayoutNode10
{
    internal int Width;

    internal int Height;

    public StringTable10 Attributes = new StringTable10();

    public Hashtable Bindings = new Hashtable();

    internal ColorTable Metrics = new ColorTable();

    internal LayoutHost Host = new LayoutHost();

    private Hashtable registeredNames;

    internal string ElementId;

    public MarkupLoader Context;

    internal PlaceholderNode Style;

    internal SessionOptions Options;

    internal int X;

    internal int Y;

    internal Bitmap Image;

    internal Bitmap Background;

    internal LayoutNode6 Painter;

    /// <summary>
    /// Each lookup wraps the name in a delimiter on both sides before searching, so a name that is
    /// only part of a longer listed name does not match.
    /// </summary>
    private static string excludedElements = StringDecoder2.GetString(1580636787);

    private static string excludedAttributes = StringDecoder2.GetString(1580636698);

    public abstract string ElementName();

    public ReportElement(ReportElement parent, StringTable10 attributes, string elementId)
        : base(parent)
    {
        ElementId = elementId;
        ResolveRoot();
        Attributes = attributes;
    }

    public virtual void WriteChars(char[] buffer, int index, int count)
    {
    }

    /// <summary>
    /// A name that is already registered is skipped, so Hashtable.Add is not called twice for the
    /// same name.
    /// </summary>
    public virtual void RegisterName(string name)
    {
        if (registeredNames == null)
        {
            registeredNames = new Hashtable();
            registeredNames.Add(name, name);
        }
        else
        {
            if (!registeredNames.Contains(name))
                registeredNames.Add(name, name);
        }
    }

    public virtual void Flush2()
    {
    }

    public virtual bool IsRoot()
    {
        return false;
    }

    public virtual int Depth2()
    {
        return 0;
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }

    public virtual void ResolveRoot()
    {
        ReportElement current = this;
        while (!current.IsRoot())
        {
            ReportElement parent = current.GetContext();
            if (parent == null)
            {
                break;
            }
            current = parent;
        }
    }

    /// <summary>
    /// Reads four attributes and converts each with Convert.ToInt32, which fails on text that is
    /// not a number.
    /// </summary>
    public virtual LayoutMetrics6 ReadMargins()
    {
        LayoutMetrics6 margins = new LayoutMetrics6();
        margins.Spacing = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580725995)]);
        margins.Top = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580725792)]);
        margins.Right = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580725964)]);
        margins.Bottom = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580725982)]);
        return margins;
    }

    /// <summary>
    /// Records the name in the same table as RegisterName, with the same creation on first use and
    /// skipping of duplicates.
    /// </summary>
    public virtual void AddName(string name)
    {
        if (children != null)
        {
            for (int i = 0; i < children.Count; i++)
            {
                ((LayoutNode10)children[i]).IsLeaf();
            }
        }
        if (registeredNames == null)
        {
            registeredNames = new Hashtable();
            registeredNames.Add(name, name);
        }
        else
        {
            if (!registeredNames.Contains(name))
                registeredNames.Add(name, name);
        }
    }

    /// <summary>
    /// Walks up from element through GetContext until it reaches a BufferedNode or a TextContext,
    /// or runs out of parents. Only a TextContext supplies inherited flags, so stopping at a
    /// BufferedNode or at the root starts all flags from their defaults.
    /// </summary>
    public ReadFlags BuildStyle(ReportElement element)
    {
        ReadFlags inherited = null;
        bool found = false;
        do
        {
            if (element == null)
            {
                break;
            }
            BufferedNode bufferedNode = element as BufferedNode;
            TextContext textContext = element as TextContext;
            if (bufferedNode != null)
            {
                found = true;
            }
            else if (textContext != null)
            {
                inherited = textContext.GetContext3();
                found = true;
            }
            if (element.GetContext() == null)
            {
                break;
            }
            element = element.GetContext();
        }
        while (!found);
        ReadFlags flags = new ReadFlags();
        if (inherited != null)
        {
            flags.SetIsSystem(inherited.GetIsSystem());
            flags.SetIsHidden(inherited.GetIsHidden());
            flags.SetIsReadOnly(inherited.GetIsReadOnly());
        }
        // The attribute is read only when ParseIntegerRounded accepts it. Then Convert.ToInt32
        // converts the raw value again. Codes 121, 82 and 59 turn on the system, hidden and
        // read-only flags, and 72, 70 and 69 turn them off. This overrides what was inherited, and
        // other codes leave the flags as they are.
        if (Attributes.Contains(StringDecoder2.GetString(1580724676)) && ValueConverter5.ParseIntegerRounded(Attributes[StringDecoder2.GetString(1580724676)] as string) != int.MinValue)
        {
            int num = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580724676)]);
            if (num == 121)
            {
                flags.SetIsSystem(true);
            }
            if (num == 82)
            {
                flags.SetIsHidden(true);
            }
            if (num == 59)
            {
                flags.SetIsReadOnly(true);
            }
            if (num == 72)
            {
                flags.SetIsSystem(false);
            }
            if (num == 70)
            {
                flags.SetIsHidden(false);
            }
            if (num == 69)
            {
                flags.SetIsReadOnly(false);
            }
        }
        return flags;
    }

    /// <summary>
    /// Builds one binding per attribute through BindingFactory. A binding that already exists is
    /// kept unless it is dirty, in which case it is rebuilt. Any exception is logged and stops the
    /// remaining attributes and the inheritance steps.
    /// </summary>
    public void LoadBindings(ReportElement owner)
    {
        try
        {
            BindingFactory factory = new BindingFactory();
            foreach (DictionaryEntry entry in Attributes)
            {
                if (Bindings.Contains(entry.Key as string))
                {
                    if (!((ModelBase)Bindings[entry.Key]).isDirty)
                    {
                        continue;
                    }
                    Bindings.Remove(entry.Key);
                }
                string key = entry.Key as string;
                string value = entry.Value as string;
                ModelBase binding = factory.CreateHandler(key, value, owner);
                binding.Initialize();
                Bindings.Add(key, binding);
            }
            // Active inheritance runs before visible inheritance. Because both skip keys the owner
            // already has, a parent binding added in the first pass is not added again in the
            // second.
            InheritActive(owner);
            InheritVisible(owner);
        }
        catch (Exception exception)
        {
            ErrorLog.Log(exception);
        }
    }

    /// <summary>
    /// Copies a parent binding into the owner only when the owner lacks that key, the binding is
    /// visible, and the parent itself declares the attribute.
    /// </summary>
    private static void InheritVisible(ReportElement owner)
    {
        if (owner.context == null || owner.context.Bindings == null)
        {
            return;
        }
        foreach (DictionaryEntry entry in owner.context.Bindings)
        {
            if (!owner.Bindings.Contains(entry.Key as string) && (entry.Value as ModelBase).isVisible && owner.context.Attributes.ContainsKey(entry.Key as string))
            {
                owner.Bindings.Add(entry.Key, entry.Value);
            }
        }
    }

    /// <summary>
    /// Copies active parent bindings the owner lacks. A binding is held back only when both the
    /// owner's element name and the key appear in their exclusion lists.
    /// </summary>
    private static void InheritActive(ReportElement owner)
    {
        if (owner.context == null || owner.context.Bindings == null)
        {
            return;
        }
        foreach (DictionaryEntry entry in owner.context.Bindings)
        {
            if (!owner.Bindings.Contains(entry.Key as string) && (excludedElements.IndexOf(StringDecoder2.GetString(1580709144) + owner.ElementName() + StringDecoder2.GetString(1580709144)) <= -1 || excludedAttributes.IndexOf(StringDecoder2.GetString(1580709144) + entry.Key.ToString() + StringDecoder2.GetString(1580709144)) <= -1) && (entry.Value as ModelBase).isActive)
            {
                owner.Bindings.Add(entry.Key, entry.Value);
            }
        }
    }

    /// <summary>
    /// Passes the owner to every binding in turn. The first exception is logged and ends the loop,
    /// leaving later bindings unapplied.
    /// </summary>
    public void ApplyEntries(ReportElement owner, LayoutNode6 node)
    {
        try
        {
            foreach (DictionaryEntry entry in owner.Bindings)
            {
                (entry.Value as ModelBase).__nf63639a1497252807e5ada94(owner);
            }
        }
        catch (Exception exception)
        {
            ErrorLog.Log(exception);
        }
    }
}

internal sealed class BodyTextElement : ValueResolver5
{
    protected override string GetResourceName()
    {
        return StringDecoder2.GetString(1580692177);
    }
}

internal sealed class ColumnMarker : NumberFormatterBase
{
    /// <summary>
    /// A code of -1 means nothing has been parsed or set yet.
    /// </summary>
    private int code = -1;

    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198358);
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int value)
    {
        code = value;
    }

    /// <summary>
    /// Drops the first two characters and the last one before parsing, so "ab123c" stores 123.
    /// Input shorter than three characters makes Substring throw.
    /// </summary>
    public override int ParseValue(string value)
    {
        code = int.Parse(value.Substring(2, value.Length - 1 - 2));
        return code;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Only codes 0 and 770 load a palette into the context's transform. Any other code has no
        // effect here.
        if (code == 0 || code == 770)
        {
            ProfileParser.LoadPalette(GetBytes(), context.GetTransform());
        }
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198376).Replace(StringDecoder2.GetString(1580711850), code.ToString());
    }
}

internal sealed class RowMarker : NumberFormatterBase
{
    private int offset = -1;

    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199149);
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    /// <summary>
    /// Uses the same trimming as ColumnMarker but returns 0 rather than the parsed offset.
    /// </summary>
    public override int ParseValue(string value)
    {
        offset = int.Parse(value.Substring(2, value.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Applies the offset only in 0 to 32767, so the default of -1 leaves the margin unchanged.
        if (offset >= 0 && offset <= 32767)
        {
            context.SetMarginLeft(offset);
        }
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199143).Replace(StringDecoder2.GetString(1580711850), offset.ToString());
    }
}

internal sealed class ClipRegionOperator : GraphicsObjectBase
{
    private NodeBinding2 clipRegion;

    /// <summary>
    /// Both branches run the same steps on the context's current row: they need a clip binding,
    /// reset the row if it has no owner, and detach an applied but empty row. Otherwise they unlock
    /// the row, refresh it if it has items, enable the owner, and pick Normal clipping for a scalar
    /// of 1 and Inverse for any other value.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel tableModel = (ITableModel)context;
        if (tableModel is DocumentEditor)
        {
            ItemStateContainer container = (ItemStateContainer)tableModel.CurrentRow();
            if (clipRegion == null)
            {
                return;
            }
            if (container.ReadOwner() == null)
            {
                container.Reset();
            }
            if (container.IsApplied() && container.ReadItems().Count == 0)
            {
                container.SetOwner(null);
                return;
            }
            container.Unlock();
            if (container.ReadItems().Count > 0)
            {
                container.Refresh();
            }
            int num = GraphicsObjectBase.GetIntScalar(clipRegion);
            container.ReadOwner().SetEnabled(true);
            if (num == 1)
            {
                container.ReadOwner().SetClipMode(ClipMode.Normal);
            }
            else
            {
                container.ReadOwner().SetClipMode(ClipMode.Inverse);
            }
        }
        else
        {
            ShapeLayer layer = (ShapeLayer)tableModel.CurrentRow();
            if (clipRegion == null)
            {
                return;
            }
            if (layer.ReadOwner() == null)
            {
                layer.Reset();
            }
            if (layer.IsApplied() && layer.ReadItems().Count == 0)
            {
                layer.SetOwner(null);
                return;
            }
            layer.Unlock();
            if (layer.ReadItems().Count > 0)
            {
                layer.Refresh();
            }
            int num2 = GraphicsObjectBase.GetIntScalar(clipRegion);
            layer.ReadOwner().SetEnabled(true);
            if (num2 == 1)
            {
                layer.ReadOwner().SetClipMode(ClipMode.Normal);
            }
            else
            {
                layer.ReadOwner().SetClipMode(ClipMode.Inverse);
            }
        }
    }

    [SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(103);
    }

    /// <summary>
    /// Writes the operand before the operator byte, the same value GetKey shows as hex.
    /// </summary>
    public override void WriteTo(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(clipRegion, writer);
        writer.WriteByte(103);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        // Keeps the binding only when it is linked to the clip region, and ignores all other
        // attributes.
        if (binding.GetLink() == PclParameter.ClipRegion)
        {
            clipRegion = binding;
        }
    }

    public NodeBinding2 GetClipRegion()
    {
        return clipRegion;
    }

    public void SetClipRegion(NodeBinding2 binding)
    {
        clipRegion = binding;
    }
}
