/*
 * Computes one pivot table's layout, values and styles and writes them into the worksheet that
 * hosts it. The constructor fixes field counts and layout flags. CalculateData clears the old
 * area, filters cache records into _c8, builds one item tree per axis, flattens each tree into
 * PivotLine lists, sizes the table and writes page, header and data cells. Values are aggregated
 * into _data, one cell per row line and column line, and then written either unchanged or by a
 * show-values-as routine that only reads _data. CalculateRanges and CalculateStyles reuse this
 * pipeline to resize or restyle only, and DoAfterCalculating releases per-run state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// Aspose.Cells.Pivot.PivotCalculator封装了透视表的核心算法
    /// 该类提供了透视表布局计算，数据统计，格式设定，排序，分组，筛选，
    /// 公式计算的相关功能
    /// </summary>
    internal class PivotCalculator
    {

        #region private and internal fields
        /// <summary>
        /// The table being laid out. The constructor takes cells, sheet, sheets and book from its
        /// worksheet, so every write in this class lands on the sheet that hosts the table. The
        /// table's _row, _column, _lastRow and _lastColumn bounds are both read and rewritten here,
        /// by GetPageArea and CreateRanges.
        /// </summary>
        [CXXRawPointerMember]internal PivotTable m_PivotTable;
        [CXXRawPointerMember]internal Cells cells;
        [CXXRawPointerMember]internal Worksheet sheet;
        [CXXRawPointerMember]internal WorksheetCollection sheets;
        [CXXRawPointerMember]internal Workbook book;
        /// <summary>
        /// Roots of the item trees built by CreateRootNodes. Each child level holds the visible
        /// items of the next field in RowFields or ColumnFields, with the records under each item.
        /// CreateSxLis walks these trees to produce the lines. A root stays null when its axis has
        /// no fields.
        /// </summary>
        internal PivotItemNode RowRootNode;
        internal PivotItemNode ColumnRootNode;
        //Detail Data
        internal List<RowDataNode> _c8;
        /// <summary>
        /// Pairs of [source field index, item index], one per page field with a current item. A
        /// cache record is dropped when its value at that field is present and has a different
        /// index; null means no page filtering.
        /// </summary>
        internal int[][] _pageCondition;
        /// <summary>
        /// Per-cache-field flags from GetFieldGatheredFlag, passed to GetNumbericList when values
        /// are aggregated. Its length also sizes the hidden-item table, and SortFieldsSelf does
        /// nothing while it is null.
        /// </summary>
        bool[] Flags;
        /// <summary>
        /// Context read by formula callbacks (GetValueInCalculatedField, GetValueInCalculatedItem):
        /// records, row and column offsets, data field and calculated-item kind of the cell being
        /// evaluated. SetPivotCalcCache installs a new context and returns the previous one, which
        /// callers put back after evaluating.
        /// </summary>
        internal PivotCalcCache _CacheCalc;
        //
        [CXXRawPointerMember]
        private FormulaCalcRelInfo relInfo;
        /// <summary>
        /// Chooses the tabular header layout. InitTable leaves it false only outside Classic
        /// auto-format, when there are no column fields under Table format with row and data
        /// fields, or when the single column field is the multi-data field with the values row
        /// hidden. When false, CreateColumnHeader writes the data-field names in one row instead of
        /// walking column lines.
        /// </summary>
        internal bool IsTable = false;
        /// <summary>
        /// True when no row, column or data field exists. CreateRanges then gives a fixed size and
        /// CalculateData draws only a border instead of writing data.
        /// </summary>
        internal bool IsEmptyTable = false;
        /// <summary>
        /// Starts true for a non-empty table and is cleared when there are no data fields and
        /// DisplayImmediateItems is off. CreateTableData then skips the row and column header
        /// items.
        /// </summary>
        internal bool HasHeaderData = false;
        /// <summary>
        /// Cells above the table reserved for page-field captions and selections, computed once by
        /// GetPageArea. ClearDataAndStyle clears it, CleanPivotTableStyle resets its styles and
        /// GetPageNameValueCell addresses it.
        /// </summary>
        internal CellArea pageArea;
        /// <summary>
        /// The table's area before this calculation. ClearRebundantMergeCells drops merges touching
        /// either this area or the new one, so a table that shrank loses its old merges too.
        /// </summary>
        internal CellArea OrgArea;

        /// <summary>
        /// Position of each base field within its axis, indexed by base field index.
        /// GetValueInCalculatedItem uses it to find which slot of a line to replace with the
        /// operand's item.
        /// </summary>
        private int[] FieldPosInRegion;

        // 采用常规的线性逻辑结构来进行布局填充的时候，用来表示对应该筛选字段名称跨越的列数。
        private int[] CompactFieldCount;


        /// <summary>
        /// Centred, wrapped style and its flag for merged label ranges. InitMergeStye builds them
        /// only when MergeLabels is on, and both Merge callers run only in that case.
        /// </summary>
        private Style mergedStyle;
        private StyleFlag mergedStyleFlag;

        /// <summary>
        /// Axis (row or column) that holds the data field when it sits on an axis, or Undefined;
        /// multiDataLevel is that field's position within the axis, or -1. Grand-total indexing,
        /// SelectC8 and header writing treat that level specially because it names a data field,
        /// not an item.
        /// </summary>
        internal PivotFieldType multiDataType = PivotFieldType.Undefined;
        internal int multiDataLevel = -1;

        /// <summary>
        /// Aggregated value for each pair of row line and column line, sized in CreateSxLiRecords.
        /// CreateRowData fills it; the show-values-as routines read it and write cells but never
        /// change it.
        /// </summary>
        IFormulaCalcNode[,] _data;

        /// <summary>
        /// True when a row field has a visible calculated item or a column field has any calculated
        /// item. It forces automatic subtotals in AddSubtotals and makes CalculateCell sum detail
        /// values from _data for subtotal cells.
        /// </summary>
        private bool hasPivotCacluateItem = false;
        private bool hasRowCalculatedItem = false;
        private bool hasColumnCalculatedItem = false;
        /// <summary>
        /// Highest row field index with a visible calculated item (rows are scanned from the last
        /// field backward) and lowest column field index with one (columns scanned forward).
        /// CreateNodes forces ShowAllItems on the levels above these.
        /// </summary>
        private int LastRowFieldWithCalculatedItem = -1;
        private int LastColumnFieldWithCalculatedItem = -1;

        /// <summary>
        /// The list AddSxLi appends to. CreateSxLiRecords points it at a new row list, then at a
        /// new column list, before each CreateSxLis pass.
        /// </summary>
        private List<PivotLine> currentSxLis;
        /// <summary>
        /// Flattened row and column lines; line r of the row list is sheet row firstDataRow + r,
        /// and line c of the column list is sheet column firstDataCol + c. The same lists are
        /// stored on the table as _rowSxLi and _columnSxLi.
        /// </summary>
        internal List<PivotLine> rowSxLiNodes;
        internal List<PivotLine> columnSxLiNodes;

        /// <summary>
        /// Memo for GetIndexResultOfGroup: per source field, per group item, the cache-item indexes
        /// in that group. DoAfterCalculating drops it.
        /// </summary>
        private IntArrayList[][] _groupCacheIndexes;
        /// <summary>
        /// Item order per axis level for fields sorted by their own values, from SortFieldSelf.
        /// CreateNodes visits items in this order when an entry exists, so children are created
        /// already sorted.
        /// </summary>
        internal int[][] _sortColumnSelfs;
        internal int[][] _sortRowSelfs;

        /// <summary>
        /// Sheet columns taken by row labels. It starts at 1 and InitTable adds one for each row
        /// field except the last that does not share a column with its successor; firstDataCol is
        /// _column plus this count. E.g. three tabular row fields give 3, three compact outline
        /// fields give 1, and a few no-row-field layouts set it to 0.
        /// </summary>
        private int rowRangeCount = 1;
        internal int rowFieldsCount = 0;
        internal int columnFieldsCount = 0;
        internal int dataFieldsCount = 0;
        internal int pageFieldsCount = 0;

        /// <summary>
        /// Display strings replaced in InitTable by the workbook's globalization settings: blank
        /// item text, row and column label captions, the All text for page fields, the
        /// multiple-items text and the total prefix.
        /// </summary>
        private string blankValue = "(blank)";
        private string rowLabelsValue = "";
        private string columnLabelsValue = "";
        private string allNameValue = "";
        private string multipleItemsValue = "";
        private string totalName = "";


        /// <summary>
        /// Set to the table's worksheet only while CalculateData runs. GetPivotFieldsUsedBySlicer
        /// then looks at that sheet's slicers; at other times it scans the workbook's slicer
        /// caches.
        /// </summary>
        [CXXRawPointerMember]
        internal Worksheet currSheetWithSlicers = null;
        #endregion


        #region PivotCalculator
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="pivotTable">
        /// 透视表对象
        /// </param>
        internal PivotCalculator(PivotTable pivotTable)
        {
            // The constructor runs InitTable once, so counts, layout flags and the page area are
            // taken from the table at this point and are not read again by later calls on this
            // instance.
            _CacheCalc = new PivotCalcCache();
            m_PivotTable = pivotTable;

            sheet = m_PivotTable.Worksheet;
            sheets = sheet.Sheets;
            cells = sheet.Cells;
            book = sheet.InnerWorkbook;
            InitTable();
        }
        #endregion
        #region InitTable

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitTable()
        {
            // The area before recalculation is kept so merges from a shrinking table can still be
            // found and removed.
            OrgArea = CellArea.CreateCellArea(
             m_PivotTable._row, m_PivotTable._column,
             m_PivotTable._lastRow, m_PivotTable._lastColumn);

            // Localised captions. A grand-total name other than the default English text replaces
            // the table's GrandTotalName; the default leaves the table's own name in place.
            GlobalizationSettings set = book.Settings.GlobalizationSettings;
            this.blankValue = set.GetEmptyDataName();//传入的是blank
            this.rowLabelsValue = set.GetRowLabelsNameOfPivotTable();
            this.columnLabelsValue = set.GetColumnLabelsOfPivotTable();
            this.allNameValue = set.GetAllName();
            this.multipleItemsValue = set.GetMultipleItemsName();
            string grandTotal = set.GetPivotGrandTotalName();
            if (!"Grand Total".Equals(grandTotal))
            {
                m_PivotTable.GrandTotalName = grandTotal;
            }
            this.totalName = set.GetPivotTotalName();

            // Later methods use these stored counts rather than the collections, so the table's
            // fields must not change while a calculation runs.
            rowFieldsCount = m_PivotTable.RowFields.Count;
            columnFieldsCount = m_PivotTable.ColumnFields.Count;

            dataFieldsCount = m_PivotTable.DataFields.Count;
            pageFieldsCount = m_PivotTable.PageFields.Count;

            // FieldPosInRegion is indexed by base field; InitFieldPos then copies each base
            // field's Position into InnerPositionInRegion.
            FieldPosInRegion = new int[m_PivotTable.BaseFields.Count];
            for (int i = 0; i < FieldPosInRegion.Length; i++)
            {
                FieldPosInRegion[i] = m_PivotTable.BaseFields[i].Position;
            }
            InitFieldPos(m_PivotTable);



            // The wrap count is clamped to the number of page fields, and zero becomes the field
            // count. The page grid then has i full groups plus one partial group when flag is set.
            // E.g. 5 page fields with wrap 2 give i = 2 and flag true, so DownThenOver uses 3
            // column groups of 2 rows and OverThenDown uses 3 rows of 2 fields.
            m_PivotTable.PageFieldWrapCount = Math.Min(pageFieldsCount,
                m_PivotTable.PageFieldWrapCount);
            if (pageFieldsCount > 0)
            {
                //相关分页域的布局
                if (m_PivotTable.PageFieldWrapCount == 0)
                {
                    // 若分页域个数为0的话
                    m_PivotTable.PageFieldWrapCount = pageFieldsCount;
                }
                // 提前记录要写入筛选字段名的单元区域
                bool flag = pageFieldsCount % m_PivotTable.PageFieldWrapCount != 0;
                // flag 用于判定是否有超过字段排序的数量的筛选字段存在
                int i = pageFieldsCount / m_PivotTable.PageFieldWrapCount;

                if (m_PivotTable.PageFieldOrder == PrintOrderType.DownThenOver)
                {
                    m_PivotTable.colPageCount = i + (flag ? 1 : 0);
                    m_PivotTable.rowPageCount = m_PivotTable.PageFieldWrapCount;
                }
                else
                {
                    m_PivotTable.rowPageCount = i + (flag ? 1 : 0);
                    m_PivotTable.colPageCount = m_PivotTable.PageFieldWrapCount;
                }
            }

            // GetPageArea may move the table's start row down when there is no room above it for
            // the page fields.
            pageArea = GetPageArea(m_PivotTable, pageFieldsCount);

            // With no fields on any axis the table is empty, and the header, calculated-item and
            // compact setup below is skipped, so CompactFieldCount stays null.
            if (columnFieldsCount == 0 
                && rowFieldsCount == 0 
                && dataFieldsCount == 0)
            {
                IsEmptyTable = true;
                IsTable = true;
            }
            else
            {
                HasHeaderData = true;
                if (dataFieldsCount == 0 && !m_PivotTable.DisplayImmediateItems)
                {
                    HasHeaderData = false;
                }
                // Classic auto-format always uses the tabular header layout. Other formats fall
                // back to the non-table layout only in the two cases tested here; every other
                // combination is tabular.
                if (m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Classic)
                {
                    IsTable = true;
                }
                else
                {

                    if (columnFieldsCount == 0)
                    {
                        if (m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Table 
                            && rowFieldsCount != 0 && dataFieldsCount != 0)
                        {
                        }
                        else
                        {
                            IsTable = true;
                        }
                    }
                    else if (columnFieldsCount == 1)
                    {
                        if (dataFieldsCount > 1 
                            && m_PivotTable.DataField == m_PivotTable.ColumnFields[0] 
                            && !m_PivotTable.ShowValuesRow)
                        {
                            IsTable = false;
                        }
                        else
                        {
                            IsTable = true;
                        }
                    }
                    else
                    {
                        IsTable = true;
                    }
                }


                // The data field's axis and position are recorded so SelectC8, CreateSxLis, the
                // grand-total index arithmetic and the header writers can recognise its level.
                if (m_PivotTable._dataPivotField != null)
                {
                    m_PivotTable._dataPivotField.InnerPositionInRegion 
                        = m_PivotTable._dataPivotField.Position; 
                    multiDataType = m_PivotTable._dataPivotField._fieldType;
                    multiDataLevel = m_PivotTable._dataPivotField.InnerPositionInRegion;
                }


                // Calculated items are looked for only when the cache has formulas. Rows are
                // scanned from the last field backward and columns from the first forward, each
                // stopping at the first field that has one.
                if (m_PivotTable._pivotCache != null && 
                    m_PivotTable._pivotCache.PivotFormulas != null &&
                    m_PivotTable._pivotCache.PivotFormulas.Count != 0)
                {
                    int count = -1;

                    for (int i = rowFieldsCount - 1; i >= 0; i--)
                    {
                        PivotField field = m_PivotTable.RowFields[i];
                        count = field.PivotItems.Count;
                        for (int c = 0; c < count; c++)
                        {
                            PivotItem current = field.PivotItems[c];
                            if (current.IsCalculatedItem && !current.IsHidden)
                            {
                                LastRowFieldWithCalculatedItem = i;
                                hasRowCalculatedItem = true;
                                break;
                            }
                        }

                        if (hasRowCalculatedItem)
                        {
                            break;
                        }
                    }

                    // Unlike the row scan, hidden calculated items on column fields also count
                    // here.
                    for (int i = 0; i < columnFieldsCount; i++)
                    {
                        PivotField field = m_PivotTable.ColumnFields[i];
                        count = field.PivotItems.Count;

                        for (int c = 0; c < count; c++)
                        {
                            PivotItem current = field.PivotItems[c];
                            if (current.IsCalculatedItem)
                            {
                                LastColumnFieldWithCalculatedItem = i;
                                hasColumnCalculatedItem = true;//含有计算项
                                break;
                            }
                        }

                        if (hasColumnCalculatedItem)
                        {
                            break;
                        }
                    }

                    if (hasRowCalculatedItem || hasColumnCalculatedItem)
                        hasPivotCacluateItem = true;
                }


                // Each row field except the last adds a label column unless it is in compact
                // outline form, in which case it shares the next field's column. The data field
                // adds one unless the table is both compact and outline for data.
                for (int i = 0; i < rowFieldsCount; i++)
                {
                    PivotField field = m_PivotTable.RowFields[i];
                    if ((field.ShowInOutlineForm && field.ShowCompact) || field.IsPivotDataField)
                    {
                        if (field.IsPivotDataField)
                        {
                            if (m_PivotTable.IsCompactData && m_PivotTable.IsOutlineData)
                            {
                            }
                            else if (i != rowFieldsCount - 1)
                            {
                                rowRangeCount++;
                            }
                        }
                    }
                    else if (i != rowFieldsCount - 1)
                    {
                        rowRangeCount++;
                    }
                }
                // With grid drop zones off and Is2007Process set, a table with no row fields and
                // either no data fields or no column fields needs no row-label column, so
                // rowRangeCount drops to 0.
                if (!m_PivotTable.GridDropZonesWorks)
                {
                    //when row is empty, and row range count is 1, and some field which increases row range 
                    //is transferred from row to column, then the row range should be removed 
                    if (rowFieldsCount == 0 
                        && book.Is2007Process
                        && rowRangeCount == 1 
                        && (dataFieldsCount == 0 || columnFieldsCount == 0))
                    {
                        rowRangeCount = 0;
                    }
                }

                // The merge style has to exist before any label merge; it is built only when
                // merging can happen.
                if (m_PivotTable.MergeLabels)
                {
                    InitMergeStye();
                }
                // CompactFieldCount[i] counts the columns saved before row field i; field i writes
                // its labels in column firstColumn + i - CompactFieldCount[i].
                this.CompactFieldCount = new int[m_PivotTable.RowFields.Count];
                InitCompactFieldCount(m_PivotTable.RowFields, this.CompactFieldCount);
            }
        }
        /// <summary>
        /// Computes the page-field block above the table; in both orders it ends two rows above
        /// _row. DownThenOver stacks PageFieldWrapCount fields per group of three columns, caption
        /// and value in the first two; OverThenDown puts PageFieldWrapCount fields side by side on
        /// each row. An area with no page fields stays default.
        /// </summary>
        internal static CellArea GetPageArea(
            PivotTable m_PivotTable, int pageFieldsCount)
        {
            CellArea area = new CellArea();
            if (pageFieldsCount > 0)
            {
                // 提前记录要写入筛选字段名的单元区域
                bool flag = pageFieldsCount % m_PivotTable.PageFieldWrapCount != 0;
                // flag 用于判定是否有超过字段排序的数量的筛选字段存在
                int i = pageFieldsCount / m_PivotTable.PageFieldWrapCount;
                if (m_PivotTable.PageFieldOrder == PrintOrderType.DownThenOver)
                {
                    area.StartRow = m_PivotTable._row
                        - m_PivotTable.PageFieldWrapCount - 1;
                    // If the block would start above row 0, the table's own start row is pushed
                    // down to PageFieldWrapCount + 1 to make room, changing _row for everything
                    // computed afterwards.
                    if (area.StartRow < 0)
                    {
                        m_PivotTable._row = m_PivotTable.PageFieldWrapCount + 1;
                        area.StartRow = 0;
                    }
                    area.EndRow = m_PivotTable._row - 1
                        - 1;
                    area.StartColumn = m_PivotTable._column;
                    // With more than one group, or one full group plus a partial one, the block
                    // spans every group. E.g. _column 0, i = 2: without a partial group the last
                    // value column is 0 + 2 + 3 - 1 = 4; with one it is 0 + 2 + 3 + 2 = 7,
                    // covering groups at columns 0, 3 and 6.
                    if (i > 1 || (i == 1 & flag))
                    {
                        area.EndColumn = m_PivotTable._column + 2 + (i - 1) * 3;
                        area.EndColumn = area.EndColumn + (flag ? 2 : -1);
                    }
                    else
                    {
                        area.EndColumn = m_PivotTable._column + 1;
                    }
                }
                else
                {
                    // OverThenDown uses one row per full line plus one for a partial line. E.g.
                    // _row 10, wrap 2, 5 fields: i = 2, flag true, StartRow 10 - 1 - 2 - 1 = 6,
                    // EndRow 8, and EndColumn = _column + 2 + 3 - 1 = _column + 4.
                    area.StartRow = m_PivotTable._row - 1 - i;
                    area.StartRow = area.StartRow + (flag ? -1 : 0);
                    area.EndRow = m_PivotTable._row - 1 - 1;
                    area.StartColumn = m_PivotTable._column;
                    area.EndColumn = m_PivotTable._column + 2
                        + (m_PivotTable.PageFieldWrapCount
                        - 1) * 3 - 1;
                }
            }
            return area;
        }
        #endregion

        /// <summary>
        /// Resets each base field's InnerPositionInRegion to its Position; CreateSxLis compares
        /// these positions when deciding whether an item gets subtotal lines.
        /// </summary>
        internal static void InitFieldPos(PivotTable pt)
        {
            for (int count = pt.BaseFields.Count, i = 0; i < count; i++)
            {
                PivotField field = pt.BaseFields[i];
                field.InnerPositionInRegion = field.Position;
            }
        }

        /// <summary>
        /// Adds one filter per field of the line under a data-area cell, so the pivot area refers
        /// to that cell. The line is looked up by the cell's distance from firstDataRow or
        /// firstDataCol on the chosen axis. Fields without a source field add no filter. A filter
        /// records the item index of its level, or marks the row or column grand as included when
        /// the line is a grand line.
        /// </summary>
        internal static void SelectPivotArea(PivotArea pivotArea, PivotAreaFilterCollection filters,
            PivotTable pt, int rowIndex, int columnIndex, PivotFieldType type, bool checkLabels)
        {
            PivotLine line = null;
            PivotFieldCollection fields = null;
            if (type == PivotFieldType.Row)
            {
                List<PivotLine> lines = pt._rowSxLi;
                fields = pt.RowFields;
                line = lines[rowIndex - pt.firstDataRow];
            }
            else
            {
                List<PivotLine> lines = pt._columnSxLi;
                fields = pt.ColumnFields;
                line = lines[columnIndex - pt.firstDataCol];
            }
            int count = line.ItemCount;
            for (int i = 0; i < count; i++)
            {
                PivotField field = fields[i];
                if (field._sourceField == null)
                {
                    continue;
                }
                int fieldIndex = field._sourceField._IndexInSourceFields;
                int itemIndex = line[i];
                PivotAreaFilter filter = new PivotAreaFilter();
                filter.Selected = false;
                filter.BaseFieldIndex = (ushort)fieldIndex;
                filters.Add(filter);
                if (line.IsGrand)
                {
                    if (type == PivotFieldType.Row)
                    {
                        pivotArea.IsRowGrandIncluded = true;
                    }
                    else
                    {
                        pivotArea.IsColumnGrandIncluded = true;
                    }
                }
                else
                {
                    filter.ItemIndexes = new IntArrayList(itemIndex);
                    filter.ItemIndexes.Add(itemIndex);
                    // The filter of the last item of a line that ends before the axis' last field
                    // also records the field's subtotal type shifted left one bit, with bit 0 set
                    // for a data field; e.g. type 2 on a non-data field gives 4.
                    if (i == count - 1 && (fields.Count == 0 || i != fields.Count - 1))
                    {
                        filter._subtotalsSet = (ushort)(field._sxVd._subtotalType << 1 | (field.IsData ? 1 : 0));
                    }
                }
            }
        }

        /// <summary>
        /// Style work is delegated to a PivotStyleCalculator that reads this calculator's state; a
        /// new one is created for each call.
        /// </summary>
        internal void FormatAll(Style style)
        {
            PivotStyleCalculator styleCal = new PivotStyleCalculator(this);
            styleCal.FormatAll(style);
        }

        internal void Format(int rowIndex, int columnIndex, Style style)
        {
            PivotStyleCalculator styleCal = new PivotStyleCalculator(this);
            styleCal.Format(rowIndex, columnIndex, style);
        }

        internal void FormatRow(int rowIndex, Style style)
        {
            PivotStyleCalculator styleCal = new PivotStyleCalculator(this);
            styleCal.FormatRow(rowIndex, style);
        }

        /// <summary>
        /// Order matters: the page condition must exist before GetPivotCacheRecords filters records
        /// into _c8, self-sort orders before CreateRootNodes visits items, and the trees before
        /// CreateSxLiRecords flattens them and sizes _data. The -1 makes GetPageCondition count
        /// page fields with a current item itself.
        /// </summary>
        internal void InitNodes(FormulaCalcRelInfo relInfo)
        {
            _pageCondition = GetPageCondition(-1);
            GetPivotCacheRecords();
            SortFieldsSelf();
            CreateRootNodes(relInfo);
            CreateSxLiRecords(relInfo);
        }

        #region SetEmptyTableStyle

        /// <summary>
        /// 当透视表为空表时，设定表格样式
        /// </summary>
        private void SetEmptyTableStyle()
        {
            //find head & down border's cells
            Cell cell = null;

            // Draws a thin black box around the empty table: left and right edges on inner rows,
            // top and bottom edges on inner columns, each with its own one-sided style.
            Style leftBorderStyle = new Style(this.sheets);
            leftBorderStyle.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
            for (int i = m_PivotTable._row + 1; i < m_PivotTable._lastRow; i++)
            {
                cell = cells.GetCell(i, m_PivotTable._column, false);
                cell.SetReadStyle(leftBorderStyle);
            }

            Style rightBorderStyle = new Style(this.sheets);
            rightBorderStyle.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
            for (int i = m_PivotTable._row + 1; i < m_PivotTable._lastRow; i++)
            {
                cell = cells.GetCell(i, m_PivotTable._lastColumn, false);
                cell.SetReadStyle(rightBorderStyle);
            }

            Style topBorderStyle = new Style(this.sheets);
            topBorderStyle.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
            for (int i = m_PivotTable._column + 1; i < m_PivotTable._lastColumn; i++)
            {
                cell = cells.GetCell(m_PivotTable._row, i, false);
                cell.SetReadStyle(topBorderStyle);
            }

            Style bottomBorderStyle = new Style(this.sheets);
            bottomBorderStyle.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
            for (int i = m_PivotTable._column + 1; i < m_PivotTable._lastColumn; i++)
            {
                cell = cells.GetCell(m_PivotTable._lastRow, i, false);
                cell.SetReadStyle(bottomBorderStyle);
            }

            // The four corners are written last, each with a style carrying both of its sides.
            cell = cells.GetCell(m_PivotTable._row, m_PivotTable._column, false);
            Style style = new Style(this.sheets);
            style.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
            style.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
            cell.SetReadStyle(style);

            cell = cells.GetCell(m_PivotTable._row, m_PivotTable._lastColumn, false);
            style = new Style(this.sheets);
            style.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
            style.SetBorder(BorderType.TopBorder, CellBorderType.Thin, Color.Black);
            cell.SetReadStyle(style);

            cell = cells.GetCell(m_PivotTable._lastRow, m_PivotTable._column, false);
            style = new Style(this.sheets);
            style.SetBorder(BorderType.LeftBorder, CellBorderType.Thin, Color.Black);
            style.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
            cell.SetReadStyle(style);

            cell = cells.GetCell(m_PivotTable._lastRow, m_PivotTable._lastColumn, false);
            style = new Style(this.sheets);
            style.SetBorder(BorderType.RightBorder, CellBorderType.Thin, Color.Black);
            style.SetBorder(BorderType.BottomBorder, CellBorderType.Thin, Color.Black);
            cell.SetReadStyle(style);
        }
        #endregion

        /// <summary>
        /// Clears values in the page area, when page fields exist, and in the table's current
        /// bounds, then drops the main and page style grids and the style list so they are built
        /// again for the new layout.
        /// </summary>
        internal static void ClearDataAndStyle(
            PivotTable m_PivotTable, Cells cells,
            int pageFieldsCount, CellArea pageArea)
        {
            // 需要清空的全部区域
            int startRow = m_PivotTable._row;
            int startColumn = m_PivotTable._column;
            int endRow = m_PivotTable._lastRow;
            int endColumn = m_PivotTable._lastColumn;
            if (pageFieldsCount > 0)
            {
                cells.ClearRangeData(pageArea.StartRow, pageArea.StartColumn,
                    pageArea.EndRow, pageArea.EndColumn);
            }
            cells.ClearRangeData(startRow, startColumn, endRow, endColumn);

            m_PivotTable._mainStyleCache = null;
            m_PivotTable._pageStyleCache = null;
            m_PivotTable.pivotStyles = null;
        }

        /// <summary>
        /// Full recalculation: clear, build nodes and lines, size, remove stale merges, then style
        /// and write page cells, headers and data, apply stored formats and conditional formats,
        /// auto-fit, and release per-run state.
        /// </summary>
        [JavaThrows(false)]
        internal void CalculateData(FormulaCalcRelInfo relInfo)
        {

            this.relInfo = relInfo;

            // When the PivotCache is invalid, nothing to do.
            PivotCacheRecordCollection record 
                = m_PivotTable._pivotCache.PivotCacheRecords;
            // A cache without records returns before anything is cleared, leaving the previous
            // content and styles in place.
            if (record == null || record.Count == 0)
            {
                return;
            }

            currSheetWithSlicers = m_PivotTable.Worksheet;
            // Clearing uses the bounds held before CreateRanges computes the new ones.
            ClearDataAndStyle(m_PivotTable, cells, pageFieldsCount, pageArea);

            //Calculate row and column node
            InitNodes(relInfo);

            //create ranges of table
            CreateRanges();

            // clear cells included by redundant merge area
            ClearRebundantMergeCells();


            if (!IsEmptyTable)
            {
                //center alignment, border, displays far left against the cells border
                PivotStyleCalculator styleCal = new PivotStyleCalculator(this);
                styleCal.CreateRowColumnStyleProp();
                styleCal.CreateStyle();


                //The page of table
                CreatePageData();

                //Caculate data of table
                CreateTableData(relInfo);

                //set the styles cached 
                styleCal.CreateFormats();

                // Formats and Conditional Format Calculate
                styleCal.CreateConditionalFormats();

                m_PivotTable.HasCalculateStyle = true;
            }
            else
            {
                // An empty table gets only its border; no page, header or data cell is written.
                SetEmptyTableStyle();
            }
            currSheetWithSlicers = null;


            try
            {
                // Auto-fit runs only for auto-format tables spanning fewer than 20000 rows and
                // ignores hidden rows; any exception it throws is swallowed so the calculation
                // still completes.
                if (m_PivotTable.IsAutoFormat && m_PivotTable._lastRow - m_PivotTable._row < 20000)
                {
                    AutoFitterOptions option = new AutoFitterOptions();
                    option.IgnoreHidden = true;
                    sheet.AutoFitColumns(m_PivotTable._row, m_PivotTable._column, m_PivotTable._lastRow, m_PivotTable._lastColumn, option);
                }
            }
            catch (Exception)
            { }

            // Runs on every path past the record check, so lines kept on the table do not hold
            // records between runs.
            this.DoAfterCalculating();
        }

        /// <summary>
        /// Unregisters the calculator from the formula cache and drops the group-index memo, each
        /// line's record list and calculated-item marks; the lines themselves stay on the table for
        /// later lookups such as SelectPivotArea.
        /// </summary>
        internal void DoAfterCalculating()
        {
            if (relInfo != null)
            {
                relInfo.Cache.PivotCalculator = null;
                relInfo = null;
            }
            _groupCacheIndexes = null;

            if (rowSxLiNodes != null)
            {
                foreach (var pivotLine in rowSxLiNodes)
                {
                    pivotLine.C8Records = null;
                    pivotLine.calculatedItem = null;
                    pivotLine.flagOfCalItem = false;
                }
            }
            if (columnSxLiNodes != null)
            {
                foreach (var pivotLine in columnSxLiNodes)
                {
                    pivotLine.C8Records = null;
                    pivotLine.calculatedItem = null;
                    pivotLine.flagOfCalItem = false;
                }
            }
        }
        /// <summary>
        /// Recomputes only the layout: nodes, lines and new bounds, then clears value and style
        /// from cells of the old area outside the new bounds. It writes no values and no styles
        /// inside the table.
        /// </summary>
        internal void CalculateRanges(FormulaCalcRelInfo relInfo)
        {
            this.relInfo = relInfo;

            // When the PivotCache is invalid, nothing to do.
            PivotCacheRecordCollection record
                = m_PivotTable._pivotCache.PivotCacheRecords;
            // Only a null record collection stops here; unlike CalculateData, an empty one still
            // lays out.
            if (record == null)
            {
                return;
            }



            //Calculate row and column node
            InitNodes(relInfo);

            // The previous bounds are captured before CreateRanges overwrites _lastRow and
            // _lastColumn.
            int preLastRow = m_PivotTable._lastRow;
            int preLastCol = m_PivotTable._lastColumn;


            //create ranges of table
            CreateRanges();

            this.ClearRedundantDataAndStyle(preLastRow, preLastCol);
            DoAfterCalculating();
        }

        /// <summary>
        /// 由于透视表行列发生变化后，会覆盖之前的区
        /// 因此超出新分配区域的部分应当予以清空
        /// </summary>
        private void ClearRedundantDataAndStyle(int preLastRow, int preLastCol)
        {
            // Nothing is cleared when the table did not shrink in either direction. Otherwise
            // every cell of the old rectangle lying below the new last row or right of the new
            // last column gets the default style index and loses its value. E.g. old last row 20
            // and new last row 15 clear rows 16 to 20 across the old width.
            if (preLastRow <= m_PivotTable._lastRow && preLastCol <= m_PivotTable._lastColumn)
            {
                return;
            }
            //只清空样式与值
            int styleIndex = sheets.StylePool.FindXFIndex(new Style(this.sheets));
            // The default style's pool index is looked up once for all cleared cells.
            for (int i = m_PivotTable._row; i <= preLastRow; i++)
            {
                for (int j = m_PivotTable._column; j <= preLastCol; j++)
                {
                    if (i > m_PivotTable._lastRow || j > m_PivotTable._lastColumn)
                    {
                        Cell cell = cells.GetCell(i, j, false);
                        cell.XFIndexRead = styleIndex;
                        cell.ClearValue();
                    }
                }
            }

        }

        /// <summary>
        /// XF index -1 and 15 count as unstyled, so CleanPivotTableStyle skips those cells instead
        /// of creating or rewriting them.
        /// </summary>
        private bool hasStyle(int row, int column)
        {
            int styleIndex = cells.GetCellXFIndex(row, column);
            if (styleIndex == -1 || styleIndex == 15)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the table area and the page cells to the default style before restyling; the
        /// style caches are dropped first. With keepDateFormat, cells whose style has a number or
        /// custom format are left alone.
        /// </summary>
        private void CleanPivotTableStyle(bool keepDateFormat)
        {
            m_PivotTable._mainStyleCache = null;
            m_PivotTable._pageStyleCache = null;
            m_PivotTable.pivotStyles = null;
            int styleIndex = sheets.StylePool.FindXFIndex(new Style(this.sheets));
            for (int i = m_PivotTable._row; i <= m_PivotTable._lastRow; i++)
            {
                for (int j = m_PivotTable._column; j <= m_PivotTable._lastColumn; j++)
                {
                    if (!hasStyle(i, j))
                    {
                        continue;
                    }
                    Cell cell = cells.GetCell(i, j, false);
                    RestCellStyle(styleIndex, cell, keepDateFormat);
                }
            }
            //set the default style of page area
            if (pageFieldsCount > 0)
            {
                // Page cells are visited in the same order GetPageNameValueCell uses, caption and
                // value cell per field, three columns per group, stopping after pageFieldsCount
                // fields.
                int count = 0;
                Cell cell = null;
                if (m_PivotTable.PageFieldOrder == PrintOrderType.DownThenOver)
                {
                    for (int i = pageArea.StartColumn; i <= pageArea.EndColumn && count < pageFieldsCount; i += 3)
                    {
                        for (int j = pageArea.StartRow; j <= pageArea.EndRow && count < pageFieldsCount; j++)
                        {
                            cell = cells.GetCell(j, i, false);
                            RestCellStyle(styleIndex, cell, keepDateFormat);
                            cell = cells.GetCell(j, i + 1, false);
                            RestCellStyle(styleIndex, cell, keepDateFormat);
                            count++;
                        }
                    }
                }
                else
                {
                    for (int j = pageArea.StartRow; j <= pageArea.EndRow && count < pageFieldsCount; j++)
                    {
                        for (int i = pageArea.StartColumn; i <= pageArea.EndColumn && count < pageFieldsCount; i += 3)
                        {
                            cell = cells.GetCell(j, i, false);
                            RestCellStyle(styleIndex, cell, keepDateFormat);
                            cell = cells.GetCell(j, i + 1, false);
                            RestCellStyle(styleIndex, cell, keepDateFormat);
                            count++;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// With keepDateFormat only cells whose style has number 0 and no custom format are reset,
        /// so values already shown with a format keep it.
        /// </summary>
        private static void RestCellStyle(int index, Cell cell, bool keepDateFormat)
        {
            if (keepDateFormat)
            {
                Style style = cell.GetStyle();
                int number = style.Number;
                string custom = style.Custom;
                if (number == 0 && string.IsNullOrEmpty(custom))
                {
                    cell.XFIndexRead = index;
                }
            }
            else
            {
                cell.XFIndexRead = index;
            }
        }

        /// <summary>
        /// Restyles without recomputing values. It gives up when there is no cache, or no records
        /// unless the cache is external and not OLAP. IsNeedOmitRefreshData returns a mode: 1 stops
        /// at once, 2 stops unless lines were already built and skips the reset and the stored
        /// formats.
        /// </summary>
        internal void CalculateStyles(FormulaCalcRelInfo relInfo)
        {
            this.relInfo = relInfo;

            if (m_PivotTable._pivotCache == null)
            {
                return;
            }
            if (m_PivotTable._pivotCache.SourceType != PivotTableSourceType.External &&
                m_PivotTable._pivotCache.PivotCacheRecords == null)
            {
                return;
            }
            if (m_PivotTable._pivotCache.SourceType == PivotTableSourceType.External &&
                m_PivotTable._pivotCache.IsOlap &&
                m_PivotTable._pivotCache.PivotCacheRecords == null)
            {
                return;
            }



            try
            {
                int flag = PivotRefresher.IsNeedOmitRefreshData(m_PivotTable._pivotCache, true);
                if (flag == 1 || (flag == 2 && !m_PivotTable._doneSxLi))
                {
                    return;
                }

                if (m_PivotTable._pivotCache.SourceType != PivotTableSourceType.External
                    && flag != 2)
                {
                    //透视表样式刷新不区分数值格式前要先恢复默认样式
                    bool keepDateFormat = this.IsContainNumberFormat();
                    // keepDateFormat is true when any row or column field has its own number
                    // format; the reset then spares cells that already carry a format.
                    this.CleanPivotTableStyle(keepDateFormat);
                }


                //ignore system page field  col row data field for page indexes calculating
                this._pageCondition = this.CalculatePivotPageFieldsForStyle();



                //Calculate row and column node
                this.InitNodes(relInfo);

                // Non-empty tables rebuild the style grids and apply them; empty tables get a full
                // default reset and the border.
                if (!IsEmptyTable)
                {
                    PivotStyleCalculator styleCal = new PivotStyleCalculator(this);

                    styleCal.CreateRowColumnStyleProp();
                    styleCal.CreateStyle();
                    styleCal.SetStyle();
                    if (flag != 2)
                    {
                        //set the styles cached 
                        styleCal.CreateFormats();
                        // Formats and Conditional Format Calculate
                        styleCal.CreateConditionalFormats();
                    }
                    m_PivotTable.HasCalculateStyle = true;
                }
                else
                {
                    this.CleanPivotTableStyle(false);
                    this.SetEmptyTableStyle();
                }
            }
            catch (Exception)
            {
                // A failure leaves the three style caches null instead of half-built.
                m_PivotTable._pageStyleCache = null;
                m_PivotTable._mainStyleCache = null;
                m_PivotTable.pivotStyles = null;
            }
        }

        /// <summary>
        /// True as soon as a row or column field's view record has a built-in number or a custom
        /// format string; data and page fields are not checked.
        /// </summary>
        private bool IsContainNumberFormat()
        {

            for (int i = 0; i < rowFieldsCount; i++)
            {
                PivotField field = m_PivotTable.RowFields[i];
                if (field._sxVd != null && (field._sxVd._number != 0 || !string.IsNullOrEmpty(field._sxVd.m_numberFormat)))
                {
                    return true;
                }
            }
            for (int i = 0; i < columnFieldsCount; i++)
            {
                PivotField field = m_PivotTable.ColumnFields[i];
                if (field._sxVd != null && (field._sxVd._number != 0 || !string.IsNullOrEmpty(field._sxVd.m_numberFormat)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a row field's caption into a header cell; with headers off only the pivot style
        /// is applied. The first field shows its own name only when no row field is compact and
        /// data is not compact, because otherwise its column is shared and gets RowHeaderCaption or
        /// the localised row-labels text. Later fields show DisplayName, or Name when that is
        /// empty.
        /// </summary>
        private void SetRowFieldCaption(PivotField field, int i, Cell cell, bool showCompact, bool showInoutline)
        {
            if (!this.m_PivotTable.ShowHeaders)
            {
                this.SetMainAreaCellStyle(cell);
                return;
            }

            if (i == 0)
            {
                if (!m_PivotTable.RowFields.ContainsCompact && !m_PivotTable.IsCompactData)
                {
                    if (field.DisplayName != null && field.DisplayName.Length > 0)
                    {
                        cell.PutValue(field.DisplayName);
                    }
                    else
                    {
                        cell.PutValue(field.Name);
                    }
                }
                else
                {
                    if (m_PivotTable.RowHeaderCaption != null)
                    {
                        cell.PutValue(m_PivotTable.RowHeaderCaption);

                    }
                    else
                    {
                        cell.PutValue(this.rowLabelsValue);

                    }
                }
            }
            else
            {
                if (field.DisplayName != null && field.DisplayName.Length > 0)
                {
                    cell.PutValue(field.DisplayName);
                }
                else
                {
                    cell.PutValue(field.Name);
                }
            }
            this.SetMainAreaCellStyle(cell);
        }

        #region CreateTableData
        /// <summary>
        /// 创建表格数据
        /// </summary>
        private void CreateTableData(FormulaCalcRelInfo relInfo)
        {
            // Writes the main area except page fields: corner styles, column captions and headers,
            // row captions and headers, then the data region. The IsTable branch handles the
            // tabular header layout; the other writes only data-field names across the top.
            if (IsEmptyTable)
                return;

            Cell cell = null;

            int firstRow = m_PivotTable._row;
            int firstColumn = m_PivotTable._column;
            int firstDataCol = m_PivotTable.firstDataCol;
            int firstHeaderRow = m_PivotTable.firstHeaderRow;
            int firstDataRow = m_PivotTable.firstDataRow;

            if (IsTable)
            {
                #region Essential style of Table
                // With one data field its name goes in the top-left cell, or above the data column
                // when there are no column fields and drop zones are off. Every other corner cell
                // up to firstDataRow gets the pivot style where it differs from its current one.
                if (dataFieldsCount == 1)
                {
                    int row = firstRow;
                    int col = (columnFieldsCount == 0 && !m_PivotTable.GridDropZonesWorks) ? firstDataCol : firstColumn;
                    Cell dField = cells.GetCell(row, col, false);
                    dField.PutValue(m_PivotTable.DataFields[0].DisplayName);
                    this.SetMainAreaCellStyle(dField);
                    // Without column fields the corner block spans the whole table width, since
                    // there is no column header area to keep free.
                    int dataCol = columnFieldsCount == 0 ? m_PivotTable._lastColumn + 1 : firstDataCol;
                    for (int i = firstRow; i < firstDataRow; i++)
                    {
                        for (int j = firstColumn; j < dataCol; j++)
                        {
                            if (i == row && j == col)
                            {
                                continue;
                            }
                            Style cs = this.GetNeedCreateCellAndStyle(i, j);
                            if (cs != null)
                            {
                                cell = cells.GetCell(i, j, false);
                                this.SetMainAreaCellStyleNew(cell, cs);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = firstRow; i < firstDataRow; i++)
                    {
                        for (int j = firstColumn; j < firstDataCol; j++)
                        {
                            Style cs = this.GetNeedCreateCellAndStyle(i, j);
                            if (cs != null)
                            {
                                cell = cells.GetCell(i, j, false);
                                this.SetMainAreaCellStyleNew(cell, cs);
                            }
                        }
                    }
                }
                #endregion
                #region columnFieldsCount != 0
                // Column captions go along the top row from firstDataCol, one per field, skipping
                // positions past the last column. A field that follows a compact column field gets
                // only the style, since the compact field's caption covers it.
                if (columnFieldsCount != 0)
                {
                    int columnOffset = firstDataCol;

                    if (m_PivotTable.ShowHeaders)
                    {
                        for (int i = 0; i < columnFieldsCount; i++)
                        {
                            if (firstDataCol + i > m_PivotTable._lastColumn)
                            {
                                continue;
                            }
                            if (i > 0 && m_PivotTable.ColumnFields[i - 1].IsRealCompact)
                            {
                                Style cs = this.GetNeedCreateCellAndStyle(firstRow, firstDataCol + i);
                                if (cs != null)
                                {
                                    cell = cells.GetCell(firstRow, firstDataCol + i, false);
                                    this.SetMainAreaCellStyleNew(cell, cs);
                                }
                                continue;
                            }
                            string displayName = m_PivotTable.ColumnFields[i].DisplayName;
                            cell = cells.GetCell(firstRow, firstDataCol + i, false);
                            if (i == 0)
                            {
                                // In a compact table the first caption is ColumnHeaderCaption or
                                // the localised column-labels text.
                                if (m_PivotTable.IsCompactData)
                                {
                                    if (m_PivotTable.ColumnHeaderCaption != null)
                                    {
                                        cell.PutValue(m_PivotTable.ColumnHeaderCaption);
                                    }
                                    else
                                    {
                                        cell.PutValue(this.columnLabelsValue);
                                    }
                                }
                                else
                                {
                                    if (displayName != null && displayName.Length > 0)
                                    {
                                        cell.PutValue(displayName);
                                    }
                                    else
                                    {
                                        cell.PutValue(m_PivotTable.ColumnFields[i].Name);
                                    }
                                }
                            }
                            else
                            {
                                // Captions after the first are written only in non-compact tables;
                                // compact tables leave those cells blank with the pivot style.
                                if (!m_PivotTable.IsCompactData)
                                {
                                    if (displayName != null && displayName.Length > 0)
                                    {
                                        cell.PutValue(displayName);
                                    }
                                    else
                                    {
                                        cell.PutValue(m_PivotTable.ColumnFields[i].Name);
                                    }
                                }

                            }
                            this.SetMainAreaCellStyle(cell);
                        }
                        #region set right-hand topcell
                        // Top-row cells to the right of the captions receive only the pivot style.
                        if (firstDataCol + columnFieldsCount <= m_PivotTable._lastColumn)
                        {
                            for (int i = firstDataCol + columnFieldsCount; i <= m_PivotTable._lastColumn; i++)
                            {
                                Style cs = this.GetNeedCreateCellAndStyle(firstRow, i);
                                if (cs != null)
                                {
                                    cell = cells.GetCell(firstRow, i, false);
                                    this.SetMainAreaCellStyleNew(cell, cs);
                                }
                            }
                        }
                        #endregion
                        if (HasHeaderData)
                        {
                            // When the only column field has a source index below 0 or equal to
                            // 65534, and both drop zones and the values row are off, column
                            // headers start on the top row; otherwise one row lower, under the
                            // captions.
                            if (!m_PivotTable.GridDropZonesWorks
                                && columnFieldsCount == 1
                                && (m_PivotTable.ColumnFields[0]._IndexInSourceFields < 0 ||
                                m_PivotTable.ColumnFields[0]._IndexInSourceFields == 65534) &&
                                !m_PivotTable.ShowValuesRow)
                            {
                                CreateColumnHeader(firstRow, firstDataCol);
                            }
                            else
                            {
                                CreateColumnHeader(firstRow + 1, firstDataCol);

                            }
                        }
                    }
                    else if (HasHeaderData)
                    {
                        // With headers off, headers start one row down under drop zones or with a
                        // single data field and column fields present; otherwise on the top row.
                        if (m_PivotTable.GridDropZonesWorks ||
                            (dataFieldsCount == 1 && columnFieldsCount > 0))
                        {
                            CreateColumnHeader(firstRow + 1, firstDataCol);
                        }
                        else
                        {
                            CreateColumnHeader(firstRow, firstDataCol);
                        }
                    }

                }
                else if (HasHeaderData && dataFieldsCount != 0)
                {
                    // No column fields: with a single data field the literal Total goes above the
                    // data column, in the second row when row lines exist and there is room, or on
                    // the top row for a table with only data fields.
                    if (m_PivotTable.DataField == null)
                    {
                        if (rowSxLiNodes != null && rowSxLiNodes.Count != 0 && firstRow + 1 < m_PivotTable.firstDataRow)
                        {
                            cell = cells.GetCell(firstRow + 1, firstDataCol, false);
                            cell.PutValue("Total");
                            this.SetMainAreaCellStyle(cell);
                        }
                        else if (rowFieldsCount == 0 && columnFieldsCount == 0 && dataFieldsCount > 0)
                        {
                            cell = cells.GetCell(firstRow, firstDataCol, false);
                            cell.PutValue("Total");
                            this.SetMainAreaCellStyle(cell);
                        }
                    }
                    else
                    {
                        // With the data field on an axis, the top cell above the data column gets
                        // the pivot style, and the text Total only under grid drop zones.
                        if (rowSxLiNodes != null && rowSxLiNodes.Count != 0)
                        {
                            cell = cells.GetCell(firstRow, firstDataCol, false);
                            if (m_PivotTable.GridDropZonesWorks)
                            {
                                cell.PutValue("Total");
                            }
                            this.SetMainAreaCellStyle(cell);
                        }
                    }


                }


                #endregion
            }
            else
            {
                // The non-table layout only needs the data-field names across the top row.
                if (HasHeaderData)
                {
                    CreateColumnHeader(firstRow, firstDataCol);
                }
            }
            #region if (rowFieldsCount != 0)
            if (rowFieldsCount != 0)
            {
                int rowHOffset = firstDataCol;
                int captionRow = firstRow;

                // captionRow moves one row down under grid drop zones without a data-field axis,
                // unless this is a Table-format table with exactly one data field and no column
                // fields; the classic non-2007 case with no data fields moves it down too.
                if (m_PivotTable.DataField == null && m_PivotTable.GridDropZonesWorks)
                {
                    if (m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Table
                        && columnFieldsCount == 0 && rowFieldsCount != 0 && dataFieldsCount == 1)
                    {

                    }
                    else
                    {
                        captionRow = firstRow + 1;
                    }
                }
                else if (!(sheets.Workbook.Is2007Process) && m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Classic
                    && columnFieldsCount == 0 && rowFieldsCount != 0 && dataFieldsCount == 0)
                {
                    captionRow = firstRow + 1;
                }
                // A compact outline field shares its column with the next field, so the next
                // field's caption is skipped and compactCount shifts later captions left. E.g. A
                // compact outline, B tabular, C: A goes at firstColumn, B is skipped, C goes at
                // firstColumn + 1.
                bool currCompact = m_PivotTable.RowFields[0].ShowCompact;
                bool currOutline = m_PivotTable.RowFields[0].ShowInOutlineForm;
                int compactCount = 0;

                for (int r = 0; r < rowFieldsCount; r++)
                {
                    PivotField field = m_PivotTable.RowFields[r];
                    if (r > 0 && currCompact && currOutline)
                    {
                        currOutline = m_PivotTable.RowFields[r].ShowInOutlineForm;
                        currCompact = m_PivotTable.RowFields[r].ShowCompact;
                        compactCount++;
                        continue;
                    }

                    if (columnFieldsCount != 0)
                    {
                        if (m_PivotTable.ShowHeaders)
                        {
                            // With column fields, captions sit on the top row in the special
                            // single-column-field case; otherwise on row firstRow +
                            // columnFieldsCount, the last column-header row. With headers off no
                            // caption is written.
                            if (columnFieldsCount == 1 && (m_PivotTable.ColumnFields[0]._IndexInSourceFields == -2 ||
                                m_PivotTable.ColumnFields[0]._IndexInSourceFields == 65534) &&
                                !m_PivotTable.ShowValuesRow && !m_PivotTable.GridDropZonesWorks)
                            {
                                cell = cells.GetCell(firstRow, firstColumn + r - compactCount, false);
                                SetRowFieldCaption(field, r, cell, currCompact, currOutline);
                            }
                            else
                            {
                                cell = cells.GetCell(firstRow + 1 + columnFieldsCount - 1,
                                    firstColumn + r - compactCount, false);
                                SetRowFieldCaption(field, r, cell, currCompact, currOutline);
                            }
                        }
                    }
                    else
                    {
                        // Without column fields captions sit on captionRow.
                        cell = cells.GetCell(captionRow, firstColumn + r - compactCount, false);
                        SetRowFieldCaption(field, r, cell, currCompact, currOutline);

                    }
                    // The current field's form decides whether the next field's caption is
                    // skipped.
                    currCompact = m_PivotTable.RowFields[r].ShowCompact;
                    currOutline = m_PivotTable.RowFields[r].ShowInOutlineForm;
                }
                if (HasHeaderData)
                {
                    CreateRowHeader(firstDataRow, firstColumn);
                }
            }
            else if (HasHeaderData && dataFieldsCount != 0)
            {
                // With no row fields but data present, the single data row is labelled Total.
                cell = cells.GetCell(firstDataRow, firstColumn, false);
                cell.PutValue("Total");
                this.SetMainAreaCellStyle(cell);
            }

            #endregion
            // Data values are written last, once all header cells exist.
            CreateDataRegion();

        }
        #endregion
        /// <summary>
        /// Fills _data and writes the data area. Values are only computed when data fields exist;
        /// with none but column fields present, the data area is only styled.
        /// </summary>
        private void CreateDataRegion()
        {
            if (dataFieldsCount != 0)
            {
                #region Create data
                //create data item body
                int rCount = this.rowSxLiNodes.Count;
                // First pass computes detail lines only. Subtotal cells of tables with calculated
                // items sum detail values read from _data, so detail values must be in place
                // before the second pass.
                for (int r = 0; r < rCount; r++)
                {
                    PivotLine item = this.rowSxLiNodes[r];

                    this.CreateRowData(r, item, item.C8Records, true);

                }
                // Second pass computes subtotal, grand and other non-detail lines.
                for (int r = 0; r < rCount; r++)
                {
                    PivotLine item = this.rowSxLiNodes[r];

                    this.CreateRowData(r, item, item.C8Records, false);

                }
                #endregion
            }
            //create sub total
            if (dataFieldsCount != 0)
            {
                // Cells are written per data field by its show-values-as mode.
                CalculateShowValuesAs();
            }
            else if (columnFieldsCount > 0)
            {
                // With -1 ShowAsNormal only applies the pivot style to each data cell.
                this.ShowAsNormal(-1);
            }
        }
        /// <summary>
        /// Each data field is written on its own; a field's cells are those where GetDataFieldIndex
        /// resolves to it. The routine gets a PivotShowCache describing the base axis and the
        /// opposite axis for that field. Modes not listed, including normal display, copy _data as
        /// it is.
        /// </summary>
        private void CalculateShowValuesAs()
        {
            for (int i = 0; i < dataFieldsCount; i++)
            {
                PivotField dataField = m_PivotTable.DataFields[i];
                PivotShowCache showCache = new PivotShowCache(i, this);
                switch (dataField.ShowValuesSetting.CalculationType)
                {
                    case PivotFieldDataDisplayFormat.DifferenceFrom:
                    case PivotFieldDataDisplayFormat.PercentageOf:
                    case PivotFieldDataDisplayFormat.PercentageDifferenceFrom:
                        this.ShowAsDifferenceFrom(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.RunningTotalIn:
                    case PivotFieldDataDisplayFormat.PercentageOfRunningTotalIn:
                        this.ShowAsRunningTotalIn(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.RankSmallestToLargest:
                    case PivotFieldDataDisplayFormat.RankLargestToSmallest:
                        this.ShowAsRank(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.PercentageOfRow:
                    case PivotFieldDataDisplayFormat.PercentageOfColumn:
                    case PivotFieldDataDisplayFormat.PercentageOfTotal:
                        this.ShowAsSelf(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.PercentageOfParentRowTotal:
                    case PivotFieldDataDisplayFormat.PercentageOfParentColumnTotal:
                        this.ShowOfParentRC(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.PercentageOfParentTotal:
                        this.ShowOfParentTotal(showCache);
                        break;
                    case PivotFieldDataDisplayFormat.Index:
                        this.ShowAsIndex(showCache);
                        break;
                    default:
                        this.ShowAsNormal(i);
                        break;
                }
            }
        }

        /// <summary>
        /// Text form of an item, used in subtotal labels. Missing or blank shared items use the
        /// item's name or the localised blank text. Dates use the style's custom format, then its
        /// built-in number, then DateTime.ToString.
        /// </summary>
        private string GetDisplayStringItem(PivotItem item, Style style)
        {
            SharedItem sharedItem = item.SharedItemValue;
            if (sharedItem == null || sharedItem.ItemType == SharedItemType.BlankValue)
            {
                string headerName = item.Name;
                if (headerName != null && headerName.Length > 0)
                {
                    return headerName;
                }
                else
                {
                    return this.blankValue;
                }
            }
            switch (sharedItem.ItemType)
            {
                case SharedItemType.BooleanValue:
                    return sharedItem.BooleanValue ? "TRUE" : "FALSE";
                case SharedItemType.BlankValue:
                    return this.blankValue;
                case SharedItemType.DateTimeValue:
                    {
                        DateTime tval = sharedItem.DateTimeValue;
                        if (!style.InnerCustom.Equals(""))
                        {
                            string result = sheets.Workbook.Settings.FormatRelInfo.Format(style.InnerCustom, tval, false).StringValue;
                            return result;
                        }
                        else if (style.Number != 0)
                        {
                            string result = sheets.Workbook.Settings.FormatRelInfo.Format(style.Number, tval).StringValue;
                            return result;
                        }
                        else
                        {
                            return tval.ToString();
                        }
                    }
                case SharedItemType.NumberValue:
                    double v = sharedItem.DoubleValue;
                    // Whole numbers print as integers, so 3.0 shows 3; other values use general
                    // formatting, e.g. 2.5.
                    if (v == (long)v)
                    {
                        return PalFormatter.LongToStr((long)v);
                    }
                    else
                    {
                        return PalFormatter.DoubleToStrG(v);
                    }
                case SharedItemType.StringValue:
                case SharedItemType.ErrorValue:
                    return sharedItem.StringValue;
                default:
                    return this.blankValue;
            }
        }

        /// <summary>
        /// Typed value for header cells: an explicit caption wins, blanks fall back to the name or
        /// the blank text, dates come back as DateTime so the cell can carry a date format, and
        /// everything else as the shared value.
        /// </summary>
        private object GetDisplayItem(PivotItem item)
        {
            if (item._caption != null)
                return item._caption;

            SharedItem sharedItem = item.SharedItemValue;
            if (sharedItem == null || sharedItem.ItemType == SharedItemType.BlankValue)
            {
                string headerName = item.Name;
                if (headerName != null && headerName.Length > 0)
                {
                    return headerName;
                }
                else
                {
                    return this.blankValue;
                }
            }
            else if (sharedItem.ItemType == SharedItemType.DateTimeValue)
            {
                return item.GetDateTimeValue();
            }
            return sharedItem.Value;
        }

        /// <summary>
        /// Fills compactFieldCount[i] with the number of earlier fields that share a column with
        /// their successor; the last field never adds one. Returns true when every field but the
        /// last shares, i.e. all fields fit in one column. E.g. compact, tabular, compact gives [0,
        /// 1, 1] and false.
        /// </summary>
        internal static bool InitCompactFieldCount(PivotFieldCollection fields, int[] compactFieldCount)
        {
            int offset = 0;
            for (int i = 0; i < fields.Count; i++)
            {
                compactFieldCount[i] = offset;

                PivotField field = fields[i];
                if (i == fields.Count - 1)
                {
                    break;
                }
                else if ((field.ShowCompact && field.ShowInOutlineForm)
                    || (field.IsPivotDataField && fields._u_pivotTable.IsOutlineData
                    && fields._u_pivotTable.IsCompactData))
                {
                    offset++;
                }
            }
            // With one field offset is 0 and fields.Count - 1 is 0, so a single field returns
            // true.
            return offset == fields.Count - 1;
        }

        #region IsMergeRowLabels
        /// <summary>
        /// 此方法用于判定是否将行范围区域的相同单元格进行合并
        /// 如果集合框中存在行范围，而且该透视表的“合并及居中排列带标签”
        /// 属性为T，而且所设置的行范围字段并没有一个设置自动分类
        /// </summary>
        /// <returns>
        /// RowRange中的单元格是否进行合并
        /// ＝＝T  合并
        /// ＝＝F  不合并</returns>
        private bool IsMergeRowLabels()
        {
            // Merging applies only with MergeLabels on, at least two row fields, and none of them
            // in outline form.
            if (m_PivotTable.MergeLabels)
            {
                if (rowFieldsCount > 1)
                {
                    for (int j = 0; j < m_PivotTable.RowFields.Count; j++)
                    {
                        if (m_PivotTable.RowFields[j].ShowInOutlineForm)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region SetStyleOfRow
        /// <summary>
        /// 设定行内单元格样式
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="start">开始位置</param>
        /// <param name="end">结束位置</param>
        /// <param name="firstColumn">起始列</param>
        private void SetStyleOfRow(int row, int start, int end, int firstColumn)
        {
            // Styles the label columns of row fields start to end - 1 on one sheet row without
            // writing values; an empty range does nothing.
            if (start == end)
            {
                return;
            }
            int column = -1;
            for (int i = start; i < end; i++)
            {
                // Fields mapped to the same column are styled once; with offsets [0, 1, 1], fields
                // 0 and 1 both map to firstColumn and field 1 is skipped.
                int col = i + firstColumn - CompactFieldCount[i];
                if (column == col)
                {
                    continue;
                }
                column = col;
                Style cellStyle = this.GetNeedCreateCellAndStyle(row, col);
                if (cellStyle != null)
                {
                    Cell cell = cells.GetCell(row, col, false);
                    this.SetMainAreaCellStyleNew(cell, cellStyle);
                }
            }
        }
        #endregion

        #region CreateColumnHeader

        /// <summary>
        /// Writes the item labels of one column line from its first non-repeated level down, one
        /// sheet row per level, in column firstColumn + i. The incoming j is replaced by the line's
        /// RepeatCount.
        /// </summary>
        private void CreateColumnHeaderOfData(PivotLine sxli,
            int firstRow, int firstColumn, int i, int j)
        {
            j = sxli.RepeatCount;
            for (; j < sxli.ItemCount; j++)
            {
                Cell cell = null;
                // The data level shows the data field's display name instead of an item.
                if (sxli.IsMultiDataOnAxis && j == multiDataLevel)
                {
                    int dataIndex = sxli.DataItemIndex;
                    cell = cells.GetCell(firstRow + j, firstColumn + i, false);
                    cell.PutValue(m_PivotTable.DataFields[dataIndex].DisplayName);
                    this.SetMainAreaCellStyle(cell);
                    continue;
                }
                int index = sxli[j];
                PivotField field = m_PivotTable.ColumnFields[j];
                PivotItem item = field.PivotItems[index];
                cell = cells.GetCell(firstRow + j, firstColumn + i, false);
                object obj = this.GetDisplayItem(item);
                cell.PutValue(obj);
                Style style = GetDateTimeStyle(sheets, field, item);
                // The computed style is applied only when the value is a date or a number format
                // exists; a plain value keeps its own style.
                if (!(obj is DateTime) && style.InnerCustom.Equals("") && style.Number == 0)
                    // DateTime or Date Format
                    // skip
                    ;
                else
                    cell.SetStyle(style);
                this.SetMainAreaCellStyle(cell);
            }
        }
        /// <summary>
        /// Subtotal label at level j: the item's text plus the subtotal type name from the line.
        /// </summary>
        private void CreateColumnHeaderOfSubtotal(PivotLine sxli,
            int firstRow, int firstColumn, int i, int j)
        {
            //the lastest row is subtotal
            PivotField field = m_PivotTable.ColumnFields[j];
            PivotItem item = field.PivotItems[sxli[j]];
            Cell cell = cells.GetCell(firstRow + j, firstColumn + i, false);
            Style style = GetDateTimeStyle(sheets, field, item);
            string itemName = GetDisplayStringItem(item, style);
            // MyDataField
            if (sxli.IsMultiDataOnAxis && sxli.RepeatCount < multiDataLevel)
            {
                // When the data level lies below where this subtotal starts, one subtotal line
                // exists per data field, and the label names the field instead of the subtotal
                // type.
                int dataIndex = sxli.DataItemIndex;
                cell.PutValue(itemName + " "
                    + m_PivotTable.DataFields[dataIndex].DisplayName);
            }
            else
            {
                cell.PutValue(itemName + sxli.GetTypeName(book));

            }
            this.SetMainAreaCellStyle(cell);

        }
        /// <summary>
        /// Row form of the subtotal label, placed in the field's compact-adjusted column on row
        /// firstRow + i.
        /// </summary>
        private void CreateRowHeaderOfSubtotal(PivotLine sxli,
            int firstRow, int firstColumn, int i, int j)
        {
            //the lastest column is subtotal
            PivotField field = m_PivotTable.RowFields[j];
            PivotItem item = field.PivotItems[sxli[j]];
            int offset = CompactFieldCount[j];
            int offsetColumn = firstColumn + j - offset;
            Cell cell = cells.GetCell(firstRow + i, offsetColumn, false);

            Style style = GetDateTimeStyle(sheets, field, item);
            string itemName = GetDisplayStringItem(item, style);
            // MyDataField
            if (sxli.IsMultiDataOnAxis && sxli.RepeatCount < multiDataLevel)
            {
                int dataIndex = sxli.DataItemIndex;
                cell.PutValue(itemName + " "
                    + m_PivotTable.DataFields[dataIndex].DisplayName);
            }
            else
            {
                cell.PutValue(itemName + sxli.GetTypeName(book));

            }
            this.SetMainAreaCellStyle(cell);
        }

        /// <summary>
        /// Grand label: GrandTotalCaption or GrandTotalName with one data field or when the line
        /// has no data index; otherwise the localised total name and the data field's name, since
        /// there is one grand line per data field.
        /// </summary>
        private void CreateHeaderOfGrand(PivotLine sxli,
            int row, int column)
        {
            Cell cell = null;
            if (dataFieldsCount == 1 || !sxli.IsMultiDataOnAxis)
            {
                cell = cells.GetCell(row, column, false);
                if (m_PivotTable.GrandTotalCaption != null)
                {
                    cell.PutValue(m_PivotTable.GrandTotalCaption);
                }
                else
                {
                    cell.PutValue(m_PivotTable.GrandTotalName);
                }
            }
            else
            {
                int dataIndex = sxli.DataItemIndex;
                cell = cells.GetCell(row, column, false);
                cell.PutValue(totalName + " "
                    + m_PivotTable.DataFields[dataIndex].DisplayName);

            }


            this.SetMainAreaCellStyle(cell);

        }

        /// <summary>
        /// Writes each non-repeated level of a row line in its compact-adjusted column.
        /// </summary>
        private void CreateRowHeaderOfData(PivotLine sxli, int firstRow,
            int firstColumn, int i, int j)
        {
            Cell cell = null;
            for (int r = sxli.RepeatCount; r < sxli.ItemCount; r++)
            {
                int offset = CompactFieldCount[r];
                int offsetColumn = firstColumn + r - offset;
                if (sxli.IsMultiDataOnAxis && r == multiDataLevel)
                {
                    int dataIndex = sxli.DataItemIndex;
                    // A data index at or beyond the number of data fields is skipped.
                    if (dataIndex < dataFieldsCount)
                    {
                        cell = cells.GetCell(firstRow + i, offsetColumn, false);
                        cell.PutValue(m_PivotTable.DataFields[dataIndex].DisplayName);
                        SetMainAreaCellStyle(cell);
                    }
                    continue;
                }


                PivotField field = m_PivotTable.RowFields[r];
                int index = sxli[r];
                PivotItem item = field.PivotItems[index];
                cell = cells.GetCell(firstRow + i, offsetColumn, false);
                if (cell == null)
                {
                    continue;
                }
                object obj = this.GetDisplayItem(item);
                cell.PutValue(obj);
                Style style = GetDateTimeStyle(sheets, field, item);
                // A date with no format of its own gets built-in format 14; any other format
                // returned by GetDateTimeStyle is kept.
                if (obj is DateTime && style.InnerCustom.Equals("") && style.Number == 0)
                    // DateTime or Date Format
                    style.Number = 14;
                if (cell != null)
                {
                    cell.SetStyle(style);
                }
                this.SetMainAreaCellStyle(cell);
            }
        }

        /// <summary>
        /// 基于树的结点创建行范围区域的填充数据
        /// </summary>
        /// <param name="firstRow">行范围区域的第一行</param>
        /// <param name="firstColumn">首列偏移，最后列偏移</param>
        private void CreateRowHeader(int firstRow, int firstColumn)
        {
            // Walks the row lines, one sheet row each. Repeated levels stay blank unless the field
            // repeats labels; empty rows get styles only. Unused label columns before and after
            // the written levels are styled, and label ranges are merged when IsMergeRowLabels
            // allows.
            Cell cell = null;

            bool mergeCells = this.IsMergeRowLabels();
            //walk though sx_li
            int count = rowSxLiNodes.Count;
            for (int i = 0; i < count; i++)
            {
                PivotLine item = rowSxLiNodes[i];
                // Repeated levels whose field repeats item labels copy the value from the row
                // above, and its style when that cell shows a date.
                if (item.RepeatCount > 0)
                {
                    //repeat row items
                    for (int k = 0; k < item.RepeatCount; k++)
                    {
                        PivotField field = m_PivotTable.RowFields[k];
                        if (field.IsRepeatItemLabels)
                        {
                            if (firstRow + i - 1 >= 0)
                            {
                                Cell current = cells.GetCell(firstRow + i, firstColumn + k, false);
                                Cell last = cells.GetCell(firstRow + i - 1, firstColumn + k, false);
                                current.Value = last.Value;
                                if (last.NumberCategoryType == NumberCategoryType.Date)
                                    current.XFIndexRead = last.XFIndexRead;
                            }
                        }
                    }
                }
                if (item.Type == SxLiItemType.EmptyRow)
                {
                    SetStyleOfRow(firstRow + i, 0, rowFieldsCount, firstColumn);
                    continue;
                }
                SetStyleOfRow(firstRow + i, 0, item.RepeatCount, firstColumn);
                int j = item.RepeatCount;
                if (item.IsSubtotal)
                {
                    CreateRowHeaderOfSubtotal(item, firstRow, firstColumn, i, j);
                }
                else if (item.IsGrand)
                {
                    CreateHeaderOfGrand(item, firstRow + i, firstColumn);
                }
                else
                {
                    CreateRowHeaderOfData(item, firstRow, firstColumn, i, j);
                }
                // Label columns for levels beyond this line's depth receive only styles.
                SetStyleOfRow(firstRow + i, item.ItemCount, rowFieldsCount, firstColumn);

                //merge mijor
                if (mergeCells) Merge(m_PivotTable.RowFields, rowSxLiNodes, item, i, firstRow + i, firstColumn);
            }
        }



        /// <summary>
        /// Merges one line's label cells with the following lines that share its parent items.
        /// Empty rows and lines starting at or below the second-to-last field are not merged.
        /// </summary>
        private void Merge(PivotFieldCollection fields, List<PivotLine> sxlis,
            PivotLine sxli, int offset, int row, int column)
        {
            if (sxli.Type == SxLiItemType.EmptyRow)
                return;

            int start;
            int end = sxli.ItemCount - 1;
            if (sxli.RepeatCount >= fields.Count - 1) { return; }
            // A total line merges its cell across the remaining fields on its own row or column.
            if (sxli.IsTotal)
            {
                if (fields.Type == PivotFieldType.Row)
                {
                    Merge(row, column + sxli.RepeatCount, 1, fields.Count - sxli.RepeatCount);
                }
                else
                {
                    Merge(row + sxli.RepeatCount, column, fields.Count - sxli.RepeatCount, 1);
                }
                return;
            }
            // From the second-to-last level up to RepeatCount, start advances to the first later
            // line that starts at that level or has a different parent, and the lines between
            // become one merge when there is more than one.
            start = offset + 1;
            int id = sxli.ItemCount - 2;
            while (id >= sxli.RepeatCount)
            {
                bool flag = false;
                for (; start < sxlis.Count; start++)
                {
                    PivotLine item = sxlis[start];
                    if (item.RepeatCount == id || (!sxli.IsSameParent(item, id)))
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag || start >= sxlis.Count)
                {
                    if (start - offset > 1)
                    {
                        if (fields.Type == PivotFieldType.Row)
                        {
                            Merge(row, column + id, start - offset, 1);
                        }
                        else
                        {
                            Merge(row + id, column, 1, start - offset);
                        }
                    }
                    id--;
                    // At the end of the list, all remaining levels merge with the same span and
                    // the loop ends.
                    if (start >= sxlis.Count)
                    {
                        for (; id >= sxli.RepeatCount; id--)
                        {
                            if (fields.Type == PivotFieldType.Row)
                            {
                                Merge(row, column + id, start - offset, 1);
                            }
                            else
                            {
                                Merge(row + id, column, 1, start - offset);
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Built in InitTable when MergeLabels is set. The flag limits InnerApplyStyle to both
        /// alignments and wrapping, so other style properties of the merged cells stay as they are.
        /// </summary>
        private void InitMergeStye()
        {
            mergedStyle = new Style(sheets);
            mergedStyle.HorizontalAlignment = TextAlignmentType.Center;
            mergedStyle.VerticalAlignment = TextAlignmentType.Center;
            mergedStyle.IsTextWrapped = true;
            mergedStyleFlag = new StyleFlag();
            mergedStyleFlag.HorizontalAlignment = true;
            mergedStyleFlag.VerticalAlignment = true;
            mergedStyleFlag.WrapText = true;
        }
        /// <summary>
        /// Merges the block and applies the centred, wrapped style to it.
        /// </summary>
        private void Merge(int row, int column, int rows, int columns)
        {
            cells.Merge(row, column, rows, columns, true, false);
            Range range = cells.CreateRange(row, column, rows, columns);
            range.InnerApplyStyle(mergedStyle, mergedStyleFlag, false);
        }

        /// <summary>
        /// Builds the number format for an item's cell. Priority: the field view's custom format
        /// string, its built-in number, the field's NumberFormat, then the cache field's format id,
        /// used as a custom string when the workbook has one for it or as a built-in number
        /// otherwise.
        /// </summary>
        internal static Style GetDateTimeStyle(WorksheetCollection sheets, PivotField field, PivotItem item)
        {
            Style res = new Style(sheets);
            int fn = field._sxVd._number;
            string number = field._sxVd.m_numberFormat;
            if (string.IsNullOrEmpty(number))
            {
                if (fn != 0)
                {
                    res.Number = fn;
                }
                else
                {
                    if ("" == field.NumberFormat)
                    {
                        number = sheets.GetFormatString(item.CacheField._numFmtId);
                        if ("" == number)
                        {
                            res.Number = item.CacheField._numFmtId;
                        }
                        else
                        {
                            PivotUtil.SetCustomNumberFormat(number, res);
                        }
                    }
                    else
                    {
                        PivotUtil.SetCustomNumberFormat(field.NumberFormat, res);
                    }
                }
            }
            else
            {
                PivotUtil.SetCustomNumberFormat(number, res);
            }

            // A date item still without any format gets built-in number 14.
            if (item.ValueType == SharedItemType.DateTimeValue
                && res.Number == 0
                && res.InnerCustom.Equals(""))
            {
                res.Number = 14;
            }
            return res;
        }


        /// <summary>
        /// 设定列内样式
        /// </summary>
        /// <param name="column">列</param>
        /// <param name="start">开始行</param>
        /// <param name="end">结束行</param>
        /// <param name="firstRow">起始行</param>
        private void SetStyleOfColumn(int column, int start, int end, int firstRow)
        {
            // Column counterpart of SetStyleOfRow: styles header rows start to end - 1 of one
            // sheet column.
            for (int i = start; i < end; i++)
            {
                Style cellStyle = this.GetNeedCreateCellAndStyle(
                    firstRow + i, column);
                if (cellStyle != null)
                {
                    Cell cell = cells.GetCell(firstRow + i, column, false);
                    this.SetMainAreaCellStyleNew(cell, cellStyle);
                }
            }
        }


        /// <summary>
        /// 创建列头部域
        /// </summary>
        private void CreateColumnHeader(int firstRow, int firstColumn)
        {
            // The non-table layout writes either Total or each data field's name along one row.
            // The table layout walks the column lines, one sheet column each, in the same way
            // CreateRowHeader walks rows.
            Cell cell = null;

            if (!IsTable)
            {
                if (dataFieldsCount == 0)
                {
                    cell = cells.GetCell(firstRow, firstColumn, false);
                    cell.PutValue("Total");
                    this.SetMainAreaCellStyle(cell);
                }
                else
                {
                    for (int i = 0; i < dataFieldsCount; i++)
                    {
                        cell = cells.GetCell(firstRow, firstColumn + i, false);
                        cell.PutValue(m_PivotTable.DataFields[i].DisplayName);
                        this.SetMainAreaCellStyle(cell);
                    }
                }
            }
            else
            {

                cell = null;

                //get count of sx_li
                int count = this.columnSxLiNodes.Count;

                // With no column lines, the first one or two columns (two when there are several
                // data fields) get styles only.
                if (count == 0)
                {
                    int j = (this.dataFieldsCount > 1) ? 2 : 1;
                    for (int i = 0; i < j; i++)
                    {
                        this.SetStyleOfColumn(firstColumn + i, 0, columnFieldsCount, firstRow);
                    }
                }

                for (int i = 0; i < count; i++)
                {

                    PivotLine item = columnSxLiNodes[i];
                    //repeat column items
                    if (item.RepeatCount > 0)
                    {
                        //repeat column items
                        for (int k = 0; k < item.RepeatCount; k++)
                        {
                            PivotField field = m_PivotTable.ColumnFields[k];
                            if (field.IsRepeatItemLabels)
                            {
                                if (firstColumn + i - 1 >= 0)
                                {
                                    // Repeated levels whose field repeats labels copy the cell to
                                    // the left, value and style.
                                    cells.GetCell(firstRow + k, firstColumn + i, false).Copy(
                                        cells.GetCell(firstRow + k, firstColumn + i - 1, false));

                                }
                            }
                        }
                    }
                    // Repeated levels and levels beyond the line's depth are styled only.
                    SetStyleOfColumn(firstColumn + i, 0, item.RepeatCount, firstRow);
                    int j = item.RepeatCount;
                    if (item.IsSubtotal)
                    {
                        CreateColumnHeaderOfSubtotal(item, firstRow, firstColumn, i, j);
                    }
                    else if (item.IsGrand)
                    {
                        CreateHeaderOfGrand(item, firstRow, firstColumn + i);
                    }
                    else
                    {
                        CreateColumnHeaderOfData(item, firstRow, firstColumn, i, j);
                    }
                    SetStyleOfColumn(firstColumn + i, item.ItemCount, columnFieldsCount, firstRow);
                    // Column labels are merged whenever MergeLabels is set, with no outline-form
                    // check as on rows.
                    if (m_PivotTable.MergeLabels) Merge(m_PivotTable.ColumnFields,
                        columnSxLiNodes, item, i, firstRow, firstColumn + i);
                }
            }
        }
        #endregion

        #region GetDataField
        /// <summary>
        /// Data field of a data cell: the row line's data index when it carries one, else the
        /// column line's, else the first data field; null when there are no data fields.
        /// </summary>
        internal static PivotField GetDataField(PivotTable m_PivotTable,
            PivotLine rowItem, PivotLine columnItem)
        {
            if (m_PivotTable.DataFields == null || m_PivotTable.DataFields.Count == 0)
            {
                return null;
            }
            if (rowItem != null)
            {
                if (rowItem.IsMultiDataOnAxis)
                {
                    return m_PivotTable.DataFields[rowItem.DataItemIndex];
                }
            }
            if (columnItem != null)
            {
                if (columnItem.IsMultiDataOnAxis)
                {
                    return m_PivotTable.DataFields[columnItem.DataItemIndex];
                }
            }
            return m_PivotTable.DataFields[0];
        }
        #endregion

        #region GetDataFieldIndex
        /// <summary>
        /// Index form of GetDataField: -1 with no data fields and 0 with one, whatever the lines
        /// carry. The show-values routines compare it with their data field index to pick their
        /// cells.
        /// </summary>
        private int GetDataFieldIndex(
           PivotLine rowItem, PivotLine columnItem)
        {
            if (m_PivotTable.DataFields == null || dataFieldsCount == 0)
            {
                return -1;
            }
            else if (dataFieldsCount == 1)
            {
                return 0;
            }
            if (rowItem != null)
            {
                if (rowItem.IsMultiDataOnAxis)
                {
                    return rowItem.DataItemIndex;
                }
            }
            if (columnItem != null)
            {
                if (columnItem.IsMultiDataOnAxis)
                {
                    return columnItem.DataItemIndex;
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Writes a formula node into a cell without parsing, choosing the raw type from the node
        /// type. Strings go through UpdateStringValue and return at once.
        /// </summary>
        private Cell PutCellValue(int row, int column, IFormulaCalcNode value)
        {
            
            RawCellValueType rawCellValueType = RawCellValueType.Null;
            object rawValue = value;
            if (value != null)
            {
                rawValue = value.NodeValue;
                switch (value.NodeType)
                {
                    case FormulaNodeType.Boolean:
                        rawCellValueType = RawCellValueType.Bool;
                        break;
                    case FormulaNodeType.Double:
                        rawCellValueType = RawCellValueType.Double;
                        break;
                    case FormulaNodeType.Error:
                        rawCellValueType = RawCellValueType.Error;
                        break;
                    case FormulaNodeType.String:
                        Cell cell0 = cells.GetCell(row, column, false);
                        cell0.UpdateStringValue((string)value.NodeValue);
                        return cell0;
                    default:
                        break;
                }
            }
            // A null node, or a node of an unlisted type, writes an empty value into an existing
            // cell only, so empty results create no cells; the return value is null when the cell
            // does not exist.
            if (rawCellValueType == RawCellValueType.Null)
            {
                Cell cell = cells.CheckCell(row, column);
                if (cell != null)
                {
                    cell.UpdateValue(rawCellValueType, rawValue, true);
                }
                return cell;
            }
            else
            {
                Cell cell = cells.GetCell(row, column, false);
                cell.UpdateValue(rawCellValueType, rawValue, true);
                return cell;
            }

        }

        /// <summary>
        /// Applies the table's replacement strings. With DisplayErrorString, errors become zero for
        /// "-", empty for "", or the error text. With DisplayNullString, nulls become empty, a
        /// number when the text parses as one, or the text. Empty strings become null; other nodes
        /// pass through.
        /// </summary>
        private IFormulaCalcNode FillValue(IFormulaCalcNode value)
        {
            switch (value.NodeType)
            {
                case FormulaNodeType.Error:
                    if (m_PivotTable.DisplayErrorString)
                    {
                        if (m_PivotTable.ErrorString.Equals("-"))
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        else if (m_PivotTable.ErrorString.Equals(""))
                        {
                            return FormulaCalcNodeNull.Instance;
                        }
                        else
                        {
                            return new FormulaCalcNodeString(m_PivotTable.ErrorString);
                        }
                    }
                    break;
                case FormulaNodeType.Null:
                    if (m_PivotTable.DisplayNullString)
                    {
                        if ("".Equals(m_PivotTable.NullString))
                        {
                            return FormulaCalcNodeNull.Instance;
                        }
                        else if (NumberHelper.IsNumber(m_PivotTable.NullString))
                        {
                            return new FormulaCalcNodeDouble(OpenXML.OpenXMLUtil.ParseDouble(m_PivotTable.NullString));
                        }
                        else
                        {
                            return new FormulaCalcNodeString(m_PivotTable.NullString);
                        }
                    }
                    break;
                case FormulaNodeType.String:
                    if (((FormulaCalcNodeString)value).IsEmpty)
                    {
                        return FormulaCalcNodeNull.Instance;
                    }
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// Writes _data unchanged for one data field; with -1 it only styles the whole data area.
        /// Lines without data are styled only, and cells of other data fields are skipped, so each
        /// field's call writes just its own cells.
        /// </summary>
        private void ShowAsNormal(int datafiled)
        {
            #region ShowAsNormal
            int rCount = this.rowSxLiNodes.Count;
            for (int r = 0; r < rCount; r++)
            {
                PivotLine rowItem = this.rowSxLiNodes[r];
                int offsetr = m_PivotTable.firstDataRow + r;
                int offsetc = m_PivotTable.firstDataCol;
                bool hasData = rowItem.HasData(m_PivotTable.RowFields);

                if (datafiled == -1)
                {
                    for (int i = this.columnSxLiNodes.Count, j = 0; j < i; j++)
                    {
                        this.SetMainAreaCellStyle(offsetr, offsetc + j, null, null);
                    }
                    continue;
                }
                else if (!hasData)
                {
                    for (int i = this.columnSxLiNodes.Count, j = 0; j < i; j++)
                    {
                        this.SetMainAreaCellStyle(offsetr, offsetc + j, null, null);
                    }
                    continue;
                }
                else
                {
                    Cell cell0 = null;

                    //get count of sx_li
                    int count = this.columnSxLiNodes.Count;

                    //repeat row items
                    if (count == 0)
                    {
                        // With no column lines the first one or two data columns are styled only.
                        int j = (this.dataFieldsCount > 1) ? 2 : 1;
                        for (int i = 0; i < j; i++)
                        {
                            this.SetMainAreaCellStyle(offsetr, offsetc + i, null, null);
                        }
                    }

                    for (int i = 0; i < count; i++)
                    {
                        PivotLine columnItem = columnSxLiNodes[i];
                        int fieldIndex = this.GetDataFieldIndex(rowItem, columnItem);

                        if (fieldIndex == -1)
                        {
                            continue;
                        }
                        if (fieldIndex != datafiled)
                        {
                            continue;
                        }
                        IFormulaCalcNode node = this._data[r, i];
                        PivotField dataField = m_PivotTable.DataFields[fieldIndex];
                        cell0 = this.PutCellValue(offsetr, offsetc + i, node);
                        this.SetMainAreaCellStyle(offsetr, offsetc + i, cell0, dataField);
                    }
                    continue;
                }
            }
            #endregion
        }
        #region CreateRowData
        /// <summary>
        /// Computes _data for one row line. The calData flag picks the pass: true handles detail
        /// lines, false the rest. The line's records are selected from _c8 once and kept on the
        /// line; each column line narrows them again and CalculateCell aggregates them with that
        /// cell's data field.
        /// </summary>
        private void CreateRowData(int rOffset, PivotLine rowItem,
            List<RowDataNode> c8, bool calData)
        {
            bool hasData = rowItem.HasData(m_PivotTable.RowFields);
            if (!hasData)
            {
                return;
            }

            bool isDetail = rowItem.IsDataDetail;
            if (calData)
            {
                if (!isDetail)
                {
                    return;
                }
            }
            else if (isDetail)
            {
                return;
            }


            // Lines built without records (subtotals per data field) get theirs here; the data
            // level is ignored during selection on the axis that carries it.
            if (c8 == null)
            {
                if (multiDataType == PivotFieldType.Row)
                {
                    rowItem.C8Records = c8 = SelectC8(_c8, rowItem, true, m_PivotTable.RowFields);
                }
                else
                {
                    rowItem.C8Records = c8 = SelectC8(_c8, rowItem, false, m_PivotTable.RowFields);
                }
            }
            int count = this.columnSxLiNodes.Count;

            for (int i = 0; i < count; i++)
            {
                PivotLine columnItem = this.columnSxLiNodes[i];

                PivotField dataField = GetDataField(m_PivotTable, rowItem, columnItem);
                if (dataField == null)
                    // There is no dataField
                    continue;
                List<RowDataNode> tmpc8;
                if (multiDataType == PivotFieldType.Column)
                {
                    tmpc8 = SelectC8(c8, columnItem, true, m_PivotTable.ColumnFields);
                }
                else
                {
                    tmpc8 = SelectC8(c8, columnItem, false, m_PivotTable.ColumnFields);
                }

                // FillValue runs before the value is stored, so later show-values-as arithmetic
                // sees the replacement values.
                IFormulaCalcNode node1 = this.CalculateCell(tmpc8, dataField, rOffset, i);
                node1 = FillValue(node1);
                _data[rOffset, i] = node1;

            }
        }
        #endregion

        #region ShowAsSelf
        #region FindNextBaseItem
        /// <summary>
        /// Looks for the line that matches the current line except that level fieldPosition holds
        /// baseItemIndex, iterating from offset with PivotLineEnumerator. Returns -1 as soon as a
        /// line differs in a parent level.
        /// </summary>
        private int FindNextBaseItem(List<PivotLine> basedSxlis,
            int offset, int fieldPosition, int baseItemIndex)
        {
            int tempItem = -1;

            PivotLine firstSxi = basedSxlis[offset];
            PivotLineEnumerator iter1 = new PivotLineEnumerator(basedSxlis, true, offset);
            while (iter1.MoveNext())
            {

                PivotLine sxli1 = (PivotLine)(iter1.Current);

                for (int i = 0; i < fieldPosition; i++)
                {
                    if (sxli1[i] != firstSxi[i])
                    {
                        return -1;
                    }
                }

                // Lines of another depth are skipped.
                if (sxli1.ItemCount != firstSxi.ItemCount)
                {
                    continue;
                }

                // Once the base item has been seen, meeting a different item at that level ends
                // the search with -1.
                if (sxli1[fieldPosition] == baseItemIndex)
                {
                    tempItem = iter1.pos;
                }
                else if (tempItem != -1)
                {
                    return -1;
                }

                // When the base field is the deepest level, the position where the base item was
                // found is returned.
                if (fieldPosition + 1 == firstSxi.ItemCount)
                {
                    if (tempItem != -1)
                        return tempItem;
                    else
                        continue;
                }

                bool isMatched = true;

                // Otherwise the line must also agree with the current line on every deeper level.
                for (int i = fieldPosition + 1; i < firstSxi.ItemCount; i++)
                {
                    if (sxli1[i] != firstSxi[i])
                    {
                        isMatched = false;
                        break;
                    }
                }
                if (isMatched)
                    return iter1.pos;


            }
            return -1;
        }
        #endregion

        /// <summary>
        /// 相对父级或相对字段汇总百分比
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowAsSelf(PivotShowCache showCache)
        {
            // Percent of row, column or grand total. For percent of total the grand total is
            // fetched once. Base lines without data are styled empty, lines carrying another data
            // field's index are skipped, and each remaining line is divided by its denominator in
            // ShowLineAsOfSelf.
            IFormulaCalcNode grandTotal = null;

            if (showCache.dataField.ShowValuesSetting.CalculationType == PivotFieldDataDisplayFormat.PercentageOfTotal)
            {
                grandTotal = CacheGrandTotal(showCache.dataFieldIndex);
            }
            PivotLineEnumerator e = new PivotLineEnumerator(showCache.basedSxlis, true, -1);
            while (e.MoveNext())
            {
                PivotLine sxli = (PivotLine)e.Current;
                if (sxli.Type == SxLiItemType.EmptyRow
                    || !sxli.HasData(showCache.basedFields))
                {
                    SetConstForRowColumn(null, showCache, e.pos, true);
                    continue;
                }
                if (dataFieldsCount > 1 
                    && multiDataType == showCache.basedFields.Type)
                {
                    int offset = sxli.IsMultiDataOnAxis ? sxli.DataItemIndex : -1;
                    if (offset != showCache.dataFieldIndex)
                        continue;

                }
                ShowLineAsOfSelf(showCache, e.pos, grandTotal);
            }
        }

        /// <summary>
        /// 获得某一数据域的总计值
        /// </summary>
        /// <param name="dataFieldIndex">数据域的序号</param>
        /// <returns>总计值</returns>
        private IFormulaCalcNode CacheGrandTotal(int dataFieldIndex)
        {
            // Grand total of one data field for percent of total and index display.
            PivotField dataField = m_PivotTable.DataFields[dataFieldIndex];
            IFormulaCalcNode grandTotal = null;
            if (m_PivotTable.ShowRowGrandTotals && m_PivotTable.ShowColumnGrandTotals)
            {
                // With both grands shown the value sits at the bottom-right of _data. With several
                // data fields on one axis the grand lines are the last dataFieldsCount lines; e.g.
                // 10 column lines, 3 data fields, field 1 gives column 10 - 3 + 1 = 8.
                int rowIndex = rowSxLiNodes.Count - 1;
                int columnIndex = columnSxLiNodes.Count - 1;
                if (multiDataType == PivotFieldType.Column)
                {
                    columnIndex = columnSxLiNodes.Count - dataFieldsCount + dataFieldIndex;
                }
                else if (multiDataType == PivotFieldType.Row)
                {
                    rowIndex = rowSxLiNodes.Count - dataFieldsCount + dataFieldIndex;
                }
                grandTotal = _data[rowIndex, columnIndex];
            }
            else
            {
                // Without both grands the total is recomputed from all of _c8.
                grandTotal = CalculateCell(_c8, dataField, -1, -1);
            }
            return grandTotal;
        }

        /// <summary>
        /// 相对父级或相对字段汇总百分比
        /// </summary>
        /// <param name="showCache">相关信息</param>
        /// <param name="offset">起始内容偏移</param>
        /// <param name="grandTotal">总计值</param>
        private void ShowLineAsOfSelf(PivotShowCache showCache, int offset, IFormulaCalcNode grandTotal)
        {
            //行列范围
            List<PivotLine> basedSxlis = showCache.basedSxlis;
            List<PivotLine> resSxlis = showCache.resSxlis;
            IFormulaCalcNode otherVal = null;

            // Divides each cell of one base line by a denominator; lines without data are styled
            // empty.
            PivotLine sxli = basedSxlis[offset];
            if (sxli.Type == SxLiItemType.EmptyRow
                || !sxli.HasData(showCache.basedFields))
            {
                SetConstForRowColumn(null, showCache, offset, true);
                return;
            }

            // Percent of total divides by the grand total.
            if (showCache.dataField.ShowValuesSetting.CalculationType == PivotFieldDataDisplayFormat.PercentageOfTotal)
            {
                otherVal = grandTotal;
            }
            else if (showCache.hasGrand)
            {
                // Otherwise the denominator is the line's own grand cell on the opposite axis when
                // that grand exists, using the field's own grand line when data fields sit on that
                // axis.
                int index1 = (basedSxlis == rowSxLiNodes) ? offset : resSxlis.Count - 1;
                int index2 = (basedSxlis == rowSxLiNodes) ? (resSxlis.Count - 1) : offset;
                if (dataFieldsCount > 1 && multiDataType == showCache.resFields.Type)
                {
                    index1 = basedSxlis == rowSxLiNodes ? offset : resSxlis.Count - dataFieldsCount + showCache.dataFieldIndex;
                    index2 = basedSxlis == rowSxLiNodes ? resSxlis.Count - dataFieldsCount + showCache.dataFieldIndex : offset;
                }
                otherVal = _data[index1, index2];
            }
            else
            {
                // Without a grand the line's total is aggregated from its records.
                otherVal = CalculateCell(sxli.C8Records, showCache.dataField,
                    basedSxlis == rowSxLiNodes ? offset : -1, basedSxlis == rowSxLiNodes ? -1 : offset);

            }
            //在结果集中，依次处理与sxli相关
            PivotLineEnumerator iter2 = new PivotLineEnumerator(resSxlis, true, -1);
            while (iter2.MoveNext())
            {
                PivotLine sxli1 = (PivotLine)iter2.Current;
                if (sxli1.Type == SxLiItemType.EmptyRow
                    || !sxli1.HasData(showCache.resFields))
                {
                    continue;
                }

                // Cells belonging to another data field are left untouched.
                if (GetDataFieldIndex(sxli, sxli1)
                     != showCache.dataFieldIndex)
                    continue;


                //索引
                int is_row = basedSxlis == rowSxLiNodes ? offset : iter2.pos;
                int is_col = basedSxlis == rowSxLiNodes ? iter2.pos : offset;

                // fix the value
                IFormulaCalcNode thisVal = _data[is_row, is_col];

                //是否相等决定是否进行行点和列点的自动计算
                IFormulaCalcNode calcVal = null;
                // A null value shows 0 instead of dividing.
                if (thisVal != null && thisVal.NodeType == FormulaNodeType.Null)
                {
                    calcVal = FormulaNodeValueUtil.ToFormulaNode(0);
                }
                else
                {
                    FormulaCalcNodeOperatorTwo muli = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                    muli.Left = thisVal;
                    muli.Right = otherVal;
                    calcVal = muli.Calculate(relInfo);
                    //计算
                }
                // Line and result offsets map to sheet cells through firstDataRow and
                // firstDataCol.
                int location_0 = m_PivotTable.firstDataRow + is_row;
                int location_1 = m_PivotTable.firstDataCol + is_col;
                //格式
                Cell cell = this.PutCellValue(location_0, location_1, calcVal);
                this.SetMainAreaCellStyle(location_0, location_1, cell, showCache.dataField);
            }
        }
        #endregion

        #region ShowAsDifferenceFrom
        /// <summary>
        /// 计算两项的差异作为表达
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowAsDifferenceFrom(PivotShowCache showCache)
        {
            // Difference, percent of, and percent difference from a base item. The enumerator's
            // direction flag is false only for a Next base, and then it starts at the line count
            // instead of -1. ShowLineOfDifferenceFrom remembers each visited line under a key, so
            // the last visited sibling becomes the base for the next one.
            PivotField dataField = showCache.dataField;
            bool flag = dataField.ShowValuesSetting.BaseItemPositionType != PivotItemPositionType.Next;
            int count = flag ? -1 : showCache.basedSxlis.Count;
            PivotLineEnumerator iter1 = new PivotLineEnumerator(showCache.basedSxlis, flag, count);
            while (iter1.MoveNext())
            {
                PivotLine sxli = (PivotLine)iter1.Current;
                bool hasData = sxli.HasData(showCache.basedFields);
                if (!hasData)
                {
                    SetConstForRowColumn(null, showCache, iter1.pos, true);
                    continue;
                }
                // With several data fields on the base axis, only lines carrying this field's
                // index are processed.
                if (dataFieldsCount > 1 && multiDataType == showCache.basedFields.Type)
                {
                    int offset = sxli.IsMultiDataOnAxis ? sxli.DataItemIndex : -1;
                    if (offset != showCache.dataFieldIndex)
                        continue;
                }
                ShowLineOfDifferenceFrom(showCache, iter1.pos);
            }
        }



        /// <summary>
        /// 计算两项的差异作为表达
        /// </summary>
        /// <param name="showCache">相关信息</param>
        /// <param name="offset">起始内容偏移</param>
        private void ShowLineOfDifferenceFrom(PivotShowCache showCache, int offset)
        {
            // Processes one base line. A base field not on the row or column axis yields N/A
            // across the line.
            PivotField dataField = showCache.dataField;
            PivotField basedField = showCache.basedField;
            if (basedField._fieldType != PivotFieldType.Row && basedField._fieldType != PivotFieldType.Column)
            {
                SetConstForRowColumn(FormulaCalcNodeString.VALUENODE_NA, showCache, offset, false);
                return;
            }
            PivotLine sxli = showCache.basedSxlis[offset];
            bool hasData = sxli.HasData(showCache.basedFields);
            if (!hasData)
            {
                //handle the value of the item not null collection set and refreshed null values
                SetConstForRowColumn(null, showCache, offset, false);
                return;
            }
            // Grand lines and lines too shallow to contain the base field show empty.
            int positionInRegion = basedField.Position;
            int maxFlag = sxli.ItemCount - 1;
            if (sxli.IsGrand || maxFlag < positionInRegion)
            {
                SetConstForRowColumn(FormulaCalcNodeNull.Instance, showCache, offset, false);
                return;
            }

            PivotItemPositionType t = dataField.ShowValuesSetting.BaseItemPositionType;
            int baseItemIndex = dataField.ShowValuesSetting.BaseItemIndex;
            bool isEqualField = false;
            string key = "#";
            // The key is the line's items joined by #, with the base level replaced by its level
            // number for Custom or by -1 for Previous/Next, so siblings that differ only at the
            // base level share a key. E.g. items (2, 5, 1), base at level 1, Previous: #2#-1#1#.
            for (int i = 0; i < sxli.ItemCount; i++)
            {
                int t1 = sxli[i];
                if (positionInRegion == i)
                {
                    if (t == PivotItemPositionType.Custom)
                    {
                        if (baseItemIndex == sxli[i])
                        {
                            isEqualField = true;
                        }
                        t1 = i;
                    }
                    else
                    {
                        t1 = -1;//item type previous and next show as (previous) and (next)
                    }
                }
                key += PalFormatter.IntToStr(t1) + "#";
            }

            object index = showCache.Map[key];

            // The line is the base item itself: difference shows empty, percent-of shows 1 where
            // the cell has data, and the line becomes the remembered base for its key.
            if (isEqualField)
            {
                IFormulaCalcNode nullnode = FormulaCalcNodeNull.Instance;
                bool ignoreNull = false;
                switch (dataField.ShowValuesSetting.CalculationType)
                {
                    case PivotFieldDataDisplayFormat.DifferenceFrom:
                        break;
                    case PivotFieldDataDisplayFormat.PercentageOf:
                        nullnode = FormulaNodeValueUtil.ToFormulaNode(1);
                        ignoreNull = true;
                        break;
                    default:
                        break;
                }
                SetConstForRowColumn(nullnode, showCache, offset, ignoreNull);

                if (index == null)
                    showCache.Map[key] = offset;

                return;
            }
            // For Custom the base line is searched once per key and cached in the map; for
            // Previous/Next the map holds the last visited sibling.
            int baseOffset = -1;
            if (index == null)
            {
                if (t == PivotItemPositionType.Custom)
                {
                    baseOffset = FindNextBaseItem(showCache.basedSxlis, offset, positionInRegion, baseItemIndex);
                    showCache.Map[key] = baseOffset;
                }
            }
            else
            {
                baseOffset = (int)index;
            }
            // No base line: Custom gives N/A everywhere. Otherwise difference leaves cells
            // unwritten, percent-of writes 1 and percent difference writes empty, both only where
            // the cell has data.
            if (baseOffset == -1)
            {
                IFormulaCalcNode constVal = FormulaCalcNodeNull.Instance;
                bool tNotseed = false;
                switch (dataField.ShowValuesSetting.CalculationType)
                {
                    case PivotFieldDataDisplayFormat.DifferenceFrom:
                        constVal = t == PivotItemPositionType.Custom ? FormulaCalcNodeString.VALUENODE_NA : null;
                        break;
                    case PivotFieldDataDisplayFormat.PercentageOf:
                        constVal = FormulaNodeValueUtil.ToFormulaNode(1);
                        if (t == PivotItemPositionType.Custom) constVal = FormulaCalcNodeString.VALUENODE_NA;
                        else
                        {
                            tNotseed = true;
                        }
                        break;
                    case PivotFieldDataDisplayFormat.PercentageDifferenceFrom:
                        if (t == PivotItemPositionType.Custom) constVal = FormulaCalcNodeString.VALUENODE_NA;
                        else
                        {
                            tNotseed = true;
                        }
                        break;
                    default:
                        break;
                }
                SetConstForRowColumn(constVal, showCache, offset, tNotseed);
            }
            else
            {
                // Otherwise each cell is compared with the cell at the same result position on the
                // base line.
                PivotLine resSxli;
                for (int i = 0; i < showCache.resSxlis.Count; i++)
                {
                    resSxli = showCache.resSxlis[i];
                    if (!resSxli.HasData(showCache.resFields)) { continue; }

                    if (GetDataFieldIndex(sxli, resSxli)
                         != showCache.dataFieldIndex)
                        continue;
                    IFormulaCalcNode thisVal = (basedField._fieldType == PivotFieldType.Row) ?
                            _data[offset, i] : _data[i, offset];
                    IFormulaCalcNode baseVal = (basedField._fieldType == PivotFieldType.Row) ?
                            _data[baseOffset, i] : _data[i, baseOffset];

                    IFormulaCalcNode endVal = ShowLineAsDifferenceFrom(thisVal, baseVal,
                        dataField.ShowValuesSetting.CalculationType);


                    int position1 = m_PivotTable.firstDataRow + offset;
                    int position2 = m_PivotTable.firstDataCol + i;
                    // For a column base field the base offset is the sheet column and i the row.
                    if (basedField._fieldType == PivotFieldType.Column)
                    {
                        position1 = m_PivotTable.firstDataRow + i;
                        position2 = m_PivotTable.firstDataCol + offset;
                    }
                    Cell cell0 = PutCellValue(position1, position2, endVal);
                    this.SetMainAreaCellStyle(position1, position2, cell0, dataField);

                }
            }
            // Previous/Next: this line becomes the base for the next sibling with the same key.
            if (t != PivotItemPositionType.Custom)
            {
                showCache.Map[key] = offset;
            }
        }
        /// <summary>
        /// 设定某一行或者某一列统一的常值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="showCache">计算缓存</param>
        /// <param name="offset">结点的偏移值</param>
        /// <param name="ignoreNull"></param>
        private void SetConstForRowColumn(IFormulaCalcNode value, PivotShowCache showCache, int offset, bool ignoreNull)
        {
            // Writes one value across a base line, in cells whose data index matches. Every
            // matching cell is styled, whether written or not.
            PivotLine sxli = showCache.basedSxlis[offset];
            for (int i = 0; i < showCache.resSxlis.Count; i++)
            {
                PivotLine resSxli = showCache.resSxlis[i];
                if (GetDataFieldIndex(sxli, resSxli)
                     != showCache.dataFieldIndex)
                    continue;
                int idx = m_PivotTable.firstDataRow + offset;
                int idy = m_PivotTable.firstDataCol + i;
                // Coordinates swap when the result axis is the row axis, i.e. when the base line
                // is a column.
                if (showCache.resSxlis == rowSxLiNodes)
                {
                    idx = m_PivotTable.firstDataRow + i;
                    idy = m_PivotTable.firstDataCol + offset;
                }

                Cell cell = null;
                //had content
                if (resSxli.HasData(showCache.resFields))
                {
                    if (value != null)
                    {
                        // With ignoreNull the value goes only where _data holds a non-null value;
                        // a null value writes nothing.
                        if (ignoreNull)
                        {
                            IFormulaCalcNode dt = _data[idx - m_PivotTable.firstDataRow, idy - m_PivotTable.firstDataCol];
                            if (dt != null && dt.NodeType != FormulaNodeType.Null)
                            {
                                cell = PutCellValue(idx, idy, value);
                            }
                        }
                        else
                        {
                            cell = PutCellValue(idx, idy, value);
                        }
                    }
                }
                this.SetMainAreaCellStyle(idx, idy, cell, showCache.dataField);
            }
        }

        /// <summary>
        ///  计算两项的差异作为表达
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="baseValue"> 被用于相对差异计算的单元格的值</param>
        /// <param name="dataDisplayFormat">计算差异值 的类型</param>
        /// <returns>以差异形式表达相关的数值</returns>
        private IFormulaCalcNode ShowLineAsDifferenceFrom(IFormulaCalcNode value,
            IFormulaCalcNode baseValue, PivotFieldDataDisplayFormat dataDisplayFormat)
        {
            // Difference subtracts the base; percent-of divides by it; percent difference computes
            // (value - base) / base. E.g. value 120 and base 100 give 20, 1.2 and 0.2.
            switch (dataDisplayFormat)
            {
                case PivotFieldDataDisplayFormat.DifferenceFrom:
                    {
                        FormulaCalcNodeOperatorTwo calcNode = FormulaCalcNodeOperatorTwo.CreateInstanceMinus();
                        calcNode.Left = value;
                        calcNode.Right = baseValue;

                        return calcNode.Calculate(relInfo);
                    }
                case PivotFieldDataDisplayFormat.PercentageOf:
                    {
                        //主格错误
                        if (value == null || value.NodeType == FormulaNodeType.Null)
                        {
                            // An empty value gives the VALUENODE_NULL string node, and an empty
                            // base gives a null node.
                            return FormulaCalcNodeString.VALUENODE_NULL; //除0特值
                        }
                        if (baseValue == null || baseValue.NodeType == FormulaNodeType.Null)
                        {
                            return FormulaCalcNodeNull.Instance;
                        }
                        FormulaCalcNodeOperatorTwo node = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                        node.Left = value;
                        node.Right = baseValue;
                        return node.Calculate(relInfo);
                    }
                case PivotFieldDataDisplayFormat.PercentageDifferenceFrom:
                    {
                        //主格错误
                        if (value == null || value.NodeType == FormulaNodeType.Null)
                        {
                            return FormulaCalcNodeString.VALUENODE_NULL; //除0特值
                        }
                        if (baseValue == null || baseValue.NodeType == FormulaNodeType.Null)
                        {
                            return FormulaCalcNodeNull.Instance;
                        }

                        FormulaCalcNodeOperatorTwo node = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                        FormulaCalcNodeOperatorTwo muli = FormulaCalcNodeOperatorTwo.CreateInstanceMinus();
                        muli.Left = value;
                        muli.Right = baseValue;
                        node.Left = muli;
                        node.Right = baseValue;

                        return node.Calculate(relInfo);
                    }
                default:
                    return value;
            }
        }
        #endregion

        #region ShowAsRunningTotalIn
        /// <summary>
        /// 计算选定字段总和作为合计，求取分类汇总后的行或者列的数值之和
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowAsRunningTotalIn(PivotShowCache showCache)
        {
            // Running total, or percent of running total, along the base field.
            Hashtable totalMap = null;
            int offset = -1;

            if (showCache.dataField.ShowValuesSetting.CalculationType
                == PivotFieldDataDisplayFormat.PercentageOfRunningTotalIn)
            {
                // For percent of running total a first pass accumulates without writing; at its
                // end the map holds, per key, the running total at the last line, i.e. the total
                // of the whole run.
                PivotLineEnumerator enum1 = new PivotLineEnumerator(showCache.basedSxlis, true, offset);
                while (enum1.MoveNext())
                {
                    PivotLine sxli = (PivotLine)enum1.Current;
                    bool hasData = sxli.HasData(showCache.basedFields);

                    if (!hasData)
                    {
                        continue;
                    }

                    if (dataFieldsCount > 1)
                    {
                        int dataItemIndex = sxli.IsMultiDataOnAxis ? sxli.DataItemIndex : -1;
                        if (dataItemIndex != showCache.dataFieldIndex)
                            continue;
                    }
                    ShowLineAsRunningTotalIn(showCache, enum1.pos, false, null);
                }
                // That map becomes totalMap and a fresh one is used, so the second pass recomputes
                // running totals from zero and divides by the first pass' final values.
                totalMap = showCache.Map;
                showCache.Map = new Hashtable();
            }

            PivotLineEnumerator iter1 = new PivotLineEnumerator(showCache.basedSxlis, true, offset);
            while (iter1.MoveNext())
            {
                PivotLine sxli = (PivotLine)iter1.Current;
                bool hasData = sxli.HasData(showCache.basedFields);

                if (!hasData)
                {
                    SetConstForRowColumn(null, showCache, iter1.pos, true);
                    continue;
                }

                if (dataFieldsCount > 1)
                {
                    int dataItemIndex = sxli.IsMultiDataOnAxis ? sxli.DataItemIndex : -1;
                    if (dataItemIndex != showCache.dataFieldIndex)
                        continue;
                }

                ShowLineAsRunningTotalIn(showCache, iter1.pos, true, totalMap);


            }

        }
        /// <summary>
        /// 显示排名
        /// </summary>
        /// <param name="showCache"></param>
        private void ShowAsRank(PivotShowCache showCache)
        {
            // Ranks each base line's cells among result lines that share the same outer items;
            // ShowLineAsRank does the work per base line.
            int offset = -1;
            PivotLineEnumerator basedLines = new PivotLineEnumerator(showCache.basedSxlis, true, offset);
            while (basedLines.MoveNext())
            {
                ShowLineAsRank(showCache, basedLines.pos);
            }


        }
        private void ShowLineAsRank(PivotShowCache showCache, int offset)
        {
            // A base field not on the row or column axis yields N/A; empty or data-less base lines
            // are styled only.
            PivotLine sxli = showCache.basedSxlis[offset];
            PivotField basedField = showCache.basedField;
            if (basedField._fieldType != PivotFieldType.Row && basedField._fieldType != PivotFieldType.Column)
            {
                SetConstForRowColumn(FormulaCalcNodeString.VALUENODE_NA, showCache, offset, false);
                return;
            }
            bool hasData = sxli.Type != SxLiItemType.EmptyRow
                && sxli.HasData(showCache.basedFields);
            if (!hasData)
            {
                //handle the value of the item not null collection set and refreshed null values
                SetConstForRowColumn(null, showCache, offset, false);
                return;
            }


            // Groups result lines by key and, per group, collects positions by value in a
            // SortedList, so equal values share one entry.
            Hashtable map = new Hashtable();
            PivotLineEnumerator vISibleSxlis = new PivotLineEnumerator(showCache.resSxlis, true, -1);
            while (vISibleSxlis.MoveNext())
            {
                PivotLine t = (PivotLine)vISibleSxlis.Current;
                int position = basedField.Position;
                int maxFlag = t.ItemCount - 1;
                if (GetDataFieldIndex(t, null)
                    != showCache.dataFieldIndex)
                    continue;

                // Empty, grand, too shallow or data-less result lines are styled and left
                // unranked.
                if (t.Type == SxLiItemType.EmptyRow || t.IsGrand || maxFlag < position || (!t.HasData(showCache.resFields)))
                {
                    int index1 = (showCache.resSxlis == rowSxLiNodes) ? vISibleSxlis.pos : offset;
                    int index2 = (showCache.resSxlis == rowSxLiNodes) ? offset : vISibleSxlis.pos;
                    int location_0 = m_PivotTable.firstDataRow + index1;
                    int location_1 = m_PivotTable.firstDataCol + index2;

                    //如果条目不符合 清空值
                    this.SetMainAreaCellStyle(location_0, location_1, null, showCache.dataField);
                    continue;
                }
                // Key: levels before the base position keep their item, the rest become -1, except
                // the deepest level, which keeps its item unless it is the base level. E.g. items
                // (4, 2, 7), base position 1, gives #4#-1#7#.
                string key = "#";
                int len = t.ItemCount;
                for (int i = 0; i < len; i++)
                {
                    if (i == len - 1)
                    {
                        if (i == position)
                        {
                            key += "-1#";
                        }
                        else
                        {
                            key += PalFormatter.IntToStr(t[i]) + "#";
                        }
                    }
                    else
                    {
                        if (i < position)
                        {
                            key += PalFormatter.IntToStr(t[i]) + "#";
                        }
                        else
                        {
                            key += "-1#";
                        }
                    }
                }
                SortedList res = (SortedList)map[key];
                if (res == null)
                {
                    res = new SortedList();
                    map[key] = res;
                }
                int index = (showCache.resSxlis == rowSxLiNodes) ? vISibleSxlis.pos : offset;
                int id = (showCache.resSxlis == rowSxLiNodes) ? offset : vISibleSxlis.pos;
                IFormulaCalcNode node = _data[index, id];

                //1.column count 从单元格中获取序列,设定的默认操作方法为行点.列值大小自动按照循序进行编写
                if (node.NodeType == FormulaNodeType.Double)
                {
                    // Numeric cells are collected by value; errors and nulls are only restyled.
                    double predefinedValu = (double)node.NodeValue;

                    IntArrayList tempVal = (IntArrayList)res[predefinedValu];
                    if (tempVal == null)
                    {
                        tempVal = new IntArrayList();
                        res[predefinedValu] = tempVal;
                    }
                    tempVal.Add(vISibleSxlis.pos);
                    continue;
                }
                //3. 其他(ErrorIFormulaCalcNode、null) show cell as it.
                int row = m_PivotTable.firstDataRow + index;
                int column = m_PivotTable.firstDataCol + id;
                Cell cell = cells[row, column];
                this.SetMainAreaCellStyle(row, column, cell, showCache.dataField);
            }
            //复写
            foreach (SortedList resLine in map.Values)
            {

                // For largest-to-smallest the counter starts at the group size plus one and counts
                // down, so the largest value gets rank 1; smallest-to-largest counts up from 0.
                int count = 0;
                if (showCache.dataField.ShowValuesSetting.CalculationType
                     == PivotFieldDataDisplayFormat.RankLargestToSmallest)
                {
                    foreach (IntArrayList predefinedValue in resLine.Values)
                    {
                        count += predefinedValue.Count;
                    }
                    count++;
                }
                //iter the item set in the vertical or horizontal row.
                foreach (IntArrayList predefinedValue in resLine.Values)
                {
                    for (int i = 0; i < predefinedValue.Count; i++)
                    {
                        if (showCache.dataField.ShowValuesSetting.CalculationType
                             == PivotFieldDataDisplayFormat.RankSmallestToLargest)
                        {
                            count++;
                        }
                        else
                        {
                            count--;
                        }

                        // Ties get consecutive ranks in line order: values 5, 9, 5 ascending give
                        // the two 5s ranks 1 and 2 and the 9 rank 3.
                        int rtmp1 = predefinedValue[i];

                        int index = showCache.resSxlis == rowSxLiNodes ? rtmp1 : offset;
                        int id = showCache.resSxlis == rowSxLiNodes ? offset : rtmp1;

                        int row = m_PivotTable.firstDataRow + index;
                        int column = m_PivotTable.firstDataCol + id;

                        Cell cell = cells[row, column];
                        cell.PutValue(count);
                        this.SetMainAreaCellStyle(row, column, cell, showCache.dataField);
                    }
                }
            }


        }
        /// <summary>
        /// 计算选定字段总和作为合计，求取分类汇总后的行或者列的数值之和
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowLineAsRunningTotalIn(PivotShowCache showCache, int offset, bool calData, Hashtable totalMap)
        {
            //行列范围
            PivotField basedField = showCache.basedField;
            // Processes one base line; with calData false nothing is written and only the
            // accumulators change. A base field off the row and column axes gives N/A.
            if (basedField._fieldType != PivotFieldType.Row && basedField._fieldType != PivotFieldType.Column)
            {
                if (calData) SetConstForRowColumn(FormulaCalcNodeString.VALUENODE_NA, showCache, offset, false);
                return;
            }

            PivotLine sxli = showCache.basedSxlis[offset];
            if (sxli.Type == SxLiItemType.EmptyRow
                || !sxli.HasData(showCache.basedFields))
            {
                if (calData) SetConstForRowColumn(null, showCache, offset, false);
                return;
            }
            int position = basedField.Position;
            int maxFlag = sxli.ItemCount - 1;
            // Grand lines and lines too shallow to contain the base field show empty.
            if (sxli.IsGrand || maxFlag < position)
            {
                if (calData) SetConstForRowColumn(null, showCache, offset, false);
                return;
            }


            // Lines that differ only at the base level share a key and thus one accumulator array,
            // one slot per result line; e.g. items (4, 2, 7) with base at level 1 give #4#-1#7#.
            string key = "#";
            for (int i = 0; i < sxli.ItemCount; i++)
            {
                if (i == position)
                {
                    key += "-1#";
                }
                else
                {
                    key += PalFormatter.IntToStr(sxli[i]) + "#";
                }
            }
            IFormulaCalcNode[] values = showCache.Map[key] as IFormulaCalcNode[];
            if (values == null)
            {
                values = new IFormulaCalcNode[showCache.resSxlis.Count];
                showCache.Map[key] = values;
            }

            PivotLine resSxli;
            // Each cell with data adds its value to its slot. An empty cell shows the running
            // total so far, or 0 if none. E.g. months 10, 20, empty, 5 show 10, 30, 30, 35.
            for (int i = 0; i < showCache.resSxlis.Count; i++)
            {
                resSxli = showCache.resSxlis[i];
                IFormulaCalcNode thisVal = null;
                if (resSxli.HasData(showCache.resFields))
                {
                    IFormulaCalcNode valueinBasedSxli = (showCache.basedSxlis == rowSxLiNodes) ?
                            _data[offset, i] : _data[i, offset];
                    IFormulaCalcNode tmpF = values[i];

                    if (valueinBasedSxli == null
                        || valueinBasedSxli.NodeType == FormulaNodeType.Null)
                    {
                        thisVal = tmpF;
                    }
                    else
                    {
                        FormulaCalcNodeOperatorTwo muli = FormulaCalcNodeOperatorTwo.CreateInstanceAdd();
                        muli.Left = valueinBasedSxli;
                        muli.Right = tmpF;

                        thisVal = muli.Calculate(relInfo);
                        //计算
                    }

                    //主格错误
                    if (thisVal == null || thisVal.NodeType == FormulaNodeType.Null)
                    {
                        // A null sum shows 0 but is not stored, so the accumulator keeps its
                        // earlier value.
                        thisVal = FormulaNodeValueUtil.ToFormulaNode(0);
                    }
                    else
                    {
                        values[i] = thisVal;
                    }
                }
                if (calData)
                {
                    // Percent of running total divides by the first pass' final total for the same
                    // key and slot; a missing total leaves the cell empty.
                    if (showCache.dataField.ShowValuesSetting.CalculationType
                        == PivotFieldDataDisplayFormat.PercentageOfRunningTotalIn)
                    {
                        IFormulaCalcNode[] totals = (IFormulaCalcNode[])totalMap[key];
                        IFormulaCalcNode totalInBasedSxli = totals[i];

                        if (totalInBasedSxli == null ||
                            totalInBasedSxli.NodeType == FormulaNodeType.Null)
                        {
                            thisVal = null;
                        }
                        else
                        {
                            FormulaCalcNodeOperatorTwo muli = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                            muli.Left = thisVal;
                            muli.Right = totalInBasedSxli;

                            thisVal = muli.Calculate(relInfo);
                        }
                    }
                    int location_0 = m_PivotTable.firstDataRow + ((showCache.basedSxlis == rowSxLiNodes) ? offset : i);
                    int location_1 = m_PivotTable.firstDataCol + ((showCache.basedSxlis == rowSxLiNodes) ? i : offset);
                    Cell cell = PutCellValue(location_0, location_1, thisVal);
                    this.SetMainAreaCellStyle(location_0, location_1, cell, showCache.dataField);
                }
            }
        }
        #endregion

        #region ShowAsIndex
        /// <summary>
        /// 以索引形式显示数据
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowAsIndex(PivotShowCache showCache)
        {
            // Index = value × grand total / (row grand × column grand). E.g. value 10, grand total
            // 100, row grand 20, column grand 25 gives 1000 / 500 = 2.
            PivotField dataField = m_PivotTable.DataFields[showCache.dataFieldIndex];
            IFormulaCalcNode[] rowGrand = this.CacheRowGrand(showCache.dataFieldIndex);
            IFormulaCalcNode[] columnGrand = this.CacheColumnGrand(showCache.dataFieldIndex);
            IFormulaCalcNode grandTotal = this.CacheGrandTotal(showCache.dataFieldIndex);
            //行列范围
            PivotFieldCollection fields = m_PivotTable.ColumnFields;
            for (int i = 0; i < rowSxLiNodes.Count; i++)
            {
                PivotLine sxli = rowSxLiNodes[i];
                bool hasData = sxli.HasData(m_PivotTable.RowFields);
                if (!hasData)
                {
                    SetConstForRowColumn(null, showCache, i, true);
                    continue;
                }
                // The grand row shows 1 wherever there is data; lines without data are styled
                // empty.
                if (sxli.IsGrand)
                {
                    SetConstForRowColumn(FormulaNodeValueUtil.ToFormulaNode(1), showCache, i, true);
                    continue;
                }
                for (int j = 0; j < columnSxLiNodes.Count; j++)
                {
                    PivotLine resSxli = columnSxLiNodes[j];
                    if (GetDataFieldIndex(sxli, resSxli)
                         != showCache.dataFieldIndex)
                        continue;


                    IFormulaCalcNode value = null;
                    if (resSxli.HasData(m_PivotTable.ColumnFields))
                    {
                        IFormulaCalcNode val = _data[i, j];
                        // A null value stays empty, and the grand column shows 1.
                        if (val == null) value = null;
                        else if (resSxli != null && resSxli.IsGrand) value = FormulaNodeValueUtil.ToFormulaNode(1);
                        else
                        {
                            FormulaCalcNodeOperatorTwo dv = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                            FormulaCalcNodeOperatorTwo ml1 = FormulaCalcNodeOperatorTwo.CreateInstanceMultiply();
                            FormulaCalcNodeOperatorTwo ml2 = FormulaCalcNodeOperatorTwo.CreateInstanceMultiply();
                            dv.Left = ml1;
                            dv.Right = ml2;
                            ml1.Left = val;
                            ml1.Right = grandTotal;
                            ml2.Left = rowGrand[i];
                            ml2.Right = columnGrand[j];

                            value = dv.Calculate(relInfo);
                        }
                    }
                    int position0 = m_PivotTable.firstDataRow + i;
                    int position1 = m_PivotTable.firstDataCol + j;
                    Cell cell = this.PutCellValue(position0, position1, value);


                    this.SetMainAreaCellStyle(position0, position1, cell, dataField);
                }
            }
        }
        /// <summary>
        /// 在任意一行内预先期望的复合计算
        /// </summary>
        /// <param name="dataFieldPosition">数据源</param>
        /// <returns>最后一行的计算出的值</returns>
        private IFormulaCalcNode[] CacheRowGrand(int dataFieldPosition)
        {
            // Each row line's grand value for one data field: the last column of _data, or the
            // field's own grand column when data fields are on the column axis; e.g. 10 column
            // lines, 3 fields, field 0 uses column 7.
            List<PivotLine> sxlis = rowSxLiNodes;
            //行
            IFormulaCalcNode[] values = new IFormulaCalcNode[sxlis.Count];
            if (m_PivotTable.ShowColumnGrandTotals)
            {
                int index = columnSxLiNodes.Count - 1;
                if (multiDataType == PivotFieldType.Column)
                {
                    index = index - dataFieldsCount + 1 + dataFieldPosition;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = _data[i, index];
                }
            }
            else
            {
                // Without column grands each row's total is recomputed from the line's records.
                for (int i = 0; i < sxlis.Count; i++)
                {
                    PivotLine sxli = sxlis[i];
                    values[i] = CalculateCell(sxli.C8Records,
                        m_PivotTable.DataFields[dataFieldPosition], i, -1);
                }
            }
            return values;
        }
        /// <summary>
        /// 在任意一列内预先期望的复合计算
        /// </summary>
        /// <param name="dataFieldPosition">数据源</param>
        /// <returns>最后一列的计算出的值</returns>
        private IFormulaCalcNode[] CacheColumnGrand(int dataFieldPosition)
        {
            // Column counterpart of CacheRowGrand, reading the last row of _data or recomputing
            // from each column line's records.
            List<PivotLine> sxlis = columnSxLiNodes;
            //列
            IFormulaCalcNode[] values = new IFormulaCalcNode[sxlis.Count];
            if (m_PivotTable.ShowRowGrandTotals)
            {
                int index = rowSxLiNodes.Count - 1;
                if (multiDataType == PivotFieldType.Row)
                {
                    index = index - dataFieldsCount + 1 + dataFieldPosition;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = _data[index, i];
                }
            }
            else
            {
                for (int i = 0; i < sxlis.Count; i++)
                {
                    PivotLine sxli = sxlis[i];
                    values[i] = CalculateCell(sxli.C8Records,
                        m_PivotTable.DataFields[dataFieldPosition], -1, i);
                }
            }
            return values;
        }
        #endregion

        #region ShowOfParentRC
        /// <summary>
        /// 相对父级行或者列汇总的百分比
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowOfParentRC(PivotShowCache showCache)
        {
            // Percent of parent row or column total. pm is the parent level: one above the line's
            // deepest level, or two above when the deepest level is the data field and several
            // data fields exist.
            PivotLineEnumerator lines = new PivotLineEnumerator(showCache.basedSxlis, true, -1);
            while (lines.MoveNext())
            {
                PivotLine basedSxli = (PivotLine)lines.Current;
                if (basedSxli.Type == SxLiItemType.EmptyRow
                    || !basedSxli.HasData(showCache.basedFields))
                {
                    SetConstForRowColumn(null, showCache, lines.pos, true);
                    continue;
                }
                if (dataFieldsCount > 1 && multiDataType == showCache.basedFields.Type)
                {
                    int offset = basedSxli.IsMultiDataOnAxis ? basedSxli.DataItemIndex : -1;
                    if (offset != showCache.dataFieldIndex)
                        continue;
                }
                int pm = basedSxli.ItemCount - 2;
                if (dataFieldsCount > 1 && showCache.basedFields[pm + 1].IsPivotDataField)
                {
                    --pm;
                }
                ShowLineOfParentRC(showCache, lines.pos, pm);//+-1
            }
        }

        /// <summary>
        /// 在任意一行内预先期望的复合计算
        /// </summary>
        /// <param name="showCache">相关信息</param>
        /// <param name="offset">下标偏移</param>
        /// <param name="pm">确定某一个结点搜索的深度</param>
        /// <returns>最后一行的计算出的值</returns>
        private IFormulaCalcNode[] CacheTotal(PivotShowCache showCache, int offset, int pm)
        {
            // 获得该行的基准显示项
            List<PivotLine> basedSxlis = showCache.basedSxlis;
            // Returns, for one base line, the parent totals for every result line.
            List<PivotLine> resSxlis = showCache.resSxlis;
            PivotLine l = basedSxlis[offset];
            IFormulaCalcNode[] values = new IFormulaCalcNode[resSxlis.Count];

            // A top-level line or pm -1 uses the grand total: read from the grand line when shown,
            // the field's own grand line when data fields are on the base axis, or aggregated per
            // result line otherwise.
            if (l.ItemCount == 1 || pm == -1)  // pm == -1 means ShowSubTotal == F
            {
                if (showCache.hasGrand)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        int idx = basedSxlis.Count - 1;
                        if (multiDataType == showCache.basedFields.Type)
                        {
                            idx = basedSxlis.Count - dataFieldsCount + showCache.dataFieldIndex;
                        }
                        int idy = i;
                        // For a column base axis the row and column indexes swap.
                        if (showCache.basedFields.Type == PivotFieldType.Column)
                        {
                            int tmp2 = idx;
                            idx = idy;
                            idy = tmp2;
                        }
                        values[i] = _data[idx, idy];
                    }
                }
                else
                {
                    for (int i = 0; i < resSxlis.Count; i++)
                    {
                        PivotLine sxli = resSxlis[i];
                        values[i] = CalculateCell(sxli.C8Records,
                            showCache.dataField,
                            showCache.basedFields.Type == PivotFieldType.Row ? -1 : i,
                            showCache.basedFields.Type == PivotFieldType.Row ? i : -1);
                    }
                }
            }
            else
            {
                // A parent field without subtotals has no subtotal line, so the total is
                // aggregated from the detail records of lines from offset onward that share the
                // parent, stopping at the first line that does not.
                if (showCache.basedFields[pm].NoSubtotals)
                {
                    List<RowDataNode> c8Records = new List<RowDataNode>();
                    for (int i = offset; i < basedSxlis.Count; i++)
                    {
                        PivotLine sxli = basedSxlis[i];
                        if (sxli == l || sxli.IsSameParent(l, pm))
                        {
                            if (sxli.IsDataDetail)
                            {
                                foreach (RowDataNode c8 in sxli.C8Records)
                                {
                                    c8Records.Add(c8);
                                }
                            }
                        }
                        else
                        {

                            break;
                        }
                    }
                    for (int i = 0; i < resSxlis.Count; i++)
                    {
                        PivotLine sxli = resSxlis[i];
                        List<RowDataNode> list = this.SelectC8(c8Records, sxli,
                            multiDataType == showCache.basedFields.Type, showCache.resFields);
                        values[i] = CalculateCell(list, showCache.dataField,
                            showCache.basedFields.Type == PivotFieldType.Row ? -1 : i,
                            showCache.basedFields.Type == PivotFieldType.Row ? i : -1);
                    }
                }
                else
                {
                    // Otherwise the parent's subtotal line is read. With subtotals at the top it
                    // is this line when pm is the deepest level, else the line before it. With
                    // subtotals at the bottom it is the first later total line of depth pm + 1,
                    // defaulting to the last line.
                    int index = basedSxlis.Count - 1;
                    if (showCache.basedFields[pm].ShowSubtotalAtTop)
                    {
                        if (pm == l.ItemCount - 1)
                        {
                            index = offset;
                        }
                        else
                        {
                            index = offset - 1;
                        }
                    }
                    else
                    {
                        for (int i = offset + 1; i < basedSxlis.Count; i++)
                        {
                            PivotLine sx = basedSxlis[i];
                            if (sx.IsTotal && sx.ItemCount == pm + 1)
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < values.Length; i++) values[i] =
                        (showCache.basedFields.Type == PivotFieldType.Row) ?
                                _data[index, i] : _data[i, index];
                }
            }
            return values;
        }

        /// <summary>
        /// 在处理一行内预先期望的复合计算
        /// </summary>
        /// <param name="showCache">相关信息</param>
        /// <param name="offset">下标偏移</param>
        /// <param name="pm">确定某一个结点搜索的深度</param>
        private void ShowLineOfParentRC(PivotShowCache showCache, int offset, int pm)
        {
            // Parent totals are cached under the key of items 0 to pm, so all children of one
            // parent share one CacheTotal call.
            List<PivotLine> basedSxlis = showCache.basedSxlis;
            PivotLine sxli = basedSxlis[offset];
            string key = "#";
            for (int i = 0; i <= pm; i++)
            {
                key += PalFormatter.IntToStr(sxli[i]) + "#";
            }
            IFormulaCalcNode[] totals = showCache.Map[key] as IFormulaCalcNode[];
            if (totals == null)
            {
                totals = CacheTotal(showCache, offset, pm);
                showCache.Map[key] = totals;
            }

            PivotLineEnumerator lines = new PivotLineEnumerator(showCache.resSxlis, true, -1);
            while (lines.MoveNext())
            {
                PivotLine t = (PivotLine)lines.Current;
                if (GetDataFieldIndex(sxli, t) != showCache.dataFieldIndex)
                    continue;
                IFormulaCalcNode val = null;
                //Data position  Horizontal vertical
                int index1 = basedSxlis == rowSxLiNodes ? offset : lines.pos;
                int index2 = basedSxlis == rowSxLiNodes ? lines.pos : offset;
                if (t.Type != SxLiItemType.EmptyRow && t.HasData(showCache.resFields))
                {
                    IFormulaCalcNode value = _data[index1, index2];
                    IFormulaCalcNode total = totals[lines.pos];
                    // An empty total leaves the cell empty, an empty value shows 0, and for
                    // percent of parent total a line at the parent level itself shows 1; otherwise
                    // the value is divided by the total.
                    if (total == null || total.NodeType == FormulaNodeType.Null)
                    {
                        val = null;
                    }
                    else if (value == null || value.NodeType == FormulaNodeType.Null)
                    {
                        val = FormulaNodeValueUtil.ToFormulaNode(0);
                    }
                    else if (pm == sxli.ItemCount - 1
                        && showCache.dataField.ShowValuesSetting.CalculationType
                            == PivotFieldDataDisplayFormat.PercentageOfParentTotal)
                    {
                        val = FormulaNodeValueUtil.ToFormulaNode(1);
                    }
                    else
                    {
                        FormulaCalcNodeOperatorTwo div = FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
                        div.Left = value;
                        div.Right = total;

                        val = div.Calculate(relInfo);
                    }
                }

                int location_0 = m_PivotTable.firstDataRow + index1;
                int location_1 = m_PivotTable.firstDataCol + index2;
                Cell cell0 = PutCellValue(location_0, location_1, val);
                this.SetMainAreaCellStyle(location_0, location_1, cell0, showCache.dataField);

            }

        }
        #endregion

        #region ShowOfParentTotal
        /// <summary>
        /// 相对父级总计的百分比
        /// </summary>
        /// <param name="showCache">相关信息</param>
        private void ShowOfParentTotal(PivotShowCache showCache)
        {
            // Percent of parent total. A base field off the row and column axes gives N/A on every
            // row line with data.
            if (showCache.basedField._fieldType != PivotFieldType.Row && showCache.basedField._fieldType != PivotFieldType.Column)
            {
                for (int it = 0; it < rowSxLiNodes.Count; ++it)
                {
                    PivotLine sxli = rowSxLiNodes[it];
                    if (sxli.Type == SxLiItemType.EmptyRow
                        || !sxli.HasData(m_PivotTable.RowFields))
                    {
                        SetConstForRowColumn(null, showCache, it, false);
                        continue;
                    }
                    SetConstForRowColumn(FormulaCalcNodeString.VALUENODE_NA, showCache, it, false);
                }
                return;
            }
            List<PivotLine> basedSxlis = showCache.basedSxlis;
            List<PivotLine> resSxlis = showCache.resSxlis;
            int position = showCache.basedField.Position;//Position of param set in the dic
            //行列范围
            PivotLineEnumerator lines = new PivotLineEnumerator(basedSxlis, true, -1);
            while (lines.MoveNext())
            {
                PivotLine sxli = (PivotLine)lines.Current;
                if (sxli.Type == SxLiItemType.EmptyRow)
                {
                    SetConstForRowColumn(null, showCache, lines.pos, true);
                    continue;
                }
                if (GetDataFieldIndex(sxli, null)
                    != showCache.dataFieldIndex)
                    continue;

                // Grand lines, lines shallower than the base field and lines without data show
                // empty.
                if (sxli.Type == SxLiItemType.GrandTotal
                    || sxli.ItemCount - 1 < position
                    || (!sxli.HasData(showCache.basedFields)))
                {
                    SetConstForRowColumn(null, showCache, lines.pos, true);
                }
                else
                {
                    // Lines at the base level show 1; deeper lines are divided by their ancestor
                    // at that level, found through ShowLineOfParentRC with pm equal to the base
                    // position.
                    if (sxli.ItemCount - 1 == position)
                    {
                        SetConstForRowColumn(FormulaNodeValueUtil.ToFormulaNode(1), showCache, lines.pos, true);
                    }
                    else
                    {
                        ShowLineOfParentRC(showCache, lines.pos, position);
                    }
                }
            }
        }
        #endregion

        #region get one cell

        /// <summary>
        /// 获得结果集中的值用于计算
        /// </summary>
        /// <param name="sxNameIndex">索引</param>
        /// <returns>值对象</returns>
        internal IFormulaCalcNode GetValueInCalculatedItem(int sxNameIndex, FormulaCalcRelInfo relInfo)
        {
            // Resolves one operand of a calculated item's formula. The SxName lists field/item
            // pairs; records of the current cell are kept when they carry any listed item, or when
            // a pair names an item flagged IsFormula0.
            SxName name = _CacheCalc._CacheCalItem.SxNames[sxNameIndex];
            List<RowDataNode> c8res = new List<RowDataNode>();
            List<RowDataNode> resC8 = _CacheCalc._CacheRecords;
            SxNamePair pair = null;
            for (int i = 0; i < resC8.Count; i++)
            {
                RowDataNode c8 = resC8[i];
                bool ok = false;
                SxNamePairs list = name.Pairs;
                for (int j = list.Count, l = 0; l < j; l++)
                {
                    pair = list[l];
                    // Each record is tested against its value at the pair's field index.
                    if ((ushort)c8.RowData[pair.Field].IndexValue == pair.ItemIndex)
                    {
                        ok = true;
                        break;
                    }
                    PivotField baseField = m_PivotTable.BaseFields[pair.Field];
                    if (pair.ItemIndex < baseField.PivotItems.Count)
                    {
                        PivotItem baseItem = baseField.PivotItems[pair.ItemIndex];
                        if (baseItem.IsFormula0)
                        {
                            ok = true;
                            break;
                        }
                    }
                }
                if (ok)
                {
                    c8res.Add(c8);
                }
            }
            // When both offsets are known, the current line is cloned with the operand's item
            // substituted at that field's position, and the value is computed for that substituted
            // line. CalItemType 2, set by CalculateCell for column items, clones the column line;
            // otherwise the row line.
            if (_CacheCalc._CacheCOffset != -1 && _CacheCalc._CacheROffset != -1 && pair != null)
            {
                int position = FieldPosInRegion[pair.Field];
                if (_CacheCalc.CalItemType == 2)
                {
                    PivotLine sxli = columnSxLiNodes[_CacheCalc._CacheCOffset];
                    if (sxli[position] != pair.ItemIndex)
                    {
                        PivotLine sxlicopy = sxli.Clone();
                        sxlicopy[position] = pair.ItemIndex;
                        PivotLine rSli = rowSxLiNodes[_CacheCalc._CacheROffset];
                        return CalculateCell(c8res, _CacheCalc._CacheDataField, _CacheCalc._CacheROffset,
                            -1, rSli, sxlicopy);
                    }
                }
                else
                {
                    PivotLine sxli = rowSxLiNodes[_CacheCalc._CacheROffset];
                    if (sxli[position] != pair.ItemIndex)
                    {
                        PivotLine sxlicopy = sxli.Clone();
                        sxlicopy[position] = pair.ItemIndex;
                        PivotLine cSli = columnSxLiNodes[_CacheCalc._CacheCOffset];
                        return CalculateCell(c8res, _CacheCalc._CacheDataField, -1,
                            _CacheCalc._CacheCOffset, sxlicopy, cSli);
                    }
                }
            }
            // Otherwise the matched records are summed, whatever the data field's own function is.
            int count = 0;
            bool flag = false;
            ArrayList resNumberList = PivotCalculatorHelper.GetNumbericList(
                c8res, false, _CacheCalc._CacheDataField, Flags
                , ConsolidationFunction.Sum
                , m_PivotTable._pivotCache
                , out count, out flag);
            return PivotFunctionHelper.CalcFunction(ConsolidationFunction.Sum, count, resNumberList, flag);
        }

        /// <summary>
        /// 获得计算缓存
        /// </summary>
        /// <param name="rOffset">行偏移</param>
        /// <param name="cOffset">列偏移</param>
        /// <param name="dataField">计算的数据域</param>
        /// <param name="calcItem">如果是计算成员需要加以参考，计算数据域</param>
        /// <param name="c8Records">计算缓存集合</param>
        /// <param name="calItemType">格式化的计算成员类型</param>
        /// <returns>计算缓存</returns>
        private PivotCalcCache SetPivotCalcCache(int rOffset
            , int cOffset
            , PivotField dataField
            , PivotCalculatedItem calcItem
            , List<RowDataNode> c8Records
            , int calItemType)
        {
            // Registers the calculator for formula callbacks, installs a new context and returns
            // the previous one; callers restore it into _CacheCalc after evaluating, so nested
            // evaluations unwind in order.
            relInfo.Cache.PivotCalculator = this;
            PivotCalcCache cache = _CacheCalc;
            _CacheCalc = new PivotCalcCache();
            _CacheCalc._CacheRecords = c8Records;
            _CacheCalc._CacheCalItem = calcItem;
            _CacheCalc._CacheROffset = rOffset;
            _CacheCalc._CacheCOffset = cOffset;
            _CacheCalc._CacheDataField = dataField;
            _CacheCalc.CalItemType = calItemType;
            return cache;

        }
        #endregion

        #region CreateSxLiRecords

        /// <summary>
        /// Appends a line built from the current contents of the shared sxli buffer and the given
        /// records.
        /// </summary>
        private void AddSxLi(int[] sxli, List<RowDataNode> c8)
        {
            currentSxLis.Add(new PivotLine(sxli, true, c8));
        }

        /// <summary>
        /// Builds the row lines, then the column lines, then sizes _data. An axis without fields
        /// still gets one line holding all of _c8 when the table has fields elsewhere.
        /// </summary>
        private void CreateSxLiRecords(FormulaCalcRelInfo relInfo)
        {
            bool hasPivotDataField = false;

            // Row
            if (rowFieldsCount > 0)
            {
                // The buffer's first four slots hold values that CreateSxLis updates as it
                // descends; slot 4 + level holds the item index of each level and starts at 32767.
                int[] row = new int[4 + rowFieldsCount];
                for (int i = 0; i < rowFieldsCount; i++)
                {
                    PivotField field = m_PivotTable.RowFields[i];
                    if (field.IsPivotDataField) hasPivotDataField = true;
                    row[4 + i] = 32767;
                }
                if (multiDataType == PivotFieldType.Row)
                {
                    // On the data axis 4096 is ORed into slot 3 for every line built from this
                    // buffer.
                    row[3] |= 4096;
                }

                m_PivotTable._rowSxLi = currentSxLis = new List<PivotLine>();
                rowSxLiNodes = currentSxLis;
                // Field layouts are set before the walk that reads them.
                this.m_PivotTable.RowFields.SetFieldLayouts();
                CreateSxLis(RowRootNode, m_PivotTable.RowFields, row, 0, hasPivotDataField, relInfo);
            }
            else
            {
                this.m_PivotTable._rowSxLi = currentSxLis = new List<PivotLine>();
                rowSxLiNodes = currentSxLis;
                if (m_PivotTable.ColumnFields.Count > 0 || m_PivotTable.DataFields.Count > 0)
                {
                    this.m_PivotTable._rowSxLi.Add(new PivotLine(new int[4], false, _c8));
                }
            }

            hasPivotDataField = false;
            //Column
            if (columnFieldsCount > 0)
            {
                int[] column = new int[4 + columnFieldsCount];
                for (int i = 0; i < columnFieldsCount; i++)
                {
                    PivotField field = m_PivotTable.ColumnFields[i];
                    if (field.IsPivotDataField) hasPivotDataField = true;
                    column[4 + i] = 32767;
                }
                if (multiDataType == PivotFieldType.Column)
                {
                    column[3] |= 4096;
                }

                m_PivotTable._columnSxLi = currentSxLis = new List<PivotLine>();
                columnSxLiNodes = currentSxLis;
                this.m_PivotTable.ColumnFields.SetFieldLayouts();
                CreateSxLis(ColumnRootNode, m_PivotTable.ColumnFields, column, 0, hasPivotDataField, relInfo);
            }
            else
            {
                m_PivotTable._columnSxLi = currentSxLis = new List<PivotLine>();
                columnSxLiNodes = currentSxLis;
                if (m_PivotTable.RowFields.Count > 0 || m_PivotTable.DataFields.Count > 0)
                {
                    this.m_PivotTable._columnSxLi.Add(new
                        PivotLine(new int[4], false, _c8));
                }
            }



            // One cell per row line and column line; e.g. 12 row lines and 5 column lines give a
            // 12 × 5 matrix.
            _data = new IFormulaCalcNode[rowSxLiNodes.Count, columnSxLiNodes.Count];
        }
        #endregion

        #region ClearRebundantMergeCells

        private void ClearRebundantMergeCells()
        {
            // Removes every merged area that intersects the new or the original table area.
            MergedCellsCollection mergedCells = cells.mergeAreaList;
            CellArea newArea = CellArea.CreateCellArea(
              m_PivotTable._row, m_PivotTable._column,
              m_PivotTable._lastRow, m_PivotTable._lastColumn);
            CellArea orgArea = OrgArea;
            if (mergedCells != null)
            {
                for (int i = 0; i < mergedCells.Count; i++)
                {
                    // After a removal the index steps back so the next area is not skipped.
                    CellArea area = (CellArea)mergedCells[i];
                    object obj = RangeHelper.Intersect(area, newArea);
                    if (obj != null)
                    {
                        mergedCells.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        obj = RangeHelper.Intersect(area, orgArea);
                        if (obj != null)
                        {
                            mergedCells.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }
        #endregion

        #region CreateRanges
        /// <summary>
        /// Sets _lastRow, _lastColumn, firstHeaderRow, firstDataRow and firstDataCol from field
        /// counts and flags; the lines must already exist, because the last row and column come
        /// from their counts.
        /// </summary>
        internal void CreateRanges()
        {
            int row = m_PivotTable._row;
            int column = m_PivotTable._column;

            // Empty tables get a fixed size: 14 rows by 7 columns, or 18 rows by 3 columns when
            // Is2007Process is set.
            if (IsEmptyTable)
            {
                if (!book.Is2007Process)
                {
                    m_PivotTable._lastRow = row + 13;
                    m_PivotTable._lastColumn = column + 6;
                    m_PivotTable.firstDataRow = m_PivotTable.firstHeaderRow = row + 1;
                    m_PivotTable.firstDataCol = column + 1;
                }
                else
                {
                    m_PivotTable._lastRow = row + 17;
                    m_PivotTable._lastColumn = column + 2;
                    m_PivotTable.firstDataRow = m_PivotTable.firstHeaderRow = row + 1;
                    m_PivotTable.firstDataCol = column + 1;
                }
                return;
            }
            // rep is where headers start: one row below _row, or _row itself when none of the
            // layouts listed below needs that extra row. The classic non-2007 case with only row
            // fields keeps row + 1.
            int rep = row + 1;
            //保留新属性在空表的设置
            if(!(sheets.Workbook.Is2007Process) && m_PivotTable.AutoFormatType == PivotTableAutoFormatType.Classic
                   && columnFieldsCount == 0 && rowFieldsCount != 0 && dataFieldsCount == 0)
            {
            }
            else if (!(
                (m_PivotTable.GridDropZonesWorks
                    && rowFieldsCount > 0
                    && (m_PivotTable.DataField == null
                    || m_PivotTable.DataField._fieldType != PivotFieldType.Row))
                || (columnFieldsCount > 1 && m_PivotTable.ShowHeaders)
                || (columnFieldsCount == 1
                    && m_PivotTable.ColumnFields[0]._IndexInSourceFields != -2
                    && m_PivotTable.ColumnFields[0]._IndexInSourceFields != 65534)
                || (columnFieldsCount == 1
                    && (m_PivotTable.ColumnFields[0]._IndexInSourceFields == -2
                    || m_PivotTable.ColumnFields[0]._IndexInSourceFields == 65534)
                    && m_PivotTable.ShowValuesRow)))
            {
                rep = row;
            }

            if (IsTable)
            {
                

                // With no data fields and no immediate items, the area is fixed: 14 rows and six
                // columns past the label columns.
                if (dataFieldsCount == 0 && !m_PivotTable.DisplayImmediateItems)
                {
                    m_PivotTable._lastRow = row + 13;
                    m_PivotTable._lastColumn = column + rowRangeCount + 5;
                    m_PivotTable.firstHeaderRow = rep;
                    m_PivotTable.firstDataRow = row + (columnFieldsCount == 0 ? 1 : columnFieldsCount);
                    m_PivotTable.firstDataCol = column + rowRangeCount;
                }
                else
                {
                    // A lone column field with a negative source index and no row fields starts
                    // data at the table's first column, as there are no row labels.
                    if (!m_PivotTable.GridDropZonesWorks && rowFieldsCount == 0
                     && columnFieldsCount == 1
                     && m_PivotTable.ColumnFields[0]._IndexInSourceFields < 0)
                    {
                        m_PivotTable.firstDataCol = column;
                    }
                    else
                    {
                        m_PivotTable.firstDataCol = column + rowRangeCount;
                    }
                    // Without column fields and with drop zones on or not Is2007Process, and no
                    // data-field row axis, the header starts one row lower.
                    if (columnFieldsCount == 0 && (m_PivotTable.GridDropZonesWorks || !book.Is2007Process) &&
                         (m_PivotTable.DataField == null ||
                          m_PivotTable.DataField._fieldType != PivotFieldType.Row))
                    {
                        m_PivotTable.firstHeaderRow = rep + 1;
                    }
                    else
                    {
                        m_PivotTable.firstHeaderRow = rep;
                        if (columnFieldsCount == 0 && (
                            (m_PivotTable.DataField == null && !m_PivotTable.GridDropZonesWorks) ||
                              (m_PivotTable.DataField != null &&
                               m_PivotTable.DataField._fieldType == PivotFieldType.Row && (m_PivotTable.GridDropZonesWorks || m_PivotTable.ShowHeaders))))
                        {
                            m_PivotTable.firstHeaderRow++;
                        }
                    }

                    // Width follows the column lines; e.g. firstDataCol 3 and 7 lines give last
                    // column 9. With no column lines the width is one column per column field.
                    if (columnFieldsCount != 0)
                    {
                        m_PivotTable._lastColumn = m_PivotTable.firstDataCol
                            + m_PivotTable._columnSxLi.Count - 1;
                        if (m_PivotTable._columnSxLi.Count == 0)
                        {
                            m_PivotTable._lastColumn = m_PivotTable.firstDataCol + columnFieldsCount - 1;
                        }
                        // Data starts one row below the column-field rows when a caption row
                        // exists in the tested layouts; otherwise directly after them.
                        if ((m_PivotTable.ShowHeaders && ((dataFieldsCount >= 2 || dataFieldsCount == 0))
                            || m_PivotTable.GridDropZonesWorks == true)
                            || dataFieldsCount == 1)
                        {
                            if (m_PivotTable.DataField == null
                                || !(m_PivotTable.DataField._fieldType == PivotFieldType.Column || !m_PivotTable.ShowHeaders)
                                || columnFieldsCount >= 2 || m_PivotTable.GridDropZonesWorks == true
                                || (columnFieldsCount == 1 &&
                                     m_PivotTable.DataField._fieldType == PivotFieldType.Column &&
                                     m_PivotTable.ShowValuesRow && m_PivotTable.ShowHeaders))
                            {
                                m_PivotTable.firstDataRow = row + columnFieldsCount + 1;
                            }
                            else
                            {
                                m_PivotTable.firstDataRow = row + columnFieldsCount;
                            }
                        }
                        else
                        {
                            m_PivotTable.firstDataRow = row + columnFieldsCount;
                        }
                    }
                    else
                    {
                        // Without column fields the data area is one column wide, seven under drop
                        // zones with no data fields, or none when no data or column fields exist
                        // and row labels take columns.
                        if (dataFieldsCount == 0 && m_PivotTable.GridDropZonesWorks)
                        {
                            m_PivotTable._lastColumn = m_PivotTable.firstDataCol + 6;
                        }
                        else if (rowRangeCount != 0 && dataFieldsCount == 0 && columnFieldsCount == 0)
                        {
                            m_PivotTable._lastColumn = m_PivotTable.firstDataCol - 1;
                        }
                        else
                        {
                            m_PivotTable._lastColumn = m_PivotTable.firstDataCol;
                        }
                        // Without drop zones for Xlsx or Xltx, or with a data-field row axis, data
                        // starts at rep, one lower in the listed cases; otherwise at rep + 1.
                        if ((!m_PivotTable.GridDropZonesWorks && (book.FileFormat == FileFormatType.Xlsx || book.FileFormat == FileFormatType.Xltx))
                            ||
                        (m_PivotTable.DataField != null && m_PivotTable.DataField._fieldType == PivotFieldType.Row))
                        {
                            m_PivotTable.firstDataRow = rep;
                            if (columnFieldsCount == 0 && ((m_PivotTable.DataField == null && !m_PivotTable.GridDropZonesWorks) ||
                                (m_PivotTable.DataField != null &&
                                 m_PivotTable.DataField._fieldType == PivotFieldType.Row && (m_PivotTable.GridDropZonesWorks || m_PivotTable.ShowHeaders))))
                            {
                                m_PivotTable.firstDataRow++;
                            }
                        }
                        else
                        {
                            m_PivotTable.firstDataRow = rep + 1;
                        }

                    }
                    // Height follows the row lines: firstDataRow + count - 1, e.g. firstDataRow 5
                    // and 10 lines give last row 14. Without row fields it is one data row, or 14
                    // rows with no data fields.
                    if (rowFieldsCount != 0)
                    {
                        m_PivotTable._lastRow = m_PivotTable.firstDataRow
                            + m_PivotTable._rowSxLi.Count - 1;
                    }
                    else
                    {
                        if (dataFieldsCount == 0)
                        {
                            m_PivotTable._lastRow = m_PivotTable.firstDataRow + 13;
                        }
                        else
                        {
                            m_PivotTable._lastRow = m_PivotTable.firstDataRow;
                        }
                    }
                }
            }
            else
            {
                // Non-table layout: one header row, then one column per data field; e.g.
                // firstDataCol 2 and 3 data fields give last column 4.
                if (dataFieldsCount == 0 && !m_PivotTable.DisplayImmediateItems)
                {
                    m_PivotTable._lastRow = row + 13;
                    m_PivotTable.firstDataRow = m_PivotTable.firstHeaderRow = rep;
                    m_PivotTable.firstDataCol = column + rowRangeCount;
                    m_PivotTable._lastColumn = column + 5 + rowRangeCount;
                }
                else
                {
                    // With immediate items shown the layout follows the data fields.
                    m_PivotTable.firstDataCol = column + this.rowRangeCount;
                    m_PivotTable.firstHeaderRow = rep;
                    m_PivotTable._lastColumn = m_PivotTable.firstDataCol +
                        (dataFieldsCount == 0 ? 0 : dataFieldsCount - 1);
                    m_PivotTable.firstDataRow = row + 1;
                    if (rowFieldsCount != 0)
                    {
                        m_PivotTable._lastRow = m_PivotTable.firstDataRow
                            + m_PivotTable._rowSxLi.Count - 1;
                    }
                    else
                    {
                        m_PivotTable._lastRow = m_PivotTable.firstDataRow;
                    }
                }
            }
        }
        #endregion

        #region CreateSxLis
        /// <summary>
        /// Depth-first walk of one item tree that emits lines into currentSxLis. sxli is one shared
        /// buffer: for each child the walk writes the child's item into slot 4 + level, emits lines
        /// for leaves and collapsed items, recurses into inner items and adds their subtotal lines,
        /// then restores the slots it changed before the next child.
        /// </summary>
        private void CreateSxLis(PivotItemNode root,
            PivotFieldCollection fields, int[] sxli, int level,
            bool hasPivotDataField,
            FormulaCalcRelInfo relInfo)
        {
            // The workbook's interrupt monitor can cancel long layouts at each tree node.
            book.m_InterruptMonitor.CheckInterrupt();
            PivotField field = fields[level];
            int fieldCount = fields.Count;
            int prelevel = level;
            bool isData = field.IsPivotDataField;
            int nCount = root.Children.Count;

            for (int i = 0; i < nCount; i++)
            {
                PivotItemNode child = (PivotItemNode)root.Children[i];
                sxli[4 + level] = child.ItemIndex;
                // For the data field, the child's item index is ORed into slot 3 shifted left one
                // bit, with the part above 255 also shifted into bit 16 unless the
                // 2003-compatibility flag is set; the mask 0xFE01 removes it after each child.
                if (isData)
                {
                    sxli[3] |= child.PivotItem.Index << 1;
                    if (child.PivotItem.Index > 255 && !(m_PivotTable.IsExcel2003Compatible))
                    {
                        sxli[3] |= (child.PivotItem.Index / 256) << 16;
                    }
                }
                // At the deepest field every child is one detail line.
                if (level + 1 == fields.Count)
                {
                    sxli[2] = level + 1;
                    AddSxLi(sxli, child.C8Records);
                    sxli[0] = level;
                }
                else if (child.PivotItem.IsDetailHidden0)
                {
                    // A collapsed item ends its branch: deeper slots reset to 32767 and one line
                    // is emitted for it.
                    sxli[2] = level + 1;
                    for (int j = level + 1; j < fieldCount; j++)
                    {
                        sxli[4 + j] = 32767;
                    }
                    // When the data level lies deeper on this axis, the collapsed item also gets
                    // one line per data field; in non-outline form the first data field shares the
                    // item's own line.
                    if (multiDataType == fields.Type && level < multiDataLevel)
                    {
                        if (field.ShowInOutlineForm)
                        {
                            AddSxLi(sxli, child.C8Records);
                            sxli[2] = multiDataLevel + 1;
                            sxli[0] = multiDataLevel;
                            for (int j = 0; j < dataFieldsCount; j++)
                            {
                                sxli[3] |= j << 1;
                                if (j > 255 && !(m_PivotTable.IsExcel2003Compatible))
                                {
                                    sxli[3] |= (j / 256) << 16;
                                }
                                sxli[4 + multiDataLevel] = j;
                                AddSxLi(sxli, child.C8Records);
                                sxli[3] &= (int)0xFE01;
                            }
                        }
                        else
                        {
                            sxli[4 + multiDataLevel] = 0;
                            AddSxLi(sxli, child.C8Records);
                            sxli[2] = multiDataLevel + 1;
                            sxli[0] = multiDataLevel;
                            for (int j = 1; j < dataFieldsCount; j++)
                            {
                                sxli[3] |= j << 1;
                                if (j > 255 && !(m_PivotTable.IsExcel2003Compatible))
                                {
                                    sxli[3] |= (j / 256) << 16;
                                }
                                sxli[4 + multiDataLevel] = j;
                                AddSxLi(sxli, child.C8Records);
                                sxli[3] &= (int)(0xFE01);
                            }
                        }
                        sxli[0] = level;
                    }
                    else
                    {
                        if (level < sxli[0])
                        {
                            sxli[0] = level;
                        }
                        AddSxLi(sxli, child.C8Records);
                        sxli[0] = level;
                    }
                }
                else if (isData)
                {
                    // The data field's children recurse directly and get no subtotals of their
                    // own.
                    this.CreateSxLis(child, fields, sxli, level + 1, hasPivotDataField, relInfo);
                    sxli[0] = level;
                }
                else
                {
                    bool left = false;
                    if (fields.Type == PivotFieldType.Row)
                    {
                        // On rows, an outline field after a tabular one emits its own line before
                        // its children.
                        if (level > 0 && !fields[level - 1].ShowInOutlineForm && fields[level].ShowInOutlineForm)
                        {
                            if (i == 0)
                            {
                                sxli[2] = level + 1;
                                AddSxLi(sxli, child.C8Records);
                                sxli[0] = level + 1;

                            }
                            else
                            {
                                sxli[0] = level;
                                sxli[2] = level + 1;
                                AddSxLi(sxli, child.C8Records);
                                sxli[0] = level + 1;
                            }

                        }
                        else if (field.ShowInOutlineForm)
                        {
                            // An outline field emits a header line before its children, without
                            // records when subtotals are at the bottom and with them when at the
                            // top; the children then follow one level deeper.
                            sxli[0] = level;
                            sxli[2] = level + 1;
                            for (int j = level + 1; j < fieldCount; j++)
                            {
                                sxli[4 + j] = 32767;
                            }
                            if (!field.ShowSubtotalAtTop)
                            {
                                AddSxLi(sxli, null);
                            }
                            else { AddSxLi(sxli, child.C8Records); }
                            sxli[0]++;
                            left = true;
                        }
                        else
                        {
                            if (child.Children.Count > 0 && i > 0)
                            {
                                sxli[0] = level;
                            }
                        }
                    }
                    this.CreateSxLis(child, fields, sxli, level + 1, hasPivotDataField, relInfo);
                    if (i == 0 && !left && field.ShowInOutlineForm)
                    {
                        sxli[0]++;
                        left = false;
                    }
                    // After the children, subtotal lines are added when the field should show them
                    // at this point: for a data field lower on the same axis, for tabular fields
                    // with subtotals, or for outline fields with bottom subtotals, unless the next
                    // field is the data field.
                    if (child.Children.Count > 0)
                    {
                        bool dataFiledAs = false;
                        if ((!hasPivotDataField || (hasPivotDataField && fieldCount > 2 && !field.NoSubtotals))
                            && m_PivotTable.DataField != null
                            && fields.Type == m_PivotTable.DataField._fieldType
                            && field.InnerPositionInRegion < m_PivotTable.DataField.InnerPositionInRegion)
                        {
                            dataFiledAs = m_PivotTable.DataField.InnerPositionInRegion == fieldCount - 1 ?
                                (m_PivotTable.DataField.InnerPositionInRegion == fieldCount - 1 && field.InnerPositionInRegion < fieldCount - 2) : true;
                        }
                        bool normalasal = !field.ShowInOutlineForm && !field.NoSubtotals &&
                            field.InnerPositionInRegion + 1 < fields.Count &&
                            !fields[field.InnerPositionInRegion + 1].IsPivotDataField;
                        bool outlineasal = field.ShowInOutlineForm && !field.ShowSubtotalAtTop &&
                             field.InnerPositionInRegion + 1 < fields.Count &&
                             !fields[field.InnerPositionInRegion + 1].IsPivotDataField;
                        // On the column axis slots 1 and 2 are set to 1 before the subtotals, and
                        // with a data field on the axis slot 0 returns to the entry level.
                        if (fields.Type == PivotFieldType.Column)
                        {
                            bool dataFiledaslChild = (!hasPivotDataField ||
                                (hasPivotDataField && fieldCount > 2 && !field.NoSubtotals)) && field.InnerPositionInRegion + 1 < fieldCount &&
                                !fields[field.InnerPositionInRegion + 1].IsPivotDataField;
                            if (dataFiledaslChild || dataFiledAs || normalasal || outlineasal)
                            {
                                sxli[0] = level;
                                sxli[1] = 1;
                                sxli[2] = 1;
                                AddSubtotals(sxli, level, fields, field, child.C8Records);
                            }
                            if (hasPivotDataField)
                            {
                                sxli[0] = prelevel;
                            }
                        }
                        else
                        {
                            if (dataFiledAs || normalasal || outlineasal)
                            {
                                sxli[0] = level;
                                AddSubtotals(sxli, level, fields, field, child.C8Records);
                            }
                        }
                    }
                }
                //Restore...
                //We record prefix info of sx_li for high efficiency
                if (isData) { sxli[3] &= (int)(0xFE01); }
                // Rows whose field has InsertBlankRow, except the last field, get an extra line
                // after each item unless the previous line is already an empty row; slot 1 is 14
                // for that line only and restored afterwards.
                if (!field.IsPivotDataField && field.InsertBlankRow && fields.Type == PivotFieldType.Row
                    && level != fields.Count - 1)
                {
                    if (currentSxLis != null && currentSxLis.Count > 0 &&
                        currentSxLis[currentSxLis.Count - 1].Type != SxLiItemType.EmptyRow)
                    {
                        int save_of_sxli = sxli[1];
                        sxli[1] = 14;
                        AddSxLi(sxli, child.C8Records);
                        sxli[1] = save_of_sxli;
                    }
                }
                // After the last child the deeper slots are reset to 32767 so later lines of the
                // parent do not carry stale items.
                if (i == nCount - 1)
                {
                    int column = fields.Type == PivotFieldType.Column ?
                        columnFieldsCount : rowFieldsCount;
                    for (int j = level; j < column; j++)
                    {
                        sxli[4 + j] = 32767;
                    }
                }
            }
            sxli[0] = prelevel;
            // Grand Total
            if (level == 0)
            {
                // At the top level, end subtotals and the grand total lines follow. A lone field
                // with source index -2 or 65534 on this axis gets no grand line.
                if (IsEndSutotals(fields))
                {
                    // Create subtotal of end.
                    AddMultiGrandSubtotalsNew(sxli, fields, root);
                }

                if ((columnFieldsCount == 1
                        && (m_PivotTable.ColumnFields[0]._IndexInSourceFields == -2
                          || m_PivotTable.ColumnFields[0]._IndexInSourceFields == 65534)
                        && fields.Type == PivotFieldType.Column)
                    || (rowFieldsCount == 1
                        && (m_PivotTable.RowFields[0]._IndexInSourceFields == -2
                         || m_PivotTable.RowFields[0]._IndexInSourceFields == 65534)
                        && fields.Type == PivotFieldType.Row))
                {
                    return;
                }

                //add grand total
                if ((m_PivotTable.ShowRowGrandTotals && fields.Type == PivotFieldType.Column)
                  || (m_PivotTable.ShowColumnGrandTotals && fields.Type == PivotFieldType.Row))
                {
                    // Before the grand line, a blank line is inserted when some row field uses
                    // InsertBlankRow.
                    if (fields.HasInsertBlankLineField() && fields.Type == PivotFieldType.Row)
                    {
                        if (currentSxLis != null && currentSxLis.Count > 0 &&
                            currentSxLis[currentSxLis.Count - 1].Type != SxLiItemType.EmptyRow)
                        {
                            int save_of_sxli = sxli[1];
                            sxli[1] = 14;
                            AddSxLi(sxli, _c8);
                            sxli[1] = save_of_sxli;
                        }
                    }
                    // Slot 3 gets bit 0 when the data field sits on this axis; the grand line then
                    // covers all of _c8, or becomes one line per data field on the data axis.
                    if ((m_PivotTable.DataField != null
                        && m_PivotTable.DataField._fieldType == PivotFieldType.Row
                        && fields._type == PivotFieldType.Row)
                        || (m_PivotTable.DataField != null &&
                        m_PivotTable.DataField._fieldType == PivotFieldType.Column && fields._type == PivotFieldType.Column))
                    {
                        sxli[3] |= 1;
                    }
                    sxli[0] = 0;
                    sxli[1] = 13;   // 1101 grand tatal
                    sxli[2] = 1;   // any row 1
                    sxli[3] |= 0xa00;
                    sxli[4] = 0;
                    for (int j = 1; j < fieldCount; j++)
                    {
                        sxli[4 + j] = 32767;
                    }
                    if (multiDataType == fields.Type)
                    {
                        AddMultiSubtotalsSpecificType(sxli, level);
                    }
                    else
                    {
                        AddSxLi(sxli, _c8);

                    }
                }
            }
        }

        /// <summary>
        /// End subtotals for the deepest field: for each visible item, records of _c8 carrying that
        /// item are selected and one set of subtotal lines is emitted with all other levels reset.
        /// </summary>
        private void AddMultiGrandSubtotalsNew(int[] sxli, PivotFieldCollection fields, PivotItemNode root)
        {
            List<RowDataNode> tempC8Records = new List<RowDataNode>();
            // The bool array and savedStartIndex let each record be claimed by one item only, and
            // let later selections skip the claimed prefix.
            int index = _c8.Count;
            bool[] c8RecordsBoolArr = new bool[index];
            savedStartIndex = 0;

            for (int i = 0; i < index; i++)
            {
                tempC8Records.Add(_c8[i]);
            }
            int f_pos = fields.Count - 1;
            PivotField field = fields[f_pos];
            sxli[0] = f_pos;
            int count = fields.Count;
            for (int j = 0; j < count - 1; j++)
            {
                sxli[4 + j] = 32767;
            }
            int iCount = field.PivotItems.Count;
            for (int i = 0; i < iCount; i++)
            {
                PivotItem item = field.PivotItems[i];
                // Create grand subtotal at first and then create the subtotal of end.
                if (item.IsHidden)
                {
                    continue;
                }
                sxli[4 + count - 1] = item.Index;
                List<RowDataNode> mulitC8Records = this.SelectC8(tempC8Records, field._IndexInSourceFields, i, c8RecordsBoolArr);
                this.AddSubtotals(sxli, f_pos, fields, field, mulitC8Records);
            }
        }

        /// <summary>
        /// Emits one line per data field with its index in slot 3. Calculated fields get all of
        /// _c8; others get no records, so CreateRowData selects them itself.
        /// </summary>
        private void AddMultiSubtotalsSpecificType(int[] sxli, int level)
        {
            for (int i = 0; i < dataFieldsCount; i++)
            {
                PivotField t = m_PivotTable.DataFields[i];
                sxli[3] |= i << 1;
                if (i > 255 && !(m_PivotTable.IsExcel2003Compatible))
                {
                    sxli[3] |= (i / 256) << 16;
                }
                if (t.IsCalculatedField)
                {
                    AddSxLi(sxli, _c8);
                }
                else
                {
                    AddSxLi(sxli, null);
                }
                sxli[3] &= (int)(0xFE01);
            }
        }

        /// <summary>
        /// Like AddSubtotals for a field above the data level: each requested function yields one
        /// line per data field.
        /// </summary>
        private void AddMultiSubtotals(int[] sxli, int level,
            PivotFieldCollection fields, PivotField field)
        {
            if (field.GetSubtotals(PivotFieldSubtotalType.None))
            {
                return;
            }
            else if (hasPivotCacluateItem || field.IsAutoSubtotals)
            {
                // Automatic subtotals, or any calculated item in the table, give function code 1;
                // otherwise codes 2 to 12 follow Sum, CountNums, Count, Average, Max, Min,
                // Product, Stdev, Stdevp, Var, Varp, and slot 1 returns to 0 afterwards.
                sxli[1] = 1;
                AddMultiSubtotalsSpecificType(sxli, level);
            }
            else
            {
                if (field.GetSubtotals(PivotFieldSubtotalType.Sum))
                {
                    sxli[1] = 2;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.CountNums))
                {
                    sxli[1] = 3;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Count))
                {
                    sxli[1] = 4;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Average))
                {
                    sxli[1] = 5;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Max))
                {
                    sxli[1] = 6;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Min))
                {
                    sxli[1] = 7;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Product))
                {
                    sxli[1] = 8;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Stdev))
                {
                    sxli[1] = 9;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Stdevp))
                {
                    sxli[1] = 10;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Var))
                {
                    sxli[1] = 11;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Varp))
                {
                    sxli[1] = 12;
                    AddMultiSubtotalsSpecificType(sxli, level);
                }
            }
            sxli[1] = 0;
        }

        /// <summary>
        /// Emits the subtotal lines of one item: slot 2 becomes level + 1 and 0x200 is ORed into
        /// slot 3 while they are added, one line per requested function with the given records.
        /// </summary>
        private void AddSubtotals(int[] sxli, int level,
            PivotFieldCollection fields, PivotField field, List<RowDataNode> c8)
        {
            sxli[2] = level + 1;
            sxli[3] |= 0x200;
            // Above the data level each function is repeated per data field; a field with subtotal
            // None adds nothing.
            if (fields.Type == multiDataType && level < multiDataLevel)
            {
                AddMultiSubtotals(sxli, level, fields, field);
            }
            else
            {
                if (field.GetSubtotals(PivotFieldSubtotalType.None))
                {
                }
                else if (hasPivotCacluateItem || field.IsAutoSubtotals)
                {
                    sxli[1] = 1;
                    AddSxLi(sxli, c8);
                }
                else
                {
                    if (field.GetSubtotals(PivotFieldSubtotalType.Sum))
                    {
                        sxli[1] = 2;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.CountNums))
                    {
                        sxli[1] = 3;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Count))
                    {
                        sxli[1] = 4;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Average))
                    {
                        sxli[1] = 5;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Max))
                    {
                        sxli[1] = 6;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Min))
                    {
                        sxli[1] = 7;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Product))
                    {
                        sxli[1] = 8;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Stdev))
                    {
                        sxli[1] = 9;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Stdevp))
                    {
                        sxli[1] = 10;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Var))
                    {
                        sxli[1] = 11;
                        AddSxLi(sxli, c8);
                    }
                    if (field.GetSubtotals(PivotFieldSubtotalType.Varp))
                    {
                        sxli[1] = 12;
                        AddSxLi(sxli, c8);
                    }
                }
            }
            // The 0x200 bit and the function code are cleared so later lines start plain.
            sxli[3] &= (int)(0xFDFF);
            sxli[1] = 0;
        }
        #endregion

        #region CalculatePivotPageFieldsForStyle
        /// <summary>
        /// 仅计算提取每一行列样式的时候，决定该筛选字段的集合
        /// 去除默认筛选字段项
        /// </summary>
        /// <returns>
        /// 筛选字段筛选项记录表</returns>
        private int[][] CalculatePivotPageFieldsForStyle()
        {
            // Counts page fields whose current item is set and builds the page condition only when
            // at least one exists, passing that count so GetPageCondition does not count again.
            int count = 0;
            for (int i = 0; i < pageFieldsCount; i++)
            {
                PivotField field = m_PivotTable.PageFields[i];
                if (field.CurrentPageItem >= 0 && field.CurrentPageItem <= field.PivotItems.Count)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                return null;
            }
            return GetPageCondition(count);


        }
        #endregion

        #region IsUsedByCalculatedItem
        /// <summary>
        /// This method is used to judge whether the item is used as the calculated item's extent .
        /// </summary>
        /// <param name="baseIndex">The base Field index</param>
        /// <param name="itemIndex">The item index</param>
        /// <returns>If this item is used by a calculated item.</returns>
        internal bool IsUsedByCalculateItem(int baseIndex, int itemIndex)
        {
            // True when any calculated formula of the cache references item itemIndex of base
            // field baseIndex; InitHiddenInfo keeps such items in the records even when they are
            // hidden, so the formula can still read them.
            PivotCalculateItemCollection calcItems = m_PivotTable._pivotCache.PivotFormulas;
            if (calcItems == null || calcItems.Count == 0)
            {
                return false;
            }
            int count_calcItems = calcItems.Count;
            PivotCalculatedItem calcItem = null;
            int count_sxNames = 0;
            SxName inner_sxName = null;
            SxNamePair sxNamePair = null;
            int count_sxNamePairs = 0;
            for (int a = 0; a < count_calcItems; a++)
            {
                calcItem = calcItems[a];
                if (calcItem.SxNames == null)
                {
                    continue;
                }
                count_sxNames = calcItem.SxNames.Count;
                for (int b = 0; b < count_sxNames; b++)
                {
                    inner_sxName = calcItem.SxNames[b];
                    if (inner_sxName.Pairs.Count == 0)
                    {
                        continue;
                    }
                    count_sxNamePairs = inner_sxName.Pairs.Count;
                    for (int c = 0; c < count_sxNamePairs; c++)
                    {
                        sxNamePair = inner_sxName.Pairs[c];
                        if (sxNamePair.ItemIndex == itemIndex && sxNamePair.Field == baseIndex)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region GetPivotCacheRecords
        /// <summary>
        /// Get PivotCacheRecords
        /// </summary>

        internal void GetPivotCacheRecords()
        {
            // Builds _c8. hidden[k] maps source field k to the item indexes to drop; hidden axis
            // items, unselected page items, label filters and slicer selections all add to it.
            // Each cache record is then kept only if it passes every page condition and none of
            // its indexed values is hidden.
            if (m_PivotTable._pivotCache.PivotCacheRecords == null)
            {
                return;
            }

            // The hidden table has one slot per cache field; count_hidden tracks how many slots
            // exist, so the per-record check can be skipped when it stays 0.
            Flags = m_PivotTable._pivotCache.GetFieldGatheredFlag();
            hidden = new Hashtable[Flags.Length];

            int count_hidden = 0;// Count of hidden items
            int count_fieldHidden = 0;

            this._c8 = new List<RowDataNode>();


            PivotCacheRecordCollection sXdts = m_PivotTable._pivotCache.PivotCacheRecords;
            if (sXdts == null || Flags == null)
            {
                return;
            }

            //  bool flag 添加的是布尔类型的值: true -> 表示该显示项被隐藏了
            count_hidden = InitHiddenInfo(m_PivotTable.RowFields, hidden, count_hidden);
            // Hidden row and column items are registered first.
            count_hidden = InitHiddenInfo(m_PivotTable.ColumnFields, hidden, count_hidden);

            //filter by page fields
            #region filter by page fields
            ArrayList list = null;
            int length = 0;
            PivotField field;
            for (int i = 0; i < pageFieldsCount; i++)
            {
                field = m_PivotTable.PageFields[i];
                // Page fields that are data fields or are grouped on a base field are skipped.
                // Items are hidden when multi-select marks them hidden, or when single selection
                // has a CurrentPageItem other than 32765 and different from this item.
                if (field.IsPivotDataField || (field._PivotCacheField != null
                    && field._PivotCacheField._group != null
                    && field._PivotCacheField._group._baseIndex != -1))
                {
                    continue;
                }
                count_fieldHidden = field.PivotItems.Count;
                for (int j = 0; j < count_fieldHidden; j++)
                {
                    PivotItem item = field.PivotItems[j];
                    if ((field.IsMultipleItemSelectionAllowed && field.PivotItems[j].IsHidden) ||
                        (!field.IsMultipleItemSelectionAllowed && field.CurrentPageItem != 32765)
                        && field.CurrentPageItem != j)
                    {
                        Hashtable t = hidden[field._sourceField._IndexInSourceFields];
                        if (t == null)
                        {
                            t = new Hashtable();
                            hidden[field._sourceField._IndexInSourceFields] = t;
                            count_hidden++;
                        }
                        t.Add(item.Index, true);
                    }
                }
            }
            #endregion

            if (m_PivotTable.PivotFilters != null && m_PivotTable.PivotFilters.Count > 0)
            {
                int count = m_PivotTable.PivotFilters.Count;
                for (int i = 0; i < count; i++)
                {
                    PivotFilter pivotFilter = m_PivotTable.PivotFilters[i];
                    // Value filters act later on the trees; only label filters apply here.
                    if (PivotFilter.IsValueCategory(pivotFilter.type))
                    {
                        continue;
                    }
                    int fieldIndex = pivotFilter.fieldIndex;
                    AutoFilter filter = pivotFilter.m_AutoFilter;
                    field = m_PivotTable.BaseFields[fieldIndex];
                    if (field.IsPivotDataField || field._fieldType == PivotFieldType.Undefined)
                    {
                        continue;
                    }

                    // A label filter first clears the field's earlier hidden marks and sets
                    // IsHidden false on its items, changing the table's items, then hides every
                    // item its AutoFilter rejects.
                    if (field._sourceField._IndexInSourceFields < hidden.Length &&
                        hidden[field._sourceField._IndexInSourceFields] != null)
                    {
                        hidden[field._sourceField._IndexInSourceFields].Clear();


                        for (int j = 0; j < field.PivotItems.Count; j++)
                        {
                            field.PivotItems[j].IsHidden = false;
                        }
                    }

                    bool fitered = (!string.IsNullOrEmpty(pivotFilter.strValue1));


                    count_fieldHidden = field.PivotItems.Count;
                    for (int k = 0; k < count_fieldHidden; k++)
                    {
                        PivotItem item = field.PivotItems[k];
                        SharedItem _sitem = item.SharedItemValue;
                        object o = null;
                        if (_sitem != null)
                        {
                            o = _sitem.Value;
                        }
                        // When the filter has a first value, a blank item is tested as the blank
                        // text.
                        if (o == null)
                        {
                            if (fitered)
                                o = blankValue;
                        }
                        if (filter.IsHIddenByPivotFilter(o))
                        {
                            Hashtable t = hidden[field._sourceField._IndexInSourceFields];
                            if (t == null)
                            {
                                t = new Hashtable();
                                hidden[field._sourceField._IndexInSourceFields] = t;
                                count_hidden++;
                            }
                            t.Add(item.Index, true);
                        }
                    }
                }
            }
            // Slicer-linked fields that are on no axis contribute their hidden items too.
            list = GetPivotFieldsUsedBySlicer();
            length = list.Count;
            int item_count = 0;
            if (length > 0)
            {
                for (int a = 0; a < length; a++)
                {
                    PivotField pf = (PivotField)list[a];
                    item_count = pf.PivotItems.Count;
                    for (int b = 0; b < item_count; b++)
                    {
                        PivotItem pi = pf.PivotItems[b];
                        if (pf.PivotItems[b].IsHidden)
                        {
                            Hashtable t = (Hashtable)(hidden[(pf)._sourceField._IndexInSourceFields]);
                            if (t == null)
                            {
                                t = new Hashtable();
                                hidden[pf._sourceField._IndexInSourceFields] = t;
                                count_hidden++;
                            }
                            t[pi.Index] = true;
                        }
                    }
                }
            }
            //using all hidden status create records

            count_fieldHidden = sXdts.Count;
            // Final pass: a record is dropped when any page condition or hidden item rejects it;
            // survivors become RowDataNode entries.
            for (int i = 0; i < count_fieldHidden; i++)
            {
                PivotRecordSharedItem[] sxdt = sXdts[i];
                bool flag = true;
                if (_pageCondition != null)
                {
                    for (int j = _pageCondition.Length, k = 0; k < j; k++)
                    {
                        int val1 = _pageCondition[k][0];
                        int val2 = _pageCondition[k][1];
                        if (sxdt[val1] != null && sxdt[val1].IndexValue != val2)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (!flag) continue;
                }
                if (count_hidden != 0)
                {
                    for (int j = hidden.Length, k = 0; k < j; k++)
                    {
                        if (hidden[k] != null)
                        {
                            Hashtable hs = hidden[k];
                            if (sxdt[k] != null && sxdt[k].ItemType == SharedItemType.Index
                                && hs[sxdt[k].IndexValue] != null) { flag = false; break; }
                        }
                    }
                    if (!flag) continue;
                }
                this._c8.Add(new RowDataNode(sxdt));
            }
        }

        /// <summary>
        /// Adds hidden items of one axis' fields and returns the updated count of hidden-table
        /// slots. Items referenced by a calculated item stay visible to the records.
        /// </summary>
        private int InitHiddenInfo(PivotFieldCollection fields, Hashtable[] hidden, int c)
        {
            int count_hidden = c;
            for (int i = 0; i < fields.Count; i++)
            {
                PivotField field = fields[i];
                if (field.IsPivotDataField)
                {
                    continue;
                }
                int count_fieldHidden = field.PivotItems.Count;
                for (int j = 0; j < count_fieldHidden; j++)
                {
                    PivotItem item = field.PivotItems[j];
                    if (field.PivotItems[j].IsHidden && (!IsUsedByCalculateItem(field.BaseIndex, item._dataIndex)))
                    {
                        Hashtable t = hidden[field._sourceField._IndexInSourceFields];
                        if (t == null)
                        {
                            t = new Hashtable();
                            hidden[(field)._sourceField._IndexInSourceFields] = t;
                            count_hidden++;
                        }
                        // A hidden group item hides the cache indexes of all its members.
                        if (field._PivotCacheField != null &&
                            field._PivotCacheField._group != null &&
                            field._PivotCacheField._group._baseIndex != -1)
                        {
                            IntArrayList list = GetIndexResultOfGroup(field, item);
                            for (int l = 0; l < list.Count; l++)
                            {
                                t.Add(list[l], true);
                            }
                        }
                        else t.Add(item.Index, true);
                    }
                }
            }
            return count_hidden;

        }

        /// <summary>
        /// Finds slicers sharing this table's cache by _X14Id, on the current sheet during
        /// CalculateData or across the workbook otherwise, and returns the base fields they name
        /// that are on no axis.
        /// </summary>
        private ArrayList GetPivotFieldsUsedBySlicer()
        {
            ArrayList result = new ArrayList();
            int pivotcachex14id = m_PivotTable._pivotCache._X14Id;
            int count;
            PivotFieldCollection fields;
            ArrayList list;
            if (currSheetWithSlicers != null && currSheetWithSlicers.HasSlicers)
            {
                SlicerCollection slicers = currSheetWithSlicers.m_Slicers;
                for (int i = slicers.Count, j = 0; j < i; j++)
                {
                    SlicerCache sc = slicers[j].SlicerCache;
                    if (sc.pivotCacheX14Id == pivotcachex14id)
                    {
                        result.Add(sc);
                    }
                }
            }
            else
            {
                SlicerCacheCollection caches = m_PivotTable.Sheets.SlicerCaches;
                for (int i = caches.Count, j = 0; j < i; j++)
                {
                    SlicerCache current = caches[j];
                    if (current.pivotCacheX14Id == pivotcachex14id)
                    {
                        result.Add(current);
                    }
                }
            }
            count = result.Count;
            fields = m_PivotTable.BaseFields;
            list = new ArrayList();

            for (int it = 0; it < count; it++)
            {
                SlicerCache current = (SlicerCache)result[it];
                PivotField field = fields[current.SourceName];
                if (field != null && field._fieldType == PivotFieldType.Undefined)
                {
                    list.Add(field);
                }
            }
            return list;
        }
        #endregion


        private Hashtable[] hidden;

        #region SelectC8
        /// <summary>
        /// 根据条件获取所有的OLAP数据
        /// </summary>
        /// <param name="c8"></param>
        /// <param name="sxliItem"></param>
        /// <returns></returns>
        internal List<RowDataNode> SelectC8(List<RowDataNode> c8, PivotLine sxliItem, bool isMultiData, PivotFieldCollection fields)
        {
            // Narrows records to those matching a line's items. Empty rows get none, grand lines
            // get the input list as it is, and null input gives none.
            List<RowDataNode> c8Records = new List<RowDataNode>();
            if (sxliItem.Type == SxLiItemType.EmptyRow)
            {
                return c8Records;
            }
            else if (sxliItem.IsGrand)
            {
                return c8;
            }
            else if (c8 == null)
            {
                return c8Records;
            }

            //c8 select
            bool ok = true;
            PivotField field = null;
            int v;
            int length = c8.Count;
            //iter all the c8 records.
            for (int i = 0; i < length; i++)
            {
                RowDataNode record = c8[i];
                ok = true;
                // Row fields are checked from the line's RepeatCount, column fields from level 0.
                if (fields.Type == PivotFieldType.Column)
                {
                    v = 0;
                }
                else
                {
                    v = sxliItem.RepeatCount;
                }

                for (; v < sxliItem.ItemCount; v++)
                {
                    // The data level, calculated items, out-of-range items and fields without a
                    // source index do not restrict.
                    if (isMultiData && v == multiDataLevel)
                    {
                        continue;
                    }
                    field = fields[v];
                    // PivotField fields[] is out of bounds
                    if (sxliItem[v] < field.PivotItems.Count && field._IndexInSourceFields >= 0)
                    {
                        PivotItem item = field.PivotItems[sxliItem[v]];
                        if (item.IsCalculatedItem)
                        {
                            continue;
                        }
                        // A column field grouped on another field matches a record when its base
                        // value equals that of any record already on the line.
                        if (field._PivotCacheField._group != null && field._fieldType == PivotFieldType.Column
                            && field._PivotCacheField._group._baseIndex != -1)
                        {
                            int containPosition = field._PivotCacheField._group._baseIndex;
                            bool flag = false;
                            int count_c8 = sxliItem.C8Records == null ? 0 : sxliItem.C8Records.Count;
                            for (int j = 0; j < count_c8; j++)
                            {
                                RowDataNode c8tmp = sxliItem.C8Records[j];
                                if (record.RowData[containPosition] == null || c8tmp.RowData[containPosition] == null)
                                {
                                    break;
                                }
                                if (record.RowData[containPosition].IsSame(c8tmp.RowData[containPosition]))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if (!flag) ok = false;
                        }
                        else
                        {
                            // Otherwise a record needs a value at the field whose index equals the
                            // item's.
                            if (record.RowData[field._IndexInSourceFields] == null)
                            {
                                ok = false;
                                break;
                            }
                            if (record.RowData[field._IndexInSourceFields].IndexValue != item.Index)
                            {
                                ok = false;
                                break;
                            }
                        }
                    }
                }
                if (ok)
                {
                    c8Records.Add(record);
                }
            }
            return c8Records;
        }
        #endregion

        #region SelectC8 2

        private int savedStartIndex = 0;
        /// <summary>
        /// Returns records of c8 whose value at source field field has index index, marking them in
        /// c8RecordsBoolArr so later calls skip them.
        /// </summary>
        internal List<RowDataNode> SelectC8(
            List<RowDataNode> c8,
            int field, int index,
            bool[] c8RecordsBoolArr
            )
        {
            List<RowDataNode> list = new List<RowDataNode>();
            int length = c8.Count;
            // savedStartIndex advances past the leading run of claimed records so repeated calls
            // do not rescan it; AddMultiGrandSubtotalsNew resets it to 0 first.
            int startidx = savedStartIndex;
            for (int k1 = startidx; k1 < length; k1++)
            {
                if (c8RecordsBoolArr[k1])
                    startidx++;
                else break;
            }
            savedStartIndex = startidx;
            for (int k1 = startidx; k1 < length; k1++)
            {
                if (c8RecordsBoolArr[k1]) continue;
                RowDataNode record = c8[k1];
                PivotRecordSharedItem _sitem = record.RowData[field];
                if (_sitem.ItemType == SharedItemType.Index)
                {
                    if (_sitem.IndexValue == index)
                    {
                        list.Add(record);
                        c8RecordsBoolArr[k1] = true;
                    }
                }
            }
            return list;
        }
        #endregion

        #region GetIndexResultOfGroup

        /// <summary>
        /// 获得缓存中的下标集合，或者锁引相关集合根据分组呢给定的条件
        /// </summary>
        /// <param name="field">分组的域</param>
        /// <param name="item">分组的条目</param>
        /// <returns>下标集合</returns>
        private IntArrayList GetIndexResultOfGroup(PivotField field, PivotItem item)
        {
            // Cache-item indexes belonging to a group item, memoised per field and group item.
            CacheFieldGroupPr fieldGroup = field._PivotCacheField._group;
            int baseIndex = fieldGroup._baseIndex;
            int fileIndex = item._dataIndex;
            if (_groupCacheIndexes == null)
            {
                _groupCacheIndexes = new IntArrayList[m_PivotTable.BaseFields.Count][];
            }
            IntArrayList[] tmp1 = _groupCacheIndexes[field._IndexInSourceFields];
            if (tmp1 == null)
            {
                tmp1 = new IntArrayList[fieldGroup._data.Count];
                _groupCacheIndexes[field._IndexInSourceFields] = tmp1;
            }
            IntArrayList tmp2 = tmp1[fileIndex];
            if (tmp2 != null)
            {
                return tmp2;
            }
            // Discrete groups store, for each base cache item, its group index, so members are the
            // positions holding this item's index.
            if (fieldGroup.GroupType == CacheFieldGroupType.DiscreteGroup)
            {
                tmp2 = new IntArrayList();
                IntArrayList arry = fieldGroup._discretePr;
                for (int k = 0; k < arry.Count; k++)
                {
                    int j = arry[k];
                    if (j == fileIndex)
                    {
                        tmp2.Add(k);
                    }
                }
                tmp1[fileIndex] = tmp2;
                return tmp2;
            }
            else
            {
                // Range groups match values by label; the base field's shared items are used when
                // the group field has none.
                SharedItemCollection phs = field._PivotCacheField._data;
                PivotField itemField = field;
                if (phs == null || phs.Count == 0)
                {
                    itemField = m_PivotTable.BaseFields[baseIndex];
                    phs = itemField._PivotCacheField._data;
                }
                tmp2 = this.GetAdditionalFieldGroupItemIndexList(item, phs, fieldGroup);
                tmp1[fileIndex] = tmp2;
                return tmp2;
            }
        }

        #endregion

        #region GetResultOfGroup

        /// <summary>
        /// Joins the record lists of all member indexes from the per-index hash built by
        /// CopyC8DataAndCreateHash; missing or empty buckets are skipped.
        /// </summary>
        private List<RowDataNode> GetResultOfGroup(PivotField field, PivotItem item, Hashtable c8DataHashForBigScatteredData)
        {
            IntArrayList arry = GetIndexResultOfGroup(field, item);
            List<RowDataNode> list = new List<RowDataNode>();
            int count = arry.Count;
            for (int i = 0; i < count; i++)
            {
                List<RowDataNode> newItems = (List<RowDataNode>)c8DataHashForBigScatteredData[arry[i]];
                if (newItems == null || newItems.Count == 0)
                {
                    continue;
                }
                else list.AddRange(newItems);
            }
            return list;
        }
        #endregion

        #region GetAdditionalFieldGroupItemIndexList
        /// <summary>
        /// CT_GroupItems like <x v="0"/><x v="1"/><x v="2"/><x v="3"/>
        /// 获得分组结果在数轴上的序列，修正查找时间过长的问题
        /// </summary>
        /// <param name="item">条目</param>
        /// <param name="_data">对应的Pivot缓存中的域数据</param>
        /// <param name="group">分组信息</param>
        /// <returns>缓存中的列表</returns>
        private IntArrayList GetAdditionalFieldGroupItemIndexList(PivotItem item
            , SharedItemCollection _data, CacheFieldGroupPr group)
        {
            // Matches cache shared items to a range-group item by its index and label. Blank
            // labels match blank items only.
            IntArrayList list = new IntArrayList();
            int itemIndex = item._dataIndex;
            string itemName = item.GetStringValue();
            //{"<=2004-01-01", "2004-01-01"-"2005-01-01", ">2005-01-01", "(blank)" };
            bool isNull = (string.IsNullOrEmpty(itemName)) || IsBlank(itemName);
            int count = _data.Count;
            // A blank cache item also joins the first group when its label starts with "<".
            bool isLessType = (itemIndex == 0) && itemName.StartsWith("<");
            int type = -1;
            int val1 = -1;
            double num1 = -1, num2 = -1;

            for (int i = 0; i < count; i++)
            {
                object o = _data[i];
                SharedItem sitem = (SharedItem)o;
                if (isNull)
                {
                    if (sitem.ItemType == SharedItemType.BlankValue)
                    {
                        list.Add(i);
                    }
                    continue;
                }
                // Dates are bucketed by the group's unit.
                if (sitem.ItemType == SharedItemType.DateTimeValue)
                {
                    DateTime dt = sitem.DateTimeValue;
                    switch (group._RangeGroupProperties._ByType)
                    {
                        case PivotGroupByType.Quarters:
                            {
                                // Quarter from month: months 1 to 3 give 1, 4 to 6 give 2, so May
                                // gives ceil(5 / 3) = 2.
                                int q = (int)(Math.Ceiling(((double)(dt.Month)) / 3));
                                if (itemIndex == q)
                                {
                                    list.Add(i);
                                }
                            }
                            break;
                        case PivotGroupByType.Months:
                            {
                                if (itemIndex == dt.Month)
                                {
                                    list.Add(i);
                                }
                                continue;
                            }
                        case PivotGroupByType.Years:
                            {
                                // For years, days, hours, minutes and seconds, the first and last
                                // group items match no date here.
                                if (itemIndex == 0 || itemIndex == group._data.Count - 1)
                                { }
                                else
                                {
                                    if (val1 == -1)
                                    {
                                        // The year is parsed once from the label's first four
                                        // characters with <, > and = removed, or from the last
                                        // four when those are not a number.
                                        itemName = itemName.Replace("<", "").Replace(">", "").Replace("=", "");
                                        string sy = itemName.Substring(0, 4);

                                        if (!NumberHelper.IsNumber(sy))
                                        {
                                            sy = itemName.Substring(itemName.Length - 4);
                                        }
                                        val1 = OpenXMLUtil.ParseInt(sy);
                                    }
                                    if (dt.Year == val1)
                                    {
                                        list.Add(i);
                                    }
                                }
                                continue;
                            }
                        case PivotGroupByType.Days:
                            {
                                if (itemIndex == 0 || itemIndex == group._data.Count - 1)
                                { }
                                else
                                {
                                    // Day items index a 366-day year, so in years not divisible by
                                    // 4 days from day 60 on shift by one; day 60 of such a year
                                    // maps to 61.
                                    int dy = dt.DayOfYear;
                                    if ((dt.Year % 4 != 0) && dy >= 60)
                                    {
                                        dy++;
                                    }
                                    if (itemIndex == dy)
                                    {
                                        list.Add(i);
                                    }
                                }

                                continue;

                            }
                        case PivotGroupByType.Hours:
                            {
                                // Hour, minute and second items are offset by one, since item 0 is
                                // excluded above; hour 0 matches item 1.
                                if (itemIndex == 0 || itemIndex == group._data.Count - 1)
                                { }
                                else
                                {

                                    if (dt.Hour == itemIndex - 1)
                                    {
                                        list.Add(i);
                                    }

                                }
                                break;
                            }
                        case PivotGroupByType.Minutes:
                            {
                                if (itemIndex == 0 || itemIndex == group._data.Count - 1)
                                { }
                                else
                                {

                                    if (dt.Minute == itemIndex - 1)
                                    {
                                        list.Add(i);
                                    }

                                }
                                break;
                            }
                        case PivotGroupByType.Seconds:
                            {
                                if (itemIndex == 0 || itemIndex == group._data.Count - 1)
                                { }
                                else
                                {

                                    if (dt.Second == itemIndex - 1)
                                    {
                                        list.Add(i);
                                    }

                                }
                                break;
                            }
                        default: break;
                    }
                }
                else if (sitem.ItemType == SharedItemType.NumberValue)
                {
                    double value = sitem.DoubleValue;

                    // The label is parsed once: "<a" keeps values below a; "a-b" keeps a ≤ value <
                    // b, or exactly a when a equals b; anything else is read as ">b" and keeps
                    // values above b.
                    if (type == -1)
                    {
                        if (itemName.IndexOf('<') != -1)
                        {
                            num1 = OpenXMLUtil.ParseDouble(itemName.Substring(1));
                            type = 0;
                        }
                        else if (itemName.IndexOf('-') != -1)
                        {
                            int index = itemName.IndexOf('-');
                            num1 = OpenXMLUtil.ParseDouble(itemName.Substring(0, index));
                            num2 = OpenXMLUtil.ParseDouble(itemName.Substring(index + 1));
                            type = 1;
                        }
                        else
                        {
                            num2 = OpenXMLUtil.ParseDouble(itemName.Substring(1));
                            type = 2;
                        }
                    }

                    if (type == 0)
                    {
                        if (value < num1) { list.Add(i); }
                    }
                    else if (type == 1)
                    {
                        if (num1 == num2)
                        {
                            if (value == num1) list.Add(i);
                        }
                        else
                        {
                            // b itself belongs to the last item, or to the one before it when the
                            // last label starts with ">". E.g. "10-20" keeps 10 and 15 but not 20
                            // unless it is that final range.
                            if (value >= num1 && value < num2) { list.Add(i); }
                            else if (value == num2 && itemIndex >= group._data.Count - 2)
                            {
                                if (itemIndex == group._data.Count - 1)
                                {
                                    //last
                                    list.Add(i);
                                }
                                else if (itemIndex == group._data.Count - 2)
                                {
                                    //last range and last
                                    SharedItem s = group._data[group._data.Count - 1];
                                    if (s.ItemType == SharedItemType.StringValue && s.StringValue.StartsWith(">"))
                                    {
                                        list.Add(i);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (value > num2) { list.Add(i); }
                    }
                }
                else if (sitem.ItemType == SharedItemType.BlankValue && isLessType)
                {
                    list.Add(i);
                }
            }
            return list;

        }
        #endregion

        #region IsBlank
        /// <summary>
        /// Recognises the empty label and the blank captions listed.
        /// </summary>
        private bool IsBlank(string str)
        {
            switch (str)
            {
                case "":
                case "(blank)":
                case "(vuoto)":
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
        #endregion

        #region GetBaseFieldGroupItemIndexList
        /// <summary>
        /// CT_DiscretePr like <x v="0"/>
        /// 创建该域整理后的每一组
        /// </summary>
        /// <param name="startTime">时间</param>
        /// <param name="groupDataIndex">组引索</param>
        /// <param name="field">基础域</param>
        /// <param name="item">基础条目</param>
        /// <returns>下席集合</returns>
        private ArrayList GetBaseFieldGroupItemIndexList(DateTime startTime,
            int groupDataIndex, PivotField field,
            PivotItem item)
        {
            // Range-group member lookup for a base field item, with the group index given
            // directly. Discrete groups return an empty list. Dates mostly behave as in
            // GetAdditionalFieldGroupItemIndexList.
            ArrayList list = new ArrayList();
            int count = field._PivotCacheField._data.Count;
            object value = item.Value;
            bool isNull = value == null || IsBlank(value.ToString());
            string valueString = null;
            if (value != null) valueString = value.ToString();
            CacheFieldGroupPr group = field._PivotCacheField._group;
            if (group.GroupType == CacheFieldGroupType.DiscreteGroup)
            {
                return list;
            }
            CacheRangeGroupPr rangeGroup = group._RangeGroupProperties;
            for (int i = 0; i < count; i++)
            {
                //get cache item record 获得缓存项目记录
                object o = field._PivotCacheField._data[i];
                SharedItem s = (SharedItem)o;

                if (isNull)
                {
                    if (s.ItemType == SharedItemType.BlankValue)
                    {
                        if (isNull) list.Add(i);
                    }
                    continue;
                }
                if (s.ItemType == SharedItemType.DateTimeValue)
                {

                    DateTime dt = s.DateTimeValue;
                    // Quarters compare month ranges: index 1 keeps months 1 to 3, and so on up to
                    // index 4.
                    if (rangeGroup._ByType == PivotGroupByType.Quarters)
                    {
                        // 季度分区 4 引索区域
                        if (groupDataIndex == 1)
                        {
                            if (dt.Month >= 1 && dt.Month <= 3) { list.Add(i); }
                        }
                        else if (groupDataIndex == 2)
                        {
                            if (dt.Month >= 4 && dt.Month <= 6) { list.Add(i); }
                        }
                        else if (groupDataIndex == 3)
                        {
                            if (dt.Month >= 7 && dt.Month <= 9) { list.Add(i); }
                        }
                        else if (groupDataIndex == 4)
                        {
                            if (dt.Month >= 10 && dt.Month <= 12) { list.Add(i); }
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Months)
                    {
                        if (groupDataIndex == dt.Month)
                        {
                            list.Add(i);
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Years)
                    {
                        // Years parse the first four characters of the item value; a cache item is
                        // skipped if that fails.
                        int year = -1;
                        try
                        {
                            year = OpenXMLUtil.ParseInt(valueString.Substring(0, 4));
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (year == dt.Year)
                        {
                            list.Add(i);
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Days)
                    {
                        if (groupDataIndex == 0 || groupDataIndex == field._PivotCacheField._group._data.Count - 1)
                        { }
                        else
                        {
                            int dy = dt.DayOfYear;
                            if ((dt.Year % 4 != 0) && dy >= 60)
                            {
                                dy++;
                            }
                            if (groupDataIndex == dy)
                            {
                                list.Add(i);
                            }
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Hours)
                    {
                        if (groupDataIndex == 0 || groupDataIndex == field._PivotCacheField._group._data.Count - 1)
                        { }
                        else
                        {
                            if (dt.Hour == groupDataIndex - 1)
                            {
                                list.Add(i);
                            }
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Minutes)
                    {
                        if (groupDataIndex == 0 || groupDataIndex == field._PivotCacheField._group._data.Count - 1)
                        { }
                        else
                        {
                            if (dt.Minute == groupDataIndex - 1)
                            {
                                list.Add(i);
                            }
                        }
                    }
                    else if (rangeGroup._ByType == PivotGroupByType.Seconds)
                    {
                        if (groupDataIndex == 0 || groupDataIndex == field._PivotCacheField._group._data.Count - 1)
                        { }
                        else
                        {
                            if (dt.Second == groupDataIndex - 1)
                            {
                                list.Add(i);
                            }
                        }
                    }
                }
                else if (s.ItemType == SharedItemType.NumberValue)
                {
                    // Number items parse the value label as in
                    // GetAdditionalFieldGroupItemIndexList, but for each cache item.
                    double d = s.DoubleValue;

                    if (valueString.IndexOf('<') != -1)
                    {
                        double num = OpenXMLUtil.ParseDouble(valueString.Substring(1));
                        if (d < num)
                            list.Add(i);
                    }
                    else if (valueString.IndexOf('-') != -1)
                    {
                        int pos = valueString.IndexOf('-');
                        double dd1 = OpenXMLUtil.ParseDouble(valueString.Substring(0, pos));
                        double dd2 = OpenXMLUtil.ParseDouble(valueString.Substring(pos + 1));
                        if (dd1 == dd2)
                        {
                            if (d == dd1) list.Add(i);
                        }
                        else
                        {
                            if (d >= dd1 && d < dd2) { list.Add(i); }
                            else if (d == dd2 && groupDataIndex >= group._data.Count - 2)
                            {
                                if (groupDataIndex == group._data.Count - 1)
                                {
                                    //last
                                    list.Add(i);
                                }
                                else if (groupDataIndex == group._data.Count - 2)
                                {
                                    //last range and last
                                    SharedItem s1 = group._data[group._data.Count - 1];
                                    if (s1.ItemType == SharedItemType.StringValue && s1.StringValue.StartsWith(">"))
                                    {
                                        list.Add(i);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        double num = OpenXMLUtil.ParseDouble(valueString.Substring(1));
                        if (d > num)
                            list.Add(i);
                    }
                }
            }
            return list;
        }
        #endregion

        #region CopyC8DataAndCreateHash
        /// <summary>
        /// Buckets records by their index value at fieldIndex, so CreateNodes fetches each item's
        /// records with one lookup instead of scanning; null and non-index values are left out.
        /// Returns null for a negative field index.
        /// </summary>
        private static Hashtable CopyC8DataAndCreateHash(int fieldIndex, List<RowDataNode> parentC8Records)
        {
            if (fieldIndex < 0)
            {
                return null;
            }
            Hashtable map = new Hashtable();
            for (int i = 0; i < parentC8Records.Count; i++)
            {
                RowDataNode c8 = parentC8Records[i];
                PivotRecordSharedItem item = c8.RowData[fieldIndex];
                if (item == null || item.ItemType != SharedItemType.Index)
                {
                    continue;
                }
                int val = item.IndexValue;
                List<RowDataNode> mulitC8List = (List<RowDataNode>)map[val];
                if (mulitC8List == null)
                {
                    mulitC8List = new List<RowDataNode>();
                    map[val] = mulitC8List;
                }
                mulitC8List.Add(c8);
            }
            return map;
        }
        #endregion

        #region CreateNodes
        /// <summary>
        /// Builds the children of parentNode for fields[level], each holding the subset of parent
        /// records carrying that item, then recurses, filters and sorts.
        /// </summary>
        private void CreateNodes(PivotItemNode parentNode,
           PivotFieldCollection fields,
           int level, FormulaCalcRelInfo relInfo)
        {
            //get the field of pivot table
            PivotField field = fields[level];
            // Calculated items on one axis force all items on the other axis, and on this axis at
            // levels above the field holding the calculated item.
            bool showAllItems = field.ShowAllItems;
            if (!showAllItems)
            {

                if (fields.Type == PivotFieldType.Column)
                {
                    if (hasRowCalculatedItem || level < LastColumnFieldWithCalculatedItem)
                    {
                        showAllItems = true;
                    }

                }
                else if (fields.Type == PivotFieldType.Row)
                {
                    if (hasColumnCalculatedItem || level < LastRowFieldWithCalculatedItem)
                    {
                        showAllItems = true;
                    }
                }
            }

            bool isData = field.IsPivotDataField;
            //get unique value vieArray
            PivotItemCollection pivotItems = field.PivotItems;
            int count = pivotItems.Count;

            int[] sortedItem = null;
            // Self-sorted fields use the order precomputed by SortFieldsSelf.
            if (field.IsSortedBySelf)
            {
                sortedItem = fields.Type == PivotFieldType.Row ?
                    (this._sortRowSelfs == null ? null : this._sortRowSelfs[level]) :
                    (this._sortColumnSelfs == null ? null : this._sortColumnSelfs[level]);
            }

            //Whether is PivotDataField or grouped or normal
            bool isField = field._PivotCacheField != null && field._PivotCacheField._group != null;
            bool isSorted = sortedItem != null;
            int itemIndexOfSourceField = field._sourceField._IndexInSourceFields;
            if (isField)
            {
                int baseIndex = field._PivotCacheField._group._baseIndex;
                if (baseIndex >= 0)
                {
                    itemIndexOfSourceField = baseIndex;
                }
            }
            // A parent without records gets no children.
            List<RowDataNode> parentC8Records = parentNode.C8Records;
            if (parentC8Records == null)
            {
                return;
            }

            //initial c8Items_hashTable;

            Hashtable c8DataHashForBigScatteredData =
                CopyC8DataAndCreateHash(itemIndexOfSourceField, parentC8Records);
            //Start a loop
            for (int u = 0; u < count; u++)
            {

                // The interrupt monitor is checked every 1000 items.
                if (u > 0 && u % 1000 == 0)
                {
                    book.m_InterruptMonitor.CheckInterrupt();
                }
                //if sort is true set offset for properly value.
                int offset = isSorted ? sortedItem[u] : u;//set the index of the order
                PivotItem item = pivotItems[offset]; //Get item value
                if (item.IsHidden)
                {
                    continue;
                }

                // Items missing from the cache are skipped unless the field itself shows all
                // items; the forced showAllItems does not apply here.
                if (item.IsMissing0 && !field.ShowAllItems)
                // The item is not in the cache, we would like to skip this item and not display this item. Show Items with No Data in Excel
                {
                    continue;
                }
                // Data-field and calculated items have no records of their own and reuse the
                // parent's.
                if (isData || item.IsCalculatedItem)
                {
                    PivotItemNode child = new PivotItemNode();
                    parentNode.Children.Add(child);
                    child.PivotItem = item;
                    child.ItemIndex = offset;
                    child.C8Records = parentNode.C8Records;
                    continue;
                }
                List<RowDataNode> list = null;
                int newItemIndex = offset;
                if (isField && field._PivotCacheField._group._baseIndex != -1)
                {
                    //Ge group values
                    list = (List<RowDataNode>)(GetResultOfGroup(field, item, c8DataHashForBigScatteredData));

                }
                else
                {
                    //Get Omit Null records
                    if (itemIndexOfSourceField < 0) { continue; }
                    list = (List<RowDataNode>)(c8DataHashForBigScatteredData[item._dataIndex]);
                }

                // Items without records are dropped, unless all items are shown and the item is
                // not hidden by a filter; such items become nodes with an empty list.
                if (list == null || list.Count == 0)
                {
                    if (showAllItems)
                    {
                        Hashtable hiddenColumn = hidden[itemIndexOfSourceField];
                        if (hiddenColumn != null && hiddenColumn[item.Index] != null)
                        {
                            continue;
                        }

                        if (list == null) list = new List<RowDataNode>();
                    }
                    else
                    {

                        continue;
                    }
                }
                PivotItemNode c = new PivotItemNode();
                parentNode.Children.Add(c);
                c.PivotItem = item;
                c.ItemIndex = newItemIndex;
                c.C8Records = list;
            }
            // Children that end up without deeper content are removed, except collapsed items and
            // children of the last field; each removal steps the index back.
            int newCount = fields.Count;
            for (int i = 0; i < parentNode.Children.Count; i++)
            {
                PivotItemNode child = (PivotItemNode)parentNode.Children[i];
                if (child.PivotItem.IsDetailHidden0) { continue; }
                if (child.C8Records == null || level + 1 == newCount) { continue; }
                PivotField field2 = fields[level + 1];
                CreateNodes(child, fields, level + 1, relInfo);
                if (child.Children.Count != 0) { continue; }
                parentNode.Children.RemoveAt(i);
                i--;

            }
            // Filters run after the subtree is built, so they compare complete totals. Records of
            // removed children are flagged UnCalculate and then dropped from the parent's list, so
            // the parent's totals exclude them.
            ApplyFilter(parentNode, relInfo, field);
            for (int i = parentNode.C8Records.Count - 1; i >= 0; i--)
            {
                RowDataNode record = parentNode.C8Records[i];
                if (record.UnCalculate)
                {
                    parentNode.C8Records.RemoveAt(i);
                }
            }
            // Auto-sort by a data field reorders the surviving children.
            if (!isData && field.IsAutoSort)
            {
                int shouldUsedFieldIndex = field.GetAutoSortDataField();
                if (shouldUsedFieldIndex >= 0 && shouldUsedFieldIndex < dataFieldsCount)
                {
                    SortNode(parentNode, field, shouldUsedFieldIndex, relInfo);
                }
            }
        }
        #endregion

        #region ApplyFilter

        #region FilterTop10
        /// <summary>
        /// Keeps the children whose totals PivotCacheTop10 ranks in the top or bottom n; the others
        /// are removed with their records flagged.
        /// </summary>
        private void FilterTop10(PivotField dataField, PivotItemNode parentItemNode, bool IsTop, int items, FormulaCalcRelInfo relInfo)
        {

            PivotCacheTop10 topfilter = new PivotCacheTop10(IsTop, items);
            int childCount = parentItemNode.Children.Count;
            for (int i = 0; i < childCount; i++)
            {
                PivotItemNode child = (PivotItemNode)parentItemNode.Children[i];
                IFormulaCalcNode node = CalculateCell(child.C8Records, dataField, -1, -1);
                node = FillValue(node);
                topfilter.Add(node.ToCustomFunctionParam(relInfo), child.ItemIndex);
            }
            Hashtable map = topfilter.GetTop10();
            for (int i = parentItemNode.Children.Count - 1; i >= 0; i--)
            {
                PivotItemNode child = (PivotItemNode)parentItemNode.Children[i];
                if (map[child.ItemIndex] != null)
                {
                    continue;
                }
                RemoveHiddenNodes(parentItemNode, child, i);
            }
        }
        #endregion

        /// <summary>
        /// Flags the child's records so the parent drops them later, then removes the child at
        /// index i.
        /// </summary>
        private void RemoveHiddenNodes(PivotItemNode parentItemNode, PivotItemNode child, int i)
        {

            if (child.C8Records != null)
            {
                for (int ici8 = child.C8Records.Count, ci8 = 0; ci8 < ici8; ci8++)
                {
                    RowDataNode c8t = child.C8Records[ci8];
                    c8t.UnCalculate = true;
                }
            }
            parentItemNode.Children.RemoveAt(i);
        }
        /// <summary>
        /// 过滤掉实际值不合要求的结点
        /// </summary>
        /// <param name="dataField">数据域</param>
        /// <param name="parentItemNode">父节点</param>
        /// <param name="filter">组织的过滤信息</param>
        /// <param name="relInfo">关联信息</param>
        private void FilterValues(PivotField dataField, PivotItemNode parentItemNode, AutoFilter filter, FormulaCalcRelInfo relInfo)
        {
            // Removes children whose total the filter hides; walking backward keeps indexes valid
            // during removal.
            int count = parentItemNode.Children.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                PivotItemNode child = (PivotItemNode)parentItemNode.Children[i];
                IFormulaCalcNode node = CalculateCell(child.C8Records, dataField, -1, -1);
                node = FillValue(node);
                // If there is no match, the result value is treated as zero.
                object ItemValue = node.ToCustomFunctionParam(relInfo);
                // An empty total is tested as zero.
                if (ItemValue == null)
                    ItemValue = Constants.DoubleZero;
                if (filter.IsHIddenByPivotFilter(ItemValue))
                    RemoveHiddenNodes(parentItemNode, child, i);
            }
        }
        /// <summary>
        /// 应用过滤器
        /// </summary>
        /// <param name="parentNode">节点</param>
        /// <param name="relInfo">关联信息</param>
        /// <param name="field">透视表域</param>
        private void ApplyFilter(PivotItemNode parentNode, FormulaCalcRelInfo relInfo, PivotField field)
        {


            // Applies the field's auto-show top-n first, then each value filter defined for this
            // field.
            if (field.IsAutoShow)
            {
                int index = field.AutoShowField;
                if (index >= 0)
                {
                    PivotField dataField = m_PivotTable.DataFields[index];
                    FilterTop10(dataField, parentNode, field.IsAscendShow, field.AutoShowCount, relInfo);
                }
            }
            PivotFilter[] pivotFilters = field.GetFilters();
            if (pivotFilters != null && pivotFilters.Length != 0)
            {
                int fieldIndex = field.BaseIndex;
                for (int i = 0; i < pivotFilters.Length; i++)
                {

                    PivotFilter pivotFilter = pivotFilters[i];
                    int filterFieldIndex = pivotFilter.fieldIndex;
                    int filterType = (int)(pivotFilter.FilterType);
                    // Filter types with a value of 13 or less are skipped here, as are filters
                    // naming no valid data field or another field.
                    if (filterType <= 13)
                    {
                        continue;
                    }
                    int fieldIndexInDataFields = pivotFilter.iMeasureFld;
                    if ((dataFieldsCount != 0 &&
                        fieldIndexInDataFields >= 0) &&
                        fieldIndexInDataFields < dataFieldsCount)
                    {

                        PivotField dataField = m_PivotTable.DataFields[fieldIndexInDataFields];
                        AutoFilter filter = pivotFilter.m_AutoFilter;
                        if (filterFieldIndex == (field)._IndexInSourceFields)
                        {
                            // 这里仅仅处理Count Percent类型的过滤器，而Sum的情况在后面进行了处理
                            if (pivotFilter.type == PivotFilterType.Count || pivotFilter.type == PivotFilterType.Percent)
                            {
                                FilterColumnCollection ctFilters = filter.m_FilterColumns;
                                for (int j = ctFilters.Count, k = 0; k < j; k++)
                                {
                                    FilterColumn ctFilter = ctFilters.GetByIndex(k);
                                    if (ctFilter.FilterType == FilterType.Top10)
                                    {
                                        Top10Filter top10Filter = (Top10Filter)ctFilter.Filter;
                                        bool isTop = top10Filter.IsTop;
                                        bool isPercent = top10Filter.IsPercent;
                                        int countItems = top10Filter.Items;
                                        if (isPercent)
                                        {
                                            // Count and Percent filters keep n items; a percent n
                                            // is taken of the records in _c8, at least 1; e.g. 10%
                                            // of 250 records keeps 25 items.
                                            countItems = countItems * _c8.Count / 100;
                                            if (countItems == 0)
                                            {
                                                countItems = 1;
                                            }
                                        }
                                        this.FilterTop10(dataField, parentNode, isTop, countItems, relInfo);
                                        break;
                                    }

                                }
                            }
                            else if (PivotFilter.IsValueCategory(pivotFilter.type))
                            {
                                this.FilterValues(dataField, parentNode, filter, relInfo);
                            }
                        }
                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the caption and value cells of page field fieldPosition, using p = fieldPosition
        /// + 1: p mod wrap picks the slot in a group, 0 meaning the last, and p div wrap the group.
        /// E.g. DownThenOver, wrap 2, field 2: p 3, slot 1, group 1, so row StartRow, column
        /// StartColumn + 3.
        /// </summary>
        private Cell[] GetPageNameValueCell(CellArea pageArea, int fieldPosition)
        {
            Cell[] list = new Cell[2];
            int wrapIndex = (fieldPosition + 1) % m_PivotTable.PageFieldWrapCount;//mod
            int rowColIndex = (fieldPosition + 1) / m_PivotTable.PageFieldWrapCount;//div
            int r = pageArea.StartRow;
            int c = pageArea.StartColumn;
            if (m_PivotTable.PageFieldOrder == PrintOrderType.DownThenOver)
            {
                if (wrapIndex > 0)
                {
                    r += wrapIndex - 1;
                }
                else
                {
                    r = pageArea.EndRow;
                }
                if (rowColIndex > 0)
                {
                    c += rowColIndex * 3;
                    if (wrapIndex == 0)
                    {
                        c -= 3;
                    }
                }
            }
            else
            {
                // OverThenDown swaps roles: groups are rows and slots step three columns, the last
                // slot sitting at EndColumn - 1.
                if (rowColIndex > 0)
                {
                    r += rowColIndex;
                    if (wrapIndex == 0)
                    {
                        r--;
                    }
                }
                if (wrapIndex > 0)
                {
                    c += (wrapIndex - 1) * 3;
                }
                else
                {
                    c = pageArea.EndColumn - 1;
                }
            }
            list[0] = cells[r, c];
            list[1] = cells[r, c + 1];
            return list;
        }

        #region CreatePageData
        /// <summary>
        /// Writes each page field's caption and selection, styling both from the page style grid.
        /// </summary>
        private void CreatePageData()
        {
            int count = m_PivotTable.PageFields.Count;
            if (pageFieldsCount == 0)
                return;

            Cell cell = null;


            int startRow = m_PivotTable._row - count - 1;

            for (int i = 0; i < count; i++)
            {
                //organization pivot field
                Cell[] cs = GetPageNameValueCell(pageArea, i);
                PivotField field = m_PivotTable.PageFields[i];
                int countOrder = field.PivotItems.Count;
                cell = cs[0];

                if (cell != null)
                {
                    if (!string.IsNullOrEmpty(field.DisplayName))
                    {
                        cell.PutValue(field.DisplayName);
                    }
                    else
                    {
                        cell.PutValue(field.Name);
                    }

                    SetPageAreaCellStyle(cell, i, 0);
                }

                // A field that includes new items, has current item 32765 and more than one item
                // is switched to multiple selection on the table itself.
                if (field.IsIncludeNewItemsInFilter && field.CurrentPageItem == 32765
                    && field.PivotItems.Count > 1)
                    field.IsMultipleItemSelectionAllowed = true;

                // With multiple selection and a single item, that item is shown with its date
                // style when it has one.
                if (field.IsMultipleItemSelectionAllowed && countOrder == 1)
                {
                    cell = cs[1];
                    if (cell != null)
                    {
                        // Just one item exists
                        PivotItem item = field.PivotItems[0];
                        object t = GetDisplayItem(item);
                        // Styles: DateTime created.
                        cell.PutValue(t);
                        Style style = GetDateTimeStyle(sheets, field, item);
                        if (!(t is DateTime) && style.InnerCustom.Equals("") && style.Number == 0)
                            // DateTime or Date Format
                            ;
                        else
                            cell.SetStyle(style);
                        this.SetPageAreaCellStyle(cell, i, 1);
                    }
                }
                else if (((!(field.IsMultipleItemSelectionAllowed) &&
                    field.CurrentPageItem == 32765) ||
                    field.IsMultipleItemSelectionAllowed) && countOrder == field.CountOfUnhiddenItems)
                {
                    // When every item is unhidden and nothing single is chosen, the localised All
                    // text is shown.
                    cell = cs[1];
                    if (cell != null)
                    {
                        cell.PutValue(allNameValue);
                        this.SetPageAreaCellStyle(cell, i, 1);
                    }
                }
                else if (!field.IsMultipleItemSelectionAllowed ||
                    (field.IsMultipleItemSelectionAllowed &&
                    (countOrder - field.PivotItems.CountOfHiddenItems() == 1)))
                {
                    // A single selection shows the chosen item, or the first unhidden one under
                    // multiple selection.
                    cell = cs[1];
                    PivotItem item = null;
                    if (field.IsMultipleItemSelectionAllowed)
                    {
                        for (int j = 0; j < countOrder; j++)
                        {
                            if (!field.PivotItems[j].IsHidden)
                            {
                                item = field.PivotItems[j];
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Single selection with current item 32765 shows the multiple-items text
                        // instead.
                        if (field.CurrentPageItem == 32765)
                        {
                            cell.PutValue(multipleItemsValue);
                            SetPageAreaCellStyle(cell, i, 1);
                            continue;
                        }
                        item = field.PivotItems[field.CurrentPageItem];
                    }
                    //字符
                    object t = GetDisplayItem(item);
                    // Styles: DateTime created.
                    cell.PutValue(t);
                    Style style = GetDateTimeStyle(sheets, field, item);
                    // DateTime or Date Format
                    if (!(t is DateTime) && style.InnerCustom.Equals("") && style.Number == 0)
                    {
                    }
                    else
                        cell.SetStyle(style);
                    this.SetPageAreaCellStyle(cell, i, 1);
                }
                else if (field.IsMultipleItemSelectionAllowed)
                {
                    // Several selected items show the localised multiple-items text.
                    cell = cs[1];
                    if (cell != null)
                    {
                        cell.PutValue(multipleItemsValue);
                        this.SetPageAreaCellStyle(cell, i, 1);
                    }
                }
            }
        }
        #endregion

        #region SortFieldsSelf
        /// <summary>
        /// 作因自我排序的字段
        /// </summary>
        private void SortFieldsSelf()
        {
            // Precomputes item orders for auto-sorted, self-sorted fields per axis level; data
            // fields on the column axis are left out.
            if (Flags == null)
                return;

            // Column
            for (int i = 0; i < columnFieldsCount; i++)
            {
                PivotField field = m_PivotTable.ColumnFields[i];
                // Special fields such as "_Values" are not sorted.
                if (field.IsAutoSort && field.IsSortedBySelf && !field.IsPivotDataField)
                {
                    // Each array is sized to at least the larger of the field count and the cache
                    // field count.
                    if (this._sortColumnSelfs == null)
                    {
                        int matrixRange = Math.Max(columnFieldsCount, Flags.Length);
                        this._sortColumnSelfs = new int[matrixRange][];
                    }
                    this._sortColumnSelfs[i] = SortFieldSelf(field, field._pivotItems.InnerList, false);
                }
            }
            // Row
            for (int i = 0; i < rowFieldsCount; i++)
            {
                PivotField field = m_PivotTable.RowFields[i];
                if (field.IsAutoSort && field.IsSortedBySelf)
                {
                    if (this._sortRowSelfs == null)
                    {
                        int matrixRange = Math.Max(rowFieldsCount, Flags.Length);
                        this._sortRowSelfs = new int[matrixRange][];
                    }
                    this._sortRowSelfs[i] = SortFieldSelf(field, field._pivotItems.InnerList, false);
                }
            }
        }
        #endregion

        #region CreateRootNodes
        /// <summary>
        /// 创建结点集合
        /// </summary>
        /// <param name="relInfo">关联信息:用于公式计算</param>
        internal void CreateRootNodes(FormulaCalcRelInfo relInfo)
        {
            // Each tree starts with all of _c8 at the root; the root's reference is cleared
            // afterwards, so only the children keep records.
            if (columnFieldsCount != 0)
            {
                ColumnRootNode = new PivotItemNode();
                ColumnRootNode.C8Records = this._c8;
                PivotField field = m_PivotTable.ColumnFields[0];
                CreateNodes(ColumnRootNode, m_PivotTable.ColumnFields, 0, relInfo);
                ColumnRootNode.C8Records = null;
            }
            if (rowFieldsCount != 0)
            {
                RowRootNode = new PivotItemNode();
                RowRootNode.C8Records = this._c8;
                PivotField field = m_PivotTable.RowFields[0];
                CreateNodes(RowRootNode, m_PivotTable.RowFields, 0, relInfo);
                RowRootNode.C8Records = null;
            }
        }
        #endregion

        #region Sort Algorithms

        #region SortFieldSelf
        /// <summary>
        /// 对域中的数据进行自我排序
        /// </summary>
        /// <param name="field">透视表域</param>
        /// <param name="pivotItems">需要自我排序的集合</param>
        /// <param name="isKept">whether the kept values of the items are used instead of their current values</param>
        /// <returns>排序后值的次序下标</returns>
        internal static int[] SortFieldSelf(PivotField field, ArrayList pivotItems, bool isKept)
        {
            // Returns item positions in sorted order of value, or null for fields with source
            // index -2 or 65534. isKept chooses kept values over current ones.
            if (field._IndexInSourceFields == -2 || field._IndexInSourceFields == 65534)
            {
                return null;
            }
            bool ascend = field.IsAscendSort;
            int len = pivotItems.Count;
            int[] indexArray = new int[len];
            //tag the blank item (null)
            int nullIndex = -1;
            // Day and month names get ranks in a table passed to SortComparer: short days, long
            // days, long months, then short months. MAY gets 30 instead of 18 once an earlier item
            // was a short month name, so it sorts among them.
            Hashtable table = new Hashtable();
            bool flag = false;
            for (int i = 0; i < len; i++)
            {
                PivotItem item = (PivotItem)pivotItems[i];
                object o = isKept ?
                    item._keepValue : item.Value;
                if (o != null)
                {
                    if (o is string)
                    {
                        string os = (string)o;
                        switch (os.ToUpper())
                        {
                            case ("SUN"):
                                table.Add(os, 0);
                                break;
                            case ("MON"):
                                table.Add(os, 1);
                                break;
                            case ("TUE"):
                                table.Add(os, 2);
                                break;
                            case ("WED"):
                                table.Add(os, 3);
                                break;
                            case ("THU"):
                                table.Add(os, 4);
                                break;
                            case ("FRI"):
                                table.Add(os, 5);
                                break;
                            case ("SAT"):
                                table.Add(os, 6);
                                break;
                            case ("SUNDAY"):
                                table.Add(os, 7);
                                break;
                            case ("MONDAY"):
                                table.Add(os, 8);
                                break;
                            case ("TUESDAY"):
                                table.Add(os, 9);
                                break;
                            case ("WEDNESDAY"):
                                table.Add(os, 10);
                                break;
                            case ("THURSDAY"):
                                table.Add(os, 11);
                                break;
                            case ("FRIDAY"):
                                table.Add(os, 12);
                                break;
                            case ("SATURDAY"):
                                table.Add(os, 13);
                                break;
                            case ("JANUARY"):
                                table.Add(os, 14);
                                break;
                            case ("FEBRUARY"):
                                table.Add(os, 15);
                                break;
                            case ("MARCH"):
                                table.Add(os, 16);
                                break;
                            case ("APRIL"):
                                table.Add(os, 17);
                                break;
                            case ("MAY"):
                                if (flag)
                                {
                                    table.Add(os, 30);
                                }
                                else
                                {
                                    table.Add(os, 18);
                                }
                                break;
                            case ("JUNE"):
                                table.Add(os, 19);
                                break;
                            case ("JULY"):
                                table.Add(os, 20);
                                break;
                            case ("AUGUST"):
                                table.Add(os, 21);
                                break;
                            case ("SEPTEMBER"):
                                table.Add(os, 22);
                                break;
                            case ("OCTOBER"):
                                table.Add(os, 23);
                                break;
                            case ("NOVEMBER"):
                                table.Add(os, 24);
                                break;
                            case ("DECEMBER"):
                                table.Add(os, 25);
                                break;
                            case ("JAN"):
                                flag = true;
                                table.Add(os, 26);
                                break;
                            case ("FEB"):
                                flag = true;
                                table.Add(os, 27);
                                break;
                            case ("MAR"):
                                flag = true;
                                table.Add(os, 28);
                                break;
                            case ("APR"):
                                flag = true;
                                table.Add(os, 29);
                                break;
                            case ("JUN"):
                                flag = true;
                                table.Add(os, 31);
                                break;
                            case ("JUL"):
                                flag = true;
                                table.Add(os, 32);
                                break;
                            case ("AUG"):
                                flag = true;
                                table.Add(os, 33);
                                break;
                            case ("SEP"):
                                flag = true;
                                table.Add(os, 34);
                                break;
                            case ("OCT"):
                                flag = true;
                                table.Add(os, 35);
                                break;
                            case ("NOV"):
                                flag = true;
                                table.Add(os, 36);
                                break;
                            case ("DEC"):
                                flag = true;
                                table.Add(os, 37);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // Values become keys of a SortedList ordered by SortComparer, and their positions its
            // values.
            SortedList t2 = new SortedList(new SortComparer(ascend, table, field._u_pivotFields._u_pivotTable.Workbook.Settings));
            //Set sorted value of corresponding offset value
            for (int i = 0; i < len; i++)
            {
                PivotItem item = (PivotItem)pivotItems[i];
                object o = isKept ?
                    item._keepValue : item.Value;
                if (o != null)
                {
                    t2.Add(o, i);
                }
                else
                {
                    // Only a null item without a data field is kept aside, and it goes first for
                    // descending order and last for ascending.
                    if (item._dataField == null)
                    {
                        nullIndex = i;
                    }
                }

            }
            int offset = 0;
            if (!ascend)
            {
                if (nullIndex >= 0)
                {
                    indexArray[offset++] = nullIndex;
                }
            }
            //找到与预计符合的唯一KEY,insert into the newArrayList
            IEnumerator enm = t2.Values.GetEnumerator();
            while (enm.MoveNext())
            {
                indexArray[offset++] = (int)(enm.Current);
            }
            if (ascend)
            {
                if (nullIndex >= 0)
                {
                    indexArray[offset++] = nullIndex;
                }
            }
            return indexArray;
        }
        #endregion

        #endregion

        #region GetPageCondition
        /// <summary>
        /// 获取当前条件索引集合
        /// </summary>
        /// <param name="conditionCount">条件数，个数,小于0表示每一筛选字段都有筛选</param>
        /// <returns>条件索引集合</returns>
        internal int[][] GetPageCondition(int conditionCount)
        {
            // Builds [source field index, item index] pairs for page fields with a current item. A
            // negative count makes it count them first; a count of zero gives null.
            if (conditionCount < 0)
            {
                conditionCount = 0;
                for (int i = 0; i < pageFieldsCount; i++)
                {
                    PivotField field = m_PivotTable.PageFields[i];

                    if ((field.CurrentPageItem >= 0) && (field.CurrentPageItem < field.PivotItems.Count))
                    {
                        conditionCount++;
                    }
                }
            }
            if (conditionCount == 0)
            {
                return null;
            }
            int[][] pageCondition = new int[conditionCount][];
            conditionCount = 0;
            for (int i = 0; i < pageFieldsCount; i++)
            {
                PivotField field = m_PivotTable.PageFields[i];
                if ((field.CurrentPageItem < 0) || (field.CurrentPageItem > field.PivotItems.Count))
                {
                    continue;
                }
                PivotItem item = field.PivotItems[field.CurrentPageItem];
                pageCondition[conditionCount] = new int[2];
                pageCondition[conditionCount][0] = field._sourceField._IndexInSourceFields;
                pageCondition[conditionCount][1] = item.Index;
                conditionCount++;
            }
            return pageCondition;
        }
        #endregion

        #region GetValueInCalculatedField
        /// <summary>
        /// 获得当前计算域的计算值
        /// </summary>
        /// <param name="sxNameIndex">SxName的序列号</param>
        /// <param name="relInfo">关联信息</param>
        /// <returns>结果</returns>
        internal IFormulaCalcNode GetValueInCalculatedField(int sxNameIndex, FormulaCalcRelInfo relInfo)
        {
            // Resolves an operand of a calculated field: the SxName names a base field, whose
            // values are aggregated over the current context's records and offsets. A field index
            // beyond the cache fields gives null.
            SxName sxName = _CacheCalc._CacheDataField._sourceField._PivotCacheField._sxNames[sxNameIndex];
            if ((int)(sxName.Field) >= m_PivotTable._pivotCache._PivotCacheFields.Count)
            {
                return FormulaCalcNodeNull.Instance;
            }
            PivotField baseField = m_PivotTable.BaseFields[sxName.Field];
            return CalculateCell(_CacheCalc._CacheRecords, baseField,
                _CacheCalc._CacheROffset, _CacheCalc._CacheCOffset);
        }
        #endregion

        #region CalculateFormula
        /// <summary>
        /// 二元式求值
        /// </summary>
        /// <param name="formula">二元式</param>
        /// <param name="relInfo">相关信息</param>
        /// <returns>值节点</returns>
        internal IFormulaCalcNode CalculateFormula(byte[] formula
          , FormulaCalcRelInfo relInfo)
        {
            // Evaluates a stored binary formula to one value; a null formula gives a null node.
            if (formula == null)
            {
                return FormulaCalcNodeNull.Instance;
            }
            return FormulaTokenBinToValue.Convert(relInfo, formula, 0, formula.Length)
                .GetSingleValue(relInfo);
        }
        #endregion

        #region CalculateCell
        /// <summary>
        /// 计算单元格的值
        /// </summary>
        /// <param name="c8Records">缓存集合</param>
        /// <param name="dataField">计算域</param>
        /// <param name="rOffset">-1不计算行，否则计算某行的数据</param>
        /// <param name="cOffset">-1不计算列，否则计算某列的数据</param>
        /// <returns>某个值</returns>
        internal IFormulaCalcNode CalculateCell(List<RowDataNode> c8Records, PivotField dataField, int rOffset, int cOffset)
        {
            // Convenience form that lets the offsets pick the lines.
            return CalculateCell(c8Records, dataField, rOffset, cOffset, null, null);
        }

        /// <summary>
        /// 计算单元格的值
        /// </summary>
        /// <param name="c8Records">缓存集合</param>
        /// <param name="dataField">计算域</param>
        /// <param name="rOffset">-1不计算行/0,主要结点/其他，有主要结点</param>
        /// <param name="cOffset">-1不计算列/0,主要结点/其他，有主要结点</param>
        /// <returns>某个值</returns>
        internal IFormulaCalcNode CalculateCell(List<RowDataNode> c8Records,
            PivotField dataField, int rOffset, int cOffset,
            PivotLine rSxli, PivotLine cSxli)
        {

            // Aggregates one cell. Lines passed directly, such as substituted copies from
            // GetValueInCalculatedItem, take precedence over offsets; an offset of -1 means that
            // axis does not restrict.
            PivotLine columnItem = cSxli;
            PivotLine rowItem = rSxli;
            //虽然，总计都不存在，但是计算项依然存在
            if (columnItem == null) columnItem = cOffset > -1 ? columnSxLiNodes[cOffset] : null;
            if (rowItem == null) rowItem = rOffset > -1 ? rowSxLiNodes[rOffset] : null;
            //计算项中的计算义务
            if (dataField.IsCalculatedField)
            {
                //这里用于处理计算域的公式
                relInfo.Cache.PivotCalculator = this;
                // A calculated field evaluates its formula with these records as context, and a
                // null result becomes 0. The previous context is restored afterwards, since the
                // formula calls back through GetValueInCalculatedField.
                PivotCalcCache tmp = this.SetPivotCalcCache(rOffset, cOffset, dataField
                    , null, c8Records, 0);
                IFormulaCalcNode res7 = this.CalculateFormula(dataField._sourceField._PivotCacheField._binaryFormula, relInfo);
                if (res7 == null || res7.NodeType == FormulaNodeType.Null)
                {
                    res7 = FormulaNodeValueUtil.ToFormulaNode(0);
                }
                _CacheCalc = tmp;
                return res7;

            }
            bool hasCacluateItemCache = hasPivotCacluateItem;
            // A detail cell with a calculated item evaluates that item's formula, row items first,
            // then column items.
            if (hasPivotCacluateItem && rowItem != null && rowItem.IsDataDetail && columnItem != null && columnItem.IsDataDetail)
            {
                int calItemType = 1;
                PivotCalculatedItem calItem = rowItem.GetPivotCalculatedItem(m_PivotTable.RowFields, hasRowCalculatedItem);
                if (calItem == null)
                {
                    calItem = columnItem.GetPivotCalculatedItem(m_PivotTable.ColumnFields, hasColumnCalculatedItem);
                    calItemType = 2;
                }
                if (calItem != null)
                {
                    PivotCalcCache tmp = SetPivotCalcCache(rOffset, cOffset, dataField, calItem, c8Records, calItemType);
                    IFormulaCalcNode res7 = CalculateFormula(calItem.BinaryFormula, relInfo);
                    _CacheCalc = tmp;
                    return res7;
                }
                // No calculated item applies to this cell, so the plain aggregation below is used.
                hasCacluateItemCache = false;
            }
            int count = 0;
            bool flag = false;
            ConsolidationFunction type = dataField.Function;
            // A custom subtotal line overrides the data field's function, the row line first.
            if (rowItem != null && rowItem.IsCustomSubtotal && rowItem.SubtotalFunction != dataField.Function)
            {
                type = rowItem.SubtotalFunction;
            }
            else if (columnItem != null && columnItem.IsCustomSubtotal && columnItem.SubtotalFunction != dataField.Function)
            {
                type = columnItem.SubtotalFunction;
            }
            //处理计算项
            ArrayList list = null;
            // Subtotal cells in tables with calculated items aggregate detail values of their
            // group instead of records.
            if (hasCacluateItemCache)
            {
                if (columnItem != null && (!columnItem.IsDataDetail))
                {
                    list = new ArrayList();
                    this.GetSubNumbericListOfCalcItem(
                        list, rOffset, cOffset,
                        m_PivotTable.ColumnFields,
                        columnSxLiNodes,
                        dataField, c8Records);
                    count = list.Count;
                }
                else if (rowItem != null && (!rowItem.IsDataDetail))
                {
                    list = new ArrayList();
                    this.GetSubNumbericListOfCalcItem(
                        list, rOffset, cOffset,
                        m_PivotTable.RowFields,
                        rowSxLiNodes,
                        dataField, c8Records);
                    count = list.Count;
                }
            }
            // Otherwise the records' values are aggregated with the chosen function.
            if (list == null)
            {
                //use c8 to calculate the Value
                list = PivotCalculatorHelper.GetNumbericList(
                    c8Records, true, dataField, Flags
                    , type
                    , m_PivotTable._pivotCache
                    , out count, out flag);
            }
            return PivotFunctionHelper.CalcFunction(type, count, list, flag);
        }
        /// <summary>
        /// Considers one neighbouring line t for a subtotal line sxliItem. Returns true to stop the
        /// scan once t differs within the first count levels, false to continue. Lines with another
        /// data index are skipped.
        /// </summary>
        private bool GetSubNumbericValue(ArrayList numberList, PivotFieldCollection fields, PivotLine sxliItem, PivotLine t, int count, int offset, int rOffset, int cOffset, PivotField dataField, List<RowDataNode> c8Record)
        {
            if (sxliItem.IsMultiDataOnAxis != t.IsMultiDataOnAxis)
                return false;
            if (sxliItem.IsMultiDataOnAxis && sxliItem.DataItemIndex != t.DataItemIndex)
                return false;

            for (int i = count - 1; i >= 0; i--)
            {
                if (sxliItem[i] != t[i])
                    return true;
            }
            if (!t.IsDataDetail)
            {
                return false;
            }

            IFormulaCalcNode tmpNode = null;
            bool needNewCal = true;
            // A detail line in the group contributes its value: recomputed from records when the
            // current context is a calculated field (CalItemType 0), otherwise read from _data.
            if (_CacheCalc.CalItemType == 0)
            {
                //CalItemType=0,计算
                if (fields.Type == PivotFieldType.Row)
                {
                    PivotLine PivotLineSxli = rowSxLiNodes[offset];
                    PivotLine PivotLineCSxli = null;
                    if (cOffset >= 0)
                    {
                        PivotLineCSxli = columnSxLiNodes[cOffset];
                    }
                    List<RowDataNode> list = SelectC8(PivotLineSxli.C8Records, PivotLineCSxli, multiDataType == PivotFieldType.Column, m_PivotTable.ColumnFields);
                    tmpNode = CalculateCell(list, dataField, offset, cOffset);
                    needNewCal = false;

                }
                else
                {
                    PivotLine PivotLineCSxli = columnSxLiNodes[offset];
                    PivotLine PivotLineSxli = null;
                    if (rOffset >= 0)
                    {
                        PivotLineSxli = rowSxLiNodes[rOffset];
                    }
                    List<RowDataNode> list = SelectC8(PivotLineSxli.C8Records, PivotLineCSxli, multiDataType == PivotFieldType.Column, m_PivotTable.ColumnFields);
                    tmpNode = CalculateCell(list, dataField, rOffset, offset);
                    needNewCal = false;
                }
            }
            //CalItemType=1,聚合

            if (needNewCal)
            {
                tmpNode = fields.Type == PivotFieldType.Row ?
                _data[offset, cOffset] : _data[rOffset, offset];
            }
            // Only numeric values are collected.
            if (tmpNode != null && tmpNode.IsNumericNode)
            {
                numberList.Add((double)tmpNode.NodeValue);
            }
            return false;
        }
        /// <summary>
        /// Collects the detail values of a subtotal's group by scanning neighbouring lines
        /// backward, or forward when the deepest row field shows outline subtotals at the top.
        /// </summary>
        private void GetSubNumbericListOfCalcItem(ArrayList numberList, int rOffset, int cOffset,
         PivotFieldCollection fields, List<PivotLine> sxLiNodes, PivotField dataField, List<RowDataNode> c8Record)
        {
            //Item
            int _off = fields.Type == PivotFieldType.Row ? rOffset : cOffset;
            PivotLine PivotLineSxli = sxLiNodes[_off];
            int count = PivotLineSxli.ItemCount;
            bool findDown = true;
            // For grand lines the compared prefix is one level shorter.
            if (PivotLineSxli.IsGrand)
            {
                count--; //小计
            }
            else if (fields.Type == PivotFieldType.Row)
            {
                PivotField last = fields[count - 1];
                if (last.ShowInOutlineForm && last.ShowSubtotalAtTop)
                {
                    findDown = false;
                }
            }
            if (findDown)
            {
                for (int _from = _off - 1; _from >= 0; _from--)
                {
                    PivotLine t = sxLiNodes[_from];
                    if (GetSubNumbericValue(numberList, fields, PivotLineSxli, t, count, _from, rOffset, cOffset, dataField, c8Record))
                    {
                        return;
                    }
                }
            }
            else
            {
                for (int _from = _off + 1; _from < sxLiNodes.Count; _from++)
                {
                    PivotLine t = sxLiNodes[_from];
                    if (GetSubNumbericValue(numberList, fields, PivotLineSxli, t, count, _from, rOffset, cOffset, dataField, c8Record))
                    {
                        return;
                    }
                }
            }
        }
        #endregion

        #region Sort
        /// <summary>
        /// Reorders children by each child's total for a data field, ascending or descending per
        /// the field. Empty totals sort as zero, and children without a value are flagged to the
        /// sorter.
        /// </summary>
        private void SortNode(PivotItemNode parentItemNode, PivotField field, int dataFieldIndex, FormulaCalcRelInfo relInfo)
        {
            if (dataFieldIndex >= dataFieldsCount || dataFieldIndex < 0) { return; }
            // When the field's sort names items of other fields, only records carrying those items
            // count towards each total.
            int[] sortedItem = field._sxVd.GetItemSortedBy(false);

            PivotField dataField = m_PivotTable.DataFields[dataFieldIndex];
            PivotCacheSortList sorter = new PivotCacheSortList(true, field.IsAscendSort);
            int count = parentItemNode.Children.Count;
            for (int i = 0; i < count; i++)
            {
                PivotItemNode child = (PivotItemNode)parentItemNode.Children[i];
                int index = i;
                List<RowDataNode> records = child.C8Records;
                if (sortedItem != null)
                {
                    records = GetSortC8Records(sortedItem, child);
                }
                IFormulaCalcNode node = CalculateCell(records, dataField, -1, -1);
                node = FillValue(node);
                object val = node.ToCustomFunctionParam(relInfo);
                // If there is no match, the result value is treated as zero.
                if (val == null)
                    val = Constants.DoubleZero;
                sorter.Add(val, i, child.PivotItem == null || child.PivotItem.Value == null);
            }
            int[] indexArr = sorter.ToSortedArrayList();
            ArrayList newSortedArray = new ArrayList();
            int length = indexArr.Length;
            for (int i = 0; i < length; i++)
            {
                newSortedArray.Add(parentItemNode.Children[indexArr[i]]);
            }
            parentItemNode.Children = newSortedArray;
        }
        #endregion
        #region GetSortC8Records
        /// <summary>
        /// Keeps child records whose value at each even slot's field equals the item index in the
        /// following slot; e.g. [2, 5] keeps records whose field 2 holds item 5.
        /// </summary>
        private List<RowDataNode> GetSortC8Records(int[] sortedItem, PivotItemNode child)
        {
            int length = child.C8Records.Count;
            List<RowDataNode> records = new List<RowDataNode>();
            for (int i = 0; i < length; i++)
            {
                RowDataNode c8 = child.C8Records[i];
                object[] values;
                values = c8.RowData;
                bool isSelected = true;
                for (int j = 0; j < sortedItem.Length; j += 2)
                {
                    PivotRecordIndexSharedItem val = (PivotRecordIndexSharedItem)values[sortedItem[j]];
                    if (sortedItem[j + 1] != val.IndexValue)
                    {
                        isSelected = false;
                        break;
                    }
                }
                if (isSelected)
                {
                    records.Add(c8);
                }
            }
            return records;
        }
        #endregion
        #region IsEndSutotals
        /// <summary>
        /// End subtotals apply only with at least two fields when the last field has explicit,
        /// non-automatic, non-None subtotals and, with several data fields, is not the data field.
        /// </summary>
        private bool IsEndSutotals(PivotFieldCollection fields)
        {
            if (fields.Count > 1)
            {
                PivotField field = fields[fields.Count - 1];
                if (dataFieldsCount > 1)
                {
                    if (field == m_PivotTable.DataField)
                    {
                        return false;
                    }
                }
                if (field.GetSubtotals(PivotFieldSubtotalType.Automatic))
                {
                    return false;
                }
                else if (field.GetSubtotals(PivotFieldSubtotalType.None))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region SetStyle

        #region GetNeedCreateCellAndStyle

        /// <summary>
        /// Returns the pivot style for a cell only when its pool index is not 15 and differs from
        /// the cell's current index, so unchanged cells are not rewritten.
        /// </summary>
        private Style GetNeedCreateCellAndStyle(int row, int column)
        {
            Style res = m_PivotTable.pivotStyles[m_PivotTable._mainStyleCache[row - m_PivotTable._row,
                column - m_PivotTable._column]];
            int cellStyleIndex = cells.GetCellXFIndex(row, column);
            int pivotStyleIndex = sheets.StylePool.FindXFIndex(res);
            if (pivotStyleIndex == 15)
            {
                return null;
            }
            else
            {
                if (pivotStyleIndex != cellStyleIndex)
                {
                    return res;
                }
            }
            return null;
        }
        #endregion

        #region SetMainAreaCellStyle
        /// <summary>
        /// Applies a pivot style but keeps a number format the cell already applies, by copying the
        /// style and putting the old custom format and number on the copy.
        /// </summary>
        private void SetMainAreaCellStyleNew(Cell cell, Style newStyle)
        {
            Style oldStyle = cells.Sheets.GetRefStyle(cell.CellData.XfIndex);
            if (oldStyle.IsModified(StyleModifyFlag.NumberFormat) && oldStyle.IsNumberFormatApplied)
            {
                Style tstyle = new Style(sheets);
                tstyle.InnerCopy(newStyle, null);
                PivotUtil.SetCustomNumberFormat(oldStyle.InnerCustom, tstyle);
                tstyle.SetInternalNumber(oldStyle.Number);
                cell.SetReadStyle(tstyle);
            }
            else
            {
                cell.SetReadStyle(newStyle);
            }
        }

        /// <summary>
        /// Uses the cell's own position and no data field.
        /// </summary>
        private void SetMainAreaCellStyle(Cell cell)
        {
            SetMainAreaCellStyle(cell.Row, cell.Column, cell, null);
        }

        /// <summary>
        /// Applies the pivot style of the cell's grid position, creating the cell if needed.
        /// </summary>
        private void SetMainAreaCellStyle(int row, int col, Cell cell, PivotField dataField)
        {
            Cell tmpCell = cell;
            Style pivotStyle = m_PivotTable.pivotStyles[m_PivotTable._mainStyleCache[row - m_PivotTable._row,
                col - m_PivotTable._column]];

            //增加对tmpCell 为空的判断
            if (tmpCell == null)
            {
                tmpCell = cells.GetCell(row, col, false);
            }

            // The data field's own number format is set on the cell first, so the merge below
            // keeps it over the pivot style's format.
            if (dataField != null)
            {
                if (dataField.NumberFormat != "")
                {
                    Style tStyle = new Style(sheets);
                    PivotUtil.SetCustomNumberFormat(dataField.NumberFormat, tStyle);
                    tmpCell.SetStyle(tStyle);
                }
                else if (dataField.Number != 0)
                {
                    Style tStyle = new Style(sheets);
                    tStyle.Number = dataField.Number;
                    tmpCell.SetStyle(tStyle);
                }
            }

            // Same merge as SetMainAreaCellStyleNew: an applied number format survives the pivot
            // style.
            Style cellOldStyle = cells.Sheets.GetRefStyle(tmpCell.CellData.XfIndex);

            if (cellOldStyle.IsModified(StyleModifyFlag.NumberFormat) && cellOldStyle.IsNumberFormatApplied)
            {
                Style tstyle = new Style(sheets);
                tstyle.InnerCopy(pivotStyle, null);
                if (!string.IsNullOrEmpty(cellOldStyle.InnerCustom))
                {
                    PivotUtil.SetCustomNumberFormat(cellOldStyle.InnerCustom, tstyle);
                }
                tstyle.SetInternalNumber(cellOldStyle.Number);
                tmpCell.SetReadStyle(tstyle);
            }
            else
            {
                tmpCell.SetReadStyle(pivotStyle);
            }
        }
        #endregion

        /// <summary>
        /// Page cells use the page style grid, indexed by field and by caption (0) or value (1); a
        /// null cell is ignored.
        /// </summary>
        private void SetPageAreaCellStyle(Cell cell, int pageStylePos1, int pageStylePos2)
        {
            if (cell == null) { return; }
            Style res = m_PivotTable.pivotStyles[m_PivotTable._pageStyleCache[pageStylePos1, pageStylePos2]];
            // Non-text cells are left-aligned by changing the style object held in pivotStyles
            // itself.
            if (cell.Type != CellValueType.IsString)
            {
                res.HorizontalAlignment = TextAlignmentType.Left;
            }

            Style cellOldStyle = cells.Sheets.GetRefStyle(cell.CellData.XfIndex);

            if (cellOldStyle.IsModified(StyleModifyFlag.NumberFormat) && cellOldStyle.IsNumberFormatApplied)
            {
                Style tstyle = new Style(sheets);
                tstyle.InnerCopy(res, null);
                if (!string.IsNullOrEmpty(cellOldStyle.InnerCustom))
                {
                    PivotUtil.SetCustomNumberFormat(cellOldStyle.InnerCustom, tstyle);
                }
                tstyle.SetInternalNumber(cellOldStyle.Number);
                cell.SetReadStyle(tstyle);
            }
            else
            {
                cell.SetReadStyle(res);
            }

        }
        #endregion
    }
}
