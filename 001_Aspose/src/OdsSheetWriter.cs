/*
 * Streams one worksheet into an XmlStreamWriter as a single element. WriteSheet sets up per-call
 * state on the cells (an active range, and a column index plus row scan when the sheet needs one),
 * then writes, in a fixed order: sheet attributes, columns, rows with their cells, conditional
 * formats, sparklines and named ranges. It undoes that setup in a finally block. Column and row
 * outline groups are both tracked in openGroupCount, so CloseGroups runs between the two passes.
 * Each cell carries its value, formula, rich text, hyperlink, field, comments and anchored
 * drawings. Drawings are embedded inline for the Fods save format and written as index-based
 * reference attributes otherwise. All element and attribute names come from StringTable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Ods;

internal sealed partial class OdsSheetWriter
{
	/// <summary>
	/// Per-sheet export context, set once in the constructor. It supplies the table name, styles,
	/// the row iterator (MoveNextRow/RowQuery), title row and column bounds, and
	/// LastColumn/RowCount, which the padding logic measures against.
	/// </summary>
	[FieldFlag]
	private BookContext context;

	[FieldFlag]
	private Worksheet worksheet;

	/// <summary>
	/// Cell store of the worksheet. WriteSheet installs an ActiveRange, and sometimes a
	/// ColumnIndex, on it for the length of one call; both are cleared again in its finally block.
	/// </summary>
	[FieldFlag]
	private Aspose.Cells.Cells cells;

	/// <summary>
	/// Output writer. It is assigned only inside WriteSheet, so every writing method in this class
	/// relies on WriteSheet having run first; BuildEmptyRowCells is the one step that uses its own
	/// writer instead.
	/// </summary>
	[FieldFlag]
	private XmlStreamWriter writer;

	/// <summary>
	/// Number of outline group elements currently open. Column grouping (WriteColumns) and row
	/// grouping (UpdateRowGroups) both change it, and CloseGroups closes that many elements and
	/// resets it to 0. This shared count is why the column pass must end with CloseGroups before
	/// rows start.
	/// </summary>
	private int openGroupCount;

	/// <summary>
	/// Zero-based sheet position given by the caller; it is passed to WriteNamedRanges as
	/// sheetIndex + 1.
	/// </summary>
	private int sheetIndex;

	/// <summary>
	/// 3x3 identity matrix used as the starting transform for rotated shapes in WriteShape.
	/// </summary>
	private double[,] identityMatrix = new double[3, 3]
	{
		{ 1.0, 0.0, 0.0 },
		{ 0.0, 1.0, 0.0 },
		{ 0.0, 0.0, 1.0 }
	};

	/// <summary>
	/// Prebuilt XML for the cells of an empty row: one cell element repeated up to
	/// context.LastColumn. BuildEmptyRowCells fills it before any row is written, and
	/// WriteEmptyRows pastes it raw into every empty row.
	/// </summary>
	private string emptyRowCellsXml;

	/// <summary>
	/// Group level of the previously written row range, compared with the next range's level in
	/// UpdateRowGroups. It is reset to 0 whenever a run of empty rows is inserted.
	/// </summary>
	private int lastGroupLevel;

	/// <summary>
	/// Index of the last row already written, or -1 before the first. Gaps are measured from it,
	/// e.g. last row 4 and next range starting at 8 gives 3 empty rows.
	/// </summary>
	private int lastRowIndex = -1;

	/// <summary>
	/// Last column already written in the current row. It is reset to -1 at the start of each row
	/// and advanced to formatter.LastColumn after each cell.
	/// </summary>
	private int lastColumnIndex = -1;

	/// <summary>
	/// Only stores references. Nothing is written here, and the writer field stays unset until
	/// WriteSheet.
	/// </summary>
	internal OdsSheetWriter(BookContext bookContext, int index)
	{
		context = bookContext;
		worksheet = bookContext.Worksheet;
		cells = worksheet.Cells;
		bookContext.Worksheet.GetPageSetup();
		sheetIndex = index;
	}

	/// <summary>
	/// Entry point for one sheet. The order of the calls below is the order of the child content in
	/// the output, and the last WriteFullEndElement closes the element opened at the top. Any
	/// exception still runs the finally block.
	/// </summary>
	internal void WriteSheet(XmlStreamWriter xmlWriter)
	{
		// Evaluated once so that the setup below and the teardown in finally always agree: the
		// column index and row scan are created only when this flag is true, and torn down only
		// when it is.
		bool useColumnIndex = worksheet.RequiresColumnIndex();
		try
		{
			// The active range is created with -1, -1 and is read later by MoveNextCell and
			// FormatValue for every cell.
			cells.ActiveRange = new ActiveRangeContext(cells, -1, -1);
			if (useColumnIndex)
			{
				// Built over columns up to index 16383 and paired with BeginScan on the rows;
				// EndScan and ClearColumnIndex undo both.
				cells.ColumnIndex = new ColumnIndex(cells, 16383);
				cells.Rows.BeginScan(RowFlags.None);
			}
			// Must run before WriteRows, because WriteEmptyRows pastes the string it builds. It
			// writes into its own StringBuilder, so it can run before the shared writer is
			// assigned.
			BuildEmptyRowCells();
			writer = xmlWriter;
			xmlWriter.WriteSimpleElement(StringTable.GetString(-301307861));
			xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301357850), null, context.TableName);
			// The value is a string-table prefix plus the one-based worksheet index: worksheet
			// Index 0 gives prefix + "1".
			xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, StringTable.GetString(-301411241) + (context.Worksheet.Index + 1).ToString());
			xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301330815), null, context.PrintSetting);
			// For protected sheets a flag attribute is written first. The password hash follows
			// only when HashPassword returns a non-empty string, so a protected sheet may carry
			// the flag without a hash.
			if (context.Worksheet.IsProtected)
			{
				xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301093894), StringTable.GetString(-301353507));
				Protection protection = context.Worksheet.ProtectionData;
				string passwordHash = OdsWorkbookWriter.HashPassword(protection.Password, protection.HashAlgorithm);
				if (!string.IsNullOrEmpty(passwordHash))
				{
					xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301313484), passwordHash);
				}
			}
			// The print area is written only when it is non-empty, after converting its references
			// with the sheet's table name.
			string printArea = context.Worksheet.GetPageSetup().PrintArea;
			if (!string.IsNullOrEmpty(printArea))
			{
				xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301094303), null, ConversionHelper.FormatFormulaReferences(printArea, context.TableName));
			}
			// Child element with two attributes set to the same fixed value, closed immediately so
			// that columns follow as siblings.
			xmlWriter.WriteSimpleElement(StringTable.GetString(-301093908));
			xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301241845), StringTable.GetString(-301303768), null, StringTable.GetString(-301353503));
			xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301241845), StringTable.GetString(-301303790), null, StringTable.GetString(-301353503));
			xmlWriter.WriteFullEndElement();
			// Columns must come before rows: WriteAllColumns finishes with CloseGroups, leaving
			// openGroupCount at 0 for the row groups.
			WriteAllColumns();
			WriteRows();
			WriteConditionalFormats();
			WriteSparklines();
			OdsWorkbookWriter.WriteNamedRanges(xmlWriter, worksheet.Worksheets, sheetIndex + 1, context);
			xmlWriter.WriteFullEndElement();
		}
		finally
		{
			// Clearing in finally keeps the active range, column index and row scan from outliving
			// this call even when writing throws part way.
			cells.ClearActiveRange();
			if (useColumnIndex)
			{
				cells.ClearColumnIndex();
				cells.Rows.EndScan();
			}
		}
	}

	/// <summary>
	/// Delegates to SparklineReportWriter on the shared writer. It runs while the sheet element is
	/// still open, so its output is nested inside it.
	/// </summary>
	private void WriteSparklines()
	{
		SparklineReportWriter sparklineWriter = new SparklineReportWriter(worksheet, writer);
		sparklineWriter.WriteSparklines();
	}

	/// <summary>
	/// Returns formula 1 or formula 2 of a condition, selected by second, as text relative to (row,
	/// column), or null when that formula has no data. One leading '=' is removed: if the formatter
	/// returns "=A1&gt;5" the result is "A1&gt;5".
	/// </summary>
	internal static string GetConditionFormula(OdsExportContext exportContext, Aspose.Cells.FormatCondition condition, bool second, int row, int column)
	{
		byte[] array = ((!second) ? condition.GetFormula1Data() : condition.GetFormula2Data());
		if (array == null)
		{
			return null;
		}
		// The -1 and true arguments are fixed for every condition; only the anchor row and column
		// vary.
		string text = exportContext.FormulaFormatter.Format(-1, array, row, column, true);
		if (!string.IsNullOrEmpty(text) && text[0] == '=')
		{
			text = text.Substring(1);
		}
		return text;
	}

	/// <summary>
	/// Writes one outer element holding one child per conditional-format collection. Nothing is
	/// written when the sheet has no conditional formats or the export context asks to skip
	/// extended content.
	/// </summary>
	private void WriteConditionalFormats()
	{
		if (!worksheet.HasConditionalFormats())
		{
			return;
		}
		if (context.ExportContext.SkipExtendedContent)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301093935));
		foreach (Aspose.Cells.FormatConditionCollection formats in worksheet.ConditionalFormats)
		{
			// Collections with no areas are skipped without writing a child element, so
			// GetFirstArea below always has an area to return.
			if (formats.Areas.GetCount() < 1)
			{
				continue;
			}
			writer.WriteSimpleElement(StringTable.GetString(-301094089));
			// The range attribute lists every area, but formulas and the base cell are anchored
			// only at the top-left of the first area.
			writer.WriteEscapedAttribute(StringTable.GetString(-301094122), ConversionHelper.FormatCellAreas(formats.Areas, worksheet.Name, true));
			CellArea area = formats.Areas.GetFirstArea();
			string baseCell = ConversionHelper.FormatCellReference(area.StartRow, area.StartColumn, worksheet.Name, true);
			for (int i = 0; i < formats.Count; i++)
			{
				Aspose.Cells.FormatCondition condition = formats[i];
				// Color scales, data bars, icon sets and time-period conditions have their own
				// writers and use continue, so no formula is computed for them.
				switch (condition.Type)
				{
				case Aspose.Cells.FormatConditionType.ColorScale:
					WriteColorScale(condition);
					continue;
				case Aspose.Cells.FormatConditionType.DataBar:
					WriteDataBar(condition);
					continue;
				case Aspose.Cells.FormatConditionType.IconSet:
					WriteIconSet(condition);
					continue;
				case Aspose.Cells.FormatConditionType.TimePeriod:
					WriteDateCondition(condition, baseCell);
					continue;
				}
				// Formula 1 is computed once, relative to the first area's top-left cell, and used
				// by the Expression and CellValue cases.
				string formula = GetConditionFormula(context.ExportContext, condition, false, area.StartRow, area.StartColumn);
				switch (condition.Type)
				{
				case Aspose.Cells.FormatConditionType.Expression:
					WriteCondition(condition, StringTable.GetString(-301094037) + formula + StringTable.GetString(-301355198), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.CellValue:
					// Between and NotBetween wrap formula 1 and formula 2 in a prefix, separator
					// and closing string. The other listed operators write a prefix followed by
					// formula 1. An operator not listed here writes no condition element.
					switch (condition.Operator)
					{
					case Aspose.Cells.OperatorType.Between:
						WriteCondition(condition, StringTable.GetString(-301094055) + formula + StringTable.GetString(-301353964) + GetConditionFormula(context.ExportContext, condition, true, area.StartRow, area.StartColumn) + StringTable.GetString(-301355198), baseCell);
						break;
					case Aspose.Cells.OperatorType.NotBetween:
						WriteCondition(condition, StringTable.GetString(-301094070) + formula + StringTable.GetString(-301353964) + GetConditionFormula(context.ExportContext, condition, true, area.StartRow, area.StartColumn) + StringTable.GetString(-301355198), baseCell);
						break;
					case Aspose.Cells.OperatorType.Equal:
						WriteCondition(condition, StringTable.GetString(-301352423) + formula, baseCell);
						break;
					case Aspose.Cells.OperatorType.NotEqual:
						WriteCondition(condition, StringTable.GetString(-301256993) + formula, baseCell);
						break;
					case Aspose.Cells.OperatorType.GreaterOrEqual:
						WriteCondition(condition, StringTable.GetString(-301450344) + formula, baseCell);
						break;
					case Aspose.Cells.OperatorType.GreaterThan:
						WriteCondition(condition, StringTable.GetString(-301382549) + formula, baseCell);
						break;
					case Aspose.Cells.OperatorType.LessOrEqual:
						WriteCondition(condition, StringTable.GetString(-301450335) + formula, baseCell);
						break;
					case Aspose.Cells.OperatorType.LessThan:
						WriteCondition(condition, StringTable.GetString(-301382652) + formula, baseCell);
						break;
					}
					break;
				case Aspose.Cells.FormatConditionType.DuplicateValues:
					WriteCondition(condition, StringTable.GetString(-301285560), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.UniqueValues:
					WriteCondition(condition, StringTable.GetString(-301332789), baseCell);
					break;
				// The prefix is picked from the four combinations of bottom/top and percent/count,
				// followed by the rank and ')'. For a top-count rule with Rank 10 the expression
				// is that prefix + "10)".
				case Aspose.Cells.FormatConditionType.Top10:
				{
					Aspose.Cells.Top10 top10 = condition.Top10;
					StringBuilder builder = new StringBuilder();
					if (top10.IsBottom)
					{
						builder.Append(top10.IsPercent ? StringTable.GetString(-301094752) : StringTable.GetString(-301094721));
					}
					else
					{
						builder.Append(top10.IsPercent ? StringTable.GetString(-301094658) : StringTable.GetString(-301094774));
					}
					builder.Append(NumberFormatter.FormatInt(top10.Rank));
					builder.Append(')');
					WriteCondition(condition, builder.ToString(), baseCell);
					break;
				}
				// The four combinations of IsAboveAverage and IsEqualAverage each map to a fixed
				// expression string; the rank and deviation are not used.
				case Aspose.Cells.FormatConditionType.AboveAverage:
				{
					Aspose.Cells.AboveAverage aboveAverage = condition.AboveAverage;
					string expression = null;
					if (aboveAverage.IsAboveAverage)
					{
						expression = aboveAverage.IsEqualAverage ? StringTable.GetString(-301332604) : StringTable.GetString(-301332552);
					}
					else
					{
						expression = aboveAverage.IsEqualAverage ? StringTable.GetString(-301332510) : StringTable.GetString(-301332564);
					}
					WriteCondition(condition, expression, baseCell);
					break;
				}
				case Aspose.Cells.FormatConditionType.ContainsErrors:
					WriteCondition(condition, StringTable.GetString(-301332536), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.NotContainsErrors:
					WriteCondition(condition, StringTable.GetString(-301332989), baseCell);
					break;
				// The four text rules place condition.Text between a rule-specific prefix and one
				// shared suffix.
				case Aspose.Cells.FormatConditionType.BeginsWith:
					WriteCondition(condition, StringTable.GetString(-301094685) + condition.Text + StringTable.GetString(-301266373), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.EndsWith:
					WriteCondition(condition, StringTable.GetString(-301094697) + condition.Text + StringTable.GetString(-301266373), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.ContainsText:
					WriteCondition(condition, StringTable.GetString(-301094715) + condition.Text + StringTable.GetString(-301266373), baseCell);
					break;
				case Aspose.Cells.FormatConditionType.NotContainsText:
					WriteCondition(condition, StringTable.GetString(-301094865) + condition.Text + StringTable.GetString(-301266373), baseCell);
					break;
				}
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a single condition element. When GetStyleIndex is negative the style attribute gets a
	/// fixed name; otherwise it gets a prefix plus the index, e.g. index 3 gives prefix + "3".
	/// WriteDateCondition uses the same rule.
	/// </summary>
	private void WriteCondition(Aspose.Cells.FormatCondition condition, string expression, string baseCell)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301094891));
		string value = ((condition.GetStyleIndex() < 0) ? StringTable.GetString(-301383558) : (StringTable.GetString(-301320529) + condition.GetStyleIndex()));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094787), value);
		writer.WriteEscapedAttribute(StringTable.GetString(-301094818), expression);
		writer.WriteEscapedAttribute(StringTable.GetString(-301094846), baseCell);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Like WriteCondition, but the expression is the time-period enum converted to text by
	/// EnumStringConverter.
	/// </summary>
	private void WriteDateCondition(Aspose.Cells.FormatCondition condition, string baseCell)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301094494));
		string value = ((condition.GetStyleIndex() < 0) ? StringTable.GetString(-301383558) : (StringTable.GetString(-301320529) + condition.GetStyleIndex()));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094787), value);
		writer.WriteEscapedAttribute(StringTable.GetString(-301094818), EnumStringConverter.TimePeriodTypeToString(condition.TimePeriod));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094846), baseCell);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Min and max points are always written. The mid point is added only when MidValue is
	/// non-null, which gives two- or three-point scales.
	/// </summary>
	private void WriteColorScale(Aspose.Cells.FormatCondition condition)
	{
		Aspose.Cells.ColorScale colorScale = condition.ColorScale;
		writer.WriteSimpleElement(StringTable.GetString(-301094507));
		WriteFormatValue(colorScale.MinValue, colorScale.GetMinColor());
		if (colorScale.MidValue != null)
		{
			WriteFormatValue(colorScale.MidValue, colorScale.GetMidColor());
		}
		WriteFormatValue(colorScale.MaxValue, colorScale.GetMaxColor());
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Bar lengths and the negative, bar and axis colors become attributes. Then the min and max
	/// values are written as children without a color, which selects the colorless element name in
	/// WriteFormatValue.
	/// </summary>
	private void WriteDataBar(Aspose.Cells.FormatCondition condition)
	{
		Aspose.Cells.DataBar dataBar = condition.DataBar;
		writer.WriteSimpleElement(StringTable.GetString(-301094413));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094428), ConversionHelper.FormatInt(dataBar.MinLength));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094461), ConversionHelper.FormatInt(dataBar.MaxLength));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094614), ConversionHelper.ColorToRgbaString(dataBar.NegativeBarFormat.Color));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094635), ConversionHelper.ColorToRgbaString(dataBar.Color));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094544), ConversionHelper.ColorToRgbaString(dataBar.AxisColor));
		WriteFormatValue(dataBar.MinValue, null);
		WriteFormatValue(dataBar.MaxValue, null);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Custom icon sets produce no output at all. The others write the set name, then one value
	/// child per Cfvo, in order.
	/// </summary>
	private void WriteIconSet(Aspose.Cells.FormatCondition condition)
	{
		Aspose.Cells.IconSet iconSet = condition.IconSet;
		if (iconSet.Type != IconSetType.CustomSet)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301094561));
			writer.WriteEscapedAttribute(StringTable.GetString(-301094592), EnumStringConverter.IconSetToText(iconSet.Type));
			for (int i = 0; i < iconSet.Cfvos.Count; i++)
			{
				WriteFormatValue(iconSet.Cfvos[i], null);
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// The element name depends on whether a color is given. The color is resolved against the
	/// workbook before conversion to an RGBA string.
	/// </summary>
	private void WriteFormatValue(Aspose.Cells.ConditionalFormattingValue value, CellColor2 color)
	{
		writer.WriteSimpleElement((color != null) ? StringTable.GetString(-301093235) : StringTable.GetString(-301093204));
		writer.WriteEscapedAttribute(StringTable.GetString(-301094818), value.GetValueText());
		writer.WriteEscapedAttribute(StringTable.GetString(-301316561), ConversionHelper.FormatConditionTypeName(value.Type));
		if (color != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301093139), ConversionHelper.ColorToRgbaString(color.GetColor(worksheet.Workbook)));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Closes every open outline group and resets the count. With no open groups it writes nothing
	/// and only sets the count to 0.
	/// </summary>
	private void CloseGroups()
	{
		if (openGroupCount != 0)
		{
			for (int i = 0; i < openGroupCount; i++)
			{
				writer.WriteFullEndElement();
			}
		}
		openGroupCount = 0;
	}

	/// <summary>
	/// Writes column descriptions for the whole sheet width. Gaps between defined columns are
	/// filled with default columns, runs of adjacent columns with identical settings are merged
	/// into one element, and the tail is padded up to column 255. Groups are opened and closed as
	/// levels change.
	/// </summary>
	private void WriteAllColumns()
	{
		// Columns are normalized first, so the index walk below sees the collection in its final
		// form.
		context.Cells.NormalizeColumns((short)0);
		ColumnCollection columns = context.Cells.Columns;
		int lastIndex = -1;
		for (int i = 0; i < columns.Count; i++)
		{
			Column column = columns.GetColumnByIndex(i);
			// Gap before this column: e.g. lastIndex 2 and column.Index 6 writes default columns 3
			// to 5. Open groups are closed first because the gap breaks any nesting.
			if (column.Index - lastIndex > 1)
			{
				CloseGroups();
				WriteColumnRange(lastIndex + 1, column.Index - 1);
			}
			column.GetStyleIndex();
			string cellStyleName = context.GetColumnCellStyleName(column.Index);
			int next = i + 1;
			// Merging happens only when the column has no per-column cell style name; a column
			// that has one is always written alone.
			if (cellStyleName == null)
			{
				while (next < columns.Count)
				{
					Column nextColumn = columns.GetColumnByIndex(next);
					// The next column joins the run only if its index is exactly (next - i) above
					// this one, so it has no gap, and HasSameSettings holds.
					if (nextColumn.Index - column.Index != next - i || !column.HasSameSettings(nextColumn))
					{
						break;
					}
					next++;
				}
			}
			// Position i is passed so WriteColumns can compare group levels with the column just
			// before the run in the collection.
			WriteColumns(i, column, next - i, cellStyleName);
			// lastIndex becomes the last column the run covers: column.Index 4 with a run of 3
			// gives 6. Setting i to next - 1 makes the loop's increment land on the first column
			// after the run.
			lastIndex = column.Index + next - i - 1;
			i = next - 1;
		}
		CloseGroups();
		// With no defined columns, columns 0 to 255 are written as default columns. Otherwise only
		// the tail after lastIndex is padded, and nothing is padded once lastIndex reaches 255.
		if (columns.Count == 0)
		{
			WriteColumnRange(0, 255);
			return;
		}
		// Closing groups just before this keeps openGroupCount at 0 for the row pass.
		if (lastIndex < 255)
		{
			WriteColumnRange(lastIndex + 1, 255);
		}
	}

	/// <summary>
	/// Writes default columns from first to last inclusive. When title columns are set and
	/// ClampRange returns a range, the title part goes inside a wrapper element with default
	/// columns before and after. If ClampRange returns [2,4] for 0..9, the output is 2 columns, a
	/// wrapper holding 3, then 9 - 4 = 5 columns.
	/// </summary>
	[BoolFlag(true)]
	internal void WriteColumnRange(int first, int last)
	{
		if (context.TitleStartColumn != -1)
		{
			// ClampRange returns null when nothing is to be split off, and then the whole span is
			// written plainly below.
			int[] range = ConversionHelper.ClampRange(first, last, context.TitleStartColumn, context.TitleEndColumn);
			if (range != null)
			{
				int start = range[0];
				// Default columns before the title part are written only when it does not start at
				// first.
				if (start != first)
				{
					WriteDefaultColumns(start - first);
				}
				writer.WriteSimpleElement(StringTable.GetString(-301307778));
				WriteDefaultColumns(range[1] - start + 1);
				writer.WriteFullEndElement();
				start = range[1];
				// The trailing count is last minus the title end, written only when the title part
				// does not end at last.
				if (start != last)
				{
					WriteDefaultColumns(last - start);
				}
				return;
			}
		}
		// Inclusive count: first 3 and last 7 gives 5.
		int count = last - first + 1;
		WriteDefaultColumns(count);
	}

	/// <summary>
	/// One element repeated count times, with the default column style and a fixed second
	/// attribute.
	/// </summary>
	[BoolFlag(true)]
	private void WriteDefaultColumns(int count)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307811));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, context.DefaultColumnStyle.GetName());
		writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333529), null, StringTable.GetString(-301331776));
		// A count of 1 omits the repeat attribute.
		if (count != 1)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333627), null, ConversionHelper.FormatInt(count));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes every row range the context yields, then closes any open row groups. A sheet with no
	/// rows still gets one empty row. Optional padding then extends the output up to
	/// context.RowCount. The interrupt monitor can end the loop early; groups are still closed in
	/// that case, but padding is skipped.
	/// </summary>
	private void WriteRows()
	{
		if (cells.Columns.DefaultColumn != null && cells.Columns.DefaultColumn.HasCustomStyle)
		{
			cells.Columns.DefaultColumn.GetStyleIndex();
		}
		// The monitor comes from the workbook settings. An interruption before any output means no
		// rows are written.
		Aspose.Cells.AbstractInterruptMonitor monitor = cells.GetOwnerSheet().GetWorkbookSettings().Monitor;
		if (monitor.IsInterrupted())
		{
			return;
		}
		// Tracks whether MoveNextRow produced anything; an empty sheet otherwise writes no row
		// elements.
		bool noRows = true;
		while (context.MoveNextRow())
		{
			noRows = false;
			// When the monitor asks to stop, the loop breaks and CloseGroups below still balances
			// the open group elements.
			if (monitor.ShouldStop(20))
			{
				break;
			}
			RangeQuery query = context.RowQuery;
			WriteRowRange(query);
		}
		// Row groups left open by the last range are closed here, before any padding rows are
		// written outside them.
		CloseGroups();
		// For an empty sheet a single empty row is written and lastRowIndex moves from -1 to 0 to
		// account for it.
		if (noRows)
		{
			WriteEmptyRows(1);
			lastRowIndex++;
		}
		// An interruption skips the padding only; everything already written stays balanced.
		if (monitor.IsInterrupted())
		{
			return;
		}
		// Padding is applied when the context asks for it or when the default row height is not
		// matched. It writes RowCount - lastRowIndex rows in one element: lastRowIndex 9 and
		// RowCount 20 writes 11.
		if (context.PadRows || !context.Worksheet.Cells.IsDefaultRowHeightMatched)
		{
			if (lastRowIndex < context.RowCount)
			{
				WriteEmptyRows(context.RowCount - lastRowIndex);
			}
		}
	}

	/// <summary>
	/// Writes one range of identical rows. Any gap since the last row is filled with empty rows
	/// first, then group levels are adjusted, and the row with its cells is written. The range's
	/// group level and EndRow are recorded for the next call.
	/// </summary>
	private void WriteRowRange(RangeQuery query)
	{
		// Gap example: lastRowIndex 4 and StartRow 8 closes groups and writes 3 empty rows (5 to
		// 7). lastRowIndex becomes 7 and the level becomes 0, so UpdateRowGroups sees an adjacent
		// row at level 0 and reopens every level the new range needs.
		if (query.StartRow != lastRowIndex + 1)
		{
			CloseGroups();
			WriteEmptyRows(query.StartRow - lastRowIndex - 1);
			lastRowIndex = query.StartRow - 1;
			lastGroupLevel = 0;
		}
		// Groups must be opened or closed before BeginRow, so the row element nests inside the
		// right group.
		UpdateRowGroups(lastRowIndex, lastGroupLevel, query.StartRow, query.GetGroupLevel());
		BeginRow(query);
		WriteRowCells(query);
		EndRow(query);
		// EndRow is recorded rather than StartRow because a query can cover several repeated rows.
		lastGroupLevel = query.GetGroupLevel();
		lastRowIndex = query.EndRow;
	}

	/// <summary>
	/// Writes the cells of one row from column 0 to context.LastColumn. Gaps and the tail are
	/// filled with empty cells carrying the row's style, so every row spans the same width.
	/// </summary>
	private void WriteRowCells(RangeQuery query)
	{
		query.ResetCells();
		lastColumnIndex = -1;
		Aspose.Cells.Row row = query.State?.Row;
		// The row style is used for filler cells. A row style index of 15 is treated like no row
		// style (-1), so filler cells then get no style attribute.
		int styleIndex = ((row == null) ? (-1) : row.GetStyleIndex());
		if (styleIndex == 15)
		{
			styleIndex = -1;
		}
		// MoveNextCell takes the style lookup, the row style and the active range installed by
		// WriteSheet; each step yields a formatter covering FirstColumn to LastColumn.
		while (query.MoveNextCell(context.StyleLookup, styleIndex, cells.ActiveRange))
		{
			CellValueFormatter formatter = query.Current;
			// Gap example: lastColumnIndex 1 and FirstColumn 5 writes one empty cell element
			// repeated 3 times (columns 2 to 4).
			if (formatter.FirstColumn != lastColumnIndex + 1)
			{
				WriteEmptyCells(styleIndex, formatter.FirstColumn - lastColumnIndex - 1, false);
			}
			// The last argument decides whether the cell is written with the covered-cell element
			// name. WriteCell also advances lastColumnIndex.
			WriteCell(query, row, formatter, query.StartRow, formatter.HasChangedSince(query.StartRow));
		}
		// Tail example: LastColumn 10 and lastColumnIndex 6 writes 4 empty cells.
		if (context.LastColumn != lastColumnIndex)
		{
			WriteEmptyCells(styleIndex, context.LastColumn - lastColumnIndex, false);
		}
	}

	/// <summary>
	/// Closes the row element, then closes the wrapper BeginRow opens for OutlineLevel 1. At level
	/// 2 one more element is always closed. At level 1 it is closed only on the row equal to
	/// TitleEndRow, so a level-1 wrapper stays open across rows until that row.
	/// </summary>
	[BoolFlag(true)]
	private void EndRow(RangeQuery query)
	{
		// Closes the row opened in BeginRow; it must come before any wrapper close to keep nesting
		// correct.
		writer.WriteFullEndElement();
		if (query.State != null)
		{
			if (query.State.OutlineLevel == 2)
			{
				writer.WriteFullEndElement();
			}
			else if (query.State.OutlineLevel == 1 && query.StartRow == context.TitleEndRow)
			{
				writer.WriteFullEndElement();
			}
		}
	}

	/// <summary>
	/// Opens the row element and writes its attributes. It leaves the element open for
	/// WriteRowCells; EndRow closes it.
	/// </summary>
	private void BeginRow(RangeQuery query)
	{
		RowState state = query.State;
		// OutlineLevel 1 opens an extra wrapper before the row; EndRow decides when it is closed.
		if (state != null && state.OutlineLevel == 1)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301307514));
		}
		writer.WriteSimpleElement(StringTable.GetString(-301307424));
		// The repeat count covers the whole range: StartRow 3 and EndRow 5 writes 3.
		if (query.EndRow != query.StartRow)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301093167), ConversionHelper.FormatInt(query.EndRow - query.StartRow + 1));
		}
		// Without row state or a row format the default row style name is used; an empty name
		// writes no style attribute.
		string styleName = ((state == null || state.Format == null) ? context.DefaultRowStyle.GetName() : state.Format.GetName());
		if (!string.IsNullOrEmpty(styleName))
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, styleName);
		}
		// The visibility attribute is written only for hidden rows that have a Row object.
		if (state != null && state.Row != null && state.Row.IsHidden)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333567), null, StringTable.GetString(-301333712));
		}
	}

	/// <summary>
	/// Writes one cell element. Attributes come first: validation, column repeat, merge spans,
	/// style, formula and value type. Then child content follows: comments, the display text or its
	/// alternatives, the range annotation and shapes. All attributes must be written before
	/// WriteComments opens the first child element. The method ends by moving lastColumnIndex to
	/// formatter.LastColumn so the next gap is measured from there.
	/// </summary>
	private void WriteCell(RangeQuery query, Aspose.Cells.Row row, CellValueFormatter formatter, int rowIndex, bool covered)
	{
		Aspose.Cells.Cell cell = formatter.Cell;
		// covered selects between two element names; covered cells skip the merge spans, formula
		// and value below.
		writer.WriteSimpleElement(covered ? StringTable.GetString(-301093328) : StringTable.GetString(-301307446));
		if (formatter.ValidationName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301093359), formatter.ValidationName);
		}
		// A formatter covering columns 2 to 4 writes a repeat count of 3.
		if (formatter.LastColumn != formatter.FirstColumn)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333627), null, ConversionHelper.FormatInt(formatter.LastColumn - formatter.FirstColumn + 1));
		}
		// Spans are inclusive: a merged area over columns 2 to 4 and rows 0 to 1 writes 3 and 2.
		if (formatter.MergedArea != null && !covered)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301334466), null, ConversionHelper.FormatInt(formatter.MergedArea.EndColumn - formatter.MergedArea.StartColumn + 1));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301334503), null, ConversionHelper.FormatInt(formatter.MergedArea.EndRow - formatter.MergedArea.StartRow + 1));
		}
		// FormatValue returns the style name for the cell, or null, in which case no style
		// attribute is written.
		string styleName = formatter.FormatValue(query, row, cells.ActiveRange);
		if (styleName != null)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, styleName);
		}
		// Set only for cells with a non-null value type. String cells handled through a field or
		// rich text clear it again because they write their own text elements.
		bool writeText = false;
		Aspose.Cells.Hyperlink hyperlink = null;
		if (cell != null && !covered)
		{
			Aspose.Cells.CellValueType type = cell.Type;
			// Date-time cells with a negative serial value are treated as numbers, so they take
			// the numeric branch below.
			if (type == Aspose.Cells.CellValueType.IsDateTime && cell.DoubleValue < 0.0)
			{
				type = Aspose.Cells.CellValueType.IsNumeric;
			}
			// Formulas are written before the value type; the formula text is prefixed with the
			// export context's formatNamespace.
			if (cell.IsFormula())
			{
				// For an array formula only the header cell gets the formula, plus the array's
				// column and row counts. The other cells of the array get no formula attribute.
				if (cell.IsArrayFormula())
				{
					if (cell.IsArrayHeader)
					{
						writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301334521), null, context.ExportContext.formatNamespace + context.ExportContext.ResolveCellFormula(cell));
						ArrayFormula arrayFormula = (ArrayFormula)cell.GetFormulaInfo();
						writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333664), null, ConversionHelper.FormatInt(arrayFormula.GetRange().GetColumnCount()));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333692), null, ConversionHelper.FormatInt(arrayFormula.GetRange().GetRowCount()));
					}
				}
				else
				{
					// A normal formula is written only when ResolveCellFormula returns a non-empty
					// string.
					string formula = context.ExportContext.ResolveCellFormula(cell);
					if (!string.IsNullOrEmpty(formula))
					{
						writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301334521), null, context.ExportContext.formatNamespace + formula);
					}
				}
			}
			// Taken even for null-valued cells, but it is only used when writeText is set.
			hyperlink = formatter.hyperlink;
			if (type != Aspose.Cells.CellValueType.IsNull)
			{
				writeText = true;
				// The display format at the cell's style index chooses how numbers and dates are
				// represented below.
				CellDisplayFormat displayFormat = context.ExportContext.DisplayFormats[cell.GetStyleIndex()];
				switch (type)
				{
				case Aspose.Cells.CellValueType.IsBool:
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301353481));
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334326), null, cell.BoolValue ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
					break;
				// Currency, percentage and other numbers each write their own type name plus the
				// value formatted with the invariant formatter.
				case Aspose.Cells.CellValueType.IsNumeric:
					switch (displayFormat)
					{
					case CellDisplayFormat.Currency:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301253504));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301358120), null, ConversionHelper.FormatDoubleInvariant(cell.DoubleValue));
						break;
					case CellDisplayFormat.Percentage:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301334420));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301358120), null, ConversionHelper.FormatDoubleInvariant(cell.DoubleValue));
						break;
					default:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301406199));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301358120), null, ConversionHelper.FormatDoubleInvariant(cell.DoubleValue));
						break;
					}
					break;
				// String cells: a field is written by WriteField and rich text by WriteRichText;
				// both replace the plain text element.
				case Aspose.Cells.CellValueType.IsString:
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301353596));
					if (formatter.Field != null)
					{
						WriteField(formatter.Field, cell.StringValue);
						writeText = false;
					}
					else if (!cell.IsRichText())
					{
						// A plain string with a hyperlink also carries its value as an attribute,
						// except when extended content is skipped.
						if (hyperlink != null && !context.ExportContext.SkipExtendedContent)
						{
							writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301358120), null, cell.Value.ToString());
						}
					}
					else
					{
						WriteRichText(cell);
						writeText = false;
					}
					break;
				// Date and the default case write the DateTime formatted with a string-table
				// pattern. Time writes the raw double through FormatTimeSpan. Number writes the
				// double itself.
				case Aspose.Cells.CellValueType.IsDateTime:
					switch (displayFormat)
					{
					case CellDisplayFormat.Date:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301425420));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334309), null, cell.DateTimeValue.ToString(StringTable.GetString(-301304495)));
						break;
					case CellDisplayFormat.Time:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301406203));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334284), null, ConversionHelper.FormatTimeSpan(cell.DoubleValue));
						break;
					case CellDisplayFormat.Number:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301406199));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301358120), null, ConversionHelper.FormatDoubleInvariant(cell.DoubleValue));
						break;
					default:
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301425420));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334309), null, cell.DateTimeValue.ToString(StringTable.GetString(-301304495)));
						break;
					}
					break;
				// Any other non-null type gets the string type name; its text still comes from the
				// display text below.
				default:
					writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301334395), null, StringTable.GetString(-301353596));
					break;
				}
			}
		}
		// Comments go before the text element; other shapes are written after it by WriteShapes.
		WriteComments(formatter);
		if (writeText)
		{
			// Indentation is switched off while the text element is written so the writer adds no
			// formatting inside it. The saved mode is restored afterwards.
			IndentMode formatting = writer.GetFormatting();
			writer.SetFormatting(IndentMode.None);
			writer.WriteSimpleElement(StringTable.GetString(-301329293));
			if (hyperlink == null)
			{
				// The display text has one string-table substring removed. It is then split on
				// '\n', with one text element per line: "a\nb" becomes two elements holding "a"
				// and "b".
				string displayText = cell.GetDisplayText().Replace(StringTable.GetString(-301093259), string.Empty);
				if (displayText.IndexOf('\n') != -1)
				{
					string[] lines = displayText.Replace(StringTable.GetString(-301352363), StringTable.GetString(-301373166)).Split('\n');
					writer.WriteText(lines[0]);
					// Each extra line closes the current text element and opens a new one. The
					// final line's element is closed by the WriteFullEndElement after the branch.
					for (int i = 1; i < lines.Length; i++)
					{
						writer.WriteFullEndElement();
						writer.WriteSimpleElement(StringTable.GetString(-301329293));
						writer.WriteText(lines[i]);
					}
				}
				else
				{
					writer.WriteText(displayText);
				}
			}
			else
			{
				// With a hyperlink the text element holds a link child. Its address is adjusted by
				// link kind, and its text is the cell's display text without line splitting.
				writer.WriteSimpleElement(StringTable.GetString(-301093267));
				int linkKind = hyperlink.GetLinkKind(context.Worksheet.Worksheets);
				string address = hyperlink.Address;
				// Kind 2 takes a prefix and has '!' replaced by '.': "Sheet2!A1" becomes prefix +
				// "Sheet2.A1".
				if (linkKind == 2)
				{
					address = StringTable.GetString(-301351107) + address.Replace('!', '.');
				}
				else if (linkKind == 1 && (address.Length <= 1 || address[1] != ':') && !address.StartsWith(StringTable.GetString(-301254002)))
				{
					// Kind 1 addresses that neither have ':' as their second character nor start
					// with a string-table prefix are rewritten. Backslashes become '/', with a
					// prefix added. A bare file name gets the same prefix. Any other address is
					// kept as is.
					if (address.IndexOf('\\') != -1)
					{
						address = StringTable.GetString(-301352266) + address.Replace('\\', '/');
					}
					else if (ExtensionParser.GetFileName(address) == address)
					{
						address = StringTable.GetString(-301352266) + address;
					}
				}
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301425542), null, address);
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301357884), null, StringTable.GetString(-301310203));
				writer.WriteText(cell.GetDisplayText());
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
			writer.SetFormatting(formatting);
		}
		// The annotation and the shapes are children of the cell, written after its text and
		// before the cell element closes.
		if (formatter.annotation != null)
		{
			WriteRangeAnnotation(formatter.annotation);
		}
		WriteShapes(formatter);
		writer.WriteFullEndElement();
		lastColumnIndex = formatter.LastColumn;
	}

	/// <summary>
	/// Writes a named range annotation with inclusive spans: columns 1 to 3 and rows 0 to 0 give 3
	/// and 1, followed by the descriptor's content.
	/// </summary>
	private void WriteRangeAnnotation(CellRangeDescriptor descriptor)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301093288));
		writer.WriteEscapedAttribute(StringTable.GetString(-301307879), descriptor.Name);
		CellArea area = descriptor.Area;
		writer.WriteEscapedAttribute(StringTable.GetString(-301092934), ConversionHelper.FormatInt(area.EndColumn - area.StartColumn + 1));
		writer.WriteEscapedAttribute(StringTable.GetString(-301092966), ConversionHelper.FormatInt(area.EndRow - area.StartRow + 1));
		writer.WriteEscapedAttribute(StringTable.GetString(-301288522), descriptor.Content);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a text element containing one field element chosen by field type, with the cell's
	/// string as the field's text. The two end elements close the field and the text element.
	/// </summary>
	private void WriteField(Aspose.Cells.Ods.OdsCellField field, string text)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301329293));
		switch (field.FieldType)
		{
		case Aspose.Cells.Ods.OdsCellFieldType.Date:
			writer.WriteSimpleElement(StringTable.GetString(-301304652));
			if (field.DataStyleName != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301092987), field.DataStyleName);
			}
			// A date field carries the current time at export, formatted with a string-table
			// pattern, not any value from the cell.
			writer.WriteEscapedAttribute(StringTable.GetString(-301092895), DateTime.Now.ToString(StringTable.GetString(-301409799)));
			break;
		case Aspose.Cells.Ods.OdsCellFieldType.SheetName:
			writer.WriteSimpleElement(StringTable.GetString(-301304769));
			break;
		case Aspose.Cells.Ods.OdsCellFieldType.Title:
			writer.WriteSimpleElement(StringTable.GetString(-301092917));
			break;
		}
		// The text written here is the cell's stored string.
		writer.WriteText(text);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one run of count columns that start at column, adjusting outline group elements
	/// first. At level 0 all groups are closed. When the column directly follows the previous
	/// collection entry, a deeper level opens the missing groups and a shallower level closes one.
	/// After a gap, or at position 0, the groups are rebuilt from scratch. The title-column split
	/// then mirrors WriteColumnRange.
	/// </summary>
	[BoolFlag(true)]
	internal void WriteColumns(int position, Aspose.Cells.Column column, int count, string cellStyleName)
	{
		if (column.GetGroupLevel() == 0)
		{
			for (int i = 0; i < openGroupCount; i++)
			{
				writer.WriteFullEndElement();
			}
			openGroupCount = 0;
		}
		else if (position != 0)
		{
			// position - 1 is the previous entry in the collection, which is the last column of
			// the previous run because WriteAllColumns passes the index of the run's first column.
			Aspose.Cells.Column previous = context.Worksheet.Cells.Columns.GetColumnByIndex(position - 1);
			if (previous.Index + 1 == column.Index)
			{
				if (previous.GetGroupLevel() > column.GetGroupLevel())
				{
					writer.WriteFullEndElement();
					openGroupCount--;
				}
				else if (previous.GetGroupLevel() < column.GetGroupLevel())
				{
					// Going from level 1 to level 3 opens two group elements.
					for (int j = previous.GetGroupLevel(); j < column.GetGroupLevel(); j++)
					{
						writer.WriteSimpleElement(StringTable.GetString(-301093062));
						openGroupCount++;
					}
				}
			}
			else
			{
				// The previous column is not adjacent, so all groups are closed and reopened from
				// level 0 up to this column's level.
				CloseGroups();
				for (int k = 0; k < column.GetGroupLevel(); k++)
				{
					writer.WriteSimpleElement(StringTable.GetString(-301093062));
					openGroupCount++;
				}
			}
		}
		else
		{
			for (int l = 0; l < column.GetGroupLevel(); l++)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093062));
				openGroupCount++;
			}
		}
		// Title split example: if ClampRange returns [5,6] for a run 4 to 8, the output is 1
		// column, a wrapper holding 2, then 8 - 6 = 2 columns. All parts use this column's
		// settings.
		if (context.TitleStartColumn != -1)
		{
			int index = column.Index;
			int[] range = ConversionHelper.ClampRange(index, index + count - 1, context.TitleStartColumn, context.TitleEndColumn);
			if (range != null)
			{
				int start = range[0];
				if (start != index)
				{
					WriteColumn(column, start - index, cellStyleName);
				}
				writer.WriteSimpleElement(StringTable.GetString(-301307778));
				WriteColumn(column, range[1] - start + 1, cellStyleName);
				writer.WriteFullEndElement();
				start = range[1];
				if (start != index + count - 1)
				{
					WriteColumn(column, index + count - 1 - start, cellStyleName);
				}
				return;
			}
		}
		WriteColumn(column, count, cellStyleName);
	}

	/// <summary>
	/// One column element: the style name comes from the context per column index, and a repeat
	/// count is written when count is not 1. The default cell style is a prefix plus either
	/// cellStyleName or the column's style index (index 7 gives prefix + "7"). A visibility
	/// attribute is added when the column is hidden.
	/// </summary>
	[BoolFlag(true)]
	private void WriteColumn(Aspose.Cells.Column column, int count, string cellStyleName)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307811));
		string styleName = context.GetColumnStyleName(column.Index);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, styleName);
		if (count != 1)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333627), null, ConversionHelper.FormatInt(count));
		}
		int styleIndex = column.GetStyleIndex();
		writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333529), null, StringTable.GetString(-301320528) + ((cellStyleName == null) ? ConversionHelper.FormatInt(styleIndex) : cellStyleName));
		if (column.IsHidden)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333567), null, StringTable.GetString(-301333712));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes rich text as a text element containing one span per format run. Each run is a 4-byte
	/// record of two UInt16 values: start offset and font index. A run's text extends to the next
	/// run's start or to the end of the string. Spans take the style prefix + font index. Example:
	/// "Hello world" with runs (0,1) and (6,2) gives "Hello " in style 1 and "world" in style 2.
	/// </summary>
	private void WriteRichText(Aspose.Cells.Cell cell)
	{
		CellData2 data = (CellData2)cell.Data.RichValue;
		string value = data.Text;
		// When the stored data has no format runs, they are created from the workbook's
		// worksheets.
		byte[] runs = data.GetFormatRuns();
		if (runs == null)
		{
			runs = data.CreateFormatRuns(worksheet.Worksheets);
		}
		// Indentation is suspended so the spans are written without added formatting; the saved
		// mode is restored at the end.
		IndentMode formatting = writer.GetFormatting();
		writer.SetFormatting(IndentMode.None);
		writer.WriteSimpleElement(StringTable.GetString(-301329293));
		for (int offset = 0; offset < runs.Length; offset += 4)
		{
			int start = BitConverter.ToUInt16(runs, offset);
			int fontIndex = BitConverter.ToUInt16(runs, offset + 2);
			// Text before the first run's start is written unstyled directly into the text
			// element.
			if (offset == 0 && start > 0)
			{
				writer.WriteText(value.Substring(0, start));
			}
			// A run starting at or beyond the text length ends the loop, so no span is written for
			// it.
			if (start >= value.Length)
			{
				break;
			}
			string text = null;
			// The last record takes the rest of the string.
			if (offset + 4 >= runs.Length)
			{
				text = value.Substring(start);
			}
			else
			{
				// When the next run starts at or past the end, this run takes the rest and offset
				// jumps to runs.Length so the loop ends after it.
				int end = BitConverter.ToUInt16(runs, offset + 4);
				if (end >= value.Length)
				{
					text = value.Substring(start);
					offset = runs.Length;
				}
				else
				{
					text = value.Substring(start, end - start);
				}
			}
			// A run containing newlines spreads across several text elements. The first line's
			// span is written and the current text element closed. Each further line opens a new
			// text element and writes a span only when the line is non-empty.
			if (text.IndexOf('\n') != -1)
			{
				string[] lines = text.Replace(StringTable.GetString(-301352363), StringTable.GetString(-301373166)).Split('\n');
				if (!string.IsNullOrEmpty(lines[0]))
				{
					writer.WriteSimpleElement(StringTable.GetString(-301303941));
					writer.WriteQualifiedAttribute(StringTable.GetString(-301361690), StringTable.GetString(-301333610), null, StringTable.GetString(-301460679) + fontIndex.ToString());
					writer.WriteText(lines[0]);
					writer.WriteFullEndElement();
				}
				writer.WriteFullEndElement();
				for (int j = 1; j < lines.Length; j++)
				{
					writer.WriteSimpleElement(StringTable.GetString(-301329293));
					if (!string.IsNullOrEmpty(lines[j]))
					{
						writer.WriteSimpleElement(StringTable.GetString(-301303941));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301361690), StringTable.GetString(-301333610), null, StringTable.GetString(-301460679) + fontIndex.ToString());
						writer.WriteText(lines[j]);
						writer.WriteFullEndElement();
					}
					// The element of the last line stays open, so the following runs continue
					// inside it, and the final WriteFullEndElement closes it.
					if (j != lines.Length - 1)
					{
						writer.WriteFullEndElement();
					}
				}
			}
			else
			{
				writer.WriteSimpleElement(StringTable.GetString(-301303941));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301361690), StringTable.GetString(-301333610), null, StringTable.GetString(-301460679) + fontIndex.ToString());
				writer.WriteText(text);
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
		writer.SetFormatting(formatting);
	}

	/// <summary>
	/// Writes nothing when count is below 1. Otherwise it writes one cell element, with a repeat
	/// count when count is above 1 and a style attribute only when styleIndex is above -1, e.g.
	/// count 3 and style 2 gives repeat 3 and style prefix + "2".
	/// </summary>
	[BoolFlag(true)]
	private void WriteEmptyCells(int styleIndex, int count, bool covered)
	{
		if (count >= 1)
		{
			writer.WriteSimpleElement(covered ? StringTable.GetString(-301093328) : StringTable.GetString(-301307446));
			if (count != 1)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333627), null, ConversionHelper.FormatInt(count));
			}
			if (styleIndex > -1)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, StringTable.GetString(-301320528) + ConversionHelper.FormatInt(styleIndex));
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Only shape entries are considered, and only comment shapes are written here; WriteShapes
	/// takes every other shape, so each shape is written once.
	/// </summary>
	private void WriteComments(CellValueFormatter formatter)
	{
		foreach (DrawingEntry entry in formatter.Drawings)
		{
			if (entry.Kind != DrawingKey.Shape)
			{
				continue;
			}
			ChartPlacement2 placement = (ChartPlacement2)entry.Item;
			if (placement.Shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment)
			{
				WriteDrawing(placement);
			}
		}
	}

	/// <summary>
	/// Counterpart of WriteComments: every shape entry that is not a comment, written after the
	/// cell text.
	/// </summary>
	private void WriteShapes(CellValueFormatter formatter)
	{
		foreach (DrawingEntry entry in formatter.Drawings)
		{
			if (entry.Kind != DrawingKey.Shape)
			{
				continue;
			}
			ChartPlacement2 placement = (ChartPlacement2)entry.Item;
			if (placement.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Comment)
			{
				WriteDrawing(placement);
			}
		}
	}

	/// <summary>
	/// Dispatches on the drawing type. Comments go to WriteComment. Text boxes, pictures and OLE
	/// objects become the same frame element. Charts go to WriteChartFrame. Group shapes write
	/// nothing. Any other type uses an element name derived from its AutoShapeType.
	/// </summary>
	private void WriteDrawing(ChartPlacement2 placement)
	{
		Aspose.Cells.Drawing.Shape shape = placement.Shape;
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Comment:
			WriteComment(((Aspose.Cells.Drawing.CommentShape)shape).Comment);
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
		case Aspose.Cells.Drawing.MsoDrawingType.Picture:
		case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
			WriteShape(placement, StringTable.GetString(-301242167));
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.Chart:
			WriteChartFrame((Aspose.Cells.Drawing.ChartShape)shape, StringTable.GetString(-301242167));
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.Group:
			break;
		default:
			WriteShape(placement, DrawingEnumConverter.ToShapeElementName(placement.Shape.AutoShapeType));
			break;
		}
	}

	/// <summary>
	/// Writes a chart frame whose element name is a prefix plus elementName. It carries an end-cell
	/// reference, position and size in centimeters, z-order, name and a style name. The chart
	/// object itself is nested only when elementName equals the frame name string, which is what
	/// WriteDrawing passes.
	/// </summary>
	private void WriteChartFrame(Aspose.Cells.Drawing.ChartShape chart, string elementName)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301093093) + elementName);
		// Charts on a chart sheet get no end-cell attribute. Otherwise it is the sheet name, a
		// separator and the lower-right cell's name.
		if (chart.Worksheet.Type != Aspose.Cells.SheetType.Chart)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301314433), null, chart.Worksheet.Name + StringTable.GetString(-301356944) + CellsHelper.CellIndexToName(chart.LowerRightRow, chart.LowerRightColumn));
		}
		// Each length is rounded by FormatRoundedNumber and given the same unit suffix.
		double leftCM = chart.LeftCM;
		double topCM = chart.TopCM;
		_ = chart.Right;
		_ = chart.Bottom;
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatRoundedNumber(leftCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatRoundedNumber(topCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, ConversionHelper.FormatRoundedNumber(chart.WidthCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, ConversionHelper.FormatRoundedNumber(chart.HeightCM) + StringTable.GetString(-301265325));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301265948), null, ConversionHelper.FormatInt(chart.ZOrderPosition));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301357850), null, chart.Name);
		// Style name from prefix + sheet index + separator + (id + 1): sheet 0 and chart id 4 give
		// prefix + "0" + separator + "5".
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301333610), null, StringTable.GetString(-301452729) + worksheet.Index + StringTable.GetString(-301353922) + (chart.GetId() + 1));
		if (elementName == StringTable.GetString(-301242167))
		{
			WriteChartObject(chart);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Adds the Left and Top of every ancestor to the shape's own, giving its position relative to
	/// the outermost parent: a shape at (10,20) inside a group at (100,50) yields (110,70).
	/// </summary>
	private int[] GetAbsolutePosition(Aspose.Cells.Drawing.Shape shape)
	{
		int[] array = new int[2] { shape.Left, shape.Top };
		for (Aspose.Cells.Drawing.Shape parent = (Aspose.Cells.Drawing.Shape)shape.GetParent(); parent != null; parent = (Aspose.Cells.Drawing.Shape)parent.GetParent())
		{
			array[0] += parent.Left;
			array[1] += parent.Top;
		}
		return array;
	}

	/// <summary>
	/// For the Fods save format the chart is written inline by ChartXmlWriter2. Otherwise the
	/// element carries a reference built from the chart's shape key plus three fixed link
	/// attributes.
	/// </summary>
	private void WriteChartObject(Aspose.Cells.Drawing.ChartShape chart)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301093097));
		if (context.ExportContext.SaveOptions.SaveFormat == SaveFormat.Fods)
		{
			ChartXmlWriter2 chartWriter = new ChartXmlWriter2(context.ExportContext, chart);
			chartWriter.WriteChartInto(writer);
		}
		else
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301425542), null, StringTable.GetString(-301430522) + ConversionHelper.GetChartShapeKey(chart) + StringTable.GetString(-301357307));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301357884), null, StringTable.GetString(-301310203));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301314091), null, StringTable.GetString(-301242147));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301330936), null, StringTable.GetString(-301309198));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Premultiplies matrix by a translation by (offsetX, offsetY). With both offsets zero the same
	/// matrix instance is returned unchanged.
	/// </summary>
	private double[,] TranslateMatrix(double[,] matrix, double offsetX, double offsetY)
	{
		if (offsetX != 0.0 || offsetY != 0.0)
		{
			double[,] change = new double[3, 3]
			{
				{ 1.0, 0.0, offsetX },
				{ 0.0, 1.0, offsetY },
				{ 0.0, 0.0, 1.0 }
			};
			return ConversionHelper.MultiplyMatrix3x3(change, matrix);
		}
		return matrix;
	}

	/// <summary>
	/// Rotates the transform about the image of the unit square's center (0.5, 0.5). The center is
	/// mapped through the matrix, moved to the origin, rotated, then moved back. A rotation of 0
	/// returns the input unchanged.
	/// </summary>
	private double[,] RotateAroundCenter(double[,] matrix, long rotation)
	{
		if (rotation == 0L)
		{
			return matrix;
		}
		// 5400000 units correspond to π/2 in this formula, so 2700000 gives π/4.
		double angle = (double)rotation / 5400000.0 * (System.Math.PI / 2.0);
		double[,] center = new double[2, 2]
		{
			{ 0.5, 0.5 },
			{ 0.5, 0.5 }
		};
		double[,] negated = new double[2, 2]
		{
			{ -1.0, -1.0 },
			{ -1.0, -1.0 }
		};
		// Only row 0 of the transformed point is used as the pivot below.
		center = ConversionHelper.TransformPoint(center, matrix);
		negated[0, 0] = -center[0, 0];
		negated[0, 1] = -center[0, 1];
		negated[1, 0] = -center[1, 0];
		negated[1, 1] = -center[1, 1];
		matrix = TranslateMatrix(matrix, negated[0, 0], negated[0, 1]);
		matrix = RotateMatrix(matrix, angle);
		matrix = TranslateMatrix(matrix, center[0, 0], center[0, 1]);
		return matrix;
	}

	/// <summary>
	/// Formats value / divisor as decimal text: integer part, then digits one at a time until the
	/// remainder is zero, then a string-table suffix. 12345 over 10000 gives "1.2345" + suffix, and
	/// 15000 over 10000 gives "1.5" + suffix. A whole result, e.g. 20000, gives "2" with no point
	/// and no suffix.
	/// </summary>
	private StringBuilder FormatFraction(long value, long divisor)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(value / divisor);
		// Both the point and the suffix are written only when a fractional part exists.
		if (divisor > 1 && value % divisor != 0L)
		{
			stringBuilder.Append('.');
			// Each pass drops one decimal place from divisor and appends the next digit. The loop
			// stops once the remaining digits are all zero or divisor reaches 1.
			while (divisor > 1 && value % divisor != 0L)
			{
				divisor /= 10L;
				stringBuilder.Append(value / divisor % 10L);
			}
			stringBuilder.Append(StringTable.GetString(-301452304));
		}
		return stringBuilder;
	}

	/// <summary>
	/// Estimates the upper-left cell's rectangle for a shape. The last column and row start equal
	/// to the first, so the width is one column's width and the height is one row's height. X and Y
	/// are scaled by 127/72 at the end; Width and Height are not.
	/// </summary>
	private Rectangle GetCellRectangle(Aspose.Cells.Drawing.Shape shape)
	{
		int firstColumn = shape.UpperLeftColumn;
		int row = shape.UpperLeftRow;
		int lastColumn = shape.UpperLeftColumn;
		int lastRow = shape.UpperLeftRow;
		double[] factors = new double[7] { 635.0, 1.0, 7620.660457239627, 7620.660457239627, 73660.0, 38100.0, 0.0 };
		Rectangle result = new Rectangle(0, 0, 0, 0);
		double columnWidth = shape.Worksheet.Cells.GetColumnWidth(shape.UpperLeftColumn);
		// The first column's width is converted with factors[4] / factors[0] and then reused for
		// every column counted below.
		columnWidth = columnWidth * factors[4] / factors[0];
		for (int i = 0; i < firstColumn; i++)
		{
			result.X += (int)columnWidth;
		}
		// Row 0 is handled as row 1 so that GetRowHeight(row - 1) reads a valid row.
		if (row == 0)
		{
			row++;
		}
		// Y is the height of the row above multiplied by the row number and 20: UpperLeftRow 3
		// with height 15 gives 900 before scaling.
		double size = shape.Worksheet.Cells.GetRowHeight(row - 1) * (double)row * 20.0;
		result.Y += (int)size;
		for (int j = firstColumn; j <= lastColumn; j++)
		{
			result.Width += (int)columnWidth;
		}
		size = shape.Worksheet.Cells.GetRowHeight(row - 1) * (double)(lastRow - row + 1) * 20.0;
		result.Height += (int)size;
		// MultiplyDivideRounded scales X and Y by 127/72.
		result.X = (int)ConversionHelper.MultiplyDivideRounded(result.X, 127L, 72L);
		result.Y = (int)ConversionHelper.MultiplyDivideRounded(result.Y, 127L, 72L);
		return result;
	}

	/// <summary>
	/// Rotated shapes take a separate path. A transform is built from size, offset and rotation,
	/// and one element is written with width, height and a transform attribute; the method then
	/// returns without name, style, text or image content. Unrotated shapes get a named frame with
	/// position, optional geometry and content chosen by element name.
	/// </summary>
	private void WriteShape(ChartPlacement2 placement, string elementName)
	{
		Aspose.Cells.Drawing.Shape shape = placement.Shape;
		if (shape.RotationAngle != 0.0)
		{
			double[,] matrix = identityMatrix;
			// The transform is built in order: scale the unit square to the shape size in EMU,
			// move it to its corner offset, rotate about its center, then scale by 0.002778.
			matrix = ScaleMatrix(identityMatrix, UnitConverter3.PixelsToEmu(shape.Width), UnitConverter3.PixelsToEmu(shape.Height));
			matrix = TranslateMatrix(matrix, UnitConverter3.PixelsToEmu(shape.LeftToCorner), UnitConverter3.PixelsToEmu(shape.TopToCorner));
			// The angle in degrees is multiplied by WorkbookConstants.MillisecondsPerMinute to get
			// the long units RotateAroundCenter divides by 5400000.
			matrix = RotateAroundCenter(matrix, (long)(shape.RotationAngle * WorkbookConstants.MillisecondsPerMinute));
			double scale = 0.002778;
			matrix = ScaleMatrix(matrix, scale, scale);
			double[,] translation = new double[2, 2];
			ConversionHelper.FillRowPair(ref translation, matrix[0, 2], matrix[1, 2]);
			double[,] xAxis = new double[2, 2];
			double[,] yAxis = new double[2, 2];
			ConversionHelper.FillRowPair(ref xAxis, matrix[0, 0], matrix[1, 0]);
			ConversionHelper.FillRowPair(ref yAxis, matrix[0, 1], matrix[1, 1]);
			double[,] sizes = new double[2, 2];
			// Width and height are the lengths of the transformed x and y axis columns, and the
			// angle is the direction of the x axis from Atan2.
			ConversionHelper.FillRowPair(ref sizes, ConversionHelper.Hypotenuse(xAxis[0, 0], xAxis[0, 1]), ConversionHelper.Hypotenuse(yAxis[0, 0], yAxis[0, 1]));
			double angle = System.Math.Atan2(xAxis[0, 1], xAxis[0, 0]);
			Rectangle rectangle = GetCellRectangle(shape);
			// The translation is made relative to the upper-left cell rectangle from
			// GetCellRectangle.
			matrix[0, 2] -= rectangle.X;
			matrix[1, 2] -= rectangle.Y;
			// Sizes are pulled one unit toward zero and rounded: 101.6 becomes Round(100.6) = 101.
			if (sizes[0, 0] > 0.0)
			{
				sizes[0, 0] = System.Math.Round(sizes[0, 0] - 1.0);
			}
			else if (sizes[0, 0] < 0.0)
			{
				sizes[0, 0] = System.Math.Round(sizes[0, 0] + 1.0);
			}
			// Size × 10000 / 2540, rounded by MultiplyDivideRounded, then printed as a fraction of
			// 10000. 101 gives about 398, which FormatFraction prints as "0.0398" + suffix.
			long widthValue = ConversionHelper.MultiplyDivideRounded((long)sizes[0, 0] * 10000L, 1L, 2540L);
			long divisor = 10000L;
			StringBuilder width = new StringBuilder();
			width = FormatFraction(widthValue, divisor);
			if (sizes[0, 1] > 0.0)
			{
				sizes[0, 1] = System.Math.Round(sizes[0, 1] - 1.0);
			}
			else if (sizes[0, 1] < 0.0)
			{
				sizes[0, 1] = System.Math.Round(sizes[0, 1] + 1.0);
			}
			long heightValue = ConversionHelper.MultiplyDivideRounded((long)sizes[0, 1] * 10000L, 1L, 2540L);
			StringBuilder height = new StringBuilder();
			height = FormatFraction(heightValue, divisor);
			// Offsets are scaled by the same constant factor before being joined with the angle
			// into the transform string.
			double offsetX = matrix[0, 2] * 0.0003937007874015748;
			double offsetY = matrix[1, 2] * 0.0003937007874015748;
			string value = StringTable.GetString(-301093115) + angle + StringTable.GetString(-301093002) + offsetX + StringTable.GetString(-301217926) + offsetY + StringTable.GetString(-301093030);
			writer.WriteSimpleElement(StringTable.GetString(-301093040));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, width.ToString());
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, height.ToString());
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301358941), null, value);
			writer.WriteFullEndElement();
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301093093) + elementName);
		// Style name from sheet index + separator + (shape id + 1), as in WriteChartFrame.
		string text = worksheet.Index + StringTable.GetString(-301353922) + (placement.Shape.GetId() + 1);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301333610), null, StringTable.GetString(-301452729) + text);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301265948), null, ConversionHelper.FormatInt(shape.ZOrderPosition));
		// Text boxes get one extra attribute in a separate namespace.
		if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.TextBox)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301093704), null, StringTable.GetString(-301093715));
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301357850), null, shape.Name);
		// Lines are written as two endpoints: (Left, Top) and (Left + Width, Top + Height). Other
		// shapes are written as left, top, width and height. Each value is truncated to int and
		// scaled with the current DPI.
		if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Line)
		{
			double left = placement.Left;
			double top = placement.Top;
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301288831), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)left));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301288712), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)top));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301236449), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)(left + placement.Width)));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301288713), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)(top + placement.Height)));
		}
		else
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)placement.Left));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)placement.Top));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)placement.Width));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), (int)placement.Height));
		}
		// The geometry expression is written when present. OLE geometry also adds its type name
		// and view box.
		if (shape.Geometry != null && shape.Geometry.GetExpression() != null)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301457252), null, shape.Geometry.GetExpression());
			if (shape.Geometry is OleObjectInfo objectInfo)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301357884), null, objectInfo.GetTypeName());
				writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255297), null, objectInfo.GetViewBox());
			}
		}
		// Content depends on the element name. The frame name holds a text box, an OLE object with
		// a replacement image, or a picture. A second string-table name holds WordArt runs plus
		// enhanced geometry. Any other name holds font runs only when the shape has text.
		if (elementName == StringTable.GetString(-301242167))
		{
			switch (shape.MsoDrawingType)
			{
			case Aspose.Cells.Drawing.MsoDrawingType.Unknown:
				break;
			case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
				WriteTextBox(shape);
				break;
			case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
				WriteOleObject(shape);
				WriteImage(shape, false);
				break;
			case Aspose.Cells.Drawing.MsoDrawingType.Picture:
				WriteImage(shape, true);
				break;
			}
		}
		else if (elementName == StringTable.GetString(-301333599))
		{
			if (shape.IsWordArt)
			{
				FontSettingCollection textBody = shape.TextBody;
				FontRunWriter.WriteFontRuns(writer, textBody, StringTable.GetString(-301460679) + ConversionHelper.FormatInt(textBody.GetStyleIndex()));
			}
			WriteEnhancedGeometry(shape);
		}
		else if (!string.IsNullOrEmpty(shape.TextBody.Text))
		{
			// Plain shapes get their text as font runs styled with prefix + text-body style index;
			// empty text writes no runs.
			FontRunWriter.WriteFontRuns(writer, shape.TextBody, StringTable.GetString(-301460679) + ConversionHelper.FormatInt(shape.TextBody.GetStyleIndex()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the enhanced geometry of a PathShape5 shape; other geometries write nothing. It
	/// outputs the view box as truncated X, Y, Width and Height joined by a separator, flip flags,
	/// text areas, type, closed-path attributes, modifiers and the expression. Equation children
	/// follow, then one child per coordinate set.
	/// </summary>
	[BoolFlag(true)]
	private void WriteEnhancedGeometry(Aspose.Cells.Drawing.Shape shape)
	{
		PathShape5 geometry = shape.Geometry as PathShape5;
		if (geometry != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301093656));
			_ = geometry.Bounds;
			string value = NumberFormatter.FormatInt((int)geometry.Bounds.X) + StringTable.GetString(-301352415) + NumberFormatter.FormatInt((int)geometry.Bounds.Y) + StringTable.GetString(-301352415) + NumberFormatter.FormatInt((int)geometry.Bounds.Width) + StringTable.GetString(-301352415) + NumberFormatter.FormatInt((int)geometry.Bounds.Height);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255297), null, value);
			if (geometry.FlipVertical)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314851), null, StringTable.GetString(-301353507));
			}
			if (geometry.FlipHorizontal)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301315053), null, StringTable.GetString(-301353507));
			}
			if (!string.IsNullOrEmpty(geometry.TextAreas))
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314949), null, geometry.TextAreas);
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301357884), null, geometry.Title2);
			// A closed path adds two attributes with fixed values.
			if (geometry.IsClosedPath())
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301093685), null, StringTable.GetString(-301264466));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314819), null, StringTable.GetString(-301353507));
			}
			// Modifiers are joined with the same separator used for the view box; a null ToString
			// result is treated as empty.
			if (geometry.Modifiers.Count > 0)
			{
				string modifiers = geometry.Modifiers[0].ToString() ?? string.Empty;
				for (int i = 1; i < geometry.Modifiers.Count; i++)
				{
					modifiers = modifiers + StringTable.GetString(-301352415) + geometry.Modifiers[i].ToString();
				}
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314931), null, modifiers);
			}
			if (geometry.GetExpression() != null)
			{
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314919), null, geometry.GetExpression());
			}
			Hashtable definitions = geometry.GetDefinitions();
			if (definitions.Count > 0)
			{
				// Keys are probed as prefix + 0 up to Count - 1, and the definitions found are
				// written in that numeric order with their expression text.
				for (int j = 0; j < definitions.Count; j++)
				{
					string key = StringTable.GetString(-301285976) + j;
					if (definitions.ContainsKey(key))
					{
						FormulaEvaluator evaluator = (FormulaEvaluator)definitions[key];
						writer.WriteSimpleElement(StringTable.GetString(-301093826));
						writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301357850), null, key);
						writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301334521), null, evaluator.Expression());
						writer.WriteFullEndElement();
					}
				}
			}
			// Each coordinate set becomes one child; only its non-null string properties are
			// written as attributes.
			for (int k = 0; k < geometry.children.Count; k++)
			{
				CoordinateSet coordinates = geometry.children[k];
				writer.WriteSimpleElement(StringTable.GetString(-301093854));
				_ = coordinates.IsVisible;
				_ = coordinates.IsLocked;
				_ = coordinates.IsActive;
				if (coordinates.RawValues != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317244), null, coordinates.RawValues);
				}
				if (coordinates.Label != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317587), null, coordinates.Label);
				}
				if (coordinates.Title != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317624), null, coordinates.Title);
				}
				if (coordinates.Tag != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317525), null, coordinates.Tag);
				}
				if (coordinates.Key != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317546), null, coordinates.Key);
				}
				if (coordinates.Alias != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317138), null, coordinates.Alias);
				}
				if (coordinates.Code != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317165), null, coordinates.Code);
				}
				if (coordinates.Note != null)
				{
					writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301317327), null, coordinates.Note);
				}
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Wraps the shape's font runs in a text-box element, with the style name prefix + the text
	/// body's style index.
	/// </summary>
	[BoolFlag(true)]
	private void WriteTextBox(Aspose.Cells.Drawing.Shape shape)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301093872));
		FontSettingCollection textBody = shape.TextBody;
		FontRunWriter.WriteFontRuns(writer, textBody, StringTable.GetString(-301460679) + ConversionHelper.FormatInt(textBody.GetStyleIndex()));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the OLE object element. For Fods the data is embedded: if the first byte is 60 and
	/// the second is 111 or 109, the bytes are written as raw UTF-8 text; otherwise they are
	/// written as base64 inside a data child. For other formats a reference to an object index is
	/// written with fixed link attributes.
	/// </summary>
	private void WriteOleObject(Aspose.Cells.Drawing.Shape shape)
	{
		Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject)shape;
		if (context.ExportContext.SaveOptions.SaveFormat == SaveFormat.Fods)
		{
			byte[] objectData = oleObject.ObjectData;
			if (objectData[0] == 60 && (objectData[1] == 111 || objectData[1] == 109))
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093097));
				writer.WriteRawString(Encoding.UTF8.GetString(objectData));
			}
			else
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093884));
				writer.WriteSimpleElement(StringTable.GetString(-301093778));
				writer.WriteRawString(Convert.ToBase64String(objectData));
				writer.WriteFullEndElement();
			}
		}
		else
		{
			// OpenDocument object formats use the object element. Other formats use a different
			// element that carries the class id.
			if (FileFormatUtil.IsOpenDocumentObject(oleObject.GetFileFormatType()))
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093097));
			}
			else
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093884));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301314076), null, oleObject.GetClassId().ToString());
			}
			// The reference is a prefix plus the object index formatted by NumberFormatter.
			string value = StringTable.GetString(-301312176) + NumberFormatter.FormatNumber(oleObject.GetObjectIndex());
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301425542), null, value);
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301314091), null, StringTable.GetString(-301242147));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301330936), null, StringTable.GetString(-301309198));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Builds one string from the name references of all series. Series without a name reference
	/// are skipped. A formula without '$' has two substrings removed and is appended as is.
	/// Otherwise the formula loses its first character and one substring, then is split on '!' into
	/// sheet and cells. A single cell is written as sheet-separator-cell twice; a range "A1:B3" is
	/// written as sheet-separator-A1, a range separator, sheet-separator-B3. Each entry ends with a
	/// list separator.
	/// </summary>
	private string GetSeriesRanges(SeriesCollection series)
	{
		string text = string.Empty;
		for (int i = 0; i < series.Count; i++)
		{
			string reference = ((series[i].GetNameReference() == null) ? null : series[i].GetNameReference().GetFormula());
			if (reference == null)
			{
				continue;
			}
			if (reference.IndexOf('$') < 0)
			{
				reference = reference.Replace(StringTable.GetString(-301353930), string.Empty).Replace(StringTable.GetString(-301353898), string.Empty);
				text += reference;
				continue;
			}
			string[] parts = reference.Substring(1).Replace(StringTable.GetString(-301351161), string.Empty).Split('!');
			string sheetName = parts[0];
			string[] cellNames = parts[1].Split(':');
			if (cellNames.Length == 1)
			{
				text = text + sheetName + StringTable.GetString(-301356944) + cellNames[0] + StringTable.GetString(-301351153) + sheetName + StringTable.GetString(-301356944) + cellNames[0] + StringTable.GetString(-301352415);
			}
			else
			{
				text = text + sheetName + StringTable.GetString(-301356944) + cellNames[0] + StringTable.GetString(-301351153) + sheetName + StringTable.GetString(-301356944) + cellNames[1] + StringTable.GetString(-301352415);
			}
		}
		return text;
	}

	/// <summary>
	/// Writes a replacement image for pictures and OLE objects. A picture without image data writes
	/// nothing. For Fods the image bytes are embedded as base64. Otherwise a reference is written:
	/// prefix + image index + image type name for pictures, and prefix + image index for OLE
	/// objects. Fixed link attributes and the shape's font runs follow.
	/// </summary>
	private void WriteImage(Aspose.Cells.Drawing.Shape shape, bool isPicture)
	{
		if (isPicture && ((Aspose.Cells.Drawing.Picture)shape).GetImageData() == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301093803));
		if (context.ExportContext.SaveOptions.SaveFormat == SaveFormat.Fods)
		{
			byte[] value = (isPicture ? ((Aspose.Cells.Drawing.Picture)shape).GetImageData() : ((Aspose.Cells.Drawing.OleObject)shape).ImageData);
			writer.WriteSimpleElement(StringTable.GetString(-301093778));
			writer.WriteRawString(Convert.ToBase64String(value));
			writer.WriteFullEndElement();
		}
		else
		{
			if (isPicture)
			{
				Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture)shape;
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301425542), null, StringTable.GetString(-301310187) + picture.GetImageIndex() + ImageLoader.GetImageTypeName(picture.GetImageType()));
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301357884), null, StringTable.GetString(-301310203));
			}
			else
			{
				Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject)shape;
				writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301425542), null, StringTable.GetString(-301312867) + oleObject.GetImageIndex());
			}
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301314091), null, StringTable.GetString(-301242147));
			writer.WriteQualifiedAttribute(StringTable.GetString(-301329588), StringTable.GetString(-301330936), null, StringTable.GetString(-301309198));
			FontSettingCollection textBody = shape.TextBody;
			FontRunWriter.WriteFontRuns(writer, textBody, StringTable.GetString(-301460679) + ConversionHelper.FormatInt(textBody.GetStyleIndex()));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Builds the raw XML of the cells that fill an empty row, written by a separate writer into a
	/// StringBuilder. lastIndex is fixed at -1, so the cell is repeated LastColumn + 1 times.
	/// LastColumn 9 gives repeat 10, LastColumn 0 gives one cell without a repeat, and a negative
	/// LastColumn gives an empty string.
	/// </summary>
	private void BuildEmptyRowCells()
	{
		StringBuilder stringBuilder = new StringBuilder();
		XmlStreamWriter cellWriter = new XmlStreamWriter(stringBuilder);
		int lastIndex = -1;
		if (lastIndex < context.LastColumn)
		{
			cellWriter.WriteSimpleElement(StringTable.GetString(-301307446));
			if (context.LastColumn - lastIndex > 1)
			{
				cellWriter.WriteEscapedAttribute(StringTable.GetString(-301307486), ConversionHelper.FormatInt(context.LastColumn - lastIndex));
			}
			cellWriter.WriteFullEndElement();
		}
		// Flush must run before ToString so that everything the writer buffered is in the captured
		// string.
		cellWriter.Flush();
		emptyRowCellsXml = stringBuilder.ToString();
	}

	/// <summary>
	/// Writes count empty rows as one row element with the default row style and the prebuilt
	/// empty-cell XML. The repeat attribute appears only when count exceeds 1, so a count of 1 or
	/// less gives a single row.
	/// </summary>
	[BoolFlag(true)]
	private void WriteEmptyRows(int count)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301307424));
		if (count > 1)
		{
			writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333637), null, ConversionHelper.FormatInt(count));
		}
		writer.WriteQualifiedAttribute(StringTable.GetString(-301234788), StringTable.GetString(-301333610), null, context.DefaultRowStyle.GetName());
		// The prebuilt cells are pasted raw, so they are not re-escaped. With an empty string the
		// row has no cells.
		if (!string.IsNullOrEmpty(emptyRowCellsXml))
		{
			writer.WriteRawString(emptyRowCellsXml);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Opens or closes row group elements between the previous row and this one, following the same
	/// scheme as WriteColumns but with a different element name. Level 0 closes every open group.
	/// </summary>
	[BoolFlag(true)]
	private void UpdateRowGroups(int previousRow, int previousLevel, int row, int level)
	{
		if (level == 0)
		{
			CloseGroups();
		}
		else if (previousRow > -1)
		{
			// Adjacent rows: a shallower level closes one group, and a deeper one opens each
			// missing level, so 1 to 3 opens two groups.
			if (previousRow + 1 == row)
			{
				if (previousLevel > level)
				{
					writer.WriteFullEndElement();
					openGroupCount--;
				}
				else if (previousLevel < level)
				{
					while (previousLevel < level)
					{
						writer.WriteSimpleElement(StringTable.GetString(-301093820));
						openGroupCount++;
						previousLevel++;
					}
				}
			}
			else
			{
				// Non-adjacent rows: all groups are closed, then the new row's level is opened
				// from zero.
				CloseGroups();
				for (int j = 0; j < level; j++)
				{
					writer.WriteSimpleElement(StringTable.GetString(-301093820));
					openGroupCount++;
				}
			}
		}
		else
		{
			// First row (previousRow -1): every level of the row is opened.
			for (int k = 0; k < level; k++)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301093820));
				openGroupCount++;
			}
		}
	}

	/// <summary>
	/// Writes a cell comment as an annotation element with visibility, an empty attribute, size and
	/// position scaled by DPI, and the comment's font runs. The comment shape's placement is
	/// switched to FreeFloating while its size and position are read, then set back to the saved
	/// value.
	/// </summary>
	[BoolFlag(true)]
	private void WriteComment(Aspose.Cells.Comment comment)
	{
		string text = string.Empty;
		writer.WriteSimpleElement(StringTable.GetString(-301093472));
		Aspose.Cells.Drawing.CommentShape commentShape = comment.CommentShape;
		Aspose.Cells.Drawing.PlacementType placementType = commentShape.GetPlacement();
		// LeftToCorner and TopToCorner below are read while the placement is FreeFloating.
		commentShape.SetPlacement(Aspose.Cells.Drawing.PlacementType.FreeFloating);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301255878), null, comment.IsVisible ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301329463), StringTable.GetString(-301306605), null, text);
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208695), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), commentShape.Width));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208699), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), commentShape.Height));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301208323), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), commentShape.LeftToCorner));
		writer.WriteQualifiedAttribute(StringTable.GetString(-301400933), StringTable.GetString(-301255337), null, ConversionHelper.FormatScaledLength(UnitConverter3.GetDpi(), commentShape.TopToCorner));
		FontRunWriter.WriteFontRuns(writer, comment.GetFontSettings(), text);
		// Restores the saved placement, so the shape is left as it was found after the export.
		commentShape.SetPlacement(placementType);
		writer.WriteFullEndElement();
	}
}
