/// <summary>
/// Keeps entry counts and formula records in a Hashtable of ChartBook objects, and turns formula
/// token data into formula text. Methods that change a book find the first entry whose key contains
/// a fixed prefix followed by an id from SheetLayoutBuilder's arrays. They then add or update an
/// entry and call ChartBook.aicp on that book. EvaluateCellText and ParseSeriesFormula each build a
/// new FormulaRuleBuilder into the shared formulaParser field and render through it. When the
/// formula is a reference to another cell, both use FindCellValue to fetch that cell's formula
/// data.
/// </summary>
internal sealed class FormulaCellResolver {
    /// <summary>
    /// Replaced on every call to EvaluateCellText or ParseSeriesFormula, so it only reflects the
    /// most recent render.
    /// </summary>
    internal FormulaRuleBuilder formulaParser;
    public FormulaCellResolver() {
    }
    /// <summary>
    /// Finds the first record under the fixed key whose first value equals entryId, adds one to its
    /// second value and stops; for example, values [7, 3] with entryId 7 become [7, 4]. If nothing
    /// matches, no record changes, but aicp still runs.
    /// </summary>
    internal static void IncrementEntry(ChartBook book, int entryId) {
        foreach (ChildRecordSet record in ChartBook.aici(book, StringTable.xjd(-301278667)).avvy) {
            // A uint compared with an int is widened to long on both sides, so a negative entryId
            // never matches any record.
            if ((uint)((CellValueNode)record.avvx[0]).amsn == entryId) {
                ((CellValueNode)record.avvx[1]).amsn = (uint)((CellValueNode)record.avvx[1]).amsn + 1u;
                // The stored size is recomputed after the value changes so that bcoc matches the
                // record's new content.
                record.bcoc = record.ComputeSize();
                break;
            }
        }
        ChartBook.aicp(book);
    }
    /// <summary>
    /// Inserts a new entry built by ChartFactory.mws for entryId under the same fixed key, passing
    /// -1 as the last argument, and assigns no id.
    /// </summary>
    internal static void AddEntry(ChartBook book, int entryId) {
        ChildRecordSet entry = ChartFactory.mws(StringTable.xjd(-301278505), entryId);
        ChartBook.aici(book, StringTable.xjd(-301278667), StringTable.xjd(-301278667), entry, -1);
        ChartBook.aicp(book);
    }
    /// <summary>
    /// Same as AddEntry, but first takes a new id from the static NumbersWorkbookSaver.nextId
    /// counter and stores it in the entry. The id is returned so the caller can refer back to the
    /// entry.
    /// </summary>
    internal long AddEntryWithId(ChartBook book, int entryId) {
        // Pre-increment means a counter at 0 hands out 1 first, and 0 is never returned.
        long id = ++NumbersWorkbookSaver.nextId;
        ChildRecordSet entry = ChartFactory.mws(StringTable.xjd(-301278505), entryId, id, 4);
        ChartBook.aici(book, StringTable.xjd(-301278667), StringTable.xjd(-301278667), entry, -1);
        ChartBook.aicp(book);
        return id;
    }
    /// <summary>
    /// Picks the id from MergeIds when merged is true, otherwise from ColumnIds, both at the same
    /// index. It then increments entryId's count in the first book whose key contains the prefix
    /// plus that id.
    /// </summary>
    internal void UpdateCachedEntry(System.Collections.Hashtable books, Aspose.Cells.Cell cell, int index, int entryId, bool merged) {
        long id;
        if (merged) {
            id = SheetLayoutBuilder.MergeIds[index];
        } else {
            id = SheetLayoutBuilder.ColumnIds[index];
        }
        System.Collections.IDictionaryEnumerator enumerator = books.GetEnumerator();
        while (enumerator.MoveNext()) {
            // Matching is by substring. Hashtable enumeration order is not defined, so when
            // several keys contain the text, the one found first is the one updated.
            if (((string)enumerator.Key).Contains(StringTable.xjd(-301281193) + id.ToString())) {
                IncrementEntry((ChartBook)enumerator.Value, entryId);
                // Only one book is updated; if no key matches, the method does nothing.
                return;
            }
        }
    }
    /// <summary>
    /// Returns the cell at row and column only when it exists, holds a formula and passes srt(); in
    /// every other case it returns null.
    /// </summary>
    internal static ArrayFormulaTarget FindCellValue(Aspose.Cells.Cells cells, int row, int column) {
        TreeNode rowNode = cells.Rows.chom.vyf(row);
        if (rowNode == null) {
            return null;
        }
        // A negative position means the row has no cell in that column.
        int position = rowNode.oni(column);
        if (position < 0) {
            return null;
        }
        if (rowNode.GetColumn(position) != ValueKind5.Formula) {
            return null;
        }
        FormulaCell formulaCell = (FormulaCell)rowNode.GetItem(position);
        if (!formulaCell.srt()) {
            return null;
        }
        return (ArrayFormulaTarget)formulaCell;
    }
    /// <summary>
    /// Adds an entry with a new id to the book matched by the merge id at index. It builds a
    /// formula record for the formula text with six sections (kinds 5, 6, 7, 14, 24 and 28) and
    /// attaches the record to that book. It then links the new id to the merge id in the document
    /// book.
    /// </summary>
    internal void BuildSheetEntry(System.Collections.Hashtable books, string formula, int index, int entryId) {
        ChildRecordSet child;
        CellValueNode firstValue;
        ChildRecordSet formulaRecord;
        ChartBook book;
        ChildRecordSet section5, section6;
        CellValueNode secondValue, thirdValue;
        ChildRecordSet section7, section14, section24, section28;
        ChartBook documentBook;
        System.Collections.IDictionaryEnumerator enumerator;
        long newId;
        long mergeId = SheetLayoutBuilder.MergeIds[index];
        book = null;
        enumerator = books.GetEnumerator();
        // Stays 0 when no key matches, and that 0 is what gets passed to the later calls.
        newId = 0L;
        while (enumerator.MoveNext()) {
            if (((string)enumerator.Key).Contains(StringTable.xjd(-301281193) + mergeId.ToString())) {
                book = (ChartBook)enumerator.Value;
                newId = AddEntryWithId(book, entryId);
                break;
            }
        }
        ChartFactory.mwt(book, newId, 2001, StringTable.xjd(-301278418));
        formulaRecord = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279554)], true);
        // Exactly one leading character is dropped when the formula starts with the looked-up
        // string.
        string text = formula.StartsWith(StringTable.xjd(-301352423)) ? formula.Substring(1) : formula;
        CellValueNode textValue = FormulaRecordReader2.NewRecord((FileTarget)formulaRecord.avvv.biby[3], new ParseToken(3, FormatCode.String), text);
        formulaRecord.avvx.Add(textValue);
        formulaRecord.avvy.Add(ChartFactory.mwt(904980L, 2));
        // Each section holds one child record: the child's values are added, its Kind is set to 1
        // and it is sized before it goes into the section. The section is sized only after the
        // child is in place.
        section5 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        child.avvy.Add(ChartFactory.mwt(903820L, 2));
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section5.avvy.Add(child);
        section5.avvw.Kind = 5;
        section5.bcoc = section5.ComputeSize();
        formulaRecord.avvy.Add(section5);
        // Sections of this shape hold a child with three UInt32 values, all 0, and no nested
        // record.
        section6 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        secondValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[2], new ParseToken(2, FormatCode.UInt32), 0u);
        child.avvx.Add(secondValue);
        thirdValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[3], new ParseToken(3, FormatCode.UInt32), 0u);
        child.avvx.Add(thirdValue);
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section6.avvy.Add(child);
        section6.avvw.Kind = 6;
        section6.bcoc = section6.ComputeSize();
        formulaRecord.avvy.Add(section6);
        section7 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        child.avvy.Add(ChartFactory.mwt(903815L, 2));
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section7.avvy.Add(child);
        section7.avvw.Kind = 7;
        section7.bcoc = section7.ComputeSize();
        formulaRecord.avvy.Add(section7);
        section14 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        secondValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[2], new ParseToken(2, FormatCode.UInt32), 0u);
        child.avvx.Add(secondValue);
        thirdValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[3], new ParseToken(3, FormatCode.UInt32), 0u);
        child.avvx.Add(thirdValue);
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section14.avvy.Add(child);
        section14.avvw.Kind = 14;
        section14.bcoc = section14.ComputeSize();
        formulaRecord.avvy.Add(section14);
        section24 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        secondValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[2], new ParseToken(2, FormatCode.UInt32), 0u);
        child.avvx.Add(secondValue);
        thirdValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[3], new ParseToken(3, FormatCode.UInt32), 0u);
        child.avvx.Add(thirdValue);
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section24.avvy.Add(child);
        section24.avvw.Kind = 24;
        section24.bcoc = section24.ComputeSize();
        formulaRecord.avvy.Add(section24);
        section28 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
        child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
        firstValue = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, FormatCode.UInt32), 0u);
        child.avvx.Add(firstValue);
        child.avvw.Kind = 1;
        child.bcoc = child.ComputeSize();
        section28.avvy.Add(child);
        section28.avvw.Kind = 28;
        section28.bcoc = section28.ComputeSize();
        formulaRecord.avvy.Add(section28);
        // The finished record goes to the book wrapped in a new ChartBook, and aicp then runs on
        // that book.
        ChartBook.aici(book, new ChartBook(formulaRecord));
        ChartBook.aicp(book);
        // The document book is looked up by a fixed key rather than by id. The node created from
        // newId is inserted there, with mergeId passed along.
        documentBook = (ChartBook)books[StringTable.xjd(-301281074)];
        EntryBuilder builder = new EntryBuilder();
        ChildNode node = builder.CreateCellNode(newId);
        ChartBook.aici(documentBook, StringTable.xjd(-301279984), mergeId, node, StringTable.xjd(-301323640));
        ChartBook.aicp(documentBook);
    }
    /// <summary>
    /// Adds an entry to the book matched by the column id at index and renders the cell's formula
    /// through a new parser. Plain formulas come back as their full text, or null when the text is
    /// empty. A formula whose first token is 1 or 2 refers to another cell: a missing target gives
    /// an empty string, and token 2 gives null.
    /// </summary>
    internal string EvaluateCellText(System.Collections.Hashtable books, Aspose.Cells.Cell cell, int index, int entryId) {
        System.Text.StringBuilder text;
        ArrayFormulaTarget target;
        FormulaTokenReader reader;
        FormulaCell formulaCell;
        ChartBook book = null;
        System.Collections.IDictionaryEnumerator enumerator = books.GetEnumerator();
        while (enumerator.MoveNext()) {
            if (((string)enumerator.Key).Contains(StringTable.xjd(-301281193) + SheetLayoutBuilder.ColumnIds[index].ToString())) {
                book = (ChartBook)enumerator.Value;
                AddEntry(book, entryId);
                break;
            }
        }
        // The parser gets this resolver through adro, along with the cell's own avdb and avdc
        // values set below.
        formulaParser = new FormulaRuleBuilder(book, cell.Worksheet.Workbook, cell.Worksheet, cell, CellFlags2.None, false, Aspose.Cells.FileFormatType.Unknown, !cell.Worksheet.Workbook.cisy(), entryId);
        formulaCell = (FormulaCell)cell.cbju.bwae;
        formulaParser.adrq = formulaCell.avdb;
        formulaParser.adrr = formulaCell.avdc;
        formulaParser.adro = this;
        reader = formulaParser.pfn(formulaCell.avcy, 0, -1);
        byte token = reader.PeekToken();
        // && binds tighter than ||, so this reads as: names were resolved, or the token is neither
        // 1 nor 2.
        if (reader.GetResolveNames() || token != 1 && token != 2) {
            text = new System.Text.StringBuilder(formulaCell.avcy.Length);
            formulaParser.pfn(text);
            if (text.Length == 0) {
                return null;
            }
            return text.ToString();
        }
        // Steps past the token byte so that the reads below return the target's row and then its
        // column.
        reader.AdvanceTokenBy(1);
        ArrayFormula arrayFormula;
        int row = reader.ReadCount();
        int column = reader.ReadFlags();
        target = FindCellValue(formulaParser.worksheet.Cells, row, column);
        if (target == null) {
            return string.Empty;
        }
        if (token == 1) {
            // Token 1 needs srs() to be true before the target is cast to ArrayFormula; if it is
            // false, an empty string comes back.
            if (!target.srs()) {
                return string.Empty;
            }
            arrayFormula = (ArrayFormula)target;
            if (arrayFormula.GetData() == null) {
                return string.Empty;
            }
            text = new System.Text.StringBuilder(arrayFormula.GetData().Length);
            formulaParser.pfn(arrayFormula.GetData(), 0, -1);
            // When avdf() is true, the target's own avdb and avdc are rendered. Otherwise adrs is
            // on only for this render and is reset, so later renders through the same parser are
            // not affected.
            if (target.avdf()) {
                formulaParser.adrq = target.avdb;
                formulaParser.adrr = target.avdc;
                formulaParser.pfn(text);
            } else {
                formulaParser.adrs = true;
                formulaParser.pfn(text);
                formulaParser.adrs = false;
            }
            if (text.Length == 0) {
                return null;
            }
            // Drops the first character: text of length 5 gives its last 4 characters.
            return text.ToString(1, text.Length - 1);
        }
        // Reached only for token 2 with an existing target, which yields null.
        return null;
    }
    /// <summary>
    /// Follows the same flow as EvaluateCellText, but on raw formula data for a chart series, and
    /// adds no book entry. The parser is built with the chart, byRow and flag instead of a cell.
    /// </summary>
    internal string ParseSeriesFormula(Aspose.Cells.Charts.Chart chart, ChartBook book, Aspose.Cells.Worksheet sheet, int index, byte[] data, bool flag) {
        System.Text.StringBuilder text;
        ArrayFormulaTarget target;
        FormulaTokenReader reader;
        byte token;
        ArrayFormula arrayFormula;
        bool byRow = false;
        // byRow is true only when the chart plots by row; every other PlotBy value leaves it
        // false.
        if (chart.PlotBy == Aspose.Cells.Charts.PlotDataByType.Row) {
            byRow = true;
        }
        formulaParser = new FormulaRuleBuilder(book, sheet.Workbook, sheet, CellFlags2.None, false, Aspose.Cells.FileFormatType.Unknown, !sheet.Workbook.cisy(), chart, byRow, flag);
        reader = formulaParser.pfn(data, 0, -1);
        token = reader.PeekToken();
        if (reader.GetResolveNames() || token != 1 && token != 2) {
            text = new System.Text.StringBuilder(data.Length);
            formulaParser.pfn(text);
            if (text.Length == 0) {
                return null;
            }
            return text.ToString();
        }
        reader.AdvanceTokenBy(1);
        int row = reader.ReadCount();
        int column = reader.ReadFlags();
        // When the referenced cell is not a formula, or fails srt(), the series text is an empty
        // string.
        target = FindCellValue(formulaParser.worksheet.Cells, row, column);
        if (target == null) {
            return string.Empty;
        }
        if (token == 1) {
            if (!target.srs()) {
                return string.Empty;
            }
            arrayFormula = (ArrayFormula)target;
            if (arrayFormula.GetData() == null) {
                return string.Empty;
            }
            text = new System.Text.StringBuilder(arrayFormula.GetData().Length);
            formulaParser.pfn(arrayFormula.GetData(), 0, -1);
            if (target.avdf()) {
                formulaParser.adrq = target.avdb;
                formulaParser.adrr = target.avdc;
                formulaParser.pfn(text);
            } else {
                formulaParser.adrs = true;
                formulaParser.pfn(text);
                formulaParser.adrs = false;
            }
            if (text.Length == 0) {
                return null;
            }
            return text.ToString(1, text.Length - 1);
        }
        return null;
    }
}
