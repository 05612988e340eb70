/*
 * Builds a floating chart on a worksheet from a stream of parsed chart records. BuildChart first
 * reads tokens until an end token, filling the sheet profile and creating a chart record reader;
 * if no chart record appears, nothing is created. The chart type and placement come from those two
 * sources. Series, category data and series names are then assembled into reference text from a
 * series data reader, and data-label, title and axis-title settings are applied from metadata held
 * on the shared ParseContext. The series data reader is cached in a dictionary on that context
 * keyed by its record code, so another builder sharing the context reuses it instead of parsing
 * again.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ChartBuilder4
{
	/// <summary>
	/// Receives the profile whose two coordinate pairs place the chart; it is filled when the
	/// record loop meets a token of kind 1.
	/// </summary>
	private Sheet2 sheet;

	private int seriesIndex;

	[FieldFlag]
	private ParseContext context;

	[FieldFlag]
	private global::Aspose.Cells.Worksheet worksheet;

	[FieldFlag]
	private global::Aspose.Cells.Charts.Chart chart;

	/// <summary>
	/// Set only when a token of kind 10000 is read; BuildChart stops before creating anything while
	/// it stays null.
	/// </summary>
	private ChartRecordReader chartReader;

	private PivotRecordReader seriesDataReader;

	private SheetPartReader sheetPartReader;

	private ItemRecordReader itemReader;

	private AxisFormatter axisFormatter;

	private SeriesFormatter seriesFormatter;

	/// <summary>
	/// Taken from the context at the start of BuildChart and passed to every context.asoj lookup
	/// made afterwards.
	/// </summary>
	[FieldFlag]
	private ProtoRecord protoRecord;

	/// <summary>
	/// Handed to the PivotRecordReader that LoadSeriesData creates on a cache miss.
	/// </summary>
	private SheetTableBuilder tableBuilder;

	internal ChartBuilder4(ParseContext context, SheetTableBuilder tableBuilder, global::Aspose.Cells.Worksheet worksheet)
	{
		sheet = new Sheet2();
		seriesIndex = -1;
		this.context = context;
		this.worksheet = worksheet;
		this.tableBuilder = tableBuilder;
	}

	/// <summary>
	/// Order matters: records must be read before CreateChart, because the chart type and bounds
	/// come from chartReader and sheet, and the chart must exist before series are added and labels
	/// applied to it.
	/// </summary>
	internal void BuildChart(RecordReader4 reader)
	{
		protoRecord = context.asoi;
		ReadRecords(reader);
		if (chartReader == null)
		{
			return;
		}
		CreateChart();
		if (chart != null)
		{
			LoadChartData();
			ApplyLabels(chart);
		}
	}

	/// <summary>
	/// Looks up a cached reader under the back record code; on a miss it parses the block fetched
	/// with record id 5022 and stores the result under the same code.
	/// </summary>
	private void LoadSheetPart()
	{
		sheetPartReader = (SheetPartReader)context.asny[chartReader.back.Code];
		if (sheetPartReader == null)
		{
			sheetPartReader = new SheetPartReader(context, worksheet);
			sheetPartReader.ReadElement(context.asoj(chartReader.back.Code, (RecordId)5022, protoRecord, true));
			context.asny[chartReader.back.Code] = sheetPartReader;
		}
	}

	private void LoadItems()
	{
		itemReader = (ItemRecordReader)context.asnz[chartReader.bacl.Code];
		if (itemReader == null)
		{
			itemReader = new ItemRecordReader(context, worksheet);
			itemReader.ReadRecords(context.asoj(chartReader.bacl.Code, (RecordId)5023, protoRecord, true));
			context.asnz[chartReader.bacl.Code] = itemReader;
		}
	}

	private void LoadAxisFormat()
	{
		axisFormatter = (AxisFormatter)context.asoa[chartReader.bacs.Code];
		if (axisFormatter == null)
		{
			axisFormatter = new AxisFormatter(context, worksheet);
			axisFormatter.bztr(context.asoj(chartReader.bacs.Code, (RecordId)5028, protoRecord, true));
			context.asoa[chartReader.bacs.Code] = axisFormatter;
		}
	}

	private void LoadSeriesFormats()
	{
		int index = 0;
		// Walks bglh format entries; only entries missing from the context cache are parsed, so
		// for a cached entry the series labels are left as they are.
		while (index < chartReader.bacu.bglh)
		{
			seriesFormatter = (SeriesFormatter)context.asob[chartReader.bacu.bgli[index].anur.Code];
			if (seriesFormatter == null)
			{
				seriesFormatter = new SeriesFormatter(context, worksheet);
				seriesFormatter.bqfj(context.asoj(chartReader.bacu.bgli[index].anur.Code, (RecordId)5029, protoRecord, true));
				// Which format flag turns ShowValue on depends on the chart type; types not listed
				// here leave the switch without setting anything.
				switch (GetChartType())
				{
				case global::Aspose.Cells.Charts.ChartType.Column:
					if (seriesFormatter.bqfi.baot)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				case global::Aspose.Cells.Charts.ChartType.Area:
					if (seriesFormatter.bqfi.baos)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				case global::Aspose.Cells.Charts.ChartType.Bubble:
					if (seriesFormatter.bqfi.baou)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				case global::Aspose.Cells.Charts.ChartType.Line:
					if (seriesFormatter.bqfi.baow)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				case global::Aspose.Cells.Charts.ChartType.Scatter:
					if (seriesFormatter.bqfi.baoz)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				case global::Aspose.Cells.Charts.ChartType.Doughnut:
					if (seriesFormatter.bqfi.baoy)
					{
						chart.NSeries[index].DataLabels.ShowValue = true;
					}
					break;
				}
				chart.NSeries[index].DataLabels.ShowValue = seriesFormatter.bqfi.baot;
				context.asob[chartReader.bacu.bgli[index].anur.Code] = seriesFormatter;
			}
			index++;
		}
	}

	/// <summary>
	/// (uint)(type - 35) &lt;= 1 is true only for enum values 35 and 36, and (uint)(type - 44)
	/// &lt;= 4 only for 44 through 48. The unsigned cast makes values below each start wrap to
	/// large numbers and fail. For example, 46 gives 2 and counts, while 34 wraps to uint.MaxValue
	/// and does not.
	/// </summary>
	private bool IsSwappedType(global::Aspose.Cells.Charts.ChartType type)
	{
		if ((uint)(type - 35) <= 1u || (uint)(type - 44) <= 4u)
		{
			return true;
		}
		return false;
	}

	private void LoadSeriesData()
	{
		seriesDataReader = (PivotRecordReader)context.asnx[chartReader.bacd.Code];
		if (seriesDataReader == null)
		{
			seriesDataReader = new PivotRecordReader(context, tableBuilder, worksheet);
			seriesDataReader.ParseRecords(context.asoj(chartReader.bacd.Code, (RecordId)12006, protoRecord, true));
		}
		// True when the reader's atpk is 2; types matched by IsSwappedType invert it. The result
		// is passed to NSeries.Add as isVertical and decides below which ranges become categories.
		bool flag = seriesDataReader.atpk == 2;
		if (IsSwappedType(chart.Type))
		{
			flag = !flag;
		}
		string text = StringTable.xjd(-301319400);
		List<global::Aspose.Cells.CellArea> list = new List<global::Aspose.Cells.CellArea>();
		List<global::Aspose.Cells.Range> list2 = new List<global::Aspose.Cells.Range>();
		// Ranges on the sheet whose index matches the source range's sheet go into list as cell
		// areas, so they can be merged and written through cblo. Ranges on any other sheet keep
		// their full RefersTo text.
		using (IEnumerator enumerator = seriesDataReader.atpl.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				global::Aspose.Cells.Range range2 = (global::Aspose.Cells.Range)enumerator.Current;
				if (seriesDataReader.sourceRange.akja().bqfv() == range2.Worksheet.Index)
				{
					list.Add(range2.chad());
				}
				else
				{
					list2.Add(range2);
				}
			}
		}
		// Adjacent areas on the source sheet are merged first; ranges on other sheets follow them.
		CellAreaOps.MergeAreasUntilStable(list);
		// Indexes below list.Count write merged areas and the rest write other-sheet ranges. For
		// example, 2 areas and 1 foreign range come out as area, area, range, with a separator
		// after the first two only.
		int count = list.Count + list2.Count;
		for (int i = 0; i < count; i++)
		{
			if (i < list.Count)
			{
				global::Aspose.Cells.CellArea cellArea2 = list[i];
				text += cellArea2.cblo();
			}
			else
			{
				global::Aspose.Cells.Range range3 = list2[i - list.Count];
				string text2 = range3.RefersTo;
				// When the text starts with the table prefix, TrimStart removes every leading '='
				// before the reference is embedded in the combined text.
				if (text2.StartsWith(StringTable.xjd(-301352423)))
				{
					text2 = text2.TrimStart('=');
				}
				text += text2;
			}
			if (i < count - 1)
			{
				text += StringTable.xjd(-301353964);
			}
		}
		text += StringTable.xjd(-301355198);
		// Series are added only when the assembled text differs from the table's comparison
		// string.
		if (text != StringTable.xjd(-301319401))
		{
			string name = text;
			bool isVertical = flag;
			chart.NSeries.Add(name, isVertical);
		}
		// If atpm ranges exist but there are no atpn ranges, the flag is forced true, so the
		// branch below uses atpm as category data.
		if (seriesDataReader.atpm.Count != 0 && seriesDataReader.atpn.Count == 0 && !flag)
		{
			flag = true;
		}
		// With the flag false, atpn ranges become the category data and atpm ranges name the
		// series by position; with it true, the two roles swap.
		if (!flag)
		{
			string text3 = StringTable.xjd(-301319400);
			if (seriesDataReader.atpn != null)
			{
				for (int j = 0; j < seriesDataReader.atpn.Count; j++)
				{
					global::Aspose.Cells.Range range5 = (global::Aspose.Cells.Range)seriesDataReader.atpn[j];
					if (seriesDataReader.sourceRange.akja().bqfv() == range5.Worksheet.Index)
					{
						global::Aspose.Cells.CellArea cellArea5 = range5.chad();
						text3 += cellArea5.cblo();
					}
					else
					{
						string text5 = range5.RefersTo;
						if (text5.StartsWith(StringTable.xjd(-301352423)))
						{
							text5 = text5.TrimStart('=');
						}
						text3 += text5;
					}
					if (j < seriesDataReader.atpn.Count - 1)
					{
						text3 += StringTable.xjd(-301353964);
					}
				}
				text3 += StringTable.xjd(-301355198);
				if (text3 != StringTable.xjd(-301319401))
				{
					chart.NSeries.CategoryData = text3;
				}
			}
			if (seriesDataReader.atpm != null)
			{
				for (int k = 0; k < seriesDataReader.atpm.Count; k++)
				{
					global::Aspose.Cells.Range range7 = (global::Aspose.Cells.Range)seriesDataReader.atpm[k];
					if (seriesDataReader.sourceRange.akja().bqfv() == range7.Worksheet.Index)
					{
						// A name is assigned by index only while a series with that index exists,
						// so surplus ranges are skipped. Each name is the table prefix followed by
						// the reference.
						if (k < chart.NSeries.Count)
						{
							global::Aspose.Cells.CellArea cellArea7 = range7.chad();
							chart.NSeries[k].Name = StringTable.xjd(-301352423) + cellArea7.cblo();
						}
					}
					else
					{
						string text7 = range7.RefersTo;
						if (text7.StartsWith(StringTable.xjd(-301352423)))
						{
							text7 = text7.TrimStart('=');
						}
						if (k < chart.NSeries.Count)
						{
							chart.NSeries[k].Name = StringTable.xjd(-301352423) + text7;
						}
					}
				}
			}
		}
		else
		{
			string text9 = StringTable.xjd(-301319400);
			if (seriesDataReader.atpm != null)
			{
				for (int l = 0; l < seriesDataReader.atpm.Count; l++)
				{
					global::Aspose.Cells.Range range9 = (global::Aspose.Cells.Range)seriesDataReader.atpm[l];
					if (seriesDataReader.sourceRange.akja().bqfv() == range9.Worksheet.Index)
					{
						global::Aspose.Cells.CellArea cellArea9 = range9.chad();
						text9 += cellArea9.cblo();
					}
					else
					{
						string text11 = range9.RefersTo;
						if (text11.StartsWith(StringTable.xjd(-301352423)))
						{
							text11 = text11.TrimStart('=');
						}
						text9 += text11;
					}
					if (l < seriesDataReader.atpm.Count - 1)
					{
						text9 += StringTable.xjd(-301353964);
					}
				}
				text9 += StringTable.xjd(-301355198);
				if (text9 != StringTable.xjd(-301319401))
				{
					chart.NSeries.CategoryData = text9;
				}
			}
			if (seriesDataReader.atpn != null)
			{
				for (int m = 0; m < seriesDataReader.atpn.Count; m++)
				{
					global::Aspose.Cells.Range range11 = (global::Aspose.Cells.Range)seriesDataReader.atpn[m];
					if (seriesDataReader.sourceRange.akja().bqfv() == range11.Worksheet.Index)
					{
						if (m < chart.NSeries.Count)
						{
							global::Aspose.Cells.CellArea cellArea11 = range11.chad();
							chart.NSeries[m].Name = StringTable.xjd(-301352423) + cellArea11.cblo();
						}
						continue;
					}
					string text13 = range11.RefersTo;
					if (text13.StartsWith(StringTable.xjd(-301352423)))
					{
						text13 = text13.TrimStart('=');
					}
					if (m < chart.NSeries.Count)
					{
						chart.NSeries[m].Name = StringTable.xjd(-301352423) + text13;
					}
				}
			}
		}
		// The reader is stored back under its record code even when it came from the cache, so the
		// entry is always set after this method.
		context.asnx[chartReader.bacd.Code] = seriesDataReader;
	}

	/// <summary>
	/// Maps the chart record's type code to a ChartType. Codes 0, 1, 26 and any code above 27 fall
	/// back to Column, as do 10, 11 and 20 explicitly. For example, code 24 gives Bubble, the same
	/// as 22.
	/// </summary>
	private global::Aspose.Cells.Charts.ChartType GetChartType()
	{
		global::Aspose.Cells.Charts.ChartType result = global::Aspose.Cells.Charts.ChartType.Column;
		switch ((int)chartReader.bacc)
		{
		case 2:
			result = global::Aspose.Cells.Charts.ChartType.Bar;
			break;
		case 3:
			result = global::Aspose.Cells.Charts.ChartType.Line;
			break;
		case 4:
			result = global::Aspose.Cells.Charts.ChartType.Area;
			break;
		case 5:
			result = global::Aspose.Cells.Charts.ChartType.Pie;
			break;
		case 6:
			result = global::Aspose.Cells.Charts.ChartType.ColumnStacked;
			break;
		case 7:
			result = global::Aspose.Cells.Charts.ChartType.BarStacked;
			break;
		case 8:
			result = global::Aspose.Cells.Charts.ChartType.AreaStacked;
			break;
		case 9:
			result = global::Aspose.Cells.Charts.ChartType.Scatter;
			break;
		case 10:
			result = global::Aspose.Cells.Charts.ChartType.Column;
			break;
		case 11:
			result = global::Aspose.Cells.Charts.ChartType.Column;
			break;
		case 12:
			result = global::Aspose.Cells.Charts.ChartType.Column3D;
			break;
		case 13:
			result = global::Aspose.Cells.Charts.ChartType.Bar3DClustered;
			break;
		case 14:
			result = global::Aspose.Cells.Charts.ChartType.Line3D;
			break;
		case 15:
			result = global::Aspose.Cells.Charts.ChartType.Area3D;
			break;
		case 16:
			result = global::Aspose.Cells.Charts.ChartType.Pie3D;
			break;
		case 17:
			result = global::Aspose.Cells.Charts.ChartType.Column3DStacked;
			break;
		case 18:
			result = global::Aspose.Cells.Charts.ChartType.Bar3DStacked;
			break;
		case 19:
			result = global::Aspose.Cells.Charts.ChartType.Area3DStacked;
			break;
		case 20:
			result = global::Aspose.Cells.Charts.ChartType.Column;
			break;
		case 21:
			result = global::Aspose.Cells.Charts.ChartType.Bar;
			break;
		case 22:
			result = global::Aspose.Cells.Charts.ChartType.Bubble;
			break;
		case 23:
			result = global::Aspose.Cells.Charts.ChartType.Scatter;
			break;
		case 24:
			result = global::Aspose.Cells.Charts.ChartType.Bubble;
			break;
		case 25:
			result = global::Aspose.Cells.Charts.ChartType.Doughnut;
			break;
		case 27:
			result = global::Aspose.Cells.Charts.ChartType.Radar;
			break;
		case 0:
		case 1:
			break;
		}
		return result;
	}

	/// <summary>
	/// The profile's two coordinate pairs are converted with PointsScaleToInt at the library DPI
	/// and passed to AddFloatingChart in this order. The returned index then selects the new chart
	/// from the same collection.
	/// </summary>
	private void CreateChart()
	{
		global::Aspose.Cells.Charts.ChartType chartType = GetChartType();
		ChartSpec rect = sheet.Profile;
		int index = worksheet.ciyl.AddFloatingChart(chartType, UnitConverter3.PointsScaleToInt(rect.bdcc.bkcj, global::Aspose.Cells.CellsHelper.DPI), UnitConverter3.PointsScaleToInt(rect.bdcc.bkck, global::Aspose.Cells.CellsHelper.DPI), UnitConverter3.PointsScaleToInt(rect.bdcd.tzd, global::Aspose.Cells.CellsHelper.DPI), UnitConverter3.PointsScaleToInt(rect.bdcd.tze, global::Aspose.Cells.CellsHelper.DPI));
		chart = worksheet.ciyl[index];
	}

	/// <summary>
	/// A series gets ShowValue when any metadata entry whose offset equals the series' record code
	/// has one of the eight label flags set. The inner loop stops at the first such entry, and
	/// indexes past the chart's series count are skipped.
	/// </summary>
	private void ApplyLabels(global::Aspose.Cells.Charts.Chart targetChart)
	{
		ChartMetadata metadata = context.asoe;
		SeriesGroup seriesGroup = chartReader.bacu;
		PayloadMessage4 titleRecord = chartReader.bacl;
		PayloadMessage4 valueAxisRecord = chartReader.bacp;
		PayloadMessage4 categoryAxisRecord = chartReader.bacr;
		if (metadata.yic != null && seriesGroup != null)
		{
			for (int i = 0; i < seriesGroup.bgli.Length; i++)
			{
				long code = seriesGroup.bgli[i].anur.Code;
				ChunkEntry[] entries = metadata.yic;
				foreach (ChunkEntry entry in entries)
				{
					if (code == entry.Offset && (entry.Chunk.baos || entry.Chunk.baot || entry.Chunk.baou || entry.Chunk.baov || entry.Chunk.baow || entry.Chunk.baox || entry.Chunk.baoy || entry.Chunk.baoz) && i < targetChart.NSeries.Count)
					{
						targetChart.NSeries[i].DataLabels.ShowValue = true;
						break;
					}
				}
			}
		}
		// Title text is copied only when the metadata entry and the chart's title record both
		// exist and the entry's lsh flag is set.
		if (metadata.yid != null && titleRecord != null && metadata.yid.lsh)
		{
			targetChart.Title.Text = metadata.yid.lsj;
		}
		// Returns when yib is missing or when both axis records are absent; the non-short-circuit
		// & gives the same result as && here.
		if (metadata.yib == null || ((valueAxisRecord == null) & (categoryAxisRecord == null)))
		{
			return;
		}
		// The value axis title reads yib entry 0 and the category axis title reads entry 2, so yib
		// needs at least three entries when a category axis record exists.
		if (valueAxisRecord != null)
		{
			targetChart.ValueAxis.Title.Text = metadata.yib[0].bxbx;
		}
		if (categoryAxisRecord != null)
		{
			targetChart.CategoryAxis.Title.Text = metadata.yib[2].bxbw;
		}
	}

	private void LoadChartData()
	{
		LoadSeriesData();
	}

	/// <summary>
	/// Consumes tokens until one of kind 0 appears. Kind 1 deserializes the sheet profile, and kind
	/// 10000 creates a new chart reader, replacing any earlier one. Any other kind is handed to
	/// bqyq with its payload. The position of the default label in the switch has no effect.
	/// </summary>
	private void ReadRecords(RecordReader4 reader)
	{
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				sheet.Deserialize(reader);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			case 10000:
				chartReader = new ChartRecordReader(context);
				chartReader.badc(reader);
				break;
			}
		}
	}
}
