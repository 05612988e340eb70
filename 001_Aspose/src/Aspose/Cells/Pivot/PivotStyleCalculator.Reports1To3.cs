/*
 * Computes the cell styles of a pivot table's rendered area and stores them as style indexes in
 * the pivot table's page-field and main style caches. CreateStyle first prepares attribute data
 * and initial styles. It then takes one of two paths: it layers the elements of the pivot table's
 * PivotTableStyle over every cache cell, or it dispatches on AutoFormatType to a handler such as
 * the three report handlers here. Each layering step starts from a cell's current cache entry and
 * applies one element, using border options derived from the cell's place in that element's range.
 * It records the returned border state in pageStyleBorders or mainStyleBorders and writes the
 * newly added style index back to the cache. The border arrays are resolved only at the end by
 * PostHandlePageBorder and PostHandleBorder, so that pass must follow all layering.
 */
using Aspose.Cells.Tables;
using System;
using System.Drawing;

namespace Aspose.Cells.Pivot
{
    internal partial class PivotStyleCalculator
    {
        #region [创建样式 - H]     

        #region[创建样式入口]
        /// <summary>
        /// Entry point that fills the style caches. The interrupt check runs first, so a cancelled
        /// operation stops before any styling work. PrepareAttributesData, InitStyle and
        /// HandleFieldFormatStyle run in that order before the branch. The branch reads fields such
        /// as hasPageField, pageFieldsCount, the cache sizes, the show flags and the style property
        /// arrays, none of which are assigned in this method.
        /// </summary>
        internal void CreateStyle()
        {
            //中断判断
            Sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
            //设置属性信息
            this.PrepareAttributesData();
            //初始化
            this.InitStyle();
            //处理部分特殊情况
            this.HandleFieldFormatStyle();

            // Chooses between layering the elements of PivotTableStyle and calling the classic
            // AutoFormatType handlers; apart from the early return below, both paths end in the
            // same border post-processing.
            if (this.m_PivotTable._isSet07Style)
            {
                //处理行标题缩进
                this.HandleRowSubHeadingIndentStyle();

                // Row subheading indentation has already been handled at this point, before the
                // style is checked.
                if (null == this.m_PivotTable.PivotTableStyle)
                {
                    // With no table style there is nothing to layer; returning here also skips
                    // PostHandlePageBorder and PostHandleBorder at the end of the method.
                    return;
                }

                //获取TableStyleElement对象
                //WholeTable
                Aspose.Cells.Tables.TableStyleElement wholeTableStyleElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.WholeTable];
                // Every element lookup below follows the same pattern: a missing element yields a
                // null style, and a null style disables each layering step that depends on it.
                Style wholeTableStyle = wholeTableStyleElement == null ? null : wholeTableStyleElement.GetReadStyle();
                //PageFieldLabels
                Aspose.Cells.Tables.TableStyleElement pageFieldLabelsElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.PageFieldLabels];
                Style pageFieldLabelsStyle = pageFieldLabelsElement == null ? null : pageFieldLabelsElement.GetReadStyle();
                //PageFieldValues
                Aspose.Cells.Tables.TableStyleElement pageFieldValuesElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.PageFieldValues];
                Style pageFieldValuesStyle = pageFieldValuesElement == null ? null : pageFieldValuesElement.GetReadStyle();
                //FirstColumnStripe
                Aspose.Cells.Tables.TableStyleElement firstColumnStripeElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstColumnStripe];
                Style firstColumnStripeStyle = firstColumnStripeElement == null ? null : firstColumnStripeElement.GetReadStyle();
                // A stripe whose style is missing still counts as one unit wide, so the stripe
                // period below is never zero from this side; the element's own Size is read only
                // when its style exists.
                int firstColumnStripeSize = firstColumnStripeStyle == null ? 1 : firstColumnStripeElement.Size;
                //SecondColumnStripe
                Aspose.Cells.Tables.TableStyleElement secondColumnStripeElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondColumnStripe];
                Style secondColumnStripeStyle = secondColumnStripeElement == null ? null : secondColumnStripeElement.GetReadStyle();
                int secondColumnStripeSize = secondColumnStripeStyle == null ? 1 : secondColumnStripeElement.Size;
                // One full column stripe cycle; for example, a first stripe of size 1 and a second
                // of size 2 give a period of 3 columns.
                int columnStripeSize = firstColumnStripeSize + secondColumnStripeSize;
                // Offsets are measured from the table's top-left cell (_column, _row), which is
                // cache index 0; column stripes start at the first data column and the first data
                // row.
                int columnStripeIndent = m_PivotTable.firstDataCol - m_PivotTable._column;
                // Rows above the first data row, the header area, receive no column stripe.
                int columnStripeTopIndent = m_PivotTable.firstDataRow - m_PivotTable._row;
                //FirstRowStripe
                Aspose.Cells.Tables.TableStyleElement firstRowStripeElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstRowStripe];
                Style firstRowStripeStyle = firstRowStripeElement == null ? null : firstRowStripeElement.GetReadStyle();
                int firstRowStripeSize = firstRowStripeStyle == null ? 1 : firstRowStripeElement.Size;

                //SecondRowStripe
                Aspose.Cells.Tables.TableStyleElement secondRowStripeElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondRowStripe];
                Style secondRowStripeStyle = secondRowStripeElement == null ? null : secondRowStripeElement.GetReadStyle();
                int secondRowStripeSize = secondRowStripeStyle == null ? 1 : secondRowStripeElement.Size;

                // Row stripe period, built the same way as the column period; with both sizes 1
                // the stripes alternate every row.
                int rowStripeSize = firstRowStripeSize + secondRowStripeSize;
                // Row stripes start at column 0, so unlike column stripes they also run through
                // the row-label columns.
                int rowStripeIndent = 0;
                // Row stripes begin at the first data row, the same origin that the blank-row and
                // row-subtotal steps use.
                int rowStripeTopIndent = m_PivotTable.firstDataRow - m_PivotTable._row;
                //FirstColumn
                Aspose.Cells.Tables.TableStyleElement firstColumnElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstColumn];
                Style firstColumnStyle = firstColumnElement == null ? null : firstColumnElement.GetReadStyle();
                // Last cache column before the data area; FirstColumn covers columns 0 through
                // this index. A table at column 2 whose data starts at column 5 gives index 2,
                // covering cache columns 0 to 2.
                int firstColumnIndent = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                //HeaderRow
                Aspose.Cells.Tables.TableStyleElement headerRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.HeaderRow];
                Style headerRowStyle = headerRowElement == null ? null : headerRowElement.GetReadStyle();
                // Cache row just above the first data row; HeaderRow covers rows 0 through it.
                // With _row 3 and firstDataRow 6 this is row 2.
                int headerRowStyleTopIndent = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
                //FirstHeaderCell
                Aspose.Cells.Tables.TableStyleElement firstHeaderCellElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstHeaderCell];
                Style firstHeaderCellStyle = firstHeaderCellElement == null ? null : firstHeaderCellElement.GetReadStyle();
                // The first-header-cell block ends one row above the header row; in the same
                // example it covers rows 0 and 1.
                int firstHeaderCellTopIndent = m_PivotTable.firstDataRow - 2 - m_PivotTable._row;
                // Horizontally it spans the same row-label columns as FirstColumn, columns 0
                // through the last column before the data.
                int firstHeaderCellIndent = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
                //FirstSubtotalColumn
                Aspose.Cells.Tables.TableStyleElement firstSubtotalColumnElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstSubtotalColumn];
                Style firstSubtotalColumnStyle = firstSubtotalColumnElement == null ? null : firstSubtotalColumnElement.GetReadStyle();
                //SecondSubtotalColumn
                Aspose.Cells.Tables.TableStyleElement secondSubtotalColumnElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondSubtotalColumn];
                Style secondSubtotalColumnStyle = secondSubtotalColumnElement == null ? null : secondSubtotalColumnElement.GetReadStyle();
                //ThirdSubtotalColumn
                Aspose.Cells.Tables.TableStyleElement thirdSubtotalColumnElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.ThirdSubtotalColumn];
                Style thirdSubtotalColumnStyle = thirdSubtotalColumnElement == null ? null : thirdSubtotalColumnElement.GetReadStyle();
                // Column subtotal positions are looked up in columnStyleProp by offset from the
                // first data column, so cache columns before it are never checked.
                int columnSubtotalIndent = m_PivotTable.firstDataCol - m_PivotTable._column;

                // Kept in level order so GetCurColumnSubTotalStyleElement can choose among the
                // three using a parsed level number.
                Style[] columnSubtotalStyle = new Style[] { firstSubtotalColumnStyle, secondSubtotalColumnStyle, thirdSubtotalColumnStyle };
                //BlankRow
                Aspose.Cells.Tables.TableStyleElement blankRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.BlankRow];
                Style blankRowStyle = blankRowElement == null ? null : blankRowElement.GetReadStyle();
                // The blank-row lookup into rowStyleProp is offset from the first data row.
                int blankRowTopIndent = m_PivotTable.firstDataRow - m_PivotTable._row;
                //FirstSubtotalRow
                Aspose.Cells.Tables.TableStyleElement firstSubtotalRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstSubtotalRow];
                Style firstSubtotalRowStyle = firstSubtotalRowElement == null ? null : firstSubtotalRowElement.GetReadStyle();
                //SecondSubtotalRow
                Aspose.Cells.Tables.TableStyleElement secondSubtotalRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondSubtotalRow];
                Style secondSubtotalRowStyle = secondSubtotalRowElement == null ? null : secondSubtotalRowElement.GetReadStyle();
                //ThirdSubtotalRow
                Aspose.Cells.Tables.TableStyleElement thirdSubtotalRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.ThirdSubtotalRow];
                Style thirdSubtotalRowStyle = thirdSubtotalRowElement == null ? null : thirdSubtotalRowElement.GetReadStyle();
                // Row subtotal lookups use the same first-data-row origin as blank rows and row
                // stripes.
                int rowSubtotalTopIndent = m_PivotTable.firstDataRow - m_PivotTable._row;

                //GrandTotalColumn
                Aspose.Cells.Tables.TableStyleElement grandTotalColumnElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.GrandTotalColumn];
                // The GrandTotalColumn style is used only when ShowRowGrandTotals is on.
                Style grandTotalColumnStyle = grandTotalColumnElement == null ? null : grandTotalColumnElement.GetReadStyle();
                //GrandTotalRow
                Aspose.Cells.Tables.TableStyleElement grandTotalRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.GrandTotalRow];
                Style grandTotalRowStyle = grandTotalRowElement == null ? null : grandTotalRowElement.GetReadStyle();
                //TotalRow
                Aspose.Cells.Tables.TableStyleElement totalRowElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.TotalRow];
                Style totalRowStyle = totalRowElement == null ? null : totalRowElement.GetReadStyle();

                // A table style without a GrandTotalRow element falls back to its TotalRow
                // element; GrandTotalColumn has no such fallback.
                if (grandTotalRowStyle == null && totalRowStyle != null)
                {
                    grandTotalRowStyle = totalRowStyle;
                }

                //处理分页表格边框
                if (this.hasPageField)
                {
                    // The page-field cache has one row per page field and two columns: index 0
                    // receives the label element and index 1 the value element below.
                    for (int i = 0; i < pageFieldsCount; i++)//PageFieldsCount行
                    {
                        for (int j = 0; j < 2; j++)//0固定1空格
                        {
                            // WholeTable is applied to both columns first, so the label and value
                            // elements layered later in the same iteration start from its result.
                            if (wholeTableStyle != null)
                            {
                                BorderCopyOptions wholeOption = new BorderCopyOptions();
                                // The row index is placed within 0..pageFieldsCount-1 and the
                                // column within 0..1, so WholeTable treats the whole page-field
                                // block as a single range.
                                SetHBorderCopyOptions(wholeOption, i, 0, pageFieldsCount - 1);
                                SetVBorderCopyOptions(wholeOption, j, 0, 1);
                                //获取默认初始化样式
                                Style style = GetDefaultInitStyle(this.m_PivotTable._pageStyleCache[i, j]);
                                // The style object passed in is the one added to pivotStyles on
                                // the next line. The returned value replaces the cell's stored
                                // border state and is used by post-processing.
                                pageStyleBorders[i, j] = CmfHelper.ApplyTableStyleElement(style, wholeTableStyle, wholeOption, 0, pageStyleBorders[i, j]);
                                // pivotStyles.Add returns the index kept in the cache; storing it
                                // here lets the next element for this cell start from this result.
                                m_PivotTable._pageStyleCache[i, j] = m_PivotTable.pivotStyles.Add(style);
                            }
                        }
                        //PageFieldLabels优先级二级 HandlePageFieldLabelsStyle
                        if (pageFieldLabelsStyle != null)
                        {
                            // Labels and values set the left and right flags for every cell
                            // instead of deriving them from the column, and take only their
                            // vertical position from the page-field rows.
                            BorderCopyOptions labelOption = new BorderCopyOptions();
                            labelOption.IsLeft = true;
                            labelOption.IsRight = true;
                            SetHBorderCopyOptions(labelOption, i, 0, pageFieldsCount - 1);
                            //获取默认初始化样式
                            Style style = GetDefaultInitStyle(this.m_PivotTable._pageStyleCache[i, 0]);
                            // Only column 0 receives the label element; the integer argument is 1
                            // here, against 0 for WholeTable and 2 for values.
                            pageStyleBorders[i, 0] = CmfHelper.ApplyTableStyleElement(style, pageFieldLabelsStyle, labelOption, 1, pageStyleBorders[i, 0]);
                            m_PivotTable._pageStyleCache[i, 0] = m_PivotTable.pivotStyles.Add(style);
                        }
                        //PageFieldValues优先级二级 HandlePageFieldValuesStyle
                        if (pageFieldValuesStyle != null)
                        {
                            BorderCopyOptions valueOption = new BorderCopyOptions();
                            valueOption.IsLeft = true;
                            valueOption.IsRight = true;
                            SetHBorderCopyOptions(valueOption, i, 0, pageFieldsCount - 1);
                            //获取默认初始化样式
                            Style style = GetDefaultInitStyle(this.m_PivotTable._pageStyleCache[i, 1]);
                            // Only column 1 receives the value element, layered over whatever
                            // WholeTable left in that cell.
                            pageStyleBorders[i, 1] = CmfHelper.ApplyTableStyleElement(style, pageFieldValuesStyle, valueOption, 2, pageStyleBorders[i, 1]);
                            m_PivotTable._pageStyleCache[i, 1] = m_PivotTable.pivotStyles.Add(style);
                        }
                    }
                }

                #region [处理表格边框]
                //处理表格边框
                for (int rowCount = 0; rowCount < mainStyleCacheRowCount; rowCount++)
                {
                    // Every main-cache cell goes through all the element steps below in a fixed
                    // order, each starting from the previous step's result, so reordering the
                    // blocks changes how overlapping elements are layered.
                    for (int columnCount = 0; columnCount < mainStyleCacheColumnCount; columnCount++)
                    {
                        //WholeTable
                        if (wholeTableStyle != null)
                        {
                            BorderCopyOptions wholeOption = new BorderCopyOptions();
                            // WholeTable spans the entire main cache, so its ranges run from 0 to
                            // the last row and the last column.
                            SetHBorderCopyOptions(wholeOption, rowCount, 0, mainStyleCacheRowCount - 1);
                            SetVBorderCopyOptions(wholeOption, columnCount, 0, mainStyleCacheColumnCount - 1);
                            //获取默认初始化样式
                            Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                            mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, wholeTableStyle, wholeOption, 0, mainStyleBorders[rowCount, columnCount]);
                            m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                        }

                        //ShowColumnStripes
                        if (showPivotStyleColumnStripes && (firstColumnStripeStyle != null || secondColumnStripeStyle != null) && (dataFieldsCount > 0 || rowFieldsCount > 0))
                        {
                            // Cells left of the first data column or above the first data row get
                            // no column stripe.
                            if (columnCount >= columnStripeIndent && rowCount >= columnStripeTopIndent)
                            {
                                // Position within the stripe cycle. With a first size of 1 and a
                                // second of 2, a column offset of 4 gives 4 % 3 = 1, which fails
                                // the first-stripe test. After subtracting 1 the value is 0, so
                                // the cell is column 0 of range 0..1 in the second stripe.
                                int cIndex = (columnCount - columnStripeIndent) % columnStripeSize;

                                // first column stripe
                                if (cIndex >= 0 && cIndex < firstColumnStripeSize && firstColumnStripeStyle != null)
                                {
                                    BorderCopyOptions columnStripOption = new BorderCopyOptions();
                                    // The vertical position lies within the current stripe band,
                                    // so each band has its own edges, while the horizontal range
                                    // runs from the first data row to the bottom.
                                    SetVBorderCopyOptions(columnStripOption, cIndex, 0, firstColumnStripeSize - 1);
                                    SetHBorderCopyOptions(columnStripOption, rowCount, columnStripeTopIndent, mainStyleCacheRowCount - 1);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    // Column stripes pass 3 and 4, and row stripes 5 and 6, as the
                                    // integer argument; each element step in this loop uses its
                                    // own value.
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, firstColumnStripeStyle, columnStripOption, 3, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }

                                // second column stripe
                                cIndex -= firstColumnStripeSize;
                                if (cIndex >= 0 && cIndex < secondColumnStripeSize && secondColumnStripeStyle != null)
                                {
                                    BorderCopyOptions columnStripOption = new BorderCopyOptions();
                                    SetVBorderCopyOptions(columnStripOption, cIndex, 0, secondColumnStripeSize - 1);
                                    SetHBorderCopyOptions(columnStripOption, rowCount, columnStripeTopIndent, mainStyleCacheRowCount - 1);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, secondColumnStripeStyle, columnStripOption, 4, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }
                            }
                        }

                        //ShowRowStripes
                        if (showPivotStyleRowStripes && (firstRowStripeStyle != null || secondRowStripeStyle != null) && (dataFieldsCount > 0 || columnFieldsCount > 0))
                        {
                            // Row stripes mirror column stripes with rows and columns swapped;
                            // they need data fields or column fields, not data fields or row
                            // fields.
                            if (rowCount >= rowStripeTopIndent && columnCount >= rowStripeIndent)
                            {
                                // With both stripe sizes 1 the period is 2: row offsets 0, 2 and 4
                                // take the first stripe and 1, 3 and 5 the second.
                                int rIndex = (rowCount - rowStripeTopIndent) % rowStripeSize;

                                // first row stripe
                                if (rIndex >= 0 && rIndex < firstRowStripeSize && firstRowStripeStyle != null)
                                {
                                    BorderCopyOptions rowStripOption = new BorderCopyOptions();
                                    SetHBorderCopyOptions(rowStripOption, rIndex, 0, firstRowStripeSize - 1);
                                    // The horizontal range runs from column 0 to the last column,
                                    // so a row stripe's side edges fall at the table's edges.
                                    SetVBorderCopyOptions(rowStripOption, columnCount, rowStripeIndent, mainStyleCacheColumnCount - 1);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, firstRowStripeStyle, rowStripOption, 5, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }

                                // seconds row stripe
                                rIndex -= firstRowStripeSize;
                                if (rIndex >= 0 && rIndex < secondRowStripeSize && secondRowStripeStyle != null)
                                {
                                    BorderCopyOptions rowStripOption = new BorderCopyOptions();
                                    SetHBorderCopyOptions(rowStripOption, rIndex, 0, secondRowStripeSize - 1);
                                    SetVBorderCopyOptions(rowStripOption, columnCount, rowStripeIndent, mainStyleCacheColumnCount - 1);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, secondRowStripeStyle, rowStripOption, 6, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }
                            }
                        }

                        //ShowRowHeaders
                        if (showPivotStyleRowHeader && (rowFieldsCount > 0 || columnFieldsCount > 0) && firstColumnStyle != null)
                        {
                            // FirstColumn applies to every row in the row-label columns, including
                            // the header rows above the data.
                            if (columnCount <= firstColumnIndent)
                            {
                                BorderCopyOptions option = new BorderCopyOptions();
                                SetHBorderCopyOptions(option, rowCount, 0, mainStyleCacheRowCount - 1);
                                SetVBorderCopyOptions(option, columnCount, 0, firstColumnIndent);
                                // On the header row the left and right flags are set after
                                // SetVBorderCopyOptions, overriding what it set from the column
                                // position.
                                if (rowCount == headerRowStyleTopIndent)
                                {
                                    option.IsLeft = true;
                                    option.IsRight = true;
                                }
                                //获取默认初始化样式
                                Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, firstColumnStyle, option, 8, mainStyleBorders[rowCount, columnCount]);
                                m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                            }
                        }

                        //ShowColumnHeaders
                        if (showPivotStyleColumnHeader && headerRowStyle != null)
                        {
                            // HeaderRow covers every column of rows 0 through
                            // headerRowStyleTopIndent, so in the row-label columns it is layered
                            // over FirstColumn.
                            if (rowCount <= headerRowStyleTopIndent)
                            {
                                BorderCopyOptions option = new BorderCopyOptions();
                                SetHBorderCopyOptions(option, rowCount, 0, headerRowStyleTopIndent);
                                SetVBorderCopyOptions(option, columnCount, 0, mainStyleCacheColumnCount - 1);
                                //获取默认初始化样式
                                Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, headerRowStyle, option, 9, mainStyleBorders[rowCount, columnCount]);
                                m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                            }
                        }

                        //ShowRowHeaders、ShowColumnHeaders、ColumnFields.Count
                        if (showPivotStyleRowHeader && showPivotStyleColumnHeader && columnFieldsCount > 0 && firstHeaderCellStyle != null)
                        {
                            // FirstHeaderCell needs both header flags and at least one column
                            // field, and covers only the block above the header row and left of
                            // the data.
                            if (rowCount <= firstHeaderCellTopIndent && columnCount <= firstHeaderCellIndent)
                            {
                                BorderCopyOptions option = new BorderCopyOptions();
                                SetHBorderCopyOptions(option, rowCount, 0, firstHeaderCellTopIndent);
                                SetVBorderCopyOptions(option, columnCount, 0, firstHeaderCellIndent);
                                //获取默认初始化样式
                                Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, firstHeaderCellStyle, option, 11, mainStyleBorders[rowCount, columnCount]);
                                m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                            }
                        }

                        //列标题的处理
                        if (columnFieldsCount > 1 && (firstSubtotalColumnStyle != null || secondSubtotalColumnStyle != null || thirdSubtotalColumnStyle != null))
                        {
                            if (columnCount >= columnSubtotalIndent)
                            {
                                // columnStyleProp is indexed by offset from the first data column.
                                // Entries beginning with columnsubtotal carry a level suffix, for
                                // example columnsubtotal2 parses to level 2, and any other value,
                                // including null, is skipped. int.Parse throws if the suffix is
                                // not a number.
                                string cProp = (string)columnStyleProp[columnCount - columnSubtotalIndent];
                                if (cProp != null && cProp.StartsWith("columnsubtotal"))
                                {
                                    //第几级列标题
                                    int curLevel = int.Parse(cProp.Substring("columnsubtotal".Length));
                                    //返回一个list第一个是当前的style，第二个是位移
                                    object[] styleObj = GetCurColumnSubTotalStyleElement(curLevel, columnSubtotalStyle);
                                    // Index 0 of the returned array is the chosen style and index
                                    // 1 the integer passed to ApplyTableStyleElement; a null style
                                    // skips the cell.
                                    Style curColSubTotalStyle = (Style)styleObj[0];
                                    //获取当前样式对象的位移
                                    int offset = (int)styleObj[1];

                                    //当前层级顶部缩进
                                    int curColTop = curLevel;
                                    // The subtotal starts at the cache row equal to its level, so
                                    // a level 2 subtotal column is styled from row 2 to the bottom
                                    // and rows 0 and 1 are left alone.
                                    if (rowCount >= curColTop && curColSubTotalStyle != null)
                                    {
                                        BorderCopyOptions option = new BorderCopyOptions();
                                        // The horizontal range runs from that level row to the
                                        // last row, and the left and right flags are set for every
                                        // cell in the column.
                                        SetHBorderCopyOptions(option, rowCount, curColTop, mainStyleCacheRowCount - 1);
                                        option.IsLeft = true;
                                        option.IsRight = true;
                                        //获取默认初始化样式
                                        Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                        mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, curColSubTotalStyle, option, offset, mainStyleBorders[rowCount, columnCount]);
                                        m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                    }
                                }
                            }
                        }

                        //HandleRowSubHeadingStyle 第一个blank
                        if (rowFieldsCount > 1 && blankRowStyle != null)
                        {
                            if (rowCount >= blankRowTopIndent)
                            {
                                // Only the exact value blank selects this step, which spans the
                                // full width with the top and bottom flags set.
                                string cProp = (string)rowStyleProp[rowCount - blankRowTopIndent];
                                if (cProp != null && cProp == "blank")
                                {
                                    BorderCopyOptions option = new BorderCopyOptions();
                                    SetVBorderCopyOptions(option, columnCount, 0, mainStyleCacheColumnCount - 1);
                                    option.IsTop = true;
                                    option.IsBottom = true;
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, blankRowStyle, option, 18, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }
                            }
                        }

                        //HandleRowSubHeadingStyle
                        if (rowFieldsCount > 1 && (firstSubtotalRowStyle != null || secondSubtotalRowStyle != null || thirdSubtotalRowStyle != null))
                        {
                            if (rowCount >= rowSubtotalTopIndent)
                            {
                                // Row subtotal entries carry the level after the rowsubtotal
                                // prefix, for example rowsubtotal1 gives level 1. The style array
                                // is built in level order for GetCurRowSubTotalStyleElement.
                                string cProp = (string)rowStyleProp[rowCount - rowSubtotalTopIndent];
                                if (cProp != null && cProp.StartsWith("rowsubtotal"))
                                {
                                    //第几级行标题
                                    int curLevel = int.Parse(cProp.Substring("rowsubtotal".Length));
                                    //返回一个list第一个是当前的style，第二个是位移
                                    object[] styleObj = GetCurRowSubTotalStyleElement(curLevel, new Style[] { firstSubtotalRowStyle, secondSubtotalRowStyle, thirdSubtotalRowStyle });
                                    Style curColSubTotalStyle = (Style)styleObj[0];
                                    //获取当前样式对象的位移
                                    int offset = (int)styleObj[1];

                                    //当前层级左侧缩进 HandleRowSubHeadingIndentStyle
                                    int curColLeft = this.GetRowSubheadingColumn(curLevel - 1);
                                    // GetRowSubheadingColumn receives the zero-based level,
                                    // curLevel - 1, and yields the first column the subtotal
                                    // covers. Cells to its left are skipped, and the vertical
                                    // range runs from there to the last column.
                                    if (columnCount >= curColLeft && curColSubTotalStyle != null)
                                    {
                                        BorderCopyOptions option = new BorderCopyOptions();
                                        SetVBorderCopyOptions(option, columnCount, curColLeft, mainStyleCacheColumnCount - 1);
                                        option.IsTop = true;
                                        option.IsBottom = true;
                                        //获取默认初始化样式
                                        Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                        mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, curColSubTotalStyle, option, offset, mainStyleBorders[rowCount, columnCount]);
                                        m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                    }
                                }
                            }
                        }

                        //行合计
                        if (m_PivotTable.ShowRowGrandTotals && grandTotalColumnStyle != null)
                        {
                            // Skipped when the only column field is the data field; otherwise the
                            // block covers the right-hand columns of the table.
                            if (columnFieldsCount != 1 || !m_PivotTable.ColumnFields[0].IsPivotDataField)
                            {
                                //起始行位置
                                int allStartRow = 1;
                                // With no column fields the block starts at row 0; otherwise it
                                // starts at row 1, leaving row 0 out.
                                if (columnFieldsCount == 0)
                                {
                                    allStartRow = 0;
                                }

                                int endRowPos = mainStyleCacheRowCount - 1;
                                int endColPos = mainStyleCacheColumnCount - 1;
                                // By default the block is only the last column. When several data
                                // fields are laid out in columns it widens left by one column per
                                // extra field: 10 columns and 3 data fields give 9 - 3 + 1 = 7, so
                                // columns 7 to 9.
                                int startColPos = endColPos;
                                //若交集大于等于2，则会多出一格，所以此处要减1
                                if (multiDataType == PivotFieldType.Column)
                                {
                                    if (dataFieldsCount > 1)
                                    {
                                        startColPos = startColPos - dataFieldsCount + 1;
                                    }
                                }

                                if (rowCount >= allStartRow && rowCount <= endRowPos && columnCount >= startColPos && columnCount <= endColPos)
                                {
                                    BorderCopyOptions option = new BorderCopyOptions();
                                    SetHBorderCopyOptions(option, rowCount, allStartRow, endRowPos);
                                    SetVBorderCopyOptions(option, columnCount, startColPos, endColPos);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, grandTotalColumnStyle, option, 28, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }
                            }
                        }

                        //列合计
                        if (m_PivotTable.ShowColumnGrandTotals && grandTotalRowStyle != null)
                        {
                            // Skipped when the only row field is the data field, or when there are
                            // no row fields but several data fields.
                            if (!((rowFieldsCount == 1 && m_PivotTable.RowFields[0].IsPivotDataField)
                                   || (rowFieldsCount == 0 && dataFieldsCount > 1)))
                            {
                                int endRowPos = mainStyleCacheRowCount - 1;
                                int endColPos = mainStyleCacheColumnCount - 1;
                                //起始行的面已经进行行合计的交叉
                                int startRowPos = endRowPos;
                                // The grand total row block spans every column from 0. Its rows
                                // mirror the column case: 12 rows with 2 data fields laid out in
                                // rows give rows 10 and 11.
                                int startColPos = 0;
                                //若交集大于等于2，则会多出一格，所以此处要减1
                                if (multiDataType == PivotFieldType.Row)
                                {
                                    if (dataFieldsCount > 1)
                                    {
                                        startRowPos = startRowPos - dataFieldsCount + 1;
                                    }
                                }

                                // This step runs after the grand total column step, so
                                // bottom-right cells inside both blocks receive both elements,
                                // this one last.
                                if (rowCount >= startRowPos && rowCount <= endRowPos && columnCount >= startColPos && columnCount <= endColPos)
                                {
                                    BorderCopyOptions option = new BorderCopyOptions();
                                    SetVBorderCopyOptions(option, columnCount, startColPos, endColPos);
                                    SetHBorderCopyOptions(option, rowCount, startRowPos, endRowPos);
                                    //获取默认初始化样式
                                    Style style = GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[rowCount, columnCount]);
                                    mainStyleBorders[rowCount, columnCount] = CmfHelper.ApplyTableStyleElement(style, grandTotalRowStyle, option, 29, mainStyleBorders[rowCount, columnCount]);
                                    m_PivotTable._mainStyleCache[rowCount, columnCount] = m_PivotTable.pivotStyles.Add(style);
                                }
                            }
                        }
                    }
                }
                #endregion

                #region [处理行列标题的缩进情况]
                // Subheading elements are handled by separate methods that run only after every
                // cell in the loop has been layered.
                Aspose.Cells.Tables.TableStyleElement firstColumnSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstColumnSubheading];
                Aspose.Cells.Tables.TableStyleElement secondColumnSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondColumnSubheading];
                Aspose.Cells.Tables.TableStyleElement thirdColumnSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.ThirdColumnSubheading];

                Style firstColumnSubheadingStyle = null;
                Style secondColumnSubheadingStyle = null;
                Style thirdColumnSubheadingStyle = null;

                firstColumnSubheadingStyle = firstColumnSubheadingElement == null ? null : firstColumnSubheadingElement.GetReadStyle();
                secondColumnSubheadingStyle = secondColumnSubheadingElement == null ? null : secondColumnSubheadingElement.GetReadStyle();
                thirdColumnSubheadingStyle = thirdColumnSubheadingElement == null ? null : thirdColumnSubheadingElement.GetReadStyle();

                // The handler is called only when at least one of the three levels has a style;
                // levels without a style are passed as null.
                if (firstColumnSubheadingStyle != null || secondColumnSubheadingStyle != null || thirdColumnSubheadingStyle != null)
                {
                    HandleColumnSubHeadingStyle(firstColumnSubheadingStyle, secondColumnSubheadingStyle, thirdColumnSubheadingStyle);
                }

                Aspose.Cells.Tables.TableStyleElement firstRowSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.FirstRowSubheading];
                Aspose.Cells.Tables.TableStyleElement secondRowSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.SecondRowSubheading];
                Aspose.Cells.Tables.TableStyleElement thirdRowSubheadingElement = m_PivotTable.PivotTableStyle.TableStyleElements[TableStyleElementType.ThirdRowSubheading];

                Style firstRowSubheadingStyle = null;
                Style secondRowSubheadingStyle = null;
                Style thirdRowSubheadingStyle = null;

                firstRowSubheadingStyle = firstRowSubheadingElement == null ? null : firstRowSubheadingElement.GetReadStyle();
                secondRowSubheadingStyle = secondRowSubheadingElement == null ? null : secondRowSubheadingElement.GetReadStyle();
                thirdRowSubheadingStyle = thirdRowSubheadingElement == null ? null : thirdRowSubheadingElement.GetReadStyle();

                // Row subheadings follow the same rule and run after the column subheadings.
                if (firstRowSubheadingStyle != null || secondRowSubheadingStyle != null || thirdRowSubheadingStyle != null)
                {
                    HandleRowSubHeadingStyle(firstRowSubheadingStyle, secondRowSubheadingStyle, thirdRowSubheadingStyle);
                }

                #endregion
            }
            else
            {
                //2003样式实现
                switch (m_PivotTable.AutoFormatType)
                {
                    // Each autoformat value calls the handler with the matching name; a value
                    // outside these cases adds no styling in this branch beyond the preparation
                    // steps above.
                    case PivotTableAutoFormatType.Table1:
                        //Micorsoft PivotTable Autoformat Table 1
                        HandleAutoFormatTable1();
                        break;
                    case PivotTableAutoFormatType.Table2:
                        //Micorsoft PivotTable Autoformat Table 2
                        HandleAutoFormatTable2();
                        break;
                    case PivotTableAutoFormatType.Table3:
                        //Micorsoft PivotTable Autoformat Table 3
                        HandleAutoFormatTable3();
                        break;
                    case PivotTableAutoFormatType.Table4:
                        //Micorsoft PivotTable Autoformat Table 4
                        HandleAutoFormatTable4();
                        break;
                    case PivotTableAutoFormatType.Table5:
                        //Micorsoft PivotTable Autoformat Table 5
                        HandleAutoFormatTable5();
                        break;
                    case PivotTableAutoFormatType.Table6:
                        //Micorsoft PivotTable Autoformat Table 6
                        HandleAutoFormatTable6();
                        break;
                    case PivotTableAutoFormatType.Table7:
                        //Micorsoft PivotTable Autoformat Table 7
                        HandleAutoFormatTable7();
                        break;
                    case PivotTableAutoFormatType.Table8:
                        //Micorsoft PivotTable Autoformat Table 8
                        HandleAutoFormatTable8();
                        break;
                    case PivotTableAutoFormatType.Table9:
                        //Micorsoft PivotTable Autoformat Table 9
                        HandleAutoFormatTable9();
                        break;
                    case PivotTableAutoFormatType.Table10:
                        //Micorsoft PivotTable Autoformat Table 10
                        HandleAutoFormatTable10();
                        break;
                    case PivotTableAutoFormatType.Classic:
                        //Micorsoft PivotTable Autoformat Classic
                        HandleAutoFormatClassic();
                        break;
                    case PivotTableAutoFormatType.None:
                        //Micorsoft PivotTable Autoformat None
                        HandleAutoFormatNone();
                        break;
                    case PivotTableAutoFormatType.Report1:
                        //Micorsoft PivotTable Autoformat Report1
                        HandleAutoFormatReport1();
                        break;
                    case PivotTableAutoFormatType.Report2:
                        //Micorsoft PivotTable Autoformat Report2
                        HandleAutoFormatReport2();
                        break;
                    case PivotTableAutoFormatType.Report3:
                        //Micorsoft PivotTable Autoformat Report3
                        HandleAutoFormatReport3();
                        break;
                    case PivotTableAutoFormatType.Report4:
                        //Micorsoft PivotTable Autoformat Report4
                        HandleAutoFormatReport4();
                        break;
                    case PivotTableAutoFormatType.Report5:
                        //Micorsoft PivotTable Autoformat Report5
                        HandleAutoFormatReport5();
                        break;
                    case PivotTableAutoFormatType.Report6:
                        //Micorsoft PivotTable Autoformat Report6
                        HandleAutoFormatReport6();
                        break;
                    case PivotTableAutoFormatType.Report7:
                        //Micorsoft PivotTable Autoformat Report7
                        HandleAutoFormatReport7();
                        break;
                    case PivotTableAutoFormatType.Report8:
                        //Micorsoft PivotTable Autoformat Report8
                        HandleAutoFormatReport8();
                        break;
                    case PivotTableAutoFormatType.Report9:
                        //Micorsoft PivotTable Autoformat Report9
                        HandleAutoFormatReport9();
                        break;
                    case PivotTableAutoFormatType.Report10:
                        //Micorsoft PivotTable Autoformat Report10
                        HandleAutoFormatReport10();
                        break;
                }
            }

            //后处理
            if (this.hasPageField)
            {
                // The page-field cache always has two columns, label and value, so the column
                // count passed here is fixed at 2.
                PostHandlePageBorder(m_PivotTable._pageStyleCache, pageStyleBorders, pageFieldsCount, 2);
            }

            // Runs for both branches and resolves the border states collected in mainStyleBorders
            // against the main cache.
            PostHandleBorder(m_PivotTable._mainStyleCache, mainStyleBorders, mainStyleCacheRowCount, mainStyleCacheColumnCount);
        }

        /// <summary>
        /// Report1 autoformat: page labels and values share one style, and the row title style is
        /// reused for the column title. Row headings get head, all and tail styles for levels 1 and
        /// 3 but only head and tail for level 2, followed by the grand total row and its head cell.
        /// </summary>
        private void HandleAutoFormatReport1()
        {
            //PageFieldLabels
            Style pageStyle = PivotTableStyle03Helper.CreateStyleReport1Page(Sheets);
            // The same Style object is passed to both page-field handlers.
            HandlePageFieldLabelsStyle(pageStyle);
            HandlePageFieldValuesStyle(pageStyle);

            //RowTitle
            Style rowTitleStyle = PivotTableStyle03Helper.CreateStyleReport1RowTitle(Sheets);
            HandleRowTitleStyle(rowTitleStyle);
            // The column title is styled only when the table has column fields, and reuses the row
            // title style.
            if (m_PivotTable.ColumnFields.Count > 0)
                HandleReportColumnTitleStyle(rowTitleStyle);

            //RightTopCell
            Style rightTopCellStyle = PivotTableStyle03Helper.CreateStyleReport1RightTopCell(Sheets);
            HandleRightTopCellStyle(rightTopCellStyle);

            //RowHeading1Head
            Style rowHeading1HeadStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading1Head(Sheets);
            //RowHeading1All
            Style rowHeading1AllStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading1All(Sheets);
            //RowHeading1Tail
            Style rowHeading1TailStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading1Tail(Sheets);
            //RowHeading2Head
            Style rowHeading2HeadStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading2Head(Sheets);
            //RowHeading2Tail
            Style rowHeading2TailStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading2Tail(Sheets);
            //RowHeading3Head
            Style RowHeading3HeadStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading3Head(Sheets);
            //RowHeading3All
            Style rowHeading3AllStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading3All(Sheets);
            //RowHeading3Tail
            Style rowHeading3TailStyle = PivotTableStyle03Helper.CreateStyleReport1RowHeading3Tail(Sheets);

            // Arguments are head, all and tail for levels 1 to 3, then head and tail for a last
            // level; nulls leave the level 2 all style and both last-level styles unset.
            HandleComplexRowSubHeadingStyle(rowHeading1HeadStyle, rowHeading1AllStyle, rowHeading1TailStyle, rowHeading2HeadStyle, null, rowHeading2TailStyle, RowHeading3HeadStyle, rowHeading3AllStyle, rowHeading3TailStyle, null, null);

            //GrandTotalRow
            Style grandTotalRowStyle = PivotTableStyle03Helper.CreateStyleReport1GrandTotalRow(Sheets);
            HandleGrandTotalRow(grandTotalRowStyle);

            //GrandTotalRowHeadCell
            Style grandTotalRowHeadCellStyle = PivotTableStyle03Helper.CreateStyleReport1GrandTotalRowHeadCell(Sheets);
            // Of the three report handlers in this region, only Report1 also styles the grand
            // total row's head cell.
            HandleGrandTotalRowHeadCell(grandTotalRowHeadCellStyle);
        }

        /// <summary>
        /// Report2 autoformat: a whole-table style is applied first, then page, title, corner, row
        /// subtotal, row heading and grand total row styles.
        /// </summary>
        private void HandleAutoFormatReport2()
        {
            //WholeTable
            Style wholeStyle = PivotTableStyle03Helper.CreateStyleReport2Whole(Sheets);
            // Whole-table styling runs before every other part, so all later parts are applied
            // after it.
            HandleWholeTableStyle(wholeStyle);

            //PageFieldLabels
            Style pageStyle = PivotTableStyle03Helper.CreateStyleReport2Page(Sheets);
            HandlePageFieldLabelsStyle(pageStyle);
            HandlePageFieldValuesStyle(pageStyle);

            //RowTitle
            Style rowTitleStyle = PivotTableStyle03Helper.CreateStyleReport2RowTitle(Sheets);
            HandleRowTitleStyle(rowTitleStyle);

            //RightTopCell
            Style rightTopCellStyle = PivotTableStyle03Helper.CreateStyleReport2RightTopCell(Sheets);
            HandleRightTopCellStyle(rightTopCellStyle);

            //RowSubtotal1
            Style rowSubtotal1Style = PivotTableStyle03Helper.CreateStyleReport1RowSubtotal1(Sheets);
            //RowSubtotal2
            Style rowSubtotal2Style = PivotTableStyle03Helper.CreateStyleReport1RowSubtotal2(Sheets);
            //RowSubtotal3
            Style rowSubtotal3Style = PivotTableStyle03Helper.CreateStyleReport1RowSubtotal3(Sheets);

            //RowSubtotal
            HandleSubTotalRowStyle(rowSubtotal1Style, rowSubtotal2Style, rowSubtotal3Style);

            //RowHeading1
            Style rowHeading1Style = PivotTableStyle03Helper.CreateStyleReport2RowHeading1Head(Sheets);

            //RowHeading2
            Style rowHeading2Style = PivotTableStyle03Helper.CreateStyleReport2RowHeading2Head(Sheets);
            // Levels 2, 3 and the last level each get a separate tail style, while level 1
            // supplies only a head style.
            Style rowHeading2TailStyle = PivotTableStyle03Helper.CreateStyleReport2RowHeading2Tail(Sheets);

            //RowHeading3
            Style rowHeading3Style = PivotTableStyle03Helper.CreateStyleReport2RowHeading3Head(Sheets);
            Style rowHeading3TailStyle = PivotTableStyle03Helper.CreateStyleReport2RowHeading3Tail(Sheets);

            //RowHeadingLast
            Style rowHeadingLastStyle = PivotTableStyle03Helper.CreateStyleReport2RowHeadingLastHead(Sheets);
            Style rowHeadingLastTailStyle = PivotTableStyle03Helper.CreateStyleReport2RowHeadingLastTail(Sheets);

            // The null positions are the all style of every level and the level 1 tail; the
            // last-level head and tail fill the final two arguments.
            HandleComplexRowSubHeadingStyle(rowHeading1Style, null, null, rowHeading2Style, null, rowHeading2TailStyle, rowHeading3Style, null, rowHeading3TailStyle, rowHeadingLastStyle, rowHeadingLastTailStyle);

            //GrandTotalRow
            Style grandTotalRowStyle = PivotTableStyle03Helper.CreateStyleReport2GrandTotalRow(Sheets);
            // Report2 ends with the grand total row and has no grand total head cell step.
            HandleGrandTotalRow(grandTotalRowStyle);
        }

        /// <summary>
        /// Report3 autoformat: the same sequence as Report1 but without a column title or grand
        /// total head cell.
        /// </summary>
        private void HandleAutoFormatReport3()
        {
            //PageFieldLabels
            Style pageStyle = PivotTableStyle03Helper.CreateStyleReport3Page(Sheets);
            HandlePageFieldLabelsStyle(pageStyle);
            HandlePageFieldValuesStyle(pageStyle);

            //RowTitle
            Style rowTitleStyle = PivotTableStyle03Helper.CreateStyleReport3RowTitle(Sheets);
            HandleRowTitleStyle(rowTitleStyle);

            //RightTopCell
            Style rightTopCellStyle = PivotTableStyle03Helper.CreateStyleReport3RightTopCell(Sheets);
            HandleRightTopCellStyle(rightTopCellStyle);

            //RowHeading1
            Style rowHeading1Style = PivotTableStyle03Helper.CreateStyleReport3RowHeading1HeadTail(Sheets);
            // Level 1 has a separate all style in addition to the style it uses for head and tail.
            Style rowHeading1AllStyle = PivotTableStyle03Helper.CreateStyleReport3RowHeading1All(Sheets);

            //RowHeading2
            Style rowHeading2Style = PivotTableStyle03Helper.CreateStyleReport3RowHeading2HeadTail(Sheets);

            //RowHeading3
            Style rowHeading3Style = PivotTableStyle03Helper.CreateStyleReport3RowHeading3Head(Sheets);
            Style rowHeading3AllStyle = PivotTableStyle03Helper.CreateStyleReport3RowHeading3All(Sheets);
            Style rowHeading3TailStyle = PivotTableStyle03Helper.CreateStyleReport3RowHeading3Tail(Sheets);

            // rowHeading1Style and rowHeading2Style each serve as both head and tail, level 2 has
            // no all style, and no last-level styles are passed.
            HandleComplexRowSubHeadingStyle(rowHeading1Style, rowHeading1AllStyle, rowHeading1Style, rowHeading2Style, null, rowHeading2Style, rowHeading3Style, rowHeading3AllStyle, rowHeading3TailStyle, null, null);

            //GrandTotalRow
            Style grandTotalRowStyle = PivotTableStyle03Helper.CreateStyleReport3GrandTotalRow(Sheets);
            // Report3 ends with the grand total row only.
            HandleGrandTotalRow(grandTotalRowStyle);
        }

        #endregion

        #endregion
    }
}
