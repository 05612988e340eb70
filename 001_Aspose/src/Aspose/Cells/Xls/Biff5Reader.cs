/*
 * Reads a workbook stream that must open with a record of type 0x0809, dispatching on the version
 * word in that record. It also supplies the cell-record reader that the subclasses use:
 * ReadBiff2Record reads one record body with ReadBiff2RecordData, resolves row and column, turns
 * the attribute bytes into a style index with the overridable ReadCellAttributes, and stores the
 * value by record id. CheckBiff2RecordLength guards each read past the fixed header by throwing
 * invalid data.
 */
using System;
using System.IO;
using System.Text;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Read Excel 5 file.
    /// </summary>
    internal class Biff5Reader : Biff7Reader
    {
        internal Biff5Reader(Workbook excelApp, LoadOptions opts, int biffVersion) : base(excelApp, opts, biffVersion)
        {
            excelApp.Worksheets.MaxTabId = 1;
        }

        internal override void ReadWorkbookStream(Stream stream)
        {
            DataInStream dsi = new DataInStream(stream);
            int ver = 0;
            if (stream.CanRead)
            {
                byte[] temp = new byte[2];
                // The first record is read for its header and body and then the stream is moved
                // back, so the chosen reader starts from the beginning.
                ushort type = dsi.ReadUShort(temp);
                if (type != 0x0809)
                {
                    throw new CellsException(ExceptionType.IO, "Bad Workbook file format.");
                }
                length = dsi.ReadUShort(temp);
                // A declared length larger than the whole stream ends reading with nothing loaded.
                if (length > stream.Length)
                {
                    return;
                }

                recordData = new byte[length];
                dsi.ReadData(recordData);
                if (length == 8 && recordData[0] == 0 && recordData[1] == 0)
                {
                    /*for pass empty file*/
                    encoding = Encoding.Default;
                }
                dsi.SeekFromCurrent(-(length + 4));
                // The version is the 16-bit value at offset 2; if the stream cannot be read it
                // stays 0 and the else branch runs.
                ver = BitConverter.ToInt16(recordData, 2);
            }

            if (ver == 5)
            {
                base.ReadWorkbookStream(stream);
            }
            else
            {
                // Any version other than 5 reads cells directly, without a global pass, then
                // processes external sheet records.
                ReadCellsValues(dsi);
                ProcessExternalSheetRecords();
            }
        }

        internal override void ReadPrintHeaders(DataInStream stream)
        {
            ReadRecordData(stream, 1);
            cells.PageSetup.PrintHeadings = (recordData[0] != 0);
        }

        internal override void ReadPrintGridlines(DataInStream stream)
        {
            ReadRecordData(stream, 1);
            cells.PageSetup.PrintGridlines = (recordData[0] != 0);
        }

        /// <summary>
        /// Returns style 15 for every cell; Biff2Reader overrides this to decode the attribute
        /// bytes.
        /// </summary>
        internal virtual int ReadCellAttributes(byte[] xfData, int pos)
        {
            return 15;
        }

        internal int ReadBiff2RecordData(DataInStream stream, int minLength)
        {
            length = stream.ReadUShort(tempData);
            if (length < minLength)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
            }
            // At stream end the length and data are reset to 0 and null, so callers see an empty
            // record.
            if (stream.IsEnd)
            {
                length = 0;
                recordData = null;
                return length;
            }
            if (length != 0)
            {
                recordData = new byte[length];
                stream.ReadData(recordData);
            }
            else
            {
                recordData = null;
            }
            return length;
        }

        internal override bool ReadBiff2Record(DataInStream stream)
        {
            // An empty record returns true; a non-empty one shorter than six bytes, or one whose
            // row or column is not found, returns false.
            ReadBiff2RecordData(stream, 0);
            if (length == 0)
            {
                return true;
            }
            else if (length < 6)
            {
                return false;
            }
            if (FindRow(BitConverter.ToUInt16(recordData, 0)) && FindCell(recordData[2]))
            {
                // Bytes 0 to 1 are the row, byte 2 the column, bytes 4 to 6 the attributes, and
                // values start at offset 7.
                const int OFFSET = 7;
                CheckBiff2RecordLength(OFFSET);
                int styleID = ReadCellAttributes(recordData, 4);

                switch (id)
                {
                    case 0x0001:
                        ReadBlankCell(styleID);
                        ProcessCell();
                        break;

                    case 0x0002:
                        CheckBiff2RecordLength(OFFSET + 2);
                        // The integer form is a 16-bit unsigned value stored as a double.
                        ProcessCell(styleID, CellsSs.RawCellValueType.Double, (double)BitConverter.ToUInt16(recordData, OFFSET));
                        break;

                    case 0x0003:
                        CheckBiff2RecordLength(OFFSET + 8);
                        ProcessCell(styleID, CellsSs.RawCellValueType.Double, BitConverter.ToDouble(recordData, OFFSET));
                        break;

                    case 0x0004:

                        string label = "";
                        // The label is read only when bytes follow the header; otherwise, or when
                        // the read gives null, an empty string is stored.
                        if (OFFSET < RecordLength)
                        {
                            TOffset[0] = OFFSET;
                            label = Read8BitString(recordData, TOffset);
                            if (label == null)
                            {
                                label = "";
                            }
                        }
                        ProcessStringCell(styleID, label);
                        break;

                    case 0x0005:
                        CheckBiff2RecordLength(OFFSET + 2);
                        // A zero in the second value byte means a boolean (first byte zero is
                        // false); anything else means an error code. When that value kind is not
                        // being read the cell is skipped.
                        if (recordData[OFFSET + 1] == 0)
                        {
                            if (!readBool) return false;
                            ProcessCell(styleID, CellsSs.RawCellValueType.Bool, recordData[OFFSET] == 0 ? Constants.False : Constants.True);
                        }
                        else
                        {
                            if (!readError) return false;
                            ProcessCell(styleID, CellsSs.RawCellValueType.Error, Aspose.Cells.Internal.Porting.PalConvertUtil.ToByte(recordData[OFFSET]));
                        }
                        break;

                    case 0x0007:
                        int row = BitConverter.ToUInt16(recordData, 0);
                        int col = BitConverter.ToUInt16(recordData, 2);
                        // Formula Converter here
                        CheckBiff2RecordLength(16);
                        // Formula tokens start at offset 16; a record of exactly 16 bytes converts
                        // an empty array.
                        byte[] temp = new byte[length - 16];
                        System.Array.Copy(recordData, 16, temp, 0, temp.Length);
                        temp = ConvertFormula(temp);
                        FormulaModel.FormulaCell cell = new FormulaModel.FormulaCell(row, col);
                        cell.BinaryFormula = temp;
                        cell.RawType = CellsSs.RawCellValueType.Null;

                        if (temp != null && temp.Length >= 3 && temp[0] == 0x05 && temp[1] == 0x00 && (temp[2] == 0X01 || (hasHandler && temp[2] == 0x02)))
                        {
                            // array or data table

                            if (ProcessRangeFormulaBody(styleID, cell))
                            {
                                // When the range body handles the cell it is not stored again as a
                                // plain formula.
                                return false;
                            }
                        }
                        // above only process array, data table
                        ProcessFormulaCell(styleID, cell);
                        break;
                    default:
                        SkipRecord(stream);
                        break;
                }
            }
            return false;
        }

        private void CheckBiff2RecordLength(int minLength)
        {
            if (recordData == null || length < minLength || recordData.Length < minLength)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
            }
        }
    }
}
