/*
 * Exports worksheet data as an SQL script. Save picks the selected sheets (every sheet when none
 * are given) and one cell rectangle that is applied to all of them. It takes the table name from
 * the options or from the first sheet with data, and names the columns from that sheet's header
 * row or as Column_N. It marks each column numeric or string, then writes an optional CREATE TABLE
 * and INSERT, UPDATE or DELETE statements. The bounds, _columnNames, _columnTypes and the running
 * _Id that Save sets are shared by all write helpers, so those helpers depend on Save having
 * filled them first.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Saving;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Sql
{
    /// <summary>
    /// Close and Dispose do nothing. Save flushes its StreamWriter but never disposes it, so the
    /// caller's stream is left open after export.
    /// </summary>
    internal class ExpSql : ICellsWriter, IDisposable
    {
        /// <summary>
        /// If header text contains any of these characters, the whole first row counts as data
        /// rather than a header, and every column falls back to its default name.
        /// </summary>
        private readonly char[] InvalidColumnNameChars = new[] {':', '.', '@'};

        /// <summary>
        /// The workbook whose selected worksheets are read; it is never modified here.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] private readonly Workbook _workbook;
        /// <summary>
        /// Always an SqlScriptSaveOptions instance, even when the caller passed another SaveOptions
        /// type; see ToSqlSaveOptions.
        /// </summary>
        private readonly SqlScriptSaveOptions _saveOptions;

        /// <summary>
        /// Set to 1 when an id column name is configured, otherwise 0. It is the offset between a
        /// column's position in the rectangle and its index in _columnNames and _columnTypes,
        /// because index 0 holds the generated id column when there is one.
        /// </summary>
        private readonly int _idColumnCount;
        /// <summary>
        /// Set once per Save and used by every statement header and by CREATE TABLE.
        /// </summary>
        private string _tableName;
        /// <summary>
        /// Parallel to _columnTypes: one entry per rectangle column, plus the id slot at index 0
        /// when _idColumnCount is 1.
        /// </summary>
        private string[] _columnNames;
        private CellValueType[] _columnTypes;
        /// <summary>
        /// Next generated id. It starts at the options' start id and is never reset, so numbering
        /// continues across rows, sheets and statement kinds within one Save.
        /// </summary>
        private int _Id;

        /// <summary>
        /// Bounds of the exported rectangle, set in Save. The same bounds are reused for every
        /// selected sheet, whichever sheet they came from.
        /// </summary>
        private int _startRow;
        private int _startColumn;
        private int _endRow;
        private int _endColumn;

        /// <summary>
        /// Created only once Save knows there is something to write, so the early returns in Save
        /// leave the stream untouched.
        /// </summary>
        private StreamWriter _writer;

        internal ExpSql(Workbook workbook, SaveOptions options)
        {
            _workbook = workbook;
            _saveOptions = ToSqlSaveOptions(options);
            _idColumnCount = string.IsNullOrEmpty(_saveOptions._IdName) ? 0 : 1;

            this._Id = _saveOptions._startId;
        }

        /// <summary>
        /// Options of another type are copied into a fresh SqlScriptSaveOptions, so SQL-specific
        /// settings keep their defaults. An SqlScriptSaveOptions instance is used as is.
        /// </summary>
        private SqlScriptSaveOptions ToSqlSaveOptions(SaveOptions options)
        {
            var sqlOptions = options as SqlScriptSaveOptions;
            if (sqlOptions == null)
            {
                sqlOptions = new SqlScriptSaveOptions();
                sqlOptions.CopyProperties(options);
            }

            return sqlOptions;
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Works in phases that must run in this order: find the data sheet and the bounds, read or
        /// make column names, detect column types, build the statement prefixes, then write each
        /// sheet. If no selected sheet holds data, the method returns without writing anything.
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            // dataSheetIndex and all later loops count positions in this array, not worksheet
            // indices. A null selection becomes every sheet in workbook order.
            int[] selectedSheetIndex = this._saveOptions.SheetIndexes;

            if (selectedSheetIndex == null)
            {
                selectedSheetIndex = new int[_workbook.Worksheets.Count];
                for (int i = 0; i < selectedSheetIndex.Length; i++)
                {
                    selectedSheetIndex[i] = i;
                }
            }

            CellEnumeratorCells cells = null;
            int dataSheetIndex = -1;
            // Without an export area, the rectangle is the union of the data bounds of every
            // selected sheet that has data. For example, sheets with data in B2:D10 and A5:C20
            // give A2:D20.
            if (_saveOptions.ExportArea.IsEmpty)
            {
                int tempRow;
                int tempCol;

                for (int i = 0; i < selectedSheetIndex.Length; i++)
                {
                    var sheet = _workbook.Worksheets[selectedSheetIndex[i]];
                    Cells sheetCells = sheet.Cells;
                    tempRow = sheetCells.MinDataRow;
                    // A negative MinDataRow marks a sheet with no data. Such a sheet is skipped
                    // and can never become the data sheet.
                    if (tempRow < 0)
                        continue;
                    // The first sheet with data seeds the bounds. It is also the sheet that
                    // supplies the default table name, the header row and the first rows for type
                    // detection.
                    if (dataSheetIndex < 0)
                    {
                        dataSheetIndex = i;

                        this._startRow = tempRow;
                        this._startColumn = sheetCells.MinDataColumn;
                        this._endRow = sheetCells.MaxDataRow;
                        this._endColumn = sheetCells.MaxDataColumn;
                        continue;
                    }

                    // Later sheets only widen the rectangle; each of the four bounds is compared
                    // separately.
                    if (this._startRow > tempRow)
                    {
                        this._startRow = tempRow;
                    }

                    tempCol = sheetCells.MinDataColumn;
                    if (this._startColumn > tempCol)
                    {
                        this._startColumn = tempCol;
                    }

                    tempRow = sheetCells.MaxDataRow;
                    if (this._endRow < tempRow)
                        this._endRow = tempRow;

                    tempCol = sheetCells.MaxDataColumn;
                    if (this._endColumn < tempCol)
                        this._endColumn = tempCol;
                }

                // No selected sheet has data, so not even CREATE TABLE is written.
                if (dataSheetIndex == -1) return;

                // The enumerator walks the union rectangle of the data sheet. MoveNext puts it on
                // the first cell, where the header and type scans below start reading.
                cells = new CellEnumeratorCells(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]].Cells,
                    this._startRow,
                    (short) this._startColumn,
                    this._endRow, (short) this._endColumn, true, 7);
                cells.MoveNext();
            }
            else
            {
                // With a fixed export area, the first selected sheet that has a non-blank cell in
                // that area becomes the data sheet, and the enumerator stays on that cell. Earlier
                // selected sheets are never written; later ones always are.
                bool hasData = false;
                for (int i = 0; i < selectedSheetIndex.Length; i++)
                {
                    dataSheetIndex = i;
                    cells = new CellEnumeratorCells(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]].Cells,
                        this._saveOptions.ExportArea,
                        true, 7);
                    while (cells.MoveNext())
                    {
                        if (!cells.CurrentCellData.IsBlank)
                        {
                            hasData = true;
                            break;
                        }
                    }

                    if (hasData)
                        break;
                }

                // The area is blank on every selected sheet, so nothing is written.
                if (!hasData)
                    return;
                // The rectangle is the export area itself, not the data bounds inside it.
                this._startRow = this._saveOptions.ExportArea.StartRow;
                this._startColumn = this._saveOptions.ExportArea.StartColumn;
                this._endRow = this._saveOptions.ExportArea.EndRow;
                this._endColumn = this._saveOptions.ExportArea.EndColumn;
            }

            // An explicit table name wins. Otherwise the data sheet's name is cleaned by
            // ToTableName.
            _tableName = string.IsNullOrEmpty(_saveOptions._TableName)
                ? ToTableName(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]].Name)
                : this._saveOptions.TableName;

            // One slot per rectangle column plus the id slot. For example, columns C through F
            // with an id column give five names, with the id name first.
            _columnNames = new string[this._endColumn - this._startColumn + 1 + this._idColumnCount];
            if (this._idColumnCount != 0)
                _columnNames[0] = this._saveOptions.IdName;

            this._columnTypes = null;
            bool containsHeaderName = false;
            {
                int currentColIndex = this._startColumn;
                // Only the first enumerated row can be a header, and it is read only when
                // HasHeaderRow is on and _IsSetHeaderRow is off. Otherwise every column gets a
                // default name.
                if (this._saveOptions.HasHeaderRow && !this._saveOptions._IsSetHeaderRow)
                {
                    containsHeaderName = true;
                    int rowIndex = cells.CurrentRowIndex;
                    //read header data
                    while (cells.CurrentRowIndex == rowIndex)
                    {
                        CellData cell = cells.CurrentCellData;
                        // Cells whose RawType is 0 are passed over. Only plain strings and
                        // formulas with a string result count as names; any other value ends the
                        // scan and the row is treated as data.
                        if (cell.RawType != 0)
                        {
                            string columnName = null;
                            if (cell.RawType == RawCellValueType.String)
                            {
                                columnName = ((RefString) cell.Value).Value;
                            }
                            else if (cell.RawType == RawCellValueType.Formula)
                            {
                                var formulaCell = (FormulaModel.FormulaCell) cell.Value;
                                if (formulaCell.RawType == RawCellValueType.String)
                                    columnName = (string) formulaCell.Value;
                                else
                                {
                                    //not header
                                    containsHeaderName = false;
                                    break;
                                }
                            }
                            else
                            {
                                //not header
                                containsHeaderName = false;
                                break;
                            }

                            // An empty name leaves currentColIndex where it is. Its column is then
                            // named by the gap filling of a later header cell or by the final
                            // default-name loop.
                            if (columnName.Length > 0)
                            {
                                if (columnName.IndexOfAny(this.InvalidColumnNameChars) != -1)
                                {
                                    //it's not header, use default name
                                    containsHeaderName = false;
                                    break;
                                }

                                // Columns skipped between header cells get default names numbered
                                // from 1 within the rectangle. For example, with names in A and C
                                // and the rectangle starting at A, column B becomes Column_2.
                                if (cell.Column > currentColIndex)
                                {
                                    for (; currentColIndex < cell.Column; currentColIndex++)
                                    {
                                        _columnNames[currentColIndex - this._startColumn + this._idColumnCount] =
                                            "Column_" + PalFormatter.IntToStr(currentColIndex - this._startColumn + 1);
                                    }
                                }

                                // The header text is cleaned by ToColumnName, which can still fall
                                // back to Column_N for this position.
                                _columnNames[cell.Column - this._startColumn + this._idColumnCount] =
                                    ToColumnName(columnName, cell.Column - this._startColumn + 1);
                                currentColIndex++;
                            }
                        }

                        // When the header row was the last data in the data sheet, the enumerator
                        // moves on to the next selected sheet that has cells in the rectangle. If
                        // there is none, cells becomes null and only a table definition can
                        // follow.
                        if (!cells.MoveNext())
                        {
                            int index = dataSheetIndex + 1;
                            for (; index < selectedSheetIndex.Length; index++)
                            {
                                cells = new CellEnumeratorCells(
                                    _workbook.Worksheets[selectedSheetIndex[index]].Cells, this._startRow,
                                    (short) this._startColumn,
                                    this._endRow, (short) this._endColumn, true, 7);
                                if (cells.MoveNext())
                                    break;
                            }

                            if (index == selectedSheetIndex.Length)
                            {
                                //No data
                                cells = null;
                            }

                            break;
                        }
                    }

                    // A rejected header throws away names already assigned: the loop below
                    // overwrites every column with its default. The enumerator stays on the cell
                    // that ended the scan, so type detection starts there.
                    if (!containsHeaderName)
                    {
                        currentColIndex = this._startColumn;
                    }
                }

                //Unnamed column is named 'Column_Index'
                for (; currentColIndex <= this._endColumn; currentColIndex++)
                {
                    this._columnNames[currentColIndex - this._startColumn + this._idColumnCount] =
                        "Column_" + PalFormatter.IntToStr(currentColIndex - this._startColumn + 1);
                }

                // Every column starts as string, except the id column, which is numeric. Detection
                // below can only change data columns.
                this._columnTypes = new CellValueType[this._columnNames.Length];
                if (this._idColumnCount != 0)
                {
                    this._columnTypes[0] = CellValueType.IsNumeric;
                }

                for (int i = this._idColumnCount; i < this._columnNames.Length; i++)
                    this._columnTypes[i] = CellValueType.IsString;

                // There is a header but no data rows, so at most the CREATE TABLE statement is
                // written, with every data column typed as string.
                if (cells == null)
                {
                    if (this._saveOptions.CreateTable)
                    {
                        _writer = new StreamWriter(stream, Encoding.UTF8);
                        CreateTable();
                        _writer.Flush();
                    }

                    return;
                }
            }

            // Type detection is skipped when ExportAsString is set, which keeps every data column
            // as string.
            if (!_saveOptions.ExportAsString)
            {
                // Styles are looked up in the data sheet's cell collection to tell dates from
                // plain numbers.
                Cells sheetCells = _workbook.Worksheets[selectedSheetIndex[dataSheetIndex]].Cells;

                //First row
                CellData cell = cells.CurrentCellData;
                int rowIndex = cells.CurrentRowIndex;

                bool canContinueCheck = true;
                int strCount = 0;
                // Phase one reads the first scanned row. Each cell holding a number without a date
                // format makes its column numeric, and strCount counts those numeric columns. For
                // example, a row with A=1, B='x' and C=2.5 makes A and C numeric, so strCount is
                // 2. A later 'n/a' in C turns C back to string and drops strCount to 1. Columns
                // with no cell in that first row stay string.
                while (true)
                {
                    if (canContinueCheck)
                    {
                        // Reaching the second row ends detection unless all data must be checked
                        // and some column is still numeric. In that case this cell falls through
                        // to phase two, so it is not skipped.
                        if (cells.CurrentRowIndex != rowIndex)
                        {
                            if (!_saveOptions._CheckAllDataForColumnType || strCount == 0)
                            {
                                break;
                            }

                            //Check others data
                            canContinueCheck = false;
                        }
                        else
                        {
                            // Numbers formatted as dates keep their column string, so they are
                            // later written as quoted text.
                            if (cell.IsNumericValue() && !Cell.GetRefStyle(sheetCells, cells.CurrentRowData, cell).IsDateTime)
                            {
                                _columnTypes[cell.Column - this._startColumn + this._idColumnCount] =
                                    CellValueType.IsNumeric;
                                strCount++;
                            }

                            if (!cells.MoveNext())
                                break;
                            cell = cells.CurrentCellData;
                            continue;
                        }
                    }

                    // Phase two: a column that is already string is left alone. A numeric column
                    // turns string at its first cell that is not a number or that carries a date
                    // format. Detection stops once no numeric column remains.
                    if (_columnTypes[cell.Column - this._startColumn + this._idColumnCount] !=
                        CellValueType.IsString &&
                        (!cell.IsNumericValue() || Cell.GetRefStyle(sheetCells, cells.CurrentRowData, cell).IsDateTime))
                    {
                        //Detected a string
                        _columnTypes[cell.Column - this._startColumn + this._idColumnCount] = CellValueType.IsString;
                        strCount--;
                        if (strCount == 0)
                            break;
                    }

                    if (!cells.MoveNext())
                        break;
                    cell = cells.CurrentCellData;
                }

                // Full checking goes on through every later selected sheet over the same
                // rectangle, from its top row, and stops as soon as no numeric column is left.
                if (_saveOptions._CheckAllDataForColumnType && strCount > 0)
                {
                    for (int checkIndex = dataSheetIndex + 1; checkIndex < selectedSheetIndex.Length; checkIndex++)
                    {
                        cells = new CellEnumeratorCells(
                            _workbook.Worksheets[selectedSheetIndex[checkIndex]].Cells, this._startRow,
                            (short) this._startColumn,
                            this._endRow, (short) this._endColumn, true, 7);
                        while (cells.MoveNext())
                        {
                            cell = cells.CurrentCellData;
                            if (_columnTypes[cell.Column - this._startColumn + this._idColumnCount] ==
                                CellValueType.IsString ||
                                cell.IsNumericValue() &&
                                !Cell.GetRefStyle(sheetCells, cells.CurrentRowData, cell).IsDateTime)
                                continue;

                            _columnTypes[cell.Column - this._startColumn + this._idColumnCount] =
                                CellValueType.IsString;
                            strCount--;
                            if (strCount == 0)
                                break;
                        }

                        if (strCount == 0)
                            break;
                    }
                }
            }

            // Encoding.UTF8 is used for all statement text.
            _writer = new StreamWriter(stream, Encoding.UTF8);
            if (_saveOptions.CreateTable)
            {
                CreateTable();
            }

            // headerStr is the prefix repeated for each statement. pkStr, used only by UPDATE, is
            // the WHERE part ending in '<key column> = '. PrimaryKey indexes _columnNames, so when
            // there is an id column, 0 means the id.
            string headerStr = null;
            string pkStr = null;
            switch (_saveOptions._operatorType)
            {
                case SqlScriptOperatorType.Insert:
                    // With a space separator the prefix reads 'INSERT INTO t (a,b) VALUES ', with
                    // no spaces between the column names.
                    StringBuilder sb = new StringBuilder(512);
                    sb.Append("INSERT INTO ");
                    sb.Append(_tableName);
                    sb.Append(" (");
                    for (int insertColIndex = 0; insertColIndex < this._columnNames.Length; insertColIndex++)
                    {
                        sb.Append(this._columnNames[insertColIndex]);
                        if (insertColIndex != this._columnNames.Length - 1)
                            sb.Append(',');
                    }

                    sb.Append(")");
                    sb.Append(_saveOptions._separator);
                    sb.Append("VALUES");
                    sb.Append(_saveOptions._separator);
                    headerStr = sb.ToString();
                    break;
                case SqlScriptOperatorType.Update:
                    sb = new StringBuilder(128);
                    sb.Append("UPDATE");
                    sb.Append(this._saveOptions._separator);
                    sb.Append(_tableName);
                    sb.Append(this._saveOptions._separator);
                    sb.Append("SET");
                    sb.Append(this._saveOptions._separator);
                    headerStr = sb.ToString();

                    sb.Length = 0;
                    // The WHERE part gets a leading space only when the separator is a space. With
                    // any other separator, WriteUpdate already places the separator before this
                    // text.
                    if (this._saveOptions._separator == ' ')
                        sb.Append(' ');
                    sb.Append("WHERE");
                    sb.Append(this._saveOptions._separator);
                    sb.Append(_columnNames[this._saveOptions.PrimaryKey]);
                    sb.Append(" = ");
                    pkStr = sb.ToString();
                    break;
                case SqlScriptOperatorType.Delete:
                    sb = new StringBuilder(128);
                    // With a space separator the prefix reads 'DELETE FROM t WHERE <key> = ', and
                    // each row adds its key value and ';'.
                    sb.Append("DELETE FROM");
                    sb.Append(this._saveOptions._separator);
                    sb.Append(_tableName);
                    sb.Append(this._saveOptions._separator);
                    sb.Append("WHERE");
                    sb.Append(this._saveOptions._separator);
                    sb.Append(_columnNames[this._saveOptions.PrimaryKey]);
                    sb.Append(" = ");
                    headerStr = sb.ToString();
                    break;
            }

            // Only the data sheet skips its header row. Every later selected sheet is written from
            // the top of the rectangle, and _Id keeps counting from where the previous sheet left
            // off.
            switch (_saveOptions._operatorType)
            {
                case SqlScriptOperatorType.Insert:
                    WriteInsert(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, containsHeaderName);

                    dataSheetIndex++;
                    if (dataSheetIndex < selectedSheetIndex.Length)
                    {
                        for (; dataSheetIndex < selectedSheetIndex.Length; dataSheetIndex++)
                        {
                            WriteInsert(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, false);
                        }
                    }

                    break;
                case SqlScriptOperatorType.Update:
                    WriteUpdate(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, pkStr,
                        containsHeaderName);

                    dataSheetIndex++;
                    if (dataSheetIndex < selectedSheetIndex.Length)
                    {
                        for (; dataSheetIndex < selectedSheetIndex.Length; dataSheetIndex++)
                        {
                            WriteUpdate(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, pkStr,
                                false);
                        }
                    }

                    break;
                case SqlScriptOperatorType.Delete:
                    WriteDelete(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, containsHeaderName);

                    dataSheetIndex++;
                    if (dataSheetIndex < selectedSheetIndex.Length)
                    {
                        for (; dataSheetIndex < selectedSheetIndex.Length; dataSheetIndex++)
                        {
                            WriteDelete(_workbook.Worksheets[selectedSheetIndex[dataSheetIndex]], headerStr, false);
                        }
                    }

                    break;
            }

            _writer.Flush();
        }

        /// <summary>
        /// Writes one multi-row INSERT for the sheet. The header comes before the first tuple, each
        /// row becomes one parenthesised tuple, tuples are separated by commas, and a ';' closes
        /// the statement. The id, if any, leads each tuple, and blanks are filled with '' or 0
        /// according to column type.
        /// </summary>
        private void WriteInsert(Worksheet sheet, string header, bool hasHeader)
        {
            StringBuilder sb = new StringBuilder(1024 * 1);
            // The wrapper covers the shared rectangle, starting one row lower when the header row
            // must be skipped.
            CellsDataWrapperSheet cells = new CellsDataWrapperSheet(sheet,
                hasHeader ? this._startRow + 1 : this._startRow,
                this._startColumn,
                this._endRow, this._endColumn);
            Cells sheetCells = sheet.Cells;
            AbstractRow abstractRow;
            CellData cellData;
            bool firstRow = true;

            while ((abstractRow = cells.NextRow()) != null)
            {
                // Tuples are joined by ',' and a line break, plus an empty line when
                // AddBlankLineBetweenRows is set.
                if (!firstRow)
                {
                    _writer.WriteLine(',');
                    if (this._saveOptions.AddBlankLineBetweenRows)
                        _writer.WriteLine();
                }

                sb.Append('(');
                int curCol = _startColumn;
                while ((cellData = cells.NextCell()) != null)
                {
                    // Blank cells are only accounted for through the gap filling below, so a blank
                    // and a missing cell give the same default.
                    if (cellData.IsBlank)
                        continue;

                    // This is true only before the row's first non-blank cell has been handled,
                    // because curCol advances after it. The id therefore comes before any leading
                    // null fills.
                    if (curCol == _startColumn && this._idColumnCount != 0)
                    {
                        sb.Append(PalFormatter.IntToStr(_Id++));
                        sb.Append(',');
                    }

                    // Example with rectangle A:C, an id column and _Id 1, on a row with A=5
                    // (numeric column), B blank and C='x': writing A gives '1,5,', reaching C
                    // fills B with "''," and sets curCol to D, and C adds "'x',". After trimming,
                    // the tuple is (1,5,'','x').
                    if (curCol < cellData.Column)
                    {
                        this.AppendInsertNullCells(sb, curCol, cellData.Column);
                        curCol = cellData.Column + 1;
                    }
                    else
                        curCol++;

                    int resultColumn = cellData.Column - this._startColumn + this._idColumnCount;
                    // A numeric column writes a number unquoted. A text cell in a numeric column,
                    // and any cell in a string column, is written as the quoted string from
                    // Cell.GetStringValue.
                    if (_columnTypes[resultColumn] == CellValueType.IsNumeric && cellData.IsNumericValue())
                        sb.Append(PalFormatter.DoubleToStrG(cellData.GetDoubleValue()));
                    else
                    {
                        AppendStringValue(sb, Cell.GetStringValue(sheetCells, abstractRow, cellData));
                    }

                    sb.Append(',');
                }

                // A row with no non-blank cell still gets its id here, followed by defaults for
                // every column.
                if (curCol == _startColumn && this._idColumnCount != 0)
                {
                    sb.Append(PalFormatter.IntToStr(_Id++));
                    sb.Append(',');
                }

                //The last cell may be blank
                if (curCol <= this._endColumn)
                {
                    AppendInsertNullCells(sb, curCol, this._endColumn + 1);
                }

                // Drops the trailing comma. A separator other than space is placed before the
                // closing parenthesis.
                sb.Length--;
                if (this._saveOptions._separator != ' ')
                    sb.Append(this._saveOptions._separator);
                sb.Append(")");

                // The header is written only once a first tuple exists, so a sheet without rows
                // gets no INSERT INTO line.
                if (firstRow)
                {
                    _writer.WriteLine(header);
                    firstRow = false;
                }

                _writer.Write(sb.ToString());
                sb.Length = 0;
            }

            _writer.Write(';');
        }

        /// <summary>
        /// Appends one default for each sheet column in [start, end): '' for string columns and 0
        /// for numeric ones, each followed by a comma.
        /// </summary>
        private void AppendInsertNullCells(StringBuilder sb, int start, int end)
        {
            for (; start < end; start++)
            {
                if (this._columnTypes[start - this._startColumn + this._idColumnCount] != CellValueType.IsNumeric)
                    sb.Append("'',");
                else
                    sb.Append("0,");
            }
        }

        /// <summary>
        /// Writes one UPDATE per row. SET lists every column except the key as 'name = value', with
        /// blanks and gaps set to '' or 0. WHERE compares the key column with this row's key value.
        /// </summary>
        private void WriteUpdate(Worksheet sheet, string header, string tail, bool hasHeader)
        {
            StringBuilder sb = new StringBuilder(1024);
            CellsDataWrapperSheet cells = new CellsDataWrapperSheet(sheet,
                hasHeader ? this._startRow + 1 : this._startRow,
                this._startColumn,
                this._endRow, this._endColumn);
            Cells sheetCells = sheet.Cells;
            AbstractRow abstractRow;
            CellData cellData;

            while ((abstractRow = cells.NextRow()) != null)
            {
                CellData primaryKeyCell = null;

                int curCol = _startColumn;
                while ((cellData = cells.NextCell()) != null)
                {
                    if (cellData.IsBlank)
                        continue;

                    // When there is an id column and it is not the key, the generated id goes into
                    // SET before the first real value. When the id is the key, it appears only in
                    // WHERE.
                    if (curCol == this._startColumn && this._idColumnCount != 0 && this._saveOptions._primaryKey != 0)
                    {
                        sb.Append(_columnNames[0]);
                        sb.Append(" = ");
                        sb.Append(PalFormatter.IntToStr(_Id++));
                        sb.Append(",");
                        sb.Append(this._saveOptions._separator);
                    }

                    if (curCol < cellData.Column)
                    {
                        this.AppendUpdateNullCells(sb, curCol, cellData.Column);
                        curCol = cellData.Column + 1;
                    }
                    else
                        curCol++;

                    int resultColumn = cellData.Column - this._startColumn + this._idColumnCount;
                    // The key cell is copied and kept out of SET; it supplies the WHERE value
                    // later.
                    if (resultColumn == this._saveOptions._primaryKey)
                    {
                        primaryKeyCell = new CellData(cellData);
                        continue;
                    }

                    // Example with columns id, Name and Price, key 1, space separator and _Id 7,
                    // on a row with Name='a' and Price=3 (numeric): the key cell is held back and
                    // SET gets 'id = 7, Price = 3, '. Trimming and the tail then give UPDATE t SET
                    // id = 7, Price = 3 WHERE Name = 'a';
                    sb.Append(_columnNames[resultColumn]);
                    sb.Append(" = ");
                    if (_columnTypes[resultColumn] == CellValueType.IsNumeric && cellData.IsNumericValue())
                        sb.Append(PalFormatter.DoubleToStrG(cellData.GetDoubleValue()));
                    else
                    {
                        AppendStringValue(sb, Cell.GetStringValue(sheetCells, abstractRow, cellData));
                    }

                    sb.Append(",");
                    sb.Append(this._saveOptions._separator);
                }

                if (curCol == this._startColumn && this._idColumnCount != 0 && this._saveOptions._primaryKey != 0)
                {
                    sb.Append(_columnNames[0]);
                    sb.Append(" = ");
                    sb.Append(PalFormatter.IntToStr(_Id++));
                    sb.Append(",");
                    sb.Append(this._saveOptions._separator);
                }

                //The last cell may be blank
                if (curCol <= this._endColumn)
                {
                    AppendUpdateNullCells(sb, curCol, this._endColumn + 1);
                }

                // The SET list is empty only when the rectangle has a single column, there is no
                // id column, and that column is the key. The method then returns, so no row of
                // this sheet gets a statement.
                if (sb.Length == 0)
                    return;
                // Removes the last comma and separator.
                sb.Length -= 2;
                if (this._saveOptions._separator != ' ')
                    sb.Append(this._saveOptions._separator);

                //Where Clause
                sb.Append(tail);
                // Here the id advances once per row, because the SET branch above is skipped when
                // the key is the id.
                if (this._idColumnCount != 0 && this._saveOptions._primaryKey == 0)
                {
                    //The primary key is id,so we specify a dynamically value.
                    sb.Append(PalFormatter.IntToStr(_Id++));
                }
                else if (primaryKeyCell == null)
                {
                    //There is no data, and we use a default value for it.
                    if (_columnTypes[this._saveOptions._primaryKey] != CellValueType.IsNumeric)
                        sb.Append("''");
                    else
                        sb.Append("0");
                }
                else
                {
                    if (_columnTypes[this._saveOptions._primaryKey] == CellValueType.IsNumeric &&
                        primaryKeyCell.IsNumericValue())
                        sb.Append(PalFormatter.DoubleToStrG(primaryKeyCell.GetDoubleValue()));
                    else
                    {
                        AppendStringValue(sb, Cell.GetStringValue(sheetCells, abstractRow, primaryKeyCell));
                    }
                }

                sb.Append(";");

                _writer.Write(header);
                _writer.WriteLine(sb.ToString());
                sb.Length = 0;

                if (this._saveOptions.AddBlankLineBetweenRows)
                    _writer.WriteLine();
            }
        }

        /// <summary>
        /// Writes one DELETE per row. When the id is the key, every row the wrapper returns takes
        /// the next id, whatever its cells hold. Otherwise only the key column is read, and rows
        /// where it is blank or missing produce no statement.
        /// </summary>
        private void WriteDelete(Worksheet sheet, string header, bool hasHeader)
        {
            if (this._idColumnCount != 0 && this._saveOptions._primaryKey == 0)
            {
                CellsDataWrapperSheet cells;
                //Id
                cells = new CellsDataWrapperSheet(sheet,
                    hasHeader ? this._startRow + 1 : this._startRow,
                    this._startColumn,
                    this._endRow, this._endColumn);

                while (cells.NextRow() != null)
                {
                    _writer.Write(header);
                    _writer.WriteLine(PalFormatter.IntToStr(_Id) + ";");
                    _Id++;
                    if (this._saveOptions.AddBlankLineBetweenRows)
                        _writer.WriteLine();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder(128);
                // Converts the key's index in _columnNames back to a sheet column. For example,
                // start column C (2) with an id column and PrimaryKey 2 gives 2 + 2 - 1 = 3, which
                // is column D, the second data column.
                int pkIndex = this._startColumn + this._saveOptions._primaryKey - this._idColumnCount;
                CellsDataWrapperSheet cells = new CellsDataWrapperSheet(sheet,
                    hasHeader ? this._startRow + 1 : this._startRow,
                    pkIndex,
                    this._endRow, pkIndex);
                Cells sheetCells = sheet.Cells;
                AbstractRow abstractRow;
                CellData cellData;
                // Decided once per sheet from the detected type. A text value in a numeric key
                // column is still written quoted.
                bool isNumeric = _columnTypes[this._saveOptions._primaryKey] == CellValueType.IsNumeric;

                while ((abstractRow = cells.NextRow()) != null)
                {
                    cellData = cells.NextCell();
                    if (cellData == null || cellData.IsBlank)
                        continue;

                    if (isNumeric && cellData.IsNumericValue())
                        sb.Append(PalFormatter.DoubleToStrG(cellData.GetDoubleValue()));
                    else
                    {
                        AppendStringValue(sb, Cell.GetStringValue(sheetCells, abstractRow, cellData));
                    }

                    sb.Append(";");

                    _writer.Write(header);
                    _writer.WriteLine(sb.ToString());

                    sb.Length = 0;
                    if (this._saveOptions.AddBlankLineBetweenRows)
                        _writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Appends 'name = default,' plus the separator for each sheet column in [start, end),
        /// skipping the key column. start and end are first shifted to _columnNames indices by the
        /// same offset. The first column is written before the range check, so callers must pass
        /// start &lt; end, as both call sites do.
        /// </summary>
        private void AppendUpdateNullCells(StringBuilder sb, int start, int end)
        {
            int resultColumn = start - this._startColumn + this._idColumnCount;
            end += resultColumn - start;
            if (resultColumn != _saveOptions._primaryKey)
            {
                sb.Append(this._columnNames[resultColumn]);
                if (this._columnTypes[resultColumn] != CellValueType.IsNumeric)
                    sb.Append(" = '',");
                else
                    sb.Append(" = 0,");
                sb.Append(this._saveOptions._separator);
            }

            resultColumn++;
            if (resultColumn == end)
                return;

            while (resultColumn < end)
            {
                if (resultColumn != _saveOptions._primaryKey)
                {
                    sb.Append(this._columnNames[resultColumn]);
                    if (this._columnTypes[resultColumn] != CellValueType.IsNumeric)
                        sb.Append(" = '',");
                    else
                        sb.Append(" = 0,");
                    sb.Append(this._saveOptions._separator);
                }

                resultColumn++;
            }
        }

        /// <summary>
        /// Wraps text in single quotes and doubles any quote inside it, so O'Brien becomes
        /// 'O''Brien'. A null string yields ''.
        /// </summary>
        static void AppendStringValue(StringBuilder values, string str)
        {
            values.Append('\'');
            values.Append(str == null ? null : str.Replace("'", "''"));
            values.Append('\'');
        }

        /// <summary>
        /// Writes CREATE TABLE with one definition per column. The id column is typed int; other
        /// columns take the numeric or string type from ColumnTypeMap according to detection. A
        /// separator other than space follows the opening parenthesis and each definition; with a
        /// space separator the result reads CREATE TABLE t(id int,Name &lt;string type&gt;);
        /// </summary>
        private void CreateTable()
        {
            _writer.Write("CREATE TABLE " + (_saveOptions.CheckIfTableExists ? "IF NOT EXISTS " : "") +
                          _tableName + "(");
            if (_saveOptions.Separator != ' ')
                _writer.Write(_saveOptions.Separator);

            for (int idx = 0; idx < this._columnNames.Length; idx++)
            {
                StringBuilder columnDef = new StringBuilder();
                columnDef.Append(_columnNames[idx]);
                columnDef.Append(' ');
                if (_idColumnCount != 0 && idx == 0)
                {
                    columnDef.Append("int");
                }
                else
                {
                    // Only IsNumeric maps to the numeric type; every other detected type uses the
                    // string type.
                    switch (_columnTypes[idx])
                    {
                        case CellValueType.IsNumeric:
                            columnDef.Append(_saveOptions.ColumnTypeMap.GetNumbericType());
                            break;
                        default:
                            columnDef.Append(_saveOptions.ColumnTypeMap.GetStringType());
                            break;
                    }
                }

                if (idx != (_columnNames.Length - 1))
                    columnDef.Append(',');

                if (_saveOptions.Separator != ' ')
                    columnDef.Append(_saveOptions.Separator);

                _writer.Write(columnDef.ToString());
            }

            _writer.WriteLine(");");
            if (this._saveOptions.AddBlankLineBetweenRows)
                _writer.WriteLine();
        }

        /// <summary>
        /// Cleans a sheet name into a table name. Spaces, quotes, parentheses and brackets are
        /// removed or turned into underscores, and every other character is kept. For example, 'My
        /// Sheet (1)' becomes 'My_Sheet_1'.
        /// </summary>
        private static string ToTableName(string value)
        {
            StringBuilder resultName = new StringBuilder();
            char[] nameChars = value.ToCharArray();
            for (int i = 0; i < nameChars.Length; i++)
            {
                switch (nameChars[i])
                {
                    case ' ':
                    case '\'':
                    case '(':
                    case ')':
                    case '[':
                    case ']':
                        // A listed character at the first or last position is dropped. Elsewhere
                        // it becomes one '_' unless the result already ends with '_', so runs
                        // collapse into a single underscore.
                        if (i > 0 && i != (nameChars.Length - 1))
                        {
                            //replace sapce with '_'
                            if (resultName.Length == 0 || resultName[resultName.Length - 1] != '_')
                                resultName.Append('_');
                        }

                        break;
                    default:
                        // Any character above 256 replaces the whole result with 'table_name'.
                        if (nameChars[i] > 256)
                            return "table_name";

                        resultName.Append(nameChars[i]);
                        break;
                }
            }

            return resultName.ToString();
        }

        /// <summary>
        /// Cleans header text into a column name. Underscores and the listed characters become a
        /// single '_', which is never placed first and never doubled, and a listed character in the
        /// last position is dropped. For example, 'Unit Price' becomes 'Unit_Price'. Any character
        /// above 256 gives 'Column_&lt;index&gt;' instead.
        /// </summary>
        private static string ToColumnName(string value, int columnIndex)
        {
            StringBuilder resultName = new StringBuilder();
            char[] nameChars = value.ToCharArray();

            int invalidCount = 0;
            for (int i = 0; i < nameChars.Length; i++)
            {
                switch (nameChars[i])
                {
                    case '_':
                        if (resultName.Length > 0 && resultName[resultName.Length - 1] != '_')
                        {
                            resultName.Append('_');
                            invalidCount++;
                        }

                        break;
                    case ' ':
                    case '#':
                    case '\'':
                    case '(':
                    case ')':
                    case '[':
                    case ']':
                        if (i != (nameChars.Length - 1) && resultName.Length > 0 &&
                            resultName[resultName.Length - 1] != '_')
                        {
                            resultName.Append('_');
                            invalidCount++;
                        }

                        break;
                    default:
                        if (nameChars[i] > 256)
                            return "Column_" + PalFormatter.IntToStr(columnIndex);

                        resultName.Append(nameChars[i]);
                        break;
                }
            }

            // invalidCount counts the underscores that were added, so equality means nothing else
            // survived. For example, '__' and '(#)' both reduce to an empty name and get the
            // default.
            if (invalidCount == resultName.Length)
                return "Column_" + PalFormatter.IntToStr(columnIndex);

            if (resultName.Length == 0)
                return "Column_" + PalFormatter.IntToStr(columnIndex);

            return resultName.ToString();
        }
    }
}
