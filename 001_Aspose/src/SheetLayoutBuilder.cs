/*
 * Builds and edits the record tree of a spreadsheet document held in ChartBook containers. Each
 * record is a ChildRecordSet made from a catalog descriptor, filled with typed field values and
 * child nodes, and its Size is recomputed once its contents are final. BuildSheet must run first:
 * it resets the shared static state, reads the template sheet record's ids into static fields
 * through ReadRecordValues, seeds index 0 of every per-sheet id list with them, and fills that
 * sheet's row and cell lists. Later sheets get the same shape from CreateStyledRecord and
 * CreateDataSection, which draw fresh ids from NumbersWorkbookSaver.nextId and store them at the
 * sheet's index. The remaining methods append ranges, chart and area bindings, borders and
 * comments into records found by name, then commit each changed ChartBook.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

using Aspose.Cells;

internal sealed class SheetLayoutBuilder
{
    /// <summary>
    /// Set by BuildSheet and read by CreateDataSection when it sizes a sheet's row and cell lists,
    /// so BuildSheet has to run before any data section is built.
    /// </summary>
    internal Workbook Workbook;
    /// <summary>
    /// Holds the value whose token kind is 1 in the sheet record last passed to ReadRecordValues.
    /// CreateChartRecord and CreateAreaRecord look it up in SheetNames to choose the sheet value of
    /// each cell binding.
    /// </summary>
    internal static string SheetName;
    /// <summary>
    /// This field and the id fields after it, up to FillId, are filled by ReadRecordValues from the
    /// template sheet record. Each one matches a fixed token kind, either on a direct child of the
    /// record or on a part inside its kind-4 child.
    /// </summary>
    internal static long DocumentId;
    internal static long HeaderRowId;
    internal static long HeaderColumnId;
    internal static long TitleRowId;
    internal static long TotalRowId;
    internal static long SummaryRowId;
    internal static long FooterId;
    internal static long FormatId;
    internal static long StyleId;
    internal static long NumberFormatId;
    /// <summary>
    /// Index 0 holds the sheet id that BuildSheet reads. CreateDataSection reads the entry at its
    /// sheetIndex, so that entry must already exist before a later sheet's section is built.
    /// </summary>
    internal static BitFlagSet RowIdList;
    internal static long RootId;
    internal static long ThemeId;
    internal static long FontId;
    internal static long FillId;
    /// <summary>
    /// One HashChunkState per built sheet, in build order. Each state's buffer starts with the
    /// sheet's first row reference id and a 0, followed by every row id that FillSheetRows
    /// generated.
    /// </summary>
    internal static List<HashChunkState> ContextList;
    /// <summary>
    /// Per-sheet id lists. Every static member here is shared by all instances, and BuildSheet
    /// replaces these lists each time it runs. Index 0 takes the template's ids, and later indexes
    /// receive ids that CreateDataSection and CreateStyledRecord create.
    /// </summary>
    internal static BitFlagSet RowStartIds;
    internal static BitFlagSet RowEndIds;
    internal static BitFlagSet ColumnIds;
    internal static BitFlagSet MergeIds;
    internal static BitFlagSet ChartIds;
    internal static BitFlagSet FilterIds;
    internal static BitFlagSet SortIds;
    internal static BitFlagSet ValidationIds;
    internal static BitFlagSet ProtectionIds;
    internal static BitFlagSet CommentIds;
    internal static BitFlagSet HyperlinkIds;
    internal static BitFlagSet PictureIds;
    internal static List<String> SheetNames;
    internal static long TableId;
    internal static long PivotId;
    internal static long NoteId;
    internal static long ShapeId;
    internal static long ObjectId;
    /// <summary>
    /// Instance field, recreated by WriteCellComment before each threaded comment.
    /// CreateThreadedCommentRecord appends one reply id per extra thread entry, so entry i-1
    /// belongs to thread entry i.
    /// </summary>
    internal BitFlagSet CommentThreadIds;
    internal static BitFlagSet LabelIds;
    internal static BitFlagSet ScriptIds;
    /// <summary>
    /// Starts with a single 0 at index 0. Chart and area bindings read it only when the current
    /// sheet is not the first name in SheetNames.
    /// </summary>
    internal static IndexList SheetIndexMap;
    /// <summary>
    /// Reset to 0 by BuildSheet. It is overwritten with a fresh id whenever CreateChartRecord
    /// builds a Grid chart, so it holds the id of the most recent grid chart's counter reference.
    /// </summary>
    internal static long LastCounter;

    public SheetLayoutBuilder()
        : base()
    {
    }

    /// <summary>
    /// Appends one row record per full block of 255 data rows to rowsNode. Each record stores its
    /// 1-based block index and a reference to a fresh id, and that id is also pushed onto the
    /// sheet's HashChunkState buffer.
    /// </summary>
    internal static void FillSheetRows(HashChunkState state, Workbook workbook, int sheetIndex, ChildRecordSet rowsNode)
    {
        ChildRecordSet rowNode;
        int i;
        long rowId;
        // Integer division truncates. MaxDataRow 600 gives 2 blocks, 254 gives 0, and an empty
        // sheet's -1 also gives 0, so in those last cases the loop adds nothing and only the size
        // is refreshed.
        int rowCount = workbook.Worksheets[sheetIndex].Cells.MaxDataRow / 255;
        for (i = 1; i <= rowCount; i++)
        {
            // Pre-increment, so each row takes the next unused id. If nextId is 100, two rows get
            // ids 101 and 102.
            rowId = ++NumbersWorkbookSaver.nextId;
            state.Buffer.Add(rowId);
            rowNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278337)]);
            CellValueNode indexValue = FormulaRecordReader2.NewRecord((FileTarget)rowNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)i);
            rowNode.Values.Add(indexValue);
            rowNode.Children.Add(ChartFactory.CreateReference(rowId, 2));
            // Each row record is marked as a length-delimited entry with kind 1, and its size is
            // then computed from the value and reference just added.
            rowNode.Token.Payload = FormatCode.LengthDelimited;
            rowNode.Token.Kind = 1;
            rowNode.Size = rowNode.ComputeSize();
            rowsNode.Children.Add(rowNode);
        }
        // Recomputed after all rows are added, because the parent's size has to reflect the new
        // children.
        rowsNode.Size = rowsNode.ComputeSize();
    }

    /// <summary>
    /// Adds one cell-list entry per 255-row block, using the same block count as FillSheetRows, to
    /// the list held in child 6 of sheetNode. Each entry stores offset 256 × i in field 1 and index
    /// i in field 2.
    /// </summary>
    internal static void FillSheetCells(HashChunkState state, Workbook workbook, int sheetIndex, ChildRecordSet sheetNode, ChildRecordSet rowsNode)
    {
        int rowCount = workbook.Worksheets[sheetIndex].Cells.MaxDataRow / 255;
        // Guard on the tree shape. In a section built by CreateDataSection, child 6 is the cell
        // list node added there, so the check passes. Any other layout raises a CellsException
        // before the tree is touched.
        if (sheetNode.Children[6].Descriptor.Name != StringTable.Get(-301278373))
        {
            throw new CellsException(ExceptionType.DataType, StringTable.Get(-301278388));
        }
        for (int i = 1; i <= rowCount; i++)
        {
            ChildRecordSet cellNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279064)]);
            // Offsets step by 256. For blocks 1 and 2 the values are 256 and 512, while the entry
            // with offset 0 and index 0 comes from the node CreateDataSection builds.
            CellValueNode offsetValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)(256 * i));
            cellNode.Values.Add(offsetValue);
            CellValueNode indexValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)i);
            cellNode.Values.Add(indexValue);
            cellNode.Token.Payload = FormatCode.LengthDelimited;
            cellNode.Token.Kind = 1;
            cellNode.Size = cellNode.ComputeSize();
            // The list node's size is refreshed after every append. After the loop, the rows node
            // and the section are recomputed so that their stored sizes include the enlarged list.
            ChildRecordSet listNode = (ChildRecordSet)sheetNode.Children[6];
            listNode.Children.Add(cellNode);
            listNode.Size = listNode.ComputeSize();
        }
        rowsNode.Size = rowsNode.ComputeSize();
        sheetNode.Size = sheetNode.ComputeSize();
    }

    /// <summary>
    /// Entry point for the first sheet, and it must run before the other builder methods because it
    /// creates every shared list. It reads the existing sheet record, records its ids, fills its
    /// row and cell lists, seeds index 0 of each per-sheet list, and then prunes linked parts.
    /// </summary>
    internal void BuildSheet(ChartBook book, Workbook workbook)
    {
        Workbook = workbook;
        // Each call replaces all shared lists, so state from a previous build is dropped here.
        SheetNames = new List<String>();
        RowIdList = new BitFlagSet(64);
        ContextList = new List<HashChunkState>();
        RowStartIds = new BitFlagSet(64);
        RowEndIds = new BitFlagSet(64);
        ColumnIds = new BitFlagSet(64);
        MergeIds = new BitFlagSet(64);
        ChartIds = new BitFlagSet(64);
        FilterIds = new BitFlagSet(64);
        SortIds = new BitFlagSet(64);
        ValidationIds = new BitFlagSet(64);
        ProtectionIds = new BitFlagSet(64);
        CommentIds = new BitFlagSet(64);
        LabelIds = new BitFlagSet(64);
        ScriptIds = new BitFlagSet(64);
        HyperlinkIds = new BitFlagSet(64);
        PictureIds = new BitFlagSet(64);
        SheetIndexMap = new IndexList(32);
        // The first sheet maps to 0. Later sheets' entries are read by index in the chart and area
        // binding code.
        SheetIndexMap.Add(0);
        RootId = (long)book.Parts[0].Root.Values[0].Value;
        // The same record name is used for the entry lookup on this line and for the record lookup
        // two lines below. The entry's target root supplies the sheet id stored at RowIdList index
        // 0.
        long sheetId = (long)ChartBook.FindEntry(book, StringTable.Get(-301279084)).GetTarget().Root.Values[0].Value;
        RowIdList.Add(sheetId);
        ChildNode sheetNode = ChartBook.FindRecord(book, StringTable.Get(-301279084));
        // Must run before the per-sheet lists are seeded below, because it fills the static ids
        // and SheetName they copy.
        this.ReadRecordValues(sheetNode);
        SheetNames.Add(SheetName);
        // Sheet 0's state uses ObjectId where CreateDataSection pushes the id of its index-0 row,
        // followed by a 0. FillSheetRows then appends the ids it generates.
        HashChunkState state = new HashChunkState(0L, sheetId);
        state.Buffer.Add(ObjectId);
        state.Buffer.Add(0L);
        ContextList.Add(state);
        // Child 1 of the sheet record has the same layout as a section from CreateDataSection,
        // with the row list as its third child and the cell list as its seventh. This is why
        // FillSheetCells can check child 6 of it.
        ChildRecordSet tableNode = (ChildRecordSet)sheetNode.Children[1];
        ChildRecordSet rowsNode = (ChildRecordSet)tableNode.Children[2];
        FillSheetRows(state, workbook, 0, rowsNode);
        FillSheetCells(state, workbook, 0, tableNode, rowsNode);
        tableNode.Size = tableNode.ComputeSize();
        // Each list gets, at index 0, the template id read under the same field number that new
        // sheets use. For example, RowStartIds takes the kind-4 id, which matches
        // CreateDataSection's reference 4, and LabelIds and ScriptIds take kinds 34 and 35, which
        // match CreateStyledRecord.
        RowStartIds.Add(HeaderRowId);
        RowEndIds.Add(HeaderColumnId);
        ColumnIds.Add(TitleRowId);
        MergeIds.Add(TotalRowId);
        ChartIds.Add(SummaryRowId);
        FilterIds.Add(TableId);
        SortIds.Add(PivotId);
        ValidationIds.Add(NoteId);
        ProtectionIds.Add(ShapeId);
        CommentIds.Add(ThemeId);
        HyperlinkIds.Add(FontId);
        PictureIds.Add(FillId);
        LabelIds.Add(StyleId);
        ScriptIds.Add(NumberFormatId);
        // Runs after the ids have been read, because it removes records and one child from the
        // sheet record that ReadRecordValues has already scanned.
        this.LinkSheetParts(book, sheetNode);
        LastCounter = 0L;
    }

    /// <summary>
    /// Removes template pieces from the book: the first view whose id is 9, the first link entry
    /// pointing at 904990, the record with key 904990 together with its linked record, and the
    /// first sheet child that uses the selection descriptor (the one CreateRangeRecord also uses).
    /// </summary>
    internal void LinkSheetParts(ChartBook book, ChildNode sheetNode)
    {
        ChildRecordSet viewsNode = (ChildRecordSet)((ChildRecordSet)book.Parts[1].Root.Children[0]).Children[0];
        ChildRecordSet rootNode;
        // Each search stops, with break or return, right after its Remove, so enumeration never
        // continues over the collection it has just changed. Only the first match is removed.
        foreach (ChildRecordSet viewNode in viewsNode.Children)
        {
            if ((uint)viewNode.Values[0].Value == 9u)
            {
                viewsNode.Children.Remove(viewNode);
                viewsNode.Size = viewsNode.ComputeSize();
                break;
            }
        }
        rootNode = (ChildRecordSet)book.Parts[1].Root.Children[0];
        foreach (ChildRecordSet linkNode in rootNode.Children)
        {
            if (linkNode.Descriptor.Name == StringTable.Get(-301278985) && (long)linkNode.Values[0].Value == 904990L)
            {
                rootNode.Children.Remove(linkNode);
                rootNode.Size = rootNode.ComputeSize();
                break;
            }
        }
        // The linked record is fetched before either removal, because once the first record is
        // gone its link could no longer be followed.
        ChartBook linkedRecord = ChartBook.FindRecord(book, StringTable.Get(-301279014), 904990L);
        ChartBook targetRecord = linkedRecord.GetLinked();
        book.RemoveRecord(linkedRecord);
        book.RemoveRecord(targetRecord);
        foreach (ChildRecordSet childNode in sheetNode.Children)
        {
            if (childNode.Descriptor.Name == StringTable.Get(-301279037))
            {
                sheetNode.Children.Remove(childNode);
                return;
            }
        }
    }

    /// <summary>
    /// Builds a small record holding only the given index in field 1. The descriptor is created
    /// with its second flag set to true.
    /// </summary>
    internal ChildRecordSet CreateRowRecord(int index)
    {
        ChildRecordSet rowRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279190)], true);
        CellValueNode indexValue = FormulaRecordReader2.NewRecord((FileTarget)rowRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)index);
        rowRecord.Values.Add(indexValue);
        rowRecord.Size = rowRecord.ComputeSize();
        return rowRecord;
    }

    /// <summary>
    /// Stores the sheet index as a length-delimited field 1 and the id as a varint field 2.
    /// WriteCellComment inserts its named node into a record that uses this same descriptor.
    /// </summary>
    internal ChildRecordSet CreateIndexedRecord(int sheetIndex, int id)
    {
        ChildRecordSet indexedRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278667)], true);
        CellValueNode sheetIndexValue = FormulaRecordReader2.NewRecord((FileTarget)indexedRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), sheetIndex);
        indexedRecord.Values.Add(sheetIndexValue);
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)indexedRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)id);
        indexedRecord.Values.Add(idValue);
        indexedRecord.Size = indexedRecord.ComputeSize();
        return indexedRecord;
    }

    /// <summary>
    /// Header record with fields 1 to 4 set to 0, field 6 set to 5 and field 7 set to true. Field 5
    /// is left out.
    /// </summary>
    internal ChildRecordSet CreateHeaderRecord()
    {
        ChildRecordSet headerRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279221)], true);
        CellValueNode value1 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), 0u);
        headerRecord.Values.Add(value1);
        CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 0u);
        headerRecord.Values.Add(value2);
        CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), 0u);
        headerRecord.Values.Add(value3);
        CellValueNode value4 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), 0u);
        headerRecord.Values.Add(value4);
        CellValueNode value6 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), 5u);
        headerRecord.Values.Add(value6);
        CellValueNode value7 = FormulaRecordReader2.NewRecord((FileTarget)headerRecord.Descriptor.FieldTargets[7], new ParseToken(7, FormatCode.Varint), true);
        headerRecord.Values.Add(value7);
        headerRecord.Size = headerRecord.ComputeSize();
        return headerRecord;
    }

    /// <summary>
    /// Builds a sheet's data section with its children in a fixed order: the filter node, sort
    /// reference, rows, row-start, row-end and column references, the cell list (child 6), an empty
    /// list, and then references by field number. Every new id is recorded in the per-sheet list at
    /// sheetIndex. Tracing with nextId 100 and a single 255-row block: filter 101, sort 102,
    /// index-0 row 103, block row 104, row start 105, row end 106, column 107, merge 108, picture
    /// 109, hyperlink 110, comment 111, chart 112.
    /// </summary>
    internal ChildRecordSet CreateDataSection(int sheetIndex)
    {
        ChildRecordSet section = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279109)]);
        ChildRecordSet rowsNode, cellsNode, filterNode, emptyRowNode, cellListNode;
        HashChunkState state;
        ChildRecordSet emptyNode;
        long filterId, sortId, rowId, rowStartId, rowEndId, columnId, mergeId, pictureId, hyperlinkId, commentId, chartId;
        // Field values are added in ascending field order: 7, 8 and then 14.
        CellValueNode value7 = FormulaRecordReader2.NewRecord((FileTarget)section.Descriptor.FieldTargets[7], new ParseToken(7, FormatCode.Varint), 1u);
        section.Values.Add(value7);
        CellValueNode value8 = FormulaRecordReader2.NewRecord((FileTarget)section.Descriptor.FieldTargets[8], new ParseToken(8, FormatCode.Varint), 0u);
        section.Values.Add(value8);
        CellValueNode value14 = FormulaRecordReader2.NewRecord((FileTarget)section.Descriptor.FieldTargets[14], new ParseToken(14, FormatCode.Varint), 4u);
        section.Values.Add(value14);

        filterNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279122)]);
        CellValueNode filterValue = FormulaRecordReader2.NewRecord((FileTarget)filterNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), 1u);
        filterNode.Values.Add(filterValue);
        // FilterIds and SortIds are appended with Add rather than set by index like the later
        // lists, so their indexes line up with sheet indexes only if sheets are built in order.
        filterId = ++NumbersWorkbookSaver.nextId;
        FilterIds.Add(filterId);
        filterNode.Children.Add(ChartFactory.CreateReference(filterId, 2));
        filterNode.Token.Payload = FormatCode.LengthDelimited;
        filterNode.Token.Kind = 1;
        filterNode.Size = filterNode.ComputeSize();
        section.Children.Add(filterNode);

        sortId = ++NumbersWorkbookSaver.nextId;
        SortIds.Add(sortId);
        section.Children.Add(ChartFactory.CreateReference(sortId, 2));

        // The rows node stores 256 in field 2, and 256 is also the step CreateDataSection's cell
        // offsets use.
        rowsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279147)]);
        CellValueNode rowsValue = FormulaRecordReader2.NewRecord((FileTarget)rowsNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 256u);
        rowsNode.Values.Add(rowsValue);
        // The id for the index-0 row is taken before FillSheetRows runs, so it is lower than every
        // block row's id.
        rowId = ++NumbersWorkbookSaver.nextId;
        emptyRowNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278337)]);
        CellValueNode emptyRowValue = FormulaRecordReader2.NewRecord((FileTarget)emptyRowNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), 0u);
        emptyRowNode.Values.Add(emptyRowValue);
        emptyRowNode.Children.Add(ChartFactory.CreateReference(rowId, 2));
        emptyRowNode.Token.Payload = FormatCode.LengthDelimited;
        emptyRowNode.Token.Kind = 1;
        emptyRowNode.Size = emptyRowNode.ComputeSize();
        // Requires RowIdList to already hold an entry at sheetIndex. The state is registered in
        // ContextList before rows are filled, and the state's buffer then collects the new row
        // ids.
        state = new HashChunkState(sheetIndex, RowIdList[sheetIndex]);
        state.Buffer.Add(rowId);
        state.Buffer.Add(0L);
        ContextList.Add(state);
        FillSheetRows(state, Workbook, sheetIndex, rowsNode);
        // Added after FillSheetRows, so the block rows 1 to n come before the index-0 row in the
        // child list.
        rowsNode.Children.Add(emptyRowNode);
        rowsNode.Token.Payload = FormatCode.LengthDelimited;
        rowsNode.Token.Kind = 3;
        rowsNode.Size = rowsNode.ComputeSize();
        section.Children.Add(rowsNode);

        rowStartId = ++NumbersWorkbookSaver.nextId;
        RowStartIds[sheetIndex] = rowStartId;
        section.Children.Add(ChartFactory.CreateReference(rowStartId, 4));
        rowEndId = ++NumbersWorkbookSaver.nextId;
        RowEndIds[sheetIndex] = rowEndId;
        section.Children.Add(ChartFactory.CreateReference(rowEndId, 5));
        columnId = ++NumbersWorkbookSaver.nextId;
        ColumnIds[sheetIndex] = columnId;
        section.Children.Add(ChartFactory.CreateReference(columnId, 6));

        // Built with one entry (offset 0, index 0) and added as child 6 before FillSheetCells
        // runs. FillSheetCells depends on this position.
        cellListNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278373)]);
        cellsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279064)]);
        CellValueNode offsetValue = FormulaRecordReader2.NewRecord((FileTarget)cellsNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), 0u);
        cellsNode.Values.Add(offsetValue);
        CellValueNode indexValue = FormulaRecordReader2.NewRecord((FileTarget)cellsNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 0u);
        cellsNode.Values.Add(indexValue);
        cellsNode.Token.Payload = FormatCode.LengthDelimited;
        cellsNode.Token.Kind = 1;
        cellsNode.Size = cellsNode.ComputeSize();
        cellListNode.Children.Add(cellsNode);
        cellListNode.Token.Payload = FormatCode.LengthDelimited;
        cellListNode.Token.Kind = 9;
        cellListNode.Size = cellListNode.ComputeSize();
        section.Children.Add(cellListNode);
        // The state filled by FillSheetRows above is passed here, so both fills use the same block
        // count from the same worksheet.
        FillSheetCells(state, Workbook, sheetIndex, section, rowsNode);

        // A second list node with the same descriptor but no entries, marked as kind 10.
        emptyNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278373)]);
        emptyNode.Token.Payload = FormatCode.LengthDelimited;
        emptyNode.Token.Kind = 10;
        emptyNode.Size = emptyNode.ComputeSize();
        section.Children.Add(emptyNode);
        // Fixed ids are referenced under fields 11, 16, 20 and 21, while fields 12, 17, 18, 19 and
        // 22 receive fresh per-sheet ids.
        section.Children.Add(ChartFactory.CreateReference(905013L, 11));
        mergeId = ++NumbersWorkbookSaver.nextId;
        MergeIds[sheetIndex] = mergeId;
        section.Children.Add(ChartFactory.CreateReference(mergeId, 12));
        section.Children.Add(ChartFactory.CreateReference(905205L, 16));
        pictureId = ++NumbersWorkbookSaver.nextId;
        PictureIds[sheetIndex] = pictureId;
        section.Children.Add(ChartFactory.CreateReference(pictureId, 17));
        hyperlinkId = ++NumbersWorkbookSaver.nextId;
        HyperlinkIds[sheetIndex] = hyperlinkId;
        section.Children.Add(ChartFactory.CreateReference(hyperlinkId, 18));
        commentId = ++NumbersWorkbookSaver.nextId;
        CommentIds[sheetIndex] = commentId;
        section.Children.Add(ChartFactory.CreateReference(commentId, 19));
        section.Children.Add(ChartFactory.CreateReference(904483L, 20));
        section.Children.Add(ChartFactory.CreateReference(904499L, 21));
        chartId = ++NumbersWorkbookSaver.nextId;
        ChartIds[sheetIndex] = chartId;
        section.Children.Add(ChartFactory.CreateReference(chartId, 22));
        section.Token.Payload = FormatCode.LengthDelimited;
        section.Token.Kind = 4;
        // The section's size is computed last, after every child has its own final size.
        section.Size = section.ComputeSize();
        return section;
    }

    /// <summary>
    /// Stores the id in field 2 as kind 2. In a blank record, WriteBorderRanges later overwrites
    /// this value with an area count.
    /// </summary>
    internal ChildRecordSet CreateSimpleRecord(int id)
    {
        ChildRecordSet simpleRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278786)]);
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)simpleRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)id);
        simpleRecord.Values.Add(idValue);
        simpleRecord.Token.Kind = 2;
        simpleRecord.Size = simpleRecord.ComputeSize();
        return simpleRecord;
    }

    internal ChildRecordSet CreateEmptyRecord()
    {
        ChildRecordSet emptyRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278817)], true);
        CellValueNode flagValue = FormulaRecordReader2.NewRecord((FileTarget)emptyRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), false);
        emptyRecord.Values.Add(flagValue);
        ChildRecordSet listNode = ChartFactory.CreateListNode(1);
        emptyRecord.Children.Add(listNode);
        return emptyRecord;
    }

    /// <summary>
    /// Children are an empty list node at index 0 and a simple record with id 1 at index 1.
    /// WriteBorderRanges relies on index 1 when it fills in the border entries.
    /// </summary>
    internal ChildRecordSet CreateBlankRecord()
    {
        ChildRecordSet blankRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278731)]);
        ChildRecordSet listNode = ChartFactory.CreateListNode(1);
        blankRecord.Children.Add(listNode);
        ChildRecordSet simpleRecord = CreateSimpleRecord(1);
        blankRecord.Children.Add(simpleRecord);
        blankRecord.Token.Kind = 47;
        blankRecord.Size = blankRecord.ComputeSize();
        return blankRecord;
    }

    /// <summary>
    /// Field 1 takes the style id as a length-delimited value, and the record is marked as kind 44.
    /// </summary>
    internal ChildRecordSet CreateStyleRecord(int styleId)
    {
        ChildRecordSet styleRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278768)]);
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)styleRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), styleId);
        styleRecord.Values.Add(idValue);
        styleRecord.Token.Payload = FormatCode.LengthDelimited;
        styleRecord.Token.Kind = 44;
        styleRecord.Size = styleRecord.ComputeSize();
        return styleRecord;
    }

    /// <summary>
    /// Counts below the minimums are raised: rowCount 5 becomes 22 and columnCount 3 becomes 7,
    /// while 22 and 30 rows are kept as they are. Values are stored as 2, columns and rows in
    /// fields 1 to 3, which is the order UpdateSheetBounds relies on when it patches Values[1] and
    /// Values[2].
    /// </summary>
    internal ChildRecordSet CreateSizedRecord(int rowCount, int columnCount)
    {
        if (rowCount < 23)
        {
            rowCount = 22;
        }
        if (columnCount < 8)
        {
            columnCount = 7;
        }
        ChildRecordSet sizedRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278921)], true);
        CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)sizedRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), 2u);
        sizedRecord.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)sizedRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)columnCount);
        sizedRecord.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)sizedRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), (uint)rowCount);
        sizedRecord.Values.Add(value);
        return sizedRecord;
    }

    internal void VisitCell(Cell cell, int sheetIndex, int row, int column)
    {
    }

    /// <summary>
    /// Uses the same minimum counts as CreateSizedRecord. Children are one guid node per column
    /// (kind 1) followed by one per row (kind 4). Values are four index blocks in order: field 2
    /// and field 3 with 0 to columns-1, then field 5 and field 6 with 0 to rows-1. With 7 columns
    /// and 22 rows, that gives 29 children and 58 values.
    /// </summary>
    internal ChildRecordSet CreateGridRecord(int rowCount, int columnCount)
    {
        if (columnCount < 8)
        {
            columnCount = 7;
        }
        if (rowCount < 23)
        {
            rowCount = 22;
        }
        ChildRecordSet gridRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278953)], true);
        int i;
        CellRef columnGuid, rowGuid;
        for (i = 0; i < columnCount; i++)
        {
            columnGuid = ChartFactory.NewGuidPair();
            ChildRecordSet columnNode = ChartFactory.CreateGuidNode(columnGuid.High, columnGuid.Low, 1);
            gridRecord.Children.Add(columnNode);
        }
        // The block layout matters to AddColumnsAndRows, which calculates its insert positions
        // from it.
        for (i = 0; i < columnCount; i++)
        {
            CellValueNode columnValue = FormulaRecordReader2.NewRecord((FileTarget)gridRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)i);
            gridRecord.Values.Add(columnValue);
        }
        for (i = 0; i < columnCount; i++)
        {
            CellValueNode columnValue = FormulaRecordReader2.NewRecord((FileTarget)gridRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), (uint)i);
            gridRecord.Values.Add(columnValue);
        }
        for (i = 0; i < rowCount; i++)
        {
            rowGuid = ChartFactory.NewGuidPair();
            ChildRecordSet rowNode = ChartFactory.CreateGuidNode(rowGuid.High, rowGuid.Low, 4);
            gridRecord.Children.Add(rowNode);
        }
        for (i = 0; i < rowCount; i++)
        {
            CellValueNode rowValue = FormulaRecordReader2.NewRecord((FileTarget)gridRecord.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), (uint)i);
            gridRecord.Values.Add(rowValue);
        }
        for (i = 0; i < rowCount; i++)
        {
            CellValueNode rowValue = FormulaRecordReader2.NewRecord((FileTarget)gridRecord.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), (uint)i);
            gridRecord.Values.Add(rowValue);
        }
        gridRecord.Size = gridRecord.ComputeSize();
        return gridRecord;
    }

    /// <summary>
    /// Maps a code to a table string by comparing it against fixed groups. The first matching group
    /// wins, and any code that matches none of them gets the final default. CreateStyledRecord
    /// appends a suffix to the result to form field 8.
    /// </summary>
    internal static string MapCellType(string code)
    {
        if (code == StringTable.Get(-301278859) || code == StringTable.Get(-301278883) || code == StringTable.Get(-301278903))
        {
            return StringTable.Get(-301277687);
        }
        if (code == StringTable.Get(-301277443) || code == StringTable.Get(-301277487) || code == StringTable.Get(-301277491) || code == StringTable.Get(-301277639))
        {
            return StringTable.Get(-301277582);
        }
        if (code == StringTable.Get(-301277463))
        {
            return StringTable.Get(-301277588);
        }
        if (code == StringTable.Get(-301277643))
        {
            return StringTable.Get(-301277601);
        }
        if (code == StringTable.Get(-301277467))
        {
            return StringTable.Get(-301277624);
        }
        if (code == StringTable.Get(-301277663))
        {
            return StringTable.Get(-301277253);
        }
        if (code == StringTable.Get(-301278879))
        {
            return StringTable.Get(-301277257);
        }
        if (code == StringTable.Get(-301277667))
        {
            return StringTable.Get(-301277280);
        }
        return StringTable.Get(-301277690);
    }

    /// <summary>
    /// Builds a range record whose id is in field 1 and whose single child is a selection node
    /// (kind 2). The selection holds the first row, first column, last row and last column in
    /// fields 2 to 5.
    /// </summary>
    internal ChildRecordSet CreateRangeRecord(uint id, uint r1, uint c1, uint r2, uint c2)
    {
        ChildRecordSet rangeRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277295)], false);
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)rangeRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), id);
        rangeRecord.Values.Add(idValue);

        ChildRecordSet selection = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279037)]);
        CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)selection.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), r1);
        selection.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)selection.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), c1);
        selection.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)selection.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), r2);
        selection.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)selection.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), c2);
        selection.Values.Add(value);
        selection.Token.Kind = 2;
        selection.Size = selection.ComputeSize();
        rangeRecord.Children.Add(selection);

        rangeRecord.Token.Kind = 1;
        rangeRecord.Size = rangeRecord.ComputeSize();
        return rangeRecord;
    }

    /// <summary>
    /// Parses the range text into corner coordinates and appends a range record to the view list of
    /// part 1. The new id is one more than the id of the view list's last child, so the list must
    /// be non-empty and its last child must hold the largest id. With 9 as the last id, the new
    /// record gets 10 and 10 is returned.
    /// </summary>
    internal long AppendRangeRecord(ChartBook book, string range)
    {
        ChildRecordSet viewsNode;
        uint maxId;
        ChildRecordSet rangeRecord;
        uint r1, c1, r2, c2;
        CellRef.ParseRange(range, out r1, out c1, out r2, out c2);
        viewsNode = (ChildRecordSet)((ChildRecordSet)book.Parts[1].Root.Children[0]).Children[0];
        maxId = (uint)viewsNode.Children[viewsNode.Children.Count - 1].Values[0].Value;
        rangeRecord = this.CreateRangeRecord(maxId + 1u, r1, c1, r2, c2);
        viewsNode.Children.Add(rangeRecord);
        // The view list is marked as kind 3. The root that contains it is then resized as well,
        // because the child's size has changed.
        viewsNode.Token.Kind = 3;
        viewsNode.Size = viewsNode.ComputeSize();
        ChildRecordSet rootNode = (ChildRecordSet)book.Parts[1].Root.Children[0];
        rootNode.Size = rootNode.ComputeSize();
        return maxId + 1u;
    }

    /// <summary>
    /// Works the same way as AppendRangeRecord, except that the corner coordinates are passed in
    /// directly instead of being parsed from text.
    /// </summary>
    internal long AppendIndexRecord(ChartBook book, uint r1, uint c1, uint r2, uint c2)
    {
        ChildRecordSet viewsNode = (ChildRecordSet)((ChildRecordSet)book.Parts[1].Root.Children[0]).Children[0];
        uint maxId = (uint)viewsNode.Children[viewsNode.Children.Count - 1].Values[0].Value;
        ChildRecordSet rangeRecord = this.CreateRangeRecord(maxId + 1u, r1, c1, r2, c2);
        viewsNode.Children.Add(rangeRecord);
        viewsNode.Token.Kind = 3;
        viewsNode.Size = viewsNode.ComputeSize();
        ChildRecordSet rootNode = (ChildRecordSet)book.Parts[1].Root.Children[0];
        rootNode.Size = rootNode.ComputeSize();
        return maxId + 1u;
    }

    /// <summary>
    /// Appends a record to the root of part 1 and recomputes that root's size.
    /// </summary>
    internal void AppendChild(ChartBook book, ChildRecordSet child)
    {
        ChildRecordSet rootNode = (ChildRecordSet)book.Parts[1].Root.Children[0];
        rootNode.Children.Add(child);
        rootNode.Size = rootNode.ComputeSize();
    }

    /// <summary>
    /// Builds a chart binding record. It always holds the id, localRef, the given guid under kind 1
    /// and a guid derived from the parsed range under kind 12. Only the Grid kind also gets
    /// per-cell bindings, a counter reference and a per-column table, so any other kind carries
    /// just the ids and the two guids.
    /// </summary>
    internal ChildRecordSet CreateChartRecord(ChartBook book, long id, CellRef guid, uint localRef, string range, ChartKind2 kind, CellArea area)
    {
        ChildRecordSet cellNode, bindingNode, columnNode, rangeNode;
        ChildRecordSet chartRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277212)], true);
        ChildRecordSet areaNode, cellsNode;
        int row, column;
        ChildRecordSet counterNode, tableNode, columnsNode, spanNode;
        CellRef rangeGuid;
        CellValueNode sheetValue;
        int sheetIndex;
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)chartRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)id);
        chartRecord.Values.Add(idValue);
        CellValueNode localRefValue = FormulaRecordReader2.NewRecord((FileTarget)chartRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), localRef);
        chartRecord.Values.Add(localRefValue);
        ChildRecordSet guidNode = ChartFactory.CreateGuidNode(guid.High, guid.Low, 1);
        chartRecord.Children.Add(guidNode);
        uint r1, c1, r2, c2;
        CellRef.ParseRange(range, out r1, out c1, out r2, out c2);
        rangeGuid = CellRef.FromRange(new HeaderInfo(r1, c1, r2, c2));
        ChildRecordSet rangeGuidNode = ChartFactory.CreateGuidNode(rangeGuid.High, rangeGuid.Low, 12);
        chartRecord.Children.Add(rangeGuidNode);
        cellsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277392)]);
        if (kind == ChartKind2.Grid)
        {
            // Cells are visited row by row, and within a row column by column. Rows 0 to 1 and
            // columns 0 to 2 give six cell nodes in the order (0,0), (0,1), (0,2), (1,0), (1,1),
            // (1,2). Each node stores its column in field 1 and its row in field 2.
            for (row = area.StartRow; row <= area.EndRow; row++)
            {
                for (column = area.StartColumn; column <= area.EndColumn; column++)
                {
                    cellNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277428)]);
                    CellValueNode columnValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)column);
                    cellNode.Values.Add(columnValue);
                    CellValueNode rowValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)row);
                    cellNode.Values.Add(rowValue);
                    bindingNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277338)]);
                    CellValueNode bindingRowValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), (uint)row);
                    bindingNode.Values.Add(bindingRowValue);
                    CellValueNode bindingColumnValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), (uint)column);
                    bindingNode.Values.Add(bindingColumnValue);
                    sheetValue = null;
                    // When the current sheet is the first name in SheetNames, the binding stores
                    // 6. Otherwise it stores the SheetIndexMap entry at that sheet's position.
                    sheetIndex = SheetNames.IndexOf(SheetName);
                    if (sheetIndex == 0)
                    {
                        sheetValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), 6u);
                    }
                    else
                    {
                        uint mappedIndex = (uint)SheetIndexMap[sheetIndex];
                        sheetValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), mappedIndex);
                    }
                    bindingNode.Values.Add(sheetValue);
                    bindingNode.Token.Kind = 6;
                    bindingNode.Size = bindingNode.ComputeSize();
                    cellNode.Children.Add(bindingNode);
                    cellNode.Token.Kind = 1;
                    cellNode.Size = cellNode.ComputeSize();
                    cellsNode.Children.Add(cellNode);
                }
            }
            cellsNode.Token.Kind = 4;
            cellsNode.Size = cellsNode.ComputeSize();
            chartRecord.Children.Add(cellsNode);
        }
        if (kind == ChartKind2.Grid)
        {
            counterNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277371)]);
            // Each grid chart takes a fresh id, keeps it in LastCounter and references it under
            // kind 13.
            LastCounter = ++NumbersWorkbookSaver.nextId;
            ChildRecordSet counterReference = ChartFactory.CreateReference(LastCounter, 1);
            counterNode.Children.Add(counterReference);
            counterNode.Token.Kind = 13;
            counterNode.Size = counterNode.ComputeSize();
            chartRecord.Children.Add(counterNode);
            tableNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278052)]);
            areaNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277966)]);
            ChildRecordSet areaGuidNode = ChartFactory.CreateGuidNode(rangeGuid.High, rangeGuid.Low, 1);
            areaNode.Children.Add(areaGuidNode);
            columnsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278001)]);
            // One column node per column in the area. Each has a single span giving the area's
            // start and end row, so rows 0 to 1 over columns 0 to 2 produce three columns, each
            // spanning 0 to 1.
            for (column = area.StartColumn; column <= area.EndColumn; column++)
            {
                columnNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278161)]);
                CellValueNode columnValue = FormulaRecordReader2.NewRecord((FileTarget)columnNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)column);
                columnNode.Values.Add(columnValue);
                spanNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278085)]);
                rangeNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278105)]);
                CellValueNode startValue = FormulaRecordReader2.NewRecord((FileTarget)rangeNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), area.StartRow);
                rangeNode.Values.Add(startValue);
                CellValueNode endValue = FormulaRecordReader2.NewRecord((FileTarget)rangeNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), area.EndRow);
                rangeNode.Values.Add(endValue);
                rangeNode.Token.Kind = 1;
                rangeNode.Size = rangeNode.ComputeSize();
                spanNode.Children.Add(rangeNode);
                spanNode.Token.Kind = 2;
                spanNode.Size = spanNode.ComputeSize();
                columnNode.Children.Add(spanNode);
                columnNode.Token.Kind = 1;
                columnNode.Size = columnNode.ComputeSize();
                columnsNode.Children.Add(columnNode);
            }
            columnsNode.Token.Kind = 2;
            columnsNode.Size = columnsNode.ComputeSize();
            areaNode.Children.Add(columnsNode);
            areaNode.Token.Kind = 1;
            areaNode.Size = areaNode.ComputeSize();
            tableNode.Children.Add(areaNode);
            tableNode.Token.Kind = 14;
            tableNode.Size = tableNode.ComputeSize();
            chartRecord.Children.Add(tableNode);
        }
        return chartRecord;
    }

    /// <summary>
    /// Registers an archive for archiveId in the book first, then builds an area record. The record
    /// holds localRef and two zeros, plus one cell node (kind 4) per cell in row-major order, with
    /// the same sheet-value rule as CreateChartRecord.
    /// </summary>
    internal ChildRecordSet CreateAreaRecord(ChartBook book, long archiveId, long localRef, string sheetPath, CellArea area)
    {
        ChartFactory.AddArchive(book, archiveId, 4009, StringTable.Get(-301278418));
        ChildRecordSet bindingNode, cellNode;
        ChildRecordSet areaRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277763)], true);
        int row, column;
        CellValueNode sheetValue;
        int sheetIndex;
        CellValueNode localRefValue = FormulaRecordReader2.NewRecord((FileTarget)areaRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)localRef);
        areaRecord.Values.Add(localRefValue);
        CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)areaRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 0u);
        areaRecord.Values.Add(value2);
        CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)areaRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), 0u);
        areaRecord.Values.Add(value3);
        for (row = area.StartRow; row <= area.EndRow; row++)
        {
            for (column = area.StartColumn; column <= area.EndColumn; column++)
            {
                cellNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277428)]);
                CellValueNode columnValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)column);
                cellNode.Values.Add(columnValue);
                CellValueNode rowValue = FormulaRecordReader2.NewRecord((FileTarget)cellNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)row);
                cellNode.Values.Add(rowValue);
                bindingNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277338)]);
                CellValueNode bindingRowValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), (uint)row);
                bindingNode.Values.Add(bindingRowValue);
                CellValueNode bindingColumnValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), (uint)column);
                bindingNode.Values.Add(bindingColumnValue);
                sheetValue = null;
                sheetIndex = SheetNames.IndexOf(SheetName);
                if (sheetIndex == 0)
                {
                    sheetValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), 6u);
                }
                else
                {
                    uint mappedIndex = (uint)SheetIndexMap[sheetIndex];
                    sheetValue = FormulaRecordReader2.NewRecord((FileTarget)bindingNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), mappedIndex);
                }
                bindingNode.Values.Add(sheetValue);
                bindingNode.Token.Kind = 6;
                bindingNode.Size = bindingNode.ComputeSize();
                cellNode.Children.Add(bindingNode);
                cellNode.Token.Kind = 4;
                cellNode.Size = cellNode.ComputeSize();
                areaRecord.Children.Add(cellNode);
            }
        }
        return areaRecord;
    }

    /// <summary>
    /// Uses the same descriptor as CreateChartRecord. It holds only the id, localRef, the guid
    /// derived from the range and a reference to referenceId under field 11.
    /// </summary>
    internal ChildRecordSet CreateNameRecord(ChartBook book, long id, string range, long referenceId, uint localRef)
    {
        ChildRecordSet nameRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277212)], true);
        CellRef rangeGuid;
        CellValueNode idValue = FormulaRecordReader2.NewRecord((FileTarget)nameRecord.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)id);
        nameRecord.Values.Add(idValue);
        CellValueNode localRefValue = FormulaRecordReader2.NewRecord((FileTarget)nameRecord.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), localRef);
        nameRecord.Values.Add(localRefValue);
        ChildRecordSet guidNode, referenceNode;
        uint r1, c1, r2, c2;
        CellRef.ParseRange(range, out r1, out c1, out r2, out c2);
        rangeGuid = CellRef.FromRange(new HeaderInfo(r1, c1, r2, c2));
        guidNode = ChartFactory.CreateGuidNode(rangeGuid.High, rangeGuid.Low, 1);
        nameRecord.Children.Add(guidNode);
        referenceNode = ChartFactory.CreateReference(referenceId, 11);
        nameRecord.Children.Add(referenceNode);
        return nameRecord;
    }

    /// <summary>
    /// Builds a full sheet record with the same descriptor as the template sheet record BuildSheet
    /// reads. The name goes in field 1 and the clamped row and column counts in fields 6 and 7.
    /// Because it calls CreateDataSection and takes two more ids, it fills the per-sheet lists at
    /// sheetIndex as a side effect.
    /// </summary>
    internal ChildRecordSet CreateStyledRecord(ChartBook book, int sheetIndex, string name, int rowCount, int columnCount, CellRef firstGuid, CellRef secondGuid)
    {
        if (rowCount < 23)
        {
            rowCount = 22;
        }
        if (columnCount < 8)
        {
            columnCount = 7;
        }
        ChildRecordSet styledRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279084)], true);
        long noteId, shapeId;
        CellValueNode nameValue = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), name);
        styledRecord.Values.Add(nameValue);
        CellValueNode rowCountValue = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), (uint)rowCount);
        styledRecord.Values.Add(rowCountValue);
        CellValueNode columnCountValue = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[7], new ParseToken(7, FormatCode.Varint), (uint)columnCount);
        styledRecord.Values.Add(columnCountValue);
        // Field 8 is built from the mapped region code with a fixed suffix appended.
        string formatName = MapCellType(WorkbookSerializer.RegionCode) + StringTable.Get(-301277805);
        CellValueNode formatValue = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[8], new ParseToken(8, FormatCode.LengthDelimited), formatName);
        styledRecord.Values.Add(formatValue);
        CellValueNode value9 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[9], new ParseToken(9, FormatCode.Varint), 1u);
        styledRecord.Values.Add(value9);
        CellValueNode value10 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[10], new ParseToken(10, FormatCode.Varint), 1u);
        styledRecord.Values.Add(value10);
        CellValueNode value12 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[12], new ParseToken(12, FormatCode.Varint), true);
        styledRecord.Values.Add(value12);
        CellValueNode value13 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[13], new ParseToken(13, FormatCode.Varint), true);
        styledRecord.Values.Add(value13);
        CellValueNode value16 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[16], new ParseToken(16, FormatCode.Fixed64), 19.929931640625);
        styledRecord.Values.Add(value16);
        CellValueNode value17 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[17], new ParseToken(17, FormatCode.Fixed64), 98d);
        styledRecord.Values.Add(value17);
        CellValueNode value22 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[22], new ParseToken(22, FormatCode.Varint), true);
        styledRecord.Values.Add(value22);
        CellValueNode value29 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[29], new ParseToken(29, FormatCode.Varint), true);
        styledRecord.Values.Add(value29);
        CellValueNode value31 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[31], new ParseToken(31, FormatCode.Varint), false);
        styledRecord.Values.Add(value31);
        CellValueNode value32 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[32], new ParseToken(32, FormatCode.Varint), true);
        styledRecord.Values.Add(value32);
        CellValueNode value33 = FormulaRecordReader2.NewRecord((FileTarget)styledRecord.Descriptor.FieldTargets[33], new ParseToken(33, FormatCode.Fixed64), 0d);
        styledRecord.Values.Add(value33);
        // The children's field numbers match those ReadRecordValues reads back: 3 for the document
        // id, 4 for the data section, 18 and 24, 34 and 35, 46 and 49.
        ChildRecordSet childNode = ChartFactory.CreateReference(904948L, 3);
        styledRecord.Children.Add(childNode);
        // Created before LabelIds and ScriptIds are read below. Those lists are indexed by
        // sheetIndex and must already hold entries at that index.
        ChildRecordSet dataSection = CreateDataSection(sheetIndex);
        styledRecord.Children.Add(dataSection);
        styledRecord.Children.Add(ChartFactory.CreateReference(904018L, 18));
        styledRecord.Children.Add(ChartFactory.CreateReference(904019L, 19));
        styledRecord.Children.Add(ChartFactory.CreateReference(904020L, 20));
        styledRecord.Children.Add(ChartFactory.CreateReference(904021L, 21));
        styledRecord.Children.Add(ChartFactory.CreateReference(903835L, 24));
        styledRecord.Children.Add(ChartFactory.CreateReference(903834L, 25));
        styledRecord.Children.Add(ChartFactory.CreateReference(903834L, 26));
        styledRecord.Children.Add(ChartFactory.CreateReference(903834L, 27));
        styledRecord.Children.Add(ChartFactory.CreateReference(904063L, 30));
        styledRecord.Children.Add(ChartFactory.CreateReference(LabelIds[sheetIndex], 34));
        styledRecord.Children.Add(ChartFactory.CreateReference(ScriptIds[sheetIndex], 35));
        styledRecord.Children.Add(ChartFactory.CreateReference(904038L, 36));
        styledRecord.Children.Add(ChartFactory.CreateReference(904531L, 38));
        ChildRecordSet styleRecord = CreateStyleRecord(0);
        styledRecord.Children.Add(styleRecord);
        // These two ids are appended with Add, so ValidationIds and ProtectionIds line up with
        // sheet indexes only when sheets are created in order after BuildSheet's index-0 entries.
        noteId = ++NumbersWorkbookSaver.nextId;
        ValidationIds.Add(noteId);
        styledRecord.Children.Add(ChartFactory.CreateReference(noteId, 46));
        shapeId = ++NumbersWorkbookSaver.nextId;
        ProtectionIds.Add(shapeId);
        styledRecord.Children.Add(ChartFactory.CreateReference(shapeId, 49));
        ChildRecordSet blankRecord = CreateBlankRecord();
        styledRecord.Children.Add(blankRecord);
        ChildRecordSet linkRecord = this.CreateLinkRecord(firstGuid, secondGuid);
        styledRecord.Children.Add(linkRecord);
        styledRecord.Size = styledRecord.ComputeSize();
        return styledRecord;
    }

    /// <summary>
    /// Builds a link record (kind 70). It holds the second guid, then a pair node holding the
    /// second guid again plus two entries: the first guid with field 3 set to 0 (kind 2), and the
    /// second guid with field 3 set to 1 (kind 3).
    /// </summary>
    internal ChildRecordSet CreateLinkRecord(CellRef firstGuid, CellRef secondGuid)
    {
        ChildRecordSet linkRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277814)]);
        ChildRecordSet firstNode, secondNode, pairNode;
        CellValueNode value;
        ChildRecordSet guidNode;
        ChildRecordSet linkGuidNode = ChartFactory.CreateGuidNode(secondGuid.High, secondGuid.Low, 1);
        linkRecord.Children.Add(linkGuidNode);
        pairNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277714)]);
        ChildRecordSet pairGuidNode = ChartFactory.CreateGuidNode(secondGuid.High, secondGuid.Low, 1);
        pairNode.Children.Add(pairGuidNode);

        firstNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277745)]);
        value = FormulaRecordReader2.NewRecord((FileTarget)firstNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.LengthDelimited), 0);
        firstNode.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)firstNode.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), false);
        firstNode.Values.Add(value);
        guidNode = ChartFactory.CreateGuidNode(firstGuid.High, firstGuid.Low, 1);
        firstNode.Children.Add(guidNode);
        firstNode.Token.Kind = 2;
        firstNode.Size = firstNode.ComputeSize();

        secondNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277745)]);
        value = FormulaRecordReader2.NewRecord((FileTarget)secondNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.LengthDelimited), 1);
        secondNode.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)secondNode.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), false);
        secondNode.Values.Add(value);
        guidNode = ChartFactory.CreateGuidNode(secondGuid.High, secondGuid.Low, 1);
        secondNode.Children.Add(guidNode);
        secondNode.Token.Kind = 3;
        secondNode.Size = secondNode.ComputeSize();

        pairNode.Children.Add(firstNode);
        pairNode.Children.Add(secondNode);
        pairNode.Token.Kind = 2;
        pairNode.Size = pairNode.ComputeSize();
        linkRecord.Children.Add(pairNode);
        linkRecord.Token.Kind = 70;
        linkRecord.Size = linkRecord.ComputeSize();
        return linkRecord;
    }

    /// <summary>
    /// Reads a sheet record into the static fields. Every value with token kind 1 is assigned to
    /// SheetName, so the last one wins. Children are matched by token kind, the kind-4 child's
    /// parts are matched by their own kinds, and unknown kinds are ignored.
    /// </summary>
    internal void ReadRecordValues(ChildNode record)
    {
        int kind;
        foreach (CellValueBase value in record.Values)
        {
            if (value.Token.Kind == 1)
            {
                SheetName = (string)value.Value;
            }
        }
        foreach (ChildNode child in record.Children)
        {
            kind = child.Token.Kind;
            switch (kind)
            {
                case 3:
                    DocumentId = (long)child.Values[0].Value;
                    break;
                case 4:
                    foreach (ChildNode part in child.Children)
                    {
                        switch (part.Token.Kind)
                        {
                            // Part kinds 1 and 3 hold their id deeper in the tree: kind 1 in its
                            // first child, which is the filter reference, and kind 3 in the first
                            // grandchild, which is the first row's reference.
                            case 1:
                                TableId = (long)part.Children[0].Values[0].Value;
                                break;
                            case 2:
                                PivotId = (long)part.Values[0].Value;
                                break;
                            case 3:
                                ObjectId = (long)part.Children[0].Children[0].Values[0].Value;
                                break;
                            case 4:
                                HeaderRowId = (long)part.Values[0].Value;
                                break;
                            case 5:
                                HeaderColumnId = (long)part.Values[0].Value;
                                break;
                            case 6:
                                TitleRowId = (long)part.Values[0].Value;
                                break;
                            case 12:
                                TotalRowId = (long)part.Values[0].Value;
                                break;
                            case 17:
                                FillId = (long)part.Values[0].Value;
                                break;
                            case 18:
                                FontId = (long)part.Values[0].Value;
                                break;
                            case 19:
                                ThemeId = (long)part.Values[0].Value;
                                break;
                            case 22:
                                SummaryRowId = (long)part.Values[0].Value;
                                break;
                        }
                    }
                    break;
                case 18:
                    FooterId = (long)child.Values[0].Value;
                    break;
                case 24:
                    FormatId = (long)child.Values[0].Value;
                    break;
                case 34:
                    StyleId = (long)child.Values[0].Value;
                    break;
                case 35:
                    NumberFormatId = (long)child.Values[0].Value;
                    break;
                case 46:
                    NoteId = (long)child.Values[0].Value;
                    break;
                case 49:
                    ShapeId = (long)child.Values[0].Value;
                    break;
            }
        }
    }

    /// <summary>
    /// Grows the stored sheet size for the first sheet only, and does nothing for any other index.
    /// Each bound is changed only once the data exceeds the minimum: a MaxRow of 30 sets 31 rows,
    /// while a MaxRow of 21 leaves the count alone. The same counts are written to the sized
    /// record, where columns come first.
    /// </summary>
    internal void UpdateSheetBounds(ChartBook book, Worksheet worksheet, Cells cells, int sheetIndex)
    {
        if (sheetIndex == 0)
        {
            ChildNode sheetNode = ChartBook.FindRecord(book, StringTable.Get(-301279084));
            // The old counts are read before they are overwritten. AddColumnsAndRows uses them as
            // the first new column and row.
            uint rowStart = (uint)sheetNode.Values[1].Value;
            uint columnStart = (uint)sheetNode.Values[2].Value;
            if (cells.MaxRow >= 22)
            {
                sheetNode.Values[1].Value = (uint)(cells.MaxRow + 1);
            }
            if (cells.MaxColumn >= 7)
            {
                sheetNode.Values[2].Value = (uint)(cells.MaxColumn + 1);
            }
            ChildNode gridNode = ChartBook.FindRecord(book, StringTable.Get(-301278921));
            if (cells.MaxColumn >= 7)
            {
                gridNode.Values[1].Value = (uint)(cells.MaxColumn + 1);
            }
            if (cells.MaxRow >= 22)
            {
                gridNode.Values[2].Value = (uint)(cells.MaxRow + 1);
            }
            this.AddColumnsAndRows(book, StringTable.Get(-301278953), worksheet, rowStart, columnStart);
        }
    }

    /// <summary>
    /// Inserts grid guids and index values for each column from columnStart to MaxColumn, then for
    /// each row from rowStart to MaxRow, keeping the four value blocks CreateGridRecord produces in
    /// order. With 7 columns, adding column 7 puts its field-2 value at position 7 and its field-3
    /// value at 15.
    /// </summary>
    internal void AddColumnsAndRows(ChartBook book, string recordName, Worksheet worksheet, uint rowStart, uint columnStart)
    {
        ChartBook.FindRecord(book, recordName);
        int column, row;
        Cells cells = worksheet.Cells;
        CellValueBase columnValue, rowValue;
        CellRef columnGuid;
        int valueOffset;
        CellRef rowGuid;
        ChildNode columnGuidNode;
        for (column = (int)columnStart; column <= cells.MaxColumn; column++)
        {
            columnGuid = ChartFactory.NewGuidPair();
            columnGuidNode = ChartFactory.CreateGuidNode(columnGuid.High, columnGuid.Low, 1);
            ChildNode gridNode = ChartBook.InsertRecord(book, StringTable.Get(-301278953), StringTable.Get(-301278953), columnGuidNode, column);
            columnValue = FormulaRecordReader2.NewRecord((FileTarget)gridNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)column);
            gridNode.Values.Insert(column, columnValue);
            columnValue = FormulaRecordReader2.NewRecord((FileTarget)gridNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), (uint)column);
            // After the field-2 insert, the field-3 block starts at column+1 and has column
            // entries, so its end is at 2×column+1. For column 8 that is position 17.
            gridNode.Values.Insert(column + 1 + column, columnValue);
        }
        // The new column count. For example, old 7 columns with MaxColumn 9 gives 10, and
        // MaxColumn 3 gives max(7, 4) = 7. Row guids are inserted after all column guids, and the
        // row value blocks start at twice this count.
        int rowOffset = Math.Max((int)columnStart, cells.MaxColumn + 1);
        valueOffset = rowOffset * 2;
        for (row = (int)rowStart; row <= cells.MaxRow; row++)
        {
            rowGuid = ChartFactory.NewGuidPair();
            ChildNode rowGuidNode = ChartFactory.CreateGuidNode(rowGuid.High, rowGuid.Low, 4);
            ChildNode gridNode = ChartBook.InsertRecord(book, StringTable.Get(-301278953), StringTable.Get(-301278953), rowGuidNode, row + rowOffset);
            rowValue = FormulaRecordReader2.NewRecord((FileTarget)gridNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), (uint)row);
            gridNode.Values.Insert(row + valueOffset, rowValue);
            rowValue = FormulaRecordReader2.NewRecord((FileTarget)gridNode.Descriptor.FieldTargets[6], new ParseToken(6, FormatCode.Varint), (uint)row);
            // The same arithmetic as for columns, shifted by valueOffset. With valueOffset 20 and
            // row 22, field 5 goes in at position 42 and field 6 at 20 + 22 + 1 + 22 = 65.
            gridNode.Values.Insert(row + valueOffset + 1 + row, rowValue);
        }
    }

    internal void BuildDefaultSheet(ChartBook book)
    {
        long defaultId = 904712L;
        ChildRecordSet sheetNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301279014)]);
        FileTarget target = FormulaRecordReader2.NewToken(1, StringTable.Get(-301425531), StringTable.Get(-301283493));
        CellValueNode idValue = new CellValueNode(target);
        idValue.Token.Payload = FormatCode.Varint;
        idValue.Token.Kind = target.Index;
        idValue.Value = defaultId;
        sheetNode.Values.Add(idValue);
        ChildRecordSet tableNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277917)]);
        ChildRecordSet viewNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277937)]);
        ChildRecordSet layoutNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301277836)]);
        viewNode.Children.Add(layoutNode);
        ChildRecordSet dataNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278985)]);
        tableNode.Children.Add(viewNode);
        tableNode.Children.Add(dataNode);
    }

    /// <summary>
    /// For the first record key that contains a fixed marker, finds the sheet's blank-record child
    /// and writes one border entry per area into its second child, whose first value becomes the
    /// area count. The method returns after that single key is committed.
    /// </summary>
    internal void WriteBorderRanges(Hashtable records, CellAreaCollection areas, int sheetIndex)
    {
        CellValueNode value;
        ChildRecordSet ruleNode, flagsNode, boundsNode, columnSpanNode, rowSpanNode;
        int n;
        ChildRecordSet entryNode, styleNode, groupNode, rangeNode, listNode;
        foreach (string key in records.Keys)
        {
            if (key.Contains(StringTable.Get(-301277871)))
            {
                int startColumn, endColumn, startRow, endRow;
                ChildRecordSet rangeValueNode;
                uint r1, c1, r2, c2;
                int position;
                foreach (ChildRecordSet childNode in ChartBook.FindRecord((ChartBook)records[key], StringTable.Get(-301279084), sheetIndex, out position).Children)
                {
                    // A blank record from CreateBlankRecord has the empty list at index 0 and the
                    // simple record at index 1, so Children[1] here is the simple record whose id
                    // value is replaced.
                    if (childNode.Descriptor.Name == StringTable.Get(-301278731))
                    {
                        listNode = (ChildRecordSet)childNode.Children[1];
                        listNode.Values[0].Value = (uint)areas.Count;
                        for (n = 0; n < areas.Count; n++)
                        {
                            entryNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280585)]);
                            value = FormulaRecordReader2.NewRecord((FileTarget)entryNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)n);
                            entryNode.Values.Add(value);
                            groupNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280633)]);
                            styleNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280532)]);
                            ruleNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280564)]);
                            // Each entry has a group, then a style holding two rules. The first
                            // rule carries a range node, four true flags and the column and row
                            // bounds, and the second rule carries three fixed values.
                            value = FormulaRecordReader2.NewRecord((FileTarget)ruleNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), 67);
                            ruleNode.Values.Add(value);

                            rangeNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280739)]);
                            CellRef.ParseRange(SheetNames[sheetIndex], out r1, out c1, out r2, out c2);
                            rangeValueNode = ChartFactory.CreateRangeNode(r1, c1, r2, c2, 1);
                            rangeNode.Children.Add(rangeValueNode);
                            rangeNode.Token.Payload = FormatCode.LengthDelimited;
                            rangeNode.Token.Kind = 28;
                            rangeNode.Size = rangeNode.ComputeSize();

                            flagsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280682)]);
                            value = FormulaRecordReader2.NewRecord((FileTarget)flagsNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), true);
                            flagsNode.Values.Add(value);
                            value = FormulaRecordReader2.NewRecord((FileTarget)flagsNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), true);
                            flagsNode.Values.Add(value);
                            value = FormulaRecordReader2.NewRecord((FileTarget)flagsNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), true);
                            flagsNode.Values.Add(value);
                            value = FormulaRecordReader2.NewRecord((FileTarget)flagsNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), true);
                            flagsNode.Values.Add(value);
                            flagsNode.Token.Payload = FormatCode.LengthDelimited;
                            flagsNode.Token.Kind = 33;
                            flagsNode.Size = flagsNode.ComputeSize();

                            boundsNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280352)]);
                            value = FormulaRecordReader2.NewRecord((FileTarget)boundsNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Varint), true);
                            boundsNode.Values.Add(value);

                            columnSpanNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280277)]);
                            startColumn = areas[n].StartColumn;
                            endColumn = areas[n].EndColumn;
                            value = FormulaRecordReader2.NewRecord((FileTarget)columnSpanNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)startColumn);
                            columnSpanNode.Values.Add(value);
                            // A span keeps its end only when it differs from its start. An area in
                            // column 2 spanning rows 0 to 4 writes only the start 2 for columns,
                            // but both 0 and 4 for rows.
                            if (startColumn != endColumn)
                            {
                                value = FormulaRecordReader2.NewRecord((FileTarget)columnSpanNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)endColumn);
                                columnSpanNode.Values.Add(value);
                            }
                            columnSpanNode.Token.Payload = FormatCode.LengthDelimited;
                            columnSpanNode.Token.Kind = 3;
                            columnSpanNode.Size = columnSpanNode.ComputeSize();

                            rowSpanNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280277)]);
                            startRow = areas[n].StartRow;
                            endRow = areas[n].EndRow;
                            value = FormulaRecordReader2.NewRecord((FileTarget)rowSpanNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)startRow);
                            rowSpanNode.Values.Add(value);
                            if (startRow != endRow)
                            {
                                value = FormulaRecordReader2.NewRecord((FileTarget)rowSpanNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)endRow);
                                rowSpanNode.Values.Add(value);
                            }
                            rowSpanNode.Token.Payload = FormatCode.LengthDelimited;
                            rowSpanNode.Token.Kind = 4;
                            rowSpanNode.Size = rowSpanNode.ComputeSize();

                            boundsNode.Children.Add(columnSpanNode);
                            boundsNode.Children.Add(rowSpanNode);
                            boundsNode.Token.Payload = FormatCode.LengthDelimited;
                            boundsNode.Token.Kind = 40;
                            boundsNode.Size = boundsNode.ComputeSize();

                            ruleNode.Children.Add(rangeNode);
                            ruleNode.Children.Add(flagsNode);
                            ruleNode.Children.Add(boundsNode);
                            ruleNode.Token.Payload = FormatCode.LengthDelimited;
                            ruleNode.Token.Kind = 1;
                            ruleNode.Size = ruleNode.ComputeSize();
                            styleNode.Children.Add(ruleNode);

                            ruleNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280564)]);
                            value = FormulaRecordReader2.NewRecord((FileTarget)ruleNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), 16);
                            ruleNode.Values.Add(value);
                            value = FormulaRecordReader2.NewRecord((FileTarget)ruleNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 168u);
                            ruleNode.Values.Add(value);
                            value = FormulaRecordReader2.NewRecord((FileTarget)ruleNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), 1u);
                            ruleNode.Values.Add(value);
                            ruleNode.Token.Payload = FormatCode.LengthDelimited;
                            ruleNode.Token.Kind = 1;
                            ruleNode.Size = ruleNode.ComputeSize();
                            styleNode.Children.Add(ruleNode);
                            styleNode.Token.Payload = FormatCode.LengthDelimited;
                            styleNode.Token.Kind = 1;
                            styleNode.Size = styleNode.ComputeSize();

                            groupNode.Children.Add(styleNode);
                            groupNode.Token.Payload = FormatCode.LengthDelimited;
                            groupNode.Token.Kind = 2;
                            groupNode.Size = groupNode.ComputeSize();

                            entryNode.Children.Add(groupNode);
                            entryNode.Token.Payload = FormatCode.LengthDelimited;
                            entryNode.Token.Kind = 3;
                            entryNode.Size = entryNode.ComputeSize();
                            listNode.Children.Add(entryNode);
                        }
                        listNode.Size = listNode.ComputeSize();
                        childNode.Size = childNode.ComputeSize();
                    }
                }
                // Commits the book whose key matched, then returns so that no other key is
                // processed.
                ChartBook.Commit((ChartBook)records[key]);
                return;
            }
        }
    }

    /// <summary>
    /// The descriptor name is a fixed prefix joined with the suffix. The record's position is the
    /// cell's column when isColumn is true and its row otherwise, and its only child is the edge
    /// from CreateBorderEdge.
    /// </summary>
    internal ChildRecordSet CreateBorderRecord(ChartBook book, string suffix, Cell cell, Border border, int sheetIndex, bool isColumn)
    {
        cell.GetStyle();
        ChildRecordSet borderRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301356944) + suffix], true);
        CellValueNode positionValue = FormulaRecordReader2.NewRecord((FileTarget)borderRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), (uint)(isColumn ? cell.Column : cell.Row));
        borderRecord.Values.Add(positionValue);
        ChildRecordSet edgeNode = this.CreateBorderEdge(cell, border, sheetIndex, isColumn);
        borderRecord.Children.Add(edgeNode);
        return borderRecord;
    }

    private void AppendBorderArchive(ChildRecordSet parent, Border border, int fieldNumber, ChartBook book, int position, string namespaceText, Cell cell, int sheetIndex, bool isColumn)
    {
        // A border with no line style adds nothing and takes no id.
        if (border.LineStyle == CellBorderType.None)
        {
            return;
        }
        // The new id is referenced from the parent under the given field number, the same number
        // WriteCellBorders scans for. An archive for that id and the border record are then
        // inserted just after the sheet record's position.
        long archiveId = ++NumbersWorkbookSaver.nextId;
        ChildNode reference = ChartFactory.CreateReference(archiveId, fieldNumber);
        parent.Children.Add(reference);
        ChartBook archive = ChartFactory.CreateArchive(book, archiveId, 6306, namespaceText);
        ChildRecordSet borderRecord = this.CreateBorderRecord(book, StringTable.Get(-301280484), cell, border, sheetIndex, isColumn);
        ChartBook.InsertRecord(book, archive, position + 1);
        ChartBook.InsertRecord(book, new ChartBook(borderRecord), position + 2);
    }

    /// <summary>
    /// Builds an edge for one side of a cell. Field 1 is the start along the edge: the cell's row
    /// for a column edge and its column for a row edge. For the bottom-right cell of a merge, the
    /// merge's first row or column is used instead. Field 2 is the length: 1 for an unmerged cell,
    /// or the merge's extent. For example, rows 1 to 4 give 4 for a column edge.
    /// </summary>
    internal ChildRecordSet CreateBorderEdge(Cell cell, Border border, int sheetIndex, bool isColumn)
    {
        CellValueNode value;
        ChildRecordSet styleNode, strokeNode, edgeNode;
        Range mergedRange;
        CellValueNode positionValue;
        bool isFirst = false;
        bool isLast = false;
        mergedRange = null;
        // isFirst marks the merge's top-left cell and isLast its bottom-right cell. An unmerged
        // cell is neither.
        if (cell.IsMerged)
        {
            mergedRange = cell.GetMergedRange();
            isFirst = cell.Row == mergedRange.FirstRow && cell.Column == mergedRange.FirstColumn;
            isLast = cell.Row == mergedRange.GetLastRow() && cell.Column == mergedRange.GetLastColumn();
        }
        edgeNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280385)]);
        positionValue = null;
        if (isFirst)
        {
            positionValue = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), !isColumn ? cell.Column : cell.Row);
        }
        else if (isLast)
        {
            positionValue = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), !isColumn ? mergedRange.FirstColumn : mergedRange.FirstRow);
        }
        else
        {
            positionValue = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.Varint), !isColumn ? cell.Column : cell.Row);
        }
        edgeNode.Values.Add(positionValue);

        value = null;
        if (cell.IsMerged)
        {
            if (mergedRange != null && (isFirst | isLast))
            {
                if (!isColumn)
                {
                    value = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)(mergedRange.GetLastColumn() - mergedRange.FirstColumn + 1));
                }
                else
                {
                    value = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), (uint)(mergedRange.GetLastRow() - mergedRange.FirstRow + 1));
                }
            }
        }
        else
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Varint), 1u);
        }
        edgeNode.Values.Add(value);

        // Field 4 is always 1. The stroke node then gets widths 2 and 4 in fields 2 and 5, plus a
        // color node built from the border's color.
        value = FormulaRecordReader2.NewRecord((FileTarget)edgeNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Varint), 1u);
        edgeNode.Values.Add(value);

        strokeNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301280440)]);
        value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Fixed32), 2f);
        strokeNode.Values.Add(value);
        if (border.LineStyle != CellBorderType.None && border.LineStyle != CellBorderType.Thin && border.LineStyle != CellBorderType.Medium && border.LineStyle != CellBorderType.Thick && border.LineStyle != CellBorderType.Double)
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.LengthDelimited), 0);
            strokeNode.Values.Add(value);
            value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.LengthDelimited), 0);
            strokeNode.Values.Add(value);
        }
        else
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.LengthDelimited), 0);
            strokeNode.Values.Add(value);
            value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.LengthDelimited), 0);
            strokeNode.Values.Add(value);
        }
        value = FormulaRecordReader2.NewRecord((FileTarget)strokeNode.Descriptor.FieldTargets[5], new ParseToken(5, FormatCode.Fixed32), 4f);
        strokeNode.Values.Add(value);
        int i;
        ChildRecordSet colorNode = ChartFactory.CreateColorNode(1, border.Color, 1);
        strokeNode.Children.Add(colorNode);

        styleNode = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301281097)]);
        // Line styles other than None, Thin, Medium, Thick and Double take the patterned branch.
        // Field 1 becomes 0, and field 3 is 2 followed by six floats 2, 2, 0, 0, 0, 0. The listed
        // styles get field 1 set to 1, field 3 set to 0 and five zeros.
        if (border.LineStyle != CellBorderType.None && border.LineStyle != CellBorderType.Thin && border.LineStyle != CellBorderType.Medium && border.LineStyle != CellBorderType.Thick && border.LineStyle != CellBorderType.Double)
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), 0);
        }
        else
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), 1);
        }
        styleNode.Values.Add(value);
        value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[2], new ParseToken(2, FormatCode.Fixed32), 0f);
        styleNode.Values.Add(value);
        if (border.LineStyle != CellBorderType.None && border.LineStyle != CellBorderType.Thin && border.LineStyle != CellBorderType.Medium && border.LineStyle != CellBorderType.Thick && border.LineStyle != CellBorderType.Double)
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), 2u);
            styleNode.Values.Add(value);
            for (i = 0; i < 2; i++)
            {
                value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Fixed32), 2f);
                styleNode.Values.Add(value);
            }
            for (i = 2; i < 6; i++)
            {
                value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Fixed32), 0f);
                styleNode.Values.Add(value);
            }
        }
        else
        {
            value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[3], new ParseToken(3, FormatCode.Varint), 0u);
            styleNode.Values.Add(value);
            for (i = 0; i < 5; i++)
            {
                value = FormulaRecordReader2.NewRecord((FileTarget)styleNode.Descriptor.FieldTargets[4], new ParseToken(4, FormatCode.Fixed32), 0f);
                styleNode.Values.Add(value);
            }
        }
        styleNode.Token.Kind = 6;
        styleNode.Size = styleNode.ComputeSize();
        strokeNode.Children.Add(styleNode);
        strokeNode.Token.Kind = 3;
        strokeNode.Size = strokeNode.ComputeSize();
        edgeNode.Children.Add(strokeNode);
        edgeNode.Token.Kind = 2;
        edgeNode.Size = edgeNode.ComputeSize();
        return edgeNode;
    }

    /// <summary>
    /// Builds a plain comment record. It holds the text, a date node with the current UTC time as
    /// seconds since 2000-01-01, a reference to the author's id found in the persons record, and a
    /// fresh guid under kind 5.
    /// </summary>
    internal ChildRecordSet CreateCommentRecord(Hashtable records, Comment comment)
    {
        ChildRecordSet commentRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301281129)], true);
        string text = comment.Note;
        string[] lines = text.Split(new char[]
                            {
                                    '\n'
                            });
        // When the note contains a newline, only the second line is kept. For example, "A\nB\nC"
        // becomes "B", while a note with no newline is used whole.
        if (lines.Length > 1)
        {
            text = lines[1];
        }
        CellRef noteGuid;
        CellValueNode textValue = FormulaRecordReader2.NewRecord((FileTarget)commentRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), text);
        commentRecord.Values.Add(textValue);
        DateTime epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        ChildRecordSet dateNode = ChartFactory.CreateDateNode((DateTime.UtcNow - epoch).TotalSeconds, 2);
        commentRecord.Children.Add(dateNode);
        long authorId = 0L;
        CommentThreadBuilder builder = new CommentThreadBuilder();
        builder.TryGetParentId((ChartBook)records[StringTable.Get(-301281034)], comment, out authorId);
        ChildRecordSet authorNode = ChartFactory.CreateReference(authorId, 3);
        commentRecord.Children.Add(authorNode);
        noteGuid = ChartFactory.NewGuidPair();
        ChildRecordSet guidNode = ChartFactory.CreateGuidNode(noteGuid.High, noteGuid.Low, 5);
        commentRecord.Children.Add(guidNode);
        commentRecord.Size = commentRecord.ComputeSize();
        return commentRecord;
    }

    /// <summary>
    /// Builds the record for the first entry of a thread. Its trailing newlines are trimmed, and
    /// its own creation time is used for the date. One reply reference with a fresh id is added for
    /// every later thread entry, and each such id is stored in CommentThreadIds, which the caller
    /// must create first.
    /// </summary>
    internal ChildRecordSet CreateThreadedCommentRecord(Hashtable records, Comment comment)
    {
        ChildRecordSet commentRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301281129)], true);
        string text = comment.ThreadedComments[0].Notes;
        text = text.TrimEnd(new char[] { '\n' });
        int i;
        long replyId;
        CellRef noteGuid;
        CellValueNode textValue = FormulaRecordReader2.NewRecord((FileTarget)commentRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), text);
        commentRecord.Values.Add(textValue);
        DateTime epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        ChildRecordSet dateNode = ChartFactory.CreateDateNode((comment.ThreadedComments[0].CreatedTime - epoch).TotalSeconds, 2);
        commentRecord.Children.Add(dateNode);
        long authorId = 0L;
        CommentThreadBuilder builder = new CommentThreadBuilder();
        builder.TryGetParentId((ChartBook)records[StringTable.Get(-301281034)], comment.ThreadedComments[0], out authorId);
        ChildRecordSet authorNode = ChartFactory.CreateReference(authorId, 3);
        commentRecord.Children.Add(authorNode);
        // Starts at 1 because entry 0 is this record itself. A thread of three entries reserves
        // two ids, stored at CommentThreadIds indexes 0 and 1.
        for (i = 1; i < comment.ThreadList.Count; i++)
        {
            replyId = ++NumbersWorkbookSaver.nextId;
            commentRecord.Children.Add(ChartFactory.CreateReference(replyId, 4));
            CommentThreadIds.Add(replyId);
        }
        noteGuid = ChartFactory.NewGuidPair();
        ChildRecordSet guidNode = ChartFactory.CreateGuidNode(noteGuid.High, noteGuid.Low, 5);
        commentRecord.Children.Add(guidNode);
        commentRecord.Size = commentRecord.ComputeSize();
        return commentRecord;
    }

    /// <summary>
    /// Builds the record for a single reply, in the same way as the first-entry record but without
    /// reply references.
    /// </summary>
    internal ChildRecordSet CreateThreadRecord(Hashtable records, ThreadedComment threadedComment)
    {
        ChildRecordSet threadRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301281129)], true);
        string text = threadedComment.Notes;
        text = text.TrimEnd(new char[] { '\n' });
        CellRef noteGuid;
        CellValueNode textValue = FormulaRecordReader2.NewRecord((FileTarget)threadRecord.Descriptor.FieldTargets[1], new ParseToken(1, FormatCode.LengthDelimited), text);
        threadRecord.Values.Add(textValue);
        DateTime epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        ChildRecordSet dateNode = ChartFactory.CreateDateNode((threadedComment.CreatedTime - epoch).TotalSeconds, 2);
        threadRecord.Children.Add(dateNode);
        long authorId = 0L;
        CommentThreadBuilder builder = new CommentThreadBuilder();
        builder.TryGetParentId((ChartBook)records[StringTable.Get(-301281034)], threadedComment, out authorId);
        ChildRecordSet authorNode = ChartFactory.CreateReference(authorId, 3);
        threadRecord.Children.Add(authorNode);
        noteGuid = ChartFactory.NewGuidPair();
        ChildRecordSet guidNode = ChartFactory.CreateGuidNode(noteGuid.High, noteGuid.Low, 5);
        threadRecord.Children.Add(guidNode);
        threadRecord.Size = threadRecord.ComputeSize();
        return threadRecord;
    }

    /// <summary>
    /// Writes a cell's comment in three committed steps. First it ensures the author entries exist
    /// in the persons record. Next it links that author to the sheet's comment entry in the
    /// relations record. Finally it adds an indexed named node, the archives and the comment
    /// records to the sheet's comment book.
    /// </summary>
    internal void WriteCellComment(Hashtable records, Cell cell, int sheetIndex, int localRef)
    {
        Comment comment = cell.Comment;
        ChartBook target;
        ChildRecordSet record;
        ChartBook persons;
        int i;
        long authorId = 0L;
        persons = (ChartBook)records[StringTable.Get(-301281034)];
        CommentThreadBuilder builder = new CommentThreadBuilder();
        ChildRecordSet relationNode;
        // For a thread, every entry's author is looked up or added. After the loop, authorId holds
        // the last entry's author, and that id is the one linked below.
        if (comment.IsThreadedComment)
        {
            if (comment.IsThreadedComment)
            {
                foreach (ThreadedComment threadedComment in comment.ThreadList)
                {
                    if (!builder.TryGetParentId(persons, threadedComment, out authorId))
                    {
                        authorId = builder.AddCommentEntry(persons, threadedComment);
                    }
                }
            }
        }
        else if (!builder.TryGetParentId(persons, comment, out authorId))
        {
            authorId = builder.AddCommentEntry(persons, comment);
        }
        ChartBook.Commit(persons);

        ChartBook relations = (ChartBook)records[StringTable.Get(-301281074)];
        ChildRecordSet relationsNode = (ChildRecordSet)relations.Parts[1].Root;
        bool found = false;
        foreach (ChildRecordSet entryNode in relationsNode.Children)
        {
            // Only the relations entry whose id equals this sheet's CommentIds value is changed.
            // If it already has a link to 904976 with this author, the outer loop stops. Otherwise
            // a flag node is added, plus a default node for threads.
            if (entryNode.Descriptor.Name == StringTable.Get(-301281227) && (long)entryNode.Values[0].Value == CommentIds[sheetIndex])
            {
                foreach (ChildRecordSet linkNode in entryNode.Children)
                {
                    if ((long)linkNode.Values[0].Value == 904976L && (long)linkNode.Values[1].Value == authorId)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
                relationNode = EntryBuilder.CreateFlagNode(StringTable.Get(-301281252), 904976L, authorId, false);
                entryNode.Children.Add(relationNode);
                if (comment.IsThreadedComment)
                {
                    relationNode = EntryBuilder.CreateDefaultNode();
                    entryNode.Children.Add(relationNode);
                }
                entryNode.Size = entryNode.ComputeSize();
            }
        }
        ChartBook.Commit(relations);

        target = null;
        long recordId, sheetKey;
        // Sheet 0 uses a fixed key. Other sheets build the key from a prefix, the formatted
        // CommentIds value and a suffix, so that book must already be present in records.
        if (sheetIndex == 0)
        {
            target = (ChartBook)records[StringTable.Get(-301281161)];
        }
        else
        {
            sheetKey = CommentIds[sheetIndex];
            target = (ChartBook)records[StringTable.Get(-301281193) + NumberFormatter.Format(sheetKey) + StringTable.Get(-301280846)];
        }
        // The new record id ties together the named node (which stores localRef and field 10), the
        // archive registered with type 3056, and the comment record inserted after it.
        recordId = ++NumbersWorkbookSaver.nextId;
        ChildRecordSet infoNode = ChartFactory.CreateNamedNode(StringTable.Get(-301278505), localRef, recordId, 10);
        ChartBook.InsertRecord(target, StringTable.Get(-301278667), StringTable.Get(-301278667), infoNode, -1);
        ChartFactory.AddArchive(target, recordId, 3056, StringTable.Get(-301278418));
        record = null;
        long replyId;
        if (comment.IsThreadedComment)
        {
            // Recreated before the first-entry record is built, because that builder fills it with
            // the reply ids that the loop below reads back by index i-1.
            CommentThreadIds = new BitFlagSet(8);
            record = CreateThreadedCommentRecord(records, comment);
            ChartBook.InsertRecord(target, new ChartBook(record));
            for (i = 1; i < comment.ThreadList.Count; i++)
            {
                replyId = CommentThreadIds[i - 1];
                ChartFactory.AddArchive(target, replyId, 3056, StringTable.Get(-301278418));
                record = this.CreateThreadRecord(records, comment.ThreadedComments[i]);
                ChartBook.InsertRecord(target, new ChartBook(record));
            }
        }
        else
        {
            record = this.CreateCommentRecord(records, comment);
            ChartBook.InsertRecord(target, new ChartBook(record));
        }
        ChartBook.Commit(target);
    }

    /// <summary>
    /// Writes a cell's four borders into the first matching sheet book. Merged cells other than the
    /// top-left one return at once, so each merged range is handled once through its top-left cell.
    /// The bottom-right cell then adds the far-side borders for kinds 5 and 7.
    /// </summary>
    internal void WriteCellBorders(Hashtable records, Cell cell, int sheetIndex)
    {
        ChartBook book;
        ChildRecordSet sheetNode;
        BorderCollection borders;
        ChildRecordSet childNode;
        Range mergedRange;
        int position, i;
        bool isFirst = false;
        mergedRange = cell.GetMergedRange();
        if (mergedRange != null)
        {
            isFirst = cell.Row == mergedRange.FirstRow && cell.Column == mergedRange.FirstColumn;
            if (!isFirst)
            {
                return;
            }
        }
        Cell lastCell;
        bool hasColumnStart, hasColumnEnd, hasRowStart, hasRowEnd;
        ChartBook columnStartBook, columnEndBook, rowStartBook, rowEndBook;
        BorderCollection lastBorders;
        Style cellStyle = cell.GetStyle();
        foreach (string key in records.Keys)
        {
            if (key.Contains(StringTable.Get(-301277871)))
            {
                book = (ChartBook)records[key];
                sheetNode = (ChildRecordSet)ChartBook.FindRecord(book, StringTable.Get(-301278921), sheetIndex, out position);
                borders = cellStyle.Borders;
                hasColumnStart = false;
                hasColumnEnd = false;
                hasRowStart = false;
                hasRowEnd = false;
                // Children of kinds 4 and 5 reference column border records, and kinds 6 and 7
                // reference row border records. When a referenced record's position matches the
                // cell, the edge is added to that existing record and the matching flag is set.
                for (i = 0; i < sheetNode.Children.Count; i++)
                {
                    childNode = (ChildRecordSet)sheetNode.Children[i];
                    if (childNode.Token.Kind == 4)
                    {
                        long recordId = (long)childNode.Values[0].Value;
                        columnStartBook = ChartBook.FindRecord(book, StringTable.Get(-301279014), recordId).Container;
                        if (cell.Column == (uint)columnStartBook.Root.Values[0].Value)
                        {
                            ChildRecordSet edgeNode = this.CreateBorderEdge(cell, borders.Items[3], sheetIndex, true);
                            columnStartBook.Root.Children.Add(edgeNode);
                            hasColumnStart = true;
                        }
                    }
                    else if (childNode.Token.Kind == 5)
                    {
                        long recordId = (long)childNode.Values[0].Value;
                        columnEndBook = ChartBook.FindRecord(book, StringTable.Get(-301279014), recordId).Container;
                        if (cell.Column == (uint)columnEndBook.Root.Values[0].Value)
                        {
                            ChildRecordSet edgeNode = this.CreateBorderEdge(cell, borders.Items[4], sheetIndex, true);
                            columnEndBook.Root.Children.Add(edgeNode);
                            hasColumnEnd = true;
                        }
                    }
                    else if (childNode.Token.Kind == 6)
                    {
                        long recordId = (long)childNode.Values[0].Value;
                        rowStartBook = ChartBook.FindRecord(book, StringTable.Get(-301279014), recordId).Container;
                        if (cell.Row == (uint)rowStartBook.Root.Values[0].Value)
                        {
                            ChildRecordSet edgeNode = this.CreateBorderEdge(cell, borders.Items[5], sheetIndex, false);
                            rowStartBook.Root.Children.Add(edgeNode);
                            hasRowStart = true;
                        }
                    }
                    else if (childNode.Token.Kind == 7)
                    {
                        long recordId = (long)childNode.Values[0].Value;
                        rowEndBook = ChartBook.FindRecord(book, StringTable.Get(-301279014), recordId).Container;
                        if (cell.Row == (uint)rowEndBook.Root.Values[0].Value)
                        {
                            ChildRecordSet edgeNode = this.CreateBorderEdge(cell, borders.Items[0], sheetIndex, false);
                            rowEndBook.Root.Children.Add(edgeNode);
                            hasRowEnd = true;
                        }
                    }
                }
                // Any side that found no existing record gets a new archive under the same field
                // number. Sides with no line style are skipped inside AppendBorderArchive.
                if (!hasColumnStart)
                {
                    this.AppendBorderArchive(sheetNode, borders.Items[3], 4, book, position, StringTable.Get(-301278418), cell, sheetIndex, true);
                }
                if (!hasColumnEnd)
                {
                    this.AppendBorderArchive(sheetNode, borders.Items[4], 5, book, position, StringTable.Get(-301278418), cell, sheetIndex, true);
                }
                if (!hasRowStart)
                {
                    this.AppendBorderArchive(sheetNode, borders.Items[5], 6, book, position, StringTable.Get(-301278418), cell, sheetIndex, false);
                }
                if (!hasRowEnd)
                {
                    this.AppendBorderArchive(sheetNode, borders.Items[0], 7, book, position, StringTable.Get(-301278418), cell, sheetIndex, false);
                }
                // For a merge, the bottom-right cell's borders at Items[4] and Items[0] are also
                // written under kinds 5 and 7. Their edges start at the merge's first row or
                // column.
                if (isFirst)
                {
                    lastCell = cell.Worksheet.Cells[mergedRange.GetLastRow(), mergedRange.GetLastColumn()];
                    lastBorders = lastCell.GetStyle().Borders;
                    this.AppendBorderArchive(sheetNode, lastBorders.Items[4], 5, book, position, StringTable.Get(-301278418), lastCell, sheetIndex, true);
                    this.AppendBorderArchive(sheetNode, lastBorders.Items[0], 7, book, position, StringTable.Get(-301278418), lastCell, sheetIndex, false);
                }
                ChartBook.Commit(book);
                return;
            }
        }
    }

    /// <summary>
    /// Returns an empty record with the same descriptor as CreateSizedRecord, carrying no values
    /// and no children.
    /// </summary>
    internal ChildRecordSet CreateEmptyContainer()
    {
        return new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Descriptors[StringTable.Get(-301278921)]);
    }
}
