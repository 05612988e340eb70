/*
 * Writes each series of a chart, with its trendlines and error bars, as nested records to a binary
 * output stream. It also builds a list of CellsSeries entries that follows the order in which
 * series-like items are written. WriteNseries is the entry point: plain series come first, then
 * trendlines sorted by FileRelativeIndex, then error bars, and finally a ShtpRopsRecord. Error bar
 * and trendline records take their own series numbers from positions in that list. WriteDataLabels
 * and WriteFrameRecords are separate entry points that reuse the same numbering, in which
 * trendlines follow the plain series. All methods share the stream, sheet collection, chart, sheet
 * index and ChartsWriter given to the constructor, and nested groups are bracketed by writing the
 * int 0x1043 before them and a matching 0x1044 after.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Record;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Font = Aspose.Cells.Font;
using Type = System.Type;
using Array = System.Array;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Writes Nseries.
    /// </summary>
    internal class NSeriesWriter
    {
        #region tag_Fields
        /// <summary>
        /// Output for every record this class writes; WriteNseries also reads the current position
        /// from it for the ShtpRopsRecord.
        /// </summary>
        [CXXRawPointerMember]
        private DataOutStream stream;
        /// <summary>
        /// Supplies the Palette that every line, area and marker format record is built with, and
        /// is passed to ALRecord when writing links.
        /// </summary>
        [CXXRawPointerMember]
        private WorksheetCollection sheets;
        [CXXRawPointerMember]
        private Chart chart;

        /// <summary>
        /// Passed to the ALRecord writers for series and error bar links.
        /// </summary>
        int sheetIndex;
        /// <summary>
        /// Read for SaveOptions.SaveFormat when positioning data labels, and has
        /// StartWorksheetBlock set in WriteDataFormatRecords.
        /// </summary>
        [CXXRawPointerMember]
        ChartsWriter _chartWriter;


        #endregion

        #region tag_Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">Base stream.</param>
        /// <param name="sheets">Sheets including chart.</param>
        /// <param name="sheetIndex">The index of the sheet in Workbook.</param>
        /// <param name="chart">The working chart.</param>
        internal NSeriesWriter(DataOutStream stream, WorksheetCollection sheets, int sheetIndex, Chart chart, ChartsWriter chartWriter)
        {
            // Arguments are stored without checks, so a null argument only shows up when a writer
            // method first uses it.
            this.stream = stream;
            this.sheets = sheets;
            this.chart = chart;
            this.sheetIndex = sheetIndex;

            _chartWriter = chartWriter;
        }

        #endregion

        /// <summary>
        /// Writes AreaFormat records, if needed.
        /// </summary>
        /// <param name="area">An <see cref="Area"/> to be written.</param>
        private void WriteAreaFormat(Area area, bool hasShapePropsSteam)
        {
            // A null area writes nothing, not even a GelFrame.
            if (area == null) return;
            AreaFormatRecord areaFormat = new AreaFormatRecord(sheets.Palette);
            areaFormat.Area = area;
            areaFormat.WriteRecord(this.stream);

            // The GelFrame is written directly after the AreaFormat record it belongs to.
            this.WriteGelFrame(areaFormat, hasShapePropsSteam);
        }

        /// <summary>
        /// Returns the GelFrame that was written, or null when none was. A fill effect takes
        /// precedence: it writes a GelFrame from the fill format and, for texture fills, a PICF
        /// record as well. Without a fill effect, a solid GelFrame is written only when HasGelFrame
        /// is set.
        /// </summary>
        private GelFrameRecord WriteGelFrame(AreaFormatRecord areaFormat, bool hasShapePropsSteam)
        {
            GelFrameRecord gelRecord = null;
            if (areaFormat == null)
                return null;
            if (areaFormat.Area.HasFillEffect)
            {
                FillFormat fillFomat = areaFormat.Area.FillFormat;
                gelRecord = new GelFrameRecord();
                gelRecord.SetGelFrame(fillFomat);

                // The stored gel stream replaces the computed data only when a shape-properties
                // stream exists and the stored bytes are longer than the record just built. The
                // bytes are copied, so the record does not hold the area's own array.
                if (hasShapePropsSteam && areaFormat.Area.GelFrameStream != null && areaFormat.Area.GelFrameStream.Length > gelRecord.Length)
                {
                    byte[] data = new byte[areaFormat.Area.GelFrameStream.Length];
                    Array.Copy(areaFormat.Area.GelFrameStream, 0, data, 0, areaFormat.Area.GelFrameStream.Length);
                    gelRecord.SetData(data);
                }
                gelRecord.WriteRecord(this.stream);

                PicFormatOption picFormatOption = null;
                // Only texture fills supply a picture format option, so for any other fill type
                // the PICF group below is skipped.
                if (fillFomat.FillType == FillType.Texture)
                {
                    picFormatOption = fillFomat.TextureFill.GetInternalPicFormatOption();
                }
                if (picFormatOption != null)
                {
                    // The PICF record is placed inside its own 0x1043/0x1044 pair, directly after
                    // the GelFrame.
                    this.stream.WriteInt(0x1043);
                    PICFRecord record = new PICFRecord(picFormatOption);
                    record.WriteRecord(this.stream);
                    this.stream.WriteInt(0x1044);
                }

            }
            else if (areaFormat.HasGelFrame)
            {
                // With no fill effect, the GelFrame is built from the area's solid settings.
                gelRecord = new GelFrameRecord();
                gelRecord.SetSolid(areaFormat.Area);
                gelRecord.WriteRecord(this.stream);
            }
            return gelRecord;
        }

        /// <summary>
        /// Writes the FontX reference for a text object, followed by a runs record when
        /// per-character formatting exists. A non-null font overrides the given index. When the
        /// font is null and the index is -1, nothing is written at all.
        /// </summary>
        private void WriteFontX(Font font, int fontIndex, int textLength, ArrayList charsList)
        {
            if (font == null && fontIndex == -1)
                return;
            if (font != null)
                fontIndex = font.FontIndex;

            if (charsList != null && charsList.Count > 0)
            {
                ALRunsRecord ro = new ALRunsRecord();
                // A result of -1 means FontX keeps fontIndex and the runs record follows it. Any
                // other result replaces the font index, and no runs record is written.
                int findex = ro.SetTextFormatting(textLength, fontIndex, charsList);
                if (findex == -1)
                {
                    FontxRecord fo = new FontxRecord(fontIndex);
                    fo.WriteRecord(this.stream);
                    ro.WriteRecord(this.stream);
                }
                else
                {
                    FontxRecord fo = new FontxRecord(findex);
                    fo.WriteRecord(this.stream);
                }
            }
            else
            {
                // Without a character list, only the font reference is written.
                FontxRecord fo = new FontxRecord(fontIndex);
                fo.WriteRecord(this.stream);
            }

        }




        /// <summary>
        /// Writes N(Index) Series.
        /// </summary>
        internal ArrayList WriteNseries()
        {
            // Positions in this list become series numbers later. Entries 0 to Count-1 are the
            // plain series (type 0), then come trendlines, then error bars.
            ArrayList list = new ArrayList();

            // Plain series are written first, so each list position equals the series' position in
            // NSeries.
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                this.WriteSeriesRecords(chart.NSeries[i], i);
                list.Add(new CellsSeries(chart.NSeries[i], 0));
            }
            // Trendlines are only collected in this loop. They are written in one pass afterwards,
            // once all of them are sorted.
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                Series s = chart.NSeries[i];
                if (s.GetInternalTrendlines() != null && s.GetInternalTrendlines().Count > 0)
                {
                    this.GatherTrndlines(s, i, list, chart.NSeries.Count);
                }
            }
            // The series count is passed as the start index, so WriteTrendlines skips the
            // plain-series entries.
            this.WriteTrendlines(list, chart.NSeries.Count);

            // Error bars follow all trendlines. For each series the Y bar is written before the X
            // bar, and each written bar takes list.Count at that moment as its own number.
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                Series s = chart.NSeries[i];
                WriteErrorBars(s.GetInternalYErrorBar(), i, list);
                WriteErrorBars(s.GetInternalXErrorBar(), i, list);
            }
            // The stream position is captured before the record is written, and the record is kept
            // on the chart.
            ShtpRopsRecord record = new ShtpRopsRecord(chart);
            record.StartPosition = stream.GetCurStreamPos();
            record.WriteRecord(stream);
            chart.ShtpRopsRecord = record;

            return list;
        }

        /// <summary>
        /// Writes one error bar as zero, one or two series blocks, each of which adds a list entry.
        /// A non-custom bar showing Both is split into a Plus block and then a Minus block; its
        /// display type is switched temporarily so each block carries one side, then set back to
        /// Both. A custom bar writes one block for each side that has value data. For example, only
        /// PlusValueParseData set gives a single Plus block, and neither set writes nothing.
        /// </summary>
        internal void WriteErrorBars(ErrorBar errorBar, int seriesIndex, ArrayList list)
        {
            // A null bar or a None display writes nothing and leaves the list unchanged.
            if (errorBar == null || errorBar.DisplayType == ErrorBarDisplayType.None)
                return;
            if (errorBar.Type != ErrorBarType.Custom)
            {
                if (errorBar.DisplayType == ErrorBarDisplayType.Both)
                {
                    errorBar.SetInternalDisplayType(ErrorBarDisplayType.Plus);
                    WriteErrorBarRecords(errorBar, sheets.Palette, seriesIndex, null, list.Count);
                    AddSeriesRecords(errorBar, 2, true, list);

                    errorBar.SetInternalDisplayType(ErrorBarDisplayType.Minus);
                    WriteErrorBarRecords(errorBar, sheets.Palette, seriesIndex, null, list.Count);
                    AddSeriesRecords(errorBar, 2, false, list);
                    errorBar.SetInternalDisplayType(ErrorBarDisplayType.Both);
                }
                else
                {
                    WriteErrorBarRecords(errorBar, sheets.Palette, seriesIndex, null, list.Count);
                    AddSeriesRecords(errorBar, 2, errorBar.DisplayType == ErrorBarDisplayType.Plus, list);
                }
            }
            else
            {
                // The display type is saved so that the temporary Plus/Minus settings below can be
                // undone.
                ErrorBarDisplayType displayType = errorBar.DisplayType;
                if (errorBar.PlusValueParseData != null)
                {
                    errorBar.SetInternalDisplayType(ErrorBarDisplayType.Plus);
                    WriteErrorBarRecords(errorBar, sheets.Palette, seriesIndex, errorBar.PlusValueParseData, list.Count);
                    AddSeriesRecords(errorBar, 2, true, list);
                }
                if (errorBar.MinusValueParseData != null)
                {
                    errorBar.SetInternalDisplayType(ErrorBarDisplayType.Minus);
                    WriteErrorBarRecords(errorBar, sheets.Palette, seriesIndex, errorBar.MinusValueParseData, list.Count);
                    AddSeriesRecords(errorBar, 2, false, list);
                }
                errorBar.SetInternalDisplayType(displayType);
            }
        }




        /// <summary>
        /// Writes the series block for one side of an error bar. Given chart data replaces the
        /// second of the four AL links; the others carry only their index. curIndex becomes the
        /// bar's own number in the DataFormat record, and index + 1 is written to SerParent, so a
        /// bar on series 0 names parent 1.
        /// </summary>
        internal void WriteErrorBarRecords(ErrorBar errorBar, Palette palette, int index, ChartData chartData, int curIndex)
        {
            SeriesRecord series = new SeriesRecord();
            series.SetErrorBar(errorBar);
            series.WriteRecord(this.stream);

            // This outer group is closed by the final 0x1044. The format records sit in an inner
            // pair that opens after the DataFormat record.
            this.stream.WriteInt(0x1043);
            for (int i = 0; i < 4; i++)
            {
                ALRecord al = new ALRecord();
                if (i == 1 && chartData != null)
                {
                    al.WriteALInfoValue(1, chartData, this.sheetIndex, this.stream, 0);
                }
                else
                {
                    al.SetIndex(i);
                    al.WriteRecord(this.stream);
                }
            }

            DataFormatRecord format = new DataFormatRecord();
            format.SetErrorBar(curIndex);
            format.WriteRecord(this.stream);

            this.stream.WriteInt(0x1043);

            BarShapeRecord rec0859 = new BarShapeRecord();
            rec0859.WriteRecord(this.stream);

            LineFormatRecord line = new LineFormatRecord(palette);
            // An automatic error bar keeps the default line format.
            if (!errorBar.IsAuto)
                line.SetLine(errorBar, false);
            line.WriteRecord(this.stream);

            // Area, pie and marker formats are written with default values only.
            AreaFormatRecord area = new AreaFormatRecord(palette);
            area.WriteRecord(this.stream);

            PieFormatRecord pie = new PieFormatRecord();
            pie.WriteRecord(this.stream);

            MarkerFormatRecord marker = new MarkerFormatRecord(palette);
            marker.WriteRecord(this.stream);

            this.stream.WriteInt(0x1044);

            // The parent number is one-based: the series at list position 2 is written as 3.
            SerParentRecord serPrnt = new SerParentRecord();
            serPrnt.SetIndex((ushort)(index + 1));
            serPrnt.WriteRecord(this.stream);

            SerAuxErrBarRecord serAuxEB = new SerAuxErrBarRecord();
            serAuxEB.SetErrorBar(errorBar);
            serAuxEB.WriteRecord(this.stream);

            this.stream.WriteInt(0x1044);
        }



        /// <summary>
        /// Appends a list entry for a series-like item. Error bars use type 2, with isPlus telling
        /// which side the written block carries.
        /// </summary>
        private void AddSeriesRecords(Object obj, byte type, bool isPlus, ArrayList list)
        {
            CellsSeries series = new CellsSeries(obj, type);
            series.IsPlus = isPlus;
            list.Add(series);
        }

        /// <summary>
        /// The series record comes first, then the opening 0x1043 and the AL links.
        /// WriteDataFormatRecords then writes the rest of the block, including this 0x1043's
        /// closing 0x1044.
        /// </summary>
        private void WriteSeriesRecords(Series series, int index)
        {
            WriteSeries(series);
            stream.WriteInt(0x1043);
            ALRecord al = new ALRecord();
            al.WriteALs(chart, series, sheets, sheetIndex, stream);
            WriteDataFormatRecords(series, index, series.SeriesIndex, series.Type);
        }

        /// <summary>
        /// The record is filled from the series and its chart type.
        /// </summary>
        private void WriteSeries(Series s)
        {
            SeriesRecord series = new SeriesRecord();
            series.SetSeriesData(s, s.Type);
            series.WriteRecord(this.stream);
        }


        /// <summary>
        /// Writes data labels in two passes. First, for each series, the point labels and then the
        /// series-level labels. Second, the trendline labels, numbered after all series: with three
        /// series, trendline labels get 3, 4, and so on across series in order.
        /// </summary>
        internal void WriteDataLabels(Chart chart)
        {
            int index;
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                Series series = chart.NSeries[i];

                if (series.GetInternalPoints() != null)
                {
                    for (int j = 0; j < series.Points.CountOfPointObjects; j++)
                    {
                        ChartPoint point = series.Points.GetPointByIndex(j);
                        // A point's labels are written when they have content or are marked
                        // deleted, so a deletion is also recorded.
                        if ((point.GetInternalDataLabels() != null) &&
                            (point.GetInternalDataLabels().HasDataLabels || point.GetInternalDataLabels().IsDeleted == true))
                        {
                            WriteDataLabels(point.GetInternalDataLabels(), i, point.Index);
                        }
                    }
                }

                if (series.dataLabels == null || !series.dataLabels.HasDataLabels)
                    continue;
                // 65535 is passed in place of a point index for series-level labels.
                WriteDataLabels(series.dataLabels, i, 65535);

            }

            // Trendline numbering starts at the series count, the first position after the plain
            // series in WriteNseries's list.
            index = chart.NSeries.Count;
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                Series series = chart.NSeries[i];

                if (series.GetInternalTrendlines() == null || series.TrendLines.Count == 0)
                    continue;

                for (int j = 0; j < series.TrendLines.Count; j++)
                {
                    Trendline line = series.TrendLines[j];
                    if (line.GetInternalDataLabels() != null)
                    {
                        WriteDataLabels(line.DataLabels, index, 65535);
                    }

                    // The number advances for every trendline, whether or not it has labels.
                    index++;
                }
            }


        }

        /// <summary>
        /// Writes the series' DataFormat group, its points, a chart format reference and legend
        /// entries, then closes the group opened in WriteSeriesRecords. With more than one chart
        /// group, markers use the series' index inside its group. bValue forces line, area and
        /// marker records (falling back to group defaults) when the series has a non-auto data
        /// format or referenced labels, or when the group format is non-auto and the series has a
        /// marker.
        /// </summary>
        internal void WriteDataFormatRecords(Series series, int index, int seriesNumber, ChartType chartType)
        {
            int tempIndex = index;
            if (chart.chartGroups.Count > 1)
            {
                tempIndex = series.IndexInChartGroup;
            }

            // 65535 as the point index makes this the format for the whole series.
            this.WriteDataFormat(65535, index, seriesNumber, series.GetInternalDataFormat() != null && series.DataFormat.XL4iss);
            stream.WriteInt(0x1043);

            #region Data Format

            {
                // The bar shape is set only for 3-D bar types; otherwise defaults are written.
                BarShapeRecord shapeRecord = new BarShapeRecord();
                if (ChartObjUtil.IsBar3DShape(series.Type))
                {
                    shapeRecord.SetBarShape(series.Bar3DShapeType);
                }
                shapeRecord.WriteRecord(this.stream);
            }

            bool bValue = (series.GetInternalDataFormat() != null && !series.DataFormat.IsAuto);
            bValue = bValue || (series.GetRefDataLabels() != null);
            if (series.ChartGroup.DataFormat != null && !series.ChartGroup.DataFormat.IsAuto)
            {
                if (!bValue)
                {
                    bValue = (series.GetInternalMarker() != null);
                }
            }

            // The group border is used only when bValue is set. If neither line exists and bValue
            // is false, no LineFormat is written.
            Line line = series.GetInternalLine();
            if (line == null && bValue)
            {
                line = series.ChartGroup.GetInternalBorder();
            }
            LineFormatRecord lineFormatRecord = null;
            if (line != null || bValue)
            {
                lineFormatRecord = new LineFormatRecord(sheets.Palette);
                if (line != null)
                {
                    lineFormatRecord.SetLine(line, index);
                }
                lineFormatRecord.WriteRecord(this.stream);
            }

            Area area = series.GetInternalArea();
            if (area == null && bValue)
            {
                area = series.ChartGroup.GetInternalArea();
            }
            AreaFormatRecord areaFormat = null;
            // When bValue is set but no area exists, a default AreaFormat is written, and its
            // GelFrame is later skipped because area is still null.
            if (area != null || bValue)
            {
                areaFormat = new AreaFormatRecord(sheets.Palette);
                if (area != null)
                {
                    areaFormat.Area = area;
                }
                areaFormat.WriteRecord(this.stream);
            }

            PieFormatRecord pieFormat = new PieFormatRecord();
            if (series.ChartGroup.GetInternalChartPie() != null)
            {
                pieFormat.SetPie(series.ChartGroup.GetInternalChartPie());
            }
            pieFormat.WriteRecord(this.stream);

            // SerFmt is written only when smoothing, shadow or 3-D is on.
            if (series.Smooth || series.Has3DEffect || series.Shadow)
            {
                SerfmtRecord record = new SerfmtRecord(series.Smooth, series.Shadow, series.Has3DEffect);
                record.WriteRecord(this.stream);
            }

            bool hasShapePropsSteam = false;
            if (series.GetInternalDataFormat() != null && series.GetInternalDataFormat().ShapePropsStream != null)
            {
                hasShapePropsSteam = true;
            }
            GelFrameRecord gel = null;
            // Here the GelFrame comes after the pie and SerFmt records, not directly after
            // AreaFormat.
            if (area != null)
            {
                gel = this.WriteGelFrame(areaFormat, hasShapePropsSteam);
            }

            {
                Marker marker = series.GetInternalMarker();
                if (marker == null && bValue)
                {
                    marker = series.ChartGroup.GetInternalMarker();
                }
                MarkerFormatRecord markerFormat = null;
                if (marker != null || bValue)
                {
                    markerFormat = new MarkerFormatRecord(sheets.Palette);
                    if (marker != null)
                    {
                        markerFormat.SetMarker(marker, tempIndex);
                    }
                    markerFormat.WriteRecord(this.stream);
                    markerFormat = null;
                }
            }


            // The AttachedLabel record is written only for referenced labels flagged
            // HasAttachedLabel.
            if (series.GetRefDataLabels() != null && series.GetRefDataLabels().HasAttachedLabel)
            {
                AttachedLabelRecord atl = new AttachedLabelRecord();
                atl.SetLabel(series.GetRefDataLabels());
                atl.WriteRecord(this.stream);
            }

            // b records that a 0x000C Record0852 was opened, so its closing Record0853 is written
            // before the final 0x1044.
            bool b = false;
            if (hasShapePropsSteam)
            {
                DataFormat dataFormat = series.GetInternalDataFormat();
                b = true;

                // The extra 0x000D record is written only for the first series of a multi-series
                // chart, only when the chart area has no shape-props stream and a GelFrame was
                // written. It also sets StartWorksheetBlock on the chart writer.
                if (chart.ChartArea.ShapePropsStream == null && gel != null)
                {
                    if (chart.NSeries.Count > 1 && index == 0)
                    {
                        _chartWriter.StartWorksheetBlock = true;
                        Record0852 record = new Record0852();
                        record.Set(0x000D, 0, index, 0);
                        record.WriteRecord(this.stream);
                    }
                }

                // The 0x000C record stays open until the end of the method, so it encloses the
                // points and legend entries. The 0x000E record below is closed right after the XML
                // chains.
                Record0852 rec1 = new Record0852();
                rec1.Set(0x000C, 0, index, 0);
                rec1.WriteRecord(this.stream);

                Record0852 rec2 = new Record0852();
                rec2.Set(0x000E, index, 65535, 0);
                rec2.WriteRecord(this.stream);

                ShapePropsStreamRecord props = new ShapePropsStreamRecord();
                props.SetShapePropsStream(dataFormat.ShapePropsStream);
                props.WriteRecord(this.stream);

                if (dataFormat.XmlChains != null)
                {
                    for (int i = 0; i < dataFormat.XmlChains.Count; i++)
                    {
                        CrtMlFrtRecord rec = new CrtMlFrtRecord();
                        rec.SetChain((byte[])dataFormat.XmlChains[i]);
                        rec.WriteRecord(this.stream);
                    }
                }

                Record0853 rec3 = new Record0853();
                rec3.Set(0x000E, 0, 0, 0);
                rec3.WriteRecord(this.stream);
            }
            // Closes the 0x1043 that opened the format group after DataFormat.
            stream.WriteInt(0x1044);
            #endregion

            // Points with their own formatting are written after the series format group.
            if (series.GetInternalPoints() != null && series.GetInternalPoints().CountOfPointObjects > 0)
            {
                WriteChartPoints(series, index, chartType);
            }

            // Three shorts are written inline: 0x1045, 2, and the series' ChartFormatId.
            stream.WriteShort(0x1045);
            stream.WriteShort(0x0002);
            stream.WriteShort((short)series.ChartFormatId);

            if (chart.GetInternalLegend() != null && chart.GetInternalLegend().GetInternalLegendEntries() != null)
            {
                if (chart.Legend.LegendEntries.Count != 0)
                {
                    // Because cells propertys support a lot of propertys  for legend entries,including hidden,background ,foreground and so on.
                    LegendEntryCollection leCollection = chart.Legend.LegendEntries;
                    // For pie, doughnut or surface types, or a single color-varied series, all
                    // legend entries are written once, under the series at index 0, each with its
                    // own Index. Otherwise only this series' entry is written, with 65535, and
                    // only when it is deleted or has its own font.
                    if ((ChartObjUtil.IsPie(series.Type) == true ||
                         ChartObjUtil.IsDoughnut(series.Type) == true ||
                         ChartObjUtil.IsSurface(series.Type) == true)
                         ||
                        (chart.NSeries.Count == 1 && series.IsColorVaried == true))
                    {
                        if (index == 0)
                        {
                            foreach (LegendEntry cle in leCollection)
                            {
                                WriteLegendEntry(cle, cle.Index);
                            }
                        }
                    }
                    else
                    {
                        LegendEntry le = leCollection.GetLegendEntry(index);

                        if (le != null)
                        {
                            if (le.IsDeleted == true || le.GetInternalTextFont() != null)
                            {
                                WriteLegendEntry(le, 65535);
                            }
                        }
                    }
                }

            }


            if (b)
            {
                Record0853 rec = new Record0853();
                rec.Set(12, 0, 0, 0);
                rec.WriteRecord(this.stream);
            }

            // Closes the group opened in WriteSeriesRecords.
            stream.WriteInt(0x1044);




        }

        /// <summary>
        /// A deleted entry writes only the LegendXn record. Otherwise a text group follows, with a
        /// nested group holding position, font reference and link.
        /// </summary>
        private void WriteLegendEntry(LegendEntry legendEntry, int index)
        {
            LegendXnRecord lexn = new LegendXnRecord(legendEntry.IsDeleted, index);
            lexn.WriteRecord(this.stream);

            if (legendEntry.IsDeleted)
            {
                return;
            }

            stream.WriteInt(0x1043);

            TextRecord text0850 = new TextRecord();
            text0850.SetFont(legendEntry.Font);
            text0850.SetBackgroud(legendEntry.BackgroundMode);
            text0850.WriteRecord(this.stream);

            stream.WriteInt(0x1043);
            PosRecord pos = new PosRecord(false);
            pos.WriteRecord(this.stream);

            // The entry's own font wins; otherwise its FontIndex is used, and no runs are written.
            this.WriteFontX(legendEntry.GetInternalTextFont(), legendEntry.FontIndex, 0, null);

            ALRecord al = new ALRecord();
            al.SetALInfo();
            al.WriteRecord(this.stream);

            stream.WriteInt(0x1044);

            stream.WriteInt(0x1044);


        }

        /// <summary>
        /// Writes a DataFormat group for each point that is not automatic, carrying the point's
        /// Index and the series index. Unlike the series path, line, pie and marker records are
        /// always written here; the area record is written only when the point has one.
        /// </summary>
        private void WriteChartPoints(Series series, int index, ChartType chartType)
        {
            ChartPointCollection chartPoints = series.GetInternalPoints();

            for (int i = 0; i < series.GetInternalPoints().CountOfPointObjects; i++)
            {
                ChartPoint chartPoint = chartPoints.GetPointByIndex(i);
                if (chartPoint.IsAuto) continue;

                this.WriteDataFormat(chartPoint.Index, index, index, chartPoint.DataFormat.XL4iss);
                stream.WriteInt(0x1043);

                BarShapeRecord shapeRecord = new BarShapeRecord();
                // The bar shape's 3-D settings come from the series type, not from the point.
                shapeRecord.Set3DInfo(series.GetInternalType());
                shapeRecord.WriteRecord(this.stream);

                LineFormatRecord lineFormatRecord;
                lineFormatRecord = new LineFormatRecord(sheets.Palette);
                // The point's own border fills the line record without any fallback.
                lineFormatRecord.SetLine(chartPoint.Border, false);
                lineFormatRecord.WriteRecord(this.stream);

                bool hasShapePropsSteam = false;
                if (chartPoint.GetInternalDataFormat() != null && chartPoint.GetInternalDataFormat().ShapePropsStream != null)
                {
                    hasShapePropsSteam = true;
                }
                this.WriteAreaFormat(chartPoint.Area, hasShapePropsSteam);

                PieFormatRecord pieFormat = new PieFormatRecord();
                if (chartPoint.GetInternalPie() != null)
                {
                    pieFormat.SetPie(chartPoint.GetInternalPie());
                }
                pieFormat.WriteRecord(this.stream);

                MarkerFormatRecord marertFormat = new MarkerFormatRecord(sheets.Palette);
                marertFormat.SetMarker(chartPoint.Marker, index);
                marertFormat.WriteRecord(this.stream);

                if (hasShapePropsSteam)
                {
                    Record0852 rec1 = new Record0852();
                    // This uses chartPoint.Index, the point's index in the series, rather than
                    // i, the position in the point collection.
                    rec1.Set(0x000E, 0, chartPoint.Index, 0);
                    rec1.WriteRecord(this.stream);

                    ShapePropsStreamRecord props = new ShapePropsStreamRecord();
                    props.SetShapePropsStream(chartPoint.GetInternalDataFormat().ShapePropsStream);
                    props.WriteRecord(this.stream);

                    Record0853 rec2 = new Record0853();
                    rec2.Set(0x000E, 0, 0, 0);
                    rec2.WriteRecord(this.stream);
                }

                // The attached-label record is written only when the point's labels are flagged
                // for it.
                if (chartPoint.GetInternalDataLabels() != null && chartPoint.GetInternalDataLabels().HasAttachedLabel)
                {
                    AttachedLabelRecord atl = new AttachedLabelRecord();
                    atl.SetLabel(chartPoint.GetInternalDataLabels());
                    atl.WriteRecord(this.stream);
                }

                this.stream.WriteInt(0x1044);
            }
            return;
        }

        /// <summary>
        /// Inserts each trendline of a series into the list, keeping the entries from startIndex on
        /// ordered by FileRelativeIndex. A new entry goes before the first one with a larger value,
        /// so equal values keep their gathering order. Example: with existing values 0 and 2, a new
        /// 1 lands between them and a new 2 after the existing 2. Every entry from startIndex is
        /// cast to Trendline, which holds because error bars are added only after gathering.
        /// </summary>
        private void GatherTrndlines(Series series, int index, ArrayList list, int startIndex)
        {
            TrendlineCollection trendLines = series.GetInternalTrendlines();
            for (int i = 0; i < trendLines.Count; i++)
            {
                Trendline trendLine = trendLines[i];
                CellsSeries cellside = new CellsSeries(trendLine, 1);
                cellside.ParentIndex = index;
                cellside.TrendLineIndex = i;

                int j = startIndex;
                // The scan starts past the plain series so only trendline entries are compared.
                for (; j < list.Count; j++)
                {
                    Trendline t = (Trendline)((CellsSeries)list[j]).Series;
                    if (trendLine.FileRelativeIndex < t.FileRelativeIndex)
                    {
                        break;
                    }
                }
                if (j < list.Count)
                    list.Insert(j, cellside);
                else
                    list.Add(cellside);
            }
        }
        /// <summary>
        /// Writes each trendline entry as a series block. The block holds a series record, four AL
        /// links, DataFormat and default format records with optional shape props, SerParent naming
        /// the parent series one-based, SerAuxTrend and an optional legend entry.
        /// </summary>
        private void WriteTrendlines(ArrayList list, int startIndex)
        {
            for (int i = startIndex; i < list.Count; i++)
            {
                CellsSeries cellSeries = (CellsSeries)list[i];
                Trendline trendline = (Trendline)cellSeries.Series;

                Series series = trendline.Parent;
                ChartType chartType = series.Type;

                SeriesRecord seriesRecord = new SeriesRecord();
                seriesRecord.SetTrendline(trendline);
                seriesRecord.WriteRecord(this.stream);

                stream.WriteInt(0x1043);

                for (int j = 0; j < 4; j++)
                {
                    ALRecord al = new ALRecord();
                    al.SetIndex(j);
                    al.WriteRecord(this.stream);

                    // A named trendline has its series text written right after the first AL link.
                    if (j == 0)
                    {
                        if (!trendline.IsNameAuto)
                        {
                            SeriesTextRecord sert = new SeriesTextRecord(trendline.Name);
                            sert.WriteRecord(stream);
                        }
                    }

                }
                DataFormatRecord format = new DataFormatRecord();
                // i is the list position, so trendline numbers follow all plain series, in
                // FileRelativeIndex order.
                format.SetTrend(i, cellSeries.TrendLineIndex);
                format.WriteRecord(this.stream);

                this.stream.WriteInt(0x1043);

                BarShapeRecord rec0859 = new BarShapeRecord();
                rec0859.WriteRecord(this.stream);

                LineFormatRecord line = new LineFormatRecord(sheets.Palette);
                if (!trendline.IsAuto)
                {
                    line.SetLine(trendline, false);
                }
                line.WriteRecord(this.stream);

                AreaFormatRecord area = new AreaFormatRecord(sheets.Palette);
                area.WriteRecord(this.stream);

                PieFormatRecord pie = new PieFormatRecord();
                pie.WriteRecord(this.stream);

                MarkerFormatRecord marker = new MarkerFormatRecord(sheets.Palette);
                marker.WriteRecord(this.stream);

                bool b = false;
                if (trendline.GetInternalDataFormat() != null && trendline.GetInternalDataFormat().ShapePropsStream != null)
                {
                    Record0852 rec1 = new Record0852();
                    // Unlike the series path, these records use the fixed value 1 instead of a
                    // series index.
                    rec1.Set(0x000C, 0, 1, 0);
                    rec1.WriteRecord(this.stream);

                    Record0852 rec2 = new Record0852();
                    rec2.Set(0x000E, 1, 65535, 0);
                    rec2.WriteRecord(this.stream);

                    ShapePropsStreamRecord props = new ShapePropsStreamRecord();
                    props.SetShapePropsStream(trendline.GetInternalDataFormat().ShapePropsStream);
                    props.WriteRecord(this.stream);

                    Record0853 rec3 = new Record0853();
                    rec3.Set(0x000E, 0, 0, 0);
                    rec3.WriteRecord(this.stream);

                    b = true;
                }

                this.stream.WriteInt(0x1044);

                SerParentRecord serPrnt = new SerParentRecord();
                serPrnt.SetIndex((ushort)(cellSeries.ParentIndex + 1));
                serPrnt.WriteRecord(this.stream);

                SerAuxTrendRecord serAuxTR = new SerAuxTrendRecord();
                serAuxTR.SetTrendline(trendline);
                serAuxTR.WriteRecord(this.stream);
                if (chart.GetInternalLegend() != null && chart.GetInternalLegend().GetInternalLegendEntries() != null)
                {
                    if (chart.Legend.LegendEntries.Count != 0)
                    {
                        // Because cells propertys support a lot of propertys  for legend entries,including hidden,background ,foreground and so on.
                        LegendEntryCollection leCollection = chart.Legend.LegendEntries;
                        // This is the opposite of the series case. The entry is looked up by
                        // FileRelativeIndex plus the series count, so with two series a trendline
                        // with FileRelativeIndex 0 uses entry 2.
                        if (!(ChartObjUtil.IsPie(chartType) == true ||
                            ChartObjUtil.IsDoughnut(chartType) == true ||
                            ChartObjUtil.IsSurface(chartType) == true) &&
                        !(chart.NSeries.Count == 1 && series.IsColorVaried))
                        {
                            LegendEntry le = leCollection.GetLegendEntry(trendline.FileRelativeIndex + startIndex);

                            if (le != null)
                            {
                                if (le.IsDeleted == true || le.GetInternalTextFont() != null)
                                {
                                    WriteLegendEntry(le, 65535);
                                }
                            }
                        }
                    }

                }

                // Closes the 0x000C record opened in the shape-props block.
                if (b)
                {
                    Record0853 rec = new Record0853();
                    rec.Set(12, 0, 0, 0);
                    rec.WriteRecord(this.stream);
                }

                stream.WriteInt(0x1044);
            }
        }
        /// <summary>
        /// Writes the DataFormat record by hand: 0x1006 and 8, the byte count of the four 16-bit
        /// values that follow. Indices are cast to ushort, so only their low 16 bits are kept and
        /// -1 is written as 65535.
        /// </summary>
        private void WriteDataFormat(int pointIndex, int seriesIndex, int seriesNumber, bool xl4iss)
        {
            stream.WriteShort(0x1006);
            stream.WriteShort(0x0008);
            stream.WriteUShort((ushort)pointIndex);
            stream.WriteUShort((ushort)seriesIndex);
            stream.WriteUShort((ushort)seriesNumber);
            if (xl4iss)
                stream.WriteShort(0X0001);
            else
                stream.WriteShort(0x0000);
        }
        /// <summary>
        /// Writes one data label group tied to seriesIndex and chartPointIndex through ObjectLink.
        /// The angle and color values returned by SetDataLabel feed the text-props check below.
        /// needRecord0853 decides whether a 0x0002 bracket surrounds the extra records. When
        /// WriteFrameRecords returns true it has already opened that bracket, so only the closing
        /// Record0853 is written here.
        /// </summary>
        internal void WriteDataLabels(DataLabels dataLabels, int seriesIndex, int chartPointIndex)
        {
            TextRecord record = new TextRecord();
            int[] dataLabelsPRGBAngle = record.SetDataLabel(dataLabels);
            record.WriteRecord(this.stream);

            this.stream.WriteInt(0x1043);
            PosRecord pos = new PosRecord(false);


            pos.SetDataLabels(dataLabels, _chartWriter.SaveOptions.SaveFormat);
            pos.WriteRecord(this.stream);

            // Runs are written only for non-auto text that has both content and a character list;
            // otherwise only the font reference is written.
            if (dataLabels.CharsList != null && dataLabels.CharsList.Count > 0 && dataLabels.GetInternalText() != null &&
                dataLabels.GetInternalText().Length > 0 && dataLabels.IsAutoText == false)
            {
                this.WriteFontX(dataLabels.GetInternalFont(), dataLabels.FontIndex, dataLabels.GetInternalText().Length, dataLabels.CharsList);
            }
            else
            {
                this.WriteFontX(dataLabels.GetInternalFont(), dataLabels.FontIndex, 0, null);
            }

            ALRecord al = new ALRecord();
            al.SetDataLabel(dataLabels, this.sheets, dataLabels.ChartData == null ? null : dataLabels.ChartData.ByteValues);
            al.WriteRecord(this.stream);

            // The literal text is written only when IsInASeries is false and the text is not
            // empty.
            if (dataLabels.IsInASeries == false && !String.IsNullOrEmpty(dataLabels.GetInternalText()))
            {
                SeriesTextRecord serText = new SeriesTextRecord(dataLabels.GetInternalText());
                serText.WriteRecord(this.stream);
            }

            bool bChange = false;
            // A frame is written for non-auto labels with a shadow or frame, or whenever a
            // shape-props stream exists.
            if ((!dataLabels.IsAuto && (dataLabels.m_shadow || dataLabels.HasFrame)) || dataLabels.ShapePropsStream != null)
                bChange = WriteFrameRecords(dataLabels);

            bool IsNeedDcon = dataLabels.IsNeedDcon;

            bool hasCrtLayout12 = (dataLabels.CrtLayout12 != null);

            bool needRecord0853 = IsNeedDcon || hasCrtLayout12 || dataLabels.TextPropsStream != null || bChange;

            ObjectLinkRecord objRecord = new ObjectLinkRecord();
            objRecord.SetOption(4, seriesIndex, chartPointIndex);
            objRecord.WriteRecord(this.stream);

            if (needRecord0853 & !bChange)
            {
                Record0852 record0852 = new Record0852();
                record0852.Set(0x0002, 5, chartPointIndex, seriesIndex);
                record0852.WriteRecord(this.stream);
            }

            if (hasCrtLayout12)
            {
                // For a manual position, bytes 12 to 15 of CrtLayout12 are overwritten in place
                // with OffsetX XOR OffsetY XOR 1; an automatic position writes 0. Example: offsets
                // 5 and 3 give 5^3 = 6, then 6^1 = 7. The array must hold at least 16 bytes.
                int temp = 0;
                if (!(dataLabels.IsAutoPos))
                {
                    temp = dataLabels.OffsetX ^ dataLabels.OffsetY;
                    temp = temp ^ 1;
                }
                Array.Copy(BitConverter.GetBytes((int)temp), 0, dataLabels.CrtLayout12, 12, 4);
                // The record is framed by hand: two type bytes, the payload length as a 16-bit
                // value from BitConverter, then the payload.
                int len = dataLabels.CrtLayout12.Length;
                byte[] data = new byte[len + 4];
                data[0] = 0x9D;
                data[1] = 0x08;
                Array.Copy(BitConverter.GetBytes((short)len), 0, data, 2, 2);
                Array.Copy(dataLabels.CrtLayout12, 0, data, 4, len);
                stream.WriteData(data);
            }

            Font now = dataLabels.GetDisplayFont();

            // The stored TextPropsStream is written unchanged, framed like CrtLayout12, and only
            // when a display font exists.
            if (dataLabels.TextPropsStream != null && now != null)
            {
                MsoCrc32 msoCrc32 = new MsoCrc32();
                msoCrc32.Update(ChartsWriter.CreateTextPropStream(now, dataLabelsPRGBAngle[0], dataLabelsPRGBAngle[1], dataLabelsPRGBAngle[2],
                    dataLabelsPRGBAngle[3], dataLabelsPRGBAngle[4]));


                int len = dataLabels.TextPropsStream.Length;
                byte[] data = new byte[len + 4];
                data[0] = 0xA5;
                data[1] = 0x08;
                Array.Copy(BitConverter.GetBytes((short)len), 0, data, 2, 2);
                Array.Copy(dataLabels.TextPropsStream, 0, data, 4, len);
                stream.WriteData(data);
            }

            if (IsNeedDcon)
            {
                PrintMPRecord dcon = new PrintMPRecord();
                dcon.SetDataLabel(dataLabels);
                dcon.WriteRecord(this.stream);
            }

            // Stored CrtMlFrt bytes are framed the same way and written after the PrintMP record.
            if (dataLabels.CrtMlFrt != null)
            {
                int len = dataLabels.CrtMlFrt.Length;
                byte[] data = new byte[len + 4];
                data[0] = 0x9E;
                data[1] = 0x08;
                Array.Copy(BitConverter.GetBytes((short)len), 0, data, 2, 2);
                Array.Copy(dataLabels.CrtMlFrt, 0, data, 4, len);
                stream.WriteData(data);
            }

            // This closes the bracket opened either here or by WriteFrameRecords.
            if (needRecord0853)
            {
                Record0853 record0853 = new Record0853();
                record0853.Set(0x0002, 0, 0, 0);
                record0853.WriteRecord(this.stream);
            }
            this.stream.WriteInt(0x1044);
        }

        /// <summary>
        /// Writes a Frame group with border and area, and returns true when a shape-props sub-block
        /// was written. In that case the 0x0002 Record0852 opened here is left open and must be
        /// closed by the caller; WriteDataLabels does so with its closing Record0853.
        /// </summary>
        internal bool WriteFrameRecords(ChartFrame chartFrame)
        {
            bool hasShapePropsSteam = false;

            FrameRecord frameRecord;
            // Option 3 is used for auto-size frames and 2 otherwise.
            if (chartFrame.IsAutoSize)
            {
                frameRecord = new FrameRecord(0x3);
            }
            else
            {
                frameRecord = new FrameRecord(0x2);
            }
            frameRecord.SetFrame(chartFrame);
            frameRecord.WriteRecord(this.stream);

            stream.WriteInt(0X1043);
            LineFormatRecord ln = new LineFormatRecord(sheets.Palette);
            ln.SetLine(chartFrame.Border, false);
            ln.WriteRecord(this.stream);

            bool b = chartFrame.ShapePropsStream != null ? true : false;
            // The same shape-props check decides whether the area's stored gel stream may replace
            // the computed GelFrame.
            WriteAreaFormat(chartFrame.Area, b);

            if (b)
            {
                Record0852 rec = new Record0852();
                rec.Set(0x0002, 0X0005, 0xffff, 0);
                rec.WriteRecord(this.stream);

                Record0852 rec1 = new Record0852();
                rec1.Set(0x0007, 0, 0, 0);
                rec1.WriteRecord(this.stream);

                ShapePropsStreamRecord props = new ShapePropsStreamRecord();
                props.SetShapePropsStream(chartFrame.ShapePropsStream);
                props.WriteRecord(this.stream);

                Record0853 rec2 = new Record0853();
                // Only the 0x0007 record is closed here; the 0x0002 record stays open for the
                // caller.
                rec2.Set(0x0007, 0, 0, 0);
                rec2.WriteRecord(this.stream);

                hasShapePropsSteam = true;
            }

            stream.WriteInt(0x1044);

            return hasShapePropsSteam;

        }

    }
}
