/*
 * Serializes one chart's series, trendlines, error bars, per-point formats, data labels and legend
 * entries into a binary record stream. WriteChartSeries drives the main pass. It writes every
 * series, then builds an ordered list of SeriesEntry items: series first, then trendlines sorted
 * by ccsy, then error bars. It writes the trendlines and error bars in that order and returns the
 * list. All methods append to the one shared writer, so output order is call order; most blocks
 * open with 4147 and close with a matching 4148. WritePointAndTrendlineLabels is a separate pass
 * that writes label records using the same index scheme.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ChartSerializer
{
	[FieldFlag]
	private BinaryStreamWriter writer;

	[FieldFlag]
	private WorksheetCollection worksheets;

	[FieldFlag]
	private Chart chart;

	/// <summary>
	/// Passed unchanged to the label-record writers for series and error-bar text sources.
	/// </summary>
	private int baseIndex;

	[FieldFlag]
	private ChartRecordWriter recordWriter;

	/// <summary>
	/// Only stores the collaborators; nothing is written until one of the write methods is called.
	/// </summary>
	internal ChartSerializer(BinaryStreamWriter writer, WorksheetCollection worksheets, int baseIndex, Chart chart, ChartRecordWriter recordWriter)
	{
		this.writer = writer;
		this.worksheets = worksheets;
		this.chart = chart;
		this.baseIndex = baseIndex;
		this.recordWriter = recordWriter;
	}

	/// <summary>
	/// A null area writes nothing. Otherwise it writes the basic area record, then lets
	/// WriteAreaFormat append the extended fill records when they are needed.
	/// </summary>
	private void WriteArea(Area area, bool keepExtraData)
	{
		if (area != null)
		{
			AreaFormatRecord areaFormat = new AreaFormatRecord(worksheets.cjes());
			areaFormat.SetArea(area);
			areaFormat.Serialize(writer);
			WriteAreaFormat(areaFormat, keepExtraData);
		}
	}

	/// <summary>
	/// Returns null when no extended record was written. When cdhs is true the record is built from
	/// the FillFormat. When keepExtraData is set and cdhn is longer than the built record, a copy
	/// of cdhn replaces its data; for example, 40 stored bytes against a 30-byte record write the
	/// 40 bytes. A texture fill with a picture option adds a 4147/4148-bracketed picture record.
	/// </summary>
	private AreaFormatRecord2 WriteAreaFormat(AreaFormatRecord areaFormat, bool keepExtraData)
	{
		AreaFormatRecord2 fillRecord = null;
		if (areaFormat != null)
		{
			if (areaFormat.GetArea().cdhs())
			{
				FillFormat fillFormat = areaFormat.GetArea().FillFormat;
				fillRecord = new AreaFormatRecord2();
				fillRecord.akgx(fillFormat);
				if (keepExtraData && areaFormat.GetArea().cdhn != null && areaFormat.GetArea().cdhn.Length > fillRecord.GetSize())
				{
					byte[] data = new byte[areaFormat.GetArea().cdhn.Length];
					Array.Copy(areaFormat.GetArea().cdhn, 0, data, 0, areaFormat.GetArea().cdhn.Length);
					fillRecord.SetData(data);
				}
				fillRecord.Serialize(writer);
				PicFormatOption picFormatOption = null;
				if (fillFormat.FillType == FillType.Texture)
				{
					picFormatOption = fillFormat.TextureFill.cevq();
				}
				if (picFormatOption != null)
				{
					writer.WriteInt(4147);
					PicFormatRecord picFormat = new PicFormatRecord(picFormatOption);
					picFormat.Serialize(writer);
					writer.WriteInt(4148);
				}
			}
			else if (areaFormat.NeedsApproximation())
			{
				fillRecord = new AreaFormatRecord2();
				fillRecord.akgx(areaFormat.GetArea());
				fillRecord.Serialize(writer);
			}
		}
		return fillRecord;
	}

	/// <summary>
	/// Writes nothing only when there is no font and the index is -1. A non-null font overrides
	/// fontIndex with its cfev value.
	/// </summary>
	private void WriteFontIndex(Font font, int fontIndex, int textLength, ArrayList runs)
	{
		if (font == null && fontIndex == -1)
		{
			return;
		}
		if (font != null)
		{
			fontIndex = font.cfev();
		}
		// Without runs a single short record carries the font index.
		if (runs == null || runs.Count <= 0)
		{
			ShortRecord fontRecord = new ShortRecord(fontIndex);
			fontRecord.Serialize(writer);
			return;
		}
		FontRunTable runTable = new FontRunTable();
		// A result of -1 means the runs need their own table, written after the plain font index.
		// Any other result is written in place of the font index, with no table.
		int runIndex = runTable.BuildFontRuns(textLength, fontIndex, runs);
		if (runIndex == -1)
		{
			ShortRecord fontRecord = new ShortRecord(fontIndex);
			fontRecord.Serialize(writer);
			runTable.Serialize(writer);
		}
		else
		{
			ShortRecord fontRecord = new ShortRecord(runIndex);
			fontRecord.Serialize(writer);
		}
	}

	/// <summary>
	/// The list index of each entry is its data index: series i sits at position i. Trendlines
	/// follow from position NSeries.Count, and error bars are appended after them. Trendlines must
	/// be inserted before any error bar is added, because InsertTrendlines sorts everything from
	/// NSeries.Count to the end as trendlines.
	/// </summary>
	internal ArrayList WriteChartSeries()
	{
		ArrayList entries = new ArrayList();
		for (int i = 0; i < chart.NSeries.Count; i++)
		{
			WriteSeries(chart.NSeries[i], i);
			entries.Add(new SeriesEntry(chart.NSeries[i], 0));
		}
		for (int i = 0; i < chart.NSeries.Count; i++)
		{
			Series series = chart.NSeries[i];
			if (series.ccnc() != null && series.ccnc().Count > 0)
			{
				InsertTrendlines(series, i, entries, chart.NSeries.Count);
			}
		}
		WriteTrendlines(entries, chart.NSeries.Count);
		for (int i = 0; i < chart.NSeries.Count; i++)
		{
			Series series = chart.NSeries[i];
			WriteErrorBars(series.ccnm(), i, entries);
			WriteErrorBars(series.ccnl(), i, entries);
		}
		ChartOptionsRecord options = new ChartOptionsRecord(chart);
		// The options record is given the stream position it is written at, and is then handed to
		// the chart through cbvu.
		options.extraFlags = writer.GetPosition();
		options.Serialize(writer);
		chart.cbvu(options);
		return entries;
	}

	/// <summary>
	/// Null or None writes nothing. Each written bar adds one kind-2 entry, and the current list
	/// count becomes that bar's data index. For example, with three series and one trendline, a
	/// Both bar writes its plus half at index 4 and its minus half at index 5.
	/// </summary>
	internal void WriteErrorBars(ErrorBar errorBar, int seriesIndex, ArrayList entries)
	{
		if (errorBar == null || errorBar.DisplayType == ErrorBarDisplayType.None)
		{
			return;
		}
		// Custom bars write one record for each non-null source: cchy as the plus half and cchz as
		// the minus half. The display type is switched through cchx for each write and restored
		// afterwards, even when neither source exists.
		if (errorBar.Type == ErrorBarType.Custom)
		{
			ErrorBarDisplayType displayType = errorBar.DisplayType;
			if (errorBar.cchy() != null)
			{
				errorBar.cchx(ErrorBarDisplayType.Plus);
				WriteErrorBar(errorBar, worksheets.cjes(), seriesIndex, errorBar.cchy(), entries.Count);
				AddEntry(errorBar, 2, true, entries);
			}
			if (errorBar.cchz() != null)
			{
				errorBar.cchx(ErrorBarDisplayType.Minus);
				WriteErrorBar(errorBar, worksheets.cjes(), seriesIndex, errorBar.cchz(), entries.Count);
				AddEntry(errorBar, 2, false, entries);
			}
			errorBar.cchx(displayType);
		}
		else if (errorBar.DisplayType == ErrorBarDisplayType.Both)
		{
			errorBar.cchx(ErrorBarDisplayType.Plus);
			WriteErrorBar(errorBar, worksheets.cjes(), seriesIndex, null, entries.Count);
			AddEntry(errorBar, 2, true, entries);
			errorBar.cchx(ErrorBarDisplayType.Minus);
			WriteErrorBar(errorBar, worksheets.cjes(), seriesIndex, null, entries.Count);
			AddEntry(errorBar, 2, false, entries);
			errorBar.cchx(ErrorBarDisplayType.Both);
		}
		else
		{
			WriteErrorBar(errorBar, worksheets.cjes(), seriesIndex, null, entries.Count);
			AddEntry(errorBar, 2, errorBar.DisplayType == ErrorBarDisplayType.Plus, entries);
		}
	}

	/// <summary>
	/// Layout: flags, then 4147, four label records, the data format, an inner 4147…4148 block of
	/// formats, the series reference and the error-bar record, then a final 4148.
	/// </summary>
	internal void WriteErrorBar(ErrorBar errorBar, ColorPalette2 palette, int seriesIndex, ChartSeriesSource source, int dataIndex)
	{
		ChartFlagsBuilder flags = new ChartFlagsBuilder();
		flags.ApplyErrorBar(errorBar);
		flags.Serialize(writer);
		writer.WriteInt(4147);
		for (int i = 0; i < 4; i++)
		{
			ChartLabelRecord label = new ChartLabelRecord();
			// Slot 1 is replaced by a text record taken from the custom source when one is given;
			// the other slots get the plain coded record.
			if (i == 1 && source != null)
			{
				label.WriteTextRecord(1, source, baseIndex, writer, 0);
			}
			else
			{
				label.WriteRecordWithCode(i);
				label.Serialize(writer);
			}
		}
		ChartDataFormatRecord dataFormat = new ChartDataFormatRecord();
		dataFormat.SetIndexed(dataIndex);
		dataFormat.Serialize(writer);
		writer.WriteInt(4147);
		ChartShapeEncoder shape = new ChartShapeEncoder();
		shape.Serialize(writer);
		BorderRecord border = new BorderRecord(palette);
		// Auto bars keep the border record's defaults.
		if (!errorBar.IsAuto)
		{
			border.bbjp(errorBar, false);
		}
		border.Serialize(writer);
		AreaFormatRecord areaFormat = new AreaFormatRecord(palette);
		areaFormat.Serialize(writer);
		ChartTypeRecord2 chartTypeRecord = new ChartTypeRecord2();
		chartTypeRecord.Serialize(writer);
		MarkerRecordWriter markerRecord = new MarkerRecordWriter(palette);
		markerRecord.Serialize(writer);
		writer.WriteInt(4148);
		TwoByteRecord seriesRef = new TwoByteRecord();
		// The reference is stored one-based, so series 0 is written as 1.
		seriesRef.SetValue((ushort)(seriesIndex + 1));
		seriesRef.Serialize(writer);
		ErrorBarRecord errorBarRecord = new ErrorBarRecord();
		errorBarRecord.bsas(errorBar);
		errorBarRecord.Serialize(writer);
		writer.WriteInt(4148);
	}

	/// <summary>
	/// Kind 2 marks error bars. WriteChartSeries uses kind 0 for series and InsertTrendlines uses
	/// kind 1 for trendlines.
	/// </summary>
	private void AddEntry(object item, byte kind, bool isPlus, ArrayList entries)
	{
		SeriesEntry entry = new SeriesEntry(item, kind)
		{
			beox = isPlus
		};
		entries.Add(entry);
	}

	/// <summary>
	/// Writes the flags and the opening 4147 here; WriteSeriesBody writes the matching closing 4148
	/// at its end.
	/// </summary>
	private void WriteSeries(Series series, int seriesIndex)
	{
		WriteSeriesFlags(series);
		writer.WriteInt(4147);
		ChartLabelRecord label = new ChartLabelRecord();
		label.WriteSeriesAndLabels(chart, series, worksheets, baseIndex, writer);
		WriteSeriesBody(series, seriesIndex, series.ccmm(), series.Type);
	}

	private void WriteSeriesFlags(Series series)
	{
		ChartFlagsBuilder flags = new ChartFlagsBuilder();
		flags.ApplySeries(series, series.Type);
		flags.Serialize(writer);
	}

	/// <summary>
	/// Writes point labels whose ccdm is ccgv or deleted, keyed by the point's cccl. Series-wide
	/// labels use point index 65535.
	/// </summary>
	internal void WritePointAndTrendlineLabels(Chart sourceChart)
	{
		for (int i = 0; i < sourceChart.NSeries.Count; i++)
		{
			Series series = sourceChart.NSeries[i];
			if (series.ccmo() != null)
			{
				for (int j = 0; j < series.Points.ccds(); j++)
				{
					ChartPoint chartPoint = series.Points.ccdt(j);
					if (chartPoint.ccdm() != null && (chartPoint.ccdm().ccgv() || chartPoint.ccdm().IsDeleted))
					{
						WriteDataLabels(chartPoint.ccdm(), i, chartPoint.cccl);
					}
				}
			}
			if (series.cclu != null && series.cclu.ccgv())
			{
				WriteDataLabels(series.cclu, i, 65535);
			}
		}
		// Trendline label indexes start after the series and advance for every trendline, whether
		// or not it has labels. For example, with two series where series 0 has two trendlines and
		// series 1 has one, the indexes are 2, 3 and 4.
		int labelIndex = sourceChart.NSeries.Count;
		for (int i = 0; i < sourceChart.NSeries.Count; i++)
		{
			if (sourceChart.NSeries[i].ccnc() == null)
			{
				continue;
			}
			for (int k = 0; k < sourceChart.NSeries[i].TrendLines.Count; k++)
			{
				Trendline trendline = sourceChart.NSeries[i].TrendLines[k];
				if (trendline.ccsx() != null)
				{
					WriteDataLabels(trendline.DataLabels, labelIndex, 65535);
				}
				labelIndex++;
			}
		}
	}

	/// <summary>
	/// Writes the series' own format block, then the per-point blocks, the 4165 record, legend
	/// entries and the closing 4148 that matches WriteSeries' 4147.
	/// </summary>
	internal void WriteSeriesBody(Series series, int seriesIndex, int seriesOrder, ChartType chartType)
	{
		int markerIndex = seriesIndex;
		// With more than one item in cbtx the marker index comes from ccnt instead of the series
		// position.
		if (chart.cbtx.Count > 1)
		{
			markerIndex = series.ccnt();
		}
		// 65535 is the same point index used for series-wide labels, so this format applies to the
		// whole series.
		WriteDataFormat(65535, seriesIndex, seriesOrder, series.ccmt() != null && series.ccms().apie);
		writer.WriteInt(4147);
		ChartShapeEncoder shape = new ChartShapeEncoder();
		if (ChartTypeHelper.IsShape3D(series.Type))
		{
			shape.SetBar3DShapeCodes(series.Bar3DShapeType);
		}
		shape.Serialize(writer);
		// writeDefaults forces the border, area and marker records to be written even when the
		// series has none of its own. It is set when ccmt exists and ccms is not apil, or when
		// ccnd exists. Failing those, it follows whether a marker exists when the ccng bnbk entry
		// is present and not apil.
		bool writeDefaults = series.ccmt() != null && !series.ccms().apil();
		writeDefaults |= series.ccnd() != null;
		if (series.ccng().bnbk() != null && !series.ccng().bnbk().apil() && !writeDefaults)
		{
			writeDefaults = series.ccnj() != null;
		}
		Line line = series.ccmr();
		// Missing line, area and marker values fall back to the ccng defaults only under
		// writeDefaults. If the default is also null, the record is written with its own defaults.
		if (line == null && writeDefaults)
		{
			line = series.ccng().bnbo();
		}
		BorderRecord border = null;
		if (line != null || writeDefaults)
		{
			border = new BorderRecord(worksheets.cjes());
			if (line != null)
			{
				border.bbjp(line, seriesIndex);
			}
			border.Serialize(writer);
		}
		Area area = series.ccmq();
		if (area == null && writeDefaults)
		{
			area = series.ccng().bnbp();
		}
		AreaFormatRecord areaFormat = null;
		if (area != null || writeDefaults)
		{
			areaFormat = new AreaFormatRecord(worksheets.cjes());
			if (area != null)
			{
				areaFormat.SetArea(area);
			}
			areaFormat.Serialize(writer);
		}
		ChartTypeRecord2 chartTypeRecord = new ChartTypeRecord2();
		if (series.ccng().bnbq() != null)
		{
			chartTypeRecord.SetCountBytes(series.ccng().bnbq());
		}
		chartTypeRecord.Serialize(writer);
		if (series.Smooth || series.Has3DEffect || series.Shadow)
		{
			ProtectionOptionsRecord options = new ProtectionOptionsRecord(series.Smooth, series.Shadow, series.Has3DEffect);
			options.Serialize(writer);
		}
		bool hasExtraData = false;
		if (series.ccmt() != null && series.ccmt().aphx != null)
		{
			hasExtraData = true;
		}
		AreaFormatRecord2 fillRecord = null;
		// The extended fill is attempted only when an area value exists, so areaFormat is never
		// null here.
		if (area != null)
		{
			fillRecord = WriteAreaFormat(areaFormat, hasExtraData);
		}
		Marker marker = series.ccnj();
		if (marker == null && writeDefaults)
		{
			marker = series.ccng().bnbn();
		}
		if (marker != null || writeDefaults)
		{
			MarkerRecordWriter markerRecord = new MarkerRecordWriter(worksheets.cjes());
			if (marker != null)
			{
				markerRecord.WriteMarker(marker, markerIndex);
			}
			markerRecord.Serialize(writer);
		}
		if (series.ccnd() != null && series.ccnd().ccgu())
		{
			DataLabelsRecord labelsRecord = new DataLabelsRecord();
			labelsRecord.SetLabelFlags(series.ccnd());
			labelsRecord.Serialize(writer);
		}
		// needsEnd keeps the type-12 begin record open until after the legend entries, where it is
		// closed.
		bool needsEnd = false;
		if (hasExtraData)
		{
			needsEnd = true;
			// Only the first series of a multi-series chart can write this extra type-13 begin
			// record. It also raises brsd on the shared record writer, and only when the chart
			// area has no ccaj data and a fill record was written.
			if (chart.ChartArea.ccaj() == null && fillRecord != null && chart.NSeries.Count > 1 && seriesIndex == 0)
			{
				recordWriter.brsd = true;
				BeginRecord chartBegin = new BeginRecord();
				chartBegin.alse(13, 0, seriesIndex, 0);
				chartBegin.Serialize(writer);
			}
			BeginRecord seriesBegin = new BeginRecord();
			seriesBegin.alse(12, 0, seriesIndex, 0);
			seriesBegin.Serialize(writer);
			BeginRecord dataBegin = new BeginRecord();
			dataBegin.alse(14, seriesIndex, 65535, 0);
			dataBegin.Serialize(writer);
			ByteChunk chunk = new ByteChunk();
			chunk.WriteBytes(series.ccmt().aphx);
			chunk.Serialize(writer);
			// Each stored byte array in aphw becomes one more record inside the type-14 block.
			if (series.ccmt().aphw != null)
			{
				for (int i = 0; i < series.ccmt().aphw.Count; i++)
				{
					ChartRecordBuilder builder = new ChartRecordBuilder();
					builder.WriteBytesRecord((byte[])series.ccmt().aphw[i]);
					builder.Serialize(writer);
				}
			}
			EndRecord dataEnd = new EndRecord();
			dataEnd.auze(14, 0, 0, 0);
			dataEnd.Serialize(writer);
		}
		writer.WriteInt(4148);
		if (series.ccmo() != null && series.ccmo().ccds() > 0)
		{
			WritePoints(series, seriesIndex, chartType);
		}
		// The 2 written after 4165 equals the size of the single short that follows.
		writer.WriteTruncatedShort(4165);
		writer.WriteTruncatedShort(2);
		writer.WriteShort((short)series.ccne());
		if (chart.cbws() != null && chart.cbws().cciq() != null && chart.Legend.LegendEntries.Count != 0)
		{
			LegendEntryCollection legendEntries = chart.Legend.LegendEntries;
			// For pie, sunburst, doughnut, surface and single varied-colour charts, legend entries
			// belong to points. They are all written once, with series 0, each under its own ccjg
			// index.
			if (ChartTypeHelper.IsPieOrSunburst(series.Type) || ChartTypeHelper.IsDoughnut(series.Type) || ChartTypeHelper.IsSurface(series.Type) || (chart.NSeries.Count == 1 && series.IsColorVaried))
			{
				if (seriesIndex == 0)
				{
					foreach (LegendEntry current in legendEntries)
					{
						WriteLegendEntry(current, current.ccjg());
					}
				}
			}
			else
			{
				LegendEntry legendEntry = legendEntries.ccji(seriesIndex);
				// Otherwise only the series' own entry is written, and only if it is deleted or
				// has a ccje font.
				if (legendEntry != null && (legendEntry.IsDeleted || legendEntry.ccje() != null))
				{
					WriteLegendEntry(legendEntry, 65535);
				}
			}
		}
		if (needsEnd)
		{
			EndRecord seriesEnd = new EndRecord();
			seriesEnd.auze(12, 0, 0, 0);
			seriesEnd.Serialize(writer);
		}
		writer.WriteInt(4148);
	}

	/// <summary>
	/// A deleted entry writes only its header record. Otherwise two nested 4147 blocks hold the
	/// text layout, font index and blank label, closed by the two 4148 writes.
	/// </summary>
	private void WriteLegendEntry(LegendEntry legendEntry, int entryIndex)
	{
		new LegendEntryRecord(legendEntry.IsDeleted, entryIndex).Serialize(writer);
		if (legendEntry.IsDeleted)
		{
			return;
		}
		writer.WriteInt(4147);
		TextLayoutRecord textLayout = new TextLayoutRecord();
		textLayout.adap(legendEntry.Font);
		textLayout.adap(legendEntry.BackgroundMode);
		textLayout.Serialize(writer);
		writer.WriteInt(4147);
		new ChartObjectData(false).Serialize(writer);
		WriteFontIndex(legendEntry.ccje(), legendEntry.ccjf(), 0, null);
		ChartLabelRecord label = new ChartLabelRecord();
		label.WriteBlankRecord();
		label.Serialize(writer);
		writer.WriteInt(4148);
		writer.WriteInt(4148);
	}

	/// <summary>
	/// Points whose ccdh is true are skipped. Each other point gets a full format block keyed by
	/// its cccl index. Its extra-data begin record uses the loop position i instead.
	/// </summary>
	private void WritePoints(Series series, int seriesIndex, ChartType chartType)
	{
		ChartPointCollection chartPointCollection = series.ccmo();
		for (int i = 0; i < series.ccmo().ccds(); i++)
		{
			ChartPoint chartPoint = chartPointCollection.ccdt(i);
			if (chartPoint.ccdh())
			{
				continue;
			}
			WriteDataFormat(chartPoint.cccl, seriesIndex, seriesIndex, chartPoint.ccde().apie);
			writer.WriteInt(4147);
			ChartShapeEncoder shape = new ChartShapeEncoder();
			shape.SetChartTypeCodes(series.ccnf());
			shape.Serialize(writer);
			BorderRecord border = new BorderRecord(worksheets.cjes());
			border.bbjp(chartPoint.Border, false);
			border.Serialize(writer);
			bool hasExtraData = false;
			if (chartPoint.ccdf() != null && chartPoint.ccdf().aphx != null)
			{
				hasExtraData = true;
			}
			WriteArea(chartPoint.Area, hasExtraData);
			ChartTypeRecord2 chartTypeRecord = new ChartTypeRecord2();
			if (chartPoint.ccdl() != null)
			{
				chartTypeRecord.SetCountBytes(chartPoint.ccdl());
			}
			chartTypeRecord.Serialize(writer);
			MarkerRecordWriter markerRecord = new MarkerRecordWriter(worksheets.cjes());
			markerRecord.WriteMarker(chartPoint.Marker, seriesIndex);
			markerRecord.Serialize(writer);
			if (hasExtraData)
			{
				BeginRecord dataBegin = new BeginRecord();
				dataBegin.alse(14, 0, i, 0);
				dataBegin.Serialize(writer);
				ByteChunk chunk = new ByteChunk();
				chunk.WriteBytes(chartPoint.ccdf().aphx);
				chunk.Serialize(writer);
				EndRecord dataEnd = new EndRecord();
				dataEnd.auze(14, 0, 0, 0);
				dataEnd.Serialize(writer);
			}
			if (chartPoint.ccdm() != null && chartPoint.ccdm().ccgu())
			{
				DataLabelsRecord labelsRecord = new DataLabelsRecord();
				labelsRecord.SetLabelFlags(chartPoint.ccdm());
				labelsRecord.Serialize(writer);
			}
			writer.WriteInt(4148);
		}
	}

	/// <summary>
	/// Insertion by ccsy keeps the trendline section sorted. Because the scan stops only on a
	/// strictly smaller key, ties go after existing equal keys. For example, with keys 1 and 3
	/// present, a new 2 goes before 3 and a new 3 goes after the existing 3.
	/// </summary>
	private void InsertTrendlines(Series series, int seriesIndex, ArrayList entries, int firstIndex)
	{
		TrendlineCollection trendlineCollection = series.ccnc();
		for (int i = 0; i < trendlineCollection.Count; i++)
		{
			Trendline trendline = trendlineCollection[i];
			SeriesEntry entry = new SeriesEntry(trendline, 1)
			{
				beoz = seriesIndex,
				bepa = i
			};
			int j;
			for (j = firstIndex; j < entries.Count; j++)
			{
				// Every entry from firstIndex on is assumed to be a trendline; the error bars have
				// not been added yet.
				Trendline other = (Trendline)((SeriesEntry)entries[j]).beov;
				if (trendline.ccsy() < other.ccsy())
				{
					break;
				}
			}
			if (j < entries.Count)
			{
				entries.Insert(j, entry);
			}
			else
			{
				entries.Add(entry);
			}
		}
	}

	/// <summary>
	/// Writes one block per trendline entry, in sorted order. i is the entry's position, so the
	/// first trendline gets data index NSeries.Count.
	/// </summary>
	private void WriteTrendlines(ArrayList entries, int firstIndex)
	{
		for (int i = firstIndex; i < entries.Count; i++)
		{
			SeriesEntry entry = (SeriesEntry)entries[i];
			Trendline trendline = (Trendline)entry.beov;
			Series series = trendline.ccsv();
			ChartFlagsBuilder flags = new ChartFlagsBuilder();
			flags.ApplyTrendline(trendline);
			flags.Serialize(writer);
			writer.WriteInt(4147);
			for (int j = 0; j < 4; j++)
			{
				ChartLabelRecord label = new ChartLabelRecord();
				label.WriteRecordWithCode(j);
				label.Serialize(writer);
				// A custom name is written directly after the code-0 label record.
				if (j == 0 && !trendline.IsNameAuto)
				{
					SeriesNameRecord nameRecord = new SeriesNameRecord(trendline.Name);
					nameRecord.Serialize(writer);
				}
			}
			ChartDataFormatRecord dataFormat = new ChartDataFormatRecord();
			dataFormat.SetRange(i, entry.bepa);
			dataFormat.Serialize(writer);
			writer.WriteInt(4147);
			ChartShapeEncoder shape = new ChartShapeEncoder();
			shape.Serialize(writer);
			BorderRecord border = new BorderRecord(worksheets.cjes());
			if (!trendline.IsAuto)
			{
				border.bbjp(trendline, false);
			}
			border.Serialize(writer);
			AreaFormatRecord areaFormat = new AreaFormatRecord(worksheets.cjes());
			areaFormat.Serialize(writer);
			ChartTypeRecord2 chartTypeRecord = new ChartTypeRecord2();
			chartTypeRecord.Serialize(writer);
			MarkerRecordWriter markerRecord = new MarkerRecordWriter(worksheets.cjes());
			markerRecord.Serialize(writer);
			bool hasExtraData = false;
			// The extra data uses a fixed 1 in both begin records. The type-12 record stays open
			// until after the legend entry, so hasExtraData controls the later end record.
			if (trendline.cctb() != null && trendline.cctb().aphx != null)
			{
				BeginRecord seriesBegin = new BeginRecord();
				seriesBegin.alse(12, 0, 1, 0);
				seriesBegin.Serialize(writer);
				BeginRecord dataBegin = new BeginRecord();
				dataBegin.alse(14, 1, 65535, 0);
				dataBegin.Serialize(writer);
				ByteChunk chunk = new ByteChunk();
				chunk.WriteBytes(trendline.cctb().aphx);
				chunk.Serialize(writer);
				EndRecord dataEnd = new EndRecord();
				dataEnd.auze(14, 0, 0, 0);
				dataEnd.Serialize(writer);
				hasExtraData = true;
			}
			writer.WriteInt(4148);
			TwoByteRecord seriesRef = new TwoByteRecord();
			seriesRef.SetValue((ushort)(entry.beoz + 1));
			seriesRef.Serialize(writer);
			TrendlineRecord trendlineRecord = new TrendlineRecord();
			trendlineRecord.ApplyTrendline(trendline);
			trendlineRecord.Serialize(writer);
			if (chart.cbws() != null && chart.cbws().cciq() != null && chart.Legend.LegendEntries.Count != 0)
			{
				LegendEntryCollection legendEntries = chart.Legend.LegendEntries;
				if (!ChartTypeHelper.IsPieOrSunburst(series.Type) && !ChartTypeHelper.IsDoughnut(series.Type) && !ChartTypeHelper.IsSurface(series.Type) && (chart.NSeries.Count != 1 || !series.IsColorVaried))
				{
					// The legend entry is looked up by ccsy offset by the series count, matching
					// the data-index numbering.
					LegendEntry legendEntry = legendEntries.ccji(trendline.ccsy() + firstIndex);
					if (legendEntry != null && (legendEntry.IsDeleted || legendEntry.ccje() != null))
					{
						WriteLegendEntry(legendEntry, 65535);
					}
				}
			}
			if (hasExtraData)
			{
				EndRecord seriesEnd = new EndRecord();
				seriesEnd.auze(12, 0, 0, 0);
				seriesEnd.Serialize(writer);
			}
			writer.WriteInt(4148);
		}
	}

	/// <summary>
	/// The 8 after 4102 equals the size of the four two-byte values that follow. The ushort casts
	/// wrap modulo 65536, so 65536 would be written as 0.
	/// </summary>
	private void WriteDataFormat(int pointIndex, int seriesIndex, int seriesOrder, bool flag)
	{
		writer.WriteTruncatedShort(4102);
		writer.WriteTruncatedShort(8);
		writer.WriteUShort((ushort)pointIndex);
		writer.WriteUShort((ushort)seriesIndex);
		writer.WriteUShort((ushort)seriesOrder);
		if (flag)
		{
			writer.WriteTruncatedShort(1);
		}
		else
		{
			writer.WriteTruncatedShort(0);
		}
	}

	/// <summary>
	/// textInfo from the layout record supplies the five values used for the checksum call further
	/// down.
	/// </summary>
	internal void WriteDataLabels(DataLabels dataLabels, int seriesIndex, int pointIndex)
	{
		TextLayoutRecord textLayout = new TextLayoutRecord();
		int[] textInfo = textLayout.adap(dataLabels);
		textLayout.Serialize(writer);
		writer.WriteInt(4147);
		ChartObjectData objectData = new ChartObjectData(false);
		objectData.WriteDataLabels(dataLabels, recordWriter.brsi().SaveFormat);
		objectData.Serialize(writer);
		// Font runs are used only for non-auto text with both runs and a non-empty ccel; the run
		// table then spans ccel's length.
		if (dataLabels.ccei() != null && dataLabels.ccei().Count > 0 && dataLabels.ccel() != null && dataLabels.ccel().Length > 0 && !dataLabels.IsAutoText)
		{
			WriteFontIndex(dataLabels.ccau(), dataLabels.ccaz(), dataLabels.ccel().Length, dataLabels.ccei());
		}
		else
		{
			WriteFontIndex(dataLabels.ccau(), dataLabels.ccaz(), 0, null);
		}
		ChartLabelRecord label = new ChartLabelRecord();
		label.WriteDataLabels(dataLabels, worksheets, (dataLabels.ccdx == null) ? null : dataLabels.ccdx.FormulaTokens);
		label.Serialize(writer);
		if (!dataLabels.ccgq() && !string.IsNullOrEmpty(dataLabels.ccel()))
		{
			SeriesNameRecord nameRecord = new SeriesNameRecord(dataLabels.ccel());
			nameRecord.Serialize(writer);
		}
		bool hasFrame = false;
		// When WriteChartFrame returns true it has already opened the type-2 begin record. That is
		// why the begin below is skipped when a frame was written. The end record near the bottom
		// closes either one.
		if ((!dataLabels.ccbr() && (dataLabels.ccae || dataLabels.ccgd())) || dataLabels.ccaj() != null)
		{
			hasFrame = WriteChartFrame(dataLabels);
		}
		bool hasSeparator = dataLabels.ccgt();
		bool hasLayout = dataLabels.cbzf != null;
		bool needsBlock = hasSeparator || hasLayout || dataLabels.ccak() != null || hasFrame;
		AxisTypeRecord axisType = new AxisTypeRecord();
		axisType.ajms(4, seriesIndex, pointIndex);
		axisType.Serialize(writer);
		if (needsBlock && !hasFrame)
		{
			BeginRecord labelBegin = new BeginRecord();
			labelBegin.alse(2, 5, pointIndex, seriesIndex);
			labelBegin.Serialize(writer);
		}
		if (hasLayout)
		{
			// Unless ccba is set, the flag is ccca XOR cccb XOR 1; otherwise it is 0. The flag is
			// stored into cbzf at offset 12, changing the labels' own buffer.
			int layoutFlags = 0;
			if (!dataLabels.ccba())
			{
				layoutFlags = dataLabels.ccca() ^ dataLabels.cccb();
				layoutFlags ^= 1;
			}
			Array.Copy(BitConverter.GetBytes(layoutFlags), 0, dataLabels.cbzf, 12, 4);
			int layoutLength = dataLabels.cbzf.Length;
			// The 4-byte prefix carries two fixed bytes, then the low two bytes of BitConverter's
			// output for the length. For example, a 20-byte buffer is written as 24 bytes.
			byte[] layoutBytes = new byte[layoutLength + 4];
			layoutBytes[0] = 157;
			layoutBytes[1] = 8;
			Array.Copy(BitConverter.GetBytes(layoutLength), 0, layoutBytes, 2, 2);
			Array.Copy(dataLabels.cbzf, 0, layoutBytes, 4, layoutLength);
			writer.WriteBytes(layoutBytes);
		}
		Font font = dataLabels.ccaw();
		if (dataLabels.ccak() != null && font != null)
		{
			Crc16Calculator crc = new Crc16Calculator();
			crc.UpdateChecksum(ChartRecordWriter.brsi(font, textInfo[0], textInfo[1], textInfo[2], textInfo[3], textInfo[4]));
			int textLength = dataLabels.ccak().Length;
			byte[] textBytes = new byte[textLength + 4];
			textBytes[0] = 165;
			textBytes[1] = 8;
			Array.Copy(BitConverter.GetBytes(textLength), 0, textBytes, 2, 2);
			Array.Copy(dataLabels.ccak(), 0, textBytes, 4, textLength);
			writer.WriteBytes(textBytes);
		}
		if (hasSeparator)
		{
			DataLabelsSeparatorRecord separator = new DataLabelsSeparatorRecord();
			separator.WriteSeparator(dataLabels);
			separator.Serialize(writer);
		}
		if (dataLabels.cbzh != null)
		{
			// Built the same way as the layout bytes, with a different first byte.
			int extraLength = dataLabels.cbzh.Length;
			byte[] extraBytes = new byte[extraLength + 4];
			extraBytes[0] = 158;
			extraBytes[1] = 8;
			Array.Copy(BitConverter.GetBytes(extraLength), 0, extraBytes, 2, 2);
			Array.Copy(dataLabels.cbzh, 0, extraBytes, 4, extraLength);
			writer.WriteBytes(extraBytes);
		}
		if (needsBlock)
		{
			EndRecord labelEnd = new EndRecord();
			labelEnd.auze(2, 0, 0, 0);
			labelEnd.Serialize(writer);
		}
		writer.WriteInt(4148);
	}

	/// <summary>
	/// Writes the frame's flags record, using 3 when ccbd is true and 2 otherwise, followed by its
	/// border and area inside a 4147…4148 block.
	/// </summary>
	internal bool WriteChartFrame(ChartFrame frame)
	{
		bool result = false;
		ChartFrameFlagsRecord frameFlags;
		if (frame.ccbd())
		{
			frameFlags = new ChartFrameFlagsRecord(3);
		}
		else
		{
			frameFlags = new ChartFrameFlagsRecord(2);
		}
		frameFlags.ApplyFrameFlags(frame);
		frameFlags.Serialize(writer);
		writer.WriteInt(4147);
		BorderRecord border = new BorderRecord(worksheets.cjes());
		border.bbjp(frame.Border, false);
		border.Serialize(writer);
		bool hasExtraData = frame.ccaj() != null;
		WriteArea(frame.Area, hasExtraData);
		// With ccaj data the type-2 begin record is left open and true is returned. The caller
		// must write the matching type-2 end record.
		if (hasExtraData)
		{
			BeginRecord frameBegin = new BeginRecord();
			frameBegin.alse(2, 5, 65535, 0);
			frameBegin.Serialize(writer);
			BeginRecord dataBegin = new BeginRecord();
			dataBegin.alse(7, 0, 0, 0);
			dataBegin.Serialize(writer);
			ByteChunk chunk = new ByteChunk();
			chunk.WriteBytes(frame.ccaj());
			chunk.Serialize(writer);
			EndRecord dataEnd = new EndRecord();
			dataEnd.auze(7, 0, 0, 0);
			dataEnd.Serialize(writer);
			result = true;
		}
		writer.WriteInt(4148);
		return result;
	}
}
