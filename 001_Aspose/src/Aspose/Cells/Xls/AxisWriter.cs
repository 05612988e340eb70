/*
 * Serializes a chart's axis sets, titles, chart-group formats and legend into the binary chart
 * record stream. Write always emits the primary axis set and adds a secondary set when
 * HasSecondAxis holds. Each set writes its axes, their titles, the plot-area frame and one format
 * block per chart group on that set, nesting blocks between the 0x1033 begin and 0x1034 end words.
 * Two flags, StartAxisGroupBlock and startAxisBlock, record which Record0852 openers have been
 * written, so the matching Record0853 closers are written once at the end of the axis or the set;
 * chartWriter.StartWorksheetBlock is shared with the owning ChartsWriter in the same way. Output
 * is written in sequence, except for one seek back to rewrite the chart's ShtpRopsRecord.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Record;

namespace Aspose.Cells.Xls
{
	#region AxisWriter
    /// <summary>
    /// One instance writes one chart. sheets supplies the palette for every line, area and marker
    /// format, and chartWriter supplies the save format and the shared worksheet-block flag.
    /// </summary>
    internal class AxisWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        DataOutStream stream;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        WorksheetCollection sheets;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Chart chart;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        ChartsWriter chartWriter;

        /// <summary>
        /// Set once a Record0852 with first argument 0 has opened the axis-group block. Each place
        /// that opens that block checks this flag first, and the end of each axis set writes the
        /// Record0853 closer and clears it. The flag is internal, so code outside this class can
        /// also see whether the block is open.
        /// </summary>
        internal bool StartAxisGroupBlock;
        /// <summary>
        /// Tracks the per-axis block opened by a Record0852 with first argument 4.
        /// WriteCategoryAxis and WriteValueAxis close it with Record0853 (4) before their end word
        /// and reset the flag, so the block never spans two axes written by those methods.
        /// </summary>
        bool startAxisBlock = false;

        /// <summary>
        /// Stores the collaborators only; nothing is written until Write is called.
        /// </summary>
        internal AxisWriter(WorksheetCollection sheets, int sheetIndex, Chart chart, ChartsWriter chartWriter, DataOutStream stream)
        {
            this.chart = chart;
            this.chartWriter = chartWriter;
            this.stream = stream;
            this.sheets = sheets;
        }

        /// <summary>
        /// The primary set is always written. For chart types without axes, the axis records are
        /// skipped inside it. The secondary set follows only when HasSecondAxis is true, and
        /// reading that property can move the first series onto the secondary axis.
        /// </summary>
        internal void Write()
        {

            WriteTotalAxisRecords();

            if (HasSecondAxis)
            {
                WriteTotalSecondAxisRecords();
            }
        }

        /// <summary>
        /// Writes an area-format record for a fill and then its gel frame. HasGelFrame is read
        /// after the record has been written, so the record's own result is passed on. A null area
        /// writes nothing.
        /// </summary>
        void WriteAreaFormat(Area area)
        {
            if (area == null)
                return;
            AreaFormatRecord rec = new AreaFormatRecord(sheets.Palette);
            rec.Area = area;
            rec.WriteRecord(stream);
            WriteGelFrame(area, rec.HasGelFrame);
        }

        /// <summary>
        ///  Write GelFram and PictureFram Record.
        /// </summary>
        /// <param name="area"></param>
        void WriteGelFrame(Area area, bool hasGel)
        {
            if (area == null)
                return;
            // A gel frame is written when the fill has effects or the caller's area record reports
            // one. For a texture fill that carries a picture-format option, a PICF record follows
            // inside its own begin and end words. Other fill types, and textures without that
            // option, write only the gel frame.
            if (area.HasFillEffect || hasGel)
            {
                GelFrameRecord gel = new GelFrameRecord();
                gel.SetGelFrame(area.FillFormat);
                gel.WriteRecord(stream);

                PicFormatOption picInfo = null;
                if (area.FillFormat.FillType == FillType.Texture)
                    picInfo = area.FillFormat.TextureFill.GetInternalPicFormatOption();

                if (picInfo != null)
                {
                    stream.WriteInt(0x1033); //BeginRecord

                    PICFRecord picr = new PICFRecord(picInfo);
                    picr.WriteRecord(stream);

                    stream.WriteInt(0x1034); //EndRecord
                }
            }
        }
        void WriteTotalAxisRecords()
        {
            WriteAxesUsed();

            WriteAxesParent(0);


            // Opens the primary set. Its position record is fitted to the plot area for the
            // current save format, and the matching end word is the last thing this method writes.
            stream.WriteInt(0x1033);
            PosRecord posRec = new PosRecord(false);
            posRec.SetMainArea(chart.PlotArea, chartWriter.SaveOptions.SaveFormat);
            posRec.WriteRecord(stream);

            // The chart type that decides which axes are written comes from FirstChartGroup(false)
            // when any groups exist, and from chart.Type otherwise. In a combination chart the
            // groups can differ from chart.Type.
            ChartType chartType = chart.Type;
            if (chart.chartGroups.Count != 0)
            {
                ChartGroup cg = chart.chartGroups.FirstChartGroup(false);
                chartType = cg.ChartType;
            }
            // Types with X values get a value axis with id 0 in place of a category axis, and the
            // real value axis then uses id 1. A series axis follows only for types that have one.
            // Types without axes skip all of this but still get the set's begin and end words.
            if (ChartObjUtil.HasAxis(chartType))
            {
                if (ChartObjUtil.HasXValues(chartType))
                    WriteValueAxis(chart.CategoryAxis, 0, chartType, false);
                else
                    WriteCategoryAxis(chart.CategoryAxis, chartType, false);
                WriteValueAxis(chart.ValueAxis, 1, chartType, false);
                if (ChartObjUtil.HasSeriesAxis(chartType))
                    WriteSeriesAxis(chart.GetInternalSeriesAxis(), chartType);
            }

            // Titles are written after all axes. The series-axis title is written only when the
            // type has a series axis and both that axis and its title exist, because
            // WriteTitleRecords reads the axis and its title without further checks.
            WriteTitleRecords(chart.CategoryAxis);
            WriteTitleRecords(chart.ValueAxis);
            if (ChartObjUtil.HasSeriesAxis(chartType) && chart.GetInternalSeriesAxis() != null &&
                chart.GetInternalSeriesAxis().GetInternalTitle() != null)
                WriteTitleRecords(chart.SeriesAxis);

            // The plot-area frame is written only if its area has formatting or its border is
            // visible. Passing false marks this as a non-title frame, so WriteFrameRecords adds no
            // Record0852 (2,4) opener.
            if (chart.PlotArea.Area.Formatting != FormattingType.None || chart.PlotArea.Border.IsVisible)
            {
                stream.WriteInt(0x1035);
                WriteFrameRecords(chart.PlotArea, false);
            }
            // Only groups not on the secondary axis belong to this pass. The legend goes inside
            // the block of group 0, and only when group 0 is on the primary axis. The secondary
            // pass applies the opposite test, so the legend can appear in at most one of the two
            // passes.
            for (int i = 0; i < chart.chartGroups.Count; ++i)
            {
                if (chart.chartGroups[i].PlotOnSecondAxis)
                    continue;
                WriteChartFormatRecords(chart.chartGroups[i], (i == 0 && !LegendOnSecondAxis));
            }

            // Closes the axis-group block opened by any axis, display-unit, tick-offset or legend
            // writer in this set, and clears the flag so the next set starts with no open block.
            if (StartAxisGroupBlock)
            {
                Record0853 r2 = new Record0853();
                r2.Set(0, 0, 0, 0);
                r2.WriteRecord(stream);
                StartAxisGroupBlock = false;
            }
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Secondary counterpart of the primary writer. It uses axes-parent index 1 and a position
        /// record not fitted to the plot area, and writes no axes-used record, no series axis and
        /// no plot-area frame. Walls and floor are left out because isSecond is true.
        /// </summary>
        void WriteTotalSecondAxisRecords()
        {
            WriteAxesParent(1);

            stream.WriteInt(0x1033);
            PosRecord posRec = new PosRecord(false);
            posRec.WriteRecord(stream);


            ChartType chartType = chart.Type;
            // FirstChartGroup(true) may return null, in which case chart.Type decides which axes
            // are written.
            ChartGroup group = chart.chartGroups.FirstChartGroup(true);
            if (group != null)
            {
                chartType = group.ChartType;
            }
            if (ChartObjUtil.HasAxis(chartType))
            {
                if (ChartObjUtil.HasXValues(chartType))
                    WriteValueAxis(chart.SecondCategoryAxis, 0, chartType, true);
                else
                    WriteCategoryAxis(chart.SecondCategoryAxis, chartType, true);
                WriteValueAxis(chart.SecondValueAxis, 1, chartType, true);
            }

            WriteTitleRecords(chart.SecondCategoryAxis);
            WriteTitleRecords(chart.SecondValueAxis);

            for (int i = 0; i < chart.chartGroups.Count; ++i)
            {
                if (!chart.chartGroups[i].PlotOnSecondAxis)
                    continue;
                WriteChartFormatRecords(chart.chartGroups[i], (i == 0 && LegendOnSecondAxis));
            }

            if (StartAxisGroupBlock)
            {
                Record0853 r2 = new Record0853();
                r2.Set(0, 0, 0, 0);
                r2.WriteRecord(stream);
                StartAxisGroupBlock = false;
            }
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Category-axis block: axis record id 0, begin word, range record and axcext, then number
        /// format and ticks. The tick step may open the per-axis block for the label offset. After
        /// that come label font, axis line, gridlines, walls, shape properties and stored XML
        /// chains, then the per-axis closer if needed and the end word.
        /// </summary>
        internal void WriteCategoryAxis(Axis axis, ChartType chartType, bool isSecond)
        {
            AxisRecord axisRec = new AxisRecord(0);//Category
            axisRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            WriteCatserRangeRecord(0, axis, chartType);

            AxcextRecord axcext = new AxcextRecord(axis);
            axcext.WriteRecord(stream);
            axcext = null;

            WriteAxisNumberFormat(axis);
            WriteCategoryAxisTick(axis, chartType);
            WriteAxisTickLabelFont(axis);
            WriteAxisLine(axis);
            WriteMajorGridline(axis);
            WriteMinorGridline(axis);
            // Walls are written on the primary category axis only; WriteWalls itself also returns
            // for non-3D types.
            if (!isSecond)
                WriteWalls(chartType);

            WriteAxisShapeProps(axis, false);

            // Each entry of XmlChains is cast to byte[] and written unchanged as one CrtMlFrt
            // record, in list order.
            if (axis.XmlChains != null)
            {
                for (int i = 0; i < axis.XmlChains.Count; ++i)
                {
                    CrtMlFrtRecord xmlRec = new CrtMlFrtRecord();
                    xmlRec.SetChain((byte[])axis.XmlChains[i]);
                    xmlRec.WriteRecord(stream);
                }
            }
            // Closes the per-axis block if the tick-offset or shape-props writer opened it, and
            // clears the flag so the next axis starts without an open block.
            if (startAxisBlock)
            {
                Record0853 r2 = new Record0853();
                r2.Set(4, 0, 0, 0);
                r2.WriteRecord(stream);
                startAxisBlock = false;
            }
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Value-axis block. id is 0 when this axis stands in for the category axis of an X-value
        /// type, and 1 for the real value axis. Display-unit records come right after the value
        /// range and before the number format, and WriteDisplayUnitLabel may open both Record0852
        /// blocks at that point.
        /// </summary>
        void WriteValueAxis(Axis axis, byte id, ChartType chartType, bool isSecond)
        {
            AxisRecord axisRec = new AxisRecord(id);//Value
            axisRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            ValueRangeRecord valueRecord = new ValueRangeRecord();
            valueRecord.SetValueAxis(axis);
            valueRecord.WriteRecord(stream);

            WriteDisplayUnitLabel(axis);

            WriteAxisNumberFormat(axis);
            WriteValueTick(axis, chartType);
            WriteAxisTickLabelFont(axis);
            WriteAxisLine(axis);
            WriteMajorGridline(axis);
            WriteMinorGridline(axis);
            // The floor goes on the primary value axis and only for 3D types, just as the walls go
            // on the primary category axis.
            if (!isSecond)
                if (ChartObjUtil.Is3D(chartType))
                    this.WriteFloor();

            WriteAxisShapeProps(axis, true);
            if (startAxisBlock)
            {
                Record0853 r2 = new Record0853();
                r2.Set(4, 0, 0, 0);
                r2.WriteRecord(stream);
                startAxisBlock = false;
            }
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Writes the stored shape-property chains and the text-property stream of an axis. Nothing
        /// is written unless a non-empty chain list or a text stream exists. In that case, the
        /// group opener and the per-axis opener are written if not already open, with third
        /// argument 1 for a value axis and 0 otherwise. Chains follow in order, then the text
        /// properties, and the calling axis writer and set writer write the closers.
        /// </summary>
        void WriteAxisShapeProps(Axis axis, bool isValueAxis)
        {
            if ((axis.ShapePropsStreamChains != null && axis.ShapePropsStreamChains.Count > 0)
                || axis.TextPropsStream != null)
            {
                if (!StartAxisGroupBlock)
                {
                    Record0852 r001 = new Record0852();
                    r001.Set(0, 0, 0, 0);
                    r001.WriteRecord(stream);
                    StartAxisGroupBlock = true;
                }

                if (!startAxisBlock)
                {
                    byte axisType = (byte)(isValueAxis ? 1 : 0);
                    Record0852 r3 = new Record0852();
                    r3.Set(4, 0, axisType, 0);
                    r3.WriteRecord(stream);
                    startAxisBlock = true;
                }

                if (axis.ShapePropsStreamChains != null && axis.ShapePropsStreamChains.Count > 0)
                {
                    for (int i = 0; i < axis.ShapePropsStreamChains.Count; ++i)
                    {
                        ShapePropsStreamRecord shapePropsStreamRecord = new ShapePropsStreamRecord();
                        shapePropsStreamRecord.SetShapePropsStream((byte[])axis.ShapePropsStreamChains[i]);
                        shapePropsStreamRecord.WriteRecord(stream);
                    }
                }

                if (axis.TextPropsStream != null)
                {
                    TextPropsStream textPropsStreamRec = new TextPropsStream();
                    textPropsStreamRec.Set(axis.TextPropsStream);
                    textPropsStreamRec.WriteRecord(stream);
                }
            }
        }
        /// <summary>
        /// Series-axis block with axis record id 2. axis may be null: the range and tick records
        /// are then left at their defaults, and the number-format, font, line and gridline helpers
        /// all return early. Unlike the other axes, it writes no axcext, display unit, shape
        /// properties or per-axis closer.
        /// </summary>
        void WriteSeriesAxis(Axis axis, ChartType chartType)
        {
            AxisRecord axisRec = new AxisRecord(2);//SeriesAxis 
            axisRec.WriteRecord(stream);

            stream.WriteInt(0x1033);
            WriteCatserRangeRecord(2, axis,chartType);

            WriteAxisNumberFormat(axis);

            TickRecord tickRec = new TickRecord();
            if (axis != null)
            {
                tickRec.SetTickType(axis);
            }
            tickRec.WriteRecord(stream);

            WriteAxisTickLabelFont(axis);
            WriteAxisLine(axis);
            WriteMajorGridline(axis);
            WriteMinorGridline(axis);

            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Writes an axis record with id 3 and a block holding only a range record. No axis is
        /// passed, so only the surface-type id can be applied to that record.
        /// </summary>
        void WriterAxis3(ChartType chartType)
        {
            AxisRecord axisRec = new AxisRecord(3);//Axis3
            axisRec.WriteRecord(stream);
            stream.WriteInt(0x1033);

            WriteCatserRangeRecord(3, null, chartType);

            stream.WriteInt(0x1034);
        }
        /// <summary>
        /// Walls: returns for non-3D types, or when GetInternalWalls reports no walls object, so a
        /// chart without walls writes nothing here.
        /// </summary>
        internal void WriteWalls(ChartType chartType)
        {
            if (!ChartObjUtil.Is3D(chartType) || chart.GetInternalWalls() == null)
                return;

            Walls walls = chart.Walls;

            // The id given to AxisLineFormatRecord names the line that the following LineFormat
            // record describes. In this class, 0 is the axis line, 1 major gridlines, 2 minor
            // gridlines, and 3 walls or floor.
            AxisLineFormatRecord aLineRec = new AxisLineFormatRecord(3);
            aLineRec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(walls.Border, false);
            lineRec.WriteRecord(stream);

            WriteAreaFormat(walls);

        }

        /// <summary>
        /// Same layout as WriteWalls with id 3, driven by the floor object. It checks only whether
        /// a floor exists; WriteValueAxis calls it only for 3D types.
        /// </summary>
        internal void WriteFloor()
        {
            if (chart.GetInternalFloor() == null)
                return;

            Floor floor = chart.Floor;

            AxisLineFormatRecord aLineRec = new AxisLineFormatRecord(3);
            aLineRec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(floor.Border, false);
            lineRec.WriteRecord(stream);

            WriteAreaFormat(floor);
        }

        internal void WriteAxisLine(Axis axis)
        {
            if (axis == null)
                return;
            if (!axis.IsVisible)
            {
                AxisLineFormatRecord rec = new AxisLineFormatRecord(0);
                rec.WriteRecord(stream);
                LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
                lineRec.SetNoLine();
                lineRec.WriteRecord(stream);
                return;
            }
            if (axis.GetInternalAxisLine() == null)
                return;

            AxisLineFormatRecord aLineRec = new AxisLineFormatRecord(0);
            aLineRec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(axis.AxisLine, true);
            lineRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes the font reference for a text object and, for rich text, its formatting runs. A
        /// font with a non-negative FontIndex overrides the fontIndex argument. With no font and
        /// index -1, nothing is written.
        /// </summary>
        void WriteFontX(Font font, int fontIndex, int textLength, ArrayList charsList){
            if (font == null && fontIndex == -1)
                return;
            if (font != null && font.FontIndex >= 0)
                fontIndex = font.FontIndex;

            // With charsList, SetTextFormatting either returns -1, in which case a Fontx with the
            // base index is followed by the runs record, or returns one index that is written as
            // the only Fontx with no runs record. Without charsList, a Fontx is written only for a
            // non-negative index.
            if (charsList != null)
            {
                ALRunsRecord rec = new ALRunsRecord();
                int fIdx = rec.SetTextFormatting(textLength, fontIndex, charsList);
                if (fIdx == -1)
                {
                    FontxRecord fontx = new FontxRecord(fontIndex);
                    fontx.WriteRecord(stream);
                    rec.WriteRecord(stream);
                }
                else 
                {
                    FontxRecord fontx = new FontxRecord(fIdx);
                    fontx.WriteRecord(stream);
                }
            }
            else 
            {
                if (fontIndex >= 0)
                {
                    FontxRecord fontx = new FontxRecord(fontIndex);
                    fontx.WriteRecord(stream);
                }
            }
        }

        /// <summary>
        /// Writes one axis title. A title with no text is still written when IsAutoText is set,
        /// using text length 0 for the font runs.
        /// </summary>
        internal void WriteTitleRecords(Axis axis)
        {
            Title title = axis.GetInternalTitle();
            if (title == null)
                return;
            bool hasTitle = !string.IsNullOrEmpty(title.InnerText);
            if (!hasTitle && !title.IsAutoText)
                return;

            TextRecord txtRec = new TextRecord();
            // SetTitle returns five values that are passed to CreateTextPropStream further down
            // when a text-property stream is present.
            int[] cjTextXY = txtRec.SetTitle(title);
            txtRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            // A position record is written when the title has a manual offset. Otherwise one is
            // written only for a title with a non-zero position that sits on an X or Y edge and
            // has a parent, so a title in its default place writes none.
            if (title.OffsetXRatioToChart != 0 || title.OffsetYRatioToChart != 0)
            {
                PosRecord posRec = new PosRecord(false);
                posRec.SetTitle(title, chartWriter.SaveOptions.SaveFormat);
                posRec.WriteRecord(stream);
            }
            else if (title.XRatioToChart != 0 || title.YRatioToChart != 0)
            {
                if (title.IsXEdge || title.IsYEdge)
                {
                    if(title.parent != null && title.parent != null)
                    {
                        PosRecord posRec = new PosRecord(false);
                        posRec.SetTitle(title, chartWriter.SaveOptions.SaveFormat);
                        posRec.WriteRecord(stream);
                    }
                }
            }

            WriteFontX(title.GetDisplayFont(),
                                 title.FontIndex, 
                                 hasTitle?title.InnerText.Length:0,title.CharsList);

            ALRecord alRec = new ALRecord();
            alRec.SetALInfo();
            alRec.WriteRecord(stream);

            if (hasTitle)
            {
                SeriesTextRecord seriesTitleRec = new SeriesTextRecord(title.InnerText);
                seriesTitleRec.WriteRecord(stream);
            }
            bool hasFrame = false;
            if (title.HasFrame)
                hasFrame = WriteFrameRecords(title, true);

            bool hasCrtLayout12 = title.CrtLayout12 != null;
            bool needPropRecord = (hasCrtLayout12 || title.TextPropsStream != null
                                   || hasFrame);
            // The object link ties the text to its axis: 3 for category, 2 for value, 7 for
            // series. Other axis types leave the record at its default.
            ObjectLinkRecord objLinkRec = new ObjectLinkRecord();
            switch (axis.Type)
            {
                case AxisType.Category:
                    objLinkRec.SetTitle(3);
                    break;
                case AxisType.Value:
                    objLinkRec.SetTitle(2);
                    break;
                case AxisType.Series:
                    objLinkRec.SetTitle(7);
                    break;
            }
            objLinkRec.WriteRecord(stream);

            // The title's property block needs exactly one Record0852 (2,4,...) opener. When a
            // frame with shape properties was written, WriteFrameRecords already wrote it (with
            // third argument 0), so it is written here only when there was no such frame. The
            // third argument is 0 for category, 1 for value and 2 for series axes.
            if (needPropRecord && !hasFrame)
            {
                byte axisType = 0;
                switch (axis.Type)
                {
                    case AxisType.Value:
                        axisType = 1;
                        break;
                    case AxisType.Series:
                        axisType = 2;
                        break;
                }
                Record0852 r2 = new Record0852();
                r2.Set(2, 4, axisType, 0);
                r2.WriteRecord(stream);
            }

            // Before writing, the value at byte offset 12 of the stored layout is replaced: 0 for
            // an auto-positioned title, otherwise OffsetX ^ OffsetY ^ 1. For OffsetX 5 and OffsetY
            // 3, this gives 5 ^ 3 = 6 and then 6 ^ 1 = 7. The title's own array is changed in
            // place.
            if (hasCrtLayout12)
            {
                int cs = 0;
                if (!title.IsAutoPos)
                {
                    cs = title.OffsetX ^ title.OffsetY;
                    cs ^= 1;
                }
                Array.Copy(BitConverter.GetBytes(cs), 0, title.CrtLayout12, 12, 4);
                int size = title.CrtLayout12.Length;
                // The record is framed by hand: two type bytes, the low two bytes of the payload
                // length in BitConverter byte order, then the payload, so the buffer is 4 bytes
                // longer than the data. A 20-byte layout becomes a 24-byte buffer whose bytes 2
                // and 3 hold 20 and 0 on a little-endian machine.
                byte[] xmlBuf1 = new byte[size + 4];
                xmlBuf1[0] = 0x9D;
                xmlBuf1[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(size), 0, xmlBuf1, 2, 2);
                Array.Copy(title.CrtLayout12, 0, xmlBuf1, 4, size);
                stream.WriteData(xmlBuf1);
            }
            Font textFont = title.GetDisplayFont();
            // The stored text-property stream is written with the same 4-byte header, but only
            // when the title also has a display font.
            if (title.TextPropsStream != null && textFont != null)
            {
                MsoCrc32 msocrc_32 = new MsoCrc32();
                byte[] cacheStream = ChartsWriter.CreateTextPropStream(textFont, cjTextXY[0], cjTextXY[1], cjTextXY[2], cjTextXY[3], cjTextXY[4]);
                msocrc_32.Update(cacheStream);

                int size = title.TextPropsStream.Length;
                byte[] stream1 = new byte[size + 4];
                stream1[0] = 0xA5;
                stream1[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(size), 0, stream1, 2, 2);
                Array.Copy(title.TextPropsStream, 0, stream1, 4, size);
                stream.WriteData(stream1);
            }
            // Stored CrtMlFrt data gets the same 4-byte header and is written whenever the title
            // has it.
            if (title.CrtMlFrt != null)
            {
                int size = title.CrtMlFrt.Length;
                byte[] stream1 = new byte[size + 4];
                stream1[0] = 0x9E;
                stream1[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(size), 0, stream1, 2, 2);
                Array.Copy(title.CrtMlFrt, 0, stream1, 4, size);

                stream.WriteData(stream1);
            }
            // Closes the property block opened above or by WriteFrameRecords, before the title's
            // end word.
            if (needPropRecord)
            {
                Record0853 r2 = new Record0853();
                r2.Set(2, 0, 0, 0);
                r2.WriteRecord(stream);
            }
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Only the four surface types pass the axis id to SetCatser; other types leave that part
        /// at its default. The axis's settings are applied only when an axis is given, so a null
        /// axis yields a default record.
        /// </summary>
        void WriteCatserRangeRecord(int id, Axis axis, ChartType chartType)
        {
            CatserRangeRecord catserRec = new CatserRangeRecord();
            switch (chartType)
            {
                case ChartType.Surface3D:
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceContour:
                case ChartType.SurfaceContourWireframe:
                    {
                        catserRec.SetCatser(id);
                        break;
                    }
            }
            if (axis != null)
            {
                catserRec.SetCategoryAxis(axis);
            }
            catserRec.WriteRecord(stream);
        }

        /// <summary>
        /// A chart with zero or one series never gets a secondary set, even if a group is flagged
        /// for one. With more series, any group on the secondary axis is enough. Failing that, a
        /// visible secondary value axis also counts, and reading the property then sets the first
        /// series onto the secondary axis, which later code sees. Write and WriteAxesUsed both read
        /// it.
        /// </summary>
        internal bool HasSecondAxis
        {
            get
            {
                if (chart.NSeries.Count <= 1)
                    return false;
                if (chart.chartGroups.HasPlotSecondAxis)
                    return true;
                if (chart.SecondValueAxis.IsVisible)
                {
                    chart.NSeries[0].PlotOnSecondAxis = true;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Write Axis area used record.
        /// </summary>
        void WriteAxesUsed()
        {
            // The second short is the byte count of what follows, one short holding the number of
            // axis sets: 2 when a secondary set will be written, else 1. It has to agree with
            // Write, which uses the same HasSecondAxis test.
            stream.WriteShort(0x1046);
            stream.WriteShort(0x0002);

            if (HasSecondAxis)
                stream.WriteShort(0x0002);
            else
                stream.WriteShort(0x0001);
        }
        /// <summary>
        /// The payload is the set index (2 bytes) plus four ints for the inner plot rectangle (16
        /// bytes), giving 18 = 0x12, which matches the length short.
        /// </summary>
        void WriteAxesParent(int index)
        {
            stream.WriteShort(0x1041);
            stream.WriteShort(0x0012);
            stream.WriteShort((short)index);

            // Inner width and height ratios summing to 0 are treated as not laid out. The chart is
            // calculated and the plot area switched to fixed layout, so the getters below return
            // computed values. If a ShtpRops record was already written, the stream seeks to its
            // start, the record is refreshed from the changed chart and rewritten, and the stream
            // returns to its saved position. Clearing the reference makes this rewrite happen
            // once.
            if (chart.PlotArea.InnerWidthRatioToChart + chart.PlotArea.InnerHeightRatioToChart == 0)
            {
                chart.Calculate(false, false);
                chart.PlotArea.IsAutoXPos = false;
                chart.PlotArea.IsAutoYPos = false;
                chart.PlotArea.IsAutoSize = false;
                chart.PlotArea.SetInternalAuto(false);
                chart.PlotArea.IsInnerMode = false;
                if (chart.ShtpRopsRecord != null)
                {
                    long pos = stream.GetCurStreamPos();
                    stream.Seek(chart.ShtpRopsRecord.StartPosition);
                    chart.ShtpRopsRecord.WriteAgain(chart);
                    chart.ShtpRopsRecord.WriteRecord(stream);
                    stream.Seek(pos);
                    chart.ShtpRopsRecord = null;
                }
            }
            stream.WriteInt(chart.PlotArea.GetInternalInnerX4000());
            stream.WriteInt(chart.PlotArea.GetInternalInnerY4000());
            stream.WriteInt(chart.PlotArea.GetInternalInnerWidth4000());
            stream.WriteInt(chart.PlotArea.GetInternalInnerHeight4000());
        }
        /// <summary>
        /// Write Major Gridline.
        /// </summary>
        internal void WriteMajorGridline(Axis axis)
        {
            if (axis == null)
                return;
            // Major gridlines are written only when the object exists and is visible; a hidden or
            // never-created gridline produces no records.
            if (axis.GetInternalMajorGridLines() == null
                || !axis.MajorGridLines.IsVisible )
                return;

            AxisLineFormatRecord aLineRec = new AxisLineFormatRecord(1);
            aLineRec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(axis.MajorGridLines, false);
            lineRec.WriteRecord(stream);
        }

        /// <summary>
        /// Write Minor Gridline.
        /// </summary>
        internal void WriteMinorGridline(Axis  axis)
        {
            if (axis == null)
                return;

            // Same rule as for major gridlines, with line id 2.
            if (axis.GetInternalMinorGridLines() == null
                || !axis.MinorGridLines.IsVisible)
                return;

            AxisLineFormatRecord aLineRec = new AxisLineFormatRecord(2);
            aLineRec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(axis.MinorGridLines, false);
            lineRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes the display-unit (YMult) record of an axis and, if a label object exists, the
        /// label's record chain. Axes with no display unit write nothing and open no block.
        /// Otherwise the group opener (third argument 0 for a primary axis, 1 otherwise) and the
        /// per-axis opener (1 for value, 2 for series, 0 for other) are written if not already
        /// open, so the records that follow sit inside them.
        /// </summary>
        internal void WriteDisplayUnitLabel(Axis axis)
        {
            if (axis.DisplayUnit == DisplayUnitType.None)
                return;
            if ( !StartAxisGroupBlock )
            {
                Record0852 r001 = new Record0852();
                r001.Set(0, 0, axis.IsPrimayAxis ? (byte)0 : (byte)1, 
                    0);
                r001.WriteRecord(stream);
                StartAxisGroupBlock = true;
            }

            if (!startAxisBlock)
            {
                byte axisType = 0;
                switch (axis.Type)
                {
                    case AxisType.Value:
                        axisType = 1;
                        break;
                    case AxisType.Series:
                        axisType = 2;
                        break;
                }

                Record0852 r3 = new Record0852();
                r3.Set(4, 0, axisType, 0);
                r3.WriteRecord(stream);
                startAxisBlock = true;
            }
            YMultRecord unitRecord = new YMultRecord();
            unitRecord.SetDisplayUnit(axis.IsDisplayUnitLabelShown, axis.DisplayUnit, axis.m_customUnit);
            unitRecord.WriteRecord(stream);

			// One Record0851 instance is reused: each Set call reconfigures it and the next
			// WriteRecord emits it. The calls must stay paired and in this order: text, begin,
			// position, optional font, AL, optional text, optional frame sub-block, object link,
			// end. Record0854 and Record0855 with the same 0x10 argument bracket the chain.
			DisplayUnitLabel units = axis.GetInternalDisplayUnitLabel();

			if (units != null)
			{
				Record0854 unitStart = new Record0854();
				unitStart.SetDisplayUnit(0x10);
				unitStart.WriteRecord(stream);

				Record0851 unitLabel = new Record0851();
				unitLabel.SetTextRecord(axis, units);
				unitLabel.WriteRecord(stream);
				unitLabel.SetBegin();
				unitLabel.WriteRecord(stream);
				unitLabel.SetPos(units, chartWriter.SaveOptions.SaveFormat);
				unitLabel.WriteRecord(stream);
			    // The font record is emitted only when SetFontX reports that it has something to
			    // write.
			    if (unitLabel.SetFontX(units.GetDisplayFont(), units.FontIndex))
			    {
			        unitLabel.WriteRecord(stream);
			    }
			    unitLabel.SetALRecord(units.BinarySource);
				unitLabel.WriteRecord(stream);
				if (string.IsNullOrEmpty(units.InnerText) == false)
				{
					unitLabel.SetSeriesText(units.InnerText);
					unitLabel.WriteRecord(stream);
				}
				// A frame sub-block (frame, begin, line, area, gel frame, end) is written only for
				// a label that is not automatic and has a frame.
				if (units.IsAuto == false && units.HasFrame)
				{
					unitLabel.SetFrame(units.IsAutoSize, units);
					unitLabel.WriteRecord(stream);
					unitLabel.SetBegin();
					unitLabel.WriteRecord(stream);
					unitLabel.SetLine(units.Border, sheets.Palette);
					unitLabel.WriteRecord(stream);

					unitLabel.SetArea(units.Area, sheets.Palette);
					unitLabel.WriteRecord(stream);

					unitLabel.WriteGelFrame(units.Area, sheets.Palette, stream);
					unitLabel.SetEnd();
					unitLabel.WriteRecord(stream);
				}
				unitLabel.SetObjectLink();
				unitLabel.WriteRecord(stream);
				unitLabel.SetEnd();
				unitLabel.WriteRecord(stream);

				Record0855 unitEnd = new Record0855();
				unitEnd.SetDisplayUnit(0x10);
				unitEnd.WriteRecord(stream);
			}
		}

        /// <summary>
        /// Bubble, scatter and surface types get a plain tick record, configured from the axis only
        /// when IsTickSet is true and left at defaults otherwise. Every other type goes through
        /// WriteAxisTickOffset, which may add the label-offset block and always takes the tick type
        /// from the axis.
        /// </summary>
        internal void WriteCategoryAxisTick(Axis axis, ChartType type)
        {
            switch (type)
            {
                case ChartType.Bubble:
                case ChartType.Bubble3D:
                case ChartType.Scatter:
                case ChartType.ScatterConnectedByCurvesWithDataMarker:
                case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                case ChartType.ScatterConnectedByLinesWithDataMarker:
                case ChartType.ScatterConnectedByLinesWithoutDataMarker:
                case ChartType.Surface3D:
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceContour:
                case ChartType.SurfaceContourWireframe:
                    {
                        TickRecord tickRec = new TickRecord();
                        if (axis.IsTickSet)
                        {
                            tickRec.SetTickType(axis);
                        }
                        tickRec.WriteRecord(stream);
                        break;
                    }
                default:
                    {
                        WriteAxisTickOffset(axis);
                        break;
                    }
            }

        }

        /// <summary>
        /// Unlike category axes, a value axis writes no tick record at all unless IsTickSet is
        /// true.
        /// </summary>
        internal void WriteValueTick(Axis axis, ChartType type)
        {
            if (axis.IsTickSet)
            {
                TickRecord tickRec = new TickRecord();
                tickRec.SetTickType(axis);
                tickRec.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Tick-label font only: text length 0 and no character runs, so WriteFontX writes at most
        /// one Fontx record.
        /// </summary>
        internal void WriteAxisTickLabelFont(Axis axis)
        {
            if (axis == null)
                return;
            if (axis.GetInternalTickLabels() == null)
                return;
            this.WriteFontX(axis.GetInternalTickLabels().font, axis.GetInternalTickLabels().FontIndex, 0, null);
        }

        /// <summary>
        /// The CatLab record is needed when the axis has XML chains, a label offset other than 100,
        /// or a fixed label spacing of 1. Missing tick labels count as offset 100, so offset 100
        /// with auto spacing and no chains writes only the tick record, while offset 50 writes the
        /// block. startAxisBlock is reset on entry and set again only when this method writes the
        /// opener.
        /// </summary>
        internal void WriteAxisTickOffset(Axis axis)
        {
            TickLabels tickLabels = axis.GetInternalTickLabels();
            startAxisBlock = false;
            int offset = tickLabels == null ? 100 : tickLabels.Offset;
            if (axis.XmlChains != null
                || offset != 100
				|| (axis.TickLabelSpacing == 1 && !axis.IsAutoTickLabelSpacing))
            {
                startAxisBlock = true;
                Record0852 r2 = new Record0852();
                // The worksheet-level opener (0xD) is tracked on chartWriter, so only the first
                // writer that needs it writes it. The group opener follows if not yet open, and
                // then the per-axis opener is always written before the CatLab record.
                if (!chartWriter.StartWorksheetBlock)
                {
                    r2.Set(0xD, 0, 0, 0);
                    r2.WriteRecord(stream);
                    chartWriter.StartWorksheetBlock = true;
                }
                if ( !StartAxisGroupBlock )
                {
                    r2.Set(0, 0, axis.IsPrimayAxis ? (byte)0 : (byte)1, 
                        0);
                    r2.WriteRecord(stream);
                    StartAxisGroupBlock = true;
                }

                r2.Set(4, 0, 0, 0);
                r2.WriteRecord(stream);

                CatLabRecord catLabRecord = new CatLabRecord();
                catLabRecord.SetOffset(offset, axis.IsAutoTickLabelSpacing);
                catLabRecord.WriteRecord(stream);
            }
            TickRecord tickRec = new TickRecord();
            tickRec.SetTickType(axis);
            tickRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes the display-unit label fonts of a primary axis and a second axis together; both
        /// must be non-null. An axis counts only when it has a display unit and shows the label,
        /// and -1 marks an axis left out. If both are left out, nothing is written. The index comes
        /// from the label's explicit font if one exists, else from its FontIndex.
        /// </summary>
        internal void WriteDisplayUnitLabelFont(Axis axis, Axis secondAxis)
        {

            bool isAxisNull = (axis.DisplayUnit == DisplayUnitType.None
                                || !axis.IsDisplayUnitLabelShown);
            bool isSecondAxisNull = (secondAxis.DisplayUnit == DisplayUnitType.None
                                || !secondAxis.IsDisplayUnitLabelShown);
            if (isAxisNull && isSecondAxisNull)
                return;
            int fontIndex = -1;
            int secondFontIndex = -1;
            if (!isAxisNull)
            {
                if (axis.DisplayUnitLabel.GetInternalFont() != null)
                    fontIndex = axis.DisplayUnitLabel.Font.FontIndex;
                else
                    fontIndex = axis.DisplayUnitLabel.FontIndex;
            }
            if (!isSecondAxisNull)
            {
                if (secondAxis.DisplayUnitLabel.GetInternalFont() != null)
                    secondFontIndex = secondAxis.DisplayUnitLabel.Font.FontIndex;
                else
                    secondFontIndex = secondAxis.DisplayUnitLabel.FontIndex;
            }
            // Record085A carries both indices. The 0x11-bracketed chain then holds a font record,
            // and an FBI record when AutoScaleFont is set, for each counted axis, primary first.
            Record085A grFormat = new Record085A();
            grFormat.SetDisplayUnit(fontIndex, secondFontIndex);
            grFormat.WriteRecord(stream);

            Record0854 unitStart = new Record0854();
            unitStart.SetDisplayUnit(0x11);
            unitStart.WriteRecord(stream);

            Record0851 unitLabel = new Record0851();
            if (fontIndex != -1)
            {
                unitLabel.SetFont(axis.DisplayUnitLabel.Font);
                unitLabel.WriteRecord(stream);
                if (axis.DisplayUnitLabel.AutoScaleFont)
                {
                    unitLabel.SetFBI(axis.DisplayUnitLabel.Font.Embedded);
                    unitLabel.WriteRecord(stream);
                }
            }
            if (secondFontIndex != -1)
            {
                unitLabel.SetFont(secondAxis.DisplayUnitLabel.Font);
                unitLabel.WriteRecord(stream);
                if (secondAxis.DisplayUnitLabel.AutoScaleFont)
                {
                    unitLabel.SetFBI(secondAxis.DisplayUnitLabel.Font.Embedded);
                    unitLabel.WriteRecord(stream);
                }
            }
            Record0855 unitEnd = new Record0855();
            unitEnd.SetDisplayUnit(0x11);
            unitEnd.WriteRecord(stream);
        }


        /// <summary>
        /// Writes a number-format record only when the tick labels have a custom format string, a
        /// non-zero Number, or a non-auto format; index 0 with auto format writes nothing. With a
        /// custom string, the index comes from the lowercase number field, otherwise from Number.
        /// Each record is the type code, length 2 and one unsigned 2-byte index.
        /// </summary>
        internal void WriteAxisNumberFormat(Axis axis)
        {
            if (axis == null)
                return;

            if (axis.GetInternalTickLabels() == null)
                return;
            TickLabels tickLabels = axis.GetInternalTickLabels();

            
            if (!string.IsNullOrEmpty(tickLabels.numberFormat))
            {
                ushort fmtIndex=(ushort)tickLabels.number ;

                stream.WriteShort(0x104E);
                stream.WriteShort(0x0002);
                stream.WriteUShort(fmtIndex);
            }
            else if (tickLabels.Number != 0 || !tickLabels.IsNumberAuto)
            {
                stream.WriteShort(0x104E);
                stream.WriteShort(0x0002);
                stream.WriteUShort((ushort)tickLabels.Number);
            }
        }

        /// <summary>
        /// Tells whether group 0, which carries the legend, is plotted on the secondary axis. It
        /// reads chartGroups[0], so it needs at least one group, which holds inside the loops that
        /// use it.
        /// </summary>
        bool LegendOnSecondAxis
        {
            get { return chart.chartGroups[0].PlotOnSecondAxis; }
        }
        /// <summary>
        /// Writes one chart group's format block: the ChartFormat record with the group's index and
        /// varied-colors option, the begin word and the record that matches the chart type. Then
        /// come the display-unit link, legend, up/down bars, the various lines, the series-format
        /// block for some types, and the end word. A type not listed in the first switch throws a
        /// CellsException.
        /// </summary>
        void WriteChartFormatRecords(ChartGroup chartGroup, bool showLegend)
        {
            ChartType chartType = chartGroup.ChartType;

            ChartFormatRecord chartFmtRec = new ChartFormatRecord();
            chartFmtRec.SetIndex(chartGroup.Index);
            if (chartGroup.IsColorVaried)
                chartFmtRec.SetOption();
            chartFmtRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            switch (chartType)
            {
                case ChartType.Bar:

                case ChartType.BarStacked:
                case ChartType.Bar100PercentStacked:
                case ChartType.Bar3DClustered:
                case ChartType.Bar3DStacked:
                case ChartType.Bar3D100PercentStacked:

                case ChartType.Column:
                case ChartType.ColumnStacked:
                case ChartType.Column100PercentStacked:
                case ChartType.Column3D:
                case ChartType.Column3DClustered:
                case ChartType.Column3DStacked:
                case ChartType.Column3D100PercentStacked:
                    {
                        // Overlap and gap width come from the group. SetBarType uses the type and
                        // Has3DShading, and the 3D record is added only when chart.Type is a 3D
                        // type.
                        BarRecord barRecord = new BarRecord(chartGroup.Overlap, chartGroup.GapWidth);
                        barRecord.SetBarType(chartType, chartGroup.Has3DShading);
                        barRecord.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                case ChartType.Line:
                case ChartType.LineStacked:
                case ChartType.Line100PercentStacked:
                case ChartType.LineWithDataMarkers:
                case ChartType.LineStackedWithDataMarkers:
                case ChartType.Line100PercentStackedWithDataMarkers:
                case ChartType.Line3D:
                    {
                        LineRecord lRecord = new LineRecord();
                        lRecord.SetLineType(chartGroup.ChartType);
                        lRecord.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                case ChartType.Pie3D:

                case ChartType.Pie3DExploded:
                    {
                        PieRecord pieRec = new PieRecord(chartGroup);
                        pieRec.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                // Pie-of-pie and bar-of-pie write the BopPop record, plus a custom record for the
                // points moved to the second plot when that list is non-empty.
                case ChartType.PiePie:
                case ChartType.PieBar:
                    {
                        BopPopRecord  bpop=new BopPopRecord(chartGroup);
                        bpop.WriteRecord(stream);

                        if (chartGroup.SecondPlotPoints != null && chartGroup.SecondPlotPoints.Length > 0)
                        {
                            PopPopCustomRecord popPopCustomRec = new PopPopCustomRecord(chartGroup);
                            popPopCustomRec.WriteRecord(stream);
                        }
                        break;
                    }
                case ChartType.Pie:
                case ChartType.PieExploded:
                    {
                        PieRecord pieRec = new PieRecord(chartGroup);
                        pieRec.WriteRecord(stream);
                        break;
                    }
                case ChartType.Scatter:
                case ChartType.ScatterConnectedByCurvesWithDataMarker:
                case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                case ChartType.ScatterConnectedByLinesWithDataMarker:
                case ChartType.ScatterConnectedByLinesWithoutDataMarker:
                    {
                        ScatterRecord scatterRec = new ScatterRecord(chartGroup);
                        scatterRec.WriteRecord(stream);
                        break;
                    }
                case ChartType.Area:
                case ChartType.AreaStacked:
                case ChartType.Area100PercentStacked:
                case ChartType.Area3D:
                case ChartType.Area3DStacked:
                case ChartType.Area3D100PercentStacked:
                    {
                        AreaRecord areaRec = new AreaRecord();
                        areaRec.SetAreaInfo(chartType);
                        areaRec.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                case ChartType.Doughnut:
                case ChartType.DoughnutExploded:
                    {
                        PieRecord pieRec = new PieRecord(chartGroup);
                        pieRec.WriteRecord(stream);
                        break;
                    }
                case ChartType.RadarFilled:
                    {
                        RadarAreaRecord wareaRec = new RadarAreaRecord(chartGroup);
                        wareaRec.WriteRecord(stream);
                        break;
                    }
                case ChartType.Radar:
                case ChartType.RadarWithDataMarkers:
                    {
                        RadarRecord wRec = new RadarRecord(chartGroup);
                        wRec.WriteRecord(stream);
                        break;
                    }
                case ChartType.Surface3D:
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceContour:
                case ChartType.SurfaceContourWireframe:
                    {
                        SurfaceRecord wRec = new SurfaceRecord();
                        wRec.SetSurfaceInfo(chartType, chartGroup);
                        wRec.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                case ChartType.Bubble:
                case ChartType.Bubble3D:
                    {
                        ScatterRecord rec = new ScatterRecord(chartGroup);
                        rec.WriteRecord(stream);
                        break;
                    }
                case ChartType.Cone:
                case ChartType.ConeStacked:
                case ChartType.Cone100PercentStacked:
                case ChartType.ConicalBar:
                case ChartType.ConicalBarStacked:
                case ChartType.ConicalBar100PercentStacked:
                case ChartType.ConicalColumn3D:
                case ChartType.Cylinder:
                case ChartType.CylinderStacked:
                case ChartType.Cylinder100PercentStacked:
                case ChartType.CylindricalBar:
                case ChartType.CylindricalBarStacked:
                case ChartType.CylindricalBar100PercentStacked:
                case ChartType.CylindricalColumn3D:
                case ChartType.Pyramid:
                case ChartType.PyramidStacked:
                case ChartType.Pyramid100PercentStacked:
                case ChartType.PyramidBar:
                case ChartType.PyramidBarStacked:
                case ChartType.PyramidBar100PercentStacked:
                case ChartType.PyramidColumn3D:
                    {
                        // Cone, cylinder and pyramid shapes share the bar record; the gap width
                        // here is read from chart.GapWidth.
                        BarRecord barRecord = new BarRecord(chartGroup.Overlap, chart.GapWidth);
                        barRecord.SetBarType(chartType, chartGroup.Has3DShading);
                        barRecord.WriteRecord(stream);
                        WriteChart3DRecord();
                        break;
                    }
                default:
                    throw new CellsException(ExceptionType.Chart, "Invalid chart type.");
            }
            // When the primary value axis has a display unit, this link record is written in every
            // group's block, on either axis set.
            ChartFormatLinkRecord rec1;//yMult unit
            if (chart.ValueAxis.DisplayUnit != DisplayUnitType.None)
            {
                rec1 = new ChartFormatLinkRecord();
                rec1.SetDisplayUnit();
                rec1.WriteRecord(stream);
            }

            // Legend records go inside the block of the group the caller selected, and only when
            // the chart shows a legend.
            if (chart.ShowLegend && showLegend)
            {
                WriteLegendRecords();
            }
            if (chartGroup.HasUpDownBars)
            {
                WriteDropBarRecords(chartGroup);
            }

            // Leader lines (id 3) are written only for pie types. Series, drop and high-low lines
            // follow with ChartLine ids 2, 0 and 1, each whenever the group has them.
            if (chartGroup.HasLeaderLines && ChartObjUtil.IsPie(chartType))
            {
                WriteChartLine(3, chartGroup.LeaderLines);
            }

            if (chartGroup.HasSeriesLines)
            {
                WriteChartLine(2, chartGroup.SeriesLines);
            }
            if (chartGroup.HasDropLines)
            {
                WriteChartLine(0, chartGroup.DropLines);
            }
            if (chartGroup.HasHiLoLines)
            {
                WriteChartLine(1, chartGroup.HiLoLines);
            }

            // For this list of types, a default series-format block is written; all other types
            // write none.
            switch (chartType)
            {
                case ChartType.DoughnutExploded:
                case ChartType.Radar:
                case ChartType.PieExploded:
                case ChartType.Line:
                case ChartType.LineStacked:
                case ChartType.Line100PercentStacked:
                case ChartType.Scatter:
                case ChartType.ScatterConnectedByCurvesWithDataMarker:
                case ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                case ChartType.ScatterConnectedByLinesWithoutDataMarker:
                case ChartType.Pie3DExploded:
                case ChartType.Bubble3D:

                case ChartType.Cone:
                case ChartType.ConeStacked:
                case ChartType.Cone100PercentStacked:
                case ChartType.ConicalBar:
                case ChartType.ConicalBarStacked:
                case ChartType.ConicalBar100PercentStacked:
                case ChartType.ConicalColumn3D:
                case ChartType.Cylinder:
                case ChartType.CylinderStacked:
                case ChartType.Cylinder100PercentStacked:
                case ChartType.CylindricalBar:
                case ChartType.CylindricalBarStacked:
                case ChartType.CylindricalBar100PercentStacked:
                case ChartType.CylindricalColumn3D:
                case ChartType.Pyramid:
                case ChartType.PyramidStacked:
                case ChartType.Pyramid100PercentStacked:
                case ChartType.PyramidBar:
                case ChartType.PyramidBarStacked:
                case ChartType.PyramidBar100PercentStacked:
                case ChartType.PyramidColumn3D:
                    {
                        this.WritePieLineFormatRecords(chartGroup);
                        break;
                    }
            }

            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// Pairs a ChartLine record with its line format; the type byte selects the kind of line,
        /// as used in WriteChartFormatRecords.
        /// </summary>
        void WriteChartLine(byte type, Line line)
        {
            ChartLineRecord rec = new ChartLineRecord(type);
            rec.WriteRecord(stream);

            LineFormatRecord lineRec = new LineFormatRecord(sheets.Palette);
            lineRec.SetLine(line, false);
            lineRec.WriteRecord(stream);
        }

        /// <summary>
        /// Decides on chart.Type rather than the group's type, so in a mixed chart a group's 3D
        /// record depends on the chart's overall type.
        /// </summary>
        void WriteChart3DRecord()
        {
            if (!ChartObjUtil.Is3D(chart.Type))
                return;
            Chart3DRecord chart3DRec = new Chart3DRecord();
            chart3DRec.SetChart(chart);
            chart3DRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes two DropBar blocks, up bars first and down bars second. Both are built the same
        /// way with the same gap width, so only their order separates up from down bars in the
        /// output. Each holds a line format and an area format, left at defaults when the bars or
        /// their border are absent, and a gel frame when the bars exist.
        /// </summary>
        void WriteDropBarRecords(ChartGroup chartGroup)
        {
            DropBarRecord dropBarRecord = new DropBarRecord(chartGroup.GapWidth);
            dropBarRecord.WriteRecord(stream);

            stream.WriteInt(0x1033);
            DropBars drops = chartGroup.GetInternalUpBars();
            LineFormatRecord lineFormatRecord = new LineFormatRecord(sheets.Palette);
            if (drops != null && drops.GetInternalBorder() != null)
                lineFormatRecord.SetLine(drops.Border, false);
            lineFormatRecord.WriteRecord(stream);

            AreaFormatRecord aread = new AreaFormatRecord(sheets.Palette);
            if (drops != null)
                aread.Area = drops.Area;
            aread.WriteRecord(stream);
            if (drops != null)
                WriteGelFrame(drops.Area, aread.HasGelFrame);

            stream.WriteInt(0x1034);

            dropBarRecord = new DropBarRecord(chartGroup.GapWidth);
            dropBarRecord.WriteRecord(stream);

            stream.WriteInt(0x1033);
            drops = chartGroup.GetInternalDownBars();
            lineFormatRecord = new LineFormatRecord(sheets.Palette);
            if (drops != null)
                lineFormatRecord.SetLine(drops.Border, false);
            lineFormatRecord.WriteRecord(stream);

            aread = new AreaFormatRecord(sheets.Palette);
            if (drops != null)
                aread.Area = drops.Area;
            aread.WriteRecord(stream);
            if (drops != null)
                WriteGelFrame(drops.Area, aread.HasGelFrame);

            stream.WriteInt(0x1034);
        }

        void Write3DBarShapeRecord(ChartType chartType)
        {
            BarShapeRecord rec = new BarShapeRecord();
            rec.Set3DInfo(chartType);
            rec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes a default series-format block: a DataFormat record set from the group's chart
        /// type, the begin word and a bar-shape record for the type. If the group has a DataFormat,
        /// its line, area, pie, series-format and marker records follow, each when present. Without
        /// a DataFormat, the block is closed right after the bar-shape record.
        /// </summary>
        void WritePieLineFormatRecords(ChartGroup cg)
        {
            DataFormatRecord dataFmtRec = new DataFormatRecord();
            dataFmtRec.SetChartDataFormat(cg.ChartType);
            dataFmtRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            Write3DBarShapeRecord(cg.ChartType);

            DataFormat dataFormat = cg.DataFormat;
            if (dataFormat == null)
            {
                stream.WriteInt(0x1034);
                return;
            }
            if (dataFormat.Border != null)
            {
                LineFormatRecord lineFmtRec = new LineFormatRecord(sheets.Palette);
                lineFmtRec.SetLine(dataFormat.Border, false);
                lineFmtRec.WriteRecord(stream);
            }
            if (dataFormat.Area != null)
            {
                AreaFormatRecord areaFmtRec = new AreaFormatRecord(sheets.Palette);
                areaFmtRec.Area = dataFormat.Area;
                areaFmtRec.WriteRecord(stream);
            }
            if (dataFormat.Pie != null)
            {
                PieFormatRecord pieFmtRec = new PieFormatRecord();
                pieFmtRec.SetPie(dataFormat.Pie);
                pieFmtRec.WriteRecord(stream);
            }
            // The series-format record is needed only when smoothing or 3D bubbles are on; its
            // middle flag is always false here.
            if (dataFormat.Smooth || dataFormat.Bubble3D)
            {
                SerfmtRecord serFmtRec = new SerfmtRecord(dataFormat.Smooth, false, dataFormat.Bubble3D);
                serFmtRec.WriteRecord(stream);
            }
            if (dataFormat.Marker != null)
            {
                MarkerFormatRecord markerFmtRec = new MarkerFormatRecord(sheets.Palette);
                markerFmtRec.SetMarker(dataFormat.Marker, 0);
                markerFmtRec.WriteRecord(stream);
            }
            stream.WriteInt(0x1034);
        }
        /// <summary>
        /// Write Legend recofds,then return whether Legend is with shape props.
        /// </summary>
        bool WriteLegendRecords()
        {
            // Uses the legend's internal object and falls back to chart.Legend when none exists
            // yet.
            ChartFrame legendFrame = chart.GetInternalLegend();
			bool legendshapePropsStream = false;
            if (legendFrame == null)
                legendFrame = chart.Legend;

			LegendRecord legendRecord = new LegendRecord();
            if (legendFrame != null)
            {
                legendRecord.SetLegendInfo(chart.GetInternalLegend());
            }

            legendRecord.SetLegendLocation((byte)chart.Legend.Position);
            legendRecord.WriteRecord(stream);
            stream.WriteInt(0x1033);
            Aspose.Cells.Record.PosRecord posRecord ;
            int[] wh = null;
            // A position record is written only for a manually placed or sized legend. The width
            // and height it returns feed the layout checksum below; otherwise they stay null.
            if (chart.GetInternalLegend().IsAutoPos == false || chart.GetInternalLegend().IsAutoSize == false)
            {
                posRecord = new PosRecord(true);
                wh = posRecord.SetLegend(chart.Legend);
                posRecord.WriteRecord(stream);
            }

            // The legend's text block: text record, begin word, an edge position record, font, AL
            // record and end word. SetLegned's five return values are reused for the text-property
            // stream.
            TextRecord txtRec = new TextRecord();
            int[] cjText =  txtRec.SetLegned(chart.Legend);
            txtRec.WriteRecord(stream);

            stream.WriteInt(0x1033);

            posRecord = new PosRecord(false);//EDGE
            posRecord.WriteRecord(stream);

            Font font = chart.Legend.GetDisplayFont();

            WriteFontX(font, chart.Legend.FontIndex, 0, null);

            ALRecord alRec = new ALRecord();
            alRec.SetALInfo();
            alRec.WriteRecord(stream);
			stream.WriteInt(0x1034);
            bool needPropEnd2 = false;
            bool needPropEnd3 = false;
            // A non-automatic legend gets a frame block. If it has shape properties, they go
            // inside three nested Record0852 openers: 5 (closed after the legend), 9 (closed
            // before the legend's end word) and 7 (closed right after the shape-property record).
            // needPropEnd2 and needPropEnd3 record which closers are still owed.
            if (!chart.GetInternalLegend().IsAuto)
            {
                FrameRecord fRecord;
                if (legendFrame.IsAutoSize)
                {
                    fRecord = new FrameRecord(3);
                }
                else
                {
                    fRecord = new FrameRecord(2);
                }
				fRecord.SetFrame(legendFrame);
				fRecord.WriteRecord(stream);
				stream.WriteInt(0x1033);
				LineFormatRecord lineFormatRecord = new LineFormatRecord(sheets.Palette);
				lineFormatRecord.SetLine(legendFrame.Border, false);
                lineFormatRecord.WriteRecord(stream);
                WriteAreaFormat(legendFrame.Area);
                if (legendFrame.ShapePropsStream != null)
                {
                    if (!StartAxisGroupBlock)
                    {
                        Record0852 r02 = new Record0852();
                        r02.Set(0, 0, 0, 0);
                        r02.WriteRecord(stream);
                        StartAxisGroupBlock = true;
                    }

                    Record0852 r2 = new Record0852();
                    r2.Set(5, 0, 0, 0);
                    r2.WriteRecord(stream);
                    needPropEnd3 = true;

                    r2 = new Record0852();
                    r2.Set(9, 1, 0, 0);
                    r2.WriteRecord(stream);
                    needPropEnd2 = true;

                    r2 = new Record0852();
                    r2.Set(7, 0, 0, 0);
                    r2.WriteRecord(stream);

                    ShapePropsStreamRecord shapePropsStreamRecord = new ShapePropsStreamRecord();
                    shapePropsStreamRecord.SetShapePropsStream(legendFrame.ShapePropsStream);
                    shapePropsStreamRecord.WriteRecord(stream);

                    Record0853 r3 = new Record0853();
                    r3.Set(7, 0, 0, 0);
                    r3.WriteRecord(stream);
                    legendshapePropsStream = true;
                }
                stream.WriteInt(0x1034);
            }
            bool needPropStream = false;
			Legend legend = chart.Legend;
			if (legend.CrtLayout12 != null || legend.TextPropsStream != null
                || legend.CrtMlFrt != null)
                needPropStream = true;
			// Layout, text-property or CrtMlFrt data also need the group opener and the 5 and 9
			// openers. They are written here only if the frame block did not already write them,
			// so each is opened once.
			if (needPropStream)
			{
				if (!StartAxisGroupBlock)
				{
					Record0852 r02 = new Record0852();
					r02.Set(0, 0, 0, 0);
					r02.WriteRecord(stream);
					StartAxisGroupBlock = true;
				}

				if (!needPropEnd2 && !needPropEnd3)
				{
					Record0852 r2 = new Record0852();
					r2.Set(5, 0, 0, 0);
					r2.WriteRecord(stream);
					needPropEnd3 = true;

					r2 = new Record0852();
					r2.Set(9, 1, 0, 0);
					r2.WriteRecord(stream);
					needPropEnd2 = true;
					legendshapePropsStream = true;

				}

				if (legend.CrtLayout12 != null)
				{
					// The value at offset 12 of the stored layout is recomputed with Checksum,
					// then the record is framed with the same 4-byte header used for titles.
					int cs = Checksum(legend, wh);
					Array.Copy(BitConverter.GetBytes(cs), 0, legend.CrtLayout12, 12, 4);
					int size = legend.CrtLayout12.Length;
					byte[] xmlBuf1 = new byte[size + 4];
					xmlBuf1[0] = 0x9D;
					xmlBuf1[1] = 0x08;
					Array.Copy(BitConverter.GetBytes(size), 0, xmlBuf1, 2, 2);
					Array.Copy(legend.CrtLayout12, 0, xmlBuf1, 4, size);
					stream.WriteData(xmlBuf1);
				}

                
				// The text-property stream is written only when the legend also has a display
				// font, with the same 4-byte header.
				if (legend.TextPropsStream != null && font != null)
				{
					MsoCrc32 msocrc_32 = new MsoCrc32();
					byte[] cacheStream = ChartsWriter.CreateTextPropStream(font,cjText[0],cjText[1],cjText[2],cjText[3],cjText[4]);
					msocrc_32.Update(cacheStream);

					int size = legend.TextPropsStream.Length;
					byte[] stream1 = new byte[size + 4];
					stream1[0] = 0xA5;
					stream1[1] = 0x08;
					Array.Copy(BitConverter.GetBytes(size), 0, stream1, 2, 2);
					Array.Copy(legend.TextPropsStream, 0, stream1, 4, size);
					stream.WriteData(stream1);
				}
				if (legend.CrtMlFrt != null)
				{
					int size = legend.CrtMlFrt.Length;
					byte[] stream1 = new byte[size + 4];
					stream1[0] = 0x9E;
					stream1[1] = 0x08;
					Array.Copy(BitConverter.GetBytes(size), 0, stream1, 2, 2);
					Array.Copy(legend.CrtMlFrt, 0, stream1, 4, size);

					stream.WriteData(stream1);
				}
			}
			// The 9 block closes inside the legend's begin/end pair and the 5 block after it, the
			// reverse of the order they were opened.
			if (needPropEnd2)
			{
				Record0853 r3 = new Record0853();
				r3.Set(9, 0, 0, 0);
				r3.WriteRecord(stream);
			}
            stream.WriteInt(0x1034);


            if (needPropEnd3)
			{
				Record0853 r3 = new Record0853();
				r3.Set(5, 0, 0, 0);
				r3.WriteRecord(stream);
			}

            // True when the legend wrote shape or property data under the 5 and 9 openers.
            return legendshapePropsStream;
        }

        /// <summary>
        /// XORs the legend's position, its size converted from points at UnitHelper.DPI (adding 0.5
        /// and truncating), and one bit for each of the three auto flags. For example, x 100 and y
        /// 200 give 100 ^ 200 = 172. At a DPI of 96, a width of 72 points becomes 96. With all
        /// three auto flags set, bit 0 flips three times, so it ends up flipped once.
        /// </summary>
        int Checksum(Legend legend, int[] wh)
        {
            int ck = legend.GetInternalX4000() ^ legend.GetInternalY4000();
            int cx = 0, cy = 0;
            if (wh != null)
            {
                cx = (int)(wh[0] * UnitHelper.DPI / 72.0f + 0.5);
                cy = (int)(wh[1] * UnitHelper.DPI / 72.0f + 0.5);
            }

            ck ^= cx;
            ck ^= cy;
            ck ^= legend.IsAutoXPos ? 1 : 0;
            ck ^= legend.IsAutoYPos ? 1 : 0;
            ck ^= legend.IsAutoSize ? 1 : 0;
            return ck;
        }
        /// <summary>
        /// Writes a frame block: FrameRecord type 3 for auto size and 2 otherwise, then the begin
        /// word, line format, area format and, when present, the shape-property stream between
        /// Record0852 (7,1) and Record0853 (7). For a title frame (drawingTickLabels true), the
        /// Record0852 (2,4) opener is also written, which WriteTitleRecords relies on and later
        /// closes. Returns whether shape properties were written.
        /// </summary>
        internal bool WriteFrameRecords(ChartFrame chartFrame, bool drawingTickLabels)
        {
            bool hasShapePropsStream = false;
            FrameRecord fRecord;
            if (chartFrame.IsAutoSize)
            {
                fRecord = new FrameRecord(3);
            }
            else
            {
                fRecord = new FrameRecord(2);
            }
            fRecord.SetFrame(chartFrame);
            fRecord.WriteRecord(stream);

            stream.WriteInt(0x1033);
            LineFormatRecord lineFormatRecord = new LineFormatRecord(sheets.Palette);
            lineFormatRecord.SetLine(chartFrame.Border, drawingTickLabels);
            lineFormatRecord.WriteRecord(stream);

            WriteAreaFormat(chartFrame.Area);

            if (chartFrame.ShapePropsStream != null)
            {
                if (drawingTickLabels)
                {
                    Record0852 r2 = new Record0852();
                    r2.Set(2, 4, 0, 0);
                    r2.WriteRecord(stream);
                }

                Record0852 r3 = new Record0852();
                r3.Set(7, 1, 0, 0);
                r3.WriteRecord(stream);

                ShapePropsStreamRecord shapePropsStreamRecord = new ShapePropsStreamRecord();
                shapePropsStreamRecord.SetShapePropsStream(chartFrame.ShapePropsStream);
                shapePropsStreamRecord.WriteRecord(stream);

                Record0853 r4 = new Record0853();
                r4.Set(7, 0, 0, 0);
                r4.WriteRecord(stream);
                hasShapePropsStream = true;
            }
            stream.WriteInt(0x1034);
            return hasShapePropsStream;
        }
    }

	#endregion
}
