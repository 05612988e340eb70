/*
 * Evaluates the database worksheet functions (DSUM, DCOUNT, DGET, DAVERAGE and the rest) over a
 * database range whose first row names the fields and a criteria range whose first row names the
 * fields to test. ComputeDatabaseFunction builds one criteria row per criteria-range row, holding
 * for each field an array of CellAccumulator tests, then walks the data rows and passes the chosen
 * field's cell of each matching row to an aggregator from CreateAggregator. Tests within one
 * criteria row must all pass, and a data row matches when any criteria row passes. MatchesAnyRow,
 * MatchColumn and MatchBlankColumns do the matching, with AcceptsBlank deciding how a test treats
 * a skipped cell. MatchColumn and MatchBlankColumns clear per-row flags in a shared FlagSet2,
 * which must be reset to all true before each data row. When context.adrp.ciyf is set, the indices
 * of matching rows are handed to an ffa collector instead of being aggregated.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only static members, and the constructor is protected, so callers use
/// ComputeDatabaseFunction directly.
/// </summary>
abstract class DatabaseFunctions
{
    protected DatabaseFunctions()
    {
    }

    /// <summary>
    /// args[0] is the database reference, args[1] the field (a 1-based number or header text) and
    /// args[2] the criteria reference. The result is the first nqn() value met, ErrorValue.agsc for
    /// bad arguments, NullTypeMarker.NullRef when no aggregator exists for the code, or the
    /// aggregator's Take() result.
    /// </summary>
    public static FormulaValue2 ComputeDatabaseFunction(WorksheetFunctionCode functionCode, FormulaValue2[] args, EvalContext3 context)
    {
        Cursor2 cursor;
        int rowIndex;
        // The database argument is resolved first, and a resolved value for which nqn() holds is
        // returned as it is. Anything that is not a reference, or an area whose wts() is below 2,
        // gives agsc.
        FormulaValue2 value = ValueConverter2.ResolveChainBrent(args[0], context);
        if (value.nqn()) return value;
        if (value.nqj() != ValueKind4.Reference) return ErrorValue.agsc;
        CellRange database = ((ReferenceExpression)value).GetArea();
        if (database.wts() < 2) return ErrorValue.agsc;
        List<CellAccumulator[][]> criteriaRows;
        int position;
        bool matched;
        FlagSet2 rowFlags;
        CellAccumulator[][] rowCriteria;
        CellAccumulator[] cellCriteria;
        // Holds one name per wtr() of the database, indexed by the lpc() values the header cursor
        // reports. Every entry starts as the empty string, so a column with no header text can
        // never match a non-empty field name.
        string[] fieldNames = new string[database.wtr()];
        int nextColumn;
        IContentMutator aggregator;
        int lastColumn, fieldIndex, firstColumn;
        CellRange criteriaArea;
        int[] criteriaCounts;
        int matchedRow, usedColumns;
        int[] criteriaColumns;
        int[] nextSlot;
        int currentField, fieldColumn, column, columnIndex, headerIndex, tailIndex;
        FormulaValue2 criterionValue;
        ffa rowCollector;
        bool leading;
        int nameIndex, activeCount;
        bool collectRows;
        int trimIndex, cellColumn, trimIndex2, nameRow, trimColumn, lastUsedColumn, scanColumn;
        ArrayUtil.FillObjects(fieldNames, 0, fieldNames.Length, string.Empty);
        // The cursor covers only the first row of the database (wtb() to wtb(), wtc() to wth()),
        // which is read as the field names.
        cursor = ArrayOperandBase.CreateOperand(new ReferenceExpression(ValueKind6.Range, database.wsu(database.wtb(), database.wtc(), database.wtb(), database.wth())).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Range)), context);
        // While leading is true, position counts the columns visited back to back from 0. The
        // first time lpc() jumps past position, the text from pcs() fills every entry from
        // position to the end. Cells visited after that then overwrite their own entries. For
        // example, if cells 0 and 1 are visited and then 4, position is 2 at the jump, entries 2
        // through the end take the pcs() text, and entry 4 then gets its own header.
        leading = true;
        position = 0;
        cursor.lpd();
        while (cursor.lpe())
        {
            if (leading)
            {
                if (cursor.lpc() > position)
                {
                    leading = false;
                    StringValue2 fillName = cursor.pcs().nqk(context);
                    if (fillName != null && !fillName.bzie())
                    {
                        ArrayUtil.FillObjects(fieldNames, position, fieldNames.Length, fillName.bzic());
                    }
                }
                else
                {
                    position++;
                }
            }

            // Each visited header cell with non-empty text names its own column, and this
            // overrides the fill from the gap.
            StringValue2 name = cursor.pcp().nqk(context);
            if (name != null && !name.bzie())
            {
                fieldNames[cursor.lpc()] = name.bzic();
            }
        }

        ((ArgumentBase)cursor).moa(true);
        // -1 marks "no field found". Any value left outside 0..fieldNames.Length-1 is rejected
        // below.
        fieldIndex = -1;
        // A numeric field is 1-based, and the int cast truncates it: 3 selects index 2, and 2.9
        // selects index 1. A value for which nqk() holds is skipped, which leaves fieldIndex at
        // -1.
        value = args[1].nql(context);
        if (value.nqm())
        {
            fieldIndex = (int)((NumberValue)value).aiuj() - 1;
        }
        else if (!value.nqk())
        {
            // Text is compared with each field name through StringHelper.bfha, and the first
            // matching column wins, so duplicate headers resolve to the leftmost one.
            StringValue2 fieldName = value.nqk(context);
            if (fieldName != null)
            {
                string fieldText = fieldName.bzic();
                for (nameRow = 0; nameRow < fieldNames.Length; nameRow++)
                {
                    if (StringHelper.bfha(fieldNames[nameRow], fieldText))
                    {
                        fieldIndex = nameRow;
                        break;
                    }
                }
            }
        }

        // This covers field numbers of 0 or less, numbers past the last column, and text that
        // names no header. For example, a field of 0 gives -1 and therefore agsc.
        if (fieldIndex < 0 || fieldIndex >= fieldNames.Length)
        {
            return ErrorValue.agsc;
        }

        // The criteria argument goes through the same checks as the database: nqn() values are
        // returned, and a non-reference or an area with wts() below 2 gives agsc.
        value = ValueConverter2.ResolveChainBrent(args[2], context);
        if (value.nqn()) return value;
        if (value.nqj() != ValueKind4.Reference) return ErrorValue.agsc;
        criteriaArea = ((ReferenceExpression)value).GetArea();
        if (criteriaArea.wts() < 2) return ErrorValue.agsc;
        cursor = new ReferenceExpression(ValueKind6.Range, criteriaArea.wsu(criteriaArea.wtb(), criteriaArea.wtc(), criteriaArea.wtb(), criteriaArea.wth())).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Range));
        // criteriaColumns maps each criteria-area column to a database field index, with -1 for
        // columns whose header names no field. Cells in those -1 columns are later read as
        // true/false conditions. criteriaCounts counts how many criteria columns map to each
        // field, and it sizes the per-field test arrays.
        criteriaColumns = new int[criteriaArea.wtr()];
        criteriaCounts = new int[fieldNames.Length];
        ArrayUtil.FillInts(criteriaColumns, 0, criteriaColumns.Length, -1);
        leading = true;
        position = 0;
        // currentField is set only at the first gap in the criteria header, or at the trailing
        // fill after the loop. It is not updated by ordinary header cells.
        currentField = -1;
        cursor.lpd();
        while (cursor.lpe())
        {
            if (leading)
            {
                // The first time lpc() jumps past position, the pcs() text is matched to a field,
                // and every skipped column from position up to the current column is assigned to
                // that field. For example, visiting column 0 and then 3 leaves position at 1. If
                // the pcs() text matches field j, columns 1 and 2 map to j, criteriaCounts[j]
                // grows by 2, and position becomes 4.
                if (cursor.lpc() > position)
                {
                    leading = false;
                    StringValue2 fillHeader = cursor.pcs().nqk(context);
                    if (fillHeader != null && !fillHeader.bzie())
                    {
                        string fillText = fillHeader.bzic();
                        for (headerIndex = 0; headerIndex < fieldNames.Length; headerIndex++)
                        {
                            if (StringHelper.bfha(fillText, fieldNames[headerIndex]))
                            {
                                currentField = headerIndex;
                                // headerIndex is reused here to hold the current column. The break
                                // right after it keeps this from disturbing the name search.
                                headerIndex = cursor.lpc();
                                criteriaCounts[currentField] += headerIndex - position;
                                for (; position < headerIndex; position++)
                                {
                                    criteriaColumns[position] = currentField;
                                }

                                position++;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    position++;
                }
            }
            else if (currentField > -1)
            {
                if (cursor.lpc() > position)
                {
                    column = cursor.lpc();
                    criteriaCounts[currentField] += column - position;
                    for (; position < column; position++)
                    {
                        criteriaColumns[position] = currentField;
                    }

                    position++;
                }
            }

            // A visited criteria header cell with text maps its own column to the first field name
            // it matches, and adds one to that field's count. Text that matches no field leaves
            // the column at -1.
            StringValue2 header = cursor.pcp().nqk(context);
            if (header != null && !header.bzie())
            {
                string headerText = header.bzic();
                for (nameIndex = 0; nameIndex < fieldNames.Length; nameIndex++)
                {
                    if (StringHelper.bfha(headerText, fieldNames[nameIndex]))
                    {
                        criteriaColumns[cursor.lpc()] = nameIndex;
                        criteriaCounts[nameIndex]++;
                        break;
                    }
                }
            }
        }

        // When no gap was seen during the walk but the area extends past the last visited column
        // (position below moc()), the columns that follow take the field named by the pcs() text.
        if (leading)
        {
            if (position < cursor.moc())
            {
                StringValue2 tailHeader = cursor.pcs().nqk(context);
                if (tailHeader != null && !tailHeader.bzie())
                {
                    string tailText = tailHeader.bzic();
                    for (tailIndex = 0; tailIndex < fieldNames.Length; tailIndex++)
                    {
                        if (StringHelper.bfha(tailText, fieldNames[tailIndex]))
                        {
                            currentField = tailIndex;
                            tailIndex = cursor.moc();
                            criteriaCounts[currentField] += tailIndex - position;
                            for (; position < tailIndex; position++)
                            {
                                criteriaColumns[position] = currentField;
                            }

                            break;
                        }
                    }
                }
            }
        }

        ((ArgumentBase)cursor).moa(true);
        // From here the cursor walks the criteria rows below the header row. The lpb() values it
        // reports index rowFlags and criteriaRows.
        cursor = ArrayOperandBase.CreateOperand(new ReferenceExpression(ValueKind6.Range, criteriaArea.wsu(criteriaArea.wtb() + 1, criteriaArea.wtc(), criteriaArea.wtg(), criteriaArea.wth())).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Range)), context);
        // Starts with one flag per mob() row, all set to true. A flag is cleared when a condition
        // cell in that row is not true.
        rowFlags = FlagSet2.ajss(cursor.mob());
        rowFlags.ajsu(true);
        // Pre-filled with nulls so that each criteria row can be stored at its own lpb() index. A
        // row that keeps null has no usable tests.
        criteriaRows = new List<CellAccumulator[][]>(rowFlags.ajsv());
        for (int slot = 0; slot < rowFlags.ajsv(); slot++)
        {
            criteriaRows.Add(null);
        }

        rowCriteria = null;
        nextSlot = new int[fieldNames.Length];
        rowIndex = -1;
        lastColumn = fieldIndex;
        firstColumn = fieldIndex;
        CellValueFactory2 criteriaFactory = new CellValueFactory2();
        cursor.lpd();
        // Each criteria row gets an array with one slot per field. When the cursor moves to a new
        // row, the previous row is set back to null if it collected no tests, so it cannot count
        // as a match-everything row by mistake.
        while (cursor.lpe())
        {
            if (cursor.lpb() != rowIndex)
            {
                if (rowCriteria != null)
                {
                    if (IsEmptyRow(rowCriteria))
                    {
                        criteriaRows[rowIndex] = null;
                    }
                }

                rowIndex = cursor.lpb();
                rowCriteria = new CellAccumulator[fieldNames.Length][];
                criteriaRows[rowIndex] = rowCriteria;
            }
            // A cell in a column with no field must convert through uzr() to a true BoolValue.
            // Otherwise the whole criteria row is disabled: its flag is cleared and its criteria
            // are dropped, and later cells of the row are skipped through the rowCriteria null
            // check.
            if (criteriaColumns[cursor.lpc()] < 0)
            {
                value = cursor.pcp().nql(context);
                BoolValue flag = value.uzr(context);
                if (flag == null || !flag.IsTrue())
                {
                    rowFlags[rowIndex] = false;
                    rowCriteria = null;
                    criteriaRows[rowIndex] = null;
                }
            }
            else if (rowCriteria != null)
            {
                fieldColumn = criteriaColumns[cursor.lpc()];
                cellCriteria = rowCriteria[fieldColumn];
                if (cellCriteria == null)
                {
                    // The array is sized by criteriaCounts, so every criteria column mapped to
                    // this field has a slot. nextSlot[fieldColumn] is the next free slot in this
                    // row, and it is reset whenever a new array is made.
                    cellCriteria = new CellAccumulator[criteriaCounts[fieldColumn]];
                    rowCriteria[fieldColumn] = cellCriteria;
                    nextSlot[fieldColumn] = 0;
                }

                criterionValue = cursor.pcp().nql(context);
                // Cells for which nqk() holds add no test, so unused slots stay null. They are
                // trimmed away after all rows are read.
                if (!criterionValue.nqk())
                {
                    CellAccumulator item;
                    if (criterionValue.nql())
                    {
                        StringValue2 text = (StringValue2)criterionValue;
                        // Empty text becomes a CellCriteria of kind 11 around StringValue2.bzhp,
                        // without going through ParseCriteria.
                        if (text.bzie())
                        {
                            item = new CellCriteria(11, StringValue2.bzhp, 0, null);
                        }
                        else
                        {
                            string str = text.bzic();
                            char first = str[0];
                            // Text that does not start with '>', '<' or '=', and for which
                            // ValueConverter2.cbbs gives a value where nql() holds, gets the
                            // StringTable.xjd(-301358173) suffix appended before it is parsed.
                            // Text that starts with an operator is parsed as it is.
                            if (first != '>' && first != '<' && first != '=' && ValueConverter2.cbbs(str, context).nql())
                            {
                                criterionValue = new StringValue2(str + StringTable.xjd(-301358173));
                            }

                            item = WorksheetFunctions.ParseCriteria(criterionValue, context, criteriaFactory);
                        }
                    }
                    else
                    {
                        item = WorksheetFunctions.ParseCriteria(criterionValue, context, criteriaFactory);
                    }

                    cellCriteria[nextSlot[fieldColumn]++] = item;
                    // The span firstColumn..lastColumn starts at fieldIndex and widens to take in
                    // every field that has a test, so the target field always stays inside the
                    // span used to narrow the database later.
                    if (fieldColumn < firstColumn)
                    {
                        firstColumn = fieldColumn;
                    }
                    else if (fieldColumn > lastColumn)
                    {
                        lastColumn = fieldColumn;
                    }
                }
            }
        }

        ((ArgumentBase)cursor).moa(true);
        // The loop checks a row for emptiness only when the next row starts, so the last row is
        // checked here.
        if (rowCriteria != null)
        {
            if (IsEmptyRow(rowCriteria))
            {
                criteriaRows[rowIndex] = null;
            }
        }

        // The aggregator is built below even when noActiveRows is set, so that an empty result
        // still comes from Take().
        bool noActiveRows = !rowFlags.ajta();
        activeCount = 0;
        if (!noActiveRows)
        {
            // If any enabled criteria row has no tests, every data row satisfies that row.
            // criteriaRows is then set to null, which selects the branch that aggregates the whole
            // field column without testing anything.
            for (rowIndex = 0; rowIndex < rowFlags.ajsv(); rowIndex++)
            {
                if (rowFlags[rowIndex])
                {
                    if (criteriaRows[rowIndex] == null)
                    {
                        criteriaRows = null;
                        break;
                    }

                    activeCount++;
                }
            }
        }

        // From here on, database covers only the data rows, starting one row below the header.
        database = database.wsw(database.wtb() + 1, database.wtc(), database.wtg(), database.wth());
        aggregator = null;
        rowCollector = null;
        // In collect mode the ffa collector stands in for the aggregator, and only matching row
        // indices from lpb() are recorded, not values.
        collectRows = context.adrp.ciyf;
        if (collectRows)
        {
            rowCollector = new ffa();
            aggregator = rowCollector;
        }
        else
        {
            // The capacity is the smaller of wts() and 100. Of the aggregators built, only the one
            // for DSTDEV/DSTDEVP receives it.
            aggregator = CreateAggregator(functionCode, Math.Min(database.wts(), 100));
        }

        if (noActiveRows)
        {
            // A null aggregator here means the function code has no case in CreateAggregator.
            if (aggregator == null)
            {
                return NullTypeMarker.NullRef;
            }

            return aggregator.Take();
        }

        // These arrays are only needed while the criteria are being built.
        fieldNames = null;
        criteriaColumns = null;
        nextSlot = null;
        // No tests apply, so every cell of the single column at wtc() + fieldIndex goes through
        // aggregator.Replace. The first result for which nqn() holds ends the evaluation and is
        // returned.
        if (criteriaRows == null)
        {
            int fieldRow = database.wtc() + fieldIndex;
            database = database.wsw(database.wtb(), fieldRow, database.wtg(), fieldRow);
            cursor = new ReferenceExpression(ValueKind6.Range, database).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Range));
            aggregator.Apply(cursor, context);
            cursor.lpd();
            while (cursor.lpe())
            {
                if (collectRows)
                {
                    rowCollector.awia(cursor.lpb());
                    continue;
                }

                value = aggregator.Replace(cursor.pcp(), context);
                if (value != null)
                {
                    if (value.nqn())
                    {
                        ((ArgumentBase)cursor).moa(true);
                        return value;
                    }
                }
            }

            ((ArgumentBase)cursor).moa(true);
            return aggregator.Take();
        }

        // Disabled rows and rows without criteria are removed, so criteriaRows keeps only live
        // criteria rows. From here, its indexes no longer follow criteria-range rows, and rowFlags
        // is reset before each use.
        if (activeCount < rowFlags.ajsv())
        {
            List<CellAccumulator[][]> list = new List<CellAccumulator[][]>(activeCount);
            for (rowIndex = 0; rowIndex < rowFlags.ajsv(); rowIndex++)
            {
                if (rowFlags[rowIndex])
                {
                    if (criteriaRows[rowIndex] != null)
                    {
                        list.Add(criteriaRows[rowIndex]);
                    }
                }
            }

            criteriaRows = list;
        }

        // The database is narrowed to the columns between firstColumn and lastColumn, and
        // fieldIndex and each row's array are rebased to match. For example, with tests on fields
        // 2 and 4 and target field 3, the span is 2..4, fieldIndex becomes 1, and each row array
        // has 3 entries.
        if (firstColumn > database.wtc() || lastColumn < database.wth())
        {
            fieldIndex -= firstColumn;
            database = database.wsw(database.wtb(), database.wtc() + firstColumn, database.wtg(), database.wtc() + lastColumn);
            int num = lastColumn - firstColumn + 1;
            for (rowIndex = 0; rowIndex < criteriaRows.Count; rowIndex++)
            {
                rowCriteria = criteriaRows[rowIndex];
                CellAccumulator[][] array = new CellAccumulator[num][];
                for (trimColumn = firstColumn; trimColumn <= lastColumn; trimColumn++)
                {
                    cellCriteria = rowCriteria[trimColumn];
                    // A field whose slot 0 is empty has no tests and stays null in the new array.
                    // A longer array is cut at its first null slot, so every kept array holds only
                    // live tests.
                    if (cellCriteria == null || cellCriteria[0] == null)
                    {
                        continue;
                    }

                    if (cellCriteria.Length > 1)
                    {
                        for (trimIndex = 1; trimIndex < cellCriteria.Length; trimIndex++)
                        {
                            if (cellCriteria[trimIndex] == null)
                            {
                                CellAccumulator[] array2 = new CellAccumulator[trimIndex];
                                Array.Copy(cellCriteria, 0, array2, 0, trimIndex);
                                cellCriteria = array2;
                                break;
                            }
                        }
                    }

                    array[trimColumn - firstColumn] = cellCriteria;
                }

                criteriaRows[rowIndex] = array;
            }

            // criteriaCounts is rebased the same way, so criteriaCounts[c] still lines up with
            // column c of the narrowed database.
            int[] array3 = new int[num];
            Array.Copy(criteriaCounts, firstColumn, array3, 0, num);
            criteriaCounts = array3;
            lastColumn -= firstColumn;
            firstColumn = 0;
        }
        else
        {
            // When no narrowing happens, the same trimming is done in place. Fields without tests
            // are set to null so later null checks can skip them.
            for (rowIndex = 0; rowIndex < criteriaRows.Count; rowIndex++)
            {
                rowCriteria = criteriaRows[rowIndex];
                for (cellColumn = firstColumn; cellColumn <= lastColumn; cellColumn++)
                {
                    cellCriteria = rowCriteria[cellColumn];
                    if (cellCriteria != null && cellCriteria[0] != null)
                    {
                        if (cellCriteria.Length > 1)
                        {
                            for (trimIndex2 = 1; trimIndex2 < cellCriteria.Length; trimIndex2++)
                            {
                                if (cellCriteria[trimIndex2] == null)
                                {
                                    CellAccumulator[] array4 = new CellAccumulator[trimIndex2];
                                    Array.Copy(cellCriteria, 0, array4, 0, trimIndex2);
                                    rowCriteria[cellColumn] = array4;
                                    break;
                                }
                            }
                        }

                        continue;
                    }

                    rowCriteria[cellColumn] = null;
                }
            }
        }

        // An empty data area gives the aggregator's empty result straight away.
        cursor = ArrayOperandBase.CreateOperand(new ReferenceExpression(ValueKind6.Range, database).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Range)), context);
        cursor.lpd();
        if (!cursor.lpe())
        {
            ((ArgumentBase)cursor).moa(true);
            return aggregator.Take();
        }

        aggregator.Apply(cursor, context);
        // When the span is a single column, every remaining criteria row has a non-empty test
        // array at index 0. MatchesAnyRow relies on this, and the value tested is the same cell
        // that gets aggregated.
        if (firstColumn == lastColumn)
        {
            do
            {
                if (MatchesAnyRow(criteriaRows, cursor.pcp(), context))
                {
                    if (collectRows)
                    {
                        rowCollector.awia(cursor.lpb());
                        // In a do-while, continue jumps to the lpe() condition, so the cursor
                        // still moves on after a row index has been collected.
                        continue;
                    }

                    value = aggregator.Replace(cursor.pcp(), context);
                    if (value != null)
                    {
                        if (value.nqn())
                        {
                            ((ArgumentBase)cursor).moa(true);
                            return value;
                        }
                    }
                }
            }
            while (cursor.lpe());

            ((ArgumentBase)cursor).moa(true);
            return aggregator.Take();
        }

        // usedColumns counts, in addition to 2, each column from 1 to wtr()-2 that holds a test in
        // any criteria row. If twice that count exceeds wtr(), the cell-streaming path below is
        // taken when the cursor is a CellRangeBase.
        usedColumns = 2;
        for (lastUsedColumn = database.wtr() - 2; lastUsedColumn > 0; lastUsedColumn--)
        {
            for (rowIndex = 0; rowIndex < criteriaRows.Count; rowIndex++)
            {
                rowCriteria = criteriaRows[rowIndex];
                if (rowCriteria[lastUsedColumn] != null)
                {
                    usedColumns++;
                    break;
                }
            }
        }

        matched = true;
        matchedRow = -1;
        if ((usedColumns << 1) > database.wtr())
        {
            if (cursor is CellRangeBase)
            {
                // This path reads only the cells the cursor visits. A single skipped column is
                // tested as NullRef, wider gaps go through MatchBlankColumns, and a failed row
                // skips ahead with lpg(). value holds the field cell once that cell has been read,
                // and a row whose field cell is never visited is not aggregated.
                rowIndex = -1;
                nextColumn = 0;
                usedColumns = database.wtr();
                matched = false;
                value = null;
                matchedRow = -1;
                while (true)
                {
                    // A change of lpb() finishes the previous row: any columns after its last
                    // visited cell, up to wtr(), are checked as blanks. Only a row that still
                    // matches and has a captured value is collected or aggregated.
                    if (cursor.lpb() != rowIndex)
                    {
                        if (matched && value != null)
                        {
                            if (nextColumn < usedColumns)
                            {
                                if (usedColumns == nextColumn + 1)
                                {
                                    if (criteriaCounts[nextColumn] > 0)
                                    {
                                        matched = MatchColumn(criteriaRows, NullTypeMarker.NullRef, nextColumn, rowFlags, context) > 0;
                                    }
                                }
                                else
                                {
                                    matched = MatchBlankColumns(criteriaRows, nextColumn, usedColumns, rowFlags) > 0;
                                }
                            }

                            if (matched)
                            {
                                if (collectRows)
                                {
                                    if (matchedRow != -1)
                                    {
                                        rowCollector.awia(matchedRow);
                                    }
                                }
                                else
                                {
                                    value = aggregator.Replace(value, context);
                                    if (value != null)
                                    {
                                        if (value.nqn())
                                        {
                                            ((ArgumentBase)cursor).moa(true);
                                            return value;
                                        }
                                    }
                                }
                            }
                        }

                        rowIndex = cursor.lpb();
                        nextColumn = 0;
                        value = null;
                        matchedRow = -1;
                        // rowFlags must be reset for each data row, because the matchers clear
                        // flags as criteria rows fail.
                        rowFlags.ajsu(true);
                        matched = true;
                    }

                    column = cursor.lpc();
                    // The columns between the last visited cell and this one were not visited. One
                    // missed column is tested with NullRef only if it has tests, and a wider gap
                    // is checked through AcceptsBlank.
                    if (column > nextColumn)
                    {
                        if (column == nextColumn + 1)
                        {
                            if (criteriaCounts[nextColumn] > 0)
                            {
                                matched = MatchColumn(criteriaRows, NullTypeMarker.NullRef, nextColumn, rowFlags, context) > 0;
                            }
                        }
                        else
                        {
                            matched = MatchBlankColumns(criteriaRows, nextColumn, column, rowFlags) > 0;
                        }
                    }

                    nextColumn = column + 1;
                    if (matched)
                    {
                        // The field cell's value is kept for aggregation and tested like any other
                        // column. matchedRow records the row for collect mode.
                        if (column == fieldIndex)
                        {
                            value = cursor.pcp().nql(context);
                            matchedRow = cursor.lpb();
                            matched = MatchColumn(criteriaRows, value, column, rowFlags, context) > 0;
                        }
                        else if (column > fieldIndex && (value == null || value.nqk()))
                        {
                            matched = false;
                        }
                        else if (criteriaCounts[column] > 0)
                        {
                            matched = MatchColumn(criteriaRows, cursor.pcp().nql(context), column, rowFlags, context) > 0;
                        }
                    }

                    if (matched)
                    {
                        if (cursor.lpe())
                        {
                            continue;
                        }

                        break;
                    }

                    // A failed row jumps to the first column of the next row. When lpg() cannot
                    // move there, the walk ends, and matched is false, so the final block does
                    // nothing.
                    if (!cursor.lpg(rowIndex + 1, 0))
                    {
                        break;
                    }
                }

                // The last row has no following row change, so it is finished here with the same
                // trailing-blank check and aggregation.
                if (matched)
                {
                    if (value != null)
                    {
                        if (nextColumn < usedColumns)
                        {
                            if (usedColumns == nextColumn + 1)
                            {
                                if (criteriaCounts[nextColumn] > 0)
                                {
                                    matched = MatchColumn(criteriaRows, NullTypeMarker.NullRef, nextColumn, rowFlags, context) > 0;
                                }
                            }
                            else
                            {
                                matched = MatchBlankColumns(criteriaRows, nextColumn, usedColumns, rowFlags) > 0;
                            }
                        }

                        if (matched)
                        {
                            if (collectRows)
                            {
                                if (matchedRow != -1)
                                {
                                    rowCollector.awia(matchedRow);
                                }
                            }
                            else
                            {
                                value = aggregator.Replace(value, context);
                                if (value != null)
                                {
                                    if (value.nqn())
                                    {
                                        ((ArgumentBase)cursor).moa(true);
                                        return value;
                                    }
                                }
                            }
                        }
                    }
                }

                ((ArgumentBase)cursor).moa(true);
                return aggregator.Take();
            }
        }

        // When lastColumn equals fieldIndex, it is moved to the rightmost column with a test in
        // any criteria row, searching down from wtr()-1. If no such column exists, it keeps its
        // value.
        if (lastColumn == fieldIndex)
        {
            matched = false;
            for (scanColumn = database.wtr() - 1; scanColumn > -1; scanColumn--)
            {
                for (rowIndex = 0; rowIndex < criteriaRows.Count; rowIndex++)
                {
                    rowCriteria = criteriaRows[rowIndex];
                    if (rowCriteria[scanColumn] != null)
                    {
                        matched = true;
                        break;
                    }
                }

                if (matched)
                {
                    lastColumn = scanColumn;
                    break;
                }
            }
        }

        // lastColumn becomes an exclusive bound. Each data row is then read by index through loz()
        // rather than by streaming.
        lastColumn++;
        activeCount = database.wts();
        for (rowIndex = 0; rowIndex < activeCount; rowIndex++)
        {
            rowFlags.ajsu(true);
            matched = true;
            value = NullTypeMarker.NullRef;
            matchedRow = -1;
            for (columnIndex = 0; columnIndex < lastColumn; columnIndex++)
            {
                // Columns without tests are skipped, because MatchColumn would count every live
                // criteria row as passing them anyway.
                if (criteriaCounts[columnIndex] <= 0)
                {
                    continue;
                }

                // The field cell is converted with nql(). An nqk() value fails the row, just as a
                // value that no criteria row accepts does.
                if (columnIndex == fieldIndex)
                {
                    matchedRow = rowIndex;
                    value = cursor.loz(rowIndex, columnIndex).nql(context);
                    if (!value.nqk() && MatchColumn(criteriaRows, value, columnIndex, rowFlags, context) >= 1)
                    {
                        continue;
                    }

                    matched = false;
                    break;
                }

                // A result below 1 means every criteria row has now failed, so no later column can
                // bring the row back.
                if (MatchColumn(criteriaRows, cursor.loz(rowIndex, columnIndex).nql(context), columnIndex, rowFlags, context) < 1)
                {
                    matched = false;
                    break;
                }
            }

            if (!matched)
            {
                continue;
            }

            // When the field column was not tested, value is read straight from loz() without an
            // nql() conversion, and only a value for which nqk() is false is passed on.
            if (value.nqk())
            {
                matchedRow = rowIndex;
                value = cursor.loz(rowIndex, fieldIndex);
            }

            if (!value.nqk())
            {
                if (collectRows)
                {
                    if (matchedRow != -1)
                    {
                        rowCollector.awia(matchedRow);
                    }
                }
                else
                {
                    value = aggregator.Replace(value, context);
                    if (value != null)
                    {
                        if (value.nqn())
                        {
                            ((ArgumentBase)cursor).moa(true);
                            return value;
                        }
                    }
                }
            }
        }

        ((ArgumentBase)cursor).moa(true);
        return aggregator.Take();
    }

    /// <summary>
    /// Maps each database function code to a fresh aggregator. DSTDEV and DSTDEVP share the dpu
    /// aggregator, which is given the code itself, and any other code returns null.
    /// </summary>
    private static IContentMutator CreateAggregator(WorksheetFunctionCode functionCode, int capacity)
    {
        switch (functionCode)
        {
            case WorksheetFunctionCode.DCOUNT:
                return new RangeFilter(false, false);
            case WorksheetFunctionCode.DCOUNTA:
                return new RangeFilter(true, false);
            case WorksheetFunctionCode.DGET:
                return new keo();
            case WorksheetFunctionCode.DVAR:
                return new glo(false, false, false);
            case WorksheetFunctionCode.DVARP:
                return new glo(true, false, false);
            case WorksheetFunctionCode.DSTDEV:
            case WorksheetFunctionCode.DSTDEVP:
                return new dpu(capacity, functionCode, false);
            case WorksheetFunctionCode.DMAX:
                return new MaxAggregator(false, false);
            case WorksheetFunctionCode.DMIN:
                return new MinimumValueTracker(false, false);
            case WorksheetFunctionCode.DSUM:
                return new SumAggregator(false);
            case WorksheetFunctionCode.DAVERAGE:
                return new MeanAccumulator(false, false);
            case WorksheetFunctionCode.DPRODUCT:
                return new ScalarAccumulator(false);
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns true only when no field of the row holds a test in any slot. Such a row would
    /// otherwise count as "no criteria", and a non-empty but unused criteria row must not make
    /// every data row match.
    /// </summary>
    private static bool IsEmptyRow(CellAccumulator[][] rowCriteria)
    {
        for (int column = 0; column < rowCriteria.Length; column++)
        {
            CellAccumulator[] cellCriteria = rowCriteria[column];
            if (cellCriteria != null)
            {
                if (cellCriteria[0] != null)
                {
                    return false;
                }

                if (cellCriteria.Length > 1)
                {
                    for (int index = 1; index < cellCriteria.Length; index++)
                    {
                        if (cellCriteria[index] != null)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Reads only field index 0 of each criteria row, so it is used only when the span has been
    /// narrowed to one column. It returns true as soon as one criteria row has all its tests accept
    /// value; for example, the tests "&gt;5" and "&lt;10" accept 7 but not 12.
    /// </summary>
    private static bool MatchesAnyRow(List<CellAccumulator[][]> criteriaRows, FormulaValue2 value, EvalContext3 context)
    {
        CellAccumulator[] cellCriteria = criteriaRows[0][0];
        int index;
        int row, other;
        if (cellCriteria[0].rxf(value))
        {
            if (cellCriteria.Length > 1)
            {
                bool all = true;
                for (index = 1; index < cellCriteria.Length; index++)
                {
                    if (!cellCriteria[index].rxf(value))
                    {
                        all = false;
                        break;
                    }
                }

                if (all)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        if (criteriaRows.Count > 1)
        {
            for (row = 1; row < criteriaRows.Count; row++)
            {
                cellCriteria = criteriaRows[row][0];
                if (cellCriteria[0].rxf(value))
                {
                    if (cellCriteria.Length > 1)
                    {
                        bool all = true;
                        for (other = 1; other < cellCriteria.Length; other++)
                        {
                            if (!cellCriteria[other].rxf(value))
                            {
                                all = false;
                                break;
                            }
                        }

                        if (all)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Applies column `column` of every criteria row still flagged in rowFlags to value. A row
    /// whose tests do not all pass has its flag cleared. The result is the number of flagged rows
    /// still passing, and a row with no tests in the column counts as passing. For example, with
    /// three flagged rows where row 1 fails, the flag for row 1 is cleared and 2 is returned.
    /// rowFlags needs at least criteriaRows.Count entries.
    /// </summary>
    private static int MatchColumn(List<CellAccumulator[][]> criteriaRows, FormulaValue2 value, int column, FlagSet2 rowFlags, EvalContext3 context)
    {
        int count = 0;
        int row;
        CellAccumulator[][] rowCriteria;
        if (rowFlags[0])
        {
            count++;
            rowCriteria = criteriaRows[0];
            if (rowCriteria[column] != null)
            {
                CellAccumulator[] cellCriteria = rowCriteria[column];
                if (cellCriteria[0].rxf(value))
                {
                    if (cellCriteria.Length > 1)
                    {
                        for (int index = 1; index < cellCriteria.Length; index++)
                        {
                            if (!cellCriteria[index].rxf(value))
                            {
                                rowFlags[0] = false;
                                count--;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    rowFlags[0] = false;
                    count--;
                }
            }
        }

        if (criteriaRows.Count > 1)
        {
            for (row = 1; row < criteriaRows.Count; row++)
            {
                if (rowFlags[row])
                {
                    count++;
                    rowCriteria = criteriaRows[row];
                    if (rowCriteria[column] != null)
                    {
                        CellAccumulator[] cellCriteria = rowCriteria[column];
                        if (cellCriteria[0].rxf(value))
                        {
                            if (cellCriteria.Length > 1)
                            {
                                for (int index = 1; index < cellCriteria.Length; index++)
                                {
                                    if (!cellCriteria[index].rxf(value))
                                    {
                                        rowFlags[row] = false;
                                        count--;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            rowFlags[row] = false;
                            count--;
                        }
                    }
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Works like MatchColumn, but for the columns from startColumn up to (not including) endColumn
    /// that were not visited. Each test is judged by AcceptsBlank, and a criteria row stops at its
    /// first failing column.
    /// </summary>
    private static int MatchBlankColumns(List<CellAccumulator[][]> criteriaRows, int startColumn, int endColumn, FlagSet2 rowFlags)
    {
        int count = 0;
        int row;
        CellAccumulator[][] rowCriteria;
        int column, otherColumn;
        if (rowFlags[0])
        {
            count++;
            rowCriteria = criteriaRows[0];
            for (column = startColumn; column < endColumn; column++)
            {
                if (rowCriteria[column] != null)
                {
                    CellAccumulator[] cellCriteria = rowCriteria[column];
                    if (AcceptsBlank(cellCriteria[0]))
                    {
                        if (cellCriteria.Length > 1)
                        {
                            for (int index = 1; index < cellCriteria.Length; index++)
                            {
                                if (!AcceptsBlank(cellCriteria[index]))
                                {
                                    rowFlags[0] = false;
                                    count--;
                                    break;
                                }
                            }

                            if (!rowFlags[0])
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        rowFlags[0] = false;
                        count--;
                        break;
                    }
                }
            }
        }

        if (criteriaRows.Count > 1)
        {
            for (row = 1; row < criteriaRows.Count; row++)
            {
                if (rowFlags[row])
                {
                    count++;
                    rowCriteria = criteriaRows[row];
                    for (otherColumn = startColumn; otherColumn < endColumn; otherColumn++)
                    {
                        if (rowCriteria[otherColumn] != null)
                        {
                            CellAccumulator[] cellCriteria = rowCriteria[otherColumn];
                            if (AcceptsBlank(cellCriteria[0]))
                            {
                                if (cellCriteria.Length > 1)
                                {
                                    for (int index = 1; index < cellCriteria.Length; index++)
                                    {
                                        if (!AcceptsBlank(cellCriteria[index]))
                                        {
                                            rowFlags[row] = false;
                                            count--;
                                            break;
                                        }
                                    }

                                    if (!rowFlags[row])
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                rowFlags[row] = false;
                                count--;
                                break;
                            }
                        }
                    }
                }
            }
        }

        return count;
    }

    /// <summary>
    /// A kind-11 test accepts a blank only when its rxf() kind is ValueKind4.Null, and a kind-14
    /// test only when its rxf() kind is not Null. Every other kind rejects a blank.
    /// </summary>
    private static bool AcceptsBlank(CellAccumulator criterion)
    {
        if (criterion.rxq() == 11)
        {
            return criterion.rxf() == ValueKind4.Null;
        }

        return criterion.rxq() == 14 && criterion.rxf() != ValueKind4.Null;
    }
}
