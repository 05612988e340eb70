/*
 * Computes cell styles for a pivot table under the legacy auto formats Table7 to Table10, Classic
 * and None. Each HandleAutoFormat method builds Style objects from PivotTableStyle03Helper, keyed
 * to Sheets, and hands them in a fixed order to region handlers such as page fields, headings,
 * subtotals and grand totals. Some formats then walk the cache directly and layer left borders
 * onto single cells. Those passes read and write two shared grids, m_PivotTable._mainStyleCache
 * and mainStyleBorders, by the same table-relative [row, column] index, and read columnStyleProp
 * and rowStyleProp for each row or column's role. Later steps are applied over earlier ones, so
 * reordering calls can change the resulting borders and fills.
 */
using Aspose.Cells.Tables;
using System;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// This class holds methods which calculates pivot table style
    /// </summary>
    internal partial class PivotStyleCalculator
    {
        /// <summary>
        /// This method provides style calculation formula according to auto format "Table7"
        /// </summary>
        private void HandleAutoFormatTable7()
        {
            // One page style is built and used for both the page field labels and their values, so
            // both parts of the page area look alike.
            Style page = PivotTableStyle03Helper.CreateStyleTable7Page(Sheets);
            this.HandlePageFieldLabelsStyle(page);
            this.HandlePageFieldValuesStyle(page);
            // Header cell, row title and column title are styled first, so the per-cell heading
            // and border passes below are applied on top of them.
            Style firstHeaderCell = PivotTableStyle03Helper.CreateStyleTable7HeaderCell(Sheets);
            this.HandleFirstHeaderCell(firstHeaderCell);
            Style rowStyle = PivotTableStyle03Helper.CreateStyleTable7RowTitle(Sheets);
            this.HandleRowTitleStyle(rowStyle);
            Style columnStyle = PivotTableStyle03Helper.CreateStyleTable7ColumnTitle(Sheets);
            this.HandleColumnTitleStyle(columnStyle);
            //Handle Column headings--------------------------------------------
            if (this.columnFieldsCount >= 2)
            {
                // The column header row is only restyled cell by cell when there are at least two
                // column fields; with fewer, the row is left to the region handlers below.
                Style columnHeader0Style = PivotTableStyle03Helper.CreateStyleTable7ColumnHeader0(Sheets);
                // Converts the sheet column of the first data column into a cache-relative index;
                // for example firstDataCol 5 and _column 2 give 3, so the loop starts at cache
                // column 3 and columnStyleProp is read from index 0.
                int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                // The header pass is fixed to cache row 1 rather than derived from firstDataRow.
                int rowIndex = 1;
                for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                {
                    // columnStyleProp is indexed relative to the first data column, so k -
                    // startingColumn maps each cache column back to its role string; entries may
                    // be null and are then treated as ordinary columns.
                    string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                    // First-level subtotal columns and grand total columns are skipped, so the
                    // header0 style reaches only the other columns of row 1.
                    if (columnProperty1 != null && (columnProperty1 == "columnsubtotal1" || columnProperty1 == "grandtotalcolumn"))
                        continue;

                    // Default BorderCopyOptions are used here, with IsLeft left unset, unlike the
                    // left-border passes further down.
                    BorderCopyOptions options = new BorderCopyOptions();
                    // Every direct cell update follows the same three steps: derive a working
                    // style from the cell's current cache entry, apply the table style element
                    // with the cell's current border record, then register the working style and
                    // store it back.
                    Style previousStyle2 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[rowIndex, k]);
                    // The literal 22 goes in the argument position where the later left-border
                    // passes use HighestPrivelege; the returned value replaces the cell's border
                    // record.
                    this.mainStyleBorders[rowIndex, k] = CmfHelper.ApplyTableStyleElement(previousStyle2, columnHeader0Style, options,
                        22, this.mainStyleBorders[rowIndex, k]);
                    // The value returned by pivotStyles.Add replaces the cache entry, keeping
                    // _mainStyleCache and mainStyleBorders in step for the same cell.
                    m_PivotTable._mainStyleCache[rowIndex, k] = m_PivotTable.pivotStyles.Add(previousStyle2);
                }
            }
            // One sub heading style fills all three level slots of HandleColumnSubHeadingStyle, so
            // every column sub heading level looks the same in Table7.
            Style columnSubHeadingStyle = PivotTableStyle03Helper.CreateStyleTable7ColumnSubHeading(Sheets);
            this.HandleColumnSubHeadingStyle(columnSubHeadingStyle, columnSubHeadingStyle, columnSubHeadingStyle);
            // The last column heading is styled after the sub headings, so its style is applied
            // over theirs.
            Style columHeaderLastStyle = PivotTableStyle03Helper.CreateStyleTable7ColumnHeaderLast(Sheets);
            this.HandleLastColumnHeading(columHeaderLastStyle);
            //------------------------------------------------------------------

            //Handle SubTotals for row level field style------------------------
            Style subTotalRowStyle1 = PivotTableStyle03Helper.CreateStyleTable7RowSubTotal1(Sheets);
            // Three separate subtotal styles are built, one for each of the three arguments of
            // HandleSubTotalRowStyle.
            Style subTotalRowStyle2 = PivotTableStyle03Helper.CreateStyleTable7RowSubTotal2(Sheets);
            Style subTotalRowStyle3 = PivotTableStyle03Helper.CreateStyleTable7RowSubTotal3(Sheets);
            this.HandleSubTotalRowStyle(subTotalRowStyle1, subTotalRowStyle2, subTotalRowStyle3);
            //-------------------------------------------------------------------

            //Handle SubHeadings for row  level field style----------------------
            bool isAllFieldsTableStyle = this.IsAllFieldsTableStyle(m_PivotTable.RowFields);
            // The row-field layout flag is passed into the helper, so the heading style it returns
            // depends on whether every row field uses table style.
            Style subHeadingRowStyle1 = PivotTableStyle03Helper.CreateStyleTable7RowHeading1(Sheets, isAllFieldsTableStyle);
            Style subHeadingRowStyle2 = PivotTableStyle03Helper.CreateStyleTable7RowHeading2(Sheets, isAllFieldsTableStyle);
            // The first heading style is passed for the first two slots and the second style only
            // for the third.
            this.HandleRowSubHeadingStyle(subHeadingRowStyle1, subHeadingRowStyle1, subHeadingRowStyle2);
            //-------------------------------------------------------------------

            //handle data heading area style
            Style cellAlignment = PivotTableStyle03Helper.CreateStyleCenterAlignment(Sheets);
            // The same center-alignment style is used for the data heading area in Table7 through
            // Table10.
            this.HandleColumnHeadingDataArea(cellAlignment);

            //Handle grand total row style
            Style grandTotalrow = PivotTableStyle03Helper.CreateStyleTable7GrandTotalRow(Sheets);
            // The grand total row is styled before its header cell is cleaned, so the header
            // cleanup runs over the row style.
            this.HandleGrandTotalRow(grandTotalrow);

            Style grandTotalRowHeader = PivotTableStyle03Helper.CreateStyleTable7GrandTotalRowHeader(Sheets);
            // CleanRowTotalHeader is called with false here.
            this.CleanRowTotalHeader(grandTotalRowHeader, false);

            //Handle grand total column style
            Style grandTotalColumn = PivotTableStyle03Helper.CreateStyleTable7GrandTotalColumn(Sheets);
            // The grand total column is handled in the same style-then-clean order as the grand
            // total row.
            this.HandleGrandTotalColumn(grandTotalColumn);

            Style grandTotalColumnHeader = PivotTableStyle03Helper.CreateStyleTable7GrandTotalColumnHeader(Sheets);
            // CleanColumnTotalHeader is called with false here, as in Table9; Table8 passes true.
            this.CleanColumnTotalHeader(grandTotalColumnHeader, false);

            //Handle subTotals for column fields style
            Style columnBorderStyle = PivotTableStyle03Helper.CreateStyleTable7ColumnBorderStyle(Sheets);
            // With more than one row field, a left border is added at cache column 0 from the
            // first data row downward.
            if (this.rowFieldsCount > 1)
            {
                //Handle first level column data--------------------------------
                this.HandleDataAreaLeftBorderStyle(columnBorderStyle, m_PivotTable.firstDataRow - m_PivotTable._row, 0, true);
                //--------------------------------------------------------------
            }
            // With more than one column field, left borders are added from row 1 at the columns
            // where first-level column groups begin or first-level subtotals sit.
            if (this.columnFieldsCount > 1)
            {
                int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                {
                    string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                    if (columnProperty1 != null)
                    {
                        if (columnProperty1.StartsWith("columnsubtitle"))
                        {
                            // The role string's suffix is split on '+' into levels; for example
                            // "columnsubtitle1+2" yields [1, 2].
                            int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                            // Only columns whose first level is 1 get the border, so deeper groups
                            // are left without this line.
                            if (levelIndexs[0] == 1)
                            {
                                this.HandleDataAreaLeftBorderStyle(columnBorderStyle, 1, k, true);
                            }
                        }
                        else if (columnProperty1 == "columnsubtotal1")
                        {
                            // First-level subtotal columns get the same left border from row 1 as
                            // first-level group columns.
                            this.HandleDataAreaLeftBorderStyle(columnBorderStyle, 1, k, true);
                        }
                    }
                }
            }
            //------------------------------------------------------------------

            Style blankRow = PivotTableStyle03Helper.CreateStyleTable7BlankStyle(Sheets);
            // Blank rows are styled after the border passes above and before the row sub heading
            // borders below.
            this.HandleBlankRowStyle(blankRow);

            // The bottom border under row sub heading data is only added when every row field uses
            // table style, matching the flag used for the heading styles.
            if (isAllFieldsTableStyle)
            {
                Style rowSubHeadingLastCellStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
                this.HandleRowSubheadingDataBottomBorder(rowSubHeadingLastCellStyle);
            }

            Style subHeading1BorderStyle = PivotTableStyle03Helper.CreateStyleTable7SubHeading1BorderStyle(Sheets);
            // The top border for first-level row sub headings is applied before the cleanup loop
            // below, which works on the same rows.
            this.HandleRowSubheading1TopBorder(subHeading1BorderStyle);

            // Cache-relative index of the first data row; rowStyleProp is read at k - startingRow,
            // so index 0 is that row.
            int startingRow = m_PivotTable.firstDataRow - m_PivotTable._row;
            for (int k = startingRow; k < this.mainStyleCacheRowCount; ++k)
            {
                // Row role strings may be null, and those rows are skipped.
                string rowProperty = (string)rowStyleProp[k - startingRow];
                if (rowProperty != null && rowProperty.StartsWith("rowsubtitle"))
                {
                    // For example "rowsubtitle1+3" yields [1, 3].
                    int[] levelIndexs = this.ConvertStringArrayToIntArray((rowProperty.Substring("rowsubtitle".Length)).Split('+'));
                    if (levelIndexs[0] == 1)
                    {
                        // The cleanup needs more than one row field; with a single row field no
                        // row qualifies.
                        if (this.rowFieldsCount > 1)
                        {
                            // The row qualifies only when its last level equals rowFieldsCount;
                            // with three row fields [1, 3] qualifies and [1, 2] does not.
                            if (levelIndexs[levelIndexs.Length - 1] == this.rowFieldsCount)
                            {
                                Style lastCellStyle = PivotTableStyle03Helper.CreateStyleTable7CleanLastSubHeadingBorder(Sheets);
                                // Cache column just left of the data area; for example
                                // firstDataCol 5 and _column 2 give 2.
                                int firstDataCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                                BorderCopyOptions options = new BorderCopyOptions();
                                // Only the left edge is copied from the cleanup style, so other
                                // borders of that cell are kept.
                                options.IsLeft = true;
                                Style previousStyle3 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, firstDataCol]);
                                // The same three-step update as the header pass, here with
                                // HighestPrivelege instead of 22.
                                this.mainStyleBorders[k, firstDataCol] = CmfHelper.ApplyTableStyleElement(previousStyle3, lastCellStyle, options,
                                    HighestPrivelege, this.mainStyleBorders[k, firstDataCol]);
                                m_PivotTable._mainStyleCache[k, firstDataCol] = m_PivotTable.pivotStyles.Add(previousStyle3);
                            }
                        }
                    }
                }
            }
            //Handle second level column field lines
            if (this.rowFieldsCount > 2 && this.columnFieldsCount > 2)
            {
                //handle first column field subtotal lines-------------------------
                startingRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                // Cache-relative first data column; columnStyleProp is read at j - firstDataCol.
                int firstDataCol = m_PivotTable.firstDataCol - m_PivotTable._column;
                // columnBorderStyle is replaced by the left-border style, so this pass does not
                // reuse the border drawn earlier in this method.
                columnBorderStyle = PivotTableStyle03Helper.CreateStyleTable7LeftBorderStyle(Sheets);
                for (int k = startingRow; k < this.mainStyleCacheRowCount; ++k)
                {
                    string rowProperty = (string)rowStyleProp[k - startingRow];
                    if (rowProperty != null && rowProperty.StartsWith("rowsubtotal"))
                    {
                        // The suffix after "rowsubtotal" is parsed as one number; "rowsubtotal2"
                        // gives 2, and a non-numeric suffix makes Int32.Parse throw a
                        // FormatException.
                        int level = Int32.Parse(rowProperty.Substring("rowsubtotal".Length));
                        if (level == 1)
                            continue;
                        // Only cells where a row subtotal above level 1 crosses a column subtotal
                        // above level 1 get the left border; level-1 subtotals on either axis are
                        // skipped.
                        for (int j = firstDataCol; j < this.mainStyleCacheColumnCount; ++j)
                        {
                            string columnProperty = (string)columnStyleProp[j - firstDataCol];
                            if (columnProperty != null && columnProperty.StartsWith("columnsubtotal"))
                            {
                                int level1 = Int32.Parse(columnProperty.Substring("columnsubtotal".Length));
                                if (level1 == 1)
                                    continue;
                                BorderCopyOptions options = new BorderCopyOptions();
                                options.IsLeft = true;
                                Style previousStyle5 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[k, j]);
                                this.mainStyleBorders[k, j] = CmfHelper.ApplyTableStyleElement(previousStyle5, columnBorderStyle, options, 
                                    HighestPrivelege, this.mainStyleBorders[k, j]);
                                m_PivotTable._mainStyleCache[k, j] = m_PivotTable.pivotStyles.Add(previousStyle5);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method provides style calculation formula according to auto format "Table8"
        /// </summary>
        private void HandleAutoFormatTable8()
        {
            // Table8 has no first header cell, row title column or column title step; page fields
            // come first, then data area borders.
            Style page = PivotTableStyle03Helper.CreateStyleTable8Page(Sheets);
            this.HandlePageFieldLabelsStyle(page);
            this.HandlePageFieldValuesStyle(page);

            //Handle data cells left border
            int startingRow = m_PivotTable.firstDataRow - m_PivotTable._row;
            // Cache-relative first data column, paired with the first data row from the line
            // above.
            int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
            Style dataAreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable8LeftBorder(Sheets);
            // The left border is drawn down from the first data row at the first data column and
            // again at cache column 0, giving the data area and the row label area a left edge.
            this.HandleDataAreaLeftBorderStyle(dataAreaLeftBorderStyle, startingRow, startingColumn, true);
            this.HandleDataAreaLeftBorderStyle(dataAreaLeftBorderStyle, startingRow, 0, true);
            //------------------------------------------------

            Style rowStyle = PivotTableStyle03Helper.CreateStyleTable8RowTitle(Sheets);
            // The row title is styled after the data area borders, so its style is applied over
            // them where they overlap.
            this.HandleRowTitleStyle(rowStyle);

            //Handle Column headings--------------------------------------------
            Style c1SubStyle = PivotTableStyle03Helper.CreateStyleTable8ColumnHeader1(Sheets);
            // With exactly one column field the first heading style is swapped for the NoColor
            // variant; otherwise the colored variant is kept.
            if (this.columnFieldsCount == 1)
            {
                c1SubStyle = PivotTableStyle03Helper.CreateStyleTable8ColumnHeader1NoColor(Sheets);
            }
            Style c2SubStyle = PivotTableStyle03Helper.CreateStyleTable8ColumnHeader2(Sheets);
            // The first style is passed for the first level slot and the second style for the
            // other two.
            this.HandleColumnSubHeadingStyle(c1SubStyle, c2SubStyle, c2SubStyle);

            Style subColumnHeader = PivotTableStyle03Helper.CreateStyleTable8CleanColumnSubTotalFontColor(Sheets);
            // CleanColumnTotalHeader is called with true here, unlike Table7 and Table9, which
            // pass false.
            this.CleanColumnTotalHeader(subColumnHeader, true);

            Style columSubTotalStyle = PivotTableStyle03Helper.CreateStyleTable8ColumnSubtotal(Sheets);
            // One subtotal style fills all three level slots for column subtotals.
            this.HandleSubTotalColumnStyle(columSubTotalStyle, columSubTotalStyle, columSubTotalStyle);
            //------------------------------------------------------------------

            //Handle SubTotals for row level field style------------------------
            Style subTotalRowStyle1 = PivotTableStyle03Helper.CreateStyleTable8RowSubTotal1(Sheets);
            Style subTotalRowStyle2 = PivotTableStyle03Helper.CreateStyleTable8RowSubTotal2(Sheets);
            // The second subtotal style is passed for both the second and third slots.
            this.HandleSubTotalRowStyle(subTotalRowStyle1, subTotalRowStyle2, subTotalRowStyle2);
            //-------------------------------------------------------------------

            //Handle SubHeadings for row level field style----------------------
            bool isAllFieldsTableStyle = this.IsAllFieldsTableStyle(m_PivotTable.RowFields);
            Style rowHeadingStyle = PivotTableStyle03Helper.CreateStyleTable8RowHeading1(Sheets, isAllFieldsTableStyle);
            // One row heading style fills all three levels.
            this.HandleRowSubHeadingStyle(rowHeadingStyle, rowHeadingStyle, rowHeadingStyle);
            //-------------------------------------------------------------------

            Style blankRow = PivotTableStyle03Helper.CreateStyleTable8BlankStyle(Sheets);
            this.HandleBlankRowStyle(blankRow);

            //handle data heading area style
            Style cellAlignment = PivotTableStyle03Helper.CreateStyleCenterAlignment(Sheets);
            this.HandleColumnHeadingDataArea(cellAlignment);

            //Handle grand total row style
            Style grandTotalrow = PivotTableStyle03Helper.CreateStyleTable8GrandTotalRow(Sheets);
            this.HandleGrandTotalRow(grandTotalrow);

            //Handle grand total column style
            Style grandTotalColumn = PivotTableStyle03Helper.CreateStyleTable8GrandTotalColumn(Sheets);
            this.HandleGrandTotalColumn(grandTotalColumn);

            //Handle grand total column header cell style
            Style grandTotalColumnHeaderCell = PivotTableStyle03Helper.CreateStyleTable8GrandTotalColumnHeaderCell(Sheets);
            // Only Table8 calls HandleGrandTotalColumnHeaderCell in this file, after the grand
            // total column itself.
            this.HandleGrandTotalColumnHeaderCell(grandTotalColumnHeaderCell);

            // The row sub heading bottom border is added only when every row field uses table
            // style.
            if (isAllFieldsTableStyle)
            {
                Style rowSubHeadingLastCellStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
                this.HandleRowSubheadingDataBottomBorder(rowSubHeadingLastCellStyle);
            }


            // Everything below needs more than one column field; the inner check repeats that
            // condition.
            if (this.columnFieldsCount > 1)
            {
                //Handle first level column fields data area left border style
                dataAreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable8ColorLeftBorder(Sheets);
                // Dotted borders are used at cache row 2 and hair borders at cache row 3, one
                // weight for each deeper column level.
                Style data2AreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable8DottedLeftBorder(Sheets);
                Style data3AreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable8HairLeftBorder(Sheets);
                startingRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                if (this.columnFieldsCount > 1)
                {
                    startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                    // Walks every column from the first data column to the end of the cache and
                    // acts only on columns whose role string starts with "columnsubtitle" or
                    // equals "columnsubtotal1".
                    for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                    {
                        string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                        if (columnProperty1 != null)
                        {
                            if (columnProperty1.StartsWith("columnsubtitle"))
                            {
                                int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                                // A column starting a first-level group gets the color left border
                                // from row 1 downward.
                                if (levelIndexs[0] == 1)
                                {
                                    this.HandleDataAreaLeftBorderStyle(dataAreaLeftBorderStyle, 1, k, true);
                                }

                                // previousStyle is reused as the working style for each
                                // single-cell update in this column.
                                Style previousStyle = null;
                                // When the second level is 2, for example [1, 2], only the single
                                // header cell at row 2 gets a dotted left border; the code reads
                                // levelIndexs[1] without first checking the array's length.
                                if (this.columnFieldsCount >= 3 && levelIndexs[1] == 2)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[2, k]);
                                    this.mainStyleBorders[2, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data2AreaLeftBorderStyle, options, 
                                        HighestPrivelege, this.mainStyleBorders[2, k]);
                                    m_PivotTable._mainStyleCache[2, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                }

                                // When level 3 is the third or second entry, for example [1, 2, 3]
                                // or [2, 3], the header cell at row 3 gets a hair left border;
                                // with at least four column fields.
                                if (this.columnFieldsCount >= 4 && (levelIndexs[2] == 3 || levelIndexs[1] == 3))
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[3, k]);
                                    this.mainStyleBorders[3, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data3AreaLeftBorderStyle, options, 
                                        HighestPrivelege, this.mainStyleBorders[3, k]);
                                    m_PivotTable._mainStyleCache[3, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                }

                                // When the column starts a level-2 group, for example [2, 3], the
                                // row 2 header cell is bordered and then the dotted border
                                // continues from the first data row down.
                                if (this.columnFieldsCount >= 3 && levelIndexs[0] == 2)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[2, k]);
                                    this.mainStyleBorders[2, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data2AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[2, k]);
                                    m_PivotTable._mainStyleCache[2, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                    this.HandleDataAreaLeftBorderStyle(data2AreaLeftBorderStyle, startingRow, k, true);
                                }

                                // When the column starts a level-3 group, the row 3 header cell
                                // and the data cells from the first data row down get the hair
                                // border.
                                if (this.columnFieldsCount >= 4 && levelIndexs[0] == 3)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[3, k]);
                                    this.mainStyleBorders[3, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data3AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[3, k]);
                                    m_PivotTable._mainStyleCache[3, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                    this.HandleDataAreaLeftBorderStyle(data3AreaLeftBorderStyle, startingRow, k, true);
                                }
                            }
                            else if (columnProperty1 == "columnsubtotal1")
                            {
                                // First-level subtotal columns get the color left border from row
                                // 1, like first-level group columns.
                                this.HandleDataAreaLeftBorderStyle(dataAreaLeftBorderStyle, 1, k, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method provides style calculation formula according to auto format "Table9"
        /// </summary>
        private void HandleAutoFormatTable9()
        {
            // Page field labels and values share one style, as in Table7.
            Style page = PivotTableStyle03Helper.CreateStyleTable9Page(Sheets);
            this.HandlePageFieldLabelsStyle(page);
            this.HandlePageFieldValuesStyle(page);
            // A common bottom border is applied to the head row first; firstHeaderCell is then
            // reused for the Table9 header cell style, which is applied over it.
            Style firstHeaderCell = PivotTableStyle03Helper.CreateStyleCommonBottomBorderStyle(Sheets);
            this.HandleHeadRowStyle(firstHeaderCell);

            firstHeaderCell = PivotTableStyle03Helper.CreateStyleTable9HeaderCell(Sheets);
            this.HandleFirstHeaderCell(firstHeaderCell);

            Style rowStyle = PivotTableStyle03Helper.CreateStyleTable9RowTitle(Sheets);
            this.HandleRowTitleStyle(rowStyle);

            // The column title is styled before the per-column header pass below.
            Style columnStyle = PivotTableStyle03Helper.CreateStyleTable9ColumnTitle(Sheets);
            this.HandleColumnTitleStyle(columnStyle);

            //Handle Column headings--------------------------------------------
            int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
            // The column header pass runs only with at least two column fields.
            if (this.columnFieldsCount >= 2)
            {
                Style columnHeader0Style = PivotTableStyle03Helper.CreateStyleTable9ColumnHeader0(Sheets);
                // The header pass is fixed to cache row 1.
                int startingRow = 1;
                for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                {
                    string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                    // Unlike Table7, which styles every column except first-level subtotals and
                    // grand totals, only columns that begin a first-level group get the header0
                    // style here.
                    if (columnProperty1 != null && columnProperty1.StartsWith("columnsubtitle"))
                    {
                        int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                        if (levelIndexs[0] == 1)
                        {
                            BorderCopyOptions options = new BorderCopyOptions();
                            Style previousStyle2 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[startingRow, k]);
                            // The literal 22 is passed in the same argument position as in the
                            // Table7 header pass.
                            this.mainStyleBorders[startingRow, k] = CmfHelper.ApplyTableStyleElement(previousStyle2, columnHeader0Style, options,
                                22, this.mainStyleBorders[startingRow, k]);
                            m_PivotTable._mainStyleCache[startingRow, k] = m_PivotTable.pivotStyles.Add(previousStyle2);
                        }
                    }
                }
            }
            Style columnSubHeading1Style = PivotTableStyle03Helper.CreateStyleTable9ColumnSubHeading1(Sheets);
            Style columnSubHeading2Style = PivotTableStyle03Helper.CreateStyleTable9ColumnSubHeading2(Sheets);
            // The first sub heading style goes to the first level slot and the second to the other
            // two.
            this.HandleColumnSubHeadingStyle(columnSubHeading1Style, columnSubHeading2Style, columnSubHeading2Style);

            Style blankRow = PivotTableStyle03Helper.CreateStyleTable9BlankStyle(Sheets);
            // In Table9 blank rows are styled before the last column heading and column subtotals,
            // which is a different order from Table7.
            this.HandleBlankRowStyle(blankRow);

            Style columHeaderLastStyle = PivotTableStyle03Helper.CreateStyleTable9ColumnHeaderLast(Sheets);
            this.HandleLastColumnHeading(columHeaderLastStyle);

            Style columnSubTotalStyle = PivotTableStyle03Helper.CreateStyleTable9ColumnSubtotal(Sheets);
            // One column subtotal style fills all three level slots.
            this.HandleSubTotalColumnStyle(columnSubTotalStyle, columnSubTotalStyle, columnSubTotalStyle);

            int startingRow1 = m_PivotTable.firstDataRow - m_PivotTable._row;
            // startingColumn is recomputed with the same expression before the data area border
            // calls.
            startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
            Style columnBorderStyle = PivotTableStyle03Helper.CreateStyleTable9LeftBorder(Sheets);
            // Left borders run down from the first data row at the first data column and at cache
            // column 0.
            this.HandleDataAreaLeftBorderStyle(columnBorderStyle, startingRow1, startingColumn, true);
            this.HandleDataAreaLeftBorderStyle(columnBorderStyle, startingRow1, 0, true);

            //Handle SubTotals for row level field style------------------------
            Style subTotalRowStyle1 = PivotTableStyle03Helper.CreateStyleTable9RowSubTotal1(Sheets);
            Style subTotalRowStyle2 = PivotTableStyle03Helper.CreateStyleTable9RowSubTotal2(Sheets);
            Style subTotalRowStyle3 = PivotTableStyle03Helper.CreateStyleTable9RowSubTotal3(Sheets);
            // Three separate row subtotal styles, one per level slot.
            this.HandleSubTotalRowStyle(subTotalRowStyle1, subTotalRowStyle2, subTotalRowStyle3);
            //-------------------------------------------------------------------

            //Handle SubHeadings for row level field style----------------------
            bool isAllFieldsTableStyle = this.IsAllFieldsTableStyle(m_PivotTable.RowFields);
            Style rowHeadingStyle = PivotTableStyle03Helper.CreateStyleTable9RowHeading1(Sheets, isAllFieldsTableStyle);
            Style rowHeadingStyle2 = PivotTableStyle03Helper.CreateStyleTable9RowHeading2(Sheets, isAllFieldsTableStyle);
            // The first heading style goes to level one and the second to the remaining two.
            this.HandleRowSubHeadingStyle(rowHeadingStyle, rowHeadingStyle2, rowHeadingStyle2);
            //-------------------------------------------------------------------
            if (isAllFieldsTableStyle)
            {
                Style rowSubHeadingLastCellStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
                this.HandleRowSubheadingDataBottomBorder(rowSubHeadingLastCellStyle);
            }

            Style dataHeadingAreaStyle = PivotTableStyle03Helper.CreateStyleCenterAlignment(Sheets);
            this.HandleColumnHeadingDataArea(dataHeadingAreaStyle);

            //Handle grand total row style
            Style grandTotalrow = PivotTableStyle03Helper.CreateStyleTable9GrandTotalRow(Sheets);
            this.HandleGrandTotalRow(grandTotalrow);

            //Handle grand total column style
            Style grandTotalColumn = PivotTableStyle03Helper.CreateStyleTable9GrandTotalColumn(Sheets);
            this.HandleGrandTotalColumn(grandTotalColumn);

            //Handle grand total column header cell style
            Style subColumnHeader = PivotTableStyle03Helper.CreateStyleTable9GrandTotalColumnHeader(Sheets);
            // CleanColumnTotalHeader is called with false after the grand total column.
            this.CleanColumnTotalHeader(subColumnHeader, false);

            // The column border pass needs more than one column field.
            if (this.columnFieldsCount > 1)
            {
                Style subColumnBorderStyle = PivotTableStyle03Helper.CreateStyleTable9ColumnBorderStyle(Sheets);
                startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                for (int i = startingColumn; i < this.mainStyleCacheColumnCount; ++i)//column
                {
                    string columnProperty1 = (string)columnStyleProp[i - startingColumn];
                    if (columnProperty1 != null)
                    {
                        if (columnProperty1.StartsWith("columnsubtitle"))
                        {
                            // For example "columnsubtitle2+3" yields [2, 3].
                            int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                            // If the group's first level is not the last column field, the border
                            // runs down the column starting at the cache row equal to that level,
                            // for example row 2 for [2, 3].
                            if (levelIndexs[0] != this.columnFieldsCount)
                            {
                                this.HandleDataAreaLeftBorderStyle(subColumnBorderStyle, levelIndexs[0], i, true);
                            }
                            else
                            {
                                // For a group at the last column level, only the header cell at
                                // row levelIndexs[0] gets the left border; for example with three
                                // column fields "columnsubtitle3" touches row 3 only.
                                BorderCopyOptions options = new BorderCopyOptions();
                                options.IsLeft = true;
                                Style previousStyle3 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[levelIndexs[0], i]);
                                this.mainStyleBorders[levelIndexs[0], i] = CmfHelper.ApplyTableStyleElement(previousStyle3, subColumnBorderStyle, options,
                                    HighestPrivelege, this.mainStyleBorders[levelIndexs[0], i]);
                                m_PivotTable._mainStyleCache[levelIndexs[0], i] = m_PivotTable.pivotStyles.Add(previousStyle3);
                            }
                        }
                        else if (columnProperty1 == "columnsubtotal1")
                        {
                            // First-level subtotal columns get the border from row 1 downward.
                            this.HandleDataAreaLeftBorderStyle(subColumnBorderStyle, 1, i, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method provides style calculation formula according to auto format "Table10"
        /// </summary>
        private void HandleAutoFormatTable10()
        {
            // Page field labels and values share one style, as in the other Table formats.
            Style page = PivotTableStyle03Helper.CreateStyleTable10Page(Sheets);
            this.HandlePageFieldLabelsStyle(page);
            this.HandlePageFieldValuesStyle(page);

            Style firstHeaderCell = PivotTableStyle03Helper.CreateStyleTable10HeaderCell(Sheets);
            this.HandleFirstHeaderCell(firstHeaderCell);

            Style rowStyle = PivotTableStyle03Helper.CreateStyleTable10RowTitle(Sheets);
            this.HandleRowTitleStyle(rowStyle);

            Style columnStyle = PivotTableStyle03Helper.CreateStyleTable10ColumnTitle(Sheets);
            // Column title is styled before the header row pass below.
            this.HandleColumnTitleStyle(columnStyle);

            //Handle Column headings--------------------------------------------
            Style columnHeader0Style = PivotTableStyle03Helper.CreateStyleTable10ColumnHeader0(Sheets);
            // Cache-relative first data column, used as the loop start and as the columnStyleProp
            // base in the later pass.
            int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
            // The header row is cache row 0 when there are no column fields and row 1 otherwise.
            int startingRow = 0;
            if (this.columnFieldsCount > 0)
                startingRow = 1;
            // Every column from the first data column gets the header0 style, with no filtering on
            // column role, unlike Table7 and Table9.
            for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
            {
                BorderCopyOptions options = new BorderCopyOptions();
                Style previousStyle2 = GetDefaultInitStyle(m_PivotTable._mainStyleCache[startingRow, k]);
                // Same three-step update with the literal 22 as in the other header passes.
                this.mainStyleBorders[startingRow, k] = CmfHelper.ApplyTableStyleElement(previousStyle2, columnHeader0Style, options,
                    22, this.mainStyleBorders[startingRow, k]);
                m_PivotTable._mainStyleCache[startingRow, k] = m_PivotTable.pivotStyles.Add(previousStyle2);
            }

            Style columnSubHeadingStyle = PivotTableStyle03Helper.CreateStyleTable10ColumnSubHeading(Sheets);
            this.HandleColumnSubHeadingStyle(columnSubHeadingStyle, columnSubHeadingStyle, columnSubHeadingStyle);

            Style blankRow = PivotTableStyle03Helper.CreateStyleTable10BlankStyle(Sheets);
            // Blank rows are styled before the last column heading, as in Table9.
            this.HandleBlankRowStyle(blankRow);

            Style columHeaderLastStyle = PivotTableStyle03Helper.CreateStyleTable10ColumnHeaderLast(Sheets);
            this.HandleLastColumnHeading(columHeaderLastStyle);

            Style columnSubTotalStyle = PivotTableStyle03Helper.CreateStyleTable10ColumnSubtotal(Sheets);
            // One column subtotal style fills all three level slots.
            this.HandleSubTotalColumnStyle(columnSubTotalStyle, columnSubTotalStyle, columnSubTotalStyle);

            int startingRow1 = m_PivotTable.firstDataRow - m_PivotTable._row;
            startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
            Style columnBorderStyle = PivotTableStyle03Helper.CreateStyleTable10LeftBorder(Sheets);
            // Left borders run down from the first data row at the first data column and at cache
            // column 0.
            this.HandleDataAreaLeftBorderStyle(columnBorderStyle, startingRow1, startingColumn, true);
            this.HandleDataAreaLeftBorderStyle(columnBorderStyle, startingRow1, 0, true);

            //Handle SubTotals for row level field style------------------------
            Style subTotalRowStyle1 = PivotTableStyle03Helper.CreateStyleTable10RowSubTotal1(Sheets);
            Style subTotalRowStyle2 = PivotTableStyle03Helper.CreateStyleTable10RowSubTotal2(Sheets);
            // The second subtotal style fills both the second and third slots.
            this.HandleSubTotalRowStyle(subTotalRowStyle1, subTotalRowStyle2, subTotalRowStyle2);
            //-------------------------------------------------------------------

            //Handle SubHeadings for row level field style----------------------
            bool isAllFieldsTableStyle = this.IsAllFieldsTableStyle(m_PivotTable.RowFields);
            Style rowHeadingStyle = PivotTableStyle03Helper.CreateStyleTable10RowHeading(Sheets, isAllFieldsTableStyle);
            // One row heading style fills all three levels.
            this.HandleRowSubHeadingStyle(rowHeadingStyle, rowHeadingStyle, rowHeadingStyle);
            //-------------------------------------------------------------------
            if (isAllFieldsTableStyle)
            {
                Style rowSubHeadingLastCellStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
                // The bottom border is added only when every row field uses table style.
                this.HandleRowSubheadingDataBottomBorder(rowSubHeadingLastCellStyle);
            }

            Style dataHeadingAreaStyle = PivotTableStyle03Helper.CreateStyleCenterAlignment(Sheets);
            this.HandleColumnHeadingDataArea(dataHeadingAreaStyle);

            //Handle grand total row style
            Style grandTotalrow = PivotTableStyle03Helper.CreateStyleTable10GrandTotalRow(Sheets);
            this.HandleGrandTotalRow(grandTotalrow);

            //Handle grand total column style
            Style grandTotalColumn = PivotTableStyle03Helper.CreateStyleTable10GrandTotalColumn(Sheets);
            // Grand total column is styled without a header cleanup step, unlike Table7, Table8
            // and Table9.
            this.HandleGrandTotalColumn(grandTotalColumn);

            // The column-level border pass follows the same structure as Table8's, with the
            // Table10 border styles.
            if (this.columnFieldsCount > 1)
            {
                //Handle first level column fields data area left border style
                columnBorderStyle = PivotTableStyle03Helper.CreateStyleTable10LeftBorder(Sheets);
                // Dotted borders go to cache row 2 and hair borders to cache row 3 for deeper
                // column levels.
                Style data2AreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable10DottedLeftBorder(Sheets);
                Style data3AreaLeftBorderStyle = PivotTableStyle03Helper.CreateStyleTable10HairLeftBorder(Sheets);
                // startingRow is reused for the first data row, replacing the header row index set
                // above.
                startingRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                if (this.columnFieldsCount > 1)
                {
                    startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                    for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                    {
                        string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                        if (columnProperty1 != null)
                        {
                            if (columnProperty1.StartsWith("columnsubtitle"))
                            {
                                int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                                // Columns starting a first-level group get the left border from
                                // row 1 down.
                                if (levelIndexs[0] == 1)
                                {
                                    this.HandleDataAreaLeftBorderStyle(columnBorderStyle, 1, k, true);
                                }

                                Style previousStyle = null;
                                // A second level of 2, for example [1, 2], borders only the single
                                // header cell at row 2.
                                if (this.columnFieldsCount >= 3 && levelIndexs[1] == 2)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[2, k]);
                                    this.mainStyleBorders[2, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data2AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[2, k]);
                                    m_PivotTable._mainStyleCache[2, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                }

                                // Level 3 in the third or second position, for example [1, 2, 3]
                                // or [2, 3], borders the header cell at row 3 when there are at
                                // least four column fields.
                                if (this.columnFieldsCount >= 4 && (levelIndexs[2] == 3 || levelIndexs[1] == 3))
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[3, k]);
                                    this.mainStyleBorders[3, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data3AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[3, k]);
                                    m_PivotTable._mainStyleCache[3, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                }

                                // A column starting a level-2 group gets the dotted border on its
                                // row 2 header cell and from the first data row down.
                                if (this.columnFieldsCount >= 3 && levelIndexs[0] == 2)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[2, k]);
                                    this.mainStyleBorders[2, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data2AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[2, k]);
                                    m_PivotTable._mainStyleCache[2, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                    this.HandleDataAreaLeftBorderStyle(data2AreaLeftBorderStyle, startingRow, k, true);
                                }

                                // A column starting a level-3 group gets the hair border on its
                                // row 3 header cell and from the first data row down.
                                if (this.columnFieldsCount >= 4 && levelIndexs[0] == 3)
                                {
                                    BorderCopyOptions options = new BorderCopyOptions();
                                    options.IsLeft = true;
                                    previousStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[3, k]);
                                    this.mainStyleBorders[3, k] = CmfHelper.ApplyTableStyleElement(previousStyle, data3AreaLeftBorderStyle, options,
                                        HighestPrivelege, this.mainStyleBorders[3, k]);
                                    m_PivotTable._mainStyleCache[3, k] = m_PivotTable.pivotStyles.Add(previousStyle);
                                    this.HandleDataAreaLeftBorderStyle(data3AreaLeftBorderStyle, startingRow, k, true);
                                }
                            }
                            else if (columnProperty1 == "columnsubtotal1")
                            {
                                // First-level subtotal columns get the left border from row 1
                                // down, like first-level group columns.
                                this.HandleDataAreaLeftBorderStyle(columnBorderStyle, 1, k, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles pivot table style "PivotTableClassic" formatting
        /// </summary>
        private void HandleAutoFormatClassic()
        {
            // The whole-table style is applied first, so every region handler after it is applied
            // over it.
            Style wholeStyle = PivotTableStyle03Helper.CreateStyleClassicWholeTable(Sheets);
            this.HandleWholeTableStyle(wholeStyle);

            Style pageLabelStyle = PivotTableStyle03Helper.CreateStyleClassicPageLabel(Sheets);
            // Only the page field labels are styled; Classic does not call
            // HandlePageFieldValuesStyle.
            this.HandlePageFieldLabelsStyle(pageLabelStyle);

            Style firstHeaderCell = PivotTableStyle03Helper.CreateStyleClassicHeaderCell(Sheets);
            this.HandleFirstHeaderCell(firstHeaderCell);

            // Common head row and first column borders come before the title and heading styles.
            Style headerStyleRow = PivotTableStyle03Helper.CreateCommonHeaderRowBorder(Sheets);
            this.HandleHeadRowStyle(headerStyleRow);

            Style columnStyle = PivotTableStyle03Helper.CreateCommonFirstColumnBorder(Sheets);
            this.HandleFirstColumnStyle(columnStyle);

            Style rowStyle = PivotTableStyle03Helper.CreateStyleClassicRowTitle(Sheets);
            this.HandleRowTitleStyle(rowStyle);

            Style columnStyle1 = PivotTableStyle03Helper.CreateStyleClassicColumnTitle(Sheets);
            this.HandleColumnTitleStyle(columnStyle1);

            Style columnSubHeadingStyle = PivotTableStyle03Helper.CreateStyleClassicColumnSubHeading(Sheets);
            // One style fills all three column sub heading levels; the row subtotal, column
            // subtotal and row heading calls below do the same.
            this.HandleColumnSubHeadingStyle(columnSubHeadingStyle, columnSubHeadingStyle, columnSubHeadingStyle);

            Style blankRow = PivotTableStyle03Helper.CreateStyleClassicBlankStyle(Sheets);
            this.HandleBlankRowStyle(blankRow);

            Style columnSubtotalStyle = PivotTableStyle03Helper.CreateStyleClassicColumnSubtotal(Sheets);
            this.HandleSubTotalColumnStyle(columnSubtotalStyle, columnSubtotalStyle, columnSubtotalStyle);

            Style rowSubTotalStyle = PivotTableStyle03Helper.CreateStyleClassicRowSubTotal(Sheets);
            this.HandleSubTotalRowStyle(rowSubTotalStyle, rowSubTotalStyle, rowSubTotalStyle);

            bool isAllFieldsTableStyle = this.IsAllFieldsTableStyle(m_PivotTable.RowFields);
            // The heading style depends on whether every row field uses table style.
            Style subHeadingRowStyle = PivotTableStyle03Helper.CreateStyleClassicRowHeading(Sheets, isAllFieldsTableStyle);
            this.HandleRowSubHeadingStyle(subHeadingRowStyle, subHeadingRowStyle, subHeadingRowStyle);

            if (isAllFieldsTableStyle)
            {
                Style rowSubHeadingLastCellStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(Sheets);
                this.HandleRowSubheadingDataBottomBorder(rowSubHeadingLastCellStyle);
            }

            Style subheading1BorderStyle = PivotTableStyle03Helper.CreateStyleClassicSubHeading1BorderStyle(Sheets);
            // Top border for first-level row sub headings, as in Table7, with the Classic variant.
            this.HandleRowSubheading1TopBorder(subheading1BorderStyle);

            Style grandTotalrow = PivotTableStyle03Helper.CreateStyleClassicGrandTotalRow(Sheets);
            this.HandleGrandTotalRow(grandTotalrow);

            Style grandTotalColumn = PivotTableStyle03Helper.CreateStyleClassicGrandTotalColumn(Sheets);
            this.HandleGrandTotalColumn(grandTotalColumn);

            Style columnSubheadingLeftBorderStyle = PivotTableStyle03Helper.CreateStyleCommonLeftColumnBorderStyle(Sheets);
            // The last step adds left borders at first-level column groups, applied over the grand
            // totals.
            this.HandleFirstColumnSubHeadingLeftBorderStyle(columnSubheadingLeftBorderStyle);
        }

        /// <summary>
        /// Handles pivot table style "PivotTableNONE" formatting
        /// i.e no formattings
        /// </summary>
        private void HandleAutoFormatNone()
        {
            // None styles only the page field area and leaves the rest of the pivot table alone.
            Style page = PivotTableStyle03Helper.CreateStyleNonePage(Sheets);
            this.HandlePageFieldLabelsStyle(page);
            this.HandlePageFieldValuesStyle(page);
        }

        /// <summary>
        /// Handles first column sub heading left border style
        /// customization
        /// </summary>
        /// <param name="style"></param>
        private void HandleFirstColumnSubHeadingLeftBorderStyle(Style style)
        {
            // Nothing is done unless there are at least two column fields.
            if (this.columnFieldsCount > 1)
            {
                // Cache-relative first data column, used as the loop start and as the base index
                // into columnStyleProp.
                int startingColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                for (int k = startingColumn; k < this.mainStyleCacheColumnCount; ++k)
                {
                    string columnProperty1 = (string)columnStyleProp[k - startingColumn];
                    if (columnProperty1 != null)
                    {
                        if (columnProperty1.StartsWith("columnsubtitle"))
                        {
                            // For example "columnsubtitle1+2" yields [1, 2].
                            int[] levelIndexs = this.ConvertStringArrayToIntArray((columnProperty1.Substring("columnsubtitle".Length)).Split('+'));
                            // Only columns starting a first-level group get the border, from row 1
                            // down; unlike the Table7 pass, "columnsubtotal1" columns are not
                            // bordered here.
                            if (levelIndexs[0] == 1)
                            {
                                this.HandleDataAreaLeftBorderStyle(style, 1, k, true);
                            }
                        }
                    }
                }
            }
        }
    }
}
