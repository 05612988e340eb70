/// <summary>
/// Serializes a chart's axis groups, axis titles, series groups, legend and frames as a sequence of
/// binary records through one BinaryStreamWriter. WriteChart drives it: it writes the primary axis
/// parent and, when UsesSecondaryAxis holds, a second one. Each parent contains its axes, their
/// titles and the series groups assigned to that axis, and the primary one also holds a plot-area
/// frame. Nested sections are bracketed by writing 4147 and later 4148. Optional
/// BeginRecord/EndRecord blocks are opened lazily by whichever method first needs them, tracked in
/// chartBlockStarted and axisBlockStarted, and closed at the end of the axis or axis-parent method.
/// Because these flags are shared, the order of calls inside each method decides where blocks open
/// and close.
/// </summary>
internal sealed class ChartWriter2
{
    [FieldFlag]
    private BinaryStreamWriter writer;

    [FieldFlag]
    private Aspose.Cells.WorksheetCollection worksheets;

    [FieldFlag]
    private Aspose.Cells.Charts.Chart chart;

    [FieldFlag]
    private ChartRecordWriter recordWriter;

    /// <summary>
    /// True while a chart-level BeginRecord (first argument 0) is open; set by several helpers and
    /// cleared when an axis parent writes the matching EndRecord.
    /// </summary>
    internal bool chartBlockStarted;

    /// <summary>
    /// True while an axis-level BeginRecord (first argument 4) is open; the axis methods close it
    /// with EndRecord(4) before their closing 4148.
    /// </summary>
    private bool axisBlockStarted;

    /// <summary>
    /// Only stores references; nothing is written until WriteChart is called.
    /// </summary>
    internal ChartWriter2(Aspose.Cells.WorksheetCollection worksheets, int index, Aspose.Cells.Charts.Chart chart, ChartRecordWriter recordWriter, BinaryStreamWriter writer)
    {
        this.chart = chart;
        this.recordWriter = recordWriter;
        this.writer = writer;
        this.worksheets = worksheets;
    }

    /// <summary>
    /// The secondary check runs after the primary parent, so the model change UsesSecondaryAxis may
    /// make (flagging the first series) is already in place when the primary parent's WriteAxesUsed
    /// called it.
    /// </summary>
    internal void WriteChart()
    {
        WritePrimaryAxisParent();
        if (UsesSecondaryAxis())
        {
            WriteSecondaryAxisParent();
        }
    }

    /// <summary>
    /// Writes an AreaFormatRecord and then lets WriteAreaFormat decide on the extra fill record;
    /// NeedsApproximation from the first record forces that extra record even when cdhs() is false.
    /// </summary>
    private void WriteArea(Aspose.Cells.Drawing.Area area)
    {
        if (area == null)
        {
            return;
        }
        AreaFormatRecord areaRecord = new AreaFormatRecord(worksheets.cjes());
        areaRecord.SetArea(area);
        areaRecord.Serialize(writer);
        WriteAreaFormat(area, areaRecord.NeedsApproximation());
    }

    /// <summary>
    /// Emits AreaFormatRecord2 only when cdhs() is true or force is set. For texture fills it also
    /// writes a PicFormatRecord wrapped in its own 4147/4148 pair; any other fill type leaves
    /// picFormat null and writes nothing more.
    /// </summary>
    private void WriteAreaFormat(Aspose.Cells.Drawing.Area area, bool force)
    {
        if (area == null)
        {
            return;
        }
        if (area.cdhs() || force)
        {
            AreaFormatRecord2 formatRecord = new AreaFormatRecord2();
            formatRecord.akgx(area.FillFormat);
            formatRecord.Serialize(writer);
            Aspose.Cells.Drawing.PicFormatOption picFormat = null;
            // cevq() is only consulted for Texture fills; a null result also skips the picture
            // record.
            if (area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Texture)
            {
                picFormat = area.FillFormat.TextureFill.cevq();
            }
            if (picFormat != null)
            {
                writer.WriteInt(4147);
                new PicFormatRecord(picFormat).Serialize(writer);
                writer.WriteInt(4148);
            }
        }
    }

    /// <summary>
    /// Writes the primary axis parent: axes-used count, parent header, an opening 4147, plot-area
    /// data, axes, titles, optional plot-area frame, every group not flagged by bnbu(), then any
    /// open chart block's EndRecord before the closing 4148.
    /// </summary>
    private void WritePrimaryAxisParent()
    {
        WriteAxesUsed();
        WriteAxisParent(0);
        writer.WriteInt(4147);
        ChartObjectData plotAreaData = new ChartObjectData(false);
        plotAreaData.WriteChartFrame(chart.PlotArea, recordWriter.brsi().SaveFormat);
        plotAreaData.Serialize(writer);
        // The chart-wide type is the default; when series groups exist, the first primary group's
        // type (bwhn(false)) replaces it, so axis layout follows that group.
        Aspose.Cells.Charts.ChartType chartType = chart.Type;
        if (chart.cbtx.Count != 0)
        {
            chartType = chart.cbtx.bwhn(false).bnbr();
        }
        // Bubble and scatter charts write the category axis as a value-range axis with index 0,
        // since both their axes are numeric; other cartesian types use the category layout.
        // Non-cartesian types (such as pie) write no axis sections, only titles.
        if (ChartTypeHelper.IsCartesian(chartType))
        {
            if (ChartTypeHelper.IsBubbleOrScatter(chartType))
            {
                WriteValueRangeAxis(chart.CategoryAxis, 0, chartType, false);
            }
            else
            {
                WriteAxisGroup(chart.CategoryAxis, chartType, false);
            }
            WriteValueRangeAxis(chart.ValueAxis, 1, chartType, false);
            // The series axis (index 2) is only written for types that HasDepthSeries accepts.
            if (ChartTypeHelper.HasDepthSeries(chartType))
            {
                WriteSeriesAxis(chart.cbwr(), chartType);
            }
        }
        // Titles are attempted even for non-cartesian types; WriteAxisTitle returns without output
        // when the axis has no title.
        WriteAxisTitle(chart.CategoryAxis);
        WriteAxisTitle(chart.ValueAxis);
        if (ChartTypeHelper.HasDepthSeries(chartType) && chart.cbwr() != null && chart.cbwr().cbrq() != null)
        {
            WriteAxisTitle(chart.SeriesAxis);
        }
        // The plot-area frame is written only when it has area formatting or a visible border,
        // preceded by the 4149 value.
        if (chart.PlotArea.Area.Formatting != Aspose.Cells.Charts.FormattingType.None || chart.PlotArea.Border.IsVisible)
        {
            writer.WriteInt(4149);
            WriteChartFrame(chart.PlotArea, false);
        }
        // Groups are filtered by bnbu() false; the legend goes with group 0 only when group 0
        // itself is on this primary side, so it is paired with the first group.
        for (int index = 0; index < chart.cbtx.Count; index++)
        {
            if (!chart.cbtx[index].bnbu())
            {
                WriteSeriesGroup(chart.cbtx[index], index == 0 && !IsFirstGroupOnSecondaryAxis());
            }
        }
        // Any chart block opened lazily by an axis, title or legend helper is closed here, inside
        // the parent, and the flag is reset so the secondary parent starts fresh.
        if (chartBlockStarted)
        {
            EndRecord chartEnd = new EndRecord();
            chartEnd.auze(0, 0, 0, 0);
            chartEnd.Serialize(writer);
            chartBlockStarted = false;
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Mirrors WritePrimaryAxisParent for the secondary side: parent index 1, an empty
    /// ChartObjectData, no series axis, no plot-area frame, and only the groups for which bnbu() is
    /// true.
    /// </summary>
    private void WriteSecondaryAxisParent()
    {
        WriteAxisParent(1);
        writer.WriteInt(4147);
        new ChartObjectData(false).Serialize(writer);
        Aspose.Cells.Charts.ChartType chartType = chart.Type;
        // bwhn(true) may return null when no group is secondary; the chart-wide type is then used.
        SeriesGroup3 secondaryGroup = chart.cbtx.bwhn(true);
        if (secondaryGroup != null)
        {
            chartType = secondaryGroup.bnbr();
        }
        if (ChartTypeHelper.IsCartesian(chartType))
        {
            if (ChartTypeHelper.IsBubbleOrScatter(chartType))
            {
                WriteValueRangeAxis(chart.SecondCategoryAxis, 0, chartType, true);
            }
            else
            {
                WriteAxisGroup(chart.SecondCategoryAxis, chartType, true);
            }
            WriteValueRangeAxis(chart.SecondValueAxis, 1, chartType, true);
        }
        WriteAxisTitle(chart.SecondCategoryAxis);
        WriteAxisTitle(chart.SecondValueAxis);
        // Here the legend is written with group 0 only when that group is on the secondary side,
        // the complement of the primary parent's test.
        for (int index = 0; index < chart.cbtx.Count; index++)
        {
            if (chart.cbtx[index].bnbu())
            {
                WriteSeriesGroup(chart.cbtx[index], index == 0 && IsFirstGroupOnSecondaryAxis());
            }
        }
        if (chartBlockStarted)
        {
            EndRecord chartEnd = new EndRecord();
            chartEnd.auze(0, 0, 0, 0);
            chartEnd.Serialize(writer);
            chartBlockStarted = false;
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Writes a category-style axis section (ChartSectionRecord 0). The order is: axis record,
    /// position, number format, axis details (which may open the axis block), tick label fonts,
    /// line, grid lines, walls, extensions, then raw cbpc byte arrays. The axis block is closed
    /// before the final 4148 so it nests inside this section.
    /// </summary>
    internal void WriteAxisGroup(Aspose.Cells.Charts.Axis axis, Aspose.Cells.Charts.ChartType chartType, bool isSecondary)
    {
        new ChartSectionRecord(0).Serialize(writer);
        writer.WriteInt(4147);
        WriteAxisRecord(0, axis, chartType);
        new AxisPositionRecord(axis).Serialize(writer);
        WriteTickLabelFormat(axis);
        WriteAxisDetails(axis, chartType);
        WriteTickLabels(axis);
        WriteAxisLine(axis);
        WriteMajorGridLines(axis);
        WriteMinorGridLines(axis);
        // Walls belong to the primary axis group only; WriteWalls further limits them to 3D types.
        if (!isSecondary)
        {
            WriteWalls(chartType);
        }
        WriteAxisExtensions(axis, false);
        // Each cbpc entry is written back verbatim as a byte[] record through ChartRecordBuilder;
        // a non-byte[] entry would fail the cast.
        if (axis.cbpc != null)
        {
            for (int index = 0; index < axis.cbpc.Count; index++)
            {
                ChartRecordBuilder builder = new ChartRecordBuilder();
                builder.WriteBytesRecord((byte[])axis.cbpc[index]);
                builder.Serialize(writer);
            }
        }
        if (axisBlockStarted)
        {
            EndRecord axisEnd = new EndRecord();
            axisEnd.auze(4, 0, 0, 0);
            axisEnd.Serialize(writer);
            axisBlockStarted = false;
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Writes a value-range axis section whose index is supplied by the caller: 0 for a bubble or
    /// scatter X axis, 1 for the value axis. WriteDisplayUnit may open both the chart and axis
    /// blocks before the tick records. The axis block is always closed here, while the chart block
    /// stays open until the axis parent ends.
    /// </summary>
    private void WriteValueRangeAxis(Aspose.Cells.Charts.Axis axis, byte axisIndex, Aspose.Cells.Charts.ChartType chartType, bool isSecondary)
    {
        new ChartSectionRecord(axisIndex).Serialize(writer);
        writer.WriteInt(4147);
        AxisRecord3 rangeRecord = new AxisRecord3();
        rangeRecord.bcvq(axis);
        rangeRecord.Serialize(writer);
        WriteDisplayUnit(axis);
        WriteTickLabelFormat(axis);
        WriteAxisOptions(axis, chartType);
        WriteTickLabels(axis);
        WriteAxisLine(axis);
        WriteMajorGridLines(axis);
        WriteMinorGridLines(axis);
        // Floor data is written only on the primary parent and only for 3D types; the secondary
        // value axis never carries it.
        if (!isSecondary && ChartTypeHelper.Is3DChart(chartType))
        {
            WriteFloor();
        }
        WriteAxisExtensions(axis, true);
        if (axisBlockStarted)
        {
            EndRecord axisEnd = new EndRecord();
            axisEnd.auze(4, 0, 0, 0);
            axisEnd.Serialize(writer);
            axisBlockStarted = false;
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Runs only when cbpd has entries or cbpe is set. It opens the chart block and then an axis
    /// block whose third argument is 1 for value axes and 0 otherwise, unless either block is
    /// already open. The blocks are left open for the calling axis method and the axis parent to
    /// close.
    /// </summary>
    private void WriteAxisExtensions(Aspose.Cells.Charts.Axis axis, bool isValueAxis)
    {
        if (axis.cbpd != null && axis.cbpd.Count > 0 || axis.cbpe != null)
        {
            if (!chartBlockStarted)
            {
                BeginRecord chartBegin = new BeginRecord();
                chartBegin.alse(0, 0, 0, 0);
                chartBegin.Serialize(writer);
                chartBlockStarted = true;
            }
            if (!axisBlockStarted)
            {
                int axisKind = (isValueAxis ? 1 : 0);
                BeginRecord axisBegin = new BeginRecord();
                axisBegin.alse(4, 0, axisKind, 0);
                axisBegin.Serialize(writer);
                axisBlockStarted = true;
            }
            if (axis.cbpd != null && axis.cbpd.Count > 0)
            {
                // Each cbpd item is re-emitted unchanged through ByteChunk, in list order.
                for (int index = 0; index < axis.cbpd.Count; index++)
                {
                    ByteChunk chunk = new ByteChunk();
                    chunk.WriteBytes((byte[])axis.cbpd[index]);
                    chunk.Serialize(writer);
                }
            }
            if (axis.cbpe != null)
            {
                AxisPointsRecord pointsRecord = new AxisPointsRecord();
                pointsRecord.awfi(axis.cbpe);
                pointsRecord.Serialize(writer);
            }
        }
    }

    /// <summary>
    /// Writes the series (depth) axis as section 2. The axis may be null: WriteAxisRecord and the
    /// tick helpers skip or use defaults, and the AxisRecord is then serialized unformatted. This
    /// section closes neither of the shared blocks.
    /// </summary>
    private void WriteSeriesAxis(Aspose.Cells.Charts.Axis axis, Aspose.Cells.Charts.ChartType chartType)
    {
        new ChartSectionRecord(2).Serialize(writer);
        writer.WriteInt(4147);
        WriteAxisRecord(2, axis, chartType);
        WriteTickLabelFormat(axis);
        AxisRecord axisRecord = new AxisRecord();
        if (axis != null)
        {
            axisRecord.ApplyAxisFormat(axis);
        }
        axisRecord.Serialize(writer);
        WriteTickLabels(axis);
        WriteAxisLine(axis);
        WriteMajorGridLines(axis);
        WriteMinorGridLines(axis);
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Walls are written only for 3D chart types and only when cbww() is non-null; the border and
    /// area come from chart.Walls.
    /// </summary>
    internal void WriteWalls(Aspose.Cells.Charts.ChartType chartType)
    {
        if (!ChartTypeHelper.Is3DChart(chartType) || chart.cbww() == null)
        {
            return;
        }
        Aspose.Cells.Charts.Walls walls = chart.Walls;
        new PacketBase(3).Serialize(writer);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        borderRecord.bbjp(walls.Border, false);
        borderRecord.Serialize(writer);
        WriteArea(walls);
    }

    /// <summary>
    /// Unlike walls, the floor has no type check here; the caller restricts it to primary 3D value
    /// axes.
    /// </summary>
    internal void WriteFloor()
    {
        if (chart.cbwv() == null)
        {
            return;
        }
        Aspose.Cells.Charts.Floor floor = chart.Floor;
        new PacketBase(3).Serialize(writer);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        borderRecord.bbjp(floor.Border, false);
        borderRecord.Serialize(writer);
        WriteArea(floor);
    }

    /// <summary>
    /// Three outcomes: a hidden axis writes a line record with a border from bbjr(); a visible axis
    /// with no cbrm() writes nothing; otherwise the AxisLine border is written. PacketBase(0)
    /// precedes both written forms.
    /// </summary>
    internal void WriteAxisLine(Aspose.Cells.Charts.Axis axis)
    {
        if (axis == null)
        {
            return;
        }
        if (!axis.IsVisible)
        {
            new PacketBase(0).Serialize(writer);
            BorderRecord hiddenBorder = new BorderRecord(worksheets.cjes());
            hiddenBorder.bbjr();
            hiddenBorder.Serialize(writer);
            return;
        }
        if (axis.cbrm() == null)
        {
            return;
        }
        new PacketBase(0).Serialize(writer);
        BorderRecord lineBorder = new BorderRecord(worksheets.cjes());
        lineBorder.bbjp(axis.AxisLine, true);
        lineBorder.Serialize(writer);
    }

    /// <summary>
    /// Chooses the font index: a font whose cfev() is non-negative overrides fontIndex. With runs,
    /// BuildFontRuns returns -1 when a run table is needed, and then the index and the table are
    /// both written; any other result is written alone as the index. Without runs, only a
    /// non-negative index is written, so fontIndex -1 with no usable font writes nothing.
    /// </summary>
    private void WriteFontIndex(Aspose.Cells.Font font, int fontIndex, int textLength, System.Collections.ArrayList runs)
    {
        if (font == null && fontIndex == -1)
        {
            return;
        }
        if (font != null && font.cfev() >= 0)
        {
            fontIndex = font.cfev();
        }
        if (runs != null)
        {
            FontRunTable runTable = new FontRunTable();
            int runIndex = runTable.BuildFontRuns(textLength, fontIndex, runs);
            if (runIndex == -1)
            {
                new ShortRecord(fontIndex).Serialize(writer);
                runTable.Serialize(writer);
            }
            else
            {
                new ShortRecord(runIndex).Serialize(writer);
            }
        }
        else if (fontIndex >= 0)
        {
            new ShortRecord(fontIndex).Serialize(writer);
        }
    }

    /// <summary>
    /// Writes an axis title section, skipped when the title is missing or has neither text nor auto
    /// text. Inside its 4147/4148 pair come optional position data, font index, a blank label, the
    /// text, an optional frame, the axis-type record and an optional Begin/End block. That block
    /// carries the layout, text-property and extra byte blobs.
    /// </summary>
    internal void WriteAxisTitle(Aspose.Cells.Charts.Axis axis)
    {
        Aspose.Cells.Charts.Title title = axis.cbrq();
        if (title == null)
        {
            return;
        }
        bool hasText = !string.IsNullOrEmpty(title.ccej());
        if (!hasText && !title.IsAutoText)
        {
            return;
        }
        TextLayoutRecord layoutRecord = new TextLayoutRecord();
        // The returned layout array supplies the five values passed to ChartRecordWriter.brsi
        // below.
        int[] layout = layoutRecord.adap(title);
        layoutRecord.Serialize(writer);
        writer.WriteInt(4147);
        // && binds tighter than ||: position data is written when cccc() or cccd() is non-zero, or
        // when a ratio is non-zero, ccal() or ccam() holds and ccrv is set.
        if (title.cccc() != 0.0 || title.cccd() != 0.0 || (title.XRatioToChart != 0.0 || title.YRatioToChart != 0.0) && (title.ccal() || title.ccam()) && title.ccrv != null)
        {
            ChartObjectData titleData = new ChartObjectData(false);
            titleData.WriteTitle(title, recordWriter.brsi().SaveFormat);
            titleData.Serialize(writer);
        }
        // The text length is passed so font runs from ccei() can be laid against the string; with
        // no text the length is 0.
        WriteFontIndex(title.ccaw(), title.ccaz(), hasText ? title.ccej().Length : 0, title.ccei());
        ChartLabelRecord labelRecord = new ChartLabelRecord();
        labelRecord.WriteBlankRecord();
        labelRecord.Serialize(writer);
        if (hasText)
        {
            new SeriesNameRecord(title.ccej()).Serialize(writer);
        }
        bool frameExtended = false;
        // WriteChartFrame returns true when it wrote a frame extension; for titles it has then
        // already written BeginRecord(2, 4, 0, 0), so the block must not be opened again here.
        if (title.ccsc())
        {
            frameExtended = WriteChartFrame(title, true);
        }
        bool hasLayoutData = title.cbzf != null;
        // The block is needed for layout bytes, text properties or an extended frame; when
        // frameExtended is true it was opened by WriteChartFrame but is still closed below.
        bool needsBlock = (hasLayoutData || title.ccak() != null || frameExtended);
        AxisTypeRecord typeRecord = new AxisTypeRecord();
        Aspose.Cells.Charts.AxisType axisType = axis.cbrg();
        // Category, Value and Series map to 3, 2 and 7; any other axis type leaves the record's
        // default value.
        switch (axisType)
        {
            case Aspose.Cells.Charts.AxisType.Category:
                typeRecord.ajms(3);
                break;
            case Aspose.Cells.Charts.AxisType.Value:
                typeRecord.ajms(2);
                break;
            case Aspose.Cells.Charts.AxisType.Series:
                typeRecord.ajms(7);
                break;
        }
        typeRecord.Serialize(writer);
        if (needsBlock && !frameExtended)
        {
            // Axis kind in the block header is 0 for category (and any other type), 1 for value, 2
            // for series.
            byte axisKind = 0;
            axisType = axis.cbrg();
            switch (axisType)
            {
                case Aspose.Cells.Charts.AxisType.Value:
                    axisKind = 1;
                    break;
                case Aspose.Cells.Charts.AxisType.Series:
                    axisKind = 2;
                    break;
            }
            BeginRecord titleBegin = new BeginRecord();
            titleBegin.alse(2, 4, axisKind, 0);
            titleBegin.Serialize(writer);
        }
        if (hasLayoutData)
        {
            // With ccba() false the key is ccca() XOR cccb() XOR 1, e.g. 5 and 3 give 6, then 7;
            // with ccba() true it stays 0. It overwrites bytes 12 to 15 of title.cbzf in place, so
            // cbzf must be at least 16 bytes long.
            int layoutKey = 0;
            if (!title.ccba())
            {
                layoutKey = title.ccca() ^ title.cccb();
                layoutKey ^= 1;
            }
            System.Array.Copy(System.BitConverter.GetBytes(layoutKey), 0, title.cbzf, 12, 4);
            int layoutLength = title.cbzf.Length;
            // The blob is framed as 157, 8, a two-byte length and the payload. Only the first two
            // bytes from BitConverter are copied, so on a little-endian machine a 20-byte payload
            // gives 20, 0 and the buffer holds 24 bytes.
            byte[] layoutBytes = new byte[layoutLength + 4];
            layoutBytes[0] = 157;
            layoutBytes[1] = 8;
            System.Array.Copy(System.BitConverter.GetBytes(layoutLength), 0, layoutBytes, 2, 2);
            System.Array.Copy(title.cbzf, 0, layoutBytes, 4, layoutLength);
            writer.WriteBytes(layoutBytes);
        }
        Aspose.Cells.Font titleFont = title.ccaw();
        // Text properties are written only when both ccak() and a title font exist, using the same
        // 4-byte framing with leading bytes 165, 8.
        if (title.ccak() != null && titleFont != null)
        {
            Crc16Calculator checksum = new Crc16Calculator();
            checksum.UpdateChecksum(ChartRecordWriter.brsi(titleFont, layout[0], layout[1], layout[2], layout[3], layout[4]));
            int textPropsLength = title.ccak().Length;
            byte[] textPropsBytes = new byte[textPropsLength + 4];
            textPropsBytes[0] = 165;
            textPropsBytes[1] = 8;
            System.Array.Copy(System.BitConverter.GetBytes(textPropsLength), 0, textPropsBytes, 2, 2);
            System.Array.Copy(title.ccak(), 0, textPropsBytes, 4, textPropsLength);
            writer.WriteBytes(textPropsBytes);
        }
        // cbzh is framed like the other blobs with leading bytes 158, 8.
        if (title.cbzh != null)
        {
            int extraLength = title.cbzh.Length;
            byte[] extraBytes = new byte[extraLength + 4];
            extraBytes[0] = 158;
            extraBytes[1] = 8;
            System.Array.Copy(System.BitConverter.GetBytes(extraLength), 0, extraBytes, 2, 2);
            System.Array.Copy(title.cbzh, 0, extraBytes, 4, extraLength);
            writer.WriteBytes(extraBytes);
        }
        // Closes the title block whether it was opened above or by WriteChartFrame, then the 4148
        // closes the title section.
        if (needsBlock)
        {
            EndRecord titleEnd = new EndRecord();
            titleEnd.auze(2, 0, 0, 0);
            titleEnd.Serialize(writer);
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// The flags argument receives the axis index from callers (0 or 2); for the four surface types
    /// it is passed to ClearFlags before the axis settings are applied. A null axis yields a record
    /// with defaults.
    /// </summary>
    private void WriteAxisRecord(int flags, Aspose.Cells.Charts.Axis axis, Aspose.Cells.Charts.ChartType chartType)
    {
        AxisRecord2 axisRecord = new AxisRecord2();
        switch (chartType)
        {
            case Aspose.Cells.Charts.ChartType.Surface3D:
            case Aspose.Cells.Charts.ChartType.SurfaceWireframe3D:
            case Aspose.Cells.Charts.ChartType.SurfaceContour:
            case Aspose.Cells.Charts.ChartType.SurfaceContourWireframe:
                axisRecord.ClearFlags(flags);
                break;
        }
        if (axis != null)
        {
            axisRecord.ApplyAxis(axis);
        }
        axisRecord.Serialize(writer);
    }

    /// <summary>
    /// Needs at least two series. True when cbtx.bwho() reports it. Otherwise, when the second
    /// value axis is visible, it sets PlotOnSecondAxis on the first series as a side effect before
    /// returning true, so calling it changes the chart model.
    /// </summary>
    internal bool UsesSecondaryAxis()
    {
        if (chart.NSeries.Count <= 1)
        {
            return false;
        }
        if (chart.cbtx.bwho())
        {
            return true;
        }
        if (chart.SecondValueAxis.IsVisible)
        {
            chart.NSeries[0].PlotOnSecondAxis = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Record 4166 with a 2-byte payload holding 2 when a secondary axis is used, else 1; this
    /// calls UsesSecondaryAxis and may trigger its side effect.
    /// </summary>
    private void WriteAxesUsed()
    {
        writer.WriteTruncatedShort(4166);
        writer.WriteTruncatedShort(2);
        if (UsesSecondaryAxis())
        {
            writer.WriteTruncatedShort(2);
        }
        else
        {
            writer.WriteTruncatedShort(1);
        }
    }

    /// <summary>
    /// Record 4161 with length 18, which matches the 2-byte axis index plus four 4-byte ints from
    /// the plot area written at the end.
    /// </summary>
    private void WriteAxisParent(int axisIndex)
    {
        writer.WriteTruncatedShort(4161);
        writer.WriteTruncatedShort(18);
        writer.WriteShort((short)axisIndex);
        // When both inner ratios are zero, inner-plot flags on the chart and plot area are
        // cleared. If a cbxi() record exists, it is rewritten at its saved offset (extraFlags) and
        // the stream position is restored before the record reference is dropped; restoring the
        // position is required, or later records would overwrite earlier output.
        if (chart.PlotArea.InnerWidthRatioToChart + chart.PlotArea.InnerHeightRatioToChart == 0.0)
        {
            chart.cbvu(false, false);
            chart.PlotArea.ccan(false);
            chart.PlotArea.ccao(false);
            chart.PlotArea.ccbe(false);
            chart.PlotArea.ccba(false);
            chart.PlotArea.IsInnerMode = false;
            if (chart.cbxi() != null)
            {
                long position = writer.GetPosition();
                writer.SetPosition(chart.cbxi().extraFlags);
                chart.cbxi().UpdateOptions(chart);
                chart.cbxi().Serialize(writer);
                writer.SetPosition(position);
                chart.cbvu((ChartOptionsRecord)null);
            }
        }
        writer.WriteInt(chart.PlotArea.cckw());
        writer.WriteInt(chart.PlotArea.cckx());
        writer.WriteInt(chart.PlotArea.cckz());
        writer.WriteInt(chart.PlotArea.ccky());
    }

    /// <summary>
    /// Major grid lines use PacketBase(1) and are skipped for a null axis, a missing cbrt() or
    /// invisible lines.
    /// </summary>
    internal void WriteMajorGridLines(Aspose.Cells.Charts.Axis axis)
    {
        if (axis == null)
        {
            return;
        }
        if (axis.cbrt() == null || !axis.MajorGridLines.IsVisible)
        {
            return;
        }
        new PacketBase(1).Serialize(writer);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        borderRecord.bbjp(axis.MajorGridLines, false);
        borderRecord.Serialize(writer);
    }

    /// <summary>
    /// Same as the major grid lines but with PacketBase(2) and cbru() as the existence check.
    /// </summary>
    internal void WriteMinorGridLines(Aspose.Cells.Charts.Axis axis)
    {
        if (axis == null)
        {
            return;
        }
        if (axis.cbru() == null || !axis.MinorGridLines.IsVisible)
        {
            return;
        }
        new PacketBase(2).Serialize(writer);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        borderRecord.bbjp(axis.MinorGridLines, false);
        borderRecord.Serialize(writer);
    }

    /// <summary>
    /// Only for axes with a display unit. It opens the chart block (third argument 1 when cbrv() is
    /// false) and an axis block typed 0/1/2 as in WriteAxisTitle, unless either is already open.
    /// Then it writes the unit record and, if a label exists, a header 16 / control 16 bracketed
    /// series of label records.
    /// </summary>
    internal void WriteDisplayUnit(Aspose.Cells.Charts.Axis axis)
    {
        if (axis.DisplayUnit == Aspose.Cells.Charts.DisplayUnitType.None)
        {
            return;
        }
        if (!chartBlockStarted)
        {
            BeginRecord chartBegin = new BeginRecord();
            chartBegin.alse(0, 0, !axis.cbrv() ? 1 : 0, 0);
            chartBegin.Serialize(writer);
            chartBlockStarted = true;
        }
        if (!axisBlockStarted)
        {
            byte axisKind = 0;
            switch (axis.cbrg())
            {
                case Aspose.Cells.Charts.AxisType.Value:
                    axisKind = 1;
                    break;
                case Aspose.Cells.Charts.AxisType.Series:
                    axisKind = 2;
                    break;
            }
            BeginRecord axisBegin = new BeginRecord();
            axisBegin.alse(4, 0, axisKind, 0);
            axisBegin.Serialize(writer);
            axisBlockStarted = true;
        }
        DisplayUnitRecord unitRecord = new DisplayUnitRecord();
        unitRecord.bcdn(axis.IsDisplayUnitLabelShown, axis.DisplayUnit, axis.cbqk);
        unitRecord.Serialize(writer);
        Aspose.Cells.Charts.DisplayUnitLabel unitLabel = axis.cbrp();
        if (unitLabel != null)
        {
            HeaderPacket header = new HeaderPacket();
            header.InitializeHeader(16);
            header.Serialize(writer);
            // One LabelTextRecord is reused: each befp/befq/befr call loads new content and the
            // following Serialize writes it, so each load must be followed by its own Serialize.
            LabelTextRecord labelRecord = new LabelTextRecord();
            labelRecord.befp(axis, unitLabel);
            labelRecord.Serialize(writer);
            labelRecord.befp();
            labelRecord.Serialize(writer);
            labelRecord.befp(unitLabel, recordWriter.brsi().SaveFormat);
            labelRecord.Serialize(writer);
            // The font record is written only when this befp overload returns true.
            if (labelRecord.befp(unitLabel.ccaw(), unitLabel.ccaz()))
            {
                labelRecord.Serialize(writer);
            }
            labelRecord.befp(unitLabel.ccen());
            labelRecord.Serialize(writer);
            if (unitLabel.ccej() != null && unitLabel.ccej().Length != 0)
            {
                labelRecord.befp(unitLabel.ccej());
                labelRecord.Serialize(writer);
            }
            // Frame parts (position, border, area) are written only when ccbr() is false and
            // cchf() is true.
            if (!unitLabel.ccbr() && unitLabel.cchf())
            {
                labelRecord.befp(unitLabel.ccbd(), unitLabel);
                labelRecord.Serialize(writer);
                labelRecord.befp();
                labelRecord.Serialize(writer);
                labelRecord.befp(unitLabel.Border, worksheets.cjes());
                labelRecord.Serialize(writer);
                labelRecord.befp(unitLabel.Area, worksheets.cjes());
                labelRecord.Serialize(writer);
                labelRecord.befp(unitLabel.Area, worksheets.cjes(), writer);
                labelRecord.befr();
                labelRecord.Serialize(writer);
            }
            labelRecord.befq();
            labelRecord.Serialize(writer);
            labelRecord.befr();
            labelRecord.Serialize(writer);
            ControlPacket control = new ControlPacket();
            control.SetLength(16);
            control.Serialize(writer);
        }
    }

    /// <summary>
    /// For bubble, scatter and surface types the axis holds values, so an AxisRecord is written
    /// (formatted only when cbrn() is true); other types go through tick-label spacing, which can
    /// open blocks.
    /// </summary>
    internal void WriteAxisDetails(Aspose.Cells.Charts.Axis axis, Aspose.Cells.Charts.ChartType chartType)
    {
        switch (chartType)
        {
            case Aspose.Cells.Charts.ChartType.Bubble:
            case Aspose.Cells.Charts.ChartType.Bubble3D:
            case Aspose.Cells.Charts.ChartType.Scatter:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
            case Aspose.Cells.Charts.ChartType.Surface3D:
            case Aspose.Cells.Charts.ChartType.SurfaceWireframe3D:
            case Aspose.Cells.Charts.ChartType.SurfaceContour:
            case Aspose.Cells.Charts.ChartType.SurfaceContourWireframe:
            {
                AxisRecord axisRecord = new AxisRecord();
                if (axis.cbrn())
                {
                    axisRecord.ApplyAxisFormat(axis);
                }
                axisRecord.Serialize(writer);
                break;
            }
            default:
                WriteTickLabelSpacing(axis);
                break;
        }
    }

    /// <summary>
    /// Unlike WriteAxisDetails, nothing at all is written when cbrn() is false.
    /// </summary>
    internal void WriteAxisOptions(Aspose.Cells.Charts.Axis axis, Aspose.Cells.Charts.ChartType chartType)
    {
        if (axis.cbrn())
        {
            AxisRecord axisRecord = new AxisRecord();
            axisRecord.ApplyAxisFormat(axis);
            axisRecord.Serialize(writer);
        }
    }

    /// <summary>
    /// Uses the tick labels' font ccqr and index ccrr(); no text length or runs, so at most one
    /// index record is written.
    /// </summary>
    internal void WriteTickLabels(Aspose.Cells.Charts.Axis axis)
    {
        if (axis == null || axis.cbro() == null)
        {
            return;
        }
        WriteFontIndex(axis.cbro().ccqr, axis.cbro().ccrr(), 0, null);
    }

    /// <summary>
    /// Resets axisBlockStarted first. It opens blocks only when cbpc exists, the offset differs
    /// from 100 (the value assumed without tick labels), or spacing is manually 1. Example: offset
    /// 100, automatic spacing and null cbpc open nothing. Otherwise it writes a block-13 begin once
    /// per recordWriter, a chart begin if needed, an axis begin and the spacing record. The
    /// AxisRecord follows in every case.
    /// </summary>
    internal void WriteTickLabelSpacing(Aspose.Cells.Charts.Axis axis)
    {
        Aspose.Cells.Charts.TickLabels tickLabels = axis.cbro();
        axisBlockStarted = false;
        int offset = ((tickLabels == null) ? 100 : tickLabels.Offset);
        if (axis.cbpc != null || offset != 100 || (axis.TickLabelSpacing == 1 && !axis.IsAutoTickLabelSpacing))
        {
            axisBlockStarted = true;
            // A single BeginRecord is reconfigured with alse before each Serialize, so each call
            // writes a different begin record.
            BeginRecord beginRecord = new BeginRecord();
            if (!recordWriter.brsd)
            {
                beginRecord.alse(13, 0, 0, 0);
                beginRecord.Serialize(writer);
                recordWriter.brsd = true;
            }
            if (!chartBlockStarted)
            {
                beginRecord.alse(0, 0, !axis.cbrv() ? 1 : 0, 0);
                beginRecord.Serialize(writer);
                chartBlockStarted = true;
            }
            beginRecord.alse(4, 0, 0, 0);
            beginRecord.Serialize(writer);
            RecordWriter spacingRecord = new RecordWriter();
            spacingRecord.FillRecord(offset, axis.IsAutoTickLabelSpacing);
            spacingRecord.Serialize(writer);
        }
        AxisRecord axisRecord = new AxisRecord();
        axisRecord.ApplyAxisFormat(axis);
        axisRecord.Serialize(writer);
    }

    /// <summary>
    /// A label counts as hidden when its display unit is None or IsDisplayUnitLabelShown is false;
    /// with both hidden nothing is written. A visible label's font index is Font.cfev() when ccau()
    /// is set, else ccaz(), and -1 marks a hidden one.
    /// </summary>
    internal void WriteDisplayUnitLabels(Aspose.Cells.Charts.Axis firstAxis, Aspose.Cells.Charts.Axis secondAxis)
    {
        bool firstHidden = firstAxis.DisplayUnit == Aspose.Cells.Charts.DisplayUnitType.None || !firstAxis.IsDisplayUnitLabelShown;
        bool secondHidden = secondAxis.DisplayUnit == Aspose.Cells.Charts.DisplayUnitType.None || !secondAxis.IsDisplayUnitLabelShown;
        if (firstHidden && secondHidden)
        {
            return;
        }
        int firstFontIndex = -1;
        int secondFontIndex = -1;
        if (!firstHidden)
        {
            if (firstAxis.DisplayUnitLabel.ccau() != null)
            {
                firstFontIndex = firstAxis.DisplayUnitLabel.Font.cfev();
            }
            else
            {
                firstFontIndex = firstAxis.DisplayUnitLabel.ccaz();
            }
        }
        if (!secondHidden)
        {
            if (secondAxis.DisplayUnitLabel.ccau() != null)
            {
                secondFontIndex = secondAxis.DisplayUnitLabel.Font.cfev();
            }
            else
            {
                secondFontIndex = secondAxis.DisplayUnitLabel.ccaz();
            }
        }
        DisplayUnitLabelFontRecord fontRecord = new DisplayUnitLabelFontRecord();
        fontRecord.bewc(firstFontIndex, secondFontIndex);
        fontRecord.Serialize(writer);
        // Header 17 here matches control length 17 at the end; each visible label writes its font
        // and, with AutoScaleFont, the cfen() value.
        HeaderPacket header = new HeaderPacket();
        header.InitializeHeader(17);
        header.Serialize(writer);
        LabelTextRecord labelRecord = new LabelTextRecord();
        if (firstFontIndex != -1)
        {
            labelRecord.befp(firstAxis.DisplayUnitLabel.Font);
            labelRecord.Serialize(writer);
            if (firstAxis.DisplayUnitLabel.AutoScaleFont)
            {
                labelRecord.befp(firstAxis.DisplayUnitLabel.Font.cfen());
                labelRecord.Serialize(writer);
            }
        }
        if (secondFontIndex != -1)
        {
            labelRecord.befp(secondAxis.DisplayUnitLabel.Font);
            labelRecord.Serialize(writer);
            if (secondAxis.DisplayUnitLabel.AutoScaleFont)
            {
                labelRecord.befp(secondAxis.DisplayUnitLabel.Font.cfen());
                labelRecord.Serialize(writer);
            }
        }
        ControlPacket control = new ControlPacket();
        control.SetLength(17);
        control.Serialize(writer);
    }

    /// <summary>
    /// Record 4174 with a 2-byte payload. A non-empty custom format string writes ccqz as the
    /// index; otherwise Number is written when it is non-zero or ccra is false. Example: Number 3
    /// writes 4174, 2, 3. Casting to ushort wraps negative values.
    /// </summary>
    internal void WriteTickLabelFormat(Aspose.Cells.Charts.Axis axis)
    {
        if (axis == null || axis.cbro() == null)
        {
            return;
        }
        Aspose.Cells.Charts.TickLabels tickLabels = axis.cbro();
        if (!string.IsNullOrEmpty(tickLabels.ccqy))
        {
            ushort formatIndex = (ushort)tickLabels.ccqz;
            writer.WriteTruncatedShort(4174);
            writer.WriteTruncatedShort(2);
            writer.WriteUShort(formatIndex);
        }
        else if (tickLabels.Number != 0 || !tickLabels.ccra)
        {
            writer.WriteTruncatedShort(4174);
            writer.WriteTruncatedShort(2);
            writer.WriteUShort((ushort)tickLabels.Number);
        }
    }

    /// <summary>
    /// Indexes cbtx[0], so cbtx must be non-empty; the shown callers only reach it inside a loop
    /// over cbtx.
    /// </summary>
    private bool IsFirstGroupOnSecondaryAxis()
    {
        return chart.cbtx[0].bnbu();
    }

    /// <summary>
    /// Writes one series group inside a 4147/4148 pair: a group record with bnbs() and an optional
    /// flag, a type-specific record, optional display-unit, legend, drop-bar and line records, and
    /// for some types a data-format section. Types not listed in the first switch throw
    /// CellsException.
    /// </summary>
    private void WriteSeriesGroup(SeriesGroup3 group, bool writeLegend)
    {
        Aspose.Cells.Charts.ChartType chartType = group.bnbr();
        ExtendedRecord groupRecord = new ExtendedRecord();
        groupRecord.SetValue(group.bnbs());
        if (group.bnch())
        {
            groupRecord.SetFlag();
        }
        groupRecord.Serialize(writer);
        writer.WriteInt(4147);
        switch (chartType)
        {
            case Aspose.Cells.Charts.ChartType.Bar:
            case Aspose.Cells.Charts.ChartType.BarStacked:
            case Aspose.Cells.Charts.ChartType.Bar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Bar3DClustered:
            case Aspose.Cells.Charts.ChartType.Bar3DStacked:
            case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Column:
            case Aspose.Cells.Charts.ChartType.ColumnStacked:
            case Aspose.Cells.Charts.ChartType.Column100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Column3D:
            case Aspose.Cells.Charts.ChartType.Column3DClustered:
            case Aspose.Cells.Charts.ChartType.Column3DStacked:
            case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
            {
                // Bars and columns take their gap from bnci(), while the cone, cylinder and
                // pyramid family below use chart.GapWidth.
                ChartShapeRecord barRecord = new ChartShapeRecord(group.bnck(), group.bnci());
                barRecord.SetChartShape(chartType, group.bncu());
                barRecord.Serialize(writer);
                Write3DView();
                break;
            }
            case Aspose.Cells.Charts.ChartType.Line:
            case Aspose.Cells.Charts.ChartType.LineStacked:
            case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
            case Aspose.Cells.Charts.ChartType.LineWithDataMarkers:
            case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
            case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
            case Aspose.Cells.Charts.ChartType.Line3D:
            {
                LineSeriesRecord lineRecord = new LineSeriesRecord();
                lineRecord.ahza(group.bnbr());
                lineRecord.Serialize(writer);
                Write3DView();
                break;
            }
            case Aspose.Cells.Charts.ChartType.Pie3D:
            case Aspose.Cells.Charts.ChartType.Pie3DExploded:
                new PieSeriesRecord(group).Serialize(writer);
                Write3DView();
                break;
            case Aspose.Cells.Charts.ChartType.PiePie:
            case Aspose.Cells.Charts.ChartType.PieBar:
                new PieSplitRecord(group).Serialize(writer);
                // The series mask record follows only when bnco() has entries.
                if (group.bnco() != null && group.bnco().Length != 0)
                {
                    new SeriesMaskRecord(group).Serialize(writer);
                }
                break;
            case Aspose.Cells.Charts.ChartType.Pie:
            case Aspose.Cells.Charts.ChartType.PieExploded:
                new PieSeriesRecord(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.Scatter:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
                new ScatterSeriesRecord(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.Area:
            case Aspose.Cells.Charts.ChartType.AreaStacked:
            case Aspose.Cells.Charts.ChartType.Area100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Area3D:
            case Aspose.Cells.Charts.ChartType.Area3DStacked:
            case Aspose.Cells.Charts.ChartType.Area3D100PercentStacked:
            {
                ChartTypeRecord areaRecord = new ChartTypeRecord();
                areaRecord.SetChartTypeFlags(chartType);
                areaRecord.Serialize(writer);
                Write3DView();
                break;
            }
            case Aspose.Cells.Charts.ChartType.Doughnut:
            case Aspose.Cells.Charts.ChartType.DoughnutExploded:
                new PieSeriesRecord(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.RadarFilled:
                new FormatRecord(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.Radar:
            case Aspose.Cells.Charts.ChartType.RadarWithDataMarkers:
                new RecordHeaderWriter(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.Surface3D:
            case Aspose.Cells.Charts.ChartType.SurfaceWireframe3D:
            case Aspose.Cells.Charts.ChartType.SurfaceContour:
            case Aspose.Cells.Charts.ChartType.SurfaceContourWireframe:
            {
                SurfaceChartRecord surfaceRecord = new SurfaceChartRecord();
                surfaceRecord.ApplyChartFlags(chartType, group);
                surfaceRecord.Serialize(writer);
                Write3DView();
                break;
            }
            case Aspose.Cells.Charts.ChartType.Bubble:
            case Aspose.Cells.Charts.ChartType.Bubble3D:
                new ScatterSeriesRecord(group).Serialize(writer);
                break;
            case Aspose.Cells.Charts.ChartType.Cone:
            case Aspose.Cells.Charts.ChartType.ConeStacked:
            case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar:
            case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
            case Aspose.Cells.Charts.ChartType.Cylinder:
            case Aspose.Cells.Charts.ChartType.CylinderStacked:
            case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar:
            case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
            case Aspose.Cells.Charts.ChartType.Pyramid:
            case Aspose.Cells.Charts.ChartType.PyramidStacked:
            case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar:
            case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
            {
                ChartShapeRecord shapeRecord = new ChartShapeRecord(group.bnck(), chart.GapWidth);
                shapeRecord.SetChartShape(chartType, group.bncu());
                shapeRecord.Serialize(writer);
                Write3DView();
                break;
            }
            default:
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.Chart, StringTable.xjd(-301179696));
        }
        // Checks the primary ValueAxis for every group, whichever axis side the group is on.
        if (chart.ValueAxis.DisplayUnit != Aspose.Cells.Charts.DisplayUnitType.None)
        {
            PrintSetupRecord setupRecord = new PrintSetupRecord();
            setupRecord.InitializeDefaults();
            setupRecord.Serialize(writer);
        }
        if (chart.ShowLegend && writeLegend)
        {
            WriteLegend();
        }
        if (group.bncc())
        {
            WriteDropBars(group);
        }
        // Line kinds are written in the order 3, 2, 0, 1; kind 3 additionally requires a pie or
        // sunburst type.
        if (group.bncy() && ChartTypeHelper.IsPieOrSunburst(chartType))
        {
            WriteLineFormat(3, group.bncv());
        }
        if (group.bnby())
        {
            WriteLineFormat(2, group.bnbz());
        }
        if (group.bnca())
        {
            WriteLineFormat(0, group.bncb());
        }
        if (group.bnbw())
        {
            WriteLineFormat(1, group.bnbx());
        }
        // Only the types listed here get a data-format section; the rest end the group right after
        // the line formats.
        switch (chartType)
        {
            case Aspose.Cells.Charts.ChartType.Bubble3D:
            case Aspose.Cells.Charts.ChartType.Cone:
            case Aspose.Cells.Charts.ChartType.ConeStacked:
            case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar:
            case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
            case Aspose.Cells.Charts.ChartType.Cylinder:
            case Aspose.Cells.Charts.ChartType.CylinderStacked:
            case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar:
            case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
            case Aspose.Cells.Charts.ChartType.DoughnutExploded:
            case Aspose.Cells.Charts.ChartType.Line:
            case Aspose.Cells.Charts.ChartType.LineStacked:
            case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PieExploded:
            case Aspose.Cells.Charts.ChartType.Pie3DExploded:
            case Aspose.Cells.Charts.ChartType.Pyramid:
            case Aspose.Cells.Charts.ChartType.PyramidStacked:
            case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar:
            case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
            case Aspose.Cells.Charts.ChartType.Radar:
            case Aspose.Cells.Charts.ChartType.Scatter:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
                WriteDataFormat(group);
                break;
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// dvw carries the line kind; the border is built from the given line without the special flag
    /// used for axis lines.
    /// </summary>
    private void WriteLineFormat(byte lineKind, Aspose.Cells.Drawing.Line line)
    {
        new dvw(lineKind).Serialize(writer);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        borderRecord.bbjp(line, false);
        borderRecord.Serialize(writer);
    }

    /// <summary>
    /// Uses the chart-wide type, not the group's, so a 3D chart writes a view record for every
    /// group that calls this.
    /// </summary>
    private void Write3DView()
    {
        if (!ChartTypeHelper.Is3DChart(chart.Type))
        {
            return;
        }
        Chart3DViewRecord viewRecord = new Chart3DViewRecord();
        viewRecord.LoadFromChart(chart);
        viewRecord.Serialize(writer);
    }

    /// <summary>
    /// Writes two drop-bar blocks, from bncf() and then bncg(), both with gap bnci(). Each always
    /// contains a border and an area record, left at defaults when the bars are null. The first
    /// border is applied only when cchk() is non-null too.
    /// </summary>
    private void WriteDropBars(SeriesGroup3 group)
    {
        new DropBarsBeginRecord(group.bnci()).Serialize(writer);
        writer.WriteInt(4147);
        Aspose.Cells.Charts.DropBars dropBars = group.bncf();
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        if (dropBars != null && dropBars.cchk() != null)
        {
            borderRecord.bbjp(dropBars.Border, false);
        }
        borderRecord.Serialize(writer);
        AreaFormatRecord areaRecord = new AreaFormatRecord(worksheets.cjes());
        if (dropBars != null)
        {
            areaRecord.SetArea(dropBars.Area);
        }
        areaRecord.Serialize(writer);
        if (dropBars != null)
        {
            WriteAreaFormat(dropBars.Area, areaRecord.NeedsApproximation());
        }
        writer.WriteInt(4148);
        new DropBarsBeginRecord(group.bnci()).Serialize(writer);
        writer.WriteInt(4147);
        dropBars = group.bncg();
        borderRecord = new BorderRecord(worksheets.cjes());
        if (dropBars != null)
        {
            borderRecord.bbjp(dropBars.Border, false);
        }
        borderRecord.Serialize(writer);
        areaRecord = new AreaFormatRecord(worksheets.cjes());
        if (dropBars != null)
        {
            areaRecord.SetArea(dropBars.Area);
        }
        areaRecord.Serialize(writer);
        if (dropBars != null)
        {
            WriteAreaFormat(dropBars.Area, areaRecord.NeedsApproximation());
        }
        writer.WriteInt(4148);
    }

    private void WriteChartShape(Aspose.Cells.Charts.ChartType chartType)
    {
        ChartShapeEncoder encoder = new ChartShapeEncoder();
        encoder.SetChartTypeCodes(chartType);
        encoder.Serialize(writer);
    }

    /// <summary>
    /// Opens a section with the data-format record and chart shape. When bnbk() is null the section
    /// is closed at once; otherwise border, area, count, protection and marker records are written
    /// only for the parts that are present.
    /// </summary>
    private void WriteDataFormat(SeriesGroup3 group)
    {
        ChartDataFormatRecord formatRecord = new ChartDataFormatRecord();
        formatRecord.SetChartTypeFlags(group.bnbr());
        formatRecord.Serialize(writer);
        writer.WriteInt(4147);
        WriteChartShape(group.bnbr());
        ErrorBarData formatData = group.bnbk();
        if (formatData == null)
        {
            writer.WriteInt(4148);
            return;
        }
        if (formatData.apir() != null)
        {
            BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
            borderRecord.bbjp(formatData.apir(), false);
            borderRecord.Serialize(writer);
        }
        if (formatData.apiq() != null)
        {
            AreaFormatRecord areaRecord = new AreaFormatRecord(worksheets.cjes());
            areaRecord.SetArea(formatData.apiq());
            areaRecord.Serialize(writer);
        }
        if (formatData.apix() != null)
        {
            ChartTypeRecord2 countRecord = new ChartTypeRecord2();
            countRecord.SetCountBytes(formatData.apix());
            countRecord.Serialize(writer);
        }
        // One record carries both flags, written when either apim() or apiz() is true.
        if (formatData.apim() || formatData.apiz())
        {
            new ProtectionOptionsRecord(formatData.apim(), false, formatData.apiz()).Serialize(writer);
        }
        if (formatData.apiv() != null)
        {
            MarkerRecordWriter markerWriter = new MarkerRecordWriter(worksheets.cjes());
            markerWriter.WriteMarker(formatData.apiv(), 0);
            markerWriter.Serialize(writer);
        }
        writer.WriteInt(4148);
    }

    /// <summary>
    /// Writes the legend record and a 4147 section containing position data, a text section, a
    /// frame section unless ccbr() holds, and optional blocks for layout, text-property and extra
    /// blobs. cbws() is preferred as the frame, else chart.Legend. The frame block is closed before
    /// the final 4148 and the legend block after it. The result reports whether those blocks were
    /// opened.
    /// </summary>
    private bool WriteLegend()
    {
        Aspose.Cells.Charts.ChartFrame frame = chart.cbws();
        if (frame == null)
        {
            frame = chart.Legend;
        }
        LegendRecord legendRecord = new LegendRecord();
        if (frame != null)
        {
            legendRecord.bxrh(frame);
        }
        legendRecord.bxrh((byte)chart.Legend.Position);
        legendRecord.Serialize(writer);
        writer.WriteInt(4147);
        int[] legendPosition = null;
        // Position data is written unless both ccba() and ccbd() hold; only then is legendPosition
        // non-null for the layout key.
        if (!frame.ccba() || !frame.ccbd())
        {
            ChartObjectData legendData = new ChartObjectData(true);
            legendPosition = legendData.WriteLegend(chart.Legend);
            legendData.Serialize(writer);
        }
        // This nested pair holds an empty ChartObjectData, the legend font index and a blank
        // label.
        TextLayoutRecord layoutRecord = new TextLayoutRecord();
        int[] layout = layoutRecord.adaq(chart.Legend);
        layoutRecord.Serialize(writer);
        writer.WriteInt(4147);
        new ChartObjectData(false).Serialize(writer);
        Aspose.Cells.Font legendFont = chart.Legend.ccaw();
        WriteFontIndex(legendFont, chart.Legend.ccaz(), 0, null);
        ChartLabelRecord labelRecord = new ChartLabelRecord();
        labelRecord.WriteBlankRecord();
        labelRecord.Serialize(writer);
        writer.WriteInt(4148);
        bool frameExtended = false;
        bool frameBlockStarted = false;
        bool legendBlockStarted = false;
        if (!frame.ccbr())
        {
            ChartFrameFlagsRecord frameRecord;
            // Frame flags use 3 when ccbd() is true, else 2, the same choice WriteChartFrame
            // makes.
            if (frame.ccbd())
            {
                frameRecord = new ChartFrameFlagsRecord(3);
            }
            else
            {
                frameRecord = new ChartFrameFlagsRecord(2);
            }
            frameRecord.ApplyFrameFlags(frame);
            frameRecord.Serialize(writer);
            writer.WriteInt(4147);
            BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
            borderRecord.bbjp(frame.Border, false);
            borderRecord.Serialize(writer);
            WriteArea(frame.Area);
            // A frame extension opens chart (if needed), legend (5) and frame (9) blocks and
            // writes the ccaj() bytes inside a block-7 pair; the legend and frame blocks remain
            // open for the extra data below.
            if (frame.ccaj() != null)
            {
                if (!chartBlockStarted)
                {
                    BeginRecord chartBegin = new BeginRecord();
                    chartBegin.alse(0, 0, 0, 0);
                    chartBegin.Serialize(writer);
                    chartBlockStarted = true;
                }
                BeginRecord legendBegin = new BeginRecord();
                legendBegin.alse(5, 0, 0, 0);
                legendBegin.Serialize(writer);
                legendBlockStarted = true;
                BeginRecord frameBegin = new BeginRecord();
                frameBegin.alse(9, 1, 0, 0);
                frameBegin.Serialize(writer);
                frameBlockStarted = true;
                BeginRecord extensionBegin = new BeginRecord();
                extensionBegin.alse(7, 0, 0, 0);
                extensionBegin.Serialize(writer);
                ByteChunk chunk = new ByteChunk();
                chunk.WriteBytes(frame.ccaj());
                chunk.Serialize(writer);
                EndRecord extensionEnd = new EndRecord();
                extensionEnd.auze(7, 0, 0, 0);
                extensionEnd.Serialize(writer);
                frameExtended = true;
            }
            writer.WriteInt(4148);
        }
        bool hasExtraData = false;
        Aspose.Cells.Charts.Legend legend = chart.Legend;
        if (legend.cbzf != null || legend.ccak() != null || legend.cbzh != null)
        {
            hasExtraData = true;
        }
        if (hasExtraData)
        {
            if (!chartBlockStarted)
            {
                BeginRecord outerBegin = new BeginRecord();
                outerBegin.alse(0, 0, 0, 0);
                outerBegin.Serialize(writer);
                chartBlockStarted = true;
            }
            // The legend and frame blocks are opened here only if the frame extension did not
            // already do so, so each is begun once.
            if (!frameBlockStarted && !legendBlockStarted)
            {
                BeginRecord legendDataBegin = new BeginRecord();
                legendDataBegin.alse(5, 0, 0, 0);
                legendDataBegin.Serialize(writer);
                legendBlockStarted = true;
                BeginRecord frameDataBegin = new BeginRecord();
                frameDataBegin.alse(9, 1, 0, 0);
                frameDataBegin.Serialize(writer);
                frameBlockStarted = true;
                frameExtended = true;
            }
            if (legend.cbzf != null)
            {
                // The key from ComputeLegendLayoutKey overwrites bytes 12 to 15 of legend.cbzf in
                // place before the blob is framed with 157, 8 and a two-byte length.
                System.Array.Copy(System.BitConverter.GetBytes(ComputeLegendLayoutKey(legend, legendPosition)), 0, legend.cbzf, 12, 4);
                int layoutLength = legend.cbzf.Length;
                byte[] layoutBytes = new byte[layoutLength + 4];
                layoutBytes[0] = 157;
                layoutBytes[1] = 8;
                System.Array.Copy(System.BitConverter.GetBytes(layoutLength), 0, layoutBytes, 2, 2);
                System.Array.Copy(legend.cbzf, 0, layoutBytes, 4, layoutLength);
                writer.WriteBytes(layoutBytes);
            }
            if (legend.ccak() != null && legendFont != null)
            {
                Crc16Calculator checksum = new Crc16Calculator();
                checksum.UpdateChecksum(ChartRecordWriter.brsi(legendFont, layout[0], layout[1], layout[2], layout[3], layout[4]));
                int textPropsLength = legend.ccak().Length;
                byte[] textPropsBytes = new byte[textPropsLength + 4];
                textPropsBytes[0] = 165;
                textPropsBytes[1] = 8;
                System.Array.Copy(System.BitConverter.GetBytes(textPropsLength), 0, textPropsBytes, 2, 2);
                System.Array.Copy(legend.ccak(), 0, textPropsBytes, 4, textPropsLength);
                writer.WriteBytes(textPropsBytes);
            }
            if (legend.cbzh != null)
            {
                int extraLength = legend.cbzh.Length;
                byte[] extraBytes = new byte[extraLength + 4];
                extraBytes[0] = 158;
                extraBytes[1] = 8;
                System.Array.Copy(System.BitConverter.GetBytes(extraLength), 0, extraBytes, 2, 2);
                System.Array.Copy(legend.cbzh, 0, extraBytes, 4, extraLength);
                writer.WriteBytes(extraBytes);
            }
        }
        if (frameBlockStarted)
        {
            EndRecord frameEnd = new EndRecord();
            frameEnd.auze(9, 0, 0, 0);
            frameEnd.Serialize(writer);
        }
        writer.WriteInt(4148);
        if (legendBlockStarted)
        {
            EndRecord legendEnd = new EndRecord();
            legendEnd.auze(5, 0, 0, 0);
            legendEnd.Serialize(writer);
        }
        return frameExtended;
    }

    /// <summary>
    /// XORs ccbf() and ccbi() with the position converted from 72 per inch to the current DPI and
    /// rounded, then with one bit each for ccbb(), ccbc() and ccbd(). Example: position 144 at 96
    /// DPI gives 144 * 96 / 72 = 192, +0.5 truncates to 192. A null position gives 0 for both
    /// coordinates.
    /// </summary>
    private int ComputeLegendLayoutKey(Aspose.Cells.Charts.Legend legend, int[] position)
    {
        int key = legend.ccbf() ^ legend.ccbi();
        int x = 0;
        int y = 0;
        if (position != null)
        {
            x = (int)((float)position[0] * UnitConverter3.GetDpi() / 72f + 0.5);
            y = (int)((float)position[1] * UnitConverter3.GetDpi() / 72f + 0.5);
        }
        return key ^ x ^ y ^ (legend.ccbb() ? 1 : 0) ^ (legend.ccbc() ? 1 : 0) ^ (legend.ccbd() ? 1 : 0);
    }

    /// <summary>
    /// Writes frame flags (3 when ccbd(), else 2), border and area inside a 4147/4148 pair. When
    /// ccaj() exists, it writes the extension bytes in a block-7 pair, preceded for titles by
    /// BeginRecord(2, 4, 0, 0), which is left open for WriteAxisTitle to close. It returns whether
    /// that extension was written.
    /// </summary>
    internal bool WriteChartFrame(Aspose.Cells.Charts.ChartFrame frame, bool isTitle)
    {
        bool extended = false;
        ChartFrameFlagsRecord frameRecord;
        if (frame.ccbd())
        {
            frameRecord = new ChartFrameFlagsRecord(3);
        }
        else
        {
            frameRecord = new ChartFrameFlagsRecord(2);
        }
        frameRecord.ApplyFrameFlags(frame);
        frameRecord.Serialize(writer);
        writer.WriteInt(4147);
        BorderRecord borderRecord = new BorderRecord(worksheets.cjes());
        // isTitle is also passed to the border record, so titles and plot areas build their
        // borders differently.
        borderRecord.bbjp(frame.Border, isTitle);
        borderRecord.Serialize(writer);
        WriteArea(frame.Area);
        if (frame.ccaj() != null)
        {
            if (isTitle)
            {
                BeginRecord titleBegin = new BeginRecord();
                titleBegin.alse(2, 4, 0, 0);
                titleBegin.Serialize(writer);
            }
            BeginRecord extensionBegin = new BeginRecord();
            extensionBegin.alse(7, 1, 0, 0);
            extensionBegin.Serialize(writer);
            ByteChunk chunk = new ByteChunk();
            chunk.WriteBytes(frame.ccaj());
            chunk.Serialize(writer);
            EndRecord extensionEnd = new EndRecord();
            extensionEnd.auze(7, 0, 0, 0);
            extensionEnd.Serialize(writer);
            extended = true;
        }
        writer.WriteInt(4148);
        return extended;
    }
}
