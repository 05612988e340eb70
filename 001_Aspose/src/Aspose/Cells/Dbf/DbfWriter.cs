/*
 * Exports one worksheet as a DBF table. Write picks the sheet, then calls Init, WriteHeader,
 * WriteColumns and WriteRecords in that order. Init scans the cells to choose each column's type
 * and byte length. WriteHeader sums those lengths into recordLength, and WriteColumns and
 * WriteRecords use them to lay out the descriptors and fixed-width records. The row at index row
 * supplies field names, and each later row up to MaxRow becomes one record. Dispose and Close
 * release the sheet's access cache and drop references.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Innotion.PureWriter;
using System.Resources;
using Aspose.Cells.Innotion.WebReplacer;
using System.Net.Cache;
using System.Net.Security;
using Aspose.Cells.Charts;
using SkiaSharp;
using Aspose.Cells.Innotion.CondFormat;
using Aspose.Cells.Utility;
using Aspose.Cells.Data;
using Aspose.Cells.Internal;
using Aspose.Cells.Security.Cryptography;
using Aspose.Cells.Drawing;
using Aspose.Cells.Innotion.Wps;
using Aspose.Cells.Parsing;
using Aspose.Cells.Innotion.Globalization;
using Aspose.Cells.Saving;
using Aspose.Cells.Innotion.Helpers;
using Aspose.Cells.Coding;
using Aspose.Cells.Properties;
using Aspose.Cells.Interface;
using Aspose.Cells.Innotion.Settings;
using System.Data;
using Aspose.Cells.Pivot.Calculators;
using Aspose.Cells.Loading;
using Aspose.Cells.Lowcode;
using Aspose.Cells.Innotion.Vsto;
using Aspose.Cells.Linq;
using Aspose.Cells.Innotion.Chartss;
using Aspose.Cells.Base;
using Aspose.Cells.Graphics;
using Aspose.Cells.Slicers;
using Aspose.Cells.Ranges;
using Aspose.Cells.Identity;
using Aspose.Cells.LowCode;
using Aspose.Cells.Innotion.Ods;
using Aspose.Cells.Innotion.Helper;
using Aspose.Cells.LowCode.Validatation;
using Aspose.Cells.Services;
using Aspose.Cells.Services.Android;
using Aspose.Cells.Converter.Dbf;

namespace Aspose.Cells.Dbf
{
    class DbfWriter : ICellsWriter, IDisposable
    {
        /// <summary>
        /// Entry point for ICellsWriter; it only delegates to Write.
        /// </summary>
        public void Save(Stream stream)
        {
            Write(stream);
        }

        /// <summary>
        /// Dispose and Close do the same work. ClearCache returns early once _cells is null, so a
        /// second call only clears the references again.
        /// </summary>
        public void Dispose()
        {
            ClearCache();
            m_workbook = null;
            stream = null;
        }

        public void Close()
        {
            ClearCache();
            m_workbook = null;
            stream = null;
        }

        /// <summary>
        /// The options are converted by DbfSaveOptions.Create. Their ExportAsString flag steers
        /// type inference in Init.
        /// </summary>
        public DbfWriter(Workbook workbook, SaveOptions saveOptions)
        {
            m_workbook = workbook;
            this.saveOptions = DbfSaveOptions.Create(saveOptions);
        }

        public void Write(Stream stream)
        {
            this.stream = stream;
            Cells cells;
            // When EvaHandler.IsEvaluation returns true the first worksheet is exported; otherwise
            // the active worksheet is.
            if (EvaHandler.IsEvaluation(
                    m_workbook,
                    8,
                    FileFormatType.Dif))
            {
                cells = m_workbook.Worksheets[0].Cells;
            }
            else
            {
                cells = m_workbook.Worksheets[m_workbook.Worksheets.ActiveSheetIndex].Cells;
            }

            maxRow = cells.MaxRow;
            // Columns are counted from column 0 to the last data column, so leading empty columns
            // still get fields.
            totalColumns = cells.MaxDataColumn + 1;
            _cells = cells;
            this.columns = new List<DbfColumn>(totalColumns);
            Init();
            WriteHeader();
            WriteColumns();
            WriteRecords();
            stream.Flush();
        }

        void WriteRecords()
        {
            // Template record filled with spaces (32), so unused bytes of every field stay
            // space-padded and byte 0 marks the record valid. A missing row is written as this
            // template, so each row index from row + 1 to maxRow gives exactly one record.
            byte[] array = new byte[recordLength];
            for (int i = 0; i < array.Length; i++)
                array[i] = 32;
            for (int i = this.row + 1; i <= maxRow; i++)
            {
                Row row = _cells.Rows.GetRow(i, true, false, false);
                if (row == null)
                {
                    stream.Write(array, 0, array.Length);
                }
                else
                {
                    byte[] bytes = new byte[recordLength];
                    Buffer.BlockCopy(array, 0, bytes, 0, bytes.Length);
                    bytes[0] = 32; //valid record
                    int index = 1;
                    // Fields are written in Init's column order, at offsets that add up each
                    // Length. General columns and any type without a case only advance index,
                    // leaving spaces.
                    for (int j = 0; j < totalColumns; j++)
                    {
                        DbfColumn dbfColumn = columns[j];
                        Cell cell = row.GetCellOrNull(j);
                        switch (dbfColumn.Type)
                        {
                            case DbfColumnType.Boolean:
                                // Writes 'T' only for a boolean cell holding true. False, empty or
                                // non-boolean cells become 'F'.
                                byte value = (byte) 'F';
                                if (cell != null && cell.Type == CellValueType.IsBool)
                                {
                                    if (cell.BoolValue)
                                    {
                                        value = (byte) 'T';
                                    }
                                }

                                bytes[index] = value;
                                index += dbfColumn.Length;
                                break;
                            case DbfColumnType.Double:
                                // Stores the raw 8-byte binary form of DoubleValue; an empty cell
                                // writes 0.
                                double number = cell == null ? 0 : cell.DoubleValue;
                                byte[] buffer = BitConverter.GetBytes(number);
                                Buffer.BlockCopy(buffer, 0, bytes, index, buffer.Length);
                                index += dbfColumn.Length;
                                break;
                            case DbfColumnType.Character:
                                // Text is ASCII-encoded and copied in at index. The field width
                                // comes from the longest text Init measured for this column.
                                byte[] buffer1 = Encoding.ASCII.GetBytes(cell == null ? "" : cell.StringValue);
                                Buffer.BlockCopy(buffer1, 0, bytes, index, buffer1.Length);
                                index += dbfColumn.Length;
                                break;
                            case DbfColumnType.WideCharacter:
                                // Wide text is UTF-16 little-endian, two bytes per character,
                                // which matches the doubled lengths Init computes.
                                byte[] buffer2 = Encoding.Unicode.GetBytes(cell == null ? "" : cell.StringValue);
                                Buffer.BlockCopy(buffer2, 0, bytes, index, buffer2.Length);
                                index += dbfColumn.Length;
                                break;
                            default:
                                index += dbfColumn.Length;
                                break;
                        }
                    }

                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Builds one DbfColumn for each column from 0 to totalColumns - 1. Names come from the
        /// name row's cells, or "Column1", "Column2" and so on when the cell is absent, cut to 11
        /// characters. Every column starts as General, and Init gives a length only to columns that
        /// later take a type.
        /// </summary>
        void Init()
        {
            Row row = _cells.Rows.GetRow(this.row, true, false, false);
            for (int i = 0; i < totalColumns; i++)
            {
                Cell cell = (row == null ? null : row.GetCell(i, true, false));
                DbfColumn dbfColumn = new DbfColumn();
                dbfColumn.Type = DbfColumnType.General;
                columns.Add(dbfColumn);
                dbfColumn.Name = (cell == null ? "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i + 1) : cell.StringValue);
                // valid values are 0-10 .
                if (dbfColumn.Name.Length > 11)
                {
                    dbfColumn.Name = dbfColumn.Name.Substring(0, 11);
                }
            }

            // Longest text seen so far in each column, in characters.
            int[] maxText = new int[totalColumns];
            // This pass over the data rows only widens choices. Once text appears a column stays
            // text, and non-ASCII text promotes it to WideCharacter, which is never demoted.
            // Length only grows, so a Double column that turns text keeps at least its 8 bytes.
            for (int i = this.row + 1; i <= maxRow; i++)
            {
                row = _cells.Rows.GetRow(i, true, false, false);
                if (row == null)
                {
                    continue;
                }

                for (int j = 0; j < totalColumns; j++)
                {
                    DbfColumn dbfColumn = columns[j];
                    Cell cell = row.GetCellOrNull(j);

                    // With ExportAsString every cell is measured as text, empty ones included. The
                    // column becomes Character unless non-ASCII text was seen, and its Length is
                    // maxText in characters, doubled for wide. Example: a longest text of "abc"
                    // gives 3 bytes as Character or 6 as WideCharacter.
                    if (saveOptions.ExportAsString)
                    {
                        string text = (cell == null ? "" : cell.StringValue);
                        if (dbfColumn.Type != DbfColumnType.WideCharacter)
                        {
                            bool isASCII = BiffStringHelper.IsASCII(text);
                            if (!isASCII)
                            {
                                dbfColumn.Type = DbfColumnType.WideCharacter;
                            }
                            else if (dbfColumn.Type == DbfColumnType.General)
                            {
                                dbfColumn.Type = DbfColumnType.Character;
                            }
                        }

                        if (maxText[j] < text.Length) maxText[j] = text.Length;
                        int length = dbfColumn.Type == DbfColumnType.Character ? maxText[j] : maxText[j] * 2;
                        if (dbfColumn.Length < length)
                        {
                            dbfColumn.Length = length;
                        }
                    }
                    else if (cell != null)
                    {
                        string cellText = cell.StringValue;
                        if (maxText[j] < cellText.Length) maxText[j] = cellText.Length;
                        // Without ExportAsString the cell's value type decides, and absent cells
                        // change nothing.
                        switch (cell.Type)
                        {
                            case CellValueType.IsBool:
                                // Booleans keep a General or Boolean column as Boolean with a
                                // 1-byte field. In a column that is already text or Double they
                                // fall back to text at least 5 characters wide, or 10 bytes when
                                // wide.
                                if (dbfColumn.Type == DbfColumnType.General || dbfColumn.Type == DbfColumnType.Boolean)
                                {
                                    dbfColumn.Type = DbfColumnType.Boolean;
                                    dbfColumn.Length = 1;
                                }
                                else
                                {
                                    dbfColumn.Type = dbfColumn.Type == DbfColumnType.WideCharacter
                                        ? DbfColumnType.WideCharacter
                                        : DbfColumnType.Character;
                                    int len = dbfColumn.Type == DbfColumnType.Character ? Math.Max(5, maxText[j]) : Math.Max(5, maxText[j]) * 2;
                                    if (dbfColumn.Length < len) dbfColumn.Length = len;
                                }
                                break;
                            case CellValueType.IsNumeric:
                                // Numbers keep a General or Double column as Double with 8 bytes.
                                // A Boolean or text column that receives a number switches to, or
                                // stays, text.
                                if (dbfColumn.Type == DbfColumnType.General || dbfColumn.Type == DbfColumnType.Double)
                                {
                                    dbfColumn.Type = DbfColumnType.Double;
                                    dbfColumn.Length = 8;
                                }
                                else
                                {
                                    // Once a column is Boolean or text, numbers are measured as
                                    // text.
                                    string text = cell.StringValue;
                                    if (dbfColumn.Type != DbfColumnType.WideCharacter)
                                    {
                                        bool isASCII = BiffStringHelper.IsASCII(text);
                                        if (!isASCII)
                                        {
                                            dbfColumn.Type = DbfColumnType.WideCharacter;
                                        }
                                        else
                                        {
                                            dbfColumn.Type = DbfColumnType.Character;
                                        }
                                    }

                                    int length = dbfColumn.Type == DbfColumnType.Character
                                        ? maxText[j]
                                        : maxText[j] * 2;
                                    if (dbfColumn.Length < length) dbfColumn.Length = length;
                                }

                                break;
                            case CellValueType.IsNull:
                                break;
                            default:
                                // Any other value type is written as text. This makes the column
                                // Character or WideCharacter, even when it was Boolean or Double
                                // before.
                                string s = cell.StringValue;
                                if (dbfColumn.Type != DbfColumnType.WideCharacter)
                                {
                                    bool isASCII = BiffStringHelper.IsASCII(s);
                                    if (!isASCII)
                                    {
                                        dbfColumn.Type = DbfColumnType.WideCharacter;
                                    }
                                    else
                                    {
                                        dbfColumn.Type = DbfColumnType.Character;
                                    }
                                }

                                var l = dbfColumn.Type == DbfColumnType.Character ? maxText[j] : maxText[j] * 2;
                                if (dbfColumn.Length < l)
                                {
                                    dbfColumn.Length = l;
                                }

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bytes written: 0x30 at offset 0, then the current year minus 1900, the month and the
        /// day. maxRow goes at offset 4, the header length at 8 and the record length at 10. Bytes
        /// 12 to 31 stay zero, so the reader's language driver byte 29 maps to ASCII.
        /// </summary>
        void WriteHeader()
        {
            byte[] bytes = new byte[32];
            int offset = 0;
            bytes[offset++] = 0x30;
            DateTime now = DateTime.Now;
            bytes[offset++] = (byte) (now.Year - 1900);
            bytes[offset++] = (byte) now.Month;
            bytes[offset++] = (byte) now.Day;
            Array.Copy(BitConverter.GetBytes(maxRow), 0, bytes, offset, 4);
            offset += 4;
            // One 32-byte descriptor per column plus the master header, plus 1 byte for the 0x0D
            // terminator: 3 columns give 4 * 32 + 1 = 129.
            int headerLen = (columns.Count + 1) * 32 + 1;
            Array.Copy(BitConverter.GetBytes(headerLen), 0, bytes, offset, 2);
            offset += 2;
            recordLength = 1; // Deletion flag
            // Example: Boolean (1) + Double (8) + Character (10) gives 1 + 19 = 20 bytes.
            foreach (DbfColumn col in columns)
            {
                recordLength += col.Length;
            }

            // Only the first two bytes of the int are copied, matching the UInt16 the reader takes
            // at offset 10.
            Array.Copy(BitConverter.GetBytes(recordLength), 0, bytes, offset, 2);
            offset += 2;

            stream.Write(bytes, 0, 32);
        }

        /// <summary>
        /// Each descriptor has the name in bytes 0 to 10, the type at 11 and the length at 16 to
        /// 17, with all other bytes zero. Array.Clear resets the shared buffer, so a shorter name
        /// keeps no bytes from the previous descriptor.
        /// </summary>
        void WriteColumns()
        {
            _CurrentEncoding = DbfReader.GetEncoding(0);
            byte[] bytes = new byte[32];
            foreach (DbfColumn col in columns)
            {
                Array.Clear(bytes, 0, bytes.Length);
                int offset = 0;
                // ASCII gives one byte per character, so Name.Length bytes, at most 11 after Init,
                // fill the name area.
                Array.Copy(_CurrentEncoding.GetBytes(col.Name), 0, bytes, offset, col.Name.Length);
                offset += 11;
                bytes[offset] = (byte) col.Type;
                offset += 5;
                Array.Copy(BitConverter.GetBytes(col.Length), 0, bytes, offset, 2);
                offset += 2;
                stream.Write(bytes, 0, bytes.Length);
            }

            // header terminator
            stream.WriteByte(0x0D);
        }

        /// <summary>
        /// Closes the sheet's access cache using the complement of _origCacheOptions, then drops
        /// _cells so that later calls return early.
        /// </summary>
        void ClearCache()
        {
            if (_cells == null) return;
            this._cells.sheet.CloseAccessCache(~_origCacheOptions);
            this._cells = null;
        }

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook m_workbook;
        Stream stream;
        AccessCacheOptions _origCacheOptions;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Cells _cells;
        /// <summary>
        /// Index of the row holding the field names. Records start at row + 1.
        /// </summary>
        int row;
        int maxRow;
        int totalColumns;
        DbfSaveOptions saveOptions;
        /// <summary>
        /// Set by WriteHeader and used by WriteRecords to size each record.
        /// </summary>
        int recordLength;
        List<DbfColumn> columns;
        Encoding _CurrentEncoding;
    }
}
