/*
 * Groups independent internal types that do not call one another here. They include small data
 * holders and a token-driven message parser, and a transform that decrypts a payload using an
 * algorithm and parameters read from a sequence. Formula and chart helpers either wrap values in
 * an expression or lay out series points with error bars. Two fallback mechanisms also appear: a
 * depth-first resolver over data sources, and a reader that moves from a primary to a secondary
 * source. State kept across calls includes the resolver's last recorded error, the wrapper's
 * current reader and the formula segment's shared expression.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class RecordOptions2
{
    internal System.String Name;
    internal System.String Path;
    internal System.Int64 Timestamp;
    internal System.Int32 Priority;

    public RecordOptions2()
    {
    }
}

/// <summary>
/// Fixed configuration for DoubledSizeBase. Each CreateReader call returns a new BitPackedStream
/// bound to this factory.
/// </summary>
internal sealed class StreamFactory2 : DoubledSizeBase
{
    internal StreamFactory2() : base(1373, 14, 32, 32, 32)
    {
    }

    internal override BitPackerBase CreateReader()
    {
        return new BitPackedStream(this);
    }
}

internal sealed class RangeMessage2
{
    internal System.UInt32 FirstValue;
    internal System.UInt32 SecondValue;
    internal System.UInt32 ThirdValue;
    internal System.UInt32 FourthValue;

    public RangeMessage2()
    {
    }

    /// <summary>
    /// Reads fields keyed by token kind until kind 0 ends the message. Kinds 1–4 each read one
    /// unsigned value through bqzd into the matching field. A repeated kind overwrites the earlier
    /// value, and an absent kind leaves its field 0. bqzm runs once before the first token.
    /// </summary>
    internal static RangeMessage2 Parse(RecordReader4 reader)
    {
        RangeMessage2 message = new RangeMessage2();
        reader.bqzm();
        while (true)
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
            case 0:
                return message;
            case 1:
                message.FirstValue = reader.bqzd();
                continue;
            case 2:
                message.SecondValue = reader.bqzd();
                continue;
            case 3:
                message.ThirdValue = reader.bqzd();
                continue;
            case 4:
                message.FourthValue = reader.bqzd();
                continue;
            }
            // Only kinds other than 0–4 get here, since those cases return or continue. The
            // payload goes to bqyq and parsing resumes.
            reader.bqyq(token.Payload);
        }
    }
}

internal sealed class PlaceholderMessage
{
    public PlaceholderMessage()
    {
    }
}

internal sealed class DecryptingTransform2 : ResourceBase
{
    /// <summary>
    /// keySource supplies three parts: Left gives the key provider, Right the sequence that is also
    /// passed to the base, and Trailing the encrypted bytes.
    /// </summary>
    private readonly KeySource keySource;

    internal DecryptingTransform2(KeySource source, ISourcedValue value) : base(source.Right(), value)
    {
        keySource = source ?? throw new System.ArgumentNullException(StringTable.xjd(-301768349));
        Options = new BinaryValueHolder();
    }

    public FunctionWrapper GetKeyProvider()
    {
        return keySource.Left();
    }

    /// <summary>
    /// Element 0 of the sequence names the algorithm, which selects both the cipher and the key
    /// taken from parameters. Element 1 supplies bytes combined with that key in
    /// CipherKeyParameters. All encrypted bytes go through one TransformBlock call, and
    /// KeyConverter2.akhe joins the output with the package path before OpenEntry. parameters must
    /// be a NamedRangeSource; any other type raises InvalidCastException, which neither catch
    /// converts.
    /// </summary>
    public override Asn1EncodingStream OpenStream(CipherParameters parameters)
    {
        try
        {
            Asn1Collection sequence = (Asn1Collection)FunctionWrapper.Wrap((object)keySource.Right()).GetParent();
            CipherParameters key;
            byte[] encrypted = keySource.Trailing().annh();
            System.String algorithm = ObjectIdentifier.aush(sequence[0]).ausi();
            ghd cipher = fym.azwi(gel.bbme(algorithm));
            BodyBlock block = BodyBlock.annf(sequence[1]);
            key = ((NamedRangeSource)parameters).skw(algorithm);
            key = new CipherKeyParameters(key, block.annh());
            cipher.Init(false, key);
            ByteBuffer9 buffer = KeyConverter2.akhe(GetPackagePath(), cipher.TransformBlock(encrypted, 0, encrypted.Length));
            return OpenEntry(buffer);
        }
        catch (EncodeException encodeError)
        {
            throw new ProcessingException7(StringTable.xjd(-301787272), encodeError);
        }
        catch (CustomException customError)
        {
            throw new ProcessingException7(StringTable.xjd(-301787302), customError);
        }
    }
}

internal sealed class BufferedSegment2 : ExpressionOperator, ArgumentEvaluator, FormulaCopy
{
    /// <summary>
    /// An empty clone of the template, owned by this segment and reused by Store and StoreChecked
    /// unless bebd calls for fresh clones.
    /// </summary>
    private readonly ForwardingExpression expression;

    public BufferedSegment2(EvalContext3 context, ForwardingExpression template, System.Int32 firstIndex, System.Int32 lastIndex) : base(context, firstIndex, lastIndex)
    {
        expression = template.CloneEmpty();
    }

    /// <summary>
    /// A null context falls back to the current beba. The already-cloned expression is passed as
    /// the template, so the copy makes its own empty clone.
    /// </summary>
    public override FormulaCopy Wrap(EvalContext3 context)
    {
        return new BufferedSegment2(null == context ? beba : context, expression, bebb, LastIndex);
    }

    /// <summary>
    /// With bebd set, each call returns a new clone holding value. Otherwise the one shared
    /// expression is overwritten and returned, so a result from an earlier call sees the new inner
    /// value too.
    /// </summary>
    public FormulaValue2 Store(FormulaValue2 value)
    {
        if (bebd)
        {
            ForwardingExpression copy = expression.CloneEmpty();
            copy.SetInner(value);
            return copy;
        }
        else
        {
            expression.SetInner(value);
            return expression;
        }
    }

    /// <summary>
    /// When discardMatching is true and nqh(beba, true) holds for value, null is returned and
    /// nothing is stored. Without discardMatching, a value for which nqh holds gets its own clone
    /// when bebd is set. Every other case stores value in the shared expression and returns its
    /// ziu(beba) result.
    /// </summary>
    public FormulaValue2 StoreChecked(FormulaValue2 value, System.Boolean discardMatching)
    {
        if (discardMatching)
        {
            if (value.nqh(beba, true))
            {
                return null;
            }
        }
        else
        {
            if (bebd && value.nqh(beba, true))
            {
                ForwardingExpression copy = expression.CloneEmpty();
                copy.SetInner(value);
                return copy;
            }
        }
        expression.SetInner(value);
        FormulaValue2 result = expression.ziu(beba);
        // The cast to NumberValue happens only after nqm() holds. A number for which aium() is
        // true is replaced by the shared NumberValue.aiug.
        if (result.nqm() && ((NumberValue)result).aium())
        {
            return NumberValue.aiug;
        }
        return result;
    }
}

internal abstract class PathResolverBase
{
    [FieldFlag]
    internal HeaderFooterWriter resolverContext;

    /// <summary>
    /// The path is passed by ref, so an implementation can replace the caller's string as well as
    /// return a BreakAction.
    /// </summary>
    [BoolFlag(true)]
    public abstract BreakAction ResolvePath(ref System.String p0);

    protected PathResolverBase()
    {
    }
}

internal sealed class FallbackResolver
{
    /// <summary>
    /// Passed to every ChainResolver built during the search.
    /// </summary>
    private readonly System.Boolean strict;
    /// <summary>
    /// Holds the most recent failure from any ResolveCore call. Nothing here resets it between
    /// Resolve calls on the same instance.
    /// </summary>
    private System.Exception lastError;

    public FallbackResolver() : this(false)
    {
    }

    internal FallbackResolver(System.Boolean strictMode)
    {
        strict = strictMode;
    }

    /// <summary>
    /// Candidates go into a HashSet, so each distinct source is tried once, in set order, with one
    /// shared path list; the first non-null report wins. A collection failure or an empty set
    /// throws EvaluationException. When nothing resolves, the last recorded error's message and its
    /// InnerException are rethrown, not the error itself. With no recorded error, a generic
    /// EvaluationException is thrown.
    /// </summary>
    public DiagnosticReport Resolve(TraversalOptions options)
    {
        IMatchable<DataSource> selector = options.alps();
        System.Collections.Generic.HashSet<DataSource> candidates = new System.Collections.Generic.HashSet<DataSource>();
        try
        {
            ItemCollector.bsoa(candidates, selector, options.alpz());
        }
        catch (System.Exception collectError)
        {
            throw new EvaluationException(StringTable.xjd(-301838523), collectError);
        }
        if (candidates.Count < 1)
        {
            throw new EvaluationException(StringTable.xjd(-301839203));
        }
        DiagnosticReport report = null;
        // The current search path. ResolveCore pushes onto it and pops from it, so after each
        // failed candidate it is empty again.
        System.Collections.Generic.List<DataSource> visited = new System.Collections.Generic.List<DataSource>();
        foreach (DataSource candidate in candidates)
        {
            report = ResolveCore(candidate, options, visited);
            if (report != null)
            {
                break;
            }
        }
        if (report == null && lastError != null)
        {
            throw new EvaluationException(lastError.Message, lastError.InnerException);
        }
        if (report == null && lastError == null)
        {
            throw new EvaluationException(StringTable.xjd(-301840329));
        }
        return report;
    }

    /// <summary>
    /// Depth-first search from source. It returns null without touching path when source is already
    /// on the path (a cycle), appears in GetExcludedItems, or is too deep; GetMaxDepth of −1 turns
    /// the depth test off. Example with max depth 2: a path of 3 gives 2 &gt; 2 false, so the
    /// source is added as a fourth. A path of 4 is refused.
    /// </summary>
    protected DiagnosticReport ResolveCore(DataSource source, TraversalOptions options, System.Collections.Generic.IList<DataSource> path)
    {
        if (path.Contains(source))
        {
            return null;
        }
        if (options.GetExcludedItems().Contains(source))
        {
            return null;
        }
        if (options.GetMaxDepth() != -1 && (path.Count - 1) > options.GetMaxDepth())
        {
            return null;
        }
        path.Add(source);
        DiagnosticReport report = null;
        DescriptorBase descriptor;
        ExportContext2 context;
        // A new ChainResolver is made for each visited source, with the same strict flag.
        ChainResolver resolver = new ChainResolver(strict);
        System.Collections.Generic.ISet<DataSource> next;
        try
        {
            // A match from bwoq against alpq() ends the search: the current path becomes an
            // ExportContext2, which is resolved into the returned report. This return skips the
            // removal at the end, so the path keeps the full chain.
            if (ReferenceHelper.bwoq(source, options.alpq()))
            {
                try
                {
                    context = new ExportContext2(path);
                }
                catch (System.Exception contextError)
                {
                    throw new System.Exception(StringTable.xjd(-301839130), contextError);
                }
                try
                {
                    descriptor = resolver.Resolve(context, options);
                }
                catch (System.Exception resolveError)
                {
                    throw new System.Exception(StringTable.xjd(-301840369), resolveError);
                }
                return new DiagnosticReport(context, descriptor.bevc(), descriptor.bevb(), descriptor.bevd());
            }
            else
            {
                try
                {
                    // The result of this first bwop call, with options cast to ExportRequest, is
                    // discarded. Only its WorkbookException gets a dedicated wrapper; a failed
                    // cast is caught by the outer handler like any other error.
                    ReferenceHelper.bwop(source, (ExportRequest)options);
                }
                catch (WorkbookException workbookError)
                {
                    throw new System.Exception(StringTable.xjd(-301839331), workbookError);
                }
                try
                {
                    next = ReferenceHelper.bwop(source, options);
                }
                catch (System.Exception lookupError)
                {
                    throw new System.Exception(StringTable.xjd(-301839980), lookupError);
                }
                // A source that is not a match and leads nowhere counts as a failure.
                if (next.Count < 1)
                {
                    throw new System.Exception(StringTable.xjd(-301839936));
                }
                // Children are tried in turn on the same path list. Each child records its own
                // errors, so a failing branch does not stop its siblings.
                foreach (DataSource item in next)
                {
                    report = ResolveCore(item, options, path);
                    if (report != null)
                    {
                        break;
                    }
                }
            }
        }
        catch (System.Exception error)
        {
            // Every failure, wrapped or not, ends here: it becomes lastError, and the method falls
            // through to return null.
            lastError = error;
        }
        // On failure the source is taken off the shared path before the caller tries the next
        // sibling.
        if (report == null)
        {
            path.Remove(source);
        }
        return report;
    }
}

internal struct ChartPointLayout
{
    /// <summary>
    /// Maps each series point to a pixel position in plotArea, sets its X and Y error-bar geometry,
    /// draws lines and markers, and returns label requests. The secondary axis pair is used when
    /// the series is on AxisGroup.Secondary. X is an offset from plotArea's left or right edge and
    /// Y an offset from baseY, each scaled by its axis's min-to-max range.
    /// </summary>
    internal static System.Collections.ArrayList LayoutPoints(RenderContext context, ChartSeries series, System.Drawing.Rectangle plotArea, System.Single baseY, System.Double origin, System.Int32 pointCount)
    {
        System.Int32 index;
        SheetComponentSet categoryAxis;
        System.Double minusAmount;
        DataLabel4 xErrorBar, yErrorBar;
        SheetComponentSet valueAxis;
        ChartBuilder point;
        System.Double plusAmount, pointX, categoryMin, categoryMax, pointY, valueOffset, valueMin, valueMax, unitWidth;
        System.Single minusLength, plusLength;
        System.Object[] labelInfo;
        ChartContext2 chartContext = series.azaz();
        if (series.aqgv() == AxisGroup.Secondary)
        {
            categoryAxis = chartContext.bldd();
            valueAxis = chartContext.bldl();
        }
        else
        {
            categoryAxis = chartContext.blde();
            valueAxis = chartContext.bldm();
        }
        // When bskp() holds for an axis, its min and max pass through Log10Safe, and so does
        // origin for the value axis. Pixel scaling is then linear in the transformed values.
        valueMin = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        valueMax = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        origin = valueAxis.bskp() ? DrawingUtils.Log10Safe(origin) : origin;
        categoryMin = categoryAxis.bskp() ? DrawingUtils.Log10Safe(categoryAxis.bsla()) : categoryAxis.bsla();
        categoryMax = categoryAxis.bskp() ? DrawingUtils.Log10Safe(categoryAxis.bskw()) : categoryAxis.bskw();
        series.aqfw();
        series.aqfz();
        series.aqgb();
        series.azbg();
        series.azbh();
        System.Collections.ArrayList points;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        // Pixels per category unit. Example: width 400 over a category range of 1–4 gives 400/3 ≈
        // 133.3.
        unitWidth = plotArea.Width / (categoryMax - categoryMin);
        System.Int32 count = pointCount;
        // With bshz the loop runs to the axis max instead of pointCount. With bski the range also
        // widens by one unit so each category gets a full slot; width 400 over 1–4 then gives 100
        // per unit.
        if (categoryAxis.bshz)
        {
            count = (System.Int32)categoryAxis.bskw();
            if (categoryAxis.bski())
            {
                unitWidth = plotArea.Width / (categoryMax - categoryMin + 1);
            }
        }
        points = new System.Collections.ArrayList();
        IndexList indices = new IndexList();
        LinePen pen;
        EntryCollection9 entries = series.azbe();
        for (index = 0; index < count; index++)
        {
            point = entries.ItemAt(index);
            // A point is laid out only when ItemAt returns one and GetLocked, GetVisible and
            // IsTagMatch all return false. Otherwise a null entry is added, so points stay aligned
            // with their indices.
            if (point != null && !point.GetLocked() && !point.GetVisible() && !point.IsTagMatch())
            {
                pointX = (System.Single)unitWidth * (point.GetAngle() - categoryMin);
                if (categoryAxis.bski())
                {
                    // With bski the point sits mid-slot. Example: X value 2 on a 1–4 axis at 100
                    // per unit gives 100·(2 − 1) + 50 = 150 pixels from the edge.
                    pointX += (System.Single)unitWidth / 2;
                }
                // bskq on the category axis measures X from the right edge instead of the left.
                if (categoryAxis.bskq())
                {
                    pointX = plotArea.X + plotArea.Width - pointX;
                }
                else
                {
                    pointX = plotArea.X + pointX;
                }
                pointY = baseY;
                // Measured from origin, not valueMin, and scaled by the full value range. Example:
                // height 300, range 0–100, origin 0 and value 25 give 75 pixels. The point sits
                // that far above baseY, or below it when the value axis has bskq.
                valueOffset = ((point.GetMargin() - origin) / (valueMax - valueMin)) * plotArea.Height;
                xErrorBar = series.azbb();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF((System.Single)pointX, baseY);
                minusAmount = 0;
                plusAmount = 0;
                minusLength = 0;
                plusLength = 0;
                if (xErrorBar != null)
                {
                    // Error amounts per side: FixedValue uses vgb for both, and Percentage takes
                    // vgb percent of the point's X value. Custom reads the index-th entries of vgd
                    // (minus) and vge (plus) through vfx, using 0 when a list is too short.
                    switch ((LabelValueMode)xErrorBar.vgf())
                    {
                    case LabelValueMode.FixedValue:
                        minusAmount = xErrorBar.vgb();
                        plusAmount = minusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        minusAmount = xErrorBar.vgb() * point.GetAngle() / 100;
                        plusAmount = minusAmount;
                        break;
                    case LabelValueMode.Custom:
                        minusAmount = xErrorBar.vgd().Count > index ? xErrorBar.vfx(xErrorBar.vgd()[index]) : 0;
                        plusAmount = xErrorBar.vge().Count > index ? xErrorBar.vfx(xErrorBar.vge()[index]) : 0;
                        break;
                    }
                    // Amounts become pixel lengths on the X scale. Example: 10 percent of X value
                    // 3 is 0.3, and over a range of 3 and width 400 that is 40 pixels each side.
                    minusLength = (System.Single)((minusAmount / (categoryMax - categoryMin)) * plotArea.Width);
                    plusLength = (System.Single)((plusAmount / (categoryMax - categoryMin)) * plotArea.Width);
                    // The X bar is drawn at the point's height, so its origin moves in the same
                    // value-axis direction as the point.
                    if (!valueAxis.bskq())
                    {
                        errorOrigin.Y -= (System.Single)valueOffset;
                    }
                    else
                    {
                        errorOrigin.Y += (System.Single)valueOffset;
                    }
                    xErrorBar.vfx(errorOrigin, minusLength, plusLength);
                }
                // The Y error bar uses its own origin at the point, shifted by the value offset.
                yErrorBar = series.azba();
                minusAmount = 0;
                plusAmount = 0;
                minusLength = 0;
                plusLength = 0;
                if (yErrorBar != null)
                {
                    switch ((LabelValueMode)yErrorBar.vgf())
                    {
                    case LabelValueMode.FixedValue:
                        minusAmount = yErrorBar.vgb();
                        plusAmount = minusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        minusAmount = yErrorBar.vgb() * point.GetMargin() / 100;
                        plusAmount = minusAmount;
                        break;
                    case LabelValueMode.Custom:
                        minusAmount = yErrorBar.vgd().Count > index ? yErrorBar.vfx(yErrorBar.vgd()[index]) : 0;
                        plusAmount = yErrorBar.vge().Count > index ? yErrorBar.vfx(yErrorBar.vge()[index]) : 0;
                        break;
                    }
                    // Y lengths use the value range and plot height, computed in single precision.
                    minusLength = (System.Single)minusAmount / (System.Single)(valueMax - valueMin) * plotArea.Height;
                    plusLength = (System.Single)plusAmount / (System.Single)(valueMax - valueMin) * plotArea.Height;
                    System.Drawing.PointF yErrorOrigin = new System.Drawing.PointF((System.Single)pointX, valueAxis.bskq() ? baseY + (System.Single)valueOffset : baseY - (System.Single)valueOffset);
                    yErrorBar.vfx(yErrorOrigin, minusLength, plusLength);
                }
                if (!valueAxis.bskq())
                {
                    pointY -= valueOffset;
                }
                else
                {
                    pointY += valueOffset;
                }
                System.Drawing.PointF position = new System.Drawing.PointF((System.Single)pointX, (System.Single)pointY);
                points.Add(position);
                indices.lxu(index);
                // When bvls() holds for the point's label set, a four-item array is queued: the
                // series aqes value, the index, the position and the category axis. Labels are not
                // drawn here; they are returned to the caller.
                if (point.GetLabelSet().bvls())
                {
                    labelInfo = new System.Object[4];
                    labelInfo[0] = series.aqes();
                    labelInfo[1] = index;
                    labelInfo[2] = position;
                    labelInfo[3] = categoryAxis;
                    labels.Add(labelInfo);
                }
            }
            else
            {
                points.Add(null);
                indices.lxu(index);
            }
        }
        // Lines and markers are drawn only after every position is known, and the pen is disposed
        // after both draw calls have used it.
        pen = LineDrawer.uof(series.aqev());
        ArcRenderer.aesk(context, series, points, indices, pen, plotArea);
        ArcRenderer.DrawPointMarkers(context, series, points, plotArea);
        pen.Dispose();
        return labels;
    }
}

internal class FallbackCellWrapper : ISheetReader
{
    protected readonly ISheetReader primary;
    protected readonly ISheetReader secondary;
    /// <summary>
    /// Starts as primary and changes only in Format, once, to secondary. Every other member reads
    /// from whichever reader is current.
    /// </summary>
    protected ISheetReader current;
    internal FallbackCellWrapper(ISheetReader primaryReader, ISheetReader secondaryReader)
    {
        primary = primaryReader;
        secondary = secondaryReader;
        current = primaryReader;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public CellCollection Style()
    {
        return current.Style();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Int32 ColumnIndex()
    {
        return current.ColumnIndex();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Int32 RowIndex()
    {
        return current.RowIndex();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Aspose.Cells.Row Row()
    {
        return current.Row();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Aspose.Cells.Cell Cell()
    {
        return current.Cell();
    }

    /// <summary>
    /// When the primary yields null, the wrapper switches to secondary for good and returns that
    /// reader's result. Once on secondary, or when both references are the same object, a null is
    /// passed straight back.
    /// </summary>
    public virtual TreeNode Format()
    {
        TreeNode node = current.Format();
        if (null != node)
        {
            return node;
        }
        if (current == secondary)
        {
            return null;
        }
        current = secondary;
        return current.Format();
    }

    public CellRecord4 Value()
    {
        return current.Value();
    }
}

internal sealed class NamedFontMetric : Operand
{
    private System.String key;

    internal NamedFontMetric(PathShape5 shape, System.String name) : base(shape)
    {
        key = name;
    }

    /// <summary>
    /// The width is looked up by key through bcou().ResolveValue on every call, with nothing
    /// cached.
    /// </summary>
    internal override System.Single MeasureWidth()
    {
        return bcou().ResolveValue(key);
    }
}
