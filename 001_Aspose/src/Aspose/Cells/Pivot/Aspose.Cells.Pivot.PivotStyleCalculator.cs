/*
 * Turns a style applied to one worksheet cell in or just above a pivot table into a stored pivot
 * format rule, and rebuilds the cell ranges of the table's conditional formats. Format sorts the
 * cell into a region: the page-field block, the header corner, the column or row label area, or
 * the data body. It then builds a PivotTableFormat whose PivotArea and filters describe that
 * region, adds the style to the workbook's Dxfs list and passes the format to CreateFormat. The
 * row and column line lists it reads are built on first use by running the pivot calculator.
 * GetGroupBeginIndex, GetColumnLastRowfieldIndex and SxLiItemType2Function turn cell positions and
 * subtotal kinds into rule fields. CreateConditionalFormats and MergeConditionArea produce
 * CellArea ranges, and CreateFormats passes every stored format back through CreateFormat.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CellsSs;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    internal partial class PivotStyleCalculator
    {
        /// <summary>
        /// Tests the regions in a fixed order, and most branches return after adding one format. A
        /// cell outside the table rectangle and outside the page-field block adds nothing. A cell
        /// inside the table that matches no branch also adds nothing. Each matching branch appends
        /// a new PivotTableFormat to _formats, so styling the same cell twice stores two entries.
        /// </summary>
        internal void Format(int rowIndex, int columnIndex, Style style)
        {
            bool isFormatArea = false;
            bool isPageFieldRule = false;
            // The table rectangle is inclusive on all four sides: rows _row.._lastRow and columns
            // _column.._lastColumn.
            if (rowIndex >= m_PivotTable._row && rowIndex <= m_PivotTable._lastRow && columnIndex >= m_PivotTable._column && columnIndex <= m_PivotTable._lastColumn)
            {
                isFormatArea = true;
            }

            // Page fields sit above the table, one row each, with one row left between the last
            // page field and _row. Only the first two columns, label and value, count. Example:
            // with _row=10 and three page fields, rows 6..8 qualify and row 9 does not.
            if (this.pageFieldsCount > 0)
            {
                int firstPageRow = m_PivotTable._row - this.pageFieldsCount - 1;
                int lastPageRow = m_PivotTable._row - 2;
                int firstPageColumn = m_PivotTable._column;
                int lastPageColumn = m_PivotTable._column + 1;
                if (rowIndex >= firstPageRow && rowIndex <= lastPageRow && columnIndex >= firstPageColumn && columnIndex <= lastPageColumn)
                {
                    isPageFieldRule = true;
                    isFormatArea = true;
                }
            }

            if (!isFormatArea)
            {
            } else
            {
                // Runs only while either line list is still null, so later calls reuse the layout.
                // The steps run in order: nodes are initialised from a single-calculation context,
                // ranges are created, the context is disposed, then attributes are set and the
                // after-calculation step runs.
                if (this.rowSxLiNodesForFormat == null || this.columnSxLiNodesForFormat == null)
                {
                    FormulaCalcRelInfo oldInfo = new FormulaCalcRelInfo(this.pivotCalculator.sheet, FormulaProcessType.CalcSingle, new CalculationOptions());
                    this.pivotCalculator.InitNodes(oldInfo);
                    this.pivotCalculator.CreateRanges();
                    oldInfo.Dispose();
                    this.SetNecessaryAttributes();
                    this.pivotCalculator.DoAfterCalculating();
                }

                if (isPageFieldRule)
                {
                    // The left column of the page block holds the page field's button. Dim is the
                    // field's position counted from the first page row. Example: with _row=10,
                    // three page fields and rowIndex=7, Dim = 7-(10-1-3) = 1, the second page
                    // field. FieldIndex is that field's base index, narrowed to a byte.
                    if (columnIndex == m_PivotTable._column)
                    {
                        PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                        m_PivotTable._formats.Add(tableFormat);
                        tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                        PivotArea sxRule = tableFormat.PivotArea;
                        sxRule.Dim = (byte)(rowIndex - (m_PivotTable._row - 1 - this.pageFieldsCount));
                        sxRule.AxisType = PivotFieldType.Page;
                        sxRule.OnlyData = false;
                        sxRule.OnlyLabel = true;
                        sxRule.FieldIndex = (byte)m_PivotTable.PageFields[sxRule.Dim].BaseIndex;
                        sxRule.RuleType = PivotAreaType.Button;
                        this.CreateFormat(tableFormat);
                    }
                    else
                    {
                        // The right column holds the page field's selected value. It is stored as
                        // a label-only rule with one filter on the field's base index, and the
                        // page field index uses the same row arithmetic as the button branch.
                        PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                        m_PivotTable._formats.Add(tableFormat);
                        tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                        PivotArea sxRule = tableFormat.PivotArea;
                        sxRule.OnlyData = false;
                        sxRule.OnlyLabel = true;
                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                        sxRule._filters.Add(sxFilt);
                        sxFilt.SubtotalsSet = 1;
                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.PageFields[rowIndex - (m_PivotTable._row - 1 - this.pageFieldsCount)].BaseIndex;
                        this.CreateFormat(tableFormat);
                    }
                }
                else
                {
                    // Header rows above the data exist only when there are column fields.
                    // firstPageRow here is the last row of the top-left corner: two rows above the
                    // first data row, or one row when there are no row fields. Example: with
                    // firstDataRow=14 and row fields present, the corner covers rows _row..12.
                    if (columnFieldsCount > 0)
                    {
                        int firstPageRow = m_PivotTable.firstDataRow - 2;
                        if (rowFieldsCount == 0)
                        {
                            firstPageRow = m_PivotTable.firstDataRow - 1;
                        }

                        //top-left
                        if (rowIndex >= m_PivotTable._row && rowIndex <= firstPageRow && columnIndex >= m_PivotTable._column && columnIndex <= m_PivotTable.firstDataCol - 1)
                        {
                            // The corner is stored as an Origin rule pinned by offsets from the
                            // table's top-left cell. Example: with _row=10, _column=2 and the cell
                            // at (11,3), both offsets are 1. The byte casts limit the offsets to
                            // 255.
                            PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                            m_PivotTable._formats.Add(tableFormat);
                            tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                            PivotArea sxRule = tableFormat.PivotArea;
                            sxRule.OnlyData = false;
                            sxRule.OnlyLabel = true;
                            sxRule.RuleType = PivotAreaType.Origin;
                            sxRule.IsPartial = true;
                            sxRule.IrwFirst = sxRule.IrwLast = (byte)(rowIndex - m_PivotTable._row);
                            sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnIndex - m_PivotTable._column);
                            this.CreateFormat(tableFormat);
                            return;
                        }

                        //top-2
                        if (rowIndex == m_PivotTable._row && columnIndex >= m_PivotTable.firstDataCol && columnIndex <= (m_PivotTable.firstDataCol + columnFieldsCount - 1))
                        {
                            // The first row, starting at firstDataCol, holds one button per column
                            // field. Dim is the button's position in ColumnFields, so
                            // firstDataCol+1 refers to the second column field.
                            PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                            m_PivotTable._formats.Add(tableFormat);
                            tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                            PivotArea sxRule = tableFormat.PivotArea;
                            sxRule.OnlyData = false;
                            sxRule.OnlyLabel = true;
                            sxRule.RuleType = PivotAreaType.Button;
                            sxRule.Dim = (byte)(columnIndex - m_PivotTable.firstDataCol);
                            sxRule.AxisType = PivotFieldType.Column;
                            sxRule.FieldIndex = (byte)m_PivotTable.ColumnFields[sxRule.Dim].BaseIndex;
                            this.CreateFormat(tableFormat);
                            return;
                        }

                        //top-right
                        if (rowIndex == m_PivotTable._row && columnIndex >= (m_PivotTable.firstDataCol + columnFieldsCount) && columnIndex <= m_PivotTable._lastColumn)
                        {
                            // The rest of the first row, after the column-field buttons, is also
                            // stored as an Origin rule, with row offset 0 and the column offset
                            // counted from the end of the buttons. Example: with firstDataCol=4,
                            // two column fields and column 7, IcolFirst is 1.
                            PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                            m_PivotTable._formats.Add(tableFormat);
                            tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                            PivotArea sxRule = tableFormat.PivotArea;
                            sxRule.OnlyData = false;
                            sxRule.OnlyLabel = true;
                            sxRule.RuleType = PivotAreaType.Origin;
                            sxRule.IsPartial = true;
                            sxRule.IrwFirst = sxRule.IrwLast = 0;
                            sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnIndex - m_PivotTable.firstDataCol - columnFieldsCount);
                            this.CreateFormat(tableFormat);
                            return;
                        }

                        // add common style filter area for column fields
                        if (rowIndex > m_PivotTable._row && rowIndex < m_PivotTable.firstDataRow && columnIndex >= m_PivotTable.firstDataCol)
                        {
                            // columnNum indexes the column line list. A column past the end of the
                            // list adds nothing here and falls through to the later region checks.
                            int columnNum = columnIndex - m_PivotTable.firstDataCol;
                            if (columnNum < columnSxLiNodesForFormat.Count)
                            {
                                PivotTableFormat tableFormat = new PivotTableFormat(this.m_PivotTable._formats);
                                m_PivotTable._formats.Add(tableFormat);
                                tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                                PivotArea sxRule = tableFormat.PivotArea;
                                sxRule.OnlyData = false;
                                sxRule.OnlyLabel = true;
                                sxRule.CacheBased = false;
                                PivotLine sxLiItem = columnSxLiNodesForFormat[columnNum];
                                // For a grand-total column, the rule spans all columns (255). Its
                                // row offset is the header level minus the line's repeat count.
                                // Example: with _row=10, rowIndex=12 and RepeatCount 0, the offset
                                // is 1.
                                if (sxLiItem.Type == SxLiItemType.GrandTotal)
                                {
                                    sxRule.IsColumnGrandIncluded = true;
                                    sxRule.IsPartial = true;
                                    sxRule.IcolLast = sxRule.IcolFirst = (byte)Byte.MaxValue;
                                    sxRule.IrwFirst = sxRule.IrwLast = (byte)(rowIndex - m_PivotTable._row - 1 - sxLiItem.RepeatCount);
                                    this.CreateFormat(tableFormat);
                                    return;
                                }

                                // rowIndex-_row-1 is the column-field level shown on this header
                                // row. When that level is at least RepeatCount, this line prints
                                // its own item at the level. Lower levels fall to the else branch,
                                // which reuses the item of the group's first line.
                                if (rowIndex - m_PivotTable._row - 1 >= sxLiItem.RepeatCount)
                                {
                                    bool isPartial = false;
                                    // Adds one filter per level, from 0 up to the smaller of the
                                    // header level and the line's last item, and each filter
                                    // selects this line's item at that level. Example: at level 2
                                    // with ItemCount 2, filters are made for levels 0 and 1.
                                    for (int pos = 0; pos <= Math.Min(rowIndex - m_PivotTable._row - 1, sxLiItem.ItemCount - 1); pos++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.ColumnFields[pos].BaseIndex;
                                        sxFilt.Dim = (byte)pos;
                                        sxFilt.AxisType = PivotFieldType.Column;
                                        sxFilt.Selected = true;
                                        // Only the line's last item can carry a subtotal. A
                                        // subtotal line puts its function flag there, and every
                                        // other filter uses 1.
                                        if (pos == sxLiItem.ItemCount - 1)
                                        {
                                            if (sxLiItem.Type != SxLiItemType.None && sxLiItem.Type != SxLiItemType.EmptyRow && sxLiItem.Type != SxLiItemType.GrandTotal)
                                            {
                                                isPartial = true;
                                                sxFilt.SubtotalsSet = this.SxLiItemType2Function(sxLiItem.Type);
                                            }
                                            else
                                            {
                                                sxFilt.SubtotalsSet = 1;
                                            }
                                        }
                                        else
                                        {
                                            sxFilt.SubtotalsSet = 1;
                                        }

                                        sxFilt.ItemIndexes.Add(sxLiItem[pos]);
                                    }

                                    // Subtotal labels are narrowed further with partial offsets:
                                    // every column (255) and the row offset within the line's own
                                    // header rows.
                                    if (isPartial)
                                    {
                                        sxRule.IsPartial = true;
                                        sxRule.IcolLast = sxRule.IcolFirst = (byte)Byte.MaxValue;
                                        sxRule.IrwFirst = sxRule.IrwLast = (byte)(rowIndex - m_PivotTable._row - 1 - sxLiItem.RepeatCount);
                                    }
                                }
                                else
                                {
                                    // The label at this level is shared with earlier lines, so
                                    // filters for levels 0..start come from the group's first
                                    // line, found by GetGroupBeginIndex. The column offset is
                                    // measured from that line. Example: with columnNum 5, start 0
                                    // and group begin 3, IcolFirst is 2 and every row (255) is
                                    // covered.
                                    int start = rowIndex - m_PivotTable._row - 1;
                                    int beginIndex = GetGroupBeginIndex(columnNum, start, PivotFieldType.Column);
                                    sxLiItem = columnSxLiNodesForFormat[beginIndex];
                                    for (int f = 0; f <= start; f++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.ColumnFields[f].BaseIndex;
                                        sxFilt.Dim = (byte)f;
                                        sxFilt.AxisType = PivotFieldType.Column;
                                        sxFilt.Selected = true;
                                        sxFilt.SubtotalsSet = 1;
                                        sxFilt.ItemIndexes.Add(sxLiItem[f]);
                                    }

                                    sxRule.IsPartial = true;
                                    sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnNum - beginIndex);
                                    sxRule.IrwFirst = sxRule.IrwLast = (byte)Byte.MaxValue;
                                }

                                this.CreateFormat(tableFormat);
                                return;
                            }
                        }
                    }

                    if (columnFieldsCount == 0)
                    {
                        // Without column fields, if there are row fields and the data fields are
                        // not on the row axis, the row just above the data holds the data-field
                        // captions. Dim is the caption's offset from firstDataCol.
                        if (rowFieldsCount > 0 && multiDataType != PivotFieldType.Row)
                        {
                            if (rowIndex == (m_PivotTable.firstDataRow - 1) && columnIndex >= m_PivotTable.firstDataCol)
                            {
                                PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                                m_PivotTable._formats.Add(tableFormat);
                                tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                                PivotArea sxRule = tableFormat.PivotArea;
                                sxRule.OnlyData = false;
                                sxRule.AxisType = PivotFieldType.Data;
                                sxRule.Dim = (byte)(columnIndex - m_PivotTable.firstDataCol);
                                this.CreateFormat(tableFormat);
                                return;
                            }
                        }
                    }

                    if (rowFieldsCount > 0)
                    {
                        // The row just above the data, left of firstDataCol, holds the row-field
                        // buttons, one per column starting at _column. Example: the cell at
                        // _column+1 maps to RowFields[1].
                        if (rowIndex == (m_PivotTable.firstDataRow - 1) && columnIndex < m_PivotTable.firstDataCol)
                        {
                            PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                            m_PivotTable._formats.Add(tableFormat);
                            tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                            PivotArea sxRule = tableFormat.PivotArea;
                            sxRule.OnlyData = false;
                            sxRule.OnlyLabel = true;
                            sxRule.RuleType = PivotAreaType.Button;
                            sxRule.Dim = (byte)(columnIndex - m_PivotTable._column);
                            sxRule.AxisType = PivotFieldType.Row;
                            sxRule.FieldIndex = (byte)m_PivotTable.RowFields[sxRule.Dim].BaseIndex;
                            this.CreateFormat(tableFormat);
                            return;
                        }

                        // add common style filter area for row fields
                        if (rowIndex >= m_PivotTable.firstDataRow && columnIndex < m_PivotTable.firstDataCol)
                        {
                            // rowNum indexes the row line list. Cells past its end add no format,
                            // but the branch still returns, so they never reach the data-body
                            // check.
                            int rowNum = rowIndex - m_PivotTable.firstDataRow;
                            if (rowNum < rowSxLiNodesForFormat.Count)
                            {
                                PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                                m_PivotTable._formats.Add(tableFormat);
                                tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                                PivotArea sxRule = tableFormat.PivotArea;
                                sxRule.OnlyData = false;
                                sxRule.OnlyLabel = true;
                                PivotLine sxLiItem = rowSxLiNodesForFormat[rowNum];
                                // rowSubheadingColum is the column offset this line's own label is
                                // compared against. Cells at or right of it use the line's own
                                // items. Cells left of it fall to the shared-group branch below.
                                int rowSubheadingColum = GetRowSubheadingColumn(sxLiItem.RepeatCount);
                                // A grand-total row covers every row (255) at this cell's column
                                // offset past the subheading column. If the line has a single item
                                // and several data fields are on the axis, a data-field filter
                                // narrows the rule to the line's data item.
                                if (sxLiItem.Type == SxLiItemType.GrandTotal)
                                {
                                    sxRule.IsRowGrandIncluded = true;
                                    sxRule.IsPartial = true;
                                    sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnIndex - m_PivotTable._column - rowSubheadingColum);
                                    sxRule.IrwLast = sxRule.IrwFirst = (byte)Byte.MaxValue;
                                    if (sxLiItem.ItemCount == 1 && sxLiItem.IsMultiDataOnAxis)
                                    {
                                        AddSxFiltForDataField(sxRule, sxLiItem);
                                    }

                                    this.CreateFormat(tableFormat);
                                    return;
                                }

                                if (columnIndex - m_PivotTable._column >= rowSubheadingColum)
                                {
                                    // sxLiLevel is the row field shown in this column, capped at
                                    // the line's last item. Example: with ItemCount 3 and column
                                    // offset 5, the level is 2.
                                    int sxLiLevel = Math.Min(sxLiItem.ItemCount - 1, columnIndex - m_PivotTable._column);
                                    bool isPartial = false;
                                    // A compact outline field that is not the line's deepest
                                    // level, on a line with several data fields on the axis, also
                                    // gets a data-field filter.
                                    if (sxLiLevel < (sxLiItem.ItemCount - 1) && sxLiItem.IsMultiDataOnAxis && m_PivotTable.RowFields[sxLiLevel].ShowInOutlineForm && m_PivotTable.RowFields[sxLiLevel].ShowCompact)
                                    {
                                        AddSxFiltForDataField(sxRule, sxLiItem);
                                    }

                                    for (int pos = 0; pos <= sxLiLevel; pos++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.RowFields[pos].BaseIndex;
                                        sxFilt.Dim = (byte)pos;
                                        sxFilt.AxisType = PivotFieldType.Row;
                                        sxFilt.Selected = true;
                                        if (pos == sxLiItem.ItemCount - 1)
                                        {
                                            if (sxLiItem.Type != SxLiItemType.None && sxLiItem.Type != SxLiItemType.EmptyRow && sxLiItem.Type != SxLiItemType.GrandTotal)
                                            {
                                                isPartial = true;
                                                sxFilt.SubtotalsSet = this.SxLiItemType2Function(sxLiItem.Type);
                                            }
                                            else
                                            {
                                                sxFilt.SubtotalsSet = 1;
                                            }
                                        }
                                        else
                                        {
                                            sxFilt.SubtotalsSet = 1;
                                        }

                                        sxFilt.ItemIndexes.Add(sxLiItem[pos]);
                                    }

                                    // A subtotal label is pinned to its column offset and spans
                                    // every row.
                                    if (isPartial)
                                    {
                                        sxRule.IsPartial = true;
                                        sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnIndex - m_PivotTable._column - rowSubheadingColum);
                                        sxRule.IrwLast = sxRule.IrwFirst = (byte)Byte.MaxValue;
                                    }
                                    else
                                    {
                                        // For a level above the last row field, a field that is
                                        // not compact is pinned too. In outline form the rule
                                        // takes the column offset across every row. Otherwise it
                                        // spans every column, with the same column-derived value
                                        // as its row offset. Compact fields keep only the filters.
                                        if (sxLiLevel < rowFieldsCount - 1)
                                        {
                                            if (m_PivotTable.RowFields[sxLiLevel].ShowInOutlineForm)
                                            {
                                                if (!m_PivotTable.RowFields[sxLiLevel].ShowCompact)
                                                {
                                                    sxRule.IsPartial = true;
                                                    sxRule.IcolFirst = sxRule.IcolLast = (byte)(columnIndex - m_PivotTable._column - rowSubheadingColum);
                                                    sxRule.IrwLast = sxRule.IrwFirst = (byte)Byte.MaxValue;
                                                }
                                            }
                                            else
                                            {
                                                if (!m_PivotTable.RowFields[sxLiLevel].ShowCompact)
                                                {
                                                    sxRule.IsPartial = true;
                                                    sxRule.IcolLast = sxRule.IcolFirst = (byte)Byte.MaxValue;
                                                    sxRule.IrwLast = sxRule.IrwFirst = (byte)(columnIndex - m_PivotTable._column - rowSubheadingColum);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The cell lies left of this line's own label, inside a label
                                    // shared by a group of lines. GetColumnLastRowfieldIndex maps
                                    // the column to a row-field level, and GetGroupBeginIndex
                                    // finds the group's first line, whose items supply every
                                    // filter. The row offset is the distance from that first line.
                                    int lastNodeIndex = columnIndex - m_PivotTable._column;
                                    int rowFeildIndex = GetColumnLastRowfieldIndex(lastNodeIndex);
                                    int beginIndex = GetGroupBeginIndex(rowNum, rowFeildIndex, PivotFieldType.Row);
                                    sxLiItem = rowSxLiNodesForFormat[beginIndex];
                                    for (int f = 0; f < sxLiItem.ItemCount; f++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.RowFields[f].BaseIndex;
                                        sxFilt.Dim = (byte)f;
                                        sxFilt.AxisType = PivotFieldType.Row;
                                        sxFilt.Selected = true;
                                        sxFilt.SubtotalsSet = 1;
                                        sxFilt.ItemIndexes.Add(sxLiItem[f]);
                                    }

                                    sxRule.IsPartial = true;
                                    sxRule.IcolFirst = sxRule.IcolLast = (byte)Byte.MaxValue;
                                    sxRule.IrwFirst = sxRule.IrwLast = (byte)(rowNum - beginIndex);
                                }
                                this.CreateFormat(tableFormat);
                            }

                            return;
                        }
                    }

                    if (rowFieldsCount == 0)
                    {
                        if (columnFieldsCount > 0 && multiDataType != PivotFieldType.Column)
                        {
                            // Without row fields, if there are column fields and the data fields
                            // are not on the column axis, the single cell left of the first data
                            // cell is the data caption. It is always stored with Dim 0.
                            if (rowIndex == m_PivotTable.firstDataRow && columnIndex == (m_PivotTable.firstDataCol - 1))
                            {
                                PivotTableFormat tableFormat = new PivotTableFormat(m_PivotTable._formats);
                                m_PivotTable._formats.Add(tableFormat);
                                tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                                PivotArea sxRule = tableFormat.PivotArea;
                                sxRule.OnlyData = false;
                                sxRule.OnlyLabel = true;
                                sxRule.AxisType = PivotFieldType.Data;
                                sxRule.Dim = 0;
                                this.CreateFormat(tableFormat);
                                return;
                            }
                        }
                    }

                    if (rowFieldsCount > 0 || columnFieldsCount > 0)
                    {
                        // A data-body cell becomes a data-only rule that crosses its row line's
                        // filters with its column line's filters. Grand totals set the included
                        // flags instead of adding filters. This branch adds a format even when
                        // neither line exists for the cell.
                        if (rowIndex >= m_PivotTable.firstDataRow && columnIndex >= m_PivotTable.firstDataCol)
                        {
                            int rowNum = rowIndex - m_PivotTable.firstDataRow;
                            int columnNum = columnIndex - m_PivotTable.firstDataCol;
                            PivotTableFormat tableFormat = new PivotTableFormat(this.m_PivotTable._formats);
                            m_PivotTable._formats.Add(tableFormat);
                            tableFormat.DxfId = this.Sheets.Dxfs.Add(style);
                            PivotArea sxRule = tableFormat.PivotArea;
                            sxRule.OnlyData = true;
                            sxRule.OnlyLabel = false;
                            // Row filters are added only when the row lies within the line list
                            // and row fields exist. Otherwise the rule is limited only by the
                            // column side, if at all.
                            if (rowNum < rowSxLiNodesForFormat.Count && rowFieldsCount > 0)
                            {
                                PivotLine sxLiItem = rowSxLiNodesForFormat[rowNum];
                                if (sxLiItem.Type == SxLiItemType.GrandTotal)
                                {
                                    sxRule.IsRowGrandIncluded = true;
                                    if (sxLiItem.ItemCount == 1 && sxLiItem.IsMultiDataOnAxis)
                                    {
                                        AddSxFiltForDataField(sxRule, sxLiItem);
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < sxLiItem.ItemCount; j++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.RowFields[j].BaseIndex;
                                        sxFilt.Dim = (byte)j;
                                        sxFilt.AxisType = PivotFieldType.Row;
                                        if (j == sxLiItem.ItemCount - 1)
                                        {
                                            if (sxLiItem.Type != SxLiItemType.None && sxLiItem.Type != SxLiItemType.EmptyRow && sxLiItem.Type != SxLiItemType.GrandTotal)
                                            {
                                                sxFilt.SubtotalsSet = this.SxLiItemType2Function(sxLiItem.Type);
                                            }
                                            else
                                            {
                                                // A row line that is not a subtotal sets
                                                // CollapsedLevelsAreSubtotals on the rule and gives
                                                // its last filter the plain value 1.
                                                sxRule.CollapsedLevelsAreSubtotals = true;
                                                sxFilt.SubtotalsSet = 1;
                                            }
                                        }
                                        else
                                        {
                                            sxFilt.SubtotalsSet = 1;
                                        }

                                        sxFilt.ItemIndexes.Add(sxLiItem[j]);
                                    }
                                }
                            }

                            // Column filters follow the same pattern as the row filters, except
                            // that a non-subtotal line sets no extra flag.
                            if (columnNum < columnSxLiNodesForFormat.Count && columnFieldsCount > 0)
                            {
                                PivotLine sxLiItem = columnSxLiNodesForFormat[columnNum];
                                if (sxLiItem.Type == SxLiItemType.GrandTotal)
                                {
                                    sxRule.IsColumnGrandIncluded = true;
                                }
                                else
                                {
                                    for (int j = 0; j < sxLiItem.ItemCount; j++)
                                    {
                                        PivotAreaFilter sxFilt = new PivotAreaFilter();
                                        sxRule._filters.Add(sxFilt);
                                        sxFilt.BaseFieldIndex = (ushort)m_PivotTable.ColumnFields[j].BaseIndex;
                                        sxFilt.Dim = (byte)j;
                                        sxFilt.AxisType = PivotFieldType.Column;
                                        if (j == sxLiItem.ItemCount - 1)
                                        {
                                            if (sxLiItem.Type != SxLiItemType.None && sxLiItem.Type != SxLiItemType.EmptyRow && sxLiItem.Type != SxLiItemType.GrandTotal)
                                            {
                                                sxFilt.SubtotalsSet = this.SxLiItemType2Function(sxLiItem.Type);
                                            }
                                            else
                                            {
                                                sxFilt.SubtotalsSet = 1;
                                            }
                                        }
                                        else
                                        {
                                            sxFilt.SubtotalsSet = 1;
                                        }

                                        sxFilt.ItemIndexes.Add(sxLiItem[j]);
                                    }
                                }
                            }

                            this.CreateFormat(tableFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a filter that selects the line's data item, by DataItemIndex, on the data field's
        /// base index. It is tagged with the row axis as written, whichever axis the line belongs
        /// to.
        /// </summary>
        private void AddSxFiltForDataField(PivotArea sxRule, PivotLine sxLiItem)
        {
            PivotAreaFilter sxDataRefedFilt = new PivotAreaFilter();
            sxRule._filters.Add(sxDataRefedFilt);
            sxDataRefedFilt.BaseFieldIndex = (ushort)m_PivotTable.DataField.BaseIndex;
            sxDataRefedFilt.AxisType = PivotFieldType.Row;
            sxDataRefedFilt.Selected = true;
            sxDataRefedFilt.ItemIndexes.Add(sxLiItem.DataItemIndex);
        }

        /// <summary>
        /// Walks backwards from the line before startPosition to the nearest line whose RepeatCount
        /// is at most fieldPosition, which is the line that printed its own item at that level. It
        /// returns 0 if none is found, and startPosition itself is never returned. Example:
        /// RepeatCounts [0,1,2,1] with start 3 and field 0 check 2, then 1, then 0, and return 0.
        /// </summary>
        private int GetGroupBeginIndex(int startPosition, int fieldPosition, PivotFieldType type)
        {
            System.Collections.Generic.List<PivotLine> nodes = null;
            if (type == PivotFieldType.Row)
            {
                nodes = rowSxLiNodesForFormat;
            }
            else
            {
                nodes = columnSxLiNodesForFormat;
            }

            for (int i = startPosition - 1; i >= 0; i--)
            {
                PivotLine node = nodes[i];
                if (node.RepeatCount <= fieldPosition)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Counts, left to right, the row fields other than the last that take their own column,
        /// meaning they are not both outline and compact. It returns the first field whose running
        /// count exceeds the column offset, or the last field otherwise. Example: if field 0 is
        /// compact outline, field 1 is tabular and the offset is 0, it returns 1.
        /// </summary>
        private int GetColumnLastRowfieldIndex(int columnIndex)
        {
            int realPosition = 0;
            for (int i = 0; i < rowFieldsCount - 1; i++)
            {
                if (!m_PivotTable.RowFields[i].ShowInOutlineForm || !m_PivotTable.RowFields[i].ShowCompact)
                {
                    realPosition++;
                    if (realPosition > columnIndex)
                    {
                        return i;
                    }
                }
            }

            return rowFieldsCount - 1;
        }

        /// <summary>
        /// Maps a subtotal line type to a single-bit flag for SubtotalsSet. Each listed type yields
        /// a distinct power of two. Any other type, such as None, keeps 1, the same value callers
        /// give to non-subtotal filters.
        /// </summary>
        private ushort SxLiItemType2Function(SxLiItemType type)
        {
            ushort function = 1;
            switch (type)
            {
                case SxLiItemType.Average:
                    function = 16;
                    break;
                case SxLiItemType.CountA:
                    function = 8;
                    break;
                case SxLiItemType.Count:
                    function = 256;
                    break;
                case SxLiItemType.Default:
                    function = 2;
                    break;
                case SxLiItemType.Max:
                    function = 32;
                    break;
                case SxLiItemType.Min:
                    function = 64;
                    break;
                case SxLiItemType.Product:
                    function = 128;
                    break;
                case SxLiItemType.StdDevp:
                    function = 1024;
                    break;
                case SxLiItemType.SedDev:
                    function = 512;
                    break;
                case SxLiItemType.Sum:
                    function = 4;
                    break;
                case SxLiItemType.Varp:
                    function = 4096;
                    break;
                case SxLiItemType.Var:
                    function = 2048;
                    break;
            }

            return function;
        }

        internal void CreateConditionalFormats()
        {
            // Does nothing unless the sheet has conditional formattings and the pivot's
            // conditional format list is present and non-empty.
            if (!(this.Sheet.HasConditionalFormattings && m_PivotTable.conditionalFormats != null) || m_PivotTable.conditionalFormats.Count < 1)
            {
                return;
            }

            // Checked once before the loop, giving the workbook's interrupt monitor a chance to
            // stop the operation.
            this.Sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
            // For each pivot conditional format, gathers every range produced by its pivot areas
            // into one merging collection and replaces the format's area list with it. A format
            // whose areas yield no ranges gets an empty list.
            int fcsSize = m_PivotTable.ConditionalFormats.Count;
            for (int m = 0; m < fcsSize; m++)
            {
                PivotConditionalFormat fcs = m_PivotTable.ConditionalFormats[m];
                PivotAreaCollection pivotAreas = fcs._pivotAreas;
                AreaCollectionMergeAndConcat areaList = new AreaCollectionMergeAndConcat(4);
                for (int i = 0; i < pivotAreas.Count; i++)
                {
                    Aspose.Cells.Pivot.PivotArea rule = pivotAreas[i];
                    System.Collections.Generic.List<CellArea> es = rule.ToRanges(false);
                    if (es.Count > 0)
                    {
                        for (int t = 0; t < es.Count; t++)
                        {
                            areaList.Add(es[t]);
                        }
                    }
                }

                fcs._fcs.mAreas = areaList;
            }
        }

        /// <summary>
        /// Takes ordered int[] {row, column} pairs and skips those above firstDataRow or left of
        /// firstDataCol. Kept cells grow a current rectangle: a cell directly below adds a row, a
        /// cell directly right adds a column, and a cell on the last row within the width is
        /// absorbed. Any other cell closes the rectangle and starts a new one. Example:
        /// (5,3),(6,3),(7,3), with the data starting at row 5 column 3, give one area covering rows
        /// 5..7 of column 3.
        /// </summary>
        internal System.Collections.ArrayList MergeConditionArea(System.Collections.ArrayList rowCols)
        {
            ArrayList result = new ArrayList();
            int areaRow = -1;
            int areaColumn = -1;
            int totalRows = 1;
            int totalColumns = 1;
            int tempCellRow = -1;
            int tempCellCol = -1;
            int index = 0;
            while (index < rowCols.Count)
            {
                tempCellRow = ((int[])rowCols[index])[0];
                tempCellCol = ((int[])rowCols[index])[1];
                // Cells outside the data body are skipped and leave the open rectangle untouched.
                if (tempCellRow < m_PivotTable.firstDataRow || tempCellCol < m_PivotTable.firstDataCol)
                {
                }
                else
                {
                    // Row and Column come from the fetched cell object and are compared with the
                    // current rectangle's origin and size.
                    Cell tempCell = this.cells.GetCell(tempCellRow, tempCellCol, false);
                    if (-1 == areaRow)
                    {
                        areaRow = tempCell.Row;
                    }

                    if (-1 == areaColumn)
                    {
                        areaColumn = tempCell.Column;
                    }

                    if (tempCell.Row != areaRow || tempCell.Column != areaColumn)
                    {
                        // Each growth step closes the rectangle only when it is the list's last
                        // pair, so a run of neighbouring cells stays open until something breaks
                        // it.
                        if (tempCell.Row == areaRow + totalRows && tempCell.Column == areaColumn)
                        {
                            totalRows++;
                            if (index == rowCols.Count - 1)
                            {
                                AddConditionArea(result, ref areaRow, ref areaColumn, ref totalRows, ref totalColumns, tempCellRow, tempCellCol);
                            }
                        }
                        else if (tempCell.Row == areaRow && tempCell.Column == areaColumn + totalColumns)
                        {
                            totalColumns++;
                            if (index == rowCols.Count - 1)
                            {
                                AddConditionArea(result, ref areaRow, ref areaColumn, ref totalRows, ref totalColumns, tempCellRow, tempCellCol);
                            }
                        }
                        else if (tempCell.Row == (areaRow + totalRows - 1) && tempCell.Column < areaColumn + totalColumns)
                        {
                            if (index == rowCols.Count - 1)
                            {
                                AddConditionArea(result, ref areaRow, ref areaColumn, ref totalRows, ref totalColumns, tempCellRow, tempCellCol);
                            }
                        }
                        else
                        {
                            // A cell that does not join the rectangle flushes it to the result and
                            // becomes the origin of a new 1x1 rectangle.
                            AddConditionArea(result, ref areaRow, ref areaColumn, ref totalRows, ref totalColumns, tempCellRow, tempCellCol);
                        }
                    }
                    else
                    {
                        // The first kept cell is recorded as a one-cell area. When
                        // AddConditionArea closes that rectangle, it replaces this entry because
                        // both start at the same corner.
                        CellArea cellatm = CellArea.CreateCellArea(tempCellRow, tempCellCol, tempCellRow, tempCellCol);
                        result.Add(cellatm);
                    }

                    if (index == rowCols.Count - 1)
                    {
                        // On the last pair, a cell not covered by the last recorded area is added
                        // as an area starting at that cell and sized by the current totals.
                        if (!((CellArea)result[result.Count - 1]).Contains(tempCellRow, tempCellCol))
                        {
                            result.Add(CellArea.CreateCellArea(tempCellRow, tempCellCol, tempCellRow + totalRows - 1, tempCellCol + totalColumns - 1));
                        }
                    }
                }

                index++;
            }

            // If the list ended on a skipped cell, the open rectangle has not yet been written
            // out. It is flushed here, with -1 as the next origin. A kept cell guarantees rowCols
            // is non-empty at this point.
            if (areaRow != -1)
            {
                int[] lastEntry = (int[])rowCols[rowCols.Count - 1];
                if (lastEntry[0] < m_PivotTable.firstDataRow || lastEntry[1] < m_PivotTable.firstDataCol)
                {
                    AddConditionArea(result, ref areaRow, ref areaColumn, ref totalRows, ref totalColumns, -1, -1);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes out the current rectangle from its origin and totals. If the result's last entry
        /// starts at the same origin, that placeholder is removed first. The origin is then reset
        /// to the given cell and the size to 1x1. result must already hold at least one entry,
        /// because its last item is read.
        /// </summary>
        private static void AddConditionArea(System.Collections.ArrayList result, ref int areaRow, ref int areaColumn, ref int totalRows, ref int totalColumns, int tempCellRow, int tempCellCol)
        {
            CellArea areaRange = CellArea.CreateCellArea(areaRow, areaColumn, areaRow + totalRows - 1, areaColumn + totalColumns - 1);
            object t = result[result.Count - 1];
            if (t is CellArea && ((CellArea)t).StartRow == areaRow && ((CellArea)t).StartColumn == areaColumn)
            {
                result.RemoveAt(result.Count - 1);
            }

            result.Add(areaRange);
            areaRow = tempCellRow;
            areaColumn = tempCellCol;
            totalRows = 1;
            totalColumns = 1;
        }

        internal void CreateFormats()
        {
            // Empty tables get no formats, since Format's region logic depends on a laid-out
            // table.
            if (this.IsEmptyTable)
            {
                return;
            }

            // Passes each stored format to CreateFormat in list order.
            for (int j = 0; j < this.m_PivotTable._formats.Count; j++)
            {
                PivotTableFormat tableFormat = this.m_PivotTable._formats[j];
                this.CreateFormat(tableFormat);
            }
        }
    }
}
