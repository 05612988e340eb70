/*
 * Paints pivot-table style elements (header row, first column, first header cell, blank rows,
 * subtotal rows and columns, and row and column subheadings) onto a grid of cell styles held by
 * the pivot table. The grid is indexed from the table's top-left cell, so each handler first turns
 * the absolute `firstDataRow`/`firstDataCol` into grid offsets by subtracting `_row`/`_column`.
 * Rows and columns are picked from the string tags in `rowStyleProp` and `columnStyleProp`, such
 * as "rowsubtotalN", "columnsubtotalN", "rowsubtitleA+B", "blank" and "grandtotalrow". Every write
 * reads a cell's current cache entry through `GetDefaultInitStyle`, applies one element, updates
 * `mainStyleBorders`, and stores the value `pivotStyles.Add` returns back into `_mainStyleCache`.
 * Later handlers therefore build on what earlier ones left, so the order of calls decides how the
 * layers stack.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Pivot
{
    internal partial class PivotStyleCalculator
    {
        /// <summary>
        /// Applies the first-column element to every grid row of the row-header columns, which run
        /// from grid column 0 up to the column just before the first data column.
        /// </summary>
        private void HandleFirstColumnStyle(Style style)
        {
            // Runs only when row headers are shown and the table has at least one row or column
            // field. A table with no such fields keeps its current cache entries.
            if (this.showPivotStyleRowHeader && (rowFieldsCount > 0 || columnFieldsCount > 0))
            {
                // Gives the last row-header column as a grid offset. For example, with
                // `firstDataCol` 4 and `_column` 1 it is 2, so columns 0 to 2 are styled.
                int mainStyleFirstDataCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                for (int r = 0; r < mainStyleCacheRowCount; r++)
                {
                    for (int c = 0; c <= mainStyleFirstDataCol; c++)
                    {
                        BorderCopyOptions options = new BorderCopyOptions();

                        // Passes the cell's position inside the full row span and inside the
                        // header-column span, so the helper methods set the edge flags from where
                        // the cell sits in the block.
                        this.SetHBorderCopyOptions(options, r, 0, mainStyleCacheRowCount - 1);
                        this.SetVBorderCopyOptions(options, c, 0, mainStyleFirstDataCol);

                        // For the Classic auto-format, the left edge is forced on for every cell
                        // in the block, whatever its column.
                        if (m_PivotTable._sxView.AutoFormatType == PivotTableAutoFormatType.Classic)
                        {
                            options.IsLeft = true;
                        }

                        // Starts from a style derived from the cell's current cache entry, so any
                        // earlier element already applied to this cell is kept underneath.
                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);

                        // The helper applies the element to `defaultStyle`, and its return value
                        // replaces the cell's border entry. The same entry is passed in, so
                        // borders build up across handlers.
                        mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, options, (int)TableStyleElementType.FirstColumn, mainStyleBorders[r, c]);

                        // Registers the styled copy and caches what `Add` returns. This write must
                        // follow the apply call, or the cache would point at the unstyled copy.
                        m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the header-row element across every grid column of the rows above the first data
        /// row.
        /// </summary>
        private void HandleHeadRowStyle(Style style)
        {
            if (this.showPivotStyleColumnHeader)
            {
                // Gives the last header row as a grid offset. For example, with `firstDataRow` 8
                // and `_row` 5 it is 2, so grid rows 0 to 2 form the header band.
                int mainStyleFirstDataRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;

                for (int r = 0; r <= mainStyleFirstDataRow; r++)
                {
                    for (int c = 0; c < mainStyleCacheColumnCount; c++)
                    {
                        BorderCopyOptions options = new BorderCopyOptions();

                        this.SetHBorderCopyOptions(options, r, 0, mainStyleFirstDataRow);
                        this.SetVBorderCopyOptions(options, c, 0, mainStyleCacheColumnCount - 1);

                        // Under Classic auto-format, only the top header row gets its bottom edge
                        // forced on.
                        if (r == 0 && m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Classic)
                            options.IsBottom = true;

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);

                        mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, options, (int)TableStyleElementType.HeaderRow, mainStyleBorders[r, c]);

                        m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }

            }
        }

        /// <summary>
        /// Applies the first-header-cell element to the top-left corner block. It needs both header
        /// kinds shown and at least one column field.
        /// </summary>
        private void HandleFirstHeaderCell(Style style)
        {
            if (this.showPivotStyleRowHeader && this.showPivotStyleColumnHeader
                && this.columnFieldsCount > 0)
            {
                // Subtracts 2 rather than 1, so the corner stops one row above the last header
                // row. With `firstDataRow` 8 and `_row` 5, only rows 0 and 1 are covered.
                int mainStyleFirstDataRow = m_PivotTable.firstDataRow - 2 - m_PivotTable._row;
                int mainStyleFirstDataCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;

                for (int r = 0; r <= mainStyleFirstDataRow; r++)
                {
                    for (int c = 0; c <= mainStyleFirstDataCol; c++)
                    {
                        BorderCopyOptions options = new BorderCopyOptions();

                        this.SetHBorderCopyOptions(options, r, 0, mainStyleFirstDataRow);
                        this.SetVBorderCopyOptions(options, c, 0, mainStyleFirstDataCol);

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);

                        mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, options, (int)TableStyleElementType.FirstHeaderCell, mainStyleBorders[r, c]);

                        m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }
            }
        }

        /// <summary>
        /// For each column tagged "columnsubtotalN", paints a subtotal-column element from grid row
        /// N down to the last row.
        /// </summary>
        private void HandleSubTotalColumnStyle(Style firstStyle, Style secondStyle,
            Style thirdStyle)
        {
            // Needs at least two column fields. With only one, no column is styled here.
            if (columnFieldsCount > 1)
            {
                int m_InitColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                for (int i = m_InitColumn; i < mainStyleCacheColumnCount; i++)
                {
                    // The list is indexed by the offset from the first data column, so grid column
                    // `i` reads entry `i - m_InitColumn`.
                    string curSubTotalStyleName = (string)columnStyleProp[i - m_InitColumn];
                    if (curSubTotalStyleName == null || !curSubTotalStyleName.StartsWith("columnsubtotal"))
                        continue;
                    // Reads N from the text after the prefix; `int.Parse` throws a
                    // `FormatException` if that text is not a whole number.
                    int fieldIndex = int.Parse(curSubTotalStyleName.Substring("columnsubtotal".Length));
                    object[] arrObj = GetCurColumnSubTotalStyleElement(fieldIndex, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle});

                    // The helper returns a style and an element id packed in an object array. A
                    // null style means N had no mapping, and that column is skipped.
                    Style style = (Style)arrObj[0];
                    int tstyleType = (int)arrObj[1];
                    if (style == null)
                        continue;

                    // Rows before N are left alone; the vertical run from row N to the last row
                    // forms the span used for the top and bottom edges.
                    for (int j = fieldIndex; j < mainStyleCacheRowCount; j++)
                    {
                        BorderCopyOptions wOption = new BorderCopyOptions();

                        // Top and bottom flags come from the row's place in the span N..last. Left
                        // and right are then forced on, so each cell in the column is boxed at its
                        // sides.
                        this.SetHBorderCopyOptions(wOption, j, fieldIndex, mainStyleCacheRowCount - 1);
                        wOption.IsLeft = true;
                        wOption.IsRight = true;

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, i]);

                        mainStyleBorders[j, i] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, wOption, tstyleType, mainStyleBorders[j, i]);

                        m_PivotTable._mainStyleCache[j, i] = m_PivotTable.pivotStyles.Add(defaultStyle);

                    }

                }
            }
        }


        /// <summary>
        /// Maps a subtotal level to one of three styles and its subtotal-column element id. Levels
        /// 1, 2 and 3 map directly. Higher levels alternate: even levels use the second style and
        /// odd levels use the third, so 4 gives the second and 5 gives the third. Zero or a
        /// negative level returns a null style with id 0.
        /// </summary>
        private object[] GetCurColumnSubTotalStyleElement(int index, Style[] elements)
        {
            Style style = null;
            int out_tstyleType = 0;
            if (index == 1)
            {
                style = elements[0];
                out_tstyleType = (int)TableStyleElementType.FirstSubtotalColumn;
            }
            else if (index == 2)
            {
                style = elements[1];
                out_tstyleType = (int)TableStyleElementType.SecondSubtotalColumn;
            }
            else if (index == 3)
            {
                style = elements[2];
                out_tstyleType = (int)TableStyleElementType.ThirdSubtotalColumn;
            }
            else if (index > 0)
            {
                int remainder = index % 2;
                if (remainder == 0)
                {
                    style = elements[1];
                    out_tstyleType = (int)TableStyleElementType.SecondSubtotalColumn;
                }
                else
                {
                    style = elements[2];
                    out_tstyleType = (int)TableStyleElementType.ThirdSubtotalColumn;
                }
            }
            return new object[] { style, out_tstyleType };
        }

        /// <summary>
        /// Applies the blank-row element across the full width of each row whose tag is exactly
        /// "blank".
        /// </summary>
        private void HandleBlankRowStyle(Style style)
        {
            if (rowFieldsCount > 1)
            {
                //添加BlankRowType样式
                int m_InitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                for (int i = m_InitRow; i < mainStyleCacheRowCount; i++)
                {
                    // `rowStyleProp` is keyed by the offset from the first data row. Rows with no
                    // entry are untagged and are skipped.
                    if (!rowStyleProp.ContainsKey(i - m_InitRow))
                        continue;

                    string styleName = (string)rowStyleProp[i - m_InitRow];
                    // This is an exact match, unlike the prefix checks used elsewhere, so a tag
                    // that only starts with "blank" is not styled here.
                    if (styleName == null || styleName != "blank")
                        continue;

                    int firstCol = 0;
                    int lastCol = mainStyleCacheColumnCount - 1;
                    for (int j = firstCol; j <= lastCol; j++)
                    {
                        BorderCopyOptions hOption = new BorderCopyOptions();

                        // Left and right flags come from the column's place in the full-width
                        // span. Top and bottom are then forced on, so the whole row reads as one
                        // band.
                        this.SetVBorderCopyOptions(hOption, j, firstCol, lastCol);

                        hOption.IsTop = true;
                        hOption.IsBottom = true;

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);

                        mainStyleBorders[i, j] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, hOption,
                            (int)TableStyleElementType.BlankRow, mainStyleBorders[i, j]);

                        m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(defaultStyle);

                    }

                }
            }
        }


        /// <summary>
        /// For each row tagged "rowsubtotalN", paints the subtotal-row element from that field's
        /// subheading column to the last grid column, using the fixed subtotal-row element ids.
        /// </summary>
        private void HandleSubTotalRowStyle(Style firstStyle, Style secondStyle,
            Style thirdStyle)
        {
            if (rowFieldsCount > 1)
            {
                int m_InitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                for (int i = m_InitRow; i < mainStyleCacheRowCount; i++)
                {
                    if (!rowStyleProp.ContainsKey(i - m_InitRow))
                        continue;

                    string curSubTotalStyleName = (string)rowStyleProp[i - m_InitRow];
                    if (curSubTotalStyleName == null || !curSubTotalStyleName.StartsWith("rowsubtotal"))
                        continue;
                    int fieldIndex = int.Parse(curSubTotalStyleName.Substring("rowsubtotal".Length));

                    object[] arrObj = GetCurRowSubTotalStyleElement(fieldIndex, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle});

                    Style style = (Style)arrObj[0];
                    int tstyleType = (int)arrObj[1];
                    if (style == null)
                        continue;

                    // The run starts at the column that `GetRowSubheadingColumn` returns for the
                    // zero-based field N-1, so a deeper field's subtotal begins further right when
                    // its subheading column is further right.
                    int firstColIndex = GetRowSubheadingColumn((fieldIndex - 1)), lastColIndex = mainStyleCacheColumnCount - 1;
                    for (int k = firstColIndex; k < mainStyleCacheColumnCount; k++)
                    {
                        BorderCopyOptions vOption = new BorderCopyOptions();

                        this.SetVBorderCopyOptions(vOption, k, firstColIndex, lastColIndex);

                        vOption.IsTop = true;
                        vOption.IsBottom = true;

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, k]);

                        mainStyleBorders[i, k] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, vOption,
                            tstyleType, mainStyleBorders[i, k]);

                        m_PivotTable._mainStyleCache[i, k] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }

                }
            }
        }

        /// <summary>
        /// Same row selection and style choice as `HandleSubTotalRowStyle`, but the run stops at
        /// the last row-header column, so only the header part of each subtotal row is painted.
        /// </summary>
        private void HandleSubTotalRowHeaderStyle(Style firstStyle, Style secondStyle,
            Style thirdStyle)
        {
            if (rowFieldsCount > 1)
            {
                //添加SubTotalRowType的RowHeader区域样式
                int m_InitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                for (int i = m_InitRow; i < mainStyleCacheRowCount; i++)
                {
                    if (!rowStyleProp.ContainsKey(i - m_InitRow))
                        continue;

                    string curSubTotalStyleName = (string)rowStyleProp[i - m_InitRow];
                    if (curSubTotalStyleName == null || !curSubTotalStyleName.StartsWith("rowsubtotal"))
                        continue;
                    int fieldIndex = int.Parse(curSubTotalStyleName.Substring("rowsubtotal".Length));
                    object[] arrObj = GetCurRowSubTotalStyleElement(fieldIndex, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle});
                    Style style = (Style)arrObj[0];
                    int tstyleType = (int)arrObj[1];
                    if (style == null)
                        continue;

                    int firstColIndex = GetRowSubheadingColumn((fieldIndex - 1));
                    // The end is the last row-header column. If the field's subheading column lies
                    // past it, the inner loop does not run and the row is left unchanged.
                    int lastColIndex = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;

                    for (int j = firstColIndex; j <= lastColIndex; j++)
                    {
                        BorderCopyOptions options1 = new BorderCopyOptions();

                        this.SetVBorderCopyOptions(options1, j, firstColIndex, lastColIndex);

                        options1.IsTop = true;
                        options1.IsBottom = true;
                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);

                        mainStyleBorders[i, j] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, options1,
                            tstyleType, mainStyleBorders[i, j]);

                        m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(defaultStyle);

                    }
                }
            }
        }


        /// <summary>
        /// 设置小计行的样式
        /// </summary>
        /// <param name="firstStyle">小计1的样式</param>
        /// <param name="secondStyle">小计2样式</param>
        /// <param name="thirdStyle">小计3样式</param>
        private void HandleSubTotalRowStyle(Style firstStyle, TableStyleElementType firstType,
            Style secondStyle, TableStyleElementType secondType, Style thirdStyle, TableStyleElementType thirdType)
        {
            // This overload takes the element ids from the caller instead of using the fixed
            // subtotal-row ids. Apart from that, it selects rows and columns exactly as the
            // three-style version does.
            if (rowFieldsCount > 1)
            {
                int m_InitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                for (int i = m_InitRow; i < mainStyleCacheRowCount; i++)
                {
                    if (!rowStyleProp.ContainsKey(i - m_InitRow))
                        continue;

                    string curSubTotalStyleName = (string)rowStyleProp[i - m_InitRow];
                    if (curSubTotalStyleName == null || !curSubTotalStyleName.StartsWith("rowsubtotal"))
                        continue;
                    int fieldIndex = int.Parse(curSubTotalStyleName.Substring("rowsubtotal".Length));

                    // The ids array must run parallel to the styles array with at least three
                    // entries, because levels 1 to 3 and the alternating higher levels index
                    // positions 0 to 2.
                    object[] arrObj = GetCurRowSubTotalStyleElement(fieldIndex, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle }, new int[]{
                    (int)firstType,
                    (int)secondType,
                    (int)thirdType});

                    Style style = (Style)arrObj[0];
                    int tstyleType = (int)arrObj[1];
                    if (style == null)
                        continue;

                    int firstColIndex = GetRowSubheadingColumn((fieldIndex - 1)), lastColIndex = mainStyleCacheColumnCount - 1;
                    for (int j = firstColIndex; j < mainStyleCacheColumnCount; j++)
                    {
                        BorderCopyOptions vOption = new BorderCopyOptions();

                        this.SetVBorderCopyOptions(vOption, j, firstColIndex, lastColIndex);

                        vOption.IsTop = true;
                        vOption.IsBottom = true;

                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);

                        mainStyleBorders[i, j] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, vOption,
                            tstyleType, mainStyleBorders[i, j]);

                        m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between the three style/id pairs by level, like the other level mappers. For
        /// example, level 6 is even and gives pair 1, and level 7 gives pair 2. A level of zero or
        /// below returns a null style and id 0.
        /// </summary>
        private object[] GetCurRowSubTotalStyleElement(int index, Style[] elements, int[] types)
        {
            Style style = null;
            int out_tstyleType = 0;
            if (index == 1)
            {
                style = elements[0];
                out_tstyleType = types[0];
            }
            else if (index == 2)
            {
                style = elements[1];
                out_tstyleType = types[1];
            }
            else if (index == 3)
            {
                style = elements[2];
                out_tstyleType = types[2];
            }
            else if (index > 0)
            {
                int remainder = index % 2;
                if (remainder == 0)
                {
                    style = elements[1];
                    out_tstyleType = types[1];
                }
                else
                {
                    style = elements[2];
                    out_tstyleType = types[2];
                }
            }
            return new object[] { style, out_tstyleType };
        }

        /// <summary>
        /// Gives the fixed subtotal-row element ids for levels 1, 2 and 3. Higher even levels reuse
        /// the second and higher odd levels the third, so level 4 gives the second subtotal-row
        /// element.
        /// </summary>
        private object[] GetCurRowSubTotalStyleElement(int index, Style[] elements)
        {
            Style style = null;
            int out_tstyleType = 0;
            if (index == 1)
            {
                style = elements[0];
                out_tstyleType = (int)TableStyleElementType.FirstSubtotalRow;
            }
            else if (index == 2)
            {
                style = elements[1];
                out_tstyleType = (int)TableStyleElementType.SecondSubtotalRow;
            }
            else if (index == 3)
            {
                style = elements[2];
                out_tstyleType = (int)TableStyleElementType.ThirdSubtotalRow;
            }
            else if (index > 0)
            {
                int remainder = index % 2;
                if (remainder == 0)
                {
                    style = elements[1];
                    out_tstyleType = (int)TableStyleElementType.SecondSubtotalRow;
                }
                else
                {
                    style = elements[2];
                    out_tstyleType = (int)TableStyleElementType.ThirdSubtotalRow;
                }
            }
            return new object[] { style, out_tstyleType };
        }

        #region 列表头/小计的样式
        /// <summary>
        /// 设置列表头/小计的样式
        /// </summary>
        /// <param name="firstStyle">第一种类型，比如1表示：列标签——某个特定字段的列表头</param>
        /// <param name="secondStyle">第二种类型，比如1表示：列标签——某个特定字段的列小计</param>
        /// <param name="thirdStyle">第三种类型，比如1表示：列标签——偶数列小计，2表示：列标签——奇数列小计</param>
        private void HandleColumnSubHeadingStyle(Style firstStyle, Style secondStyle,
            Style thirdStyle)
        {
            // Works in two passes. The first paints each subtotal column's header cells. The
            // second paints each header row across the data columns, split into runs at subtotal
            // columns.
            if (showPivotStyleColumnHeader && columnFieldsCount > 0)
            {
                int m_InitColumn = m_PivotTable.firstDataCol - m_PivotTable._column;
                int headRowCount = 0;
                // The last header row as a grid offset. Both passes stop at this row.
                int keyRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
                string curSubTotalStyleName = null;
                int out_tstyleType = 0;
                Style style = null;
                int lastCol = 0;

                #region 每一个列小计
                // First pass: for a column tagged "columnsubtotalN", the cells from header row N
                // down to `keyRow` get the subheading element chosen by N, with left and right
                // forced on.
                for (int i = m_InitColumn; i < mainStyleCacheColumnCount; i++)
                {
                    //再次修改上一次的基本类型
                    out_tstyleType = 0;
                    curSubTotalStyleName = (string)columnStyleProp[i - m_InitColumn];
                    if (curSubTotalStyleName == null || !curSubTotalStyleName.StartsWith("columnsubtotal"))
                        continue;
                    // Throws a `FormatException` if the text after the prefix is not a number.
                    int fieldIndex = int.Parse(curSubTotalStyleName.Substring("columnsubtotal".Length));
                    object[] arrObj = GetCurColumnSubHeadingStyleElement(fieldIndex, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle});
                    if (arrObj != null)
                    {
                        style = (Style)arrObj[0];
                        out_tstyleType = (int)arrObj[1];
                    }
                    if (style == null)
                        continue;

                    for (int j = fieldIndex; j <= keyRow; j++)
                    {
                        BorderCopyOptions hOption = new BorderCopyOptions();
                        this.SetHBorderCopyOptions(hOption, j, fieldIndex, keyRow);
                        hOption.IsLeft = true;
                        hOption.IsRight = true;
                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, i]);
                        mainStyleBorders[j, i] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, hOption, out_tstyleType, mainStyleBorders[j, i]);
                        m_PivotTable._mainStyleCache[j, i] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }

                }
                #endregion

                //添加ColumnSubTotalType第一种类型——表头的数据区域对应的同一列上
                headRowCount = 1;
                // Second pass: header row 1 is the first one styled, and each header row j gets
                // the subheading element chosen by j.
                keyRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
                style = null;
                out_tstyleType = 0;
                lastCol = mainStyleCacheColumnCount - 1;
                //对行进行合计，并且存在一个标题域
                if (m_PivotTable.ShowRowGrandTotals)
                {
                    // Leaves the row grand-total columns out of the runs. When data fields sit on
                    // columns and there are several column fields, one column per data field is
                    // dropped. For any other layout, a single column is dropped. For example,
                    // lastCol 9 with 2 data fields becomes 7.
                    if (multiDataType == PivotFieldType.Column)
                    {
                        if (columnFieldsCount > 1)
                            lastCol = lastCol - dataFieldsCount;
                    }
                    else
                    {
                        lastCol--;
                    }
                }
                for (int j = headRowCount; j <= keyRow; j++)
                {
                    //再次修改上一次的基本类型
                    out_tstyleType = 0;

                    // The style for header row j comes from the same level mapping, so rows 1, 2
                    // and 3 get the first, second and third styles. Higher rows alternate between
                    // the second and third.
                    object[] arrObj = GetCurColumnSubHeadingStyleElement(j, new Style[] {
                    firstStyle,
                    secondStyle,
                    thirdStyle});
                    if (arrObj != null)
                    {
                        style = (Style)arrObj[0];
                        out_tstyleType = (int)arrObj[1];
                    }
                    if (style == null)
                        continue;
                    int firstCol = m_InitColumn;
                    int lastCurCol = lastCol;
                    int tempCol = -1;
                    bool hasIgnoreOne = false;
                    // Splits the row into runs of columns that are bordered as one block. A
                    // subtotal column at level j or above (its N is at most j) breaks the run and
                    // is not painted in this row.
                    for (int k = m_InitColumn; k <= lastCol; k++)
                    {
                        // Skips the subtotal column that the look-ahead on the previous column
                        // already found.
                        if (hasIgnoreOne)
                        {
                            hasIgnoreOne = false;
                            continue;
                        }
                        // A run break was recorded on the previous step, so the new run starts at
                        // `tempCol` and, for now, extends to `lastCol`.
                        if (tempCol != -1)
                        {
                            firstCol = tempCol;
                            lastCurCol = lastCol;
                            tempCol = -1;
                        }
                        string temp = (string)columnStyleProp[k - m_InitColumn];
                        //如果当前行字段为小计
                        if (temp != null && temp.StartsWith("columnsubtotal"))
                        {

                            int curIndex = int.Parse(temp.Substring("columnsubtotal".Length));

                            // A subtotal column reached directly, for instance as the first
                            // column, is left unpainted, and the next run starts just after it.
                            if (curIndex <= j)
                            {
                                tempCol = k + 1;
                                continue;
                            }
                        }

                        //如果后一元素为列小计并且不比j大
                        if (k < lastCol)
                        {
                            // Look-ahead: if the next column is a subtotal at level j or above,
                            // this column closes its run and the subtotal column is skipped. For
                            // example, with columns A, B, subtotal1, C and j equal to 1, A and B
                            // form one run and C starts the next.
                            temp = (string)columnStyleProp[k + 1 - m_InitColumn];
                            if (temp != null && temp.StartsWith("columnsubtotal"))
                            {
                                int fieldindex = int.Parse(temp.Substring("columnsubtotal".Length));
                                if (fieldindex <= j)
                                {
                                    //调整区域
                                    hasIgnoreOne = true;
                                    tempCol = k + 2;
                                    lastCurCol = k;
                                }
                            }
                        }

                        BorderCopyOptions vOption = new BorderCopyOptions();
                        // Left and right flags come from the column's place in its run. Top and
                        // bottom are forced on, so each run is bordered as one horizontal block.
                        this.SetVBorderCopyOptions(vOption, k, firstCol, lastCurCol);

                        vOption.IsTop = true;
                        vOption.IsBottom = true;
                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, k]);
                        mainStyleBorders[j, k] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, vOption,
                            out_tstyleType, mainStyleBorders[j, k]);

                        m_PivotTable._mainStyleCache[j, k] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }
            }
        }

        /// <summary>
        /// 根据列小计标识，获得列小计应用的样式
        /// </summary>
        /// <param name="index">列小计标识</param>
        /// <returns>应用的样式</returns>
        private object[] GetCurColumnSubHeadingStyleElement(int index, Style[] elements)
        {
            // Maps a level to a style and a column-subheading element id. Levels 1 to 3 map
            // directly, and higher levels alternate: 4 gives the second and 5 gives the third.
            // Levels of zero or below give a null style, which callers skip.
            Style style = null;
            int out_tstyleType = 0;
            if (index == 1)
            {
                style = elements[0];
                out_tstyleType = (int)TableStyleElementType.FirstColumnSubheading;
            }
            else if (index == 2)
            {
                style = elements[1];
                out_tstyleType = (int)TableStyleElementType.SecondColumnSubheading;
            }
            else if (index == 3)
            {
                style = elements[2];
                out_tstyleType = (int)TableStyleElementType.ThirdColumnSubheading;
            }
            else if (index > 0)
            {
                int remainder = index % 2;
                if (remainder == 0)
                {
                    style = elements[1];
                    out_tstyleType = (int)TableStyleElementType.SecondColumnSubheading;
                }
                else
                {
                    style = elements[2];
                    out_tstyleType = (int)TableStyleElementType.ThirdColumnSubheading;
                }
            }
            return new object[] { style, out_tstyleType };
        }
        #endregion
        #region 行表头/小计的样式
        /// <summary>
        /// 设置行表头/小计的样式
        /// </summary>
        /// <param name="firstStyle">第一种类型，比如1表示：行标签——某个特定字段的行表头</param>
        /// <param name="secondStyle">第二种类型，比如1表示：行标签——某个特定字段的页小计</param>
        /// <param name="thirdStyle">第三种类型，比如1表示：行标签——偶数行小计，2表示：行标签——奇数行小计</param>
        private void HandleRowSubHeadingStyle(Style firstStyle, Style secondStyle,
            Style thirdStyle)
        {
            // Handles row subheadings in two regions. The first is the header cells of fields that
            // are not shown in outline form. The second is rows tagged "rowsubtitle". Both need
            // row headers shown and at least two row fields.
            if (showPivotStyleRowHeader && rowFieldsCount > 1)
            {
                int m_InitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
                // Although named as a column, this holds the last grid row that may be styled.
                // Column grand-total rows are then removed from the end.
                int keyCol = mainStyleCacheRowCount - 1;

                //对行进行合计，并且存在标题域
                if (m_PivotTable.ShowColumnGrandTotals)
                {
                    // When data fields sit on rows, one row per data field is dropped. For any
                    // other layout, a single row is dropped.
                    if (multiDataType == PivotFieldType.Row)
                    {
                        if (rowFieldsCount > 1)
                            keyCol = keyCol - dataFieldsCount;
                    }
                    else
                    {
                        keyCol--;
                    }
                }

                #region 每一个行表头单元格的样式
                // `firstCol` is the grid column of the field now being processed, and `temp` is
                // the first row it may style. Each outline-form field moves the start row down by
                // one.
                int firstCol = 0;
                //初始行字段在一个压缩行中的偏移
                int temp = m_InitRow;
                //对表头标识循环
                for (int i = 0; i < rowFieldsCount - 1; i++)
                {
                    //行表头放在了 RowHeader中
                    PivotField strRowField = m_PivotTable.RowFields[i];
                    // Only fields not in outline form are painted here. The last row field is
                    // never visited, because the loop stops before it.
                    if (!strRowField.ShowInOutlineForm)
                    {
                        Style style = null;
                        int tstyleType = 0;
                        // The style is chosen by the zero-based field position `i`. With no style,
                        // the field is skipped, but `firstCol` still moves on so later fields keep
                        // their columns.
                        object[] arrObj = GetCurRowSubHeadingStyleElement(i, new Style[] {
                            firstStyle,
                            secondStyle,
                            thirdStyle});
                        if (arrObj != null)
                        {
                            style = (Style)arrObj[0];
                            tstyleType = (int)arrObj[1];
                        }
                        if (style == null)
                        {
                            firstCol++;
                            continue;
                        }
                        // The rows of the field's column are split into vertical runs:
                        // `firstKeyCol`..`lastKeyCol` is the current run, and `tempCol` holds the
                        // start of the next one.
                        int tempCol = -1;
                        int firstKeyCol = temp;
                        int lastKeyCol = keyCol;
                        bool hasIgnoreOne = false;

                        //对RowHeader区域的每一个元素循环
                        for (int j = temp; j <= keyCol; j++)
                        {
                            // Skips the row that the look-ahead on the previous row already chose
                            // to leave out.
                            if (hasIgnoreOne)
                            {
                                hasIgnoreOne = false;
                                continue;
                            }
                            //修改区域
                            if (tempCol != -1)
                            {
                                firstKeyCol = tempCol;
                                lastKeyCol = keyCol;
                                tempCol = -1;
                            }
                            // A subtotal row for this field or a higher one (N at most i+1), or
                            // any "blank" row, is left unpainted and starts a new run after it.
                            string tempStr = (string)rowStyleProp[j - m_InitRow];
                            if (tempStr != null)
                            {
                                if (tempStr.StartsWith("rowsubtotal"))
                                {
                                    int rowFieldindex = int.Parse(tempStr.Substring("rowsubtotal".Length));
                                    if (rowFieldindex <= i + 1)
                                    {
                                        tempCol = j + 1;
                                        continue;
                                    }
                                }
                                else if (tempStr.StartsWith("blank"))
                                {
                                    tempCol = j + 1;
                                    continue;
                                }

                            }
                            //如果前一元素为行小计并且比fieldindex大
                            //比如处理Region列那个标题域的时候，那个小计行（第4行），如果不区别对待，
                            //则这里的总体市场份额那个小计单元格会被加边框
                            if (j < keyCol)
                            {
                                // Look-ahead: if the next row would be skipped, this row closes
                                // its run and the next row is passed over.
                                tempStr = (string)rowStyleProp[j + 1 - m_InitRow];
                                if (tempStr != null)
                                {
                                    if (tempStr.StartsWith("rowsubtotal"))
                                    {
                                        int rowFieldindex = int.Parse(tempStr.Substring("rowsubtotal".Length));
                                        if (rowFieldindex <= i + 1)
                                        {
                                            //调整区域
                                            hasIgnoreOne = true;
                                            tempCol = j + 2;
                                            lastKeyCol = j;
                                        }
                                    }
                                    else if (tempStr.StartsWith("blank"))
                                    {
                                        hasIgnoreOne = true;
                                        tempCol = j + 2;
                                        lastKeyCol = j;
                                    }
                                    else if (tempStr.StartsWith("rowsubtitle"))
                                    {
                                        // A following subtitle row that lists this field or a
                                        // higher one closes the run at this row. The subtitle row
                                        // itself is not skipped; it starts the next run.
                                        int[] findex = ConvertStringArrayToIntArray(tempStr.Substring("rowsubtitle".Length).Split('+'));

                                        if (findex != null)
                                        {
                                            for (int k = 0; k < findex.Length; k++)
                                            {
                                                if (findex[k] <= i + 1)
                                                {
                                                    tempCol = j + 1;
                                                    lastKeyCol = j;
                                                    break;
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // Top and bottom flags come from the row's place in its run. Left and
                            // right are forced on, so the run reads as one vertical strip in this
                            // field's column.
                            BorderCopyOptions hOption = new BorderCopyOptions();
                            this.SetHBorderCopyOptions(hOption, j, firstKeyCol, lastKeyCol);
                            hOption.IsLeft = true;
                            hOption.IsRight = true;
                            Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, firstCol]);
                            mainStyleBorders[j, firstCol] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, hOption, tstyleType, mainStyleBorders[j, firstCol]);

                            m_PivotTable._mainStyleCache[j, firstCol] = m_PivotTable.pivotStyles.Add(defaultStyle);

                            //应用样式到Selection和mainStyleBorders中去
                            if ((m_PivotTable.PivotTableStyleType == PivotTableStyleType.None) && (firstCol + 2 == m_PivotTable.firstDataCol))
                            {
                                //直接给数据区域加内边框
                                hOption.IsLeft = false;
                                // With no pivot style and this field's column just before the last
                                // header column, the same element is also carried across the rest
                                // of the row through `_lastColumn`, without the side borders.
                                hOption.IsRight = false;
                                for (int k = firstCol + 1; k <= m_PivotTable._lastColumn; k++)
                                {
                                    defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[j, k]);
                                    mainStyleBorders[j, k] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, hOption, tstyleType, mainStyleBorders[j, k]);

                                    m_PivotTable._mainStyleCache[j, k] = m_PivotTable.pivotStyles.Add(defaultStyle);

                                }
                            }
                        }
                        //移动到下一个单元格
                        firstCol++;
                    }
                    else
                    {
                        //计算压缩偏移行数
                        temp++;

                        // For an outline-form field, the start row moves down by one. Its column
                        // is shared with the next field unless compact display is off for this
                        // field.
                        if (strRowField.ShowCompact == false)
                            firstCol++;
                    }
                }
                #endregion

                #region 每一个行表标题样式
                //添加区域——表标题对应的每一列
                for (int i = m_InitRow; i <= keyCol; i++)
                {
                    // Second region: only rows tagged "rowsubtitle" followed by '+'-separated
                    // field numbers are styled here.
                    string tempStr = (string)rowStyleProp[i - m_InitRow];
                    if ((tempStr == null) || !tempStr.StartsWith("rowsubtitle"))
                        continue;

                    // Skips a tag that lists only the last row field; a tag listing more fields,
                    // such as "2+3", is processed.
                    int[] findex = ConvertStringArrayToIntArray(tempStr.Substring("rowsubtitle".Length).Split('+'));
                    //2+3,4,5
                    if (findex != null && (findex.Length != 1 || findex[findex.Length - 1] != rowFieldsCount))
                        for (int j = 0; j < findex.Length; j++)
                        {
                            //仍然判断这个字段是否本是放在压缩行中，如果本意是放在那里，则字段的样式应该返回表头区域，而不是行标题区域
                            PivotField strRowField = m_PivotTable.RowFields[findex[j] - 1];
                            // Only outline-form fields are styled here. The others were painted in
                            // the header region above.
                            if (!strRowField.ShowInOutlineForm)
                                continue;
                            Style style = null;
                            int tstyleType = 0;
                            object[] arrObj = GetCurRowSubHeadingStyleElement(findex[j] - 1, new Style[] {
                            firstStyle,
                            secondStyle,
                            thirdStyle});
                            if (arrObj != null)
                            {
                                style = (Style)arrObj[0];
                                tstyleType = (int)arrObj[1];
                            }
                            if (style == null)
                                continue;

                            // Fields other than the last one listed get a single fully boxed cell
                            // at their subheading column. The last listed field is painted as a
                            // horizontal band.
                            int firstColIndex = GetRowSubheadingColumn((findex[j] - 1));
                            if (j != findex.Length - 1)
                            {
                                BorderCopyOptions oOption = new BorderCopyOptions();
                                oOption.IsTop = true;
                                oOption.IsBottom = true;
                                oOption.IsLeft = true;
                                oOption.IsRight = true;
                                Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, firstColIndex]);
                                mainStyleBorders[i, firstColIndex] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, oOption, tstyleType, mainStyleBorders[i, firstColIndex]);

                                m_PivotTable._mainStyleCache[i, firstColIndex] = m_PivotTable.pivotStyles.Add(defaultStyle);
                            }
                            else
                            {
                                // The last row field gets no band, even when it appears at the end
                                // of a multi-field tag.
                                if (findex[j] == rowFieldsCount)
                                {
                                    continue;
                                }
                                // The band runs to the last grid column, or stops at the last
                                // row-header column when `IsAllFollowRowFieldsTableStyle` holds
                                // for this field.
                                int firstCurColumnIndex = mainStyleCacheColumnCount - 1;
                                //对整个字段都进行了行标题的样式处理，需要根据情况而定了
                                if (IsAllFollowRowFieldsTableStyle((findex[j] - 1)))
                                    firstCurColumnIndex = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                                // Left and right flags come from the column's place in the band.
                                // Top and bottom are forced on.
                                for (int k = firstColIndex; k <= firstCurColumnIndex; k++)
                                {
                                    BorderCopyOptions oOption = new BorderCopyOptions();

                                    this.SetVBorderCopyOptions(oOption, k, firstColIndex, firstCurColumnIndex);

                                    oOption.IsTop = true;
                                    oOption.IsBottom = true;
                                    Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, k]);

                                    mainStyleBorders[i, k] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, oOption,
                                        tstyleType, mainStyleBorders[i, k]);

                                    m_PivotTable._mainStyleCache[i, k] = m_PivotTable.pivotStyles.Add(defaultStyle);
                                }
                            }
                        }
                }

                #endregion
            }
        }

        /// <summary>
        /// Puts a bottom border under ordinary rows whose next row begins a new group, from the
        /// last row-header column to the last column.
        /// </summary>
        private void HandleRowSubheadingDataBottomBorder(Style style)
        {
            if (rowFieldsCount > 1)
            {
                // Despite its name, this is the last row-header column (one before the first data
                // column), so the border also covers that header cell.
                int firstDataColIndex2 = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                int lastCol = mainStyleCacheColumnCount - 1;
                int firstRowIndex = m_PivotTable.firstDataRow - m_PivotTable._row;

                bool isNeedSetBorder = false;
                // A following subtitle row triggers the border only when it lists a field numbered
                // up to `rowFieldsCount - 1`. With 3 row fields, a tag listing field 2 triggers it
                // and one listing only field 3 does not.
                int tempfieldCount = rowFieldsCount - 2;

                // Subtotal and blank rows never get this border themselves.
                for (int r = firstRowIndex; r < mainStyleCacheRowCount; r++)
                {
                    isNeedSetBorder = false;

                    string curRowStyle = (string)rowStyleProp[r - firstRowIndex];
                    if (curRowStyle != null)
                    {
                        if (curRowStyle.StartsWith("rowsubtotal"))
                        {
                            continue;
                        }
                        else if (curRowStyle.StartsWith("blank"))
                        {
                            continue;
                        }
                    }

                    //如果下一行为行小计行（具体行字段对行标题）
                    if (r < mainStyleCacheRowCount - 1)
                    {
                        // The last grid row has no next row to inspect, so it never gets this
                        // border.
                        curRowStyle = (string)rowStyleProp[r + 1 - firstRowIndex];
                        if (curRowStyle != null)
                        {
                            if (curRowStyle.StartsWith("rowsubtotal"))
                            {
                                isNeedSetBorder = true;
                            }
                            else if (curRowStyle.StartsWith("blank"))
                            {
                                isNeedSetBorder = true;
                            }
                            else if (curRowStyle.StartsWith("rowsubtitle"))
                            {
                                int[] findex = ConvertStringArrayToIntArray(curRowStyle.Substring("rowsubtitle".Length).Split('+'));
                                if (findex != null)
                                {
                                    for (int i = 0; i < findex.Length; i++)
                                    {
                                        if (findex[i] <= tempfieldCount + 1)
                                        {
                                            isNeedSetBorder = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (isNeedSetBorder)
                    {
                        BorderCopyOptions options = new BorderCopyOptions();

                        // Only the bottom flag is set, and the `HighestPrivelege` id is passed as
                        // the element id for every cell in the row.
                        options.IsBottom = true;

                        for (int c = firstDataColIndex2; c <= lastCol; c++)
                        {
                            Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);
                            mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, options, HighestPrivelege, mainStyleBorders[r, c]);

                            m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(defaultStyle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies indentation for subtitle, subtotal and grand-total rows. Each level's indent
        /// style comes from `CreateStyleRowSubHeadingIndent` and is placed in the field's
        /// subheading column with no border flag set.
        /// </summary>
        private void HandleRowSubHeadingIndentStyle()
        {
            int rowStartInitRow = m_PivotTable.firstDataRow - m_PivotTable._row;
            int rowEndInitRow = mainStyleCacheRowCount - 1;
            Style style = null;
            int startSubHeadingCol = 0;
            int indentLevel = 0;
            // When the check is true, cells whose indent level is 0 are skipped.
            bool is2003Table = IsAllFieldsTableStyle(m_PivotTable.RowFields);//这个地方表格使用了2010或者2007的样式，需要跳过第1列的缩进处理！
            for (int i = rowStartInitRow; i <= rowEndInitRow; i++)
            {
                string curRow = (string)rowStyleProp[i - rowStartInitRow];
                if (curRow == null)
                    continue;

                // A subtitle row can list several fields, such as "2+3", and each listed field is
                // indented in its own subheading column.
                if (curRow.StartsWith("rowsubtitle"))
                {
                    int[] findex = ConvertStringArrayToIntArray(curRow.Substring("rowsubtitle".Length).Split('+'));

                    for (int j = 0; j < findex.Length; j++)
                    {
                        startSubHeadingCol = GetRowSubheadingColumn((findex[j] - 1));
                        indentLevel = GetRowSubheadingIndentLevel((findex[j] - 1));
                        if (is2003Table && indentLevel == 0)
                            continue;

                        // The indent style takes the sheet's right-to-left setting, so that the
                        // indent can follow the sheet's text direction.
                        style = PivotTableStyle03Helper.CreateStyleRowSubHeadingIndent(Sheets, indentLevel, this.Sheet.DisplayRightToLeft);
                        BorderCopyOptions oOption = new BorderCopyOptions();
                        Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, startSubHeadingCol]);
                        mainStyleBorders[i, startSubHeadingCol] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, oOption, (int)TableStyleElementType.FirstRowSubheading, mainStyleBorders[i, startSubHeadingCol]);

                        m_PivotTable._mainStyleCache[i, startSubHeadingCol] = m_PivotTable.pivotStyles.Add(defaultStyle);
                    }
                }
                else if (curRow.StartsWith("rowsubtotal"))
                {
                    // A subtotal row is indented like its field's subheading and uses the same
                    // first-row-subheading element id. It throws a `FormatException` if the suffix
                    // is not numeric.
                    int findex = int.Parse(curRow.Substring("rowsubtotal".Length));
                    startSubHeadingCol = GetRowSubheadingColumn((findex - 1));
                    indentLevel = GetRowSubheadingIndentLevel((findex - 1));
                    if (is2003Table && indentLevel == 0)
                        continue;

                    style = PivotTableStyle03Helper.CreateStyleRowSubHeadingIndent(Sheets, indentLevel, this.Sheet.DisplayRightToLeft);
                    BorderCopyOptions oOption = new BorderCopyOptions();
                    Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, startSubHeadingCol]);
                    mainStyleBorders[i, startSubHeadingCol] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, oOption, (int)TableStyleElementType.FirstRowSubheading, mainStyleBorders[i, startSubHeadingCol]);

                    m_PivotTable._mainStyleCache[i, startSubHeadingCol] = m_PivotTable.pivotStyles.Add(defaultStyle);

                }
                else if (curRow == "grandtotalrow")
                {
                    // The grand-total row always uses column 0 and level 0, and it is styled with
                    // the grand-total-row element.
                    startSubHeadingCol = 0;
                    indentLevel = 0;

                    // Because the level is always 0 here, the grand-total row is skipped whenever
                    // `is2003Table` is true.
                    if (is2003Table && indentLevel == 0)
                        continue;

                    style = PivotTableStyle03Helper.CreateStyleRowSubHeadingIndent(Sheets, indentLevel, this.Sheet.DisplayRightToLeft);
                    BorderCopyOptions oOption = new BorderCopyOptions();
                    Style defaultStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, startSubHeadingCol]);
                    mainStyleBorders[i, startSubHeadingCol] = CmfHelper.ApplyTableStyleElement(defaultStyle, style, oOption, (int)TableStyleElementType.GrandTotalRow, mainStyleBorders[i, startSubHeadingCol]);

                    m_PivotTable._mainStyleCache[i, startSubHeadingCol] = m_PivotTable.pivotStyles.Add(defaultStyle);
                }
            }
        }
        #endregion
    }
}
