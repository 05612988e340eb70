/// <summary>
/// Holds several unrelated helpers. DocumentSaver is a tree node that owns a context, a source and
/// a state object, writes itself out to a file, a text writer or a stream through WriteTo, makes
/// node and edge objects over tree nodes, and can walk its subtree to move certain trailing
/// elements out of their parents. LogExtensions turns integer values into scheduler log calls, each
/// with a fixed category and a looked-up template. PaletteColor stores an RGB triple, either preset
/// by a palette index or given directly. PixelBlendOperation blends two input surfaces pixel by
/// pixel in premultiplied-alpha space into a target surface, and the remaining types hold list,
/// trace-record and color-slot data.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][PriorityAttribute(PriorityLevel.High)]
internal sealed class DocumentSaver : TreeNode
{
    private qiz context;
    private Resolver2 state;
    private abfa source;

    /// <summary>
    /// The constructor passes null to the base node and sets up its parts inside one using scope.
    /// The context is built first and gets a reference to this saver, so it can reach the saver
    /// while the source and state are set after it.
    /// </summary>
    private DocumentSaver(abfa source, IStyleSource styleSource) : base(null)
    {
        using (frs.fru.botn(this, source, 10))
        {
            SetContext(new qiz(this));
            SetSource(source);
            SetState(new Resolver2());
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override System.String GetTypeName()
    {
        return StringTable5.Lookup(-845065311);
    }

    public qiz GetContext()
    {
        return context;
    }

    private void SetContext(qiz value)
    {
        context = value;
    }

    internal Resolver2 GetState()
    {
        return state;
    }

    private void SetState(Resolver2 value)
    {
        state = value;
    }

    internal abfa GetSource()
    {
        return source;
    }

    private void SetSource(abfa value)
    {
        source = value;
    }

    /// <summary>
    /// File.Create makes a new file or truncates an existing one at the path. The StreamWriter is
    /// disposed in the finally block so its buffered text is flushed even when SaveToWriter throws;
    /// without that the end of the output could be lost. The using block then closes the
    /// FileStream.
    /// </summary>
    public void SaveToFile(System.String path)
    {
        using (System.IO.FileStream stream = System.IO.File.Create(path))
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            try
            {
                SaveToWriter(writer);
            }
            finally
            {
                writer.Dispose();
            }
        }
    }

    /// <summary>
    /// Writes straight to the caller's writer and leaves flushing and closing to the caller.
    /// </summary>
    public void SaveToWriter(System.IO.TextWriter writer)
    {
        WriteTo(writer);
    }

    /// <summary>
    /// Flush runs before the using block disposes the IndentWriter, so everything written by
    /// WriteTo has reached the stream by the time this method returns.
    /// </summary>
    public void SaveToStream(System.IO.Stream stream)
    {
        using (IndentWriter writer = new IndentWriter(stream))
        {
            WriteTo(writer);
            writer.Flush();
        }
    }

    public override void Accept(IResultVisitor visitor)
    {
        visitor.__n7af4fa9a286fafecac0e2f79(this);
    }

    /// <summary>
    /// The CreateNode and CreateEdge overloads fill in defaults and then call the two-argument
    /// form. With only a codec they use this saver as the node, and with only a node they use
    /// Codec2.cjmm as the codec. For example, CreateEdge(n) gives the same result as CreateEdge(n,
    /// Codec2.cjmm).
    /// </summary>
    public vku CreateNode(Codec2 codec)
    {
        return CreateNode(this, codec);
    }

    public vku CreateNode(TreeNode node)
    {
        return CreateNode(node, Codec2.cjmm);
    }

    public vku CreateNode(TreeNode node, Codec2 codec)
    {
        return new vku(node, codec);
    }

    public tiu CreateEdge(Codec2 codec)
    {
        return CreateEdge(this, codec);
    }

    public tiu CreateEdge(TreeNode node)
    {
        return CreateEdge(node, Codec2.cjmm);
    }

    public tiu CreateEdge(TreeNode node, Codec2 codec)
    {
        return new tiu(node, codec);
    }

    /// <summary>
    /// Walks the subtree with an edge walker over this saver and moves some ElementNode3 nodes up
    /// one level, so they sit just after their former parent. An element is moved when it is the
    /// last child of an ifw wrapper that has more than one child and whose parent is a jhe, or when
    /// it is the last child of a jhe.
    /// </summary>
    internal void RelinkNodes()
    {
        using (tiu walker = CreateEdge(this, Codec2.cjmm))
        {
            // previous holds the last node visited that was not moved. It is handed back to the
            // walker after each move, so the walk carries on from a node that is still in place.
            TreeNode previous = null;
            while (walker.fbyu() != null)
            {
                ElementNode3 element = walker.fbym() as ElementNode3;
                if (element != null)
                {
                    ifw wrapper = element.GetParent() as ifw;
                    // The first-child test skips wrappers that hold a single child. For example,
                    // with a wrapper under a jhe holding children [A, E], E is last but not first,
                    // so E is placed before the wrapper's next sibling and A stays inside.
                    if (wrapper != null && element == wrapper.GetLastChild() && wrapper.GetLastChild() != wrapper.GetFirstChild() && wrapper.GetParent() is jhe)
                    {
                        wrapper.GetParent().InsertBeforeOrAppend(element, wrapper.GetNextSibling());
                        // continue skips the update of previous, so the node before the moved
                        // element stays the walker's point of reference.
                        walker.fbyn(previous);
                        continue;
                    }
                    // This is reached when the element was not moved by the wrapper rule. A last
                    // child of a jhe is placed right after that container, inside the container's
                    // own parent.
                    jhe container = element.GetParent() as jhe;
                    if (container != null && element == container.GetLastChild())
                    {
                        container.GetParent().InsertBeforeOrAppend(element, container.GetNextSibling());
                        walker.fbyn(previous);
                        continue;
                    }
                }
                previous = walker.fbym();
            }
        }
    }
}

internal static class LogExtensions
{
    /// <summary>
    /// Each method passes the scheduler a log category, a template taken from StringTable5 and its
    /// arguments boxed into an object array. None of them checks the scheduler, so it must not be
    /// null.
    /// </summary>
    public static void LogCount(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgio, StringTable5.Lookup(-845073778), new System.Object[] { value });
    }

    public static void LogNamedValue(this IScheduler scheduler, System.Int32 value, System.String name)
    {
        scheduler.ccbp(LogCategories.cgip, StringTable5.Lookup(-845073743), new System.Object[] { value, name });
    }

    /// <summary>
    /// LogWarning, LogError and LogInfo share one category and one template. They differ only in
    /// the second looked-up string placed after the value.
    /// </summary>
    public static void LogWarning(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiu, StringTable5.Lookup(-845073539), new System.Object[] { value, StringTable5.Lookup(-845073266) });
    }

    public static void LogError(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiu, StringTable5.Lookup(-845073539), new System.Object[] { value, StringTable5.Lookup(-845073250) });
    }

    public static void LogInfo(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiu, StringTable5.Lookup(-845073539), new System.Object[] { value, StringTable5.Lookup(-845073233) });
    }

    /// <summary>
    /// The template is chosen by count. With a zero count only start is logged, so LogRange(5, 0)
    /// sends { 5 }, while LogRange(5, 3) uses the other template and sends { 5, 3 }.
    /// </summary>
    public static void LogRange(this IScheduler scheduler, System.Int32 start, System.Int32 count)
    {
        if (count == 0)
        {
            scheduler.ccbp(LogCategories.cgiq, StringTable5.Lookup(-845073603), new System.Object[] { start });
        }
        else
        {
            scheduler.ccbp(LogCategories.cgiq, StringTable5.Lookup(-845073434), new System.Object[] { start, count });
        }
    }

    public static void LogDebug(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgir, StringTable5.Lookup(-845073490), new System.Object[] { value });
    }

    public static void LogNotice(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgis, StringTable5.Lookup(-845071275), new System.Object[] { value });
    }

    public static void LogTrace(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgit, StringTable5.Lookup(-845071235), new System.Object[] { value });
    }

    public static void LogVerbose(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiv, StringTable5.Lookup(-845071322), new System.Object[] { value });
    }

    public static void LogStatus(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiw, StringTable5.Lookup(-845071166), new System.Object[] { value });
    }

    public static void LogPair(this IScheduler scheduler, System.Int32 first, System.Int32 second)
    {
        scheduler.ccbp(LogCategories.cgiz, StringTable5.Lookup(-845072779), new System.Object[] { first, second });
    }

    public static void LogMetric(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgix, StringTable5.Lookup(-845071136), new System.Object[] { value });
    }

    public static void LogTiming(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgiy, StringTable5.Lookup(-845071216), new System.Object[] { value });
    }

    public static void LogSize(this IScheduler scheduler, System.Int32 value)
    {
        scheduler.ccbp(LogCategories.cgja, StringTable5.Lookup(-845071025), new System.Object[] { value });
    }
}

/// <summary>
/// Stores one RGB color as three bytes. The label and the single table entry are built from those
/// bytes each time they are asked for.
/// </summary>
internal sealed class PaletteColor : IBlockProvider, INamed2
{
    private System.Byte red;
    private System.Byte green;
    private System.Byte blue;

    /// <summary>
    /// Only indexes 1 to 16 set a color; for example, index 9 gives (0, 0, 128). Any other index
    /// matches no case, so the three byte fields keep their default of 0 and the color is (0, 0,
    /// 0), the same as index 1.
    /// </summary>
    internal PaletteColor(System.Byte index)
    {
        switch (index)
        {
            case 1:
                SetRgb(0, 0, 0);
                break;
            case 2:
                SetRgb(0, 0, 255);
                break;
            case 3:
                SetRgb(0, 255, 255);
                break;
            case 4:
                SetRgb(0, 255, 0);
                break;
            case 5:
                SetRgb(255, 0, 255);
                break;
            case 6:
                SetRgb(255, 0, 0);
                break;
            case 7:
                SetRgb(255, 255, 0);
                break;
            case 8:
                SetRgb(255, 255, 255);
                break;
            case 9:
                SetRgb(0, 0, 128);
                break;
            case 10:
                SetRgb(0, 128, 128);
                break;
            case 11:
                SetRgb(0, 128, 0);
                break;
            case 12:
                SetRgb(128, 0, 128);
                break;
            case 13:
                SetRgb(128, 0, 0);
                break;
            case 14:
                SetRgb(128, 128, 0);
                break;
            case 15:
                SetRgb(128, 128, 128);
                break;
            case 16:
                SetRgb(192, 192, 192);
                break;
        }
    }

    internal PaletteColor(System.Byte red, System.Byte green, System.Byte blue)
    {
        SetRgb(red, green, blue);
    }

    private void SetRgb(System.Byte red, System.Byte green, System.Byte blue)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    internal System.Byte GetRed()
    {
        return red;
    }

    internal void SetRed(System.Byte value)
    {
        red = value;
    }

    internal System.Byte GetGreen()
    {
        return green;
    }

    internal void SetGreen(System.Byte value)
    {
        green = value;
    }

    internal System.Byte GetBlue()
    {
        return blue;
    }

    internal void SetBlue(System.Byte value)
    {
        blue = value;
    }

    /// <summary>
    /// Fills the looked-up format string with red, green and blue in that order, so the text
    /// follows the current channel values after any setter call.
    /// </summary>
    public System.String GetLabel()
    {
        System.String format = StringTable5.Lookup(-844728243);
        return System.String.Format(format, GetRed(), GetGreen(), GetBlue());
    }

    /// <summary>
    /// Returns a new one-element array on each call, pairing a looked-up name with the current
    /// label.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[] { new QualifiedName2(StringTable5.Lookup(-844727135), GetLabel()) };
    }

    /// <summary>
    /// Always returns a new, empty array.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}

internal class PixelBlendOperation : ImageFilterBase
{
    private delegate System.Single BlendFunction(System.Single first, System.Single second);

    private readonly MatrixTransformBase blendOperation;
    private System.String firstInput;
    private System.String secondInput;

    /// <summary>
    /// The two input strings name the source surfaces that Execute fetches. blendOperation is the
    /// object that combines each pair of pixels.
    /// </summary>
    public PixelBlendOperation(System.String firstInput, System.String secondInput, System.String name, MatrixTransformBase blendOperation, System.Boolean flag) : base(name, flag)
    {
        this.firstInput = firstInput;
        this.secondInput = secondInput;
        this.blendOperation = blendOperation;
    }

    /// <summary>
    /// Both inputs are fetched for the same dimensions and cancellation token. For each source, its
    /// region rectangle, its pixel map and its level value are passed on so pixels can be sampled
    /// per position. The area to process comes from dimensions.cats().
    /// </summary>
    protected override void Execute(RenderContext6 context, Dimensions2 dimensions, ImageSurface target, System.Threading.CancellationToken cancellationToken)
    {
        ImageSurface first = context.fsew(cubn(), dimensions, firstInput, cancellationToken);
        ImageSurface second = context.fsew(cubn(), dimensions, secondInput, cancellationToken);
        Blend(cubl(), first.cuau().__n44aac2bf7e6dbafc294206ad(), second.cuau().__n44aac2bf7e6dbafc294206ad(), dimensions.cats(), new System.Drawing.Rectangle(first.cuak(), first.cual(), first.cuao(), first.cuap()), first.cuaq(), new System.Drawing.Rectangle(second.cuak(), second.cual(), second.cuao(), second.cuap()), second.cuaq(), target, blendOperation, cancellationToken);
    }

    /// <summary>
    /// Copies all arguments into one PixelContext and then has a ParallelRasterizer call
    /// ProcessPixel for each position in the area. The context fields are set once before
    /// rasterizing starts and are only read after that.
    /// </summary>
    private static void Blend(System.Boolean useAlternate, System.Int32 firstLevel, System.Int32 secondLevel, System.Drawing.Rectangle area, System.Drawing.Rectangle firstRegion, System.Int32[] firstMap, System.Drawing.Rectangle secondRegion, System.Int32[] secondMap, ImageSurface target, MatrixTransformBase blendOperation, System.Threading.CancellationToken cancellationToken)
    {
        PixelContext pixelContext = new PixelContext();
        pixelContext.firstRegion = firstRegion;
        pixelContext.firstMap = firstMap;
        pixelContext.firstLevel = firstLevel;
        pixelContext.useAlternate = useAlternate;
        pixelContext.secondRegion = secondRegion;
        pixelContext.secondMap = secondMap;
        pixelContext.secondLevel = secondLevel;
        pixelContext.blendOperation = blendOperation;
        pixelContext.target = target;
        ParallelRasterizer rasterizer = new ParallelRasterizer();
        rasterizer.ForEachRegion(area, pixelContext.ProcessPixel, cancellationToken);
    }

    private sealed class PixelContext
    {
        public System.Drawing.Rectangle firstRegion;
        public System.Int32[] firstMap;
        public System.Int32 firstLevel;
        public System.Boolean useAlternate;
        public System.Drawing.Rectangle secondRegion;
        public System.Int32[] secondMap;
        public System.Int32 secondLevel;
        public MatrixTransformBase blendOperation;
        public ImageSurface target;

        /// <summary>
        /// Samples both sources at (x, y). cubl() chooses the conversion pair: the
        /// FromArgbLinear/ToSrgbArgb pair when it is true, and the FromArgb/ToArgb pair when it is
        /// false. Both inputs and the output use the same choice.
        /// </summary>
        internal void ProcessPixel(System.Int32 x, System.Int32 y)
        {
            System.Int32 argb = PixelSampler.hasd(x, y, firstRegion, firstMap, firstLevel);
            Vector4 first = useAlternate ? GammaCodec.FromArgbLinear(argb) : GammaCodec.FromArgb(argb);
            argb = PixelSampler.hasd(x, y, secondRegion, secondMap, secondLevel);
            Vector4 second = useAlternate ? GammaCodec.FromArgbLinear(argb) : GammaCodec.FromArgb(argb);
            // RGB is multiplied by alpha and alpha is kept as it is, so the blend works on
            // premultiplied values. For example, (1, 0.5, 0, 0.5) becomes (0.5, 0.25, 0, 0.5).
            Vector4 firstPremultiplied = first * new Vector4(first.W, first.W, first.W, 1f);
            Vector4 secondPremultiplied = second * new Vector4(second.W, second.W, second.W, 1f);
            Vector4 result = blendOperation.__n7102807eefa71fabad004834(firstPremultiplied, secondPremultiplied);
            // The division by alpha is skipped when alpha is zero, which avoids dividing by zero;
            // a fully transparent result is written as it came from the blend. Otherwise RGB is
            // divided back by alpha, so (0.3, 0.2, 0.1, 0.5) becomes (0.6, 0.4, 0.2, 0.5).
            if (result.W != 0)
            {
                result = result / new Vector4(result.W, result.W, result.W, 1f);
            }
            target.cubc(x, y, useAlternate ? GammaCodec.ToSrgbArgb(result) : GammaCodec.ToArgb(result));
        }
    }
}

/// <summary>
/// Base node holding two lists, an enabled flag and a ClipMode2 kind. Subclasses supply the result
/// through GetResult.
/// </summary>
internal abstract class DualListNode<T0, T1> : smj
{
    protected internal System.Collections.Generic.IList<T0> firstItems;
    protected internal System.Collections.Generic.IList<T1> secondItems;
    protected internal System.Boolean isEnabled;
    protected internal ClipMode2 kind;

    /// <summary>
    /// Both constructors start with two new empty lists, the flag set to false and the kind set to
    /// Intersect. The one-item constructor then adds its item to the first list.
    /// </summary>
    public DualListNode()
    {
        firstItems = new System.Collections.Generic.List<T0>();
        secondItems = new System.Collections.Generic.List<T1>();
        isEnabled = false;
        kind = ClipMode2.Intersect;
    }

    public DualListNode(T0 item)
    {
        firstItems = new System.Collections.Generic.List<T0>();
        secondItems = new System.Collections.Generic.List<T1>();
        isEnabled = false;
        kind = ClipMode2.Intersect;
        firstItems.Add(item);
    }

    /// <summary>
    /// The getters return the live lists and the setters store the list references given to them.
    /// Changes made by a caller through either reference are seen by the node, and the reverse is
    /// also true.
    /// </summary>
    public System.Collections.Generic.IList<T0> GetFirstItems()
    {
        return firstItems;
    }

    public void SetFirstItems(System.Collections.Generic.IList<T0> items)
    {
        firstItems = items;
    }

    public System.Collections.Generic.IList<T1> GetSecondItems()
    {
        return secondItems;
    }

    public void SetSecondItems(System.Collections.Generic.IList<T1> items)
    {
        secondItems = items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Boolean IsEnabled()
    {
        return isEnabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabled(System.Boolean value)
    {
        isEnabled = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ClipMode2 GetKind()
    {
        return kind;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetKind(ClipMode2 value)
    {
        kind = value;
    }

    public abstract System.Object GetResult();
}

internal sealed class TraceReporter
{
    private static readonly System.Byte[] emptyDetail;
    private static readonly System.Object sink;

    /// <summary>
    /// Builds a nine-element object array with the arguments in parameter order, after turning the
    /// message and detail into UTF-8 bytes and XOR-ing each byte. Each XOR result is cast to a
    /// byte, so only its low eight bits are kept.
    /// </summary>
    internal static void SendRecord(System.Object source, System.Boolean enabled, System.String message, System.Single size, System.Int32 x, System.Int32 y, System.String detail, System.Int32 columns, System.Int32 rows)
    {
        System.Byte[] messageBytes = System.Text.Encoding.UTF8.GetBytes(message);
        for (System.Int32 i = 0; i < messageBytes.Length; i++)
        {
            messageBytes[i] = (System.Byte)(messageBytes[i] ^ 417);
        }
        System.Byte[] detailBytes;
        // A null detail uses the shared emptyDetail field in place of encoded bytes. A non-null
        // detail gets its own new array, encoded the same way as the message.
        if (detail == null)
        {
            detailBytes = emptyDetail;
        }
        else
        {
            detailBytes = System.Text.Encoding.UTF8.GetBytes(detail);
            for (System.Int32 i = 0; i < detailBytes.Length; i++)
            {
                detailBytes[i] = (System.Byte)(detailBytes[i] ^ 417);
            }
        }
        System.Object record = new System.Object[] { source, enabled, messageBytes, size, x, y, detailBytes, columns, rows };
        sink.Equals(record);
    }

    /// <summary>
    /// Sends a record with enabled set to true, an empty message, size 12, position (0, 0), no
    /// detail, and one column and one row.
    /// </summary>
    internal static void SendSimpleRecord(System.Object source)
    {
        SendRecord(source, true, System.String.Empty, 12f, 0, 0, null, 1, 1);
    }
}

internal sealed class ColorEntry
{
    public System.Drawing.Color color;
    public System.Int32 index;
    public System.Int64 timestamp;

    /// <summary>
    /// Keeps the index and color as given. The slot is not stored itself but converted through
    /// SlotTable.ToLong into the timestamp field.
    /// </summary>
    public ColorEntry(System.Int32 index, System.Int32 slot, System.Drawing.Color color)
    {
        this.index = index;
        timestamp = SlotTable.ToLong(slot);
        this.color = color;
    }
}
