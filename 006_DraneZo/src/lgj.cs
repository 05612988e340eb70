/*
 * Holds several separate internal types that share no state with each other. ChainRunner chains
 * one producer stage and any consumer stages through bounded writers, runs them on their own
 * threads, and rethrows the first recorded error. KeyedStream compares streams by content plus a
 * key, and NodeScanner walks the positions of a cursor's current item to find matches from child
 * readers. LayoutNode2 can merge its shape under its owner's top-level group, and TextMeasurer4
 * lazily derives font bounds, transform and units-per-em from its source. The rest are a
 * transformer factory, a type filter, a DOM binding for the hr element, and a two-colour palette.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Runs a linear chain of stages: SetFirstStage must be called before Run, and the order of
/// AddStage calls sets the order of consumers in the chain.
/// </summary>
internal class ChainRunner<T0> : IDisposable where T0 : class
{
    /// <summary>
    /// Volatile so that RecordError can check it outside the lock and still see a value set by
    /// another thread.
    /// </summary>
    private volatile bool cancelled;
    private ThrottledSource<T0> producer;
    private List<StageManager<T0>> stages;
    /// <summary>
    /// RecordError adds to this only before the runner is cancelled, and it cancels right after the
    /// first add, so Run rethrows that first error.
    /// </summary>
    private readonly List<Exception> errors = new List<Exception>();
    private List<ThrottledSource<T0>> consumers = new List<ThrottledSource<T0>>();

    public ChainRunner()
    {
    }

    /// <summary>
    /// Static, so the lock is shared by every runner with the same T0, not just by one instance.
    /// </summary>
    private static object syncRoot = new object();

    /// <summary>
    /// Replaces any earlier producer. minCount is later passed to the stage's Start, and maxCount
    /// sets the capacity of the writer that follows it.
    /// </summary>
    public void SetFirstStage(IGenericProvider<T0> stage, int minCount, int maxCount)
    {
        producer = new ThrottledSource<T0>(stage, minCount, maxCount);
    }

    public void AddStage(IRepository2<T0> stage, int minCount, int maxCount)
    {
        consumers.Add(new ThrottledSource<T0>(stage, minCount, maxCount));
    }

    /// <summary>
    /// Builds one writer per stage, links each writer to the stage that fills it and the stage that
    /// reads it, starts every stage, then waits for all of them. It returns what the last writer
    /// collected.
    /// </summary>
    public IList<T0> Run()
    {
        if (producer == null)
        {
            throw new InvalidOperationException("Can't start activity without producer");
        }

        // Index 0 is the producer and the consumers follow in the order they were added, so stage
        // i always reads from sink i-1.
        List<ThrottledSource<T0>> sources = new List<ThrottledSource<T0>>();
        sources.Add(producer);
        sources.AddRange(consumers);

        int index;
        List<IFrameSink<T0>> sinks = new List<IFrameSink<T0>>();
        foreach (ThrottledSource<T0> source in sources)
        {
            // Each writer gets the max count of its source as its capacity, plus the runner itself
            // so it can report errors.
            sinks.Add(new RetryingWriter<T0>(source.GetMaxCount(), this));
        }

        stages = new List<StageManager<T0>>();
        stages.Add(new ProducerStage<T0>(sources[0].GetSource() as IGenericProvider<T0>, sinks[0]));
        for (index = 1; index < sources.Count; index++)
        {
            // With a producer and two consumers there are sinks 0, 1 and 2: consumer 1 reads sink
            // 0 through a pool and writes sink 1, and consumer 2 reads sink 1 and writes sink 2.
            stages.Add(new ConsumerStage<T0>(sources[index].GetSource() as IRepository2<T0>, new BlockingResourcePool<T0>(sinks[index - 1] as RetryingWriter<T0>), sinks[index]));
            // Tells sink i-1 which stage writes into it and which stage reads from it.
            sinks[index - 1].Link(stages[index - 1] as IFlaggedItem<T0>, stages[index] as IConsumerStage<T0>);
        }

        // The last sink has no stage downstream, so its reader is null.
        sinks[sources.Count - 1].Link(stages[sources.Count - 1] as IFlaggedItem<T0>, null);
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        for (int i = 0; i < stages.Count; i++)
        {
            // Every stage is started before any is waited on, so the stages run at the same time
            // and items can flow through the chain.
            stages[i].Start(sources[i].GetMinCount());
        }

        for (int j = 0; j < stages.Count; j++)
        {
            stages[j].WaitAll();
        }

        // This is checked only after every stage has finished. If an error is thrown here, the
        // timing is not logged.
        if (errors.Count > 0)
        {
            throw errors[0];
        }

        stopwatch.Stop();
        // Elapsed time is printed field by field; 1.5 seconds prints as [0:0:1.500].
        TraceLog.Write(string.Format("GRAPH > PERFORMANCE >  TIME : [{0}:{1}:{2}.{3}] ", stopwatch.Elapsed.Hours, stopwatch.Elapsed.Minutes, stopwatch.Elapsed.Seconds, stopwatch.Elapsed.Milliseconds), this);
        // If there are no consumers, this is the producer's own sink.
        return sinks[sinks.Count - 1].GetOutputs();
    }

    /// <summary>
    /// Records the first error and cancels the chain. Later callers find cancelled set and return.
    /// If the thread is interrupted while it waits for the lock, the loop retries. The flag is
    /// checked again inside the lock because another thread may have cancelled the chain in the
    /// meantime.
    /// </summary>
    internal void RecordError(Exception error)
    {
        TraceLog.Write(StringTable5.Lookup(-844418374), this);
        while (true)
        {
            if (cancelled)
            {
                break;
            }

            try
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(syncRoot, ref lockTaken);
                    if (cancelled)
                    {
                        break;
                    }

                    errors.Add(error);
                    // Flagged stages that are already locked are skipped; other flagged stages are
                    // locked and then cancelled. Stages that are not flagged are always cancelled.
                    foreach (StageManager<T0> stage in stages)
                    {
                        IFlaggedItem<T0> flagged = stage as IFlaggedItem<T0>;
                        if (flagged != null)
                        {
                            if (flagged.GetIsLocked())
                            {
                                continue;
                            }

                            flagged.SetIsLocked(true);
                        }

                        stage.Cancel();
                    }

                    // Set only after the stages are cancelled, so a caller that was waiting for
                    // the lock sees it and leaves without adding a second error.
                    cancelled = true;
                    break;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// Does nothing if Run never built the stages; otherwise shuts down every stage.
    /// </summary>
    public void Dispose()
    {
        if (stages == null)
        {
            return;
        }

        foreach (StageManager<T0> stage in stages)
        {
            stage.Shutdown();
        }
    }
}

/// <summary>
/// A stream identity that also carries a key: two instances are equal only if the base reports the
/// same content and the keys match.
/// </summary>
internal sealed class KeyedStream : StreamFingerprint
{
    private readonly string key;

    public KeyedStream(Stream stream, string key)
        : base(stream)
    {
        this.key = key;
    }

    /// <summary>
    /// string.Equals on two strings compares them ordinally, and two null keys count as equal.
    /// </summary>
    public bool IsEquivalentTo(KeyedStream other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return IsSameContent(other) && string.Equals(key, other.key);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An object that is not a KeyedStream becomes null through the cast, so the result is
        // false.
        return IsEquivalentTo(obj as KeyedStream);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // unchecked lets the multiplication wrap instead of throwing. A null key adds 0, so it
            // hashes the same as the base alone.
            return (base.GetHashCode() * 397) ^ (key != null ? key.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// object.Equals returns true when both sides are null and false when only one is; otherwise it
    /// calls the virtual Equals.
    /// </summary>
    public static bool operator ==(KeyedStream left, KeyedStream right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=(KeyedStream left, KeyedStream right)
    {
        return !object.Equals(left, right);
    }
}

internal abstract class TextTransformer2
{
    public abstract string Transform(string text, bool flag);
    public abstract string Transform(string text, bool flag, DraneZo.Text.TextEditOptions.LanguageTransformation transformation);

    /// <summary>
    /// Tries the primary transformer first, so it wins when both support a language. Returns null
    /// when neither does, and callers must handle that.
    /// </summary>
    public static TextTransformer2 Create(string language)
    {
        if (PrimaryTextTransformer.IsSupported(language))
        {
            return new PrimaryTextTransformer();
        }

        if (FallbackTextTransformer.IsSupported(language))
        {
            return new FallbackTextTransformer();
        }

        return null;
    }
}

/// <summary>
/// Scans positions of the cursor's current item and lets child readers try to match at each
/// position that is in scope.
/// </summary>
internal abstract class NodeScanner : IStringSearch, IReader
{
    protected OffsetBase settings;
    protected OpenTypeTableKind scope;
    /// <summary>
    /// Built lazily by EnsureChildren on the first Find or Contains. TryRead indexes this array by
    /// the number of settings entries, so it must hold at least that many readers.
    /// </summary>
    protected IReader[] children;
    private int column;

    protected abstract void EnsureChildren();

    internal NodeScanner(OffsetBase settings, OpenTypeTableKind scope, int column)
    {
        this.settings = settings;
        this.scope = scope;
        this.column = column;
    }

    /// <summary>
    /// Clamps lastIndex to the item's count, so a count of 10 with lastIndex 15 scans 0 to 9. A
    /// successful TryRead advances index itself; a failed one steps by one. Returns true if any
    /// position matched, and leaves index at the point where scanning stopped.
    /// </summary>
    public virtual bool Find(ItemCursor cursor, ref int index, int lastIndex)
    {
        if (!settings.IsEnabled)
        {
            return false;
        }

        if (children == null)
        {
            EnsureChildren();
        }

        bool result = false;
        if (lastIndex > cursor.GetCurrentItem().GetCount())
        {
            lastIndex = cursor.GetCurrentItem().GetCount();
        }

        while (index < lastIndex)
        {
            if (TryRead(cursor, ref index))
            {
                result = true;
            }
            else
            {
                index++;
            }
        }

        return result;
    }

    /// <summary>
    /// Scans the whole item from 0. A failure is wrapped in ParseException6 with this scanner's
    /// column and the handler's column, unless the error mode is Ignore. In that case it returns
    /// whatever was found before the failure.
    /// </summary>
    public virtual bool Contains(ItemCursor cursor)
    {
        if (!settings.IsEnabled)
        {
            return false;
        }

        bool result = false;
        try
        {
            if (children == null)
            {
                EnsureChildren();
            }

            int index = 0;
            while (index < cursor.GetCurrentItem().GetCount())
            {
                if (TryRead(cursor, ref index))
                {
                    result = true;
                }
                else
                {
                    index++;
                }
            }
        }
        catch (Exception ex)
        {
            if (ErrorContext.GetCurrent().GetMode() != ErrorContext.ErrorMode.Ignore)
            {
                throw ExceptionFactory2.CreateTypedExceptionWithInner(typeof(ParseException6), ErrorInfo3.Create(ErrorMessages.ScanFailed, new object[2]
                {
                    column,
                    cursor.GetHandler().GetColumn()
                }), ex);
            }
        }

        return result;
    }

    /// <summary>
    /// Fails when the position is out of scope or its glyph is in a skipped category. Otherwise the
    /// children are tried in order and the first match wins, so their order matters.
    /// </summary>
    public virtual bool TryRead(ItemCursor cursor, ref int index)
    {
        if (!cursor.GetCurrentItem().GetLayout().IsInScope(index, cursor.GetHandler().GetColumn(), scope))
        {
            return false;
        }

        if (MatchesCategory(cursor.GetCurrentItem().GetEntry(index).GetGlyph(), cursor))
        {
            return false;
        }

        for (int i = 0; i < settings.GetEntries().Count; i++)
        {
            if (children[i].TryRead(cursor, ref index))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the glyph should be skipped. The category comes from the document font's
    /// primary classification: leading and trailing depend on option flags, mixed is decided by
    /// BitExtractor, and anything else is never skipped.
    /// </summary>
    protected bool MatchesCategory(Glyph glyph, ItemCursor cursor)
    {
        switch (LayoutItem4.FromCode(cursor.GetContext().GetDocument().GetFont().GetPrimary().Classify(glyph)))
        {
            case LayoutItem4.LayoutKind.Leading:
                return settings.GetCategoryOptions().IsLeadingSkipped();
            case LayoutItem4.LayoutKind.Trailing:
                return settings.GetCategoryOptions().IsTrailingSkipped();
            case LayoutItem4.LayoutKind.Mixed:
                return BitExtractor.Matches(glyph, cursor.GetContext().GetDocument().GetFont(), settings);
            default:
                return false;
        }
    }
}

internal sealed class TypeAssignabilityFilter : ITypeResolver
{
    /// <summary>
    /// Accepts a type that is IAccessorRegistry or is assignable to it. The entry is not read and
    /// type is not changed, even though it is passed by ref.
    /// </summary>
    public bool Accepts(FontEntry2 entry, ref Type type)
    {
        return typeof(IAccessorRegistry).IsAssignableFrom(type);
    }
}

/// <summary>
/// A tree node that wraps a shape. It keeps its own children, owner group, scale and visibility
/// flags.
/// </summary>
internal sealed class LayoutNode2
{
    private AncestorNode shape;

    private float scale;

    private bool expanded = true;

    private List<LayoutNode2> children = new List<LayoutNode2>();

    private GroupElement2 owner;

    /// <summary>
    /// Guards Normalize so it restructures the shape at most once.
    /// </summary>
    private bool normalized;

    private bool hidden;

    internal LayoutNode2(AncestorNode shape, bool expanded)
    {
        this.shape = shape;
        this.expanded = expanded;
    }

    internal bool IsHidden()
    {
        return hidden;
    }

    internal void SetHidden(bool value)
    {
        hidden = value;
    }

    public AncestorNode GetShape()
    {
        return shape;
    }

    public List<LayoutNode2> GetChildren()
    {
        return children;
    }

    internal void AddChild(LayoutNode2 child)
    {
        children.Add(child);
    }

    internal void AddItem(Element4 item)
    {
        shape.AppendChild(item);
    }

    internal string GetText()
    {
        if (shape == null)
        {
            return null;
        }

        return shape.GetText();
    }

    public GroupElement2 GetOwner()
    {
        return owner;
    }

    public void SetOwner(GroupElement2 value)
    {
        owner = value;
    }

    internal bool IsExpanded()
    {
        return expanded;
    }

    internal float GetScale()
    {
        return scale;
    }

    internal void SetScale(float value)
    {
        scale = value;
    }

    /// <summary>
    /// Follows parents while they are GroupElement2 and returns the topmost one; the recursion is
    /// as deep as the nesting.
    /// </summary>
    private GroupElement2 FindRoot(GroupElement2 group)
    {
        if (!(group.GetParent() is GroupElement2))
        {
            return group;
        }

        return FindRoot(group.GetParent() as GroupElement2);
    }

    /// <summary>
    /// Needs both an owner and a shape, and runs once. Children [text A, other B, text C] become a
    /// new shape [root group, A, C] with the same text, and B is appended to the owner. The node
    /// then points at the new shape.
    /// </summary>
    internal void Normalize()
    {
        if (owner == null || shape == null || normalized)
        {
            return;
        }

        normalized = true;
        AncestorNode merged = new AncestorNode(new Element4[0]);
        merged.SetText(shape.GetText());
        merged.AppendChild(FindRoot(owner));
        for (int i = 0; i < shape.GetChildCount(); i++)
        {
            if (shape[i] is TextElement)
            {
                merged.AppendChild(shape[i]);
            }
            else
            {
                owner.AppendChild(shape[i]);
            }
        }

        shape = merged;
    }
}

/// <summary>
/// Binds the hr element's align, noShade, size and width to script. The three string properties go
/// through style values with an empty default, and noShade is a boolean attribute.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("HTMLHRElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlHRElement : HtmlElement
{
    [DomName("align")]
    public string Align
    {
        get
        {
            return GetStyleValue(AttributeNames.Html.Align, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.Html.Align, value);
        }
    }

    [DomName("noShade")]
    public bool NoShade
    {
        get
        {
            return AttributeAccessor.GetBool(this, AttributeNames.Html.NoShade);
        }
        set
        {
            AttributeAccessor.SetBool(this, AttributeNames.Html.NoShade, value);
        }
    }

    [DomName("size")]
    public string Size
    {
        get
        {
            return GetStyleValue(AttributeNames.Html.Size, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.Html.Size, value);
        }
    }

    [DomName("width")]
    public string Width
    {
        get
        {
            return GetStyleValue(AttributeNames.Html.Width, string.Empty);
        }
        set
        {
            SetStyleValue(AttributeNames.Html.Width, value);
        }
    }
}

/// <summary>
/// Font metrics for one source. Names, box values, advance and bearings are plain stored values.
/// Bounds, transform and units-per-em are computed on first use from the source's header and
/// transform. A ColumnDescriptor source gets default objects and 1000 units instead.
/// </summary>
internal sealed class TextMeasurer4 : ResourceModel
{
    private ActiveItem source;

    private uint divisor;

    private BoundsRect2 quantity;

    private EmitContext2 factor;

    private string family;

    private string style;

    private string postScriptName;

    private object metricsLock = new object();

    private object factorLock = new object();

    private double boxLeft;

    private double boxBottom;

    private double boxRight;

    private double boxTop;

    private double advance;

    /// <summary>
    /// double.MinValue means not computed yet; these are internal, so other code can reset them to
    /// force a new read.
    /// </summary>
    internal double cachedAscent = double.MinValue;

    internal double cachedDescent = double.MinValue;

    private double leftBearing;

    private double rightBearing;

    internal TextMeasurer4(ActiveItem source)
    {
        this.source = source;
    }

    internal string GetFamily()
    {
        return family;
    }

    internal void SetFamily(string value)
    {
        family = value;
    }

    internal string GetStyle()
    {
        return style;
    }

    internal void SetStyle(string value)
    {
        style = value;
    }

    public string GetPostScriptName()
    {
        return postScriptName;
    }

    internal void SetPostScriptName(string value)
    {
        postScriptName = value;
    }

    public double GetBoxLeft()
    {
        return boxLeft;
    }

    internal void SetBoxLeft(double value)
    {
        boxLeft = value;
    }

    public double GetBoxBottom()
    {
        return boxBottom;
    }

    internal void SetBoxBottom(double value)
    {
        boxBottom = value;
    }

    public double GetBoxRight()
    {
        return boxRight;
    }

    internal void SetBoxRight(double value)
    {
        boxRight = value;
    }

    public double GetBoxTop()
    {
        return boxTop;
    }

    internal void SetBoxTop(double value)
    {
        boxTop = value;
    }

    public double GetAdvance()
    {
        return advance;
    }

    internal void SetAdvance(double value)
    {
        advance = value;
    }

    /// <summary>
    /// Caches the top of the bounds on first call, without taking a lock.
    /// </summary>
    public override double GetRate()
    {
        if (cachedAscent == double.MinValue)
        {
            cachedAscent = GetQuantity().GetTop();
        }

        return cachedAscent;
    }

    public override double GetRatio()
    {
        if (cachedDescent == double.MinValue)
        {
            cachedDescent = GetQuantity().GetBottom();
        }

        return cachedDescent;
    }

    public double GetLeftBearing()
    {
        return leftBearing;
    }

    internal void SetLeftBearing(double value)
    {
        leftBearing = value;
    }

    public double GetRightBearing()
    {
        return rightBearing;
    }

    internal void SetRightBearing(double value)
    {
        rightBearing = value;
    }

    /// <summary>
    /// Double-checked locking: the outer check avoids the lock once the value is set. The header
    /// bounds are passed in index order 0 to 3.
    /// </summary>
    public override BoundsRect2 GetQuantity()
    {
        if (quantity == null)
        {
            lock (metricsLock)
            {
                if (quantity == null)
                {
                    if (source is ColumnDescriptor)
                    {
                        quantity = new BoundsRect2();
                    }
                    else
                    {
                        quantity = new BoundsRect2(source.GetContent().GetHeader().GetBounds()[0], source.GetContent().GetHeader().GetBounds()[1], source.GetContent().GetHeader().GetBounds()[2], source.GetContent().GetHeader().GetBounds()[3]);
                    }
                }
            }
        }

        return quantity;
    }

    internal override void SetQuantity(BoundsRect2 value)
    {
        quantity = value;
    }

    /// <summary>
    /// Uses its own lock, separate from the bounds and divisor, so building the transform never
    /// waits on them.
    /// </summary>
    public override EmitContext2 GetFactor()
    {
        if (factor == null)
        {
            lock (factorLock)
            {
                if (factor == null)
                {
                    if (source is ColumnDescriptor)
                    {
                        factor = new EmitContext2();
                    }
                    else
                    {
                        factor = new EmitContext2(source.GetContent().GetTransform().GetElements());
                    }
                }
            }
        }

        return factor;
    }

    internal override void SetFactor(EmitContext2 value)
    {
        factor = value;
    }

    /// <summary>
    /// Zero means not computed. Otherwise it is the reciprocal of the first transform element, cut
    /// to an integer: 0.00048828125 gives 2048. It shares metricsLock with GetQuantity.
    /// </summary>
    public override uint GetDivisor()
    {
        if (divisor == 0)
        {
            lock (metricsLock)
            {
                if (divisor == 0)
                {
                    if (source is ColumnDescriptor)
                    {
                        divisor = 1000u;
                    }
                    else
                    {
                        divisor = (uint)(1.0 / source.GetContent().GetTransform().GetElements()[0]);
                    }
                }
            }
        }

        return divisor;
    }

    public override void SetDivisor(uint value)
    {
        divisor = value;
    }

    /// <summary>
    /// A named glyph hashes by its name, so two glyph objects with the same name give the same
    /// index.
    /// </summary>
    internal override int ComponentIndex(Glyph glyph)
    {
        GlyphName glyphName = glyph as GlyphName;
        if (glyphName != null)
        {
            return glyphName.GetName().GetHashCode();
        }

        return glyph.GetHashCode();
    }

    /// <summary>
    /// When the base has no width for the glyph, it falls back to the source's glyph metrics.
    /// ColumnDescriptor sources never fall back.
    /// </summary>
    public override double GetEntryRate(Glyph glyph)
    {
        double rate = base.GetEntryRate(glyph);
        if (rate == 0.0)
        {
            if (!(source is ColumnDescriptor))
            {
                GlyphMetrics metrics = source.GetMetrics(glyph);
                if (metrics != null)
                {
                    return metrics.GetWidth();
                }
            }
        }

        return rate;
    }

    public override void ApplyValue(Glyph glyph, double value)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// For each character, tries its candidate glyph names in order and adds the width of the first
    /// one that resolves; characters that resolve nowhere add nothing. A ColumnDescriptor source
    /// uses its measurer, where zero means missing; otherwise the name must be in the page. Widths
    /// 500 and 250 at size 12 give 750 × 12 / 1000 = 9.
    /// </summary>
    public override double ComputeScalar(string text, double size)
    {
        double total = 0.0;
        NameSet names = ((CmapTable4)source.GetOwner()).GetPage();
        bool isColumn = source is ColumnDescriptor;
        TextMeasurer4 columnMeasurer = null;
        if (isColumn)
        {
            columnMeasurer = (TextMeasurer4)source.GetMeasurer();
        }

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            int nameCount = GlyphIndexFactory.GetInstance().GetNameCount(c);
            for (int j = 0; j < nameCount; j++)
            {
                string name = GlyphIndexFactory.GetInstance().GetName(c, j);
                if (isColumn)
                {
                    double rate = columnMeasurer.GetEntryRate(new GlyphName(name));
                    if (rate == 0.0)
                    {
                        continue;
                    }

                    total += rate;
                    break;
                }

                if (names.Contains(name))
                {
                    int key = names[name];
                    GlyphMetrics metrics = source.GetMetrics(new Version2((uint)key));
                    if (metrics != null)
                    {
                        total += metrics.GetWidth();
                        break;
                    }
                }
            }
        }

        return total * size / 1000.0;
    }
}

internal sealed class ColorTable : PaletteTableBase
{
    private ColorValue[] palette;

    private readonly int version = 1;

    public ColorTable()
    {
        InitializePalette();
    }

    private void InitializePalette()
    {
        // Default palette has two entries: white at index 0 and black at index 1.
        ColorValue[] colors = new ColorValue[2];
        colors[0] = new ColorValue(byte.MaxValue, byte.MaxValue, byte.MaxValue);
        colors[1] = new ColorValue(0, 0, 0);
        palette = colors;
    }

    public override ColorValue[] Palette
    {
        get
        {
            return palette;
        }
        set
        {
            palette = value;
        }
    }

    public override int GetVersion()
    {
        return version;
    }

    /// <summary>
    /// Two null arrays are equal and one null array is not. Otherwise the arrays match element by
    /// element through object.Equals.
    /// </summary>
    private static bool PaletteEquals(ColorValue[] a, ColorValue[] b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }

        if (a.Length != b.Length)
        {
            return false;
        }

        for (int i = 0; i < a.Length; i++)
        {
            if (!object.Equals(a[i], b[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Copies this table's state into a new QuadPalette through CopyTo.
    /// </summary>
    public override object CreateClone()
    {
        ColorTableBase clone = new QuadPalette();
        CopyTo(clone);
        return clone;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so a subclass instance never equals a ColorTable.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        ColorTable other = (ColorTable)obj;
        // Palettes compare by their colours, not by array identity.
        if (!PaletteEquals(palette, other.palette) || version != other.version)
        {
            return false;
        }

        return true;
    }
}
