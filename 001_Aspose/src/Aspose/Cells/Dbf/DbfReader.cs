/*
 * Imports a DBF table from a stream into worksheet cells at a given origin. Read runs three steps
 * in a fixed order, and each one continues from the stream position the previous step left.
 * ReadHeader takes the 32-byte master header. ReadColumns consumes the rest of the header as
 * 32-byte field descriptors and writes their names as a header row. ReadRecords walks the
 * fixed-length records and decodes each field by its type into the rows below. The buffer field is
 * reallocated by each step, and the encoding chosen from the header decodes names and narrow text.
 * GetEncoding is also called by the writer.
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
using System.Globalization;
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
    /// <summary>
    /// Holds the state for one import; each call to Read overwrites it.
    /// </summary>
    class DbfReader
    {
        /// <summary>
        /// Code page chosen from header byte 29. It decodes field names and Character, General,
        /// Number and Float values.
        /// </summary>
        Encoding _CurrentEncoding;
        byte _Ver;
        /// <summary>
        /// Field descriptors in file order. The i-th descriptor fills column startColumn + i.
        /// </summary>
        List<DbfColumn> _columns;
        /// <summary>
        /// Scratch buffer resized by each step: 32 bytes for the master header, headerLength - 32
        /// for the descriptors, and recordLength for every record.
        /// </summary>
        byte[] buffer;
        Cells _cells;
        Stream stream;
        /// <summary>
        /// Total header size in bytes, including the 32-byte master header. ReadColumns reads
        /// headerLength - 32 more bytes so that the stream lands on the first record.
        /// </summary>
        int headerLength;
        /// <summary>
        /// Bytes per record, including the leading deletion-flag byte, which is why field offsets
        /// start at 1.
        /// </summary>
        int recordLength;
        long recordCount;

        internal DbfReader()
        {
        }

        /// <summary>
        /// Order matters here. ReadColumns needs the encoding and header length set by ReadHeader,
        /// and ReadRecords needs the descriptors and the record length. Field names go to startRow,
        /// and records start one row below.
        /// </summary>
        internal void Read(Stream stream, Cells cells, int startRow, int startColumn)
        {
            _cells = cells;
            this.stream = stream;

            ReadHeader();

            ReadColumns(startRow, startColumn);
            ReadRecords(startRow + 1, startColumn);
        }

        /// <summary>
        /// Reads until the stream ends, a record cannot be completed, or a record starts with the
        /// 0x1A end marker. Only valid records use a sheet row, so deleted records leave no gap.
        /// Example: Read with startRow 0 passes 1 here, r starts at 0, and the first valid record
        /// lands in row 1.
        /// </summary>
        public void ReadRecords(int startRow, int startColumn)
        {
            int r = startRow - 1;
            int c = startColumn;

            buffer = new byte[recordLength];

            while (stream.Position < stream.Length)
            {
                // Stream.Read may return fewer bytes than asked. The inner loop keeps reading
                // until a full record is buffered, and a zero-byte read in either place ends the
                // import and drops the partial record.
                int readBytesCount = stream.Read(buffer, 0, recordLength);
                if (readBytesCount <= 0) return;

                while (readBytesCount < recordLength)
                {
                    int count = stream.Read(buffer, readBytesCount, recordLength - readBytesCount);
                    if (count == 0) return;
                    readBytesCount += count;
                }

                int beginFlag = buffer[0];
                if (beginFlag == 0x1A) return;               //1Ah (26 decimal) if this is the end of the file.
                // A deleted record is skipped without advancing r.
                if (beginFlag == 0x2A)                //2Ah (42 decimal) if a record has been deleted
                {
                }
                else  //20h (32 decimal) if a record is valid
                {
                    r++;
                    Row row = _cells.Rows[r];
                    c = startColumn;
                    // Offset 1 skips the deletion flag. Index then advances by each descriptor's
                    // Length, so the fields sit back to back.
                    int index = 1;

                    // loop through each field in a record.
                    for (int i = 0; i < _columns.Count; i++)
                    {
                        DbfColumn column = _columns[i];
                        if (column.Length < 0)
                        {
                            throw new InvalidDataException("Invalid field length in table header.");
                        }
                        // Checks that the whole declared field fits in the record before any
                        // type-specific read. Fixed-size types check again with their own width of
                        // 1, 4 or 8 bytes, which catches a descriptor that declares a shorter
                        // Length.
                        EnsureInRecord(index, column.Length);
                        switch (column.Type)
                        {
                            case DbfColumnType.Boolean:
                                EnsureInRecord(index, 1);
                                ReadBooleanValue(buffer, index, row, c);
                                break;
                            case DbfColumnType.General:
                            case DbfColumnType.Character:
                                // Character and General decode with the header code page. Number
                                // and Float take the same path with convert set, so PutValue is
                                // asked to convert the trimmed text.
                                ReadStringValue(column, buffer, index, row, c, false, false);
                                break;
                            case DbfColumnType.WideCharacter:
                                ReadStringValue(column, buffer, index, row, c, true, false);
                                break;
                            case DbfColumnType.Number:
                                ReadStringValue(column, buffer, index, row, c, false, true);
                                break;
                            case DbfColumnType.SignedLong:
                                EnsureInRecord(index, 4);
                                // Binary 32-bit integer read with BitConverter, whatever the
                                // declared Length.
                                row[c].PutValue(BitConverter.ToInt32(buffer, index));
                                break;
                            case DbfColumnType.Float:
                                ReadStringValue(column, buffer, index, row, c, false, true);
                                break;
                            case DbfColumnType.Currency:
                                EnsureInRecord(index, 8);
                                // Currency is a 64-bit integer scaled by 10000: a raw value of
                                // 123450000 becomes 12345.0.
                                row[c].PutValue(BitConverter.ToInt64(buffer, index) / 10000.00);
                                break;
                            case DbfColumnType.Date:
                                EnsureInRecord(index, 8);
                                ReadDateValue(column, buffer, index, row, c);
                                break;
                            case DbfColumnType.DateTime:
                                EnsureInRecord(index, 8);
                                // DateTime fields hold two 32-bit integers: a day number where
                                // 1721426 maps to January 1 of year 1, then milliseconds since
                                // midnight.
                                int days = BitConverter.ToInt32(buffer, index);
                                int miliseconds = BitConverter.ToInt32(buffer, index + 4);

                                //The default Excel date value is 1 (January 1, 1900 12:00 AM) 

                                //Calculate date value
                                Cell cell = null;
                                // A day number below that base, including 0, gives no usable date,
                                // so only a non-zero time is stored, as a fraction of a day:
                                // 43200000 ms gives 0.5. If both values are zero, the cell is not
                                // touched and gets no style.
                                if (days == 0 || days < 1721426)
                                {
                                    if (miliseconds != 0)
                                    {
                                        cell = row[c];
                                        cell.PutValue(miliseconds / 1000.0d / 60.0d / 60 / 24);
                                    }
                                }
                                else
                                {
                                    // Example: days 1721427 and ms 3600000 give January 2 of year
                                    // 1 at 01:00.
                                    DateTime d1 = new DateTime(1, 1, 1);
                                    d1 = d1.AddDays(days - 1721426);
                                    DateTime dt = d1.AddMilliseconds(miliseconds);
                                    cell = row[c];
                                    cell.PutValue(dt);
                                }
                                if (cell != null)
                                {
                                    // Built-in number format 19 is applied only to a cell that
                                    // received a value.
                                    Style style = cell.GetStyle(false);
                                    style.Number = 19;
                                    cell.SetStyle(style);
                                }

                                break;
                            case DbfColumnType.Double:
                                EnsureInRecord(index, 8);
                                row[c].PutValue(BitConverter.ToDouble(buffer, index));
                                break;
                        }
                        c++;
                        // A type with no case in the switch still advances c and index, so its
                        // cell stays empty.
                        index += column.Length;
                    }
                }
            }
        }

        /// <summary>
        /// The cast to long keeps offset + size from overflowing int before the comparison. A field
        /// that ends exactly at recordLength passes.
        /// </summary>
        private void EnsureInRecord(int offset, int size)
        {
            if (offset < 0 || size < 0 || (long)offset + size > recordLength)
            {
                throw new InvalidDataException("Field exceeds record length.");
            }
        }

        /// <summary>
        /// Accepts Y or T and N or F in either case. Any other byte, such as a space, leaves the
        /// cell empty.
        /// </summary>
        void ReadBooleanValue(byte[] bytes, int offset, Row row, int column)
        {
            byte b = bytes[offset];
            if (b == 'Y' || b == 'y' || b == 'T' || b == 't')
                row[column].PutValue(true);
            else if (b == 'N' || b == 'n' || b == 'F' || b == 'f')
                row[column].PutValue(false);
        }

        /// <summary>
        /// Date fields are eight ASCII digits in yyyyMMdd form. An all-blank field leaves the cell
        /// empty, while other text that does not match the pattern makes ParseExact throw a
        /// FormatException, which is not caught here.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        void ReadDateValue(DbfColumn dbfColumn, byte[] bytes, int offset, Row row, int column)
        {
            string fieldValue = Encoding.ASCII.GetString(bytes, offset, 8);
            if (String.IsNullOrEmpty(fieldValue.Trim())) return;

            DateTime datetime = DateTime.ParseExact(fieldValue, "yyyyMMdd",
                           CultureInfo.InvariantCulture);

            // The value is stored first, then built-in number format 14 is set on that cell's
            // style.
            Cell cell = row[column];
            cell.PutValue(datetime);
            Style style = cell.GetStyle(false);
            style.Number = 14;
            cell.SetStyle(style);
        }

        /// <summary>
        /// Finds where the text ends by looking for a NUL inside the declared Length; with no NUL
        /// the whole field is used. Narrow text stops at the first zero byte after position 0, so a
        /// 10-byte field "AB" followed by zeros gives length 2. Wide text steps two bytes at a time
        /// and stops where a zero follows a zero: bytes 41 00 00 00 give length 2, which decodes to
        /// "A".
        /// </summary>
        void ReadStringValue(DbfColumn dbfColumn, byte[] bytes, int offset, Row row, int column, bool isWide, bool convert)
        {
            int length = dbfColumn.Length;
            for (int i = 1; i < dbfColumn.Length; i++)
            {
                if (bytes[offset + i] == 0)
                {
                    if (isWide)
                    {
                        if (bytes[offset + i - 1] == 0)
                        {
                            length = i - 1;
                            break;
                        }
                    }
                    else
                    {
                        length = i;
                        break;
                    }
                }
                if (isWide) i++;
            }
            string str = null;
            if (isWide)
            {
                str = Encoding.Unicode.GetString(bytes, offset, length);
            }
            else
            {
                str = _CurrentEncoding.GetString(bytes, offset, length);
            }
            // Trim removes the space padding that fills each field. The convert flag is passed on
            // to PutValue.
            row[column].PutValue(str.Trim(), convert);
        }

        /// <summary>
        /// Header offsets used: 0 is the version, 1 to 3 are the year since 1900, month and day, 4
        /// is the record count (UInt32), 8 is the header length and 10 the record length (both
        /// UInt16), and 29 is the language driver. Example: a year byte of 99 gives 1999, which
        /// becomes the workbook's LastSavedTime.
        /// </summary>
        void ReadHeader()
        {
            buffer = new byte[32];
            stream.Read(buffer, 0, buffer.Length);
            _Ver = buffer[0];

            byte year = buffer[1];
            byte month = buffer[2];
            byte day = buffer[3];
            DateTime dt = new DateTime(year + 1900, month, day);
            _cells.Sheets.Workbook.BuiltInDocumentProperties.LastSavedTime = dt;

            // read rest of master header
            recordCount = BitConverter.ToUInt32(buffer, 4);
            headerLength = BitConverter.ToUInt16(buffer, 8);
            recordLength = BitConverter.ToUInt16(buffer, 10);

            _CurrentEncoding = GetEncoding(buffer[29]);
        }

        void ReadColumns(int startRow, int startColumn)
        {
            // Field descriptors fill the header after its first 32 bytes, so a headerLength below
            // 32 is rejected.
            int columOffset = headerLength - 32;
            if (columOffset < 0)
            {
                throw new InvalidDataException("Invalid table header length.");
            }
            buffer = new byte[columOffset];
            stream.Read(buffer, 0, buffer.Length);
            _columns = new List<DbfColumn>();


            int o = 0;
            // Each descriptor is 32 bytes. The loop stops at the 0x0D terminator or when fewer
            // than 32 bytes remain.
            while (o + 32 <= buffer.Length && !(buffer[o] == 0x0D))
            {
                DbfColumn DbfCol = new DbfColumn();
                _columns.Add(DbfCol);

                // The name is the first 11 bytes, cut at the first NUL.
                string name = _CurrentEncoding.GetString(buffer, o, 11);
                int idx = name.IndexOf('\u0000');
                if (idx >= 0)
                {
                    name = name.Substring(0, idx);
                }
                DbfCol.Name = name;

                // The type byte at offset 11 is cast straight to DbfColumnType. Values with no
                // case in ReadRecords are skipped there.
                DbfCol.Type = (DbfColumnType)buffer[o + 11];
                if (DbfCol.Type == DbfColumnType.Character)
                {
                    // Text types read Length as a 16-bit value over offsets 16 and 17, so these
                    // fields can exceed 255 bytes. Other types use byte 16 as the length and byte
                    // 17 as the decimal count.
                    DbfCol.Length = BitConverter.ToInt16(buffer, o + 16);
                    DbfCol.DecimalCount = 0;
                }
                else if (DbfCol.Type == DbfColumnType.WideCharacter)
                {
                    DbfCol.Length = BitConverter.ToInt16(buffer, o + 16);
                    DbfCol.DecimalCount = 0;
                }
                else
                {
                    int length = buffer[o + 16];
                    int decimals = buffer[o + 17];
                    DbfCol.Length = length;
                    DbfCol.DecimalCount = decimals;
                }

                o += 32;
            }

            // Names go to startRow from startColumn on, the same columns ReadRecords fills.
            Row row = _cells.Rows[startRow];
            for (int i = 0; i < _columns.Count; i++)
            {
                row[i + startColumn].PutValue(_columns[i].Name);
            }
        }

        /// <summary>
        /// Maps the DBF language driver byte to an Encoding: 0 gives ASCII, 0xF0 gives UTF-8, and
        /// any unlisted value falls back to code page 1252. On .NET Core and later, pages such as
        /// 437 or 1252 are available only after an encoding provider such as
        /// CodePagesEncodingProvider is registered; without one, Encoding.GetEncoding throws.
        /// </summary>
        public static Encoding GetEncoding(int languageDriver)
        {
            switch (languageDriver)
            {
                case 0x00: //Uninitialized
                    return Encoding.ASCII;
                case 0x01: //Codepage 437 – US MS-DOS
                    return Encoding.GetEncoding(437);
                case 0x02: //Codepage 850 – International MS-DOS
                    return Encoding.GetEncoding(850);
                case 0x03: //Codepage 1252 – Windows ANSI
                    return Encoding.GetEncoding(1252);
                case 0x04: //Codepage 10000 – Standard Macintosh
                    return Encoding.GetEncoding(10000);
                case 0x08: //Codepage 865 – Danish OEM
                    return Encoding.GetEncoding(865);
                case 0x09: //Codepage 437 – Dutch OEM
                    return Encoding.GetEncoding(437);
                case 0x0A: //Codepage 850 – Dutch OEM
                    return Encoding.GetEncoding(850);
                case 0x0B: //Codepage 437 – Finnish OEM
                    return Encoding.GetEncoding(437);
                case 0x0D: //Codepage 437 – French OEM
                    return Encoding.GetEncoding(437);
                case 0x0E: //Codepage 850 – French OEM
                    return Encoding.GetEncoding(850);
                case 0x0F: //Codepage 437 – German OEM
                    return Encoding.GetEncoding(437);
                case 0x10: //Codepage 850 – German OEM
                    return Encoding.GetEncoding(850);
                case 0x11: //Codepage 437 – Italian OEM
                    return Encoding.GetEncoding(437);
                case 0x12: //Codepage 850 – Italian OEM
                    return Encoding.GetEncoding(850);
                case 0x13: //Codepage 932 – Japanese Shift-JIS
                    return Encoding.GetEncoding(932);
                case 0x14: //Codepage 850 – Spanish OEM
                    return Encoding.GetEncoding(850);
                case 0x15: //Codepage 437 – Swedish OEM
                    return Encoding.GetEncoding(437);
                case 0x16: //Codepage 850 – Swedish OEM
                    return Encoding.GetEncoding(850);
                case 0x17: //Codepage 865 – Norwegian OEM
                    return Encoding.GetEncoding(865);
                case 0x18: //Codepage 437 – Spanish OEM
                    return Encoding.GetEncoding(437);
                case 0x19: //Codepage 437 – English OEM (Britain)
                    return Encoding.GetEncoding(437);
                case 0x1A: //Codepage 850 – English OEM (Britain)
                    return Encoding.GetEncoding(850);
                case 0x1B: //Codepage 437 – English OEM (U.S.)
                    return Encoding.GetEncoding(437);
                case 0x1C: //Codepage 863 – French OEM (Canada)
                    return Encoding.GetEncoding(863);
                case 0x1D: //Codepage 850 – French OEM
                    return Encoding.GetEncoding(850);
                case 0x1F: //Codepage 852 – Czech OEM
                    return Encoding.GetEncoding(852);
                case 0x22: //Codepage 852 – Hungarian OEM
                    return Encoding.GetEncoding(852);
                case 0x23: //Codepage 852 – Polish OEM
                    return Encoding.GetEncoding(852);
                case 0x24: //Codepage 860 – Portuguese OEM
                    return Encoding.GetEncoding(860);
                case 0x25: //Codepage 850 – Portuguese OEM
                    return Encoding.GetEncoding(850);
                case 0x26: //Codepage 866 – Russian OEM
                    return Encoding.GetEncoding(866);
                case 0x37: //Codepage 850 – English OEM (U.S.)
                    return Encoding.GetEncoding(850);
                case 0x40: //Codepage 852 – Romanian OEM
                    return Encoding.GetEncoding(852);
                case 0x4D: //Codepage 936 – Chinese GBK (PRC)
                    return Encoding.GetEncoding(936);
                case 0x4E: //Codepage 949 – Korean (ANSI/OEM)
                    return Encoding.GetEncoding(949);
                case 0x4F: //Codepage 950 – Chinese Big5 (Taiwan)
                    return Encoding.GetEncoding(950);
                case 0x50: //Codepage 874 – Thai (ANSI/OEM)
                    return Encoding.GetEncoding(874);
                case 0x57: //Codepage 1252 – ANSI
                    return Encoding.GetEncoding(1252);
                case 0x58: //Codepage 1252 – Western European ANSI
                    return Encoding.GetEncoding(1252);
                case 0x59: //Codepage 1252 – Spanish ANSI
                    return Encoding.GetEncoding(1252);
                case 0x64: //Codepage 852 – Eastern European MS–DOS
                    return Encoding.GetEncoding(852);
                case 0x65: //Codepage 866 – Russian MS–DOS
                    return Encoding.GetEncoding(866);
                case 0x66: //Codepage 865 – Nordic MS–DOS
                    return Encoding.GetEncoding(865);
                case 0x67: //Codepage 861 – Icelandic MS–DOS
                    return Encoding.GetEncoding(861);
                case 0x68: //Codepage 895 – Kamenicky (Czech) MS–DOS
                    return Encoding.GetEncoding(895);
                case 0x69: //Codepage 620 – Mazovia (Polish) MS–DOS
                    return Encoding.GetEncoding(620);
                case 0x6A: //Codepage 737 – Greek MS–DOS (437G)
                    return Encoding.GetEncoding(737);
                case 0x6B: //Codepage 857 – Turkish MS–DOS
                    return Encoding.GetEncoding(857);
                case 0x6C: //Codepage 863 – Canadian-French MS–DOS
                    return Encoding.GetEncoding(863);
                case 0x78: //Codepage 950 – Taiwan Big 5
                    return Encoding.GetEncoding(950);
                case 0x79: //Codepage 949 – Hangul (Wansung)
                    return Encoding.GetEncoding(949);
                case 0x7A: //Codepage 936 – PRC GBK
                    return Encoding.GetEncoding(936);
                case 0x7B: //Codepage 932 – Japanese Shift-JIS
                    return Encoding.GetEncoding(932);
                case 0x7C: //Codepage 874 – Thai Windows/MS–DOS
                    return Encoding.GetEncoding(874);
                case 0x7D: //Codepage 1255 – Hebrew Windows
                    return Encoding.GetEncoding(1255);
                case 0x7E: //Codepage 1256 – Arabic Windows
                    return Encoding.GetEncoding(1256);
                case 0x86: //Codepage 737 – Greek OEM
                    return Encoding.GetEncoding(737);
                case 0x87: //Codepage 852 – Slovenian OEM
                    return Encoding.GetEncoding(852);
                case 0x88: //Codepage 857 – Turkish OEM
                    return Encoding.GetEncoding(857);
                case 0x96: //Codepage 10007 – Russian Macintosh
                    return Encoding.GetEncoding(10007);
                case 0x97: //Codepage 10029 – Eastern European Macintosh
                    return Encoding.GetEncoding(10029);
                case 0x98: //Codepage 10006 – Greek Macintosh
                    return Encoding.GetEncoding(10006);
                case 0xC8: //Codepage 1250 – Eastern European Windows
                    return Encoding.GetEncoding(1250);
                case 0xC9: //Codepage 1251 – Russian Windows
                    return Encoding.GetEncoding(1251);
                case 0xCA: //Codepage 1254 – Turkish Windows
                    return Encoding.GetEncoding(1254);
                case 0xCB: //Codepage 1253 – Greek Windows
                    return Encoding.GetEncoding(1253);
                case 0xCC: //Codepage 1257 – Baltic Windows
                    return Encoding.GetEncoding(1257);
                case 0xF0: //Codepage 65001 – UTF-8
                    return Encoding.UTF8;
            }
            //default
            return Encoding.GetEncoding(1252);
        }
    }
}
