/*
 * Collects everything one worksheet needs for ODS export and then hands out its rows one run at a
 * time. The constructor cleans the sheet name, registers the sheet's default row and column styles
 * in the shared ODSDataExpWorkbook, and reads the print-title bounds. GatherInfo must run before
 * NextRow, because it builds the row list, the row enumerator and the areaSet of merged cells,
 * hyperlinks, validations, conditional formats, shapes, cell fields and range sources. NextRow
 * fills the shared current row info from the stored row runs and passes it through areaSet.
 * Whole-column validations and conditional formats are kept in separate lists ordered by start
 * row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Sheet的包装类,存储导出Ods时所用到的信息.
    /// </summary>
    class OdsDataWorksheet
    {
        ///<summary>
        ///默认的行风格
        ///</summary>
        internal ODSDataRowHeightStyle DefaultDataRowStyle;
        ///<summary>
        ///默认的列宽
        ///</summary>
        internal ODSDataColumnWidthStyle DefaultDataColumStyle;
        ///<summary>
        ///纵向分页符,导出时只记录列号,默认null,index=列号,value=VerticalPageBreak
        ///</summary>
        internal Hashtable VerticalPageBreaksColumns;
        ///<summary>
        ///数据列风格,index=列号,value=ods风格名称
        ///</summary>
        internal Hashtable DataColumnStyles;
        ///<summary>
        ///sheet
        ///</summary>
        internal Worksheet Worksheet;
        ///<summary>
        ///包含所有的单元格数据
        ///</summary>
        internal Cells Cells;
        ///<summary>
        ///导出环境信息,单元格风格等
        ///</summary>
        internal ODSDataExpWorkbook ExpWorkbook;
        ///<summary>
        /// 电子表格名称
        /// </summary>
        internal string Name;
        /// <summary>
        /// Cache for NCNName, filled on first read.
        /// </summary>
        string _NCNName;
        /// <summary>
        /// Specifies whether this table should be printed
        /// </summary>
        internal string Print;
        ///<summary>
        /// 是否有列风格
        /// </summary>
        internal bool HasColumnCellStyle;
        ///<summary>
        /// Same header/footer for the even and odd pages.  
        /// Different header/footer for the even and odd pages. 
        /// </summary>
        internal bool IsHFDiffOddEven;
        ///<summary>
        /// Header text for even pages.  Same format as Header.
        /// </summary>
        internal ArrayList[] EvenHeader;
        ///<summary>
        /// Footer text for even pages.  Same as Footer format.
        /// </summary>
        internal ArrayList[] EvenFooter;
        ///<summary>
        /// Header text.
        /// </summary>
        internal ArrayList[] Header;
        ///<summary>
        /// Footer text.
        /// </summary>
        internal ArrayList[] Footer;
        /// <summary>
        /// Whole-column validation areas sorted by start row; created only when the sheet has
        /// validations, so it can be null.
        /// </summary>
        internal List<OdsAreaIndex> ColumnValidationAreas;
        /// <summary>
        /// Whole-column conditional format areas sorted by start row; created only when the sheet
        /// has conditional formats, so it can be null.
        /// </summary>
        internal List<OdsAreaIndex> ColumnCondFormatsAreas;
        internal int SheetIndex;

        /// <summary>
        /// The four print-title bounds come from ODSHelper.GetPrintTitles in the constructor; a
        /// start row of -1 means there are no title rows, and GatherRowsInfo then marks none.
        /// </summary>
        internal int printTitleStartRow;

        internal int printTitleStartColumn;

        internal int printTitleEndRow;

        internal int printTitleEndColumn;

        internal int LimitRowIndex = 0xFFFFF;

        internal int LimitColumnIndex = 0x3FF;

        /// <summary>
        /// Row runs built by GatherRowsInfo; GatherInfo takes their enumerator after all rows have
        /// been added.
        /// </summary>
        OdsRowDataCollection expRows = new OdsRowDataCollection();

        /// <summary>
        /// One row info object reused by every NextRow call; it starts at row -1.
        /// </summary>
        internal OdsDataExpRowInfo current;

        /// <summary>
        /// Row index held by current before the last NextRow call reset it, passed to
        /// areaSet.NextRow.
        /// </summary>
        internal int preRowIndex = 0;

        /// <summary>
        /// Created at the end of GatherInfo and dereferenced by NextRow, so it is null until
        /// GatherInfo has run.
        /// </summary>
        private IEnumerator rowEnumerator;

        /// <summary>
        /// Row run taken from the enumerator but not yet fully returned; NextRow moves its RowIndex
        /// forward when only part of it was used.
        /// </summary>
        private OdsRowData currentRowInIe;

        /// <summary>
        /// Every area object collection found by the Gather methods; NextRow consults it only when
        /// it has entries.
        /// </summary>
        internal OdsAreaObjectSet areaSet;

        /// <summary>
        /// The shape collection, also added to areaSet, kept for GetShapes; it stays null when the
        /// sheet has no shapes.
        /// </summary>
        OdsAreaObjectCollection shapes;

        internal string NCNName
        {
            get
            {
                // Computed once from the cleaned Name and the workbook's isStricted flag, then
                // reused.
                if (_NCNName == null)
                {
                    _NCNName = ODSDataCellStyle.ToNCName(ExpWorkbook.isStricted, this.Name);
                }
                return _NCNName;
            }
        }

        internal OdsDataWorksheet(ODSDataExpWorkbook expWorkbook, Worksheet sheet)
        {
            this.ExpWorkbook = expWorkbook;
            this.Worksheet = sheet;
            this.SheetIndex = sheet.Index;
            // Name is cleaned here, before SetInternalName, so the internal name and NCNName are
            // built from the same string.
            this.Name = CreateWorkSheetName(sheet.Name);
            this.Cells = sheet.Cells;

            this.DataColumnStyles = new Hashtable();
            this.DefaultDataRowStyle = expWorkbook.RowStyles.Add(Cells);
            // The default column style is given Count + 1 and then named from the count after it
            // is added; for example, with two existing styles it receives 3 and is named co3.
            this.DefaultDataColumStyle = new ODSDataColumnWidthStyle(Cells, expWorkbook.ColumnStyles.Count + 1);
            expWorkbook.ColumnStyles.Add(DefaultDataColumStyle);
            DefaultDataColumStyle.Name = "co" + expWorkbook.ColumnStyles.Count;

            Print = "false";

            this.Worksheet.SetInternalName(this.Name);

            // printTitles holds start row, end row, start column and end column, in that order.
            int[] printTitles = ODSHelper.GetPrintTitles(sheet);

            this.printTitleStartRow = printTitles[0];
            this.printTitleEndRow = printTitles[1];
            this.printTitleStartColumn = printTitles[2];
            this.printTitleEndColumn = printTitles[3];

            this.areaSet = new OdsAreaObjectSet();

            // current starts at row -1, which NextRow treats as no row.
            this.current = new OdsDataExpRowInfo(-1);
        }

        /// <summary>
        /// Advances current to the next row run to export and returns false when RowIndex is -1
        /// after the steps below. The previous index is saved before Reset runs on current.
        /// </summary>
        internal bool NextRow()
        {
            this.preRowIndex = this.current.RowIndex;
            this.current.Reset(this.ExpWorkbook);
            // A new run is pulled only when the previous one has been fully used, so a partly used
            // run resumes where it stopped.
            if (this.currentRowInIe == null && rowEnumerator.MoveNext())
            {
                this.currentRowInIe = (OdsRowData)rowEnumerator.Current;
            }
            if (this.currentRowInIe != null)
            {
                this.current.RowIndex = this.currentRowInIe.RowIndex;
                this.current.EndRowIndex = this.currentRowInIe.EndRowIndex;
            }
            // areaSet receives the previous row index and current after the pending run's bounds
            // are copied in; the match check below compares against whatever RowIndex current
            // holds afterwards.
            if (this.areaSet.Count > 0)
            {
                this.areaSet.NextRow(this.preRowIndex, this.current);
            }
            if (this.current.RowIndex != -1)
            {
                if (this.currentRowInIe != null)
                {
                    // Row data is attached only when current starts exactly at the pending run.
                    if (currentRowInIe.RowIndex == current.RowIndex)
                    {
                        this.current.RowData = currentRowInIe;
                        // If current reaches the run's end, the run is consumed; otherwise the
                        // run's RowIndex moves past current, so a run of rows 5 to 9 with current
                        // ending at 6 resumes at 7 on the next call. This changes the stored
                        // OdsRowData object itself.
                        if (this.current.EndRowIndex >= currentRowInIe.EndRowIndex)
                        {
                            currentRowInIe = null;
                        }
                        else
                        {
                            currentRowInIe.RowIndex = current.EndRowIndex + 1;
                        }
                    }
                }
            }
            return this.current.RowIndex != -1;
        }

        /// <summary>
        /// Returns null until GatherShapeInfo has stored shapes; otherwise it returns what the
        /// shape collection gathers as covering the given cell.
        /// </summary>
        internal OdsAreaObjectCollection GetShapes(int row, int column)
        {
            if (this.shapes == null) return null;
            return this.shapes.GatherCovered(row, column);
        }

        /// <summary>
        /// Replaces each ASCII punctuation character except the underscore (codes 33 to 47, 58 to
        /// 64, 91 to 94, 96 and 123 to 126) with an underscore, and keeps letters, digits, spaces
        /// and non-ASCII characters. For example, Q1-Sales! becomes Q1_Sales_.
        /// </summary>
        private string CreateWorkSheetName(string rawString)
        {
            char[] chars = rawString.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                switch ((int)chars[i])
                {
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                    case 58:
                    case 59:
                    case 60:
                    case 61:
                    case 62:
                    case 63:
                    case 64:
                    case 91:
                    case 92:
                    case 93:
                    case 94:
                    case 96:
                    case 123:
                    case 124:
                    case 125:
                    case 126:
                        chars[i] = '_';
                        break;
                    default:
                        break;
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// Columns that matched the default style have no entry in DataColumnStyles, so a missing
        /// key yields the default column style name.
        /// </summary>
        internal string GetColumnStyle(int columnIndex)
        {
            object o = this.DataColumnStyles[columnIndex];
            if (o != null)
            {
                return (string)o;
            }
            else
                return DefaultDataColumStyle.Name;
        }

        /// <summary>
        /// Order matters: page breaks are read before columns because GatherColumnsInfo uses
        /// VerticalPageBreaksColumns, and the row enumerator is created last, after GatherRowsInfo
        /// has added page-break and print-title rows.
        /// </summary>
        internal void GatherInfo(ODSDataExpWorkbook expWorkbook)
        {
            GatherPageBreaks(expWorkbook);
            GatherRowsInfo(Cells.Rows);
            GatherColumnsInfo(Cells.Columns);
            GatherCondFormats();
            GatherValidations();
            GatherMergedCellStyle();
            GatherHyperlink();
            GatherHeaderFooterInfo();
            GatherShapeInfo();
            GatherCellFields();
            GatherCellRangeSources();
            this.rowEnumerator = expRows.GetEnumerator();

        }

        /// <summary>
        /// Turns query tables with a text-based or web query connection into range source area
        /// objects covering each table's result range.
        /// </summary>
        private void GatherCellRangeSources()
        {
            if (Worksheet.m_QueryTables == null || Worksheet.m_QueryTables.Count == 0)
            {
                return;
            }
            OdsAreaObjectCollection areaObjects = new OdsAreaObjectCollection();
            foreach (QueryTable qt in Worksheet.m_QueryTables)
            {
                
                // Only query tables owned directly by a worksheet are exported; tables missing a
                // connection or a result range are also skipped.
                if(!(qt._Parent is Worksheet))continue;
                ExternalConnection conn = Worksheet.Workbook.DataConnections.GetExternalConnectionById(qt.ConnectionId);
                Range rng = qt.ResultRange;
                if (conn == null || rng == null) continue;
                if(conn.SourceType == ConnectionDataSourceType.TextBasedSource ||
                    conn.SourceType == ConnectionDataSourceType.WebQuery)
                {

                }
                else
                { 
                    continue;
                }
                OdsCellRangeSource crs = new OdsCellRangeSource();
                crs.CellArea = rng.Area;
                crs.Name = conn.name;
                // For a text source, the name becomes the file name without its extension, so
                // sales.csv gives sales. For a web query, it is the first table item's value when
                // one is present, otherwise the connection name.
                if (conn.SourceType == ConnectionDataSourceType.TextBasedSource)
                {
                    crs.Href = ((TextBasedConnection)conn)._sourceDataFile;
                    crs.Name = Path.GetFileNameWithoutExtension(crs.Href);
                }
                else if (conn.SourceType == ConnectionDataSourceType.WebQuery)
                {
                    WebQueryConnection wqc = (WebQueryConnection)conn;
                    crs.Href = wqc.Url;
                    crs.Name = wqc.name;
                    if (wqc.tablesItems != null && wqc.tablesItems.Count > 0 && wqc.tablesItems[0].value!=null)
                    {
                        crs.Name = wqc.tablesItems[0].value.ToString();
                    }
                }
                OdsAreaObject obj = new OdsAreaObject(crs);
                areaObjects.Add(obj);
            }
            if (areaObjects.Count > 0)
            {
                this.areaSet.Add(areaObjects);
            }
        }

        private void GatherCellFields()
        {
            // The collection is added to areaSet before it is filled; both refer to the same
            // object, so fields added afterwards are still seen.
            if (this.Cells.oDSCellFields != null && this.Cells.oDSCellFields.Count > 0)
            {
                OdsAreaObjectCollection cellFieldAreaObjects = new OdsAreaObjectCollection();
                this.areaSet.Add(cellFieldAreaObjects);
                foreach (OdsCellField ocf in this.Cells.oDSCellFields)
                {
                    OdsAreaObject areaObject = new OdsAreaObject(ocf);
                    cellFieldAreaObjects.AddByRC(ocf.Row, ocf.Column, areaObject);
                }
            }
        }

        /// <summary>
        /// Indexes vertical page breaks by column for GatherColumnsInfo; the table stays null when
        /// there are none, and a repeated column makes Hashtable.Add throw.
        /// </summary>
        internal void GatherPageBreaks(ODSDataExpWorkbook expWorkbook)
        {
            VerticalPageBreakCollection vpbs = this.Worksheet.InnerVerticalPageBreaks;
            if (vpbs != null && vpbs.Count > 0)
            {
                VerticalPageBreaksColumns = new Hashtable();
                foreach (VerticalPageBreak vpb in vpbs)
                {
                    if (vpb == null)
                    {
                        continue;
                    }
                    Column column = this.Cells.Columns[vpb.Column];
                    VerticalPageBreaksColumns.Add(vpb.Column, vpb);
                }
            }
        }

        /// <summary>
        /// Walks the stored rows in position order, gives each a row height style, and folds
        /// consecutive rows that can share one run into a single OdsRowData. Page breaks and print
        /// titles are then applied on top.
        /// </summary>
        internal void GatherRowsInfo(RowCollection rows)
        {
            Aspose.Cells.CellsSs.AbstractRowCollection innerRows = rows.RowsData;
            Aspose.Cells.CellsSs.IPositionEnumerator r1 = innerRows.GetPositionEnumeratorBetweenPosition(-1, -1, false);
            int pos;
            Aspose.Cells.CellsSs.AbstractRow row;
            Aspose.Cells.CellsSs.RowProperties temp = new Aspose.Cells.CellsSs.RowProperties();
            Aspose.Cells.CellsSs.RowProperties rp;
            ODSDataRowHeightStyle lastRowStyle = null;
            OdsRowData lastRowData = null;
            // MoveNext yields positions until it returns a negative value.
            while ((pos = r1.MoveNext()) >= 0)
            {
                row = innerRows.GetRowByPosition(pos, true);
                rp = row.ToRowProperties(temp, 15);
                bool useOptimal = rp.IsRowHeightMatched;
                int height = rp.RawHeight;
                ODSBreakBeforeType breakType = ODSBreakBeforeType.Auto;
                ODSDataRowHeightStyle rrs = null;
                // The style is compared only with the previous row's, so a run of equal heights
                // reuses one style without calling RowStyles.Add again.
                if (lastRowStyle != null && lastRowStyle.Equals(useOptimal, height, breakType))
                {
                    rrs = lastRowStyle;
                }
                else
                {
                    rrs = this.ExpWorkbook.RowStyles.Add(useOptimal, height, breakType);
                    lastRowStyle = rrs;
                }
                // Create may return null; the row is then skipped and lastRowData stays as it was.
                OdsRowData rd = OdsRowData.Create(this, rows, row, rrs);
                if (rd != null)
                {
                    // A row that CanSpan approves widens the previous run by one; rows 3, 4 and 5
                    // that all qualify become one entry whose EndRowIndex was raised twice.
                    if (lastRowData != null && lastRowData.CanSpan(this, rd))
                    {
                        lastRowData.EndRowIndex++;
                    }
                    else
                    {
                        this.expRows.Add(rd);
                        lastRowData = rd;
                    }
                }
            }

            // Each horizontal break row is fetched or added through GetAndAdd and given a style
            // equal to its own, or to the default row style, but with break-before set to Page.
            if (this.Worksheet.InnerHorizontalPageBreaks != null && this.Worksheet.InnerHorizontalPageBreaks.Count > 0)
            {
                int pbCount = this.Worksheet.InnerHorizontalPageBreaks.Count;
                for (int i = 0; i < pbCount; i++)
                {
                    HorizontalPageBreak hpb = this.Worksheet.InnerHorizontalPageBreaks[i];
                    if (hpb == null)
                    {
                        continue;
                    }
                    OdsRowData ord = this.expRows.GetAndAdd(hpb.Row);
                    ODSDataRowHeightStyle rs = this.DefaultDataRowStyle;
                    if (ord.RowHeightStyle != null)
                    {
                        rs = ord.RowHeightStyle;
                    }
                    rs = ExpWorkbook.RowStyles.Add(rs.UseOptimal, rs.RowHeight, ODSBreakBeforeType.Page);
                    ord.RowHeightStyle = rs;
                    ord.HasRo = true;

                }
            }
            // A start row of -1 means no print titles. Only the first and last title rows are
            // marked, with 1 and 2, and a single title row gets 1.
            if (!(printTitleStartRow == -1))
            {
                int[] titleRows;
                if (printTitleStartRow != printTitleEndRow)
                {
                    titleRows = new int[] { printTitleStartRow, printTitleEndRow };
                }
                else
                {
                    titleRows = new int[] { printTitleStartRow };
                }
                for (int i = 1; i <= titleRows.Length; i++)
                {
                    OdsRowData ord = this.expRows.GetAndAdd(titleRows[i - 1]);
                    ord.PrintTitle = (byte)i;
                }
            }
        }

        /// <summary>
        /// Gives each stored column a column style name, reusing any workbook-wide style with equal
        /// width, column properties and break type; columns equal to the sheet default get no
        /// entry.
        /// </summary>
        internal void GatherColumnsInfo(ColumnCollection columns)
        {
            foreach (Column column in columns)
            {
                // HasColumnCellStyle becomes true once any column has a custom style and is never
                // reset here.
                if (!HasColumnCellStyle)
                {
                    if (column.HasCustomStyle)
                    {
                        HasColumnCellStyle = true;
                    }
                }
                ODSBreakBeforeType breakType = ODSBreakBeforeType.Auto;
                if (VerticalPageBreaksColumns != null)
                {
                    // A column listed in VerticalPageBreaksColumns gets break-before Page, and
                    // every other column gets Auto.
                    VerticalPageBreak vpb = (VerticalPageBreaksColumns.ContainsKey(column.Index)) ? (VerticalPageBreak)(VerticalPageBreaksColumns[column.Index]) : null;
                    breakType = vpb == null ? ODSBreakBeforeType.Auto : ODSBreakBeforeType.Page;
                }
                // Widths are compared in inches.
                double columnWidth = this.Cells.GetColumnWidth(column.Index, true, CellsUnitType.Inch);
                if (DefaultDataColumStyle.Equals(column, columnWidth, breakType))
                {
                    continue;
                }
                bool exists = false;
                // Linear search over the workbook-wide ColumnStyles list, so one style can serve
                // columns on several sheets.
                for (int i = 0; i < this.ExpWorkbook.ColumnStyles.Count; i++)
                {
                    ODSDataColumnWidthStyle style = (ODSDataColumnWidthStyle)this.ExpWorkbook.ColumnStyles[i];
                    if (style.Equals(column, columnWidth, breakType))
                    {
                        this.DataColumnStyles.Add(column.Index, style.Name);
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    ODSDataColumnWidthStyle columnWidthStyle = new ODSDataColumnWidthStyle(column, columnWidth, breakType);
                    this.ExpWorkbook.ColumnStyles.Add(columnWidthStyle);
                    // The style is named after it is added, so its number equals the new count;
                    // for example, the fourth style becomes co4.
                    columnWidthStyle.Name = "co" + this.ExpWorkbook.ColumnStyles.Count;
                    this.DataColumnStyles.Add(column.Index, columnWidthStyle.Name);
                }
            }
        }

        /// <summary>
        /// Registers each hyperlink as an area object keyed by its start row and column; nothing is
        /// added to areaSet when the sheet has none.
        /// </summary>
        private void GatherHyperlink()
        {
            HyperlinkCollection hyperlinks = Worksheet.m_Hyperlinks;
            if (hyperlinks.Count == 0)
            
                return;
            OdsAreaObjectCollection aoList = new OdsAreaObjectCollection();
            WorksheetCollection sheets = ExpWorkbook.Workbook.Worksheets;
            for (int i = 0; i < hyperlinks.Count; i++)
            {
                Hyperlink link = hyperlinks[i];
                OdsAreaObject odsAO = new OdsAreaObject(link);
                aoList.AddByRC(odsAO.StartRow, odsAO.StartColumn, odsAO);
            }
            if (aoList.Count > 0)
            {
                this.areaSet.Add(aoList);
            }
        }

        /// <summary>
        /// Chooses one XF index per merged area from its top-left and bottom-right cells and stores
        /// it, together with the area bounds, as an area object.
        /// </summary>
        private void GatherMergedCellStyle()
        {
            CellArea[] cas = this.Cells.GetMergedAreas();
            OdsAreaObjectCollection aoList = new OdsAreaObjectCollection();
            WorksheetCollection sheets = ExpWorkbook.Workbook.Worksheets;
            for (int i = 0; i < cas.Length; i++)
            {
                CellArea ca = cas[i];
                int xf = 15;
                // A cell with no XF index of its own (-1) falls back to 15, and a one-cell area
                // reuses the start index instead of reading it again.
                int startXfIndex = this.Cells.GetCellXFIndex(ca.StartRow, ca.StartColumn);
                if (startXfIndex == -1)
                {
                    startXfIndex = 15;
                }
                int endXfIndex = startXfIndex;
                if (ca.StartRow != ca.EndRow || ca.StartColumn != ca.EndColumn)
                {
                    endXfIndex = this.Cells.GetCellXFIndex(ca.EndRow, ca.EndColumn);
                    if (endXfIndex == -1)
                    {
                        endXfIndex = 15;
                    }
                }

                if (startXfIndex == endXfIndex)
                {
                    xf = endXfIndex;
                }
                else
                {
                    //needing a new style
                    Style startStyle = ExpWorkbook.Workbook.Worksheets.GetStyleByIndex(startXfIndex);
                    Style endStyle = ExpWorkbook.Workbook.Worksheets.GetStyleByIndex(endXfIndex);
                    // When the two indexes differ and both cells have borders, a new style copies
                    // the top-left style and takes the right and bottom borders from the
                    // bottom-right cell. When only one cell has borders, that cell's index is
                    // used, and when neither does, the top-left index is used.
                    if (startStyle.HasBorders)
                    {
                        if (endStyle.HasBorders)
                        {
                            Style style = new Style(sheets);
                            style.InnerCopy(startStyle, null);
                            style.Borders[BorderType.RightBorder].Copy(endStyle.Borders[BorderType.RightBorder]);
                            style.Borders[BorderType.BottomBorder].Copy(endStyle.Borders[BorderType.BottomBorder]);
                            // FindXFIndex turns the combined style into an index in the workbook's
                            // style table.
                            xf = sheets.FindXFIndex(style);
                        }
                        else
                        {
                            xf = startXfIndex;
                        }
                    }
                    else
                    {
                        if (endStyle.HasBorders)
                        {
                            xf = endXfIndex;
                        }
                        else
                        {
                            xf = startXfIndex;
                        }
                    }
                }

                ODSMergedCellInfo mergedInfo = new ODSMergedCellInfo(ca);
                mergedInfo.XfIndex = xf;
                OdsAreaObject odsAO = new OdsAreaObject(mergedInfo);
                aoList.AddByArea(odsAO);
            }
            if (aoList.Count > 0)
            {
                this.areaSet.Add(aoList);
            }
        }

        /// <summary>
        /// Wraps every shape as an ODSShape keyed by its Row and Column, and keeps the collection
        /// both in areaSet and in shapes for GetShapes.
        /// </summary>
        private void GatherShapeInfo()
        {
            if (!Worksheet.HasShapes)
            {
                return;
            }
            OdsAreaObjectCollection drawings = new OdsAreaObjectCollection();
            foreach (Shape shape in Worksheet.m_Shapes)
            {
                ODSShape odsShape = new ODSShape(shape);
                OdsAreaObject odsAO = new OdsAreaObject(odsShape);
                drawings.AddByRC(odsShape.Row, odsShape.Column, odsAO);
            }
            if (drawings.Count == 0)
            {
                return;
            }
            this.areaSet.Add(drawings);
            this.shapes = drawings;
        }

        /// <summary>
        /// Parses the left, center and right header and footer sections (indexes 0, 1 and 2), then
        /// numbers their fonts in the workbook-wide HeaderFooterFontList. Even-page sections are
        /// handled the same way only when odd and even pages differ.
        /// </summary>
        internal void GatherHeaderFooterInfo()
        {
            PageSetup ps = Worksheet.InnerPageSetup;
            string headerTxt = ps.GetHeader(0);
            ProcessHeaderText(headerTxt, 0, "&L");
            headerTxt = ps.GetHeader(1);
            ProcessHeaderText(headerTxt, 1, "&C");
            headerTxt = ps.GetHeader(2);
            ProcessHeaderText(headerTxt, 2, "&R");
            headerTxt = ps.GetFooter(0);
            ProcessFooterText(headerTxt, 0, "&L");
            headerTxt = ps.GetFooter(1);
            ProcessFooterText(headerTxt, 1, "&C");
            headerTxt = ps.GetFooter(2);
            ProcessFooterText(headerTxt, 2, "&R");

            if (Header != null || Footer != null)
            {
                // The font list is shared by all sheets; when it is empty, the sheet's default
                // font is put first with FontIndex 1, so parsed fonts are numbered after it.
                ArrayList fontList = ExpWorkbook.HeaderFooterFontList;
                if (fontList.Count == 0)
                {
                    Font defFont = new Font(Worksheet.Sheets, null, false);
                    defFont.Copy(Worksheet.Sheets.DefaultFont, null);
                    defFont.FontIndex = 1;
                    fontList.Add(defFont);
                }
                if(Header!=null)
                GatherHeaderFooterFont(fontList, Header);
                if(Footer!=null)
                GatherHeaderFooterFont(fontList, Footer);
            }

            IsHFDiffOddEven = ps.IsHFDiffOddEven;
            if (IsHFDiffOddEven)
            {
                headerTxt = ps.GetEvenHeader(0);
                ProcessEvenHeaderText(headerTxt, 0, "&L");
                headerTxt = ps.GetEvenHeader(1);
                ProcessEvenHeaderText(headerTxt, 1, "&C");
                headerTxt = ps.GetEvenHeader(2);
                ProcessEvenHeaderText(headerTxt, 2, "&R");
                headerTxt = ps.GetEvenFooter(0);
                ProcessEvenFooterText(headerTxt, 0, "&L");
                headerTxt = ps.GetEvenFooter(1);
                ProcessEvenFooterText(headerTxt, 1, "&C");
                headerTxt = ps.GetEvenFooter(2);
                ProcessEvenFooterText(headerTxt, 2, "&R");
                if (EvenHeader != null || EvenFooter != null)
                {
                    ArrayList fontList = ExpWorkbook.HeaderFooterFontList;
                    if (fontList.Count == 0)
                    {
                        Font defFont = new Font(Worksheet.Sheets, null, false);
                        defFont.Copy(Worksheet.Sheets.DefaultFont, null);
                        defFont.FontIndex = 1;
                        fontList.Add(defFont);
                    }
                    if (EvenHeader != null)
                        GatherHeaderFooterFont(fontList, EvenHeader);
                    if (EvenFooter != null)
                        GatherHeaderFooterFont(fontList, EvenFooter);
                }
            }
        }

        /// <summary>
        /// Gives each command font a 1-based FontIndex equal to its position in fontList, reusing
        /// an equal font already listed and appending new ones. For example, with only the default
        /// font listed, a new bold font is appended and gets 2. The index is written onto the
        /// command's Font object itself.
        /// </summary>
        private void GatherHeaderFooterFont(ArrayList fontList, ArrayList[] sections)
        {
            for (int i = 0; i < sections.Length; i++)
            {
                ArrayList section = sections[i];
                if (section == null)
                {
                    continue;
                }
                for (int j = 0; j < section.Count; j++)
                {
                    HeaderFooterCommand command = (HeaderFooterCommand)section[j];
                    if (command.Font == null)
                    {
                        continue;
                    }
                    bool exists = false;
                    for (int k = 0; k < fontList.Count; k++)
                    {
                        Font font = (Font)fontList[k];
                        if (font.Equals(command.Font))
                        {
                            command.Font.FontIndex = k + 1;
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        fontList.Add(command.Font);
                        command.Font.FontIndex = fontList.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the parsed commands for one header section. A leading &amp;L, &amp;C or &amp;R is
        /// cut off by its two characters; empty text, or a parse result that is null or empty,
        /// leaves the section null. The three-slot array is created only when a section has
        /// commands, so Header stays null if no section has any.
        /// </summary>
        private void ProcessHeaderText(string strTxt, int section, string start)
        {
            if (string.IsNullOrEmpty(strTxt))
            {
                return;
            }
            if (strTxt.StartsWith(start))
            {
                strTxt = strTxt.Substring(2);
            }
            ArrayList hfCommands = HeaderFooterCommand.Parse(Worksheet.InnerWorkbook, strTxt);
            if (hfCommands == null)
            {
                return;
            }
            if (hfCommands.Count == 0)
            {
                return;
            }
            if (Header == null)
            {
                Header = new ArrayList[3];
            }
            Header[section] = hfCommands;
        }

        /// <summary>
        /// Same steps as ProcessHeaderText, writing into Footer.
        /// </summary>
        private void ProcessFooterText(string strTxt, int section, string start)
        {
            if (string.IsNullOrEmpty(strTxt))
            {
                return;
            }
            if (strTxt.StartsWith(start))
            {
                strTxt = strTxt.Substring(2);
            }
            ArrayList hfCommands = HeaderFooterCommand.Parse(Worksheet.InnerWorkbook, strTxt);
            if (hfCommands == null)
            {
                return;
            }
            if (hfCommands.Count == 0)
            {
                return;
            }
            if (Footer == null)
            {
                Footer = new ArrayList[3];
            }
            Footer[section] = hfCommands;
        }

        /// <summary>
        /// Same steps as ProcessHeaderText, writing into EvenHeader.
        /// </summary>
        private void ProcessEvenHeaderText(string strTxt, int section, string start)
        {
            if (string.IsNullOrEmpty(strTxt))
            {
                return;
            }
            if (strTxt.StartsWith(start))
            {
                strTxt = strTxt.Substring(2);
            }
            ArrayList hfCommands = HeaderFooterCommand.Parse(Worksheet.InnerWorkbook, strTxt);
            if (hfCommands == null)
            {
                return;
            }
            if (hfCommands.Count == 0)
            {
                return;
            }
            if (EvenHeader == null)
            {
                EvenHeader = new ArrayList[3];
            }
            EvenHeader[section] = hfCommands;
        }

        /// <summary>
        /// Same steps as ProcessHeaderText, writing into EvenFooter.
        /// </summary>
        private void ProcessEvenFooterText(string strTxt, int section, string start)
        {
            if (string.IsNullOrEmpty(strTxt))
            {
                return;
            }
            if (strTxt.StartsWith(start))
            {
                strTxt = strTxt.Substring(2);
            }
            ArrayList hfCommands = HeaderFooterCommand.Parse(Worksheet.InnerWorkbook, strTxt);
            if (hfCommands == null)
            {
                return;
            }
            if (hfCommands.Count == 0)
            {
                return;
            }
            if (EvenFooter == null)
            {
                EvenFooter = new ArrayList[3];
            }
            EvenFooter[section] = hfCommands;
        }




        /// <summary>
        /// Inserts ca so the list stays sorted by Area.StartRow, scanning from the end; a start row
        /// equal to an existing one goes after it. For example, start rows 2, 5 and 9 plus a new 5
        /// become 2, 5, 5, 9, with the new entry third.
        /// </summary>
        private void AddToCVAreas(List<OdsAreaIndex> areas, OdsAreaIndex ca)
        {
            for (int i = areas.Count - 1; i >= 0; i--)
            {
                OdsAreaIndex temp = areas[i];
                if (ca.Area.StartRow >= temp.Area.StartRow)
                {
                    areas.Insert(i + 1, ca);
                    return;
                }
            }
            areas.Insert(0, ca);
        }

        /// <summary>
        /// Adds the count of all the sheet's validations to the workbook's ValidationCount, then
        /// splits each validation's areas: whole-column areas go into ColumnValidationAreas, and
        /// the rest become area objects in areaSet.
        /// </summary>
        private void GatherValidations()
        {
            if (Worksheet.m_Validations.Count == 0)
            {
                return;
            }
            this.ExpWorkbook.ValidationCount += Worksheet.m_Validations.Count;
            OdsAreaObjectCollection aoList = new OdsAreaObjectCollection();
            ColumnValidationAreas = new List<OdsAreaIndex>();
            for (int i = 0; i < Worksheet.m_Validations.Count; i++)
            {
                Aspose.Cells.CellsSs.CellAreaCollection cacs = Worksheet.m_Validations[i].mAreas;
                if (cacs == null)
                {
                    continue;
                }
                for (int j = 0; j < cacs.Count; j++)
                {
                    CellArea ca = cacs[j];
                    // All areas of one validation share the same index string, built from val, the
                    // sheet index, an underscore and the validation position; for example, val2_0
                    // is the first validation on sheet 2.
                    string odsIndex = "val" + SheetIndex + "_" + i;
                    if (ca.IsWholeColumn(65535))
                    {
                        OdsAreaIndex odsAreaIndex = new OdsAreaIndex();
                        odsAreaIndex.Area = ca;
                        odsAreaIndex.Index = odsIndex;
                        AddToCVAreas(ColumnValidationAreas, odsAreaIndex);
                        continue;
                    }
                    OdsAreaObject odsAO = new OdsAreaObject(ca, OdsAreaObjectType.Valdation, odsIndex);
                    aoList.AddByArea(odsAO);
                }
            }
            if (aoList.Count > 0)
            {
                this.areaSet.Add(aoList);
            }
        }

        /// <summary>
        /// Handles only style-based conditional formats, splitting their areas between
        /// ColumnCondFormatsAreas and area objects the same way GatherValidations does.
        /// </summary>
        private void GatherCondFormats()
        {
            if (!Worksheet.HasConditionalFormattings)
            {
                return;
            }
            OdsAreaObjectCollection aoList = new OdsAreaObjectCollection();
            ColumnCondFormatsAreas = new List<OdsAreaIndex>();
            ConditionalFormattingCollection cfs = Worksheet.m_ConditionalFormattings;
            for (int i = 0; i < cfs.Count; i++)
            {
                FormatConditionCollection fcs = cfs[i];
                if (!fcs.IsStyleCondition)
                {
                    continue;
                }
                Aspose.Cells.CellsSs.CellAreaCollection cacs = fcs.mAreas;
                if (cacs == null)
                {
                    continue;
                }
                for (int j = 0; j < cacs.Count; j++)
                {
                    CellArea ca = cacs[j];
                    // The index string is an underscore, the sheet index, an underscore and the
                    // format position, for example _2_3; skipped non-style formats still use up
                    // their position.
                    string odsIndex = "_" + SheetIndex + "_" + i;
                    if (ca.IsWholeColumn(65535))
                    {
                        OdsAreaIndex odsAreaIndex = new OdsAreaIndex();
                        odsAreaIndex.Area = ca;
                        odsAreaIndex.Index = odsIndex;
                        AddToCVAreas(ColumnCondFormatsAreas, odsAreaIndex);
                        continue;
                    }
                    OdsAreaObject odsAO = new OdsAreaObject(ca, OdsAreaObjectType.Conditional, odsIndex);
                    aoList.AddByArea(odsAO);
                }
            }
            if (aoList.Count > 0)
            {
                this.areaSet.Add(aoList);
            }
        }

        int GetRowInLeftCV(int row, List<OdsAreaIndex> areas)
        {
            if (areas == null)
            {
                return -1;
            }
            for (int i = 0; i < areas.Count; i++)
            {
                OdsAreaIndex oai = areas[i];
                if (row > oai.Area.EndRow)
                {
                    areas.RemoveAt(i);
                    i--;
                    continue;
                }
                if (row <= oai.Area.StartRow)
                {
                    return oai.Area.StartRow;
                }
                return row;
            }
            return -1;
        }

        private string GetCVIndex(int row, int column, List<OdsAreaIndex> areas)
        {
            if (areas == null)
            {
                return null;
            }
            for (int i = 0; i < areas.Count; i++)
            {
                OdsAreaIndex oai = areas[i];
                if (row > oai.Area.EndRow)
                {
                    areas.RemoveAt(i);
                    i--;
                    continue;
                }
                if (row < oai.Area.StartRow)
                {
                    break;
                }
                if (column >= oai.Area.StartColumn && column <= oai.Area.EndColumn)
                {
                    return oai.Index;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index of the first whole-column conditional format, in start-row order,
        /// whose columns include the given column; the row is not checked. Returns null when
        /// nothing matches or the list was never created.
        /// </summary>
        internal string GetColumnConditionalFormatting(int column)
        {
            if (ColumnCondFormatsAreas == null)
            {
                return null;
            }
            for (int i = 0; i < ColumnCondFormatsAreas.Count; i++)
            {
                OdsAreaIndex oai = ColumnCondFormatsAreas[i];
                if (oai.Area.StartColumn <= column && column <= oai.Area.EndColumn)
                {
                    return oai.Index;
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetColumnConditionalFormatting, run over the whole-column validation
        /// areas.
        /// </summary>
        internal string GetColumnValdiation(int column)
        {
            if (ColumnValidationAreas == null)
            {
                return null;
            }
            for (int i = 0; i < ColumnValidationAreas.Count; i++)
            {
                OdsAreaIndex oai = ColumnValidationAreas[i];
                if (oai.Area.StartColumn <= column && column <= oai.Area.EndColumn)
                {
                    return oai.Index;
                }
            }
            return null;
        }
    }
}
