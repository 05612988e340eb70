/*
 * Loads one table model from a Numbers 13 document into a worksheet. Read(tableInfo, ...) parses
 * the table model message, then sets sheet defaults, an optional title row, header styles and
 * frozen panes. It then reads the table's data lists, header buckets, row tiles, stroke sidecar
 * and hidden rows and columns, in that order. FirstRow is shared state that tracks where the
 * table's rows land on the sheet; it moves as the title row and tiles are placed. The keyed lookup
 * methods serve data from the hashtables, and this instance is handed to each tile and data list
 * entry reader.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Data;
using Aspose.Cells.Drawing;
using Aspose.Cells.Graphs;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Csv;
using Aspose.Cells.Internal.DrmValidator;
using Aspose.Cells.Internal.Etast;
using Aspose.Cells.Internal.Mht;
using Aspose.Cells.Internal.Mht.NetCustom;
using Aspose.Cells.Internal.Mso;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Zip;
using Aspose.Cells.Internal.Zip.Checksums;
using Aspose.Cells.Internal.Zip.Compression;
using Aspose.Cells.Internal.Zip.Compression.Streams;
using Aspose.Cells.LowCode;
using Aspose.Cells.Markup.Asposeml;
using Aspose.Cells.Pdf;
using Aspose.Cells.Pivot;
using Aspose.Cells.PowerQuery;
using Aspose.Cells.Rendering;
using Aspose.Cells.Replace;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.V7;
using MsVb = System.Collections;
namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Represents table model archives in Numbers 13.
    /// </summary>
    class TSTTableModelArchive
    {
        /// <summary>
        /// Document-wide reader state that creates protobuf readers, resolves style references and
        /// holds the workbook. Its body style fields carry the first table's default style to later
        /// tables.
        /// </summary>
        [CXXRawPointerMember]
        internal Aspose.Cells.Numbers13.Numbers13Data numbersData;
        /// <summary>
        /// Target worksheet. Outside one-table-per-sheet mode several tables can be placed on it
        /// one below another, which is what FirstRow and isFirstTable track.
        /// </summary>
        [CXXRawPointerMember]
        internal Aspose.Cells.Worksheet sheet;
        /// <summary>
        /// Table identifier from field 1, passed to every formula conversion in GetFormula.
        /// </summary>
        internal string table_id;
        internal TSPReference table_style;
        /// <summary>
        /// Style references, each a cell style paired with a text style. Body pairs feed
        /// ToDefaultStyle, header row and column pairs feed InitHeaderStyle, and table_name_style
        /// decides whether the title row gets formatting.
        /// </summary>
        internal TSPReference body_text_style;
        internal TSPReference header_row_text_style;
        internal TSPReference header_column_text_style;
        internal TSPReference footer_row_text_style;
        internal TSPReference body_cell_style;
        internal TSPReference header_row_style;
        internal TSPReference header_column_style;
        internal TSPReference footer_row_style;
        internal TSPReference table_name_style;
        internal TSPReference table_name_shape_style;
        /// <summary>
        /// Field 49; when present, its archive is read after all tiles.
        /// </summary>
        internal TSPReference stroke_sidecar;
        /// <summary>
        /// Field 4: references to the data lists, header buckets, row tile tree and tiles that Read
        /// walks. Read uses it unconditionally, so the message must carry it.
        /// </summary>
        internal TSTDataStore data_store;
        /// <summary>
        /// Table size. The column count also sets the width of the merged title cell, and both
        /// counts size the UID map used for hidden rows and columns.
        /// </summary>
        internal int number_of_rows;
        internal int number_of_columns;
        internal string table_name;
        /// <summary>
        /// Header row count. Freeze adds FirstRow to it when it freezes rows, so after Read it can
        /// hold the frozen split row rather than the count.
        /// </summary>
        internal int number_of_header_rows;
        internal int number_of_header_columns;
        /// <summary>
        /// Fields 12 and 13; together they choose the branch taken in Freeze.
        /// </summary>
        private bool header_rows_frozen;
        private bool header_columns_frozen;
        /// <summary>
        /// In points, and -1 until field 16 is read. A negative value leaves the sheet's standard
        /// height alone, and zero or less also stops CalculateFirstRow from placing the table by
        /// position.
        /// </summary>
        private double default_row_height;
        /// <summary>
        /// In points, and -1 until field 17 is read; only a non-negative value sets the sheet's
        /// standard width.
        /// </summary>
        private double default_column_width;
        /// <summary>
        /// When true, a title row is written above the body and hidden row indexes are shifted down
        /// by one.
        /// </summary>
        internal bool table_name_enabled;
        private int number_of_footer_rows;
        private int number_of_hidden_rows;
        private int number_of_hidden_columns;

        /**
          * map of strings
          */
        internal System.Collections.Hashtable strMap;

        /**
         * map of styles
         * key: key(int), value: TSPReference
         */
        internal System.Collections.Hashtable styleMap;
        /// <summary>
        /// Maps a key to the TSPReference of a comment storage archive, resolved lazily by
        /// GetTSDCommentStorage.
        /// </summary>
        internal System.Collections.Hashtable comment_storage;
        /// <summary>
        /// Created on first use and keyed by reference identifier, so keys that share an identifier
        /// share one loaded archive.
        /// </summary>
        internal System.Collections.Hashtable TSDCommentStorageArchiveMap;
        /// <summary>
        /// Component that was current when the comment storage list was read. GetTSDCommentStorage
        /// reads archives against it, so it is only valid once Read has passed that list.
        /// </summary>
        TspComponentInfo commentStorageTableComponentInfo;

        /**
         * map of number formats
         */
        internal System.Collections.Hashtable NumberMap;

        /**
         * map of formulas
         */
        internal System.Collections.Hashtable FormulaMap;

        /// <summary>
        /// Maps a key to a TSTImportWarningSetArchive; a missing key yields null from the Hashtable
        /// indexer.
        /// </summary>
        internal System.Collections.Hashtable WarningSetArchiveMap;

        /// <summary>
        /// One instance reused for every formula; GetFormula overwrites its base row and column
        /// before each conversion.
        /// </summary>
        internal Aspose.Cells.FormulaModel.FormulaParseRelInfo FormulaParseRelInfo;
        /// <summary>
        /// Built with this archive; its component info is set from the rich text payload list
        /// during Read.
        /// </summary>
        internal RichTextPayloadDataList RichTextPayloadDataList;

        internal uint number_of_user_hidden_columns;
        internal uint number_of_user_hidden_rows;
        internal TSPReference hidden_state_formula_owner_for_columns;
        internal TSPReference hidden_state_formula_owner_for_rows;
        /// <summary>
        /// Field 46. When present, Read ends by mapping hidden-state UIDs through this UID map to
        /// hide rows and columns.
        /// </summary>
        internal TSPReference base_column_row_uids;

        /// <summary>
        /// Field 70. It holds the row and column hidden-state lists matched against the UID map;
        /// when it is null, nothing is hidden that way.
        /// </summary>
        internal TSTHiddenStatesOwnerArchive hidden_states_owner;

        internal bool chart_ref_flag;
        /// <summary>
        /// Sheet row where this table's next content goes. It starts at the caller's row and may be
        /// recalculated from the drawable's position. It moves past the title row and is the base
        /// for header rows and tiles.
        /// </summary>
        internal int FirstRow;
        /// <summary>
        /// Only the first table on a sheet sets the standard width and height, the code name,
        /// header column styles and frozen panes.
        /// </summary>
        bool isFirstTable;

        /// <summary>
        /// Component that was current right after the style table list was read.
        /// </summary>
        [CXXRawPointerMember]
        internal TspComponentInfo styleComponentInfo;

        /// <summary>
        /// Only creates empty maps and sets the -1 size sentinels, so InitSetting can tell whether
        /// the message supplied sizes; the table's content is filled in by Read.
        /// </summary>
        internal TSTTableModelArchive(Aspose.Cells.Numbers13.Numbers13Data numbersData, Aspose.Cells.Worksheet sheet)
        {
            this.numbersData = numbersData;
            this.sheet = sheet;
            this.FormulaParseRelInfo = new Aspose.Cells.FormulaModel.FormulaParseRelInfo(sheet, Aspose.Cells.CellsSs.CellsProcessType.Loading, true);
            this.default_row_height = -1;
            this.default_column_width = -1;
            this.strMap = new System.Collections.Hashtable();
            this.styleMap = new System.Collections.Hashtable();
            this.NumberMap = new System.Collections.Hashtable();
            this.FormulaMap = new System.Collections.Hashtable();
            this.comment_storage = new System.Collections.Hashtable();
            this.WarningSetArchiveMap = new System.Collections.Hashtable();
            this.RichTextPayloadDataList = new RichTextPayloadDataList(this);
            this.chart_ref_flag = false;
        }

        internal TSTImportWarningSetArchive GetImportWarningSetArchive(int key)
        {
            return (TSTImportWarningSetArchive)WarningSetArchiveMap[key];
        }

        /// <summary>
        /// Resolves a style key in two steps: styleMap turns the key into a TSPReference, then
        /// numbersData turns the reference into a cell Style within the given component.
        /// </summary>
        internal Aspose.Cells.Style GetStyle(int key, TspComponentInfo componentInfo)
        {
            TSPReference reference = (TSPReference)this.styleMap[key];
            return numbersData.GetStyle(reference, componentInfo);
        }

        /// <summary>
        /// Returns null for an unknown key. A format that carries custom_uid is replaced by the
        /// first entry of numbersData._CustomFormats with the same uid. When none matches, the
        /// table's own entry is returned.
        /// </summary>
        internal TSKFormatStructArchive GetNumberFormat(int key)
        {
            TSKFormatStructArchive format = (TSKFormatStructArchive)NumberMap[key];
            if (format == null) return null;
            if (format.custom_uid != null)
            {
                foreach (TSKFormatStructArchive f in numbersData._CustomFormats)
                {
                    if (f.custom_uid.Equals(format.custom_uid))
                    {
                        return f;
                    }
                }
            }
            return format;
        }

        /// <summary>
        /// Loads comment storage lazily: comment_storage maps the key to a reference, and one
        /// archive per reference identifier is read on first request and then cached. It relies on
        /// commentStorageTableComponentInfo, which Read sets, so it is meant to be called after
        /// Read.
        /// </summary>
        internal TSDCommentStorageArchive GetTSDCommentStorage(int key)
        {
            TSPReference reference = (TSPReference)comment_storage[key];
            if (reference == null) return null;
            if (TSDCommentStorageArchiveMap == null)
            {
                TSDCommentStorageArchiveMap = new System.Collections.Hashtable();
            }
            int identifier = reference.identifier;
            TSDCommentStorageArchive archive = (TSDCommentStorageArchive)this.TSDCommentStorageArchiveMap[identifier];
            if (archive == null)
            {
                archive = new TSDCommentStorageArchive(numbersData, this);
                archive.Read(commentStorageTableComponentInfo, identifier);
                TSDCommentStorageArchiveMap.Add(identifier, archive);
            }
            return archive;
        }


        /// <summary>
        /// Converts the formula stored under key into binary form relative to the cell at row and
        /// column. The shared FormulaParseRelInfo gets that base cell first, so relative references
        /// resolve against the calling cell; the column is cast to short. Returns null when the key
        /// has no formula.
        /// </summary>
        internal byte[] GetFormula(int key, int row, int column)
        {
            // formulaTable
            TSCEFormulaArchive formula_archive = (TSCEFormulaArchive)FormulaMap[key];
            if (formula_archive == null) return null;
            FormulaParseRelInfo.BaseRow = row;
            FormulaParseRelInfo.BaseColumn = (short)column;
            return formula_archive.GetBinaryFormula(FormulaParseRelInfo, this.table_id);
        }

        /// <summary>
        /// Freezes panes from the header flags, only for the first table and only when the sheet is
        /// not already frozen. Row splits are shifted by firstRow so the frozen area covers the
        /// title row and any rows above the table; column splits are not shifted. Example: 2 header
        /// rows, 1 header column, both frozen, firstRow 3 gives number_of_header_rows 5 and a
        /// freeze at row 5, column 1.
        /// </summary>
        private void Freeze(int firstRow)
        {
            if (sheet.IsPaneFrozen || !isFirstTable) return;
            if (header_rows_frozen)
            {
                if (header_columns_frozen)
                {
                    // With both flags set, one nonzero count is enough; a zero count on one side
                    // gives a split on the other side only.
                    if (number_of_header_rows + number_of_header_columns != 0)
                    {
                        number_of_header_rows += firstRow;
                        sheet.FreezePanes(number_of_header_rows, number_of_header_columns, number_of_header_rows, number_of_header_columns);
                    }
                }
                else
                {
                    if (number_of_header_rows != 0)
                    {
                        number_of_header_rows += firstRow;
                        sheet.FreezePanes(number_of_header_rows, 0, number_of_header_rows, 16384);
                    }
                }
            }
            else
            {
                if (header_columns_frozen)
                {
                    if (number_of_header_columns != 0)
                    {
                        // Columns only: the row split stays 0, so FirstRow plays no part.
                        sheet.FreezePanes(0, number_of_header_columns, 1048576, number_of_header_columns);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the table drawable's top position into a row index by dividing by the default row
        /// height and truncating; a negative top counts as 0. Example: top 130 with default height
        /// 20 gives row 6. Returns 0 when the default height is zero or less, or when drawObjectCnt
        /// is 1.
        /// </summary>
        internal int CalculateFirstRow(TSTTableInfoArchive tableInfoArchive, int drawObjectCnt)
        {
            int firstRow = 0;
            TSDGeometryArchive geometry = tableInfoArchive.drawableArchive.geometry;
            double top = geometry.position.Y;
            if (top < 0) top = 0;

            // If the row height equals to 0, the cell can hide the cell comment.
            if (default_row_height <= 0) return 0;
            if (drawObjectCnt == 1) return 0;
            firstRow = (int)(top / default_row_height);

            return firstRow;
        }

        /// <summary>
        /// Applies sheet-level settings from the table before any cells are read. In
        /// OneTablePerSheet mode it only renames the sheet. Otherwise, for an enabled non-empty
        /// table name, it writes a title row at FirstRow and advances FirstRow past it. A single
        /// table takes its FirstRow from its canvas position via CalculateFirstRow.
        /// </summary>
        private void InitSetting(TSTTableInfoArchive tableInfoArchive, TspComponentInfo componentInfo, Style defaultStyle, int countOfTable, int drawObjectCnt)
        {
            // The width is stored in points and converted to inches for StandardWidthInch.
            if (default_column_width >= 0 && isFirstTable)
            {
                sheet.Cells.StandardWidthInch = UnitHelper.PtToInch(default_column_width);
            }
            // Store Default Row Height
            if (default_row_height >= 0 && isFirstTable)
            {
                // The height is rounded to 4 decimals before it becomes the standard height.
                sheet.Cells.StandardHeight = Math.Round(default_row_height, 4);
                this.sheet.Cells.IsDefaultRowHeightMatched = true;
            }

            if (numbersData._loadOptions._loadTablesType == Numbers.LoadNumbersTableType.OneTablePerSheet)
            {
                if (!string.IsNullOrEmpty(table_name))
                {
                    // Renames only when no sheet already has that name; otherwise the sheet keeps
                    // its current name.
                    if (sheet.Sheets[table_name] == null)
                    {
                        sheet.Name = table_name;
                    }
                }
            }
            else
            {
                if (countOfTable >= 1 && table_name_enabled && !string.IsNullOrEmpty(table_name))
                {
                    if (isFirstTable)
                    {
                        // Only the first table's name becomes the sheet code name.
                        sheet.CodeName = table_name;
                    }

                    if (countOfTable == 1) FirstRow = CalculateFirstRow(tableInfoArchive, drawObjectCnt);

                    Range range = sheet.Cells.GetInternalMaxDisplayRange();
                    // With several tables, if the sheet's display range already ends at FirstRow,
                    // the title moves one row down so it lands below that range. Example: range
                    // ends at row 12 and FirstRow is 12, so the title goes to row 13.
                    if (range != null && countOfTable > 1)
                    {
                        if (range.Area.EndRow == FirstRow)
                        {
                            FirstRow = range.Area.EndRow + 1;
                        }
                    }

                    Row r = sheet.Cells.Rows[FirstRow];
                    // The title sits in column 0 of FirstRow and is merged across
                    // number_of_columns cells of that one row.
                    Cell cl = r[0];
                    cl.PutValue(table_name);
                    sheet.Cells.Merge(cl.Row, cl.Column, 1, number_of_columns);


                    // A non-null defaultStyle from ToDefaultStyle is copied as the title's base
                    // instead of converting the name style; either way the title is centered and
                    // bold.
                    if (table_name_style != null)
                    {
                        Style style;
                        if (defaultStyle == null)
                        {
                            style = ToCellStyle(componentInfo, null, table_name_style, null);
                        }
                        else
                        {
                            style = new Aspose.Cells.Style(numbersData._workbook.Worksheets);
                            style.InnerCopy(defaultStyle, null);
                        }
                        style.HorizontalAlignment = TextAlignmentType.Center;
                        style.Font.IsBold = true;
                        cl.SetStyle(style);
                    }
                    r.IsHeightMatched = true;

                    // Body rows start on the row below the title.
                    FirstRow++;
                }
                else if (!table_name_enabled && countOfTable == 1)
                {
                    FirstRow = CalculateFirstRow(tableInfoArchive, drawObjectCnt);
                }
            }
        }

        /// <summary>
        /// Styles whole header rows starting at FirstRow, below any title row. Header columns are
        /// styled as whole sheet columns, so only the first table does this, and only when FirstRow
        /// is 1. Nothing is set when neither style reference resolves.
        /// </summary>
        private void InitHeaderStyle(TspComponentInfo componentInfo, Style defaultStyle)
        {
            if (number_of_header_rows > 0)
            {
                Style style = ToCellStyle(componentInfo, header_row_style, header_row_text_style, defaultStyle);

                if (style != null)
                {
                    for (int i = 0; i < number_of_header_rows; i++)
                    {
                        sheet.Cells.Rows[i + FirstRow].SetStyle(style);
                    }
                }
            }

            if (number_of_header_columns > 0 && isFirstTable && FirstRow == 1)
            {
                Style style = ToCellStyle(componentInfo, header_column_style, header_column_text_style, defaultStyle);

                if (style != null)
                {
                    for (int i = 0; i < number_of_header_columns; i++)
                    {
                        sheet.Cells.Columns[i].SetStyle(style);
                    }
                }
            }
        }

        /**
         * Convert two reference style to cell style
         * @param styleRef
         * @param textStyleRef
         * @return
         */
        private Style ToCellStyle(TspComponentInfo componentInfo, TSPReference styleRef, TSPReference textStyleRef, Style defaultStyle)
        {

            // Merges two style references into one new Style. The cell style is applied with mode
            // 0, then the text style with mode 1 on the same object, so text settings are laid
            // over cell settings. The Style is created only when a reference resolves, starting as
            // a copy of defaultStyle when one is given. Null is returned when neither reference
            // resolves.
            Style style1 = null;

            Style style = numbersData.GetStyle(styleRef, componentInfo);

            if (style != null)
            {
                if (style1 == null)
                {
                    style1 = new Aspose.Cells.Style(numbersData._workbook.Worksheets);
                    if (defaultStyle != null) style1.InnerCopy(defaultStyle, null);
                }
                ImpNumberHelper.ApplyStyle(style, style1, 0);
            }

            style = numbersData.GetStyle(textStyleRef, componentInfo);

            if (style != null)
            {
                if (style1 == null)
                {
                    style1 = new Aspose.Cells.Style(numbersData._workbook.Worksheets);
                    if (defaultStyle != null) style1.InnerCopy(defaultStyle, null);
                }
                ImpNumberHelper.ApplyStyle(style, style1, 1);
            }
            return style1;
        }

        /// <summary>
        /// Decides the document-wide default style. The first table to get here
        /// (numbersData.body_text_style still null) converts its body styles, makes the result the
        /// workbook default and records its body references on numbersData. For templates whose
        /// identifier contains "Black", the style gets a solid black fill with thin white left, top
        /// and bottom borders and is also returned; otherwise null is returned. A later table
        /// returns null when its body text style identifier matches the recorded one, and its own
        /// converted body style when it does not.
        /// </summary>
        private Style ToDefaultStyle(TspComponentInfo componentInfo)
        {
            if (numbersData.body_text_style == null)
            {
                Style temp = ToCellStyle(componentInfo, body_cell_style, body_text_style, null);
                if (numbersData.TNDocumentArchive.template_identifier != null && 
                    numbersData.TNDocumentArchive.template_identifier.Contains("Black"))
                {
                    temp.ForegroundColor = System.Drawing.Color.Black;
                    temp.Pattern = BackgroundType.Solid;
                    temp.SetBorder(BorderType.LeftBorder | BorderType.TopBorder | BorderType.BottomBorder, CellBorderType.Thin, System.Drawing.Color.White);
                    numbersData._workbook.DefaultStyle = temp;
                    numbersData.body_text_style = body_text_style;
                    numbersData.body_cell_style = body_cell_style;
                    return temp;
                }
                else
                {
                    numbersData._workbook.DefaultStyle = temp; 
                    numbersData.body_text_style = body_text_style;
                    numbersData.body_cell_style = body_cell_style;
                    return null;
                }
            }
            else
            {
                if (body_text_style.identifier == numbersData.body_text_style.identifier) return null;
                Style temp = ToCellStyle(componentInfo, body_cell_style, body_text_style, null);
                return temp;                
            }
        }

        /// <summary>
        /// Entry point for one table. orgRow is the sheet row where the table may start, and the
        /// return value is the row after its last tile, used to place the next table. The model
        /// fields are parsed before the defaults, title and header setup that use them. Sizes and
        /// freezing come before cell data, and the data lists are read before the tiles, which are
        /// given this archive.
        /// </summary>
        internal int Read(TSTTableInfoArchive tableInfoArchive, TspComponentInfo componentInfo, int orgRow, bool isFirstTable, int countOfTable, int drawObjectCnt)
        {
            this.FirstRow = orgRow;
            this.isFirstTable = isFirstTable;

            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf;
            impProtobuf = numbersData.CreateProtobuf(tableInfoArchive.tableModel.identifier, Aspose.Cells.Numbers13.NumbersMessageType.TSTTableModelArchive, componentInfo, true);
            if (impProtobuf == null)
            {
                // A missing table model message is treated as a corrupt file.
                throw new CellsException(ExceptionType.IO, "Corrupted file.");
            }
            // Captured right after the model reader is created, so it names the component holding
            // the table model. Later readers are created against it, even though
            // numbersData._curComponentInfo may change as other objects are read.
            TspComponentInfo temCurComponentInfo = numbersData._curComponentInfo;
            Read(impProtobuf);


            Style defaultStyle = ToDefaultStyle(temCurComponentInfo);

            InitSetting(tableInfoArchive, temCurComponentInfo, defaultStyle, countOfTable, drawObjectCnt);
            InitHeaderStyle(temCurComponentInfo, defaultStyle);
            
            // Runs after InitHeaderStyle, which still uses the unshifted header row count that
            // Freeze then increases by FirstRow.
            Freeze(FirstRow);
            // String Table; // cell's string value
            ReadTSTDataList(temCurComponentInfo, this.data_store.stringTable, true);
            // Cell styles
            ReadTSTDataList(temCurComponentInfo, this.data_store.styleTable, true);
            styleComponentInfo = numbersData._curComponentInfo;
            // Formula Table
            ReadTSTDataList(temCurComponentInfo, this.data_store.formulaTable, true);
            // Formula Error Table -- save as string by numbers
            ReadTSTDataList(temCurComponentInfo, this.data_store.formulaErrorTable, true);
            // Format Table (pre BNC)
            ReadTSTDataList(temCurComponentInfo, this.data_store.format_table_pre_bnc, true);
            // Format Table
            ReadTSTDataList(temCurComponentInfo, this.data_store.formatTable, true);
            // Import Warning Set Table
            ReadTSTDataList(temCurComponentInfo, this.data_store.importWarningSetTable, true);
            // multipleChoiceList Format Table
            ReadTSTDataList(temCurComponentInfo, this.data_store.multipleChoiceListFormatTable, true);
            //merge_region_map
            ReadTSTDataList(temCurComponentInfo, this.data_store.merge_region_map, true);
            //custom_format_id_table
            ReadTSTDataList(temCurComponentInfo, this.data_store.customFormatTable, true);

            // Rich Text buffer table
            RichTextPayloadDataList.curComponentInfo = ReadTSTDataList(temCurComponentInfo, this.data_store.richTextPayloadTable, true);

            ReadTSTDataList(temCurComponentInfo, this.data_store.conditionalstyletable, true);

            // Kept for GetTSDCommentStorage, which reads comment archives lazily against it.
            this.commentStorageTableComponentInfo = ReadTSTDataList(temCurComponentInfo, this.data_store.commentStorageTable, true);

            // Column headers are applied first (widths and hidden columns), then each row bucket
            // (heights and hidden rows).
            ReadTSTHeaderStorageBucket(temCurComponentInfo, data_store.columnHeaders, false, true, defaultStyle);

            
            foreach (TSPReference identifier in data_store.rowHeaderBuckets)
            {
                ReadTSTHeaderStorageBucket(temCurComponentInfo, identifier, true, true, defaultStyle);
            }

            // rowOffset starts at FirstRow and advances by each tile's row span, so the next tile
            // lands below the previous one.
            int rowOffset = FirstRow;
            for (int ic = 0; ic < data_store.rowTileTree.Count; ic++)
            {
                TSTTableRBTreeNode node = data_store.rowTileTree[ic];
                // The node's value indexes data_store._tilesOrigin to find the tile reference;
                // tiles are visited in rowTileTree list order.
                int row = (int)node.value;
                // Should be reference object
                TSPReference tileIdentifier = data_store._tilesOrigin[row] as TSPReference;
                TSTTile tile = new TSTTile(sheet, this, rowOffset);
                tile.ReadTile(temCurComponentInfo, tileIdentifier, true);

                // With maxRow 0 the span is actualnumrows + 1 (actualnumrows 9 gives 10);
                // otherwise it is maxRow + 1 (maxRow 255 gives 256).
                if (tile.maxRow == 0)
                {
                    if (tile.actualnumrows + 1 != tile.numrows)
                    {
                        rowOffset += tile.actualnumrows + 1;
                    }

                    else
                    {
                        rowOffset += tile.numrows;
                    }
                }
                else
                {
                    rowOffset += ((int)(tile.maxRow) + 1);
                }
            }


            if (stroke_sidecar != null)
            {
                TSTStrokeSidecarArchive archive = new TSTStrokeSidecarArchive(this);
                archive.Read(stroke_sidecar, temCurComponentInfo);
            }

            // Hidden rows and columns are applied last, through the UID map referenced by field
            // 46.
            if (base_column_row_uids != null)
            {
                ReadHiddenRowColumn(base_column_row_uids.identifier, NumbersMessageType.TSTColumnRowUIDMapArchive, temCurComponentInfo, true);
            }

            return rowOffset;
        }

        /// <summary>
        /// Reads this table's column/row UID map. It then hides each row or column whose UID
        /// appears in the hidden-state lists from field 70, at the index the map gives for that
        /// UID. Row indexes shift by one when a title row is enabled; column indexes are used as
        /// they are. Throws when the map message is missing.
        /// </summary>
        private void ReadHiddenRowColumn(int identifier, NumbersMessageType msgtype, TspComponentInfo curComponentInfo, bool remove)
        {
            Aspose.Cells.Protobufs.ImpProtobuf reader = numbersData.CreateProtobuf(identifier, msgtype, curComponentInfo, true);
            if (reader == null)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file.");
            }
            // The map is sized with the table's column and row counts.
            ColumnRowUIDMapArchive columnRowUIDMapArchive = new ColumnRowUIDMapArchive(number_of_columns, number_of_rows);

            columnRowUIDMapArchive.Read(reader);

            int rowHiddenStateList = 0;
            int columnHiddenStateList = 0;
            if (hidden_states_owner != null)
            {
                rowHiddenStateList = hidden_states_owner.hidden_states.row_hidden_state_extent.base_hidden_state_list.Count;
                columnHiddenStateList = hidden_states_owner.hidden_states.column_hidden_state_extent.base_hidden_state_list.Count;
            }

            // For every hidden row state, all sorted row UIDs are scanned; a match hides the row
            // at the same position of row_index_for_uid_array. Example: a match at position 2 with
            // index 7 hides row 7, or row 8 with a title.
            if (rowHiddenStateList != 0)
            {
                for (int ic = 0; ic < rowHiddenStateList; ic++)
                {
                    for (int i = 0; i < columnRowUIDMapArchive.sorted_row_uids_list.Count; i++)
                    {
                        var rowOrColumnState = hidden_states_owner.hidden_states.row_hidden_state_extent.base_hidden_state_list[ic];
                        if (rowOrColumnState.row_or_column_uid.Equals(columnRowUIDMapArchive.sorted_row_uids_list[i]))
                        {
                            if (table_name_enabled)
                            {
                                sheet.Cells.Rows[((int)columnRowUIDMapArchive.row_index_for_uid_array[i]) + 1].IsHidden=true;
                            }
                            else
                            {
                                sheet.Cells.Rows[(int)columnRowUIDMapArchive.row_index_for_uid_array[i]].IsHidden=true;
                            }
                        }
                    }
                }
            }

            if (columnHiddenStateList != 0)
            {
                for (int ic = 0; ic < columnHiddenStateList; ic++)
                {
                    var rowOrColumnState = hidden_states_owner.hidden_states.column_hidden_state_extent.base_hidden_state_list[ic];
                    for (int i = 0; i < columnRowUIDMapArchive.sorted_column_uids_list.Count; i++)
                    {
                        if (rowOrColumnState.row_or_column_uid.Equals(columnRowUIDMapArchive.sorted_column_uids_list[i]))
                        {
                            sheet.Cells.Columns[(int)columnRowUIDMapArchive.column_index_for_uid_array[i]].IsHidden=true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks a header storage bucket message and hands each field-2 header to ReadHeader;
        /// rowOrColumn true means row headers. Field index 0 from ReadTag ends the loop, and other
        /// fields are skipped.
        /// </summary>
        private void ReadTSTHeaderStorageBucket(TspComponentInfo componentInfo, TSPReference reference, bool rowOrColumn, bool remove, Style defaultStyle)
        {
            if (reference == null) return;
            Aspose.Cells.Protobufs.ImpProtobuf reader = numbersData.CreateProtobuf(reference.identifier, NumbersMessageType.TSTHeaderStorageBucket, componentInfo, true);
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = reader.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 2:
                        {
                            ReadHeader(reader, rowOrColumn, defaultStyle);
                            break;
                        }

                    default:
                        {
                            reader.SkipField(tag.WireType);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reads one length-prefixed header record: index (field 1), size in points (field 2) and
        /// status (field 3). The record is applied when its end tag arrives. Rows go to index +
        /// FirstRow and take the size as height; columns go to index, with the size converted from
        /// points to pixels at CellsHelper.DPI. A size of 0 or less leaves the size unchanged, and
        /// status 1 hides the row or column.
        /// </summary>
        private void ReadHeader(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf, bool rowOrColumn, Style defaultStyle)
        {
            int index = 0;
            float size = -1f;
            int status = 0;
            TSPReference style = null;
            TSPReference textStyle = null;
            int length = impProtobuf.ReadLength();
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        {
                            if (rowOrColumn)
                            {
                                Row row = sheet.Cells.Rows[index + FirstRow];
                                if (size > 0)
                                {
                                    row.Height = size;
                                }
                                if (status == 1) row.IsHidden = true;
                            }
                            else
                            {
                                Column column = sheet.Cells.Columns[index];
                                if (size > 0)
                                {
                                    column.WidthPixel = UnitHelper.PtToPx(size, CellsHelper.DPI);
                                }
                                if (status == 1) column.IsHidden = true;
                            }
                            return;
                        }
                    case 1:
                        {
                            index = impProtobuf.ReadInt32();
                            break;
                        }
                    case 2:
                        {
                            size = impProtobuf.ReadFloat();
                            break;
                        }
                    case 3:
                        {
                            status = impProtobuf.ReadInt32();
                            break;
                        }                    
                    case 5:
                        {
                            style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 6:
                        {
                            textStyle = TSPReference.Read(impProtobuf);
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(tag.WireType);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reads one table data list, accepting either list message type. Field 1 picks the entry
        /// kind through TSTTableDataEntry.Create, and each field 3 is then read by that entry with
        /// this archive. Field 3 values that arrive before field 1 are skipped. Returns the
        /// component that was current once the list reader was created, or null when the reference
        /// is null or no reader could be made.
        /// </summary>
        private TspComponentInfo ReadTSTDataList(TspComponentInfo componentInfo, TSPReference reference, bool remove)
        {
            if (reference == null) return null;
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = numbersData.CreateProtobuf(reference.identifier, new NumbersMessageType[] {
                NumbersMessageType.TSTTableDataList6005,
                NumbersMessageType.TSTTableDataList6201
            }, componentInfo, true);

            if (impProtobuf == null) return null;

            TspComponentInfo temCurComponentInfo = numbersData._curComponentInfo;

            int listType = 0;
            uint nextListId = 0;
            TSTTableDataEntry entry = null;

            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        {
                            return temCurComponentInfo;
                        }
                    case 1:
                        {
                            listType = impProtobuf.ReadEnum();
                            entry = TSTTableDataEntry.Create(listType);
                            break;
                        }
                    case 2:
                        {
                            nextListId = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 3:
                        {
                            if (entry == null)
                            {
                                impProtobuf.SkipField(protobufTag.WireType);
                            }
                            else
                            {

                                entry.Read(impProtobuf, numbersData, this);
                            }
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protobufTag.WireType);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Parses the table model message field by field until ReadTag returns field index 0,
        /// storing sizes, flags, names and style references. Fields 47 (merges) and 70 (hidden
        /// states) are read on the spot, and unknown fields are skipped.
        /// </summary>
        private void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
        {
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 1:
                        {
                            table_id = impProtobuf.ReadString();
                            break;
                        }
                    case 43:
                        {
                            // The sheet UniqueId gets the string wrapped in braces.
                            sheet.UniqueId = "{" + impProtobuf.ReadString() + "}";
                            break;
                        }
                    case 3:
                        {
                            table_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 24:
                        {
                            body_text_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 25:
                        {
                            header_row_text_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 26:
                        {
                            header_column_text_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 27:
                        {
                            footer_row_text_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 18:
                        {
                            body_cell_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 19:
                        {
                            header_row_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 20:
                        {
                            header_column_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 21:
                        {
                            footer_row_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 30:
                        {
                            table_name_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 36:
                        {
                            table_name_shape_style = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 4:
                        {
                            data_store = TSTDataStore.Read(impProtobuf);
                            break;
                        }
                    case 6:
                        {
                            number_of_rows = impProtobuf.ReadInt32();
                            break;
                        }
                    case 7:
                        {
                            number_of_columns = impProtobuf.ReadInt32();
                            break;
                        }
                    case 8:
                        {
                            table_name = impProtobuf.ReadString();
                            break;
                        }
                    case 22:
                        {
                            table_name_enabled = impProtobuf.ReadBool();
                            break;
                        }
                    case 9:
                        {
                            number_of_header_rows = impProtobuf.ReadInt32();
                            break;
                        }
                    case 10:
                        {
                            number_of_header_columns = impProtobuf.ReadInt32();
                            break;
                        }
                    case 11:
                        {
                            number_of_footer_rows = impProtobuf.ReadInt32();
                            break;
                        }
                    case 12:
                        {
                            header_rows_frozen = impProtobuf.ReadBool();
                            break;
                        }
                    case 13:
                        {
                            header_columns_frozen = impProtobuf.ReadBool();
                            break;
                        }
                    case 14:
                        {
                            number_of_hidden_rows = impProtobuf.ReadInt32();
                            break;
                        }
                    case 15:
                        {
                            number_of_hidden_columns = impProtobuf.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            default_row_height = impProtobuf.ReadDouble();
                            break;
                        }
                    case 17:
                        {
                            default_column_width = impProtobuf.ReadDouble();
                            break;
                        }
                    case 34:
                        {
                            this.hidden_state_formula_owner_for_columns = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 35:
                        {
                            this.hidden_state_formula_owner_for_rows = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 41:
                        {
                            this.number_of_user_hidden_rows = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 42:
                        {
                            this.number_of_user_hidden_columns = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 46:
                        {
                            this.base_column_row_uids = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 47:
                        {
                            TSTMergeOwnerArchive archive = new TSTMergeOwnerArchive(this);
                            archive.Read(impProtobuf);
                            break;
                        }
                    case 49:
                        {
                            this.stroke_sidecar = TSPReference.Read(impProtobuf);
                            break;
                        }
                    case 70:
                        {
                            TSTHiddenStatesOwnerArchive hiddenStateOwer = new TSTHiddenStatesOwnerArchive();
                            hidden_states_owner = hiddenStateOwer.Read(impProtobuf);
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(tag.WireType);
                            break;
                        }
                }
            }
        }
    }
}
