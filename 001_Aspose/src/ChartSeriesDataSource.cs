/*
 * Copies a chart's category and series data into the first worksheet of a separate workbook. It
 * returns replacement series sources whose literals hold the same values and whose formula text,
 * when writeFormulas is set, names the written cells. Categories fill columns 0 to levelCount-1
 * from row 1, and each series then takes the next column, with part 0 written from row 0 and part
 * 2 from row 1. nextColumn advances only after part 2, so a series' part 0 must come before its
 * part 2 to share a column.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ChartSeriesDataSource : ChartXmlWriter
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<ChartSeriesSource[]> cachedSources;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isStockChart;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Cells cells;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int firstRow;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextColumn;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChartSeriesSource categorySource;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool writeFormulas;

	internal ChartSeriesDataSource(Workbook targetWorkbook, ChartExportContext exportContext, bool withFormulas) : base(exportContext)
	{
		writeFormulas = withFormulas;
		workbook = targetWorkbook;
		// Date1904 is copied so serial date numbers put into cells are read against the same base
		// as the source workbook.
		workbook.Settings.Date1904 = exportContext.Context.Workbook.Settings.Date1904;
		cells = workbook.Worksheets[0].Cells;
		cachedSources = new List<ChartSeriesSource[]>();
		firstRow = 1;
		nextColumn = 1;
		categorySource = BuildCategorySource(exportContext);
	}

	internal override void WriteHeader(XmlStreamWriter writer)
	{
		// The middle of the header text is chosen by the Date1904 setting.
		string text = StringTable.GetString(-301949424) + (workbook.Settings.Date1904 ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666)) + StringTable.GetString(-301226311);
		writer.WriteRawString(text);
	}

	internal override string GetLabel(ChartExportContext exportContext, ChartSeriesSource source)
	{
		return source.GetFormulaTextDefault();
	}

	internal override ChartSeriesSource GetSeriesPart(ChartSeriesSource source, int part)
	{
		ChartSeriesSource result = ((source != null) ? FindCachedSource(source) : null);
		if (result != null)
		{
			return result;
		}
		// Part 1 returns the shared category source, and any part other than 0, 1 or 2 gives null.
		switch (part)
		{
		case 0:
			result = BuildSeriesColumn(source, 0, nextColumn);
			break;
		case 1:
			result = categorySource;
			break;
		case 2:
			result = BuildSeriesColumn(source, firstRow, nextColumn);
			nextColumn++;
			break;
		}
		return result;
	}

	private ChartSeriesSource BuildCategorySource(ChartExportContext exportContext)
	{
		Chart chart = exportContext.Chart;
		isStockChart = chart.IsStockChart();
		// Bubble and scatter charts, and charts with no series, get no category column.
		if (chart.NSeries.Count == 0 || ChartTypeHelper.IsBubbleOrScatter(chart.Type))
		{
			return null;
		}
		ChartSeriesSource categories = chart.NSeries[0].GetCategorySource();
		if (categories != null && !categories.IsEmpty())
		{
			int levelCount = 1;
			bool hasText = false;
			ArrayList values = categories.GetChartDataValues(categories.IsVerticalRange(), isStockChart, chart.PlotVisibleCellsOnly, ref levelCount, ref hasText);
			// Series columns start right after the category level columns.
			nextColumn = levelCount;
			int valueCount = values.Count;
			ArrayList levels = values;
			// Multi-level categories arrive as one list per level, and the first level's length
			// sets the row count. A single level is wrapped so that both shapes loop the same way.
			if (levelCount > 1)
			{
				valueCount = ((ArrayList)values[0]).Count;
			}
			else
			{
				levels = new ArrayList();
				levels.Add(values);
			}
			CellArea cellArea = CellArea.CreateCellArea(firstRow, 0, firstRow + valueCount - 1, levelCount - 1);
			ChartSeriesSource result = new ChartSeriesSource(Context.Chart, writeFormulas ? (StringTable.GetString(-301949320) + cellArea.ToRangeString()) : null, (ChartSeriesSource)null);
			result.SetSeriesName(categories.GetSeriesName());
			result.SetLiterals(new ArrayList());
			int column = 0;
			foreach (ArrayList level in levels)
			{
				int row = 1;
				int index = 0;
				foreach (ChartDataValue value in level)
				{
					Cell cell = cells[row, column];
					cell.PutValue(value.RawValue);
					// A custom format string takes precedence; otherwise a non-zero built-in
					// number format index is applied.
					if (StringHelper.DiffersFrom(StringTable.GetString(-301253118), value.FormatString))
					{
						Style style = cell.GetStyle();
						style.Custom = value.FormatString;
						cell.SetStyleInternal(style);
					}
					else if (value.NumberFormatIndex != 0)
					{
						Style style2 = cell.GetStyle();
						style2.Number = value.NumberFormatIndex;
						cell.SetStyleInternal(style2);
					}
					// Level 0 sets each literal, and each later level puts its text and a
					// separator in front. Levels A then X give X, the separator, then A.
					if (column == 0)
					{
						result.GetLiterals().Add(value.RawValue);
					}
					else
					{
						result.GetLiterals()[index] = value.StringValue + StringTable.GetString(-301373166) + result.GetLiterals()[index]?.ToString();
					}
					row++;
					index++;
				}
				column++;
			}
			return result;
		}
		return null;
	}

	private ChartSeriesSource BuildSeriesColumn(ChartSeriesSource source, int startRow, int column)
	{
		if (source == null)
		{
			return null;
		}
		bool hasText = false;
		ArrayList values = source.GetValues(source.IsVerticalRange(), isStockChart, ref hasText, false);
		CellArea cellArea = CellArea.CreateCellArea(startRow, column, startRow + values.Count - 1, column);
		ChartSeriesSource result = new ChartSeriesSource(Context.Chart, writeFormulas ? (StringTable.GetString(-301949320) + cellArea.ToRangeString()) : null, (ChartSeriesSource)null);
		result.SetSeriesName(source.GetSeriesName());
		result.SetLiterals(new ArrayList());
		int row = startRow;
		foreach (ChartDataValue value in values)
		{
			Cell cell = cells[row, column];
			// A null value leaves the cell empty but still adds a literal, which keeps the
			// literals aligned with the rows.
			if (value.ValueType != CellValueType.IsNull)
			{
				cell.PutValue(value.RawValue);
			}
			if (StringHelper.DiffersFrom(StringTable.GetString(-301253118), value.FormatString))
			{
				Style style = cell.GetStyle();
				style.Custom = value.FormatString;
				cell.SetStyleInternal(style);
			}
			else if (value.NumberFormatIndex != 0)
			{
				Style style2 = cell.GetStyle();
				style2.Number = value.NumberFormatIndex;
				cell.SetStyleInternal(style2);
			}
			result.GetLiterals().Add(value.RawValue);
			row++;
		}
		return result;
	}

	private ChartSeriesSource FindCachedSource(ChartSeriesSource source)
	{
		if (source.FormulaTokens == null)
		{
			return null;
		}
		// Pairs are checked in order, and the first one that shares the token array or has the
		// same length decides the result. A first entry with null tokens ends the search.
		for (int i = 0; i < cachedSources.Count; i++)
		{
			ChartSeriesSource[] pair = cachedSources[i];
			if (pair[0].FormulaTokens == null)
			{
				return null;
			}
			if (pair[0].FormulaTokens == source.FormulaTokens)
			{
				return pair[1];
			}
			if (pair[0].FormulaTokens.Length == source.FormulaTokens.Length)
			{
				for (int j = 0; j < pair[0].FormulaTokens.Length; j++)
				{
					if (pair[0].FormulaTokens[j] != source.FormulaTokens[j])
					{
						return null;
					}
				}
				return pair[1];
			}
		}
		return null;
	}
}
