/*
 * Applies the fixed auto-format layouts for Report 4 to Report 10 and Table 1 to Table 2 to a
 * pivot table, one method per layout. Each method builds its Style objects from
 * PivotTableStyle03Helper, passing Sheets, and hands them to the class's Handle* methods, one per
 * region of the pivot. The order of those calls is the order in which region styles are applied.
 * Every method ends with the grand total row. The two Table methods also write the column header
 * cells directly into m_PivotTable._mainStyleCache and mainStyleBorders, the cache and border
 * arrays these Handle* steps share.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot.Properties;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Pivot;

internal partial class PivotStyleCalculator
{
	/// <summary>
	/// Report 4 has no whole-table step and no report column title step. It styles the page area,
	/// row title, top-right cell, the three subtotal row levels, the multi-level row headings and
	/// then the grand total row.
	/// </summary>
	private void HandleAutoFormatReport4()
	{
		// One page style is built and passed to both the page field labels step and the page field
		// values step, so both share the same formatting.
		Style s = PivotTableStyle03Helper.CreateStyleReport4Page(Sheets);
		HandlePageFieldLabelsStyle(s);
		HandlePageFieldValuesStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport4RowTitle(Sheets);
		HandleRowTitleStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport4RightTopCell(Sheets);
		HandleRightTopCellStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport4RowSubtotal1(Sheets);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport4RowSubtotal2(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport4RowSubtotal3(Sheets);
		HandleSubTotalRowStyle(s4, s5, s6);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport4RowHeading1Head(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport4RowHeading2Head(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport4RowHeading3Head(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport4RowHeading3Tail(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport4RowHeadingLastHead(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport4RowHeadingLastTail(Sheets);
		// The eleven slots follow the order Report 6 fills them with named helpers: head, all and
		// tail for heading levels 1, 2 and 3, then head and tail for the last level. A null goes
		// wherever this report builds no style. Here only the head styles of levels 1 to 3 and the
		// level 3 tail are given, plus both last-level styles.
		HandleComplexRowSubHeadingStyle(s7, null, null, s8, null, null, s9, null, s10, s11, s12);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport4GrandTotalRow(Sheets);
		HandleGrandTotalRow(s13);
	}

	/// <summary>
	/// Report 5 follows the Report 4 sequence, adds a level 2 tail style, and reuses the row title
	/// style for the report column title.
	/// </summary>
	private void HandleAutoFormatReport5()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport5Page(Sheets);
		HandlePageFieldLabelsStyle(s);
		HandlePageFieldValuesStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport5RowTitle(Sheets);
		HandleRowTitleStyle(s2);
		// The same Style instance, s2, already passed to the row title step, is passed here as
		// well.
		HandleReportColumnTitleStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport5RightTopCell(Sheets);
		HandleRightTopCellStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport5RowSubtotal1(Sheets);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport5RowSubtotal2(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport5RowSubtotal3(Sheets);
		HandleSubTotalRowStyle(s4, s5, s6);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport5RowHeading1Head(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport5RowHeading2Head(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport5RowHeading2Tail(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport5RowHeading3Head(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport5RowHeading3Tail(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport5RowHeadingLastHead(Sheets);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport5RowHeadingLastTail(Sheets);
		// Compared with Report 4, slot six now carries the level 2 tail style, s9, and all other
		// level 1 and level 2 non-head slots stay null.
		HandleComplexRowSubHeadingStyle(s7, null, null, s8, null, s9, s10, null, s11, s12, s13);
		Style s14 = PivotTableStyle03Helper.CreateStyleReport5GrandTotalRow(Sheets);
		HandleGrandTotalRow(s14);
	}

	/// <summary>
	/// Report 6 starts with a whole-table style, so every region style below is applied after it.
	/// This report has no subtotal row step.
	/// </summary>
	private void HandleAutoFormatReport6()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport6Whole(Sheets);
		HandleWholeTableStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport6Page(Sheets);
		HandlePageFieldLabelsStyle(s2);
		HandlePageFieldValuesStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport6RowTitle(Sheets);
		HandleRowTitleStyle(s3);
		HandleReportColumnTitleStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport6RightTopCell(Sheets);
		HandleRightTopCellStyle(s4);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport6RowHeading1Head(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport6RowHeading1All(Sheets);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport6RowHeading1Tail(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport6RowHeading2Head(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport6RowHeading2All(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport6RowHeading2Tail(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport6RowHeading3Head(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport6RowHeading3Tail(Sheets);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport6RowHeadingLastHead(Sheets);
		Style s14 = PivotTableStyle03Helper.CreateStyleReport6RowHeadingLastTail(Sheets);
		// Every slot except the level 3 "all" slot gets its own style, which makes this the
		// fullest use of the eleven-slot order.
		HandleComplexRowSubHeadingStyle(s5, s6, s7, s8, s9, s10, s11, null, s12, s13, s14);
		Style s15 = PivotTableStyle03Helper.CreateStyleReport6GrandTotalRow(Sheets);
		HandleGrandTotalRow(s15);
	}

	/// <summary>
	/// Report 7 is Report 4's sequence with a whole-table style applied first. The null pattern in
	/// its heading call is also the same as Report 4's.
	/// </summary>
	private void HandleAutoFormatReport7()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport7Whole(Sheets);
		HandleWholeTableStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport7Page(Sheets);
		HandlePageFieldLabelsStyle(s2);
		HandlePageFieldValuesStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport7RowTitle(Sheets);
		HandleRowTitleStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport7RightTopCell(Sheets);
		HandleRightTopCellStyle(s4);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport7RowSubtotal1(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport7RowSubtotal2(Sheets);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport7RowSubtotal3(Sheets);
		HandleSubTotalRowStyle(s5, s6, s7);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport7RowHeading1Head(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport7RowHeading2Head(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport7RowHeading3Head(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport7RowHeading3Tail(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport7RowHeadingLastHead(Sheets);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport7RowHeadingLastTail(Sheets);
		HandleComplexRowSubHeadingStyle(s8, null, null, s9, null, null, s10, null, s11, s12, s13);
		Style s14 = PivotTableStyle03Helper.CreateStyleReport7GrandTotalRow(Sheets);
		HandleGrandTotalRow(s14);
	}

	/// <summary>
	/// Report 8 matches Report 5's heading styles. It has no report column title step and uses the
	/// subtotal overload that takes explicit element types.
	/// </summary>
	private void HandleAutoFormatReport8()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport8Page(Sheets);
		HandlePageFieldLabelsStyle(s);
		HandlePageFieldValuesStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport8RowTitle(Sheets);
		HandleRowTitleStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport8RightTopCell(Sheets);
		HandleRightTopCellStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport8RowSubtotal1(Sheets);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport8RowSubtotal2(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport8RowSubtotal3(Sheets);
		// Each subtotal style is paired with an explicit TableStyleElementType. The Subtotal1
		// style goes with FirstSubtotalRow, the Subtotal2 style with ThirdSubtotalRow, and the
		// Subtotal3 style with SecondSubtotalRow.
		HandleSubTotalRowStyle(s4, TableStyleElementType.FirstSubtotalRow, s5, TableStyleElementType.ThirdSubtotalRow, s6, TableStyleElementType.SecondSubtotalRow);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport8RowHeading1Head(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport8RowHeading2Head(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport8RowHeading2Tail(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport8RowHeading3Head(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport8RowHeading3Tail(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport8RowHeadingLastHead(Sheets);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport8RowHeadingLastTail(Sheets);
		HandleComplexRowSubHeadingStyle(s7, null, null, s8, null, s9, s10, null, s11, s12, s13);
		Style s14 = PivotTableStyle03Helper.CreateStyleReport8GrandTotalRow(Sheets);
		HandleGrandTotalRow(s14);
	}

	/// <summary>
	/// Report 9 has no whole-table step and no subtotal row step. Its heading styles are head and
	/// "all" variants only, with no tail styles.
	/// </summary>
	private void HandleAutoFormatReport9()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport9Page(Sheets);
		HandlePageFieldLabelsStyle(s);
		HandlePageFieldValuesStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport9RowTitle(Sheets);
		HandleRowTitleStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport9RightTopCell(Sheets);
		HandleRightTopCellStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport9RowHeading1HeadAll(Sheets);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport9RowHeading2Head(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport9RowHeading2All(Sheets);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport9RowHeading3Head(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport9RowHeading3All(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport9RowHeadingLastHead(Sheets);
		// The single HeadAll style, s4, fills both the level 1 head slot and the level 1 "all"
		// slot. Every tail slot is null.
		HandleComplexRowSubHeadingStyle(s4, s4, null, s5, s6, null, s7, s8, null, s9, null);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport9GrandTotalRow(Sheets);
		HandleGrandTotalRow(s10);
	}

	/// <summary>
	/// Report 10 applies a whole-table style first and, like Reports 6 and 9, has no subtotal row
	/// step.
	/// </summary>
	private void HandleAutoFormatReport10()
	{
		Style s = PivotTableStyle03Helper.CreateStyleReport10Whole(Sheets);
		HandleWholeTableStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleReport10Page(Sheets);
		HandlePageFieldLabelsStyle(s2);
		HandlePageFieldValuesStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleReport10RowTitle(Sheets);
		HandleRowTitleStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleReport10RightTopCell(Sheets);
		HandleRightTopCellStyle(s4);
		Style s5 = PivotTableStyle03Helper.CreateStyleReport10RowHeading1Head(Sheets);
		Style s6 = PivotTableStyle03Helper.CreateStyleReport10RowHeading1Tail(Sheets);
		Style s7 = PivotTableStyle03Helper.CreateStyleReport10RowHeading2Head(Sheets);
		Style s8 = PivotTableStyle03Helper.CreateStyleReport10RowHeading2All(Sheets);
		Style s9 = PivotTableStyle03Helper.CreateStyleReport10RowHeading2Tail(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleReport10RowHeading3HeadAll(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleReport10RowHeading3Tail(Sheets);
		Style s12 = PivotTableStyle03Helper.CreateStyleReport10RowHeadingLastHead(Sheets);
		Style s13 = PivotTableStyle03Helper.CreateStyleReport10RowHeadingLastTail(Sheets);
		// The level 3 HeadAll style, s10, is passed in both the level 3 head slot and the level 3
		// "all" slot. Only the level 1 "all" slot is null.
		HandleComplexRowSubHeadingStyle(s5, null, s6, s7, s8, s9, s10, s10, s11, s12, s13);
		Style s14 = PivotTableStyle03Helper.CreateStyleReport10GrandTotalRow(Sheets);
		HandleGrandTotalRow(s14);
	}

	/// <summary>
	/// Table 1 goes through more regions than any report: header row and first column borders,
	/// first header cell, and column subtotals. It then styles the column header cells in its own
	/// loop. After that come column and row sub-headings, row subtotals, the optional row
	/// sub-heading bottom border, the left border, the grand total column, blank rows and the grand
	/// total row.
	/// </summary>
	private void HandleAutoFormatTable1()
	{
		Style s = PivotTableStyle03Helper.CreateStyleTable1Whole(Sheets);
		HandleWholeTableStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleTable1PageLabel(Sheets);
		HandlePageFieldLabelsStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleTable1ColumnTitle(Sheets);
		HandleColumnTitleStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleTable1RowTitle(Sheets);
		HandleRowTitleStyle(s4);
		Style s5 = PivotTableStyle03Helper.CreateCommonHeaderRowBorder(Sheets);
		HandleHeadRowStyle(s5);
		Style s6 = PivotTableStyle03Helper.CreateCommonFirstColumnBorder(Sheets);
		HandleFirstColumnStyle(s6);
		Style s7 = PivotTableStyle03Helper.CreateStyleTable1FirstHeaderCellStyle(Sheets);
		HandleFirstHeaderCell(s7);
		Style s8 = PivotTableStyle03Helper.CreateStyleTable1ColumnSubtotal(Sheets);
		// The same column subtotal style fills all three subtotal levels, so column subtotals look
		// alike at every depth.
		HandleSubTotalColumnStyle(s8, s8, s8);
		Style s9 = PivotTableStyle03Helper.CreateStyleTable1ColumnHeader0(Sheets);
		// This is the offset of the first data column from the pivot's own first column, used as a
		// column index into the main style cache. For example, firstDataCol 5 and _column 2 give
		// 3, so the loop starts at cache column 3.
		int num = m_PivotTable.firstDataCol - m_PivotTable._column;
		int num2 = 0;
		// The header cells are written to cache row 1 when the pivot has column fields and to row
		// 0 otherwise.
		if (columnFieldsCount > 0)
		{
			num2 = 1;
		}
		// The loop walks every cache column from the data offset up to mainStyleCacheColumnCount.
		// If the offset is already at or past that count, no header cell is touched.
		for (int i = num; i < mainStyleCacheColumnCount; i++)
		{
			// A new BorderCopyOptions is created for each cell, so options from one call are never
			// reused by the next.
			BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
			Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[num2, i]);
			// The header style is merged into the cell's current style. The border result returned
			// is stored back in mainStyleBorders at the same row and column.
			mainStyleBorders[num2, i] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, s9, borderCopyOptions, 22, mainStyleBorders[num2, i]);
			// The cache entry is replaced by the value pivotStyles.Add returns for the merged
			// style, so later steps read the updated style for this cell.
			m_PivotTable._mainStyleCache[num2, i] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
		}
		Style s10 = PivotTableStyle03Helper.CreateStyleTable1ColumnHeading1(Sheets);
		Style s11 = PivotTableStyle03Helper.CreateStyleTable1ColumnHeading2(Sheets);
		// The level 2 column heading style is reused for the third column heading slot; no
		// separate style is built for it.
		Style s12 = s11;
		HandleColumnSubHeadingStyle(s10, s11, s12);
		Style s13 = PivotTableStyle03Helper.CreateStyleTable1ColumnHeaderLast(Sheets);
		HandleLastColumnHeading(s13);
		Style s14 = PivotTableStyle03Helper.CreateStyleTable1RowHeader0(Sheets);
		HandleRowHeader1WithoutBorderStyle(s14);
		// The result of IsAllFieldsTableStyle on the row fields is kept as 0 or 1. It is passed as
		// a bool to both row heading builders and decides whether the bottom border step runs.
		int num3 = (IsAllFieldsTableStyle(m_PivotTable.RowFields) ? 1 : 0);
		Style s15 = PivotTableStyle03Helper.CreateStyleTable1RowHeading1(Sheets, num3 != 0);
		Style s16 = PivotTableStyle03Helper.CreateStyleTable1RowHeading2(Sheets, num3 != 0);
		// The third row heading slot reuses the level 1 row heading style, s15, rather than the
		// level 2 one.
		Style s17 = s15;
		HandleRowSubHeadingStyle(s15, s16, s17);
		Style s18 = PivotTableStyle03Helper.CreateStyleTable1RowSubtotal1(Sheets);
		Style s19 = PivotTableStyle03Helper.CreateStyleTable1RowSubtotal2(Sheets);
		Style s20 = PivotTableStyle03Helper.CreateStyleTable1RowSubtotal3(Sheets);
		HandleSubTotalRowStyle(s18, s19, s20);
		// The row sub-heading bottom border is applied only when every row field satisfies
		// IsAllFieldsTableStyle. Otherwise this step is skipped.
		if (num3 != 0)
		{
			Style s21 = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
			HandleRowSubheadingDataBottomBorder(s21);
		}
		Style s22 = PivotTableStyle03Helper.CreateStyleCommonLeftColumnBorderStyle(Sheets);
		HandleFirstColumnSubHeadingLeftBorderStyle(s22);
		Style s23 = PivotTableStyle03Helper.CreateStyleTable1GrandTotalColumn(Sheets);
		HandleGrandTotalColumn(s23);
		Style s24 = PivotTableStyle03Helper.CreateStyleTable1Blank(Sheets);
		HandleBlankRowStyle(s24);
		Style s25 = PivotTableStyle03Helper.CreateStyleTable1GrandTotalRow(Sheets);
		HandleGrandTotalRow(s25);
	}

	/// <summary>
	/// Table 2 uses the Table 1 steps with Table2 helpers. It has no page field label step, no last
	/// column heading step and no blank row step. It also applies row sub-headings before the row
	/// header, and row subtotals after the grand total column.
	/// </summary>
	private void HandleAutoFormatTable2()
	{
		Style s = PivotTableStyle03Helper.CreateStyleTable2Whole(Sheets);
		HandleWholeTableStyle(s);
		Style s2 = PivotTableStyle03Helper.CreateStyleTable2HeaderRowBorder(Sheets);
		HandleHeadRowStyle(s2);
		Style s3 = PivotTableStyle03Helper.CreateStyleTable2FirstColumnBorder(Sheets);
		HandleFirstColumnStyle(s3);
		Style s4 = PivotTableStyle03Helper.CreateStyleTable2ColumnTitle(Sheets);
		HandleColumnTitleStyle(s4);
		Style s5 = PivotTableStyle03Helper.CreateStyleTable2RowTitle(Sheets);
		HandleRowTitleStyle(s5);
		Style s6 = PivotTableStyle03Helper.CreateStyleTable2FirstHeaderCellStyle(Sheets);
		HandleFirstHeaderCell(s6);
		Style s7 = PivotTableStyle03Helper.CreateStyleTable2ColumnSubtotal(Sheets);
		HandleSubTotalColumnStyle(s7, s7, s7);
		Style s8 = PivotTableStyle03Helper.CreateStyleTable2ColumnHeader0(Sheets);
		// The cache column offset and header row choice match Table 1. Columns from the first data
		// column up to mainStyleCacheColumnCount get the Table 2 column header style.
		int num = m_PivotTable.firstDataCol - m_PivotTable._column;
		int num2 = 0;
		if (columnFieldsCount > 0)
		{
			num2 = 1;
		}
		for (int i = num; i < mainStyleCacheColumnCount; i++)
		{
			BorderCopyOptions borderCopyOptions = new BorderCopyOptions();
			Style defaultInitStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[num2, i]);
			mainStyleBorders[num2, i] = CmfHelper.ApplyTableStyleElement(defaultInitStyle, s8, borderCopyOptions, 22, mainStyleBorders[num2, i]);
			m_PivotTable._mainStyleCache[num2, i] = m_PivotTable.pivotStyles.Add(defaultInitStyle);
		}
		Style s9 = PivotTableStyle03Helper.CreateStyleTable2ColumnHeading1(Sheets);
		Style s10 = PivotTableStyle03Helper.CreateStyleTable2ColumnHeading2(Sheets);
		Style s11 = s10;
		HandleColumnSubHeadingStyle(s9, s10, s11);
		// As in Table 1, this 0 or 1 flag is passed to both row heading builders and gates the
		// bottom border step further down.
		int num3 = (IsAllFieldsTableStyle(m_PivotTable.RowFields) ? 1 : 0);
		Style s12 = PivotTableStyle03Helper.CreateStyleTable2RowHeading1(Sheets, num3 != 0);
		Style s13 = PivotTableStyle03Helper.CreateStyleTable2RowHeading2(Sheets, num3 != 0);
		Style s14 = s12;
		HandleRowSubHeadingStyle(s12, s13, s14);
		Style s15 = PivotTableStyle03Helper.CreateStyleTable2RowHeader0(Sheets);
		HandleRowHeader1WithoutBorderStyle(s15);
		Style s16 = PivotTableStyle03Helper.CreateStyleTable2GrandTotalColumn(Sheets);
		HandleGrandTotalColumn(s16);
		// The bottom border step runs only when the flag is set, here after the grand total column
		// has been styled.
		if (num3 != 0)
		{
			Style s17 = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
			HandleRowSubheadingDataBottomBorder(s17);
		}
		Style s18 = PivotTableStyle03Helper.CreateStyleCommonLeftColumnBorderStyle(Sheets);
		HandleFirstColumnSubHeadingLeftBorderStyle(s18);
		// Row subtotal styles are built and applied after the border steps, later in the sequence
		// than in Table 1.
		Style s19 = PivotTableStyle03Helper.CreateStyleTable2RowSubtotal1(Sheets);
		Style s20 = PivotTableStyle03Helper.CreateStyleTable2RowSubtotal2(Sheets);
		Style s21 = PivotTableStyle03Helper.CreateStyleTable2RowSubtotal3(Sheets);
		HandleSubTotalRowStyle(s19, s20, s21);
		// As in every method here, the grand total row is styled last.
		Style s22 = PivotTableStyle03Helper.CreateStyleTable2GrandTotalRow(Sheets);
		HandleGrandTotalRow(s22);
	}
}
