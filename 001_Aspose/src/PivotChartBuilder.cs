/*
 * Fills a chart's series and categories from the ranges a pivot table has already laid out on its
 * sheet. The constructor takes a snapshot of the table's row and column paths, field counts,
 * values-field axis and position, and the localized name for empty items. BuildSeries trims the
 * chart's series or adds to them until their number matches the series-producing column paths. It
 * points each series at one data-body column through BuildRangeFormula, stores cached cell values
 * and a composed name as literals, and gives every series the same category range and labels.
 * BuildCategoryLabels builds those labels by walking the row paths.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;


internal sealed class PivotChartBuilder
{
	private PivotTable pivotTable;

	private List<PivotItemPath> rowPaths;

	private List<PivotItemPath> columnPaths;

	private WorksheetCollection worksheets;

	private Cells cells;

	private int dataFieldCount;

	private int rowFieldCount;

	internal PivotFieldType valuesFieldType;

	/// <summary>
	/// Stays -1 when the table has no values field; otherwise set in the constructor from that
	/// field's Position.
	/// </summary>
	private int valuesFieldPosition = -1;

	/// <summary>
	/// Used for items whose value is null; the constructor replaces this default with the name from
	/// the globalization settings.
	/// </summary>
	private string emptyDataName = "*empty*";

	internal PivotChartBuilder(PivotTable table)
	{
		pivotTable = table;
		worksheets = table.cgqy().Worksheets;
		cells = table.cgqw().Cells;
		rowPaths = table.cgpm;
		columnPaths = table.cgpn;
		dataFieldCount = table.DataFields.Count;
		rowFieldCount = table.RowFields.Count;
		if (pivotTable.cgpl != null)
		{
			// Position is copied into cgkt before it is read, so valuesFieldPosition always equals
			// the values field's current Position.
			pivotTable.cgpl.cgkt = pivotTable.cgpl.Position;
			valuesFieldType = pivotTable.cgpl.cgkp;
			valuesFieldPosition = pivotTable.cgpl.cgkt;
		}
		GlobalizationSettings globalizationSettings = worksheets.cjet().Settings.GlobalizationSettings;
		emptyDataName = globalizationSettings.GetEmptyDataName();
	}

	internal void BuildSeries(Chart chart, string sheetName)
	{
		// Without column paths the chart is left with no series at all.
		if (columnPaths == null)
		{
			chart.NSeries.Clear();
			return;
		}
		int column;
		int columnFieldCount = pivotTable.ColumnFields.Count;
		CellArea rowRange = pivotTable.RowRange;
		CellArea dataBodyRange = pivotTable.DataBodyRange;
		CellArea columnRange = pivotTable.ColumnRange;
		int seriesIndex = 0;
		int seriesCount = 0;
		// A column path counts as a series when slot 2 is positive and slot 1 is zero; if none
		// qualify, every column path counts. E.g. 6 paths of which 3 qualify give 3 series, and
		// any extra series are removed from the end.
		for (int i = 0; i < columnPaths.Count; i++)
		{
			int[] slots = columnPaths[i].Slots;
			if (slots[2] > 0 && slots[1] == 0)
			{
				seriesCount++;
			}
		}
		if (seriesCount == 0)
		{
			seriesCount = columnPaths.Count;
		}
		while (chart.NSeries.Count > seriesCount)
		{
			chart.NSeries.RemoveAt(chart.NSeries.Count - 1);
		}
		// Existing series are reused by index through these accessors so they keep their own
		// settings; new ones are added only past the current count.
		ArrayList accessors = chart.NSeries.ccog();
		for (column = 0; column < columnPaths.Count; column++)
		{
			ArrayList values = new ArrayList();
			PivotItemPath path = columnPaths[column];
			int[] pathSlots = path.Slots;
			// With no column fields every column path becomes a series, whatever its slots say.
			if ((pathSlots[2] > 0 && pathSlots[1] == 0) || columnFieldCount == 0)
			{
				Series series = null;
				// The values range spans the full data-body height at this path's column offset;
				// e.g. data body starting at column 3 with column 2 gives sheet column 5.
				string valuesFormula = BuildRangeFormula(true, sheetName, dataBodyRange.StartRow, dataBodyRange.StartColumn + column, dataBodyRange.EndRow, dataBodyRange.StartColumn + column);
				if (seriesIndex >= chart.NSeries.Count)
				{
					chart.NSeries.Add(valuesFormula, true);
					series = chart.NSeries[seriesIndex];
				}
				else
				{
					series = ((SeriesAccessor)accessors[seriesIndex]).bhqn();
					series.Values = valuesFormula;
				}
				seriesIndex++;
				if (rowPaths != null)
				{
					for (int j = 0; j < rowPaths.Count; j++)
					{
						PivotItemPath rowPath = rowPaths[j];
						// Only leaf row lines (not grand, at the last regular level, no subtotal)
						// add a cached value, unless the table has no row fields, in which case
						// every row path does.
						if (pivotTable.RowFields.Count == 0 || (rowPath.GetLineKind() != AxisEntryKind.Grand && rowPath.IsLastRegularLevel(pivotTable.RowFields) && !rowPath.HasAnySubtotal()))
						{
							PivotItemPath columnPath = columnPaths[column];
							PivotField dataField = PivotTableRenderer.wxb(pivotTable, rowPath, columnPath);
							if (dataField != null)
							{
								// The number format of the first matching data field is stored
								// once per series via SetSeriesName; a built-in Number is turned
								// into a format string through xor first.
								if (string.IsNullOrEmpty(series.ccmy().GetSeriesName()))
								{
									if (!string.IsNullOrEmpty(dataField.NumberFormat))
									{
										series.ccmy().SetSeriesName(dataField.NumberFormat);
									}
									else if (dataField.Number != 0)
									{
										series.ccmy().SetSeriesName(worksheets.cjet().Settings.ciwy().xor(dataField.Number));
									}
								}
								// Row j of the data body is read for row path j, so the row paths
								// are taken to line up one-to-one with data-body rows.
								Cell cell = cells[dataBodyRange.StartRow + j, dataBodyRange.StartColumn + column];
								if (cell.Type == CellValueType.IsNumeric || cell.Type == CellValueType.IsDateTime)
								{
									values.Add(cell.DoubleValue);
								}
								else
								{
									// Non-numeric cells add null so that later values stay at
									// their row's position in the literal list.
									values.Add(null);
								}
							}
						}
					}
				}
				series.ccmy().SetLiterals(values);
				series.Name = BuildRangeFormula(true, sheetName, columnRange.StartRow, columnRange.StartColumn + column, columnRange.EndRow, columnRange.StartColumn + column);
				if (columnFieldCount == 0)
				{
					// With no column fields the series is named with the localized total text.
					series.ccll.AddLiteral(worksheets.cjet().Settings.GlobalizationSettings.PivotSettings.GetTextOfTotal(), true);
				}
				else
				{
					StringBuilder stringBuilder = new StringBuilder();
					// Joins the item of each column-field level up to the path's field index;
					// indices outside a field's item list are skipped, and items with a null value
					// contribute their owner field's display name.
					for (int k = 0; k < path.GetFieldIndex(); k++)
					{
						int itemIndex = path[k];
						if (itemIndex < 0 || itemIndex >= pivotTable.ColumnFields[k].PivotItems.Count)
						{
							continue;
						}
						PivotItem item = pivotTable.ColumnFields[k].PivotItems[itemIndex];
						object itemValue = item.Value;
						if (itemValue != null)
						{
							Style style = PivotTableRenderer.wxb(worksheets, pivotTable.ColumnFields[k], item);
							// Dates and items whose style has a custom format string or a non-zero
							// built-in number are formatted; a non-zero Number wins over the
							// custom string.
							if (itemValue is DateTime || !style.chzf().Equals(string.Empty) || style.Number != 0)
							{
								ChartFormat format = worksheets.cjet().Settings.ciwy();
								string numberFormat = ((style.Number == 0) ? style.chzf() : format.xor(style.Number));
								string formattedValue = ValueFormatter.ttb(format, itemValue, numberFormat);
								stringBuilder.Append(formattedValue);
							}
							else
							{
								stringBuilder.Append(itemValue.ToString());
							}
							// " / " goes after every level except the last, and only after items
							// with a value.
							if (path.GetFieldIndex() > 0 && k != path.GetFieldIndex() - 1)
							{
								stringBuilder.Append(" / ");
							}
						}
						else
						{
							PivotField ownerField = item.cgnw();
							if (ownerField != null)
							{
								stringBuilder.Append(ownerField.DisplayName);
							}
						}
					}
					series.ccll.AddLiteral(stringBuilder.ToString(), true);
				}
			}
		}
		string categoryFormula = null;
		// The full row range is used when there are no row fields, when the only column field is
		// the values field, or when the values field sits on the row axis; otherwise the range
		// starts one row lower, but no lower than the data body's first row.
		if (rowFieldCount == 0 || (columnFieldCount == 1 && pivotTable.ColumnFields[0].IsValuesField) || (rowFieldCount > 0 && pivotTable.ValuesField != null && pivotTable.ValuesField.cgkp == PivotFieldType.Row))
		{
			// A negative EndColumn means there is no row area, and categoryFormula stays null.
			if (rowRange.EndColumn >= 0)
			{
				categoryFormula = BuildRangeFormula(true, sheetName, rowRange.StartRow, rowRange.StartColumn, rowRange.EndRow, rowRange.EndColumn);
			}
		}
		else
		{
			int startRow = rowRange.StartRow + 1;
			if (startRow > dataBodyRange.StartRow)
			{
				startRow = dataBodyRange.StartRow;
			}
			categoryFormula = BuildRangeFormula(true, sheetName, startRow, rowRange.StartColumn, rowRange.EndRow, rowRange.EndColumn);
		}
		ArrayList categories;
		categories = BuildCategoryLabels(out var categoryFormat);
		foreach (Series item in chart.NSeries)
		{
			// Each series gets its own copy of the labels, so changing one series' list does not
			// affect the others.
			ArrayList labels = new ArrayList();
			labels.AddRange(categories);
			item.XValues = categoryFormula;
			if (item.ccna() == null)
			{
				// A series without a category source gets a new one before its literals are set.
				item.ccml(new ChartSeriesSource(chart));
			}
			item.ccna().SetLiterals(labels);
			item.ccna().SetSeriesName(categoryFormat);
		}
	}

	/// <summary>
	/// Returns labels in row-path order and sets format to the first number format found. The parts
	/// gathered for one path are only turned into a label at the start of the next accepted
	/// iteration, and the last path's parts are flushed after the loop.
	/// </summary>
	private ArrayList BuildCategoryLabels(out string format)
	{
		format = string.Empty;
		if (pivotTable.cgpm == null)
		{
			return new ArrayList();
		}
		ArrayList labels;
		int firstStart;
		StringBuilder stringBuilder = new StringBuilder();
		ArrayList parts = new ArrayList();
		labels = new ArrayList();
		object value = null;
		firstStart = -1;
		int lastStart = -1;
		for (int i = 0; i < pivotTable.cgpm.Count; i++)
		{
			if (parts.Count > 0)
			{
				stringBuilder = new StringBuilder();
				if (parts.Count == 1)
				{
					// When a later path starts at a deeper sequence id than an earlier one, its
					// text is put in front of the previous label instead of forming a new label.
					// E.g. "Q1\nEast" followed by a path holding only "Q2" becomes "Q2 -
					// Q1\nEast".
					if (firstStart != lastStart && lastStart > firstStart)
					{
						labels[labels.Count - 1] = parts[0]?.ToString() + " - " + labels[labels.Count - 1]?.ToString();
						firstStart = lastStart;
					}
					else
					{
						labels.Add(parts[0]);
					}
				}
				else
				{
					// A multi-level label lists the innermost level first, one level per line,
					// ending with the outermost part.
					for (int j = parts.Count - 1; j > 0; j--)
					{
						stringBuilder.Append(parts[j]);
						stringBuilder.Append('\n');
					}
					stringBuilder.Append(parts[0]);
					if (firstStart != lastStart && lastStart > firstStart)
					{
						labels[labels.Count - 1] = stringBuilder.ToString() + " - " + labels[labels.Count - 1]?.ToString();
						firstStart = -1;
					}
					else
					{
						labels.Add(stringBuilder.ToString());
						firstStart = -1;
					}
				}
				parts = new ArrayList();
			}
			PivotItemPath path = pivotTable.cgpm[i];
			if (path.IsSubtotalFlagged() || path.IsCollapsed() || path.GetLineKind() == AxisEntryKind.Blank || path.GetLineKind() == AxisEntryKind.Grand)
			{
				continue;
			}
			if (path.GetFieldIndex() == 0 && pivotTable.RowFields.Count == 0)
			{
				labels.Add(worksheets.cjet().Settings.GlobalizationSettings.PivotSettings.GetTextOfTotal());
				continue;
			}
			// firstStart holds the smallest sequence id seen since the last reset, and lastStart
			// holds the current path's id; comparing them decides the merge above.
			if (firstStart == -1 || firstStart > path.GetSequenceId())
			{
				firstStart = path.GetSequenceId();
			}
			lastStart = path.GetSequenceId();
			// Only levels from the path's sequence id up to its field index are read; an item
			// index of 32767 skips that level.
			for (int k = path.GetSequenceId(); k < path.GetFieldIndex(); k++)
			{
				int itemIndex = path[k];
				if (itemIndex == 32767)
				{
					continue;
				}
				PivotItem item = pivotTable.RowFields[k].PivotItems[itemIndex];
				// At the values field's row position the level shows a data field's display name
				// instead of an item, with the data field chosen by GetLevelFlags; indices past
				// the data field count skip the level.
				if (pivotTable.ValuesField != null && pivotTable.ValuesField.cgkp == PivotFieldType.Row && valuesFieldPosition >= 0 && k == valuesFieldPosition)
				{
					int dataFieldIndex = path.GetLevelFlags();
					if (dataFieldIndex >= dataFieldCount)
					{
						continue;
					}
					if (format == string.Empty)
					{
						if (!string.IsNullOrEmpty(pivotTable.DataFields[dataFieldIndex].NumberFormat))
						{
							format = pivotTable.DataFields[dataFieldIndex].NumberFormat;
						}
						else if (pivotTable.DataFields[dataFieldIndex].Number != 0)
						{
							format = worksheets.cjet().Settings.ciwy().xor(pivotTable.DataFields[dataFieldIndex].Number);
						}
					}
					value = pivotTable.DataFields[dataFieldIndex].DisplayName;
					if (value == null)
					{
						parts.Add(emptyDataName);
					}
					else
					{
						parts.Add(value);
					}
					continue;
				}
				if (format == string.Empty)
				{
					if (!string.IsNullOrEmpty(pivotTable.RowFields[k].NumberFormat))
					{
						format = pivotTable.RowFields[k].NumberFormat;
					}
					else if (pivotTable.RowFields[k].Number != 0)
					{
						format = worksheets.cjet().Settings.ciwy().xor(pivotTable.RowFields[k].Number);
					}
					else
					{
						// With no explicit format, the field's cgkr.ahnj is looked up through
						// cjfe, and a date-kind item with no result falls back to built-in number
						// 14.
						format = worksheets.cjet().Worksheets.cjfe(pivotTable.RowFields[k].cgkr.ahnj);
						if (format == string.Empty && item != null && item.cgoi() == ValueKind7.DateTime)
						{
							format = worksheets.cjet().Settings.ciwy().xor(14);
						}
					}
				}
				value = item.Value;
				if (value == null)
				{
					parts.Add(emptyDataName);
				}
				else
				{
					parts.Add(value);
				}
			}
		}
		// Flushes the parts of the last accepted path, unless labels already has as many entries
		// as there are row paths.
		if (labels.Count < pivotTable.cgpm.Count && parts.Count > 0)
		{
			stringBuilder = new StringBuilder();
			if (parts.Count == 1)
			{
				if (firstStart != lastStart && lastStart > firstStart)
				{
					labels[labels.Count - 1] = parts[0]?.ToString() + " - " + labels[labels.Count - 1]?.ToString();
					firstStart = -1;
				}
				else
				{
					labels.Add(parts[0]);
				}
			}
			else
			{
				for (int index = parts.Count - 1; index > 0; index--)
				{
					stringBuilder.Append(parts[index]);
					stringBuilder.Append('\n');
				}
				stringBuilder.Append(parts[0]);
				if (firstStart != lastStart && lastStart > firstStart)
				{
					labels[labels.Count - 1] = stringBuilder.ToString() + " - " + labels[labels.Count - 1]?.ToString();
					firstStart = -1;
				}
				else
				{
					labels.Add(stringBuilder.ToString());
				}
			}
		}
		return labels;
	}

	/// <summary>
	/// Builds "=" + sheet name + "!" + start cell, with ":" + end cell added only when asRange
	/// holds. A one-cell area drops the range even when asRange is true; the references themselves
	/// are written by CellsHelper.cbpb.
	/// </summary>
	private string BuildRangeFormula(bool asRange, string sheetName, int startRow, int startColumn, int endRow, int endColumn)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('=');
		stringBuilder.Append(sheetName);
		stringBuilder.Append('!');
		CellsHelper.cbpb(stringBuilder, startRow, startColumn);
		if (startRow == endRow && startColumn == endColumn)
		{
			asRange = false;
		}
		if (asRange)
		{
			stringBuilder.Append(':');
			CellsHelper.cbpb(stringBuilder, endRow, endColumn);
		}
		return stringBuilder.ToString();
	}
}
