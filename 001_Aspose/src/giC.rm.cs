/*
 * Turns one worksheet's cells into a stream of binary cell records grouped in blocks of 32 rows,
 * and counts a byte offset for each block in Records. When context.auis supplies a sheet reader,
 * the constructor serializes the rows at once into a temporary file or a memory buffer, and Write
 * later copies those bytes out. Otherwise the constructor only reserves one Records entry per
 * expected block, and Write serializes the rows straight from a RowReader. WriteRows walks rows
 * and cells, collects runs of integer or empty cells, and hands them to WriteNumberRun and
 * WriteBlankRun. At each block boundary FlushBlock emits the row records, the cell records and an
 * offset record. FirstRow, LastRow, FirstColumn and ColumnCount are set by WriteRows, so with a
 * reader they are known after construction and otherwise only after Write.
 */
using System;

internal sealed class SheetIndexSource
{
    /// <summary>
    /// True when rows were serialized in the constructor. Write then replays the stored bytes
    /// instead of reading the worksheet.
    /// </summary>
    private readonly bool hasReader;

    /// <summary>
    /// Holds the rows serialized in the constructor when no temporary folder (context.auit) is
    /// given. It is null in every other case.
    /// </summary>
    private System.IO.MemoryStream bufferedData;

    /// <summary>
    /// The path of the temporary file holding the serialized rows when context.auit is set. Write
    /// deletes this file after copying it.
    /// </summary>
    private string tempFilePath;

    internal int FirstRow;

    internal int LastRow;

    internal int FirstColumn;

    [FieldFlagAttribute]
    private Aspose.Cells.Worksheet worksheet;

    [FieldFlagAttribute]
    private Aspose.Cells.Cells cells;

    [FieldFlagAttribute]
    private ExportContext3 context;

    /// <summary>
    /// The byte length of the rows serialized in the constructor. It stays -1 when nothing was
    /// serialized up front.
    /// </summary>
    internal readonly int DataSize;

    internal int ColumnCount;

    /// <summary>
    /// Gets one entry per 32-row block. FlushBlock adds the output position of each block's offset
    /// record, measured from the start of the row data.
    /// </summary>
    internal IndexList Records = new IndexList();

    /// <summary>
    /// Decides whether rich-value cells are written as formulas through context.auiz. It is set
    /// from context.auiu.chps or from the workbook setting cirt.ciws.
    /// </summary>
    private bool writeRichValues;

    /// <summary>
    /// Collects single-cell areas for string cells that match the condition in WriteRows. It stays
    /// null until the first such cell and never holds more than 8192 areas.
    /// </summary>
    internal FlagHolder ShapeAreas;

    /// <summary>
    /// The sheet index is used both to pick the worksheet and to build the temporary file name.
    /// </summary>
    internal SheetIndexSource(ExportContext3 context, int sheetIndex)
    {
        this.context = context;
        worksheet = context.auip.bcdx.Worksheets[sheetIndex];
        cells = worksheet.Cells;
        var size = -1;
        writeRichValues = context.auiu != null && context.auiu.chps || context.auip.bcdx.cirt.ciws;
        if (context.auis != null)
        {
            // A null reader from auwm means this sheet has no reader, so the cells are serialized
            // later in Write.
            var reader = context.auis.auwm(worksheet);
            if (reader != null)
            {
                hasReader = true;
                if (context.auit != null)
                {
                    // The file name joins the context.auit prefix, a fixed part, the sheet index
                    // and a suffix, so each sheet of one export gets its own file.
                    tempFilePath = context.auit + StringTable.xjd(-301928306) + NumberFormatter.FormatInt(sheetIndex) + StringTable.xjd(-301373196);
                    var stream = System.IO.File.Create(tempFilePath);
                    try
                    {
                        var writer = new BinaryStreamWriter(stream);
                        WriteRows(writer, reader);
                    }
                    catch (Exception e)
                    {
                        // On any failure while writing, the partial file is closed and deleted,
                        // and tempFilePath is cleared. A CellsException is thrown again unchanged,
                        // while any other exception is reported and wrapped as an IO
                        // CellsException.
                        stream.Close();
                        System.IO.File.Delete(tempFilePath);
                        tempFilePath = null;
                        if (e is Aspose.Cells.CellsException)
                        {
                            throw (Aspose.Cells.CellsException)e;
                        }
                        else
                        {
                            ExceptionFormatter.ReportException(e);
                            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301928199) + e.Message);
                        }
                    }
                    // The file is closed right after its size is read. Write opens it again by its
                    // path.
                    size = (int)stream.Length;
                    stream.Close();
                }
                else
                {
                    // The buffer starts with a capacity of about 1 MB, so that large sheets do not
                    // grow the stream many times while rows are written.
                    bufferedData = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream(1024000);
                    var writer = new BinaryStreamWriter(bufferedData);
                    WriteRows(writer, reader);
                    size = (int)bufferedData.Length;
                    // If more than a tenth of the capacity is unused, the data is copied into an
                    // array of its exact size. Example: 100,000 bytes in a 1,024,000-byte buffer
                    // gives 924,000 × 10 > 100,000, so the buffer is shrunk. The new stream is
                    // read-only, with its buffer exposed.
                    if ((bufferedData.Capacity - size) * 10 > size)
                    {
                        var array = new byte[size];
                        Array.Copy(bufferedData.GetBuffer(), array, bufferedData.Length);
                        bufferedData = new System.IO.MemoryStream(array, 0, array.Length, writable: false, publiclyVisible: true);
                    }
                }
            }
            else
            {
                hasReader = false;
            }
        }
        else
        {
            hasReader = false;
        }
        DataSize = size;
        // Without a reader, the block count is worked out ahead of time, so Records already has
        // one slot per 32-row block between the first and last used row before Write runs.
        if (!hasReader)
        {
            var rowIndexes = cells.cbnh();
            if (rowIndexes.onh() > 0)
            {
                // Rows are searched up to row 65535. A negative result is turned into a position
                // through -lastIndex - 1 and then resolved by onh. No slots are added when the
                // final index is negative.
                var lastIndex = rowIndexes.oni(65535);
                if (lastIndex < 0)
                {
                    lastIndex = rowIndexes.onh(-lastIndex - 1, true);
                }

                if (lastIndex > -1)
                {
                    var lastRow = rowIndexes.onh(lastIndex);
                    var firstIndex = rowIndexes.onk(0);
                    if (firstIndex < lastIndex)
                    {
                        var firstRow = rowIndexes.onh(firstIndex);
                        // Adds lastRow / 32 - firstRow / 32 + 1 zero entries. Example: rows 10 to
                        // 100 give 3 - 0 + 1 = 4 slots. When only one row index exists, the else
                        // branch adds a single slot.
                        for (var blockCount = lastRow / 32 - firstRow / 32; blockCount > -1; blockCount--)
                        {
                            Records.lxu(0);
                        }
                    }
                    else
                    {
                        Records.lxu(0);
                    }
                }
            }
        }
    }

    internal void Write(BinaryStreamWriter output)
    {
        if (hasReader)
        {
            if (tempFilePath != null)
            {
                // The temporary file is deleted in the finally block, whether or not the copy
                // succeeds.
                var fileStream = System.IO.File.OpenRead(tempFilePath);
                try
                {
                    CommonHelper.CopyStream(fileStream, output.GetStream());
                }
                finally
                {
                    fileStream.Close();
                    System.IO.File.Delete(tempFilePath);
                }
            }
            else if (bufferedData != null)
            {
                // Rewinds first, because the buffer's position may be left at its end after
                // writing or an earlier Write.
                bufferedData.Seek(0L, System.IO.SeekOrigin.Begin);
                bufferedData.WriteTo(output.GetStream());
            }
        }
        else
        {
            // Without a reader, the rows are serialized straight into the final output here, and
            // this is when the row and column bounds are computed.
            WriteRows(output, new RowReader(worksheet));
        }
    }

    /// <summary>
    /// Serializes all rows, in blocks of 32 rows. Each block is made of row records buffered in
    /// rowData, then the cell records buffered in cellData, then an offset record written by
    /// FlushBlock. Cells of type Integer and Null are held back in numbers and styles and written
    /// as runs. While numbers is not empty, styles[i] belongs to numbers[i]; when numbers is empty,
    /// styles is a pending run of blank cells.
    /// </summary>
    private void WriteRows(BinaryStreamWriter output, ISheetReader reader)
    {
        Records.lxu();
        LastRow = 0;
        ColumnCount = 0;
        // If the reader has no rows, the bounds are set to 0, and no block is written and no
        // Records entry is added.
        var row = reader.Format();
        if (row == null)
        {
            FirstRow = 0;
            FirstColumn = 0;
        }
        else
        {
            var cellData = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream(128000);
            var cellWriter = new BinaryStreamWriter(cellData);
            var rowData = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream(640);
            var rowWriter = new BinaryStreamWriter(rowData);
            // Block offsets written to Records are measured from this position, not from the start
            // of the stream.
            var startPosition = (int)output.GetPosition();
            FirstRow = -1;
            FirstColumn = -1;
            var firstRowIndex = row.GetDepth();
            // blockEnd is the last row of the 32-row block holding the first row. Example: for row
            // 70, 70 - 6 + 31 = 95, so that block covers rows 64 to 95.
            var blockEnd = firstRowIndex - firstRowIndex % 32 + 31;
            int firstColumn = 0;
            int nextColumn = 0;
            BorderStyles rowKey = new BorderStyles();
            IndexList numbers = new IndexList();
            IndexList styles = new IndexList();
            var offsets = new System.Collections.ArrayList();
            // When aocx or aocy(200) reports true, the method returns at once. The current block
            // is not flushed, and the bounds keep the values they have at that moment.
            var monitor = worksheet.cizr().cisg;
            if (monitor.aocx())
            {
                return;
            }
            do
            {
                if (monitor.aocy(200))
                {
                    return;
                }

                // Resolves the row's key into rowKey. Row-level style data is used only when yyn()
                // holds; otherwise 15 is the default style.
                var rowInfo = row.ResolveKey(rowKey, 31);
                int rowStyle;
                bool hasRowStyle;
                if (rowInfo.yyn())
                {
                    rowStyle = row.GetSize2();
                    hasRowStyle = true;
                }
                else
                {
                    rowStyle = 15;
                    hasRowStyle = false;
                }

                // Style indexes of 4095 and above fall back to 15, here and for every cell style
                // below.
                if (rowStyle >= 4095)
                {
                    rowStyle = 15;
                }

                var rowIndex = rowInfo.yyf;
                // Flushes every block that ends before this row. A gap in rows therefore produces
                // extra empty blocks. Example: rows 70 then 200 flush at blockEnd 95, 127, 159 and
                // 191. Only the first flush carries data, but each one adds a Records entry and an
                // offset record.
                while (rowIndex > blockEnd)
                {
                    FlushBlock(offsets, cellData, rowData, output, startPosition);
                    blockEnd += 32;
                }

                // Rows above 65535 end the serialization. The blocks flushed before this point are
                // kept.
                if (rowIndex > 65535)
                {
                    break;
                }

                firstColumn = 0;
                nextColumn = 0;
                // firstColumn and nextColumn stay 0 for a row without cells. The row record still
                // gets written, but the row does not count toward the bounds.
                var cell = reader.Value();
                if (cell != null)
                {
                    firstColumn = cell.bwab;
                    if (firstColumn < FirstColumn || FirstColumn < 0)
                    {
                        FirstColumn = firstColumn;
                    }

                    do
                    {
                        if (monitor.aocy(200))
                        {
                            return;
                        }

                        int column = cell.bwab;
                        // Columns above 255 end this row's cells. Any pending run is written after
                        // the loop.
                        if (column > 255)
                        {
                            break;
                        }

                        // A pending integer run must be written before a gap in columns, because a
                        // run record covers only consecutive columns ending at nextColumn.
                        if (column > nextColumn && numbers.lxt() > 0)
                        {
                            WriteNumberRun(cellWriter, numbers, styles, rowIndex, nextColumn);
                        }

                        // An integer run also ends when the next cell is not an integer.
                        if (numbers.lxt() > 0)
                        {
                            if (cell.bwad != ValueKind5.Integer)
                            {
                                WriteNumberRun(cellWriter, numbers, styles, rowIndex, nextColumn);
                            }
                        }
                        else if (styles.lxt() > 0)
                        {
                            // A blank run ends at any cell that is not Null, and also at a gap
                            // wider than 3 columns.
                            if (cell.bwad != ValueKind5.Null)
                            {
                                WriteBlankRun(cellWriter, styles, rowIndex, nextColumn);
                            }
                            else if (column - nextColumn > 3)
                            {
                                WriteBlankRun(cellWriter, styles, rowIndex, nextColumn);
                            }
                            else if (nextColumn < column)
                            {
                                // A gap of up to 3 columns between empty cells is filled with the
                                // row style, or the column style, or 15. Example: blanks at
                                // columns 2 and 3, then a Null at column 5, add the style for
                                // column 4 to the run, so one run covers columns 2 to 5.
                                for (var j = nextColumn; j < column; j++)
                                {
                                    if (hasRowStyle)
                                    {
                                        styles.lxu(rowStyle);
                                        continue;
                                    }

                                    var columnStyle = cells.cbmi.aguj(j);
                                    styles.lxu((columnStyle >= 0) ? columnStyle : 15);
                                }
                            }
                        }

                        // A cell style of -1 falls back to the row style when the row has one.
                        // Otherwise it uses the column style from cbmi.aguj, or 15 when that is
                        // negative.
                        var style = cell.bwac;
                        if (style == -1)
                        {
                            if (hasRowStyle)
                            {
                                style = rowStyle;
                            }
                            else
                            {
                                style = cells.cbmi.aguj(column);
                                if (style < 0)
                                {
                                    style = 15;
                                }
                            }
                        }

                        if (style >= 4095)
                        {
                            style = 15;
                        }

                        switch (cell.bwad)
                        {
                            case ValueKind5.Integer:
                                numbers.lxu((int)cell.bwae);
                                styles.lxu(style);
                                break;
                            case ValueKind5.Number:
                                // Writes record 515 with a length of 14: row, column and style (6
                                // bytes), then the 8-byte double.
                                cellWriter.WriteShort((short)515);
                                cellWriter.WriteShort((short)14);
                                cellWriter.WriteUShort((ushort)rowIndex);
                                cellWriter.WriteShort((short)column);
                                cellWriter.WriteShort((short)style);
                                cellWriter.WriteBytes(System.BitConverter.GetBytes((double)cell.bwae));
                                break;
                            case ValueKind5.String:
                                var text = (CellText)cell.bwae;
                                var stringIndex = text.Extra;
                                // Long strings without an index get one by being added through
                                // auix...cjbz.umr. auwm is set true around that call and false
                                // after it.
                                if (stringIndex < 0 && text.Text.Length > 255 && hasReader)
                                {
                                    context.auis.auwm(true);
                                    text = context.auix.Worksheets.cjbz.umr(text.Text);
                                    context.auis.auwm(false);
                                    stringIndex = text.Extra;
                                }

                                // A string with no index is written inline as record 516. The
                                // length field covers row, column, style, character count and a
                                // flag byte (9 bytes), plus the encoded bytes.
                                if (stringIndex < 0)
                                {
                                    cellWriter.WriteShort((short)516);
                                    if (string.IsNullOrEmpty(text.Text))
                                    {
                                        cellWriter.WriteShort((short)9);
                                        cellWriter.WriteUShort((ushort)rowIndex);
                                        cellWriter.WriteShort((short)column);
                                        cellWriter.WriteShort((short)style);
                                        cellWriter.WriteShort((short)0);
                                        cellWriter.WriteByte((byte)0);
                                    }
                                    else
                                    {
                                        var array = StringCodec.acha(text.Text);
                                        cellWriter.WriteShort((short)(9 + array.Length));
                                        cellWriter.WriteUShort((ushort)rowIndex);
                                        cellWriter.WriteShort((short)column);
                                        cellWriter.WriteShort((short)style);
                                        cellWriter.WriteShort((short)text.Text.Length);
                                        // The flag is 1 when acha produced more bytes than the
                                        // text has characters, and 0 otherwise.
                                        cellWriter.WriteByte((byte)((text.Text.Length != array.Length) ? 1 : 0));
                                        cellWriter.WriteBytesCount(array, array.Length);
                                    }
                                }
                                else
                                {
                                    // An indexed string is written as record 253 with a length of
                                    // 10: row, column and style, then the 4-byte index.
                                    cellWriter.WriteShort((short)253);
                                    cellWriter.WriteShort((short)10);
                                    cellWriter.WriteUShort((ushort)rowIndex);
                                    cellWriter.WriteShort((short)column);
                                    cellWriter.WriteShort((short)style);
                                    // For a cell whose bwaf is set and whose text reports IsError,
                                    // its area is added to ShapeAreas. The first such cell also
                                    // sets ShapeAreas.boif and boie from the cell's RowData.
                                    if (cell.bwaf && text.IsError())
                                    {
                                        var data = (RowData)cell.bwae;
                                        if (ShapeAreas == null)
                                        {
                                            ShapeAreas = new FlagHolder();
                                            ShapeAreas.boif = data.asin;
                                            ShapeAreas.boie = data.asim;
                                        }

                                        if (ShapeAreas.boig.Count < 8192)
                                        {
                                            var cellArea = new Aspose.Cells.CellArea();
                                            cellArea.EndRow = rowIndex;
                                            cellArea.StartRow = rowIndex;
                                            cellArea.StartColumn = cell.bwab;
                                            cellArea.EndColumn = cell.bwab;
                                            ShapeAreas.boig.Add(cellArea);
                                        }
                                    }

                                    cellWriter.WriteInt(stringIndex);
                                }

                                break;
                            // Booleans and errors share record 517 with a length of 8. The value
                            // byte is followed by a flag, which is 0 for a boolean and 1 for an
                            // error code.
                            case ValueKind5.Boolean:
                                cellWriter.WriteShort((short)517);
                                cellWriter.WriteShort((short)8);
                                cellWriter.WriteUShort((ushort)rowIndex);
                                cellWriter.WriteShort((short)column);
                                cellWriter.WriteShort((short)style);
                                cellWriter.WriteByte((byte)(((bool)cell.bwae) ? 1 : 0));
                                cellWriter.WriteByte((byte)0);
                                break;
                            case ValueKind5.Error:
                                cellWriter.WriteShort((short)517);
                                cellWriter.WriteShort((short)8);
                                cellWriter.WriteUShort((ushort)rowIndex);
                                cellWriter.WriteShort((short)column);
                                cellWriter.WriteShort((short)style);
                                cellWriter.WriteByte((byte)cell.bwae);
                                cellWriter.WriteByte((byte)1);
                                break;
                            case ValueKind5.RichValue:
                                // A rich value becomes a formula record only when writeRichValues
                                // is set and auiz returns a formula. Otherwise it is written as
                                // record 517 with value 15 and flag 1.
                                if (writeRichValues)
                                {
                                    var cellRichValue = cell.bwae as Aspose.Cells.CellRichValue;
                                    var richFormula = context.auiz(cellRichValue, rowIndex, column);
                                    if (richFormula != null)
                                    {
                                        WriteFormula(richFormula, rowIndex, column, style, cellWriter);
                                        if (richFormula.avcz == ValueKind5.String)
                                        {
                                            new ContinuedStringRecord((string)richFormula.avda).Serialize(cellWriter);
                                        }

                                        break;
                                    }
                                }

                                cellWriter.WriteShort((short)517);
                                cellWriter.WriteShort((short)8);
                                cellWriter.WriteUShort((ushort)rowIndex);
                                cellWriter.WriteShort((short)column);
                                cellWriter.WriteShort((short)style);
                                cellWriter.WriteByte((byte)15);
                                cellWriter.WriteByte((byte)1);
                                break;
                            case ValueKind5.Null:
                                styles.lxu(style);
                                break;
                            case ValueKind5.Formula:
                                var formula = (FormulaCell)cell.bwae;
                                // Formula cells with a null avcy produce no record at all,
                                // although they still advance nextColumn.
                                if (formula.avcy != null)
                                {
                                    var formulaRecord = new FormulaCellRecord(formula.avcy);
                                    // The options byte starts from the workbook setting. Bit 1 is
                                    // added when avdl() holds and bit 8 when the formula can
                                    // spill, matching WriteFormula.
                                    var options = worksheet.cizr().cirt.ciuu.cfke();
                                    if (formula.avdl())
                                    {
                                        options = (byte)(options | 1);
                                    }

                                    if (formula.CanSpill(true))
                                    {
                                        options = (byte)(options | 8);
                                    }

                                    formulaRecord.WriteCellValue((ushort)rowIndex, (byte)column, (ushort)style, formula.avcz, formula.avda, options);
                                    formulaRecord.Serialize(cellWriter);
                                    // An array formula is followed by a CellAreaRecord3 when
                                    // avdj() holds, and by a ChartRecord2 otherwise. A cell-based
                                    // formula is followed by a CommentRecord2 instead.
                                    if (formula.IsArrayFormula())
                                    {
                                        if (formula.avdj())
                                        {
                                            var areaRecord = new CellAreaRecord3();
                                            areaRecord.WriteCellArea(formula);
                                            areaRecord.Serialize(cellWriter);
                                        }
                                        else
                                        {
                                            var chartRecord = new ChartRecord2();
                                            chartRecord.lmk(formula);
                                            chartRecord.Serialize(cellWriter);
                                        }
                                    }
                                    else if (formula.IsCellBased())
                                    {
                                        new CommentRecord2(formula).Serialize(cellWriter);
                                    }

                                    // A string result is written as its own record right after the
                                    // formula's records.
                                    if (formula.avcz == ValueKind5.String)
                                    {
                                        new ContinuedStringRecord((string)formula.avda).Serialize(cellWriter);
                                    }
                                }

                                break;
                        }

                        // nextColumn is always one past the last cell handled. The run writers
                        // count back from it to find the run's first column.
                        nextColumn = column + 1;
                        cell = reader.Value();
                    }
                    while (cell != null);

                    // A row ends with at most one pending run, either integers or blanks, and it
                    // is written before the row record is built.
                    if (numbers.lxt() > 0)
                    {
                        WriteNumberRun(cellWriter, numbers, styles, rowIndex, nextColumn);
                    }
                    else if (styles.lxt() > 0)
                    {
                        WriteBlankRun(cellWriter, styles, rowIndex, nextColumn);
                    }
                }

                // A row record is written for every row, even one without cells. Its column range
                // is firstColumn to nextColumn, with nextColumn exclusive.
                var rowRecord = new RowRecord();
                rowRecord.WriteRowFormat(rowInfo, firstColumn, nextColumn);
                // The first row of a block starts offsets with three entries: the output position
                // at the start of the block, the size of this row record, and 0 as the start of
                // cellData.
                if (offsets.Count < 1)
                {
                    offsets.Add((uint)output.GetPosition());
                    var position = rowData.Position;
                    rowRecord.Serialize(rowWriter);
                    offsets.Add((uint)(rowData.Position - position));
                    offsets.Add(0u);
                }
                else
                {
                    rowRecord.Serialize(rowWriter);
                }

                // Only rows with cells move the bounds and add an offset. Each offset added is the
                // end position of that row's cells in cellData, which is also where the next row's
                // cells start.
                if (nextColumn > 0)
                {
                    if (nextColumn > ColumnCount)
                    {
                        ColumnCount = nextColumn;
                    }

                    if (FirstRow < 0)
                    {
                        FirstRow = rowIndex;
                    }

                    LastRow = rowIndex;
                    offsets.Add((uint)cellData.Position);
                }

                row = reader.Format();
            }
            while (row != null);

            // A cancellation found after the last row skips the final flush, so the block in
            // progress is not written.
            if (monitor.aocx())
            {
                return;
            }

            FlushBlock(offsets, cellData, rowData, output, startPosition);
            // If no row had cells, the bounds stay at 0. Otherwise LastRow is made exclusive.
            // Example: rows 5 to 9 give LastRow 10.
            if (FirstRow < 0)
            {
                FirstRow = 0;
                FirstColumn = 0;
            }
            else
            {
                LastRow++;
            }
        }
    }

    /// <summary>
    /// Ends one 32-row block. It writes the buffered row records, then the buffered cell records,
    /// then records in Records where the offset record starts, and finally writes that record with
    /// the offsets. An empty offsets list writes no data, but still adds a Records entry and an
    /// empty record.
    /// </summary>
    private void FlushBlock(System.Collections.ArrayList offsets, System.IO.MemoryStream cellData, System.IO.MemoryStream rowData, BinaryStreamWriter output, int startPosition)
    {
        if (offsets.Count > 0)
        {
            // Entry 1, the size of the first row record, becomes that size minus all buffered row
            // bytes, stored as uint. Example: three 20-byte row records give 20 - 60, which wraps
            // to 2^32 - 40.
            offsets[1] = (uint)((uint)offsets[1] - rowData.Position);
            // With no cell data, only the first two entries are kept. Otherwise the last end
            // position is dropped, so the entries from index 2 on are the start offsets of each
            // non-empty row's cells.
            if (cellData.Length < 1)
            {
                offsets.RemoveRange(2, offsets.Count - 2);
            }
            else
            {
                offsets.RemoveAt(offsets.Count - 1);
            }

            // Clearing both buffers with SetLength(0) leaves them ready for the next block without
            // making new streams.
            var stream = output.GetStream();
            rowData.WriteTo(stream);
            rowData.SetLength(0L);
            cellData.WriteTo(stream);
            cellData.SetLength(0L);
        }

        // This position comes after the block data and before the offset record, so each Records
        // entry points at a block's offset record.
        Records.lxu((int)output.GetPosition() - startPosition);
        var record = new PageBreaksRecord();
        record.SetOffsets(offsets);
        record.Serialize(output);
        // Offsets must be empty for the next block, because WriteRows checks Count < 1 to find a
        // block's first row.
        offsets.Clear();
    }

    /// <summary>
    /// Writes a single formula record using the same option bits as the formula case in WriteRows.
    /// The caller writes any trailing string record.
    /// </summary>
    private void WriteFormula(FormulaCell formula, int row, int column, int style, BinaryStreamWriter writer)
    {
        var formulaRecord = new FormulaCellRecord(formula.avcy);
        var options = worksheet.cizr().cirt.ciuu.cfke();
        if (formula.avdl())
        {
            options = (byte)(options | 1);
        }

        if (formula.CanSpill(true))
        {
            options = (byte)(options | 8);
        }

        formulaRecord.WriteCellValue((ushort)row, (byte)column, (ushort)style, formula.avcz, formula.avda, options);
        formulaRecord.Serialize(writer);
    }

    /// <summary>
    /// Writes a pending integer run as one record. The column given is one past the run's end, so
    /// the first column is column - count. lxu() is called on both lists afterwards, before the
    /// next run is collected.
    /// </summary>
    private void WriteNumberRun(BinaryStreamWriter writer, IndexList values, IndexList styles, int row, int column)
    {
        var count = values.lxt();
        column -= count;
        // A single value uses record 638 with a length of 10: row, column, style and the 4-byte
        // value.
        if (count == 1)
        {
            writer.WriteShort((short)638);
            writer.WriteShort((short)10);
            writer.WriteUShort((ushort)row);
            writer.WriteShort((short)column);
            writer.WriteShort((short)styles[0]);
            writer.WriteInt(values[0]);
        }
        else
        {
            // Several values use record 189. Its length is 6 + 6 × count: row, first column and
            // last column, plus a style and a 4-byte value per cell. Example: 3 values ending
            // before column 7 start at column 4, have length 24 and end with last column 6.
            writer.WriteShort((short)189);
            writer.WriteShort((short)(6 + 6 * count));
            writer.WriteUShort((ushort)row);
            writer.WriteShort((short)column);
            for (var i = 0; i < count; i++)
            {
                writer.WriteShort((short)styles[i]);
                writer.WriteInt(values[i]);
                column++;
            }

            // After the loop, column is one past the run, so column - 1 is the last column
            // covered.
            writer.WriteShort((short)(column - 1));
        }

        values.lxu();
        styles.lxu();
    }

    /// <summary>
    /// Writes a pending blank run the same way as WriteNumberRun, with styles only.
    /// </summary>
    private void WriteBlankRun(BinaryStreamWriter writer, IndexList styles, int row, int column)
    {
        var count = styles.lxt();
        // A single blank uses record 513 with a length of 6. Several use record 190 with a length
        // of 6 + 2 × count. Example: 4 blanks ending before column 10 start at column 6, have
        // length 14 and end with last column 9.
        column -= count;
        if (count == 1)
        {
            writer.WriteShort((short)513);
            writer.WriteShort((short)6);
            writer.WriteUShort((ushort)row);
            writer.WriteShort((short)column);
            writer.WriteShort((short)styles[0]);
        }
        else
        {
            writer.WriteShort((short)190);
            writer.WriteShort((short)(6 + 2 * count));
            writer.WriteUShort((ushort)row);
            writer.WriteShort((short)column);
            for (var i = 0; i < count; i++)
            {
                writer.WriteShort((short)styles[i]);
                column++;
            }

            writer.WriteShort((short)(column - 1));
        }

        styles.lxu();
    }
}
