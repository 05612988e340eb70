/*
 * Builds text fragments describing a command's size and columns and a chart node's caption,
 * offset, weight, spacers and anchors. It also reads and writes a fixed-order binary page record,
 * turns Guid values into scalar field descriptors, and post-processes rendered regions.
 * HandleRenderer works on OrderedRegion entries keyed by an order number. DrawSelectionHandles
 * indexes single-rectangle regions in a SpatialPartitioner and outlines edges where a
 * same-coloured neighbour meets them. ClipFills adds each order group's covered area to indexed
 * ShapeElement3 items, and once an item is more than 80 percent covered it is marked selected and
 * a copy is collected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Static helpers that append report text to a TextAccumulator; computed values are wrapped with
/// TextEscaper.DescribeValue, while fixed fragments are appended directly.
/// </summary>
internal sealed class TextReportFormatter : DynamicMemberBase
{
    public TextReportFormatter()
    {
        InitializeInstance(this);
    }

    /// <summary>
    /// Empty, so the constructor does no setup beyond the base class.
    /// </summary>
    protected static void InitializeInstance(TextReportFormatter instance)
    {
    }

    /// <summary>
    /// Appends fixed opening fragments, then the command's width and height, then the column
    /// extents; the order of appends is the order the text appears in.
    /// </summary>
    public static void WriteSummary(Command command, TextAccumulator output)
    {
        output.Builder.Append(StringDecoder2.GetString(1579417598));
        output.Builder.Append(StringDecoder2.GetString(1579417484));
        output.Builder.Append(StringDecoder2.GetString(1579417500));
        // The margin is 1 only when neither the command nor its owner's first row has an upper
        // spacer and the height is positive; otherwise it stays 0.
        double margin = 0d;
        if (!command.HasUpperSpacer())
        {
            if (!command.GetOwner().GetFirstRow().HasUpperSpacer() && command.Height > 0d)
                margin = 1d;
        }
        // Width grows by the margin on both sides, is scaled by 20 and rounded up: width 10.3 with
        // margin 1 gives ceil(12.3 * 20) = 246.
        string widthText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579417525), StringOps.ToText((int)Math.Ceiling((command.Width() + margin * 2d) * 20d))), StringDecoder2.GetString(1579417152));
        output.Builder.Append(TextEscaper.DescribeValue(widthText));
        // Height loses one margin before scaling: height 5 with margin 1 gives ceil(4 * 20) = 80,
        // and with margin 0 gives 100.
        string heightText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579417192), StringOps.ToText((int)Math.Ceiling((command.Height - margin) * 20d))), StringDecoder2.GetString(1579417206));
        output.Builder.Append(TextEscaper.DescribeValue(heightText));
        output.Builder.Append(StringDecoder2.GetString(1579417119));
        output.Builder.Append(StringDecoder2.GetString(1579417130));
        output.Builder.Append(StringDecoder2.GetString(1579417322));
        output.Builder.Append(StringDecoder2.GetString(1579417253));
        output.Builder.Append(StringDecoder2.GetString(1579415910));
        output.Builder.Append(StringDecoder2.GetString(1579415840));
        output.Builder.Append(StringDecoder2.GetString(1579416060));
        output.Builder.Append(StringDecoder2.GetString(1579415992));
        output.Builder.Append(StringDecoder2.GetString(1579415622));
        // A single column or no columns writes no column list at all, including its opening and
        // closing fragments.
        if (command.HasColumns && command.Columns.Count > 1)
        {
            output.Builder.Append(StringDecoder2.GetString(1579415633));
            int index = 0;
            DynamicArray<object> columns = command.Columns;
            while (index < columns.Count)
            {
                // Each column entry is cast to ArcSegment, so any other element type in Columns
                // throws here.
                ArcSegment column = (ArcSegment)columns[index];
                index++;
                // Extent 2.34 becomes ceil(46.8) = 47.
                string columnText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415651), StringOps.ToText((int)Math.Ceiling(column.Extent * 20d))), StringDecoder2.GetString(1579440918));
                output.Builder.Append(TextEscaper.DescribeValue(columnText));
            }
            output.Builder.Append(StringDecoder2.GetString(1579415560));
        }
    }

    public static string GetSectionStart()
    {
        return StringDecoder2.GetString(1579415572);
    }

    public static string GetSectionEnd()
    {
        return StringDecoder2.GetString(1579415595);
    }

    /// <summary>
    /// Chooses between two fixed labels based only on IsVisible.
    /// </summary>
    public static string GetFlagLabel(DisplaySettings settings)
    {
        if (settings.IsVisible)
            return StringDecoder2.GetString(1580722396);
        return StringDecoder2.GetString(1580273738);
    }

    /// <summary>
    /// Multiplies by 12 and then rounds with MathUtil2.RoundHalfAway, so 1.5 gives 18 and 0.25
    /// gives 3.
    /// </summary>
    public static int ScaleToTwelfths(double value)
    {
        return MathUtil2.RoundHalfAway(value * 12d);
    }

    public static int GetScaledValue(DisplaySettings settings)
    {
        return ScaleToTwelfths(settings.Threshold);
    }

    /// <summary>
    /// Joins the visibility label, the threshold scaled to twelfths and PagerRenderer's settings
    /// text between fixed fragments.
    /// </summary>
    public static string FormatDescriptor(DisplaySettings settings)
    {
        string text = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415609), GetFlagLabel(settings)), StringDecoder2.GetString(1579415759));
        text = StringOps.Concat(StringOps.Concat(text, StringOps.ToText(GetScaledValue(settings))), StringDecoder2.GetString(1579415772));
        return StringOps.Concat(StringOps.Concat(text, PagerRenderer.FormatSettings(settings)), StringDecoder2.GetString(1580700880));
    }

    /// <summary>
    /// Returns a new accumulator, so callers get a separate text block for each node.
    /// </summary>
    public static TextAccumulator BuildDetails(ChartNode node)
    {
        TextAccumulator output = new TextAccumulator();
        // Collects a fragment for each absent spacer or anchor so that they can be reported
        // together at the end.
        string missing = string.Empty;
        output.Builder.Append(StringDecoder2.GetString(1579415778));
        if (node.Caption != null)
        {
            string captionText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415795), node.Caption.GetText()), StringDecoder2.GetString(1579440918));
            output.Builder.Append(TextEscaper.DescribeValue(captionText));
        }
        // Requires node.ColumnIndex to be a valid index into the command's Columns and that entry
        // to be an ArcSegment; offset 1.01 becomes ceil(20.2) = 21.
        string offsetText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415740), StringOps.ToText((int)Math.Ceiling(((ArcSegment)node.GetCommand().Columns[node.ColumnIndex]).Offset * 20d))), StringDecoder2.GetString(1579417206));
        output.Builder.Append(TextEscaper.DescribeValue(offsetText));
        // A weight of 1 or less is omitted.
        if (node.GetWeight() > 1)
        {
            string weightText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416393), StringOps.ToText(node.GetWeight())), StringDecoder2.GetString(1579440918));
            output.Builder.Append(TextEscaper.DescribeValue(weightText));
        }
        if (node.HasUpperSpacer())
        {
            string upperSpacerText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416403), FormatDescriptor(node.UpperSpacer)), StringDecoder2.GetString(1580690398));
            output.Builder.Append(TextEscaper.DescribeValue(upperSpacerText));
        }
        else
        {
            // Absent parts are added to the list in a fixed order: upper spacer, lower spacer,
            // lower anchor, upper anchor.
            missing = StringDecoder2.GetString(1579416416);
        }
        if (node.HasLowerSpacer())
        {
            string lowerSpacerText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416351), FormatDescriptor(node.LowerSpacer)), StringDecoder2.GetString(1580690398));
            output.Builder.Append(TextEscaper.DescribeValue(lowerSpacerText));
        }
        else
        {
            missing = StringOps.Concat(missing, StringDecoder2.GetString(1579416367));
        }
        if (node.HasLowerAnchor())
        {
            string lowerAnchorText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416517), FormatDescriptor(node.LowerAnchor)), StringDecoder2.GetString(1580690398));
            output.Builder.Append(TextEscaper.DescribeValue(lowerAnchorText));
        }
        else
        {
            missing = StringOps.Concat(missing, StringDecoder2.GetString(1579416539));
        }
        if (node.HasUpperAnchor())
        {
            string upperAnchorText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416567), FormatDescriptor(node.UpperAnchor)), StringDecoder2.GetString(1580690398));
            output.Builder.Append(TextEscaper.DescribeValue(upperAnchorText));
        }
        else
        {
            missing = StringOps.Concat(missing, StringDecoder2.GetString(1579416454));
        }
        // Compares by reference, so only that exact provider instance adds the extra fragment.
        if (ReferenceEquals(node.FillStyle, ProviderRegistry3.FourthProvider))
        {
            output.Builder.Append(StringDecoder2.GetString(1579416511));
        }
        // When all four parts are present the missing list stays empty and no missing-parts text
        // is written.
        if (missing.Length > 0)
        {
            output.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416158), missing), StringDecoder2.GetString(1579416174))));
        }
        output.Builder.Append(StringDecoder2.GetString(1579416185));
        return output;
    }
}

/// <summary>
/// Binary record made of a packed options header, a 16-bit flags value and four BorderSpec2 blocks.
/// </summary>
internal sealed class PageRecord : BinaryRecord10
{
    private PackedOptions header;
    private int flags;
    private BorderSpec2 primary;
    private BorderSpec2 secondary;
    private BorderSpec2 tertiary;
    private BorderSpec2 footer;

    internal PackedOptions GetHeader()
    {
        return header;
    }

    internal void SetHeader(PackedOptions value)
    {
        header = value;
    }

    internal int GetFlags()
    {
        return flags;
    }

    internal void SetFlags(int value)
    {
        flags = value;
    }

    internal BorderSpec2 GetPrimary()
    {
        return primary;
    }

    internal void SetPrimary(BorderSpec2 value)
    {
        primary = value;
    }

    internal BorderSpec2 GetSecondary()
    {
        return secondary;
    }

    internal void SetSecondary(BorderSpec2 value)
    {
        secondary = value;
    }

    internal BorderSpec2 GetTertiary()
    {
        return tertiary;
    }

    internal void SetTertiary(BorderSpec2 value)
    {
        tertiary = value;
    }

    internal BorderSpec2 GetFooter()
    {
        return footer;
    }

    internal void SetFooter(BorderSpec2 value)
    {
        footer = value;
    }

    /// <summary>
    /// Creates fresh objects for every field and reads them in stream order: header, flags,
    /// primary, secondary, tertiary, footer.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        SetHeader(new PackedOptions());
        GetHeader().ReadFrom(reader);
        SetFlags(BinaryHelper.ReadUInt16(reader));
        SetPrimary(new BorderSpec2());
        GetPrimary().ReadFrom(reader);
        SetSecondary(new BorderSpec2());
        GetSecondary().ReadFrom(reader);
        SetTertiary(new BorderSpec2());
        GetTertiary().ReadFrom(reader);
        SetFooter(new BorderSpec2());
        GetFooter().ReadFrom(reader);
    }

    /// <summary>
    /// Writes in the same order ReadContent reads; every field is dereferenced, so all of them must
    /// be set by ReadContent or the setters first.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        GetHeader().WriteTo(writer);
        BinaryHelper.WriteInt16(writer, GetFlags());
        GetPrimary().WriteTo(writer);
        GetSecondary().WriteTo(writer);
        GetTertiary().WriteTo(writer);
        GetFooter().WriteTo(writer);
    }
}

/// <summary>
/// Converter that emits Guid values as scalar field descriptors.
/// </summary>
internal sealed class GuidConverter3 : IConverterContext
{
    /// <summary>
    /// When true, the scalar is forced to double-quoted style; otherwise any style is allowed.
    /// </summary>
    private readonly bool forField;

    public GuidConverter3(bool forField)
    {
        this.forField = forField;
    }

    public bool CanConvert(Type type)
    {
        // Matches only the exact Guid type.
        return type == typeof(Guid);
    }

    public void ApplyValue(IVisitorHost host, object value, Type type)
    {
        Guid guid = (Guid)value;
        // Unboxes the value, so a value that is not a Guid throws; the text comes from
        // Guid.ToString with a fixed format string.
        host.Host(new FieldDescriptor3(AnchorValue.Empty, PathPattern.Empty, guid.ToString(StringDecoder2.GetString(1580717241)), forField ? ScalarStyle.DoubleQuoted : ScalarStyle.Any, true, false));
    }
}

internal sealed partial class HandleRenderer
{
    /// <summary>
    /// Reports a solid colour from the fill paint, but a non-null stroke paint takes its place; a
    /// stroke that is not a SolidFillBrush therefore yields false even when the fill is solid.
    /// </summary>
    private static bool TryGetSolidColor(GraphicsPath2 path, out ColorValue9 color)
    {
        color = ColorValue9.Transparent;
        SolidFillBrush brush = null;
        if (path.GetFill() != null && path.GetFill().GetPaint() != null)
            brush = path.GetFill().GetPaint() as SolidFillBrush;
        if (path.GetStrokePaint() != null)
            brush = path.GetStrokePaint() as SolidFillBrush;
        if (brush != null)
            color = brush.GetSource3();
        return brush != null;
    }

    /// <summary>
    /// False when either path lacks a solid colour, so two unpainted paths never count as the same
    /// colour.
    /// </summary>
    private static bool HaveSameColor(GraphicsPath2 first, GraphicsPath2 second)
    {
        if (!TryGetSolidColor(first, out ColorValue9 firstColor))
            return false;
        if (!TryGetSolidColor(second, out ColorValue9 secondColor))
            return false;
        return firstColor.Equals(secondColor);
    }

    /// <summary>
    /// Indexes the regions, adds one group under the parent and draws handles for all four edges of
    /// each indexed region into that group.
    /// </summary>
    internal static void DrawSelectionHandles(CompositeNode4 parent, List<OrderedRegion> regions)
    {
        SpatialPartitioner partitioner = new SpatialPartitioner();
        List<SpatialPartitioner.Item> items = new List<SpatialPartitioner.Item>();
        foreach (OrderedRegion region in regions)
        {
            RectangleF[] scans = region.GetRegion().GetRegionScans(new Matrix());
            // Only regions whose scans form exactly one rectangle are indexed or get handles.
            if (scans.Length != 1)
                continue;
            items.Add(new SpatialPartitioner.Item(scans[0], region));
        }
        // The tree must be built from every item before any edge queries it, because neighbours
        // are found through it.
        partitioner.BuildTree(items);
        StyledElement3 group = new StyledElement3();
        parent.AddChild(group);
        foreach (SpatialPartitioner.Item item in items)
        {
            OrderedRegion region = item.GetData() as OrderedRegion;
            if (region == null)
                continue;

            // For a top edge of bounds (10, 20, 30, 40): search band y 19.9 to 21.9, neighbour
            // probe y 19 to 20, own probe y 20.5 to 21.5, handle area x 10.25 to 39.75 and y 19.5
            // to 21.
            RectangleF bounds = item.GetBounds();
            float inset = 0.1f;
            float reach = 0.5f;
            DrawEdge(group, partitioner, region, true, new RectangleF(bounds.Left, bounds.Top - inset, bounds.Width, 2f), new RectangleF(bounds.Left, bounds.Top - 1f, bounds.Width, 1f), new RectangleF(bounds.Left, bounds.Top + reach, bounds.Width, 1f), RectangleF.FromLTRB(bounds.Left + 0.25f, bounds.Top - reach, bounds.Right - 0.25f, bounds.Top + 1f), ColorValue9.Red);
            DrawEdge(group, partitioner, region, true, new RectangleF(bounds.Left, bounds.Bottom - 2f + inset, bounds.Width, 2f), new RectangleF(bounds.Left, bounds.Bottom, bounds.Width, 1f), new RectangleF(bounds.Left, bounds.Bottom - reach - 1f, bounds.Width, 1f), RectangleF.FromLTRB(bounds.Left + 0.25f, bounds.Bottom - 1f, bounds.Right - 0.25f, bounds.Bottom + reach), ColorValue9.Blue);
            DrawEdge(group, partitioner, region, false, new RectangleF(bounds.Left - inset, bounds.Top, 2f, bounds.Height), new RectangleF(bounds.Left - 1f, bounds.Top, 1f, bounds.Height), new RectangleF(bounds.Left + reach, bounds.Top, 1f, bounds.Height), RectangleF.FromLTRB(bounds.Left - reach, bounds.Top + 0.25f, bounds.Left + 1f, bounds.Bottom - 0.25f), ColorValue9.Green);
            DrawEdge(group, partitioner, region, false, new RectangleF(bounds.Right - 2f + inset, bounds.Top, 2f, bounds.Height), new RectangleF(bounds.Right, bounds.Top, 1f, bounds.Height), new RectangleF(bounds.Right - reach - 1f, bounds.Top, 1f, bounds.Height), RectangleF.FromLTRB(bounds.Right - 1f, bounds.Top + 0.25f, bounds.Right + reach, bounds.Bottom - 0.25f), ColorValue9.Yellow);
        }
    }

    /// <summary>
    /// Draws handle outlines along one edge of a region for each higher- or lower-ordered neighbour
    /// of the same colour that lies just outside that edge without covering the strip inside it.
    /// </summary>
    private static void DrawEdge(CompositeNode4 parent, SpatialPartitioner partitioner, OrderedRegion region, bool horizontal, RectangleF searchArea, RectangleF neighbourProbe, RectangleF ownProbe, RectangleF handleArea, ColorValue9 color)
    {
        RectangleF own = region.GetRegion().GetRegionScans(new Matrix())[0];
        if (horizontal && own.Height < 2f || own.Width < 2f)
            return;

        List<object> candidates = new List<object>();
        partitioner.CollectIntersecting(searchArea, candidates);
        // Candidates are visited from highest order to lowest.
        candidates.Sort(new OrderComparer());
        foreach (OrderedRegion other in candidates)
        {
            // Skips the region itself and any region with the same order.
            if (other.GetOrder() == region.GetOrder())
                continue;
            // The first candidate of a different colour ends processing for the whole edge, not
            // just for that candidate.
            if (!HaveSameColor(region.GetShape(), other.GetShape()))
                return;

            RectangleF otherBounds = other.GetRegion().GetRegionScans(new Matrix())[0];
            if (horizontal && otherBounds.Height < 2f || otherBounds.Width < 2f)
                continue;

            // Restricts the probe to the stretch along the edge where the neighbour's bounds
            // overlap it, keeping the probe's thickness.
            RectangleF neighbour = Project(horizontal, neighbourProbe, otherBounds);
            if (neighbourProbe.IsEmpty || !other.HasEnoughVisiblePoints(neighbour, true))
                continue;

            // If the neighbour also covers the strip inside this region, the two overlap, so no
            // handle is drawn for it.
            RectangleF ownPart = Project(horizontal, ownProbe, own);
            if (!ownPart.IsEmpty && other.HasEnoughVisiblePoints(ownPart, false))
                continue;

            RectangleF handle = Project(horizontal, handleArea, otherBounds);
            // The handle area is 1.5 units thick, so it needs at least about 2.67 units of length:
            // 3 gives 4.5 and passes, 2 gives 3 and is rejected.
            if (handle.IsEmpty || handle.Height * handle.Width < 4f)
                continue;

            ClosedPath outline = new ClosedPath();
            outline.AddRectangle(handle);
            outline.SetClosed(true);
            GraphicsPath2 shape = new GraphicsPath2();
            shape.AddChild(outline);
            // The outline is stroked with the region's own stroke paint and is added to the group
            // passed in.
            shape.SetStrokePaint((SolidFillBrush)region.GetShape().GetStrokePaint());
            parent.AddChild(shape);
        }
    }

    /// <summary>
    /// With no overlap, Intersect gives RectangleF.Empty, so the result has zero length along the
    /// edge and reports IsEmpty.
    /// </summary>
    private static RectangleF Project(bool horizontal, RectangleF probe, RectangleF bounds)
    {
        RectangleF overlap = RectangleF.Intersect(probe, bounds);
        return horizontal
            ? RectangleF.FromLTRB(overlap.Left, probe.Top, overlap.Right, probe.Bottom)
            : RectangleF.FromLTRB(probe.Left, overlap.Top, probe.Right, overlap.Bottom);
    }

    /// <summary>
    /// Groups regions by order, combines each group into one region and adds its scans to the clip
    /// region of each indexed element with a lower line weight.
    /// </summary>
    internal static void ClipFills(SpatialPartitioner partitioner, List<OrderedRegion> regions)
    {
        // Shared across all groups, so a scan rectangle that repeats, keyed by its string form,
        // queries the partitioner once.
        Dictionary<string, List<object>> cache = new Dictionary<string, List<object>>();
        Dictionary<int, List<OrderedRegion>> byOrder = new Dictionary<int, List<OrderedRegion>>();
        foreach (OrderedRegion region in regions)
        {
            if (!byOrder.ContainsKey(region.GetOrder()))
                byOrder.Add(region.GetOrder(), new List<OrderedRegion>());
            byOrder[region.GetOrder()].Add(region);
        }

        foreach (List<OrderedRegion> group in byOrder.Values)
        {
            if (group.Count == 0)
                continue;
            OrderedRegion first = group[0];
            // Groups are skipped when the first shape has no children, has a solid stroke that is
            // not fully opaque, or has a hidden or excluded ancestor.
            if (first.GetShape().GetChildCount() == 0)
                continue;
            SolidFillBrush brush = first.GetShape().GetStrokePaint() as SolidFillBrush;
            if (brush != null && brush.GetSource3().GetAlpha() != 255)
                continue;
            if (IsExcluded(first.GetShape()))
                continue;

            Region combined = first.GetRegion().Clone();
            FillMode fillMode = first.GetShape().GetFillRule();
            // Alternate fill rule combines members with Xor, so overlapping parts cancel; any
            // other rule takes the union.
            if (group.Count > 1)
                for (int index = 1; index < group.Count; index++)
                    if (fillMode == FillMode.Alternate)
                        combined.Xor(group[index].GetRegion());
                    else
                        combined.Union(group[index].GetRegion());

            // Scans are taken in the shape's transformed space when it has a transform; the matrix
            // and combined region are disposed once the scans are read.
            Matrix scanMatrix = first.GetShape().GetTransform() != null ? MatrixConverter.ToMatrix(first.GetShape().GetTree()) : new Matrix();
            RectangleF[] scans = combined.GetRegionScans(scanMatrix);
            scanMatrix.Dispose();
            combined.Dispose();

            SortedDictionary<int, List<StyledElement3>> clipped = new SortedDictionary<int, List<StyledElement3>>();

            foreach (RectangleF scan in scans)
            {
                string key = scan.ToString();
                List<object> hits;
                if (!cache.ContainsKey(key))
                {
                    hits = new List<object>();
                    partitioner.CollectIntersecting(scan, hits);
                    cache[key] = hits;
                }
                else
                {
                    hits = cache[key];
                }

                foreach (ShapeElement3 element in hits)
                {
                    // Elements already selected, or whose line weight is at least this group's
                    // order, are left alone.
                    if (element.IsSelected3() || first.GetOrder() <= element.GetLineWeight())
                        continue;
                    RectangleF overlap = RectangleF.Intersect(scan, element.GetModelBounds());
                    // Non-overlapping scans yield RectangleF.Empty and are skipped here.
                    if (overlap.Width <= 0f && overlap.Height <= 0f)
                        continue;
                    // Clip regions are kept at ten times model scale, which GetCoverage undoes
                    // with its factor of 100.
                    overlap = RectangleF.FromLTRB(overlap.Left * 10f, overlap.Top * 10f, overlap.Right * 10f, overlap.Bottom * 10f);
                    element.GetClipRegion().Union(overlap);
                    // Coverage builds up across scans and groups; an element is only taken once it
                    // exceeds 0.8.
                    if (GetCoverage(element) <= 0.8f)
                        continue;

                    // Entries are grouped by line weight in a sorted dictionary, so AttachClips
                    // receives them in ascending weight.
                    if (!clipped.TryGetValue(element.GetLineWeight(), out List<StyledElement3> entries))
                    {
                        entries = new List<StyledElement3>();
                        clipped.Add(element.GetLineWeight(), entries);
                    }

                    entries.Add(BuildEntry(element.GetModel().Clone(), element.GetLineWeight()));
                    // Marking the element selected keeps later scans and groups from adding it
                    // again.
                    element.SetSelected(true);

                    if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() == default)
                        element.ClearBounds();
                }
            }

            // Collected clips are discarded when the group's first region has no tag.
            if (first.GetTag() != null && clipped.Count != 0)
                AttachClips(first.GetTag(), clipped);
        }
    }

    /// <summary>
    /// Uses the block's own tree for the three-argument overload.
    /// </summary>
    internal static StyledElement3 BuildEntry(TextBlock2 block, int order)
    {
        return BuildEntry(block, order, block.GetTree());
    }

    /// <summary>
    /// Divides the scaled clip area by the model area times 100: bounds 4 by 5 with a clip covering
    /// 3 by 5 model units gives 1500 / 2000 = 0.75.
    /// </summary>
    private static float GetCoverage(ShapeElement3 element)
    {
        float covered = 0f;
        foreach (RectangleF scan in element.GetClipRegion().GetRegionScans(new Matrix()))
            covered += scan.Width * scan.Height;

        return covered / (element.GetModelBounds().Width * element.GetModelBounds().Height * 100f);
    }

    /// <summary>
    /// True unless the paint is a solid brush or linear gradient with some visible alpha; null and
    /// other paint types give true.
    /// </summary>
    internal static bool HasNoPaint(ScaledSource paint)
    {
        if (paint is SolidFillBrush solid && solid.GetSource3().GetAlpha() > 0)
            return false;
        if (paint is LinearGradientSource gradient)
        {
            // When a stop list is present only the stops are checked, so an empty stop list gives
            // true even if the start and end colours are visible.
            if (gradient.GetStops() != null)
            {
                foreach (LineStyle3 stop in gradient.GetStops())
                    if (stop.GetLineCap().GetAlpha() > 0)
                        return false;
            }
            else if (gradient.GetStartColor().GetAlpha() > 0 || gradient.GetEndColor().GetAlpha() > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Walks every ancestor, not just the direct parent, and returns true at the first hidden,
    /// collapsed or flagged element.
    /// </summary>
    private static bool IsExcluded(GraphicsPath2 path)
    {
        for (Node5 node = path.GetParent(); node != null; node = node.GetParent())
        {
            ElementNode6 element = node as ElementNode6;
            if (element == null)
                continue;

            if (element.GetSpacing().HasValue)
            {
                if (element.GetSpacing().Value == NodeKind.Hidden || element.GetSpacing().Value == NodeKind.Collapsed)
                    return true;
            }

            // The resource value is lower-cased before comparison, so the match ignores case.
            if (element.GetResources().ContainsKey(StringDecoder2.GetString(1580725613)) &&
                element.GetResources()[StringDecoder2.GetString(1580725613)].ToLower() == StringDecoder2.GetString(1580669385))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts regions by descending order; equal orders compare as 0 and anything that is not an
    /// OrderedRegion throws on the cast.
    /// </summary>
    private sealed class OrderComparer : IComparer<object>
    {
        public int Compare(object first, object second)
        {
            OrderedRegion left = (OrderedRegion)first;
            OrderedRegion right = (OrderedRegion)second;
            if (left.GetOrder() == right.GetOrder())
                return 0;
            if (left.GetOrder() > right.GetOrder())
                return -1;
            return 1;
        }
    }

    /// <summary>
    /// Pairs a region and its source shape with an order number and an optional tag used by
    /// ClipFills.
    /// </summary>
    internal sealed class OrderedRegion
    {
        private int order;
        private Region region;
        private GraphicsPath2 shape;
        private StyledElement3 tag;

        public OrderedRegion(int order, Region region, GraphicsPath2 shape, StyledElement3 tag = null)
        {
            SetOrder(order);
            SetRegion(region);
            SetShape(shape);
            SetTag(tag);
        }

        internal int GetOrder()
        {
            return order;
        }

        internal void SetOrder(int value)
        {
            order = value;
        }

        internal Region GetRegion()
        {
            return region;
        }

        internal void SetRegion(Region value)
        {
            region = value;
        }

        internal GraphicsPath2 GetShape()
        {
            return shape;
        }

        internal void SetShape(GraphicsPath2 value)
        {
            shape = value;
        }

        internal StyledElement3 GetTag()
        {
            return tag;
        }

        internal void SetTag(StyledElement3 value)
        {
            tag = value;
        }

        /// <summary>
        /// Samples 16 points on the area's edges: each corner and the quarter, half and
        /// three-quarter points of each side; an empty area always fails.
        /// </summary>
        internal bool HasEnoughVisiblePoints(RectangleF area, bool skipCenter)
        {
            if (area.IsEmpty)
                return false;
            // Needs 5 of the 16 when the centre is skipped; otherwise the centre must be inside
            // and 9 edge points must be inside as well.
            int required = skipCenter ? 5 : 9;
            PointF center = new PointF(area.X + area.Width / 2f, area.Y + area.Height / 2f);
            int visible = 0;
            if (!skipCenter && !GetRegion().IsVisible(center))
                return false;
            if (GetRegion().IsVisible(area.Location)) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.25f, area.Top))) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.5f, area.Top))) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.75f, area.Top))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Right, area.Top))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Right, area.Y + area.Height * 0.25f))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Right, area.Y + area.Height * 0.5f))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Right, area.Y + area.Height * 0.75f))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Right, area.Bottom))) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.25f, area.Bottom))) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.5f, area.Bottom))) visible++;
            if (GetRegion().IsVisible(new PointF(area.X + area.Width * 0.75f, area.Bottom))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Left, area.Bottom))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Left, area.Y + area.Height * 0.25f))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Left, area.Y + area.Height * 0.5f))) visible++;
            if (GetRegion().IsVisible(new PointF(area.Left, area.Y + area.Height * 0.75f))) visible++;
            return visible >= required;
        }
    }
}
