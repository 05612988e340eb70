/*
 * Gathers several separate chart and workbook helpers. ErrorBarRenderer draws error bars inside a
 * plot rectangle, drops category points that fall outside an axis range and turns positive values
 * into base-10 logarithms. ModificationDetectionTransform holds a 20-byte code that it writes as
 * one block, and CellFilterSet evaluates filter rules and answers questions about packed cell
 * keys. DataLabelsSeparatorRecord packs data-label flags and separator text into a byte record,
 * VersionedPayload writes and reads a version-tagged serialized object, and ArrayValueWriter fills
 * a jagged array row by row. None of these types calls another.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Stateless holder of static chart-rendering helpers; the struct has no fields, so every method
/// works only on its arguments.
/// </summary>
internal struct ErrorBarRenderer
{
    /// <summary>
    /// Draws one bar per data point of the label, either vertical or horizontal, from the point
    /// position toward the plus and minus sides, clipped to plotArea, with optional end caps. An
    /// empty plot rectangle or a null label draws nothing.
    /// </summary>
    internal static void DrawErrorBars(RenderContext context, DataLabel4 label, ChartType2 chartType, Rectangle plotArea)
    {
        if (DrawingUtils.IsEmptyRectangle(plotArea))
        {
            return;
        }
        if (label == null)
        {
            return;
        }
        // Declared outside the loop and reassigned for each point and side; no value carries over
        // from one point to the next.
        float endX;
        float endY;
        float minusLength;
        float plusLength;
        float startX;
        float startY;
        int capHalf;
        for (int index = 0; index < label.vfw.Count; index++)
        {
            DataPoint2 point = (DataPoint2)label.vfw[index];
            bool vertical;
            // brsx is the point position, brsy the minus-side length and brsz the plus-side
            // length, as the code below uses them.
            PointF position = point.brsx;
            minusLength = point.brsy;
            plusLength = point.brsz;
            // A point is skipped when either length is NaN or the position is empty. When vgc()
            // returns 2, nothing is drawn for any point.
            if (!float.IsNaN(minusLength) && !float.IsNaN(plusLength) && !position.IsEmpty
                && label.vgc() != (Alignment)2)
            {
                // Half-width of an end cap, so each cap is 6 units long and centred on the bar
                // end.
                capHalf = 3;
                vertical = label.vgg();
                // Chart types matched by anmp always get horizontal bars, whatever vgg() says.
                if (ChartAxisLayout.anmp(chartType))
                {
                    vertical = false;
                }
                startX = position.X;
                startY = position.Y;
                if (vertical)
                {
                    // A vertical bar is drawn only when its x lies within the plot's left and
                    // right edges; only its start y is clamped into range.
                    if (!(startX < plotArea.Left) &&
                        !(startX > plotArea.Right))
                    {
                        if (startY < plotArea.Top)
                        {
                            startY = plotArea.Top;
                        }
                        if (startY > plotArea.Bottom)
                        {
                            startY = plotArea.Bottom;
                        }
                        // vgc() 0 draws both sides, 3 only the plus side and 1 only the minus
                        // side. The plus side goes upward, to a smaller y, because Rectangle.Top
                        // is above Bottom. Example: position (50,100), plusLength 20 gives a bar
                        // from (50,100) to (50,80).
                        if ((int)label.vgc() == 0
                            || label.vgc() == (Alignment)3)
                        {
                            endX = position.X;
                            endY = position.Y - plusLength;
                            // The bar end is clamped to the plot's vertical range, so a long bar
                            // stops at the edge.
                            if (endY < plotArea.Top)
                            {
                                endY = plotArea.Top;
                            }
                            if (endY > plotArea.Bottom)
                            {
                                endY = plotArea.Bottom;
                            }
                            // A zero length draws no bar line, but the cap below can still be
                            // drawn at the point itself.
                            if (plusLength != 0.0f)
                            {
                                LineDrawer.uof(context, startX, startY, endX, endY,
                                    (LineStyle)label.vfx());
                            }
                            // The cap is drawn only when vgh() is true and the unclamped bar end
                            // lies inside the plot, so a bar cut off at the edge gets no cap. In
                            // the example the cap runs from (47,80) to (53,80).
                            if (label.vgh() &&
                                (position.Y - plusLength >= plotArea.Top &&
                                position.Y - plusLength <= plotArea.Bottom))
                            {
                                LineDrawer.uof(context, position.X - capHalf, position.Y - plusLength,
                                    position.X + capHalf, position.Y - plusLength,
                                    (LineStyle)label.vfx());
                            }
                        }
                        // The minus side goes downward, to position.Y + minusLength, and is
                        // clamped and capped in the same way as the plus side.
                        if ((int)label.vgc() == 0
                            || label.vgc() == (Alignment)1)
                        {
                            endX = position.X;
                            endY = position.Y + minusLength;
                            if (endY < plotArea.Top)
                            {
                                endY = plotArea.Top;
                            }
                            if (endY > plotArea.Bottom)
                            {
                                endY = plotArea.Bottom;
                            }
                            if (minusLength != 0.0f)
                            {
                                LineDrawer.uof(context, startX, startY, endX, endY,
                                    (LineStyle)label.vfx());
                            }
                            if (label.vgh() &&
                                (position.Y + minusLength >= plotArea.Top &&
                                position.Y + minusLength <= plotArea.Bottom))
                            {
                                LineDrawer.uof(context, position.X - capHalf, position.Y + minusLength,
                                    position.X + capHalf, position.Y + minusLength,
                                    (LineStyle)label.vfx());
                            }
                        }
                    }
                }
                else
                {
                    // In horizontal mode the start x is clamped into the plot instead, and the y
                    // check below decides whether the point is drawn at all.
                    if (startX < plotArea.Left)
                    {
                        startX = plotArea.Left;
                    }
                    if (startX > plotArea.Right)
                    {
                        startX = plotArea.Right;
                    }
                    if (!(startY < plotArea.Top) &&
                        !(startY > plotArea.Bottom))
                    {
                        if ((int)label.vgc() == 0
                            || label.vgc() == (Alignment)3)
                        {
                            // The plus side extends to the right. Example: position (50,100),
                            // plusLength 20 gives a bar to (70,100) and a vertical cap from
                            // (70,97) to (70,103).
                            endX = position.X + plusLength;
                            endY = position.Y;
                            if (endX < plotArea.Left)
                            {
                                endX = plotArea.Left;
                            }
                            if (endX > plotArea.Right)
                            {
                                endX = plotArea.Right;
                            }
                            if (plusLength != 0.0f)
                            {
                                LineDrawer.uof(context, startX, startY, endX, endY,
                                    (LineStyle)label.vfx());
                            }
                            if (label.vgh() &&
                                (position.X + plusLength >= plotArea.Left &&
                                position.X + plusLength <= plotArea.Right))
                            {
                                LineDrawer.uof(context, position.X + plusLength, position.Y - capHalf,
                                    position.X + plusLength, position.Y + capHalf,
                                    (LineStyle)label.vfx());
                            }
                        }
                        if ((int)label.vgc() == 0
                            || label.vgc() == (Alignment)1)
                        {
                            // The minus side extends to the left of the point.
                            endX = position.X - minusLength;
                            endY = position.Y;
                            if (endX < plotArea.Left)
                            {
                                endX = plotArea.Left;
                            }
                            if (endX > plotArea.Right)
                            {
                                endX = plotArea.Right;
                            }
                            if (minusLength != 0.0f)
                            {
                                LineDrawer.uof(context, startX, startY, endX, endY,
                                    (LineStyle)label.vfx());
                            }
                            // Only this cap test shrinks the plot by half a unit on each side, so
                            // a minus end lying exactly on the left or right edge gets no cap
                            // here.
                            if (label.vgh() &&
                                (position.X - minusLength >= plotArea.Left + 0.5f &&
                                position.X - minusLength <= plotArea.Right - 0.5f))
                            {
                                LineDrawer.uof(context, position.X - minusLength, position.Y - capHalf,
                                    position.X - minusLength, position.Y + capHalf,
                                    (LineStyle)label.vfx());
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For an axis whose bskl() is 2, drops every category whose index lies outside the axis
    /// bounds, and drops the point at the same position from every series, so that categories and
    /// series points stay aligned by index. Nothing is done when there are no categories or series,
    /// when both bslf() and bslg() are true, or when ShouldUseCategoryAxis rejects the axis.
    /// </summary>
    internal static void RemoveOutOfRangePoints(SheetComponentSet axis, ArrayList categories, SeriesCollection2 seriesCollection)
    {
        if (axis.bskl() != (AxisKind)2)
        {
            return;
        }
        if (categories.Count <= 0)
        {
            return;
        }
        if (seriesCollection.Count <= 0)
        {
            return;
        }
        if (axis.bslf() && axis.bslg())
        {
            return;
        }
        if (!ChartAxisLayout.ShouldUseCategoryAxis(axis))
        {
            return;
        }
        for (int i = 0; i < categories.Count; i++)
        {
            int index;
            // Converts the category value to a numeric index using the axis container's ztr()
            // setting; that index is then compared with the axis bounds.
            ChartAxisLayout.TryConvertToIndex(((CategoryItem)categories[i]).abdv(), axis.GetContainer().ztr(), out index);
            // When bslf() is false, indexes above bskw() are removed. Decrementing i makes the
            // loop revisit the item that has moved into this position.
            if (!axis.bslf() && index > axis.bskw())
            {
                RemovePointAt(seriesCollection, i);
                categories.RemoveAt(i);
                i--;
            }
            // When bslg() is false, indexes below bsla() are removed. This test runs on the same i
            // even after the test above has removed an entry.
            if (!axis.bslg() && index < axis.bsla())
            {
                RemovePointAt(seriesCollection, i);
                categories.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Removes the entry at pointIndex from each series' point list. A series is left unchanged
    /// when pointIndex is at or past its last index, because the test requires Count - 1 to exceed
    /// pointIndex.
    /// </summary>
    [BoolFlag(true)]
    private static void RemovePointAt(SeriesCollection2 seriesCollection, int pointIndex)
    {
        for (int s = 0; s < seriesCollection.Count; s++)
        {
            EntryCollection9 points = seriesCollection.bzoj(s).azbe();
            if (points.Count - 1 > pointIndex)
            {
                points.RemoveAt(pointIndex);
            }
        }
    }

    /// <summary>
    /// Replaces positive point values with their base-10 logarithm for each axis whose bskp() is
    /// true, keeping the original in an offset field; non-positive values are locked instead of
    /// converted. Nothing happens when series.aqhe() is true.
    /// </summary>
    internal static void ApplyLogScale(SheetComponentSet firstAxis, SheetComponentSet secondAxis, SeriesCollection2 seriesCollection, ChartSeries series)
    {
        if (series.aqhe())
        {
            return;
        }
        ChartBuilder point;
        SeriesChartPart part;
        ChartBuilder secondPoint;
        int seriesIndex;
        int secondSeriesIndex;
        int logBase = 10;
        // The first axis also needs series.aqhk(). Here GetAngle holds the value: 1000 becomes 3
        // and OffsetX keeps 1000. A value of 0 or below has no logarithm, so the point is locked.
        if (firstAxis.bskp() && series.aqhk())
        {
            for (seriesIndex = 0; seriesIndex < seriesCollection.Count; seriesIndex++)
            {
                // The loop bound comes from the aqfl() count while the points come from azbe().
                // ItemAt can return null, and null points are skipped.
                for (int pointIndex = 0; pointIndex < seriesCollection[seriesIndex].aqfl().Count; pointIndex++)
                {
                    point = seriesCollection.bzoj(seriesIndex).azbe().ItemAt(pointIndex);
                    if (point != null)
                    {
                        if (point.GetAngle() > 0.0)
                        {
                            point.SetOffsetX(point.GetAngle());
                            point.SetAngle(Math.Log(point.GetAngle(), (double)logBase));
                        }
                        else
                        {
                            point.SetLocked(true);
                        }
                    }
                }
            }
            // When bqba() is true, the positive zew and zet values of each chart part are also
            // converted to logarithms through zes and zer. Non-positive values are left as they
            // are, not locked.
            if (seriesCollection.bqba())
            {
                for (int partIndex = 0; partIndex < seriesCollection.wdj().Count; partIndex++)
                {
                    part = (SeriesChartPart)seriesCollection.wdj()[partIndex];
                    if (part != null)
                    {
                        if (part.zew() > 0.0)
                        {
                            part.zes(Math.Log(part.zew(), (double)logBase));
                        }
                        if (part.zet() > 0.0)
                        {
                            part.zer(Math.Log(part.zet(), (double)logBase));
                        }
                    }
                }
            }
        }
        // The second axis converts the GetMargin value and keeps the original through SetOffsetY.
        // Unlike the first axis, it does not test series.aqhk().
        if (secondAxis.bskp())
        {
            for (secondSeriesIndex = 0; secondSeriesIndex < seriesCollection.Count; secondSeriesIndex++)
            {
                for (int pointIndex = 0; pointIndex < seriesCollection[secondSeriesIndex].aqfl().Count; pointIndex++)
                {
                    secondPoint = seriesCollection.bzoj(secondSeriesIndex).azbe().ItemAt(pointIndex);
                    if (secondPoint != null)
                    {
                        if (secondPoint.GetMargin() > 0.0)
                        {
                            secondPoint.SetOffsetY(secondPoint.GetMargin());
                            secondPoint.SetMargin(Math.Log(secondPoint.GetMargin(), (double)logBase));
                        }
                        else
                        {
                            secondPoint.SetLocked(true);
                        }
                    }
                }
            }
        }
    }
}
/// <summary>
/// Block of kind ModificationDetectionCode whose content is the digest array, written by
/// WriteContent.
/// </summary>
internal sealed class ModificationDetectionTransform : BinaryWritable
{
    /// <summary>
    /// Twenty bytes when filled from a BlockSource. The byte-array constructor does not check the
    /// length.
    /// </summary>
    private readonly byte[] digest;

    internal ModificationDetectionTransform(BlockSource source)
        : this(source, false)
    {
    }

    /// <summary>
    /// Allocates the 20-byte buffer and lets the source fill it through bxqw. A null source throws
    /// ArgumentNullException before anything is read.
    /// </summary>
    internal ModificationDetectionTransform(BlockSource source, bool flag)
        : base(BlockKey.ModificationDetectionCode, flag)
    {
        if (source == null)
        {
            throw new ArgumentNullException(
                StringTable.xjd(-301780265));
        }
        digest = new byte[20];
        source.bxqw(digest);
    }

    /// <summary>
    /// Stores the result of ArrayCopier.acrp on the code instead of the caller's array reference; a
    /// null code throws ArgumentNullException.
    /// </summary>
    public ModificationDetectionTransform(byte[] code)
        : base(BlockKey.ModificationDetectionCode)
    {
        if (code == null)
        {
            throw new ArgumentNullException(
                StringTable.xjd(-301780276));
        }
        digest = ArrayCopier.acrp(code);
    }

    /// <summary>
    /// Returns the stored array itself, so a caller that writes into it changes what WriteContent
    /// emits; GetCodeCopy goes through ArrayCopier.acrp instead.
    /// </summary>
    internal byte[] GetCodeReference()
    {
        return digest;
    }

    public byte[] GetCodeCopy()
    {
        return ArrayCopier.acrp(digest);
    }

    public override void WriteContent(EncodingWriter writer)
    {
        writer.bbjf(bmcv(),
            BlockKey.ModificationDetectionCode, digest);
    }
}
/// <summary>
/// Holds a named list of items for one owner. Items starts as an empty ArrayList, and Reset has no
/// body.
/// </summary>
internal sealed class SourceGroup
{
    internal CellDataType Owner;
    internal ArrayList Items;
    internal string Name;

    internal SourceGroup(CellDataType owner,
        string name)
    {
        Owner = owner;
        Name = name;
        Items = new ArrayList();
    }

    internal void Reset()
    {
    }
}
/// <summary>
/// KeyWrapper built around a new DefaultLoader, with the optional flag passed on to the base
/// constructor.
/// </summary>
internal sealed class DefaultContext : KeyWrapper
{
    public DefaultContext()
        : base(new DefaultLoader())
    {
    }

    public DefaultContext(bool flag)
        : base(new DefaultLoader(), flag)
    {
    }
}
/// <summary>
/// Holds a main filter node and optional extra rules, plus caches keyed by packed cell keys. The
/// key tables are built and filled outside this class.
/// </summary>
internal sealed class CellFilterSet : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable valueCache;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CalcNodeBase filter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hashtable cellKeys;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private FilterList extraFilters;

    public CellFilterSet()
    {
    }

    /// <summary>
    /// True only when the main filter, if set, and every extra rule accept the state. There is no
    /// early exit, so every rule is evaluated even after one fails.
    /// </summary>
    internal bool Matches(CalcState state, EvalContext3 context)
    {
        bool result = true;
        if (filter != null &&
            !filter.alst(state, context))
        {
            result = false;
        }
        // The extra rules are skipped when buvg() reports true.
        if (extraFilters != null &&
            !extraFilters.buvg())
        {
            IEnumerator enumerator = extraFilters.buvi();
            while (enumerator.MoveNext())
            {
                if (!((FilterRule)enumerator.Current).bzfg(state, context))
                {
                    result = false;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Clears and drops the value cache and disposes the extra filters. cellKeys is emptied but
    /// kept, so later key lookups find nothing instead of failing on null.
    /// </summary>
    public void Dispose()
    {
        if (valueCache != null)
        {
            valueCache.Clear();
            valueCache = null;
        }
        if (cellKeys != null)
        {
            cellKeys.Clear();
        }
        if (extraFilters != null)
        {
            extraFilters.Dispose();
            extraFilters = null;
        }
    }

    /// <summary>
    /// Creates the rule list on first use, with the argument 100, and then returns the same
    /// instance; Dispose sets it back to null.
    /// </summary>
    internal FilterList GetExtraFilters()
    {
        if (extraFilters == null)
        {
            extraFilters = new FilterList(100);
        }
        return extraFilters;
    }

    /// <summary>
    /// Returns the smallest area holding every key on sheetIndex that falls within area. The bounds
    /// start inverted, so when no key matches the result is inverted too: for rows 5 to 9, minRow
    /// stays 10 and maxRow stays 4.
    /// </summary>
    internal CellArea GetBoundingArea(CellArea area, int sheetIndex)
    {
        int row;
        int column;
        int minRow = area.EndRow + 1;
        int minColumn = area.EndColumn + 1;
        int maxRow = area.StartRow - 1;
        int maxColumn = area.StartColumn - 1;
        foreach (long key in cellKeys.Keys)
        {
            if ((int)Cell.cbjy(key) == sheetIndex)
            {
                row = Cell.cbjx(key);
                if (area.cbll(row))
                {
                    column = Cell.cbka(key);
                    if (area.cblo(column))
                    {
                        if (row < minRow)
                        {
                            minRow = row;
                        }
                        if (row > maxRow)
                        {
                            maxRow = row;
                        }
                        if (column < minColumn)
                        {
                            minColumn = column;
                        }
                        if (column > maxColumn)
                        {
                            maxColumn = column;
                        }
                    }
                }
            }
        }
        return CellArea.CreateCellArea(minRow, minColumn, maxRow, maxColumn);
    }

    /// <summary>
    /// Stops at the first key on the sheet whose row and column both lie in area; false when no key
    /// matches.
    /// </summary>
    internal bool ContainsCellInArea(CellArea area, int sheetIndex)
    {
        foreach (long key in cellKeys.Keys)
        {
            if ((int)Cell.cbjy(key) == sheetIndex &&
                area.cbll(Cell.cbjx(key)) &&
                area.cblo(Cell.cbka(key)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Packs the three coordinates with the same Cell.cbjy overload used to build the keys, so the
    /// lookup is a single hash probe.
    /// </summary>
    internal bool ContainsKey(int sheetIndex, int row, int column)
    {
        return cellKeys.ContainsKey(Cell.cbjy(sheetIndex, row, column));
    }
}
/// <summary>
/// Record with tag 2155 whose payload holds data-label flag bits and an optional separator string.
/// </summary>
internal sealed class DataLabelsSeparatorRecord : TaggedBlock
{
    internal DataLabelsSeparatorRecord()
    {
        SetTag((short)2155);
    }

    internal void WriteSeparator(DataLabels labels)
    {
        // A null separator becomes empty, and anything over 255 characters is cut to 255 so its
        // length fits in the single count byte written for custom separators.
        string separator = labels.SeparatorValue;
        if (separator == null)
        {
            separator = string.Empty;
        }
        if (separator != null &&
            separator.Length > 255)
        {
            separator = separator.Substring(0, 255);
        }
        // Payload size by type: Auto, and Custom with an empty string, have no separator text (16
        // bytes). Custom uses 17 plus two bytes per character, so a 2-character separator gives
        // 21.
        switch (labels.SeparatorType)
        {
            case DataLabelsSeparatorType.Auto:
                SetSize((short)16);
                break;
            case DataLabelsSeparatorType.Comma:
            case DataLabelsSeparatorType.Semicolon:
            case DataLabelsSeparatorType.Period:
                SetSize((short)21);
                break;
            case DataLabelsSeparatorType.Space:
            case DataLabelsSeparatorType.NewLine:
                SetSize((short)19);
                break;
            case DataLabelsSeparatorType.Custom:
                if (separator.Length == 0)
                {
                    SetSize((short)16);
                }
                else
                {
                    SetSize((short)(17 + separator.Length * 2));
                }
                break;
        }
        Data = new byte[(int)GetSize()];
        // Fixed header bytes that come first in the payload of every separator type.
        Data[0] = 107;
        Data[1] = 8;
        Data[12] = 0;
        // Flag bits at offset 12: series name 1, category name 2, value 4, percentage 8, bubble
        // size 16. Showing value and percentage gives 12.
        if (labels.ShowSeriesName)
        {
            Data[12] |= 1;
        }
        if (labels.ShowCategoryName)
        {
            Data[12] |= 2;
        }
        if (labels.ShowValue)
        {
            Data[12] |= 4;
        }
        if (labels.ShowPercentage)
        {
            Data[12] |= 8;
        }
        if (labels.ShowBubbleSize)
        {
            Data[12] |= 16;
        }
        // Auto, and Custom with no text, end here with the separator bytes left at zero.
        if (labels.SeparatorType == DataLabelsSeparatorType.Auto ||
            (labels.SeparatorType == DataLabelsSeparatorType.Custom &&
            separator.Length == 0))
        {
            return;
        }
        // Offset 16 marks that separator text follows, offset 14 holds its character count, and
        // characters start at offset 17 with two bytes each.
        Data[16] = 1;
        switch (labels.SeparatorType)
        {
            default:
                return;
            // Comma, period and semicolon store two characters: the mark itself, then at offset 19
            // the same code the Space case writes.
            case DataLabelsSeparatorType.Comma:
                Data[14] = 2;
                Data[17] = 44;
                Data[19] = 32;
                return;
            case DataLabelsSeparatorType.Period:
                Data[14] = 2;
                Data[17] = 46;
                Data[19] = 32;
                return;
            case DataLabelsSeparatorType.Semicolon:
                Data[14] = 2;
                Data[17] = 59;
                Data[19] = 32;
                return;
            case DataLabelsSeparatorType.NewLine:
                Data[14] = 1;
                Data[17] = 10;
                return;
            case DataLabelsSeparatorType.Space:
                Data[14] = 1;
                Data[17] = 32;
                return;
            // Each character is written low byte first, then high byte. Example: a character with
            // code 0x2014 becomes 0x14 then 0x20.
            case DataLabelsSeparatorType.Custom:
                Data[14] = (byte)separator.Length;
                int offset = 17;
                for (int o = 0; o < separator.Length; o++)
                {
                    Data[offset] = (byte)separator[o];
                    Data[offset + 1] = (byte)(separator[o] >> 8);
                    offset += 2;
                }
                return;
        }
    }
}
/// <summary>
/// Two public flags, both false on construction.
/// </summary>
internal sealed class SheetFlags
{
    internal bool IsHidden;
    internal bool IsLocked;

    public SheetFlags()
    {
    }
}
/// <summary>
/// Immutable pair of a format version and an object. Versions 1 and 2 are supported, and both need
/// an ObjectSerializer payload.
/// </summary>
internal sealed class VersionedPayload
{
    private readonly short version;
    private readonly object payload;

    public VersionedPayload(short version, object payload)
    {
        // IsValidPayload returns false for a wrong payload type and throws on its own for an
        // unsupported version, so either case ends construction.
        if (!IsValidPayload(version, payload))
        {
            throw new ArgumentException(
                StringTable.xjd(-301608423),
                StringTable.xjd(-301608165));
        }
        this.version = version;
        this.payload = payload;
    }

    public short GetFormatVersion()
    {
        return version;
    }

    public object GetPayload()
    {
        return payload;
    }

    public ObjectSerializer GetTypedPayload()
    {
        if (!(payload is ObjectSerializer))
        {
            throw new InvalidOperationException(
                StringTable.xjd(-301608176));
        }
        return (ObjectSerializer)payload;
    }

    /// <summary>
    /// Writes the version first and then the serialized payload bytes; ReadFrom reads them back in
    /// the same order. The payload is serialized into a memory buffer so that it can be written as
    /// one byte array.
    /// </summary>
    public void WriteTo(Stream stream)
    {
        BinaryHelper3.bhlu(version, stream);
        MemoryStream buffer = new MemoryStream();
        short current = version;
        switch (current)
        {
            case 1:
            case 2:
                ((ObjectSerializer)payload).bwki(buffer);
                break;
            default:
                throw new ShortCodeException((short)80);
        }
        BinaryHelper3.bhlv(buffer.ToArray(), stream);
    }

    /// <summary>
    /// Reads the version, then a byte array wrapped in a read-only MemoryStream, and deserializes
    /// the payload from it. An unknown version throws ShortCodeException with 50 after the body has
    /// been read.
    /// </summary>
    public static VersionedPayload ReadFrom(Stream stream)
    {
        short readVersion = BinaryHelper3.bhlu(stream);
        MemoryStream buffer =
            new MemoryStream(BinaryHelper3.bhma(stream), false);
        object readPayload;
        switch (readVersion)
        {
            case 1:
            case 2:
                readPayload = ObjectSerializer.bwkj(buffer);
                break;
            default:
                throw new ShortCodeException((short)50);
        }
        StreamUtil2.bnyx(buffer);
        return new VersionedPayload(readVersion, readPayload);
    }

    /// <summary>
    /// Rejects unknown versions with an exception instead of returning false, so the constructor's
    /// ArgumentException is reached only for a wrong payload type.
    /// </summary>
    private static bool IsValidPayload(short version,
        object payload)
    {
        switch (version)
        {
            case 1:
            case 2:
                return payload is ObjectSerializer;
            default:
                throw new ArgumentException(
                    StringTable.xjd(-301608048), StringTable.xjd(-301608084));
        }
    }
}
/// <summary>
/// Builds an object[][] result row by row. AllocateRows must be called first, and BeginRow must
/// come before the cell setters and FillRow of that row, because they write into currentRow.
/// </summary>
internal sealed class ArrayValueWriter : ArrayWriterBase
{
    [FieldFlag]
    private readonly ArrayViewBase view;
    [FieldFlag]
    private readonly EvalContext3 context;
    private object[][] rows;
    private object[] currentRow;
    /// <summary>
    /// Computed once on first need from view.nqg() and reused by every fill method.
    /// </summary>
    private object defaultValue;
    /// <summary>
    /// A single shared row filled with defaultValue. ClearFlag and FillRange store this same array
    /// in many slots, so a change to one of those rows shows up in all of them.
    /// </summary>
    private object[] defaultRow;

    public ArrayValueWriter(ArrayViewBase view, EvalContext3 context)
    {
        this.view = view;
        this.context = context;
    }

    public void AllocateRows(int rowCount)
    {
        rows = new object[rowCount][];
    }

    /// <summary>
    /// Creates the row and stores it at once, so later setters fill the stored array in place.
    /// Every setter here returns true.
    /// </summary>
    public bool BeginRow(int rowIndex, int columnCount)
    {
        currentRow = new object[columnCount];
        rows[rowIndex] = currentRow;
        return true;
    }

    public bool SetValueFromExpression(int columnIndex, FormulaValue2 value)
    {
        currentRow[columnIndex] = value.nqj(context);
        return true;
    }

    public bool SetValueFromEngine(int columnIndex, int row, int column)
    {
        currentRow[columnIndex] =
            view.nqe(row, column, context);
        return true;
    }

    /// <summary>
    /// Fills count cells of the current row from start with the cached default value.
    /// </summary>
    public bool FillRow(int start, int count)
    {
        if (defaultValue == null)
        {
            defaultValue = view.nqg().nqj(context);
        }
        ArrayUtil.FillObjects(currentRow, start, count, defaultValue);
        return true;
    }

    /// <summary>
    /// The shared default row takes its length from the columnCount of the first call that creates
    /// it; later calls reuse it whatever columnCount they pass.
    /// </summary>
    public bool ClearFlag(int rowIndex, int columnCount)
    {
        if (defaultRow == null)
        {
            if (defaultValue == null)
            {
                defaultValue = view.nqg().nqj(context);
            }
            defaultRow = new object[columnCount];
            ArrayUtil.FillObjects(defaultRow, 0, defaultRow.Length, defaultValue);
        }
        rows[rowIndex] = defaultRow;
        return true;
    }

    /// <summary>
    /// Puts the shared default row into count row slots starting at start. Example: start 2, count
    /// 3 fills rows 2, 3 and 4 with one array.
    /// </summary>
    public bool FillRange(int start, int count,
        int columnCount)
    {
        if (defaultRow == null)
        {
            if (defaultValue == null)
            {
                defaultValue = view.nqg().nqj(context);
            }
            defaultRow = new object[columnCount];
            ArrayUtil.FillObjects(defaultRow, 0, defaultRow.Length, defaultValue);
        }
        object[] target = rows;
        ArrayUtil.FillObjects(target, start, count, (object)defaultRow);
        return true;
    }

    /// <summary>
    /// Returns the jagged array itself, typed as object; rows that were never begun or filled stay
    /// null.
    /// </summary>
    public object GetValues()
    {
        return rows;
    }
}
