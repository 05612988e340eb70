/*
 * Serializes one row of cached cell values into a BIFF record with identifier 0x5A. When the
 * payload exceeds 8224 bytes, it is split across ContinueRecord objects. Set first sizes the
 * payload with GetLength. It then either fills one exactly sized buffer, or walks the cells
 * writing into the current record and calls CreateContinueRecord whenever the next entry would
 * overflow. byteCount carries the bytes still to place between those calls. WriteRecord emits the
 * main record followed by every continue record in order, so Set must run before it.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
    internal class CRNRecord : BIFFRecord
    {
        /// <summary>
        /// Continue records that carry the payload beyond the first 8224 bytes, in write order; it
        /// stays null when the row fits in one record, which WriteRecord checks.
        /// </summary>
        private ArrayList m_continueRecord;
        /// <summary>
        /// Payload bytes not yet assigned to a record: GetLength's total at the start of Set,
        /// reduced by each filled record's size in CreateContinueRecord, so it also sizes the next
        /// continue buffer.
        /// </summary>
        private int byteCount = 0;

        internal CRNRecord()
        {
            Identifier = 0x5A;
        }

        /// <summary>
        /// Computes the payload size for a non-empty list of cells ordered by column: 4 header
        /// bytes plus one 9-byte entry per column from the first to the last, where each string
        /// entry instead takes 4 bytes plus its characters, one byte each for ASCII text or two
        /// otherwise. For example, a number in column 2 and the string "ab" in column 5 give 4
        /// columns times 9 = 36, then 36 - 9 + 6 = 33, plus 4 = 37.
        /// </summary>
        internal int GetLength(ArrayList cells)
        {
            int index = ((CellData)cells[0]).Column;
            int pc = ((CellData)cells[(cells.Count - 1)]).Column;
            int length = (pc - index) + 1;
            length *= 9;
            for (int i = 0; i < cells.Count; i++)
            {
                CellData cell = (CellData)cells[i];
                if (cell.RawType == RawCellValueType.String)
                {
                    // A string entry replaces the 9-byte slot counted above with a variable-length
                    // entry: type byte, 2-byte character count and option byte, then the text.
                    length -= 9;
                    string text = cell.Value.ToString();
                    if (BiffStringHelper.IsASCII(text))
                    {
                        length += (4 + text.Length);
                    }
                    else
                    {
                        length += 4 + (text.Length * 2);
                    }
                }
            }
            // The 4 header bytes hold the last column, the first column and the 2-byte row index.
            length += 4;
            return length;
        }
        /// <summary>
        /// Closes the current record at pos bytes and starts a new ContinueRecord sized to the
        /// smaller of the bytes still owed and 8224, appending it to m_continueRecord; pos is reset
        /// to 0 so the caller writes from the start of the new buffer. For example, with byteCount
        /// 10000 and pos 8215, the old record gets Length 8215, byteCount drops to 1785 and the new
        /// buffer is 1785 bytes.
        /// </summary>
        private BIFFRecord CreateContinueRecord(BIFFRecord oldRecord, ref int pos)
        {
            // The closed record's length is the bytes actually written, which can be less than its
            // buffer when the next entry did not fit.
            oldRecord.Length = (short)pos;
            this.byteCount -= pos;
            pos = 0;
            ContinueRecord cr = new ContinueRecord();
            byte[] buffer = null;
            if (this.byteCount < 8224)
            {
                buffer = new byte[this.byteCount];
            }
            else
            {
                buffer = new byte[8224];
            }
            cr.SetData(buffer);
            this.m_continueRecord.Add(cr);
            return cr;
        }
        /// <summary>
        /// Fills the payload for row rowIndex from cells, which must be non-empty and in ascending
        /// column order, because the first and last cells give the column range and gaps are found
        /// by comparing neighbours. Columns without a cell become 9-byte entries left as zeros.
        /// Strings take a variable-length entry; errors, RK integers, doubles and booleans take 9
        /// bytes, a type byte followed by the value.
        /// </summary>
        internal void Set(int rowIndex, ArrayList cells)
        {
            byteCount = GetLength(cells);
            // Above 8224 bytes the payload cannot sit in one record, so this branch writes entry
            // by entry and opens continue records as needed; otherwise the else branch writes
            // everything into one buffer of exactly byteCount bytes.
            if (byteCount > 8224)
            {
                // tempData always points at the buffer of curRecord, the record currently being
                // filled; it starts as this record's own 8224-byte buffer.
                byte[] tempData = data = new byte[8224];
                BIFFRecord curRecord = this;
                this.m_continueRecord = new ArrayList();

                // Entries start after the 4-byte header.
                int dataIndex = 0x4;
                // Columns are stored as single bytes, so only their low 8 bits are kept; the last
                // column comes first, then the first column, then the row as an unsigned 16-bit
                // value.
                data[0] = (byte)((CellData)cells[(cells.Count - 1)]).Column;
                data[1] = (byte)((CellData)cells[0]).Column;
                System.Array.Copy(System.BitConverter.GetBytes((ushort)rowIndex), 0, data, 2, 2);
                // prvCol starts one before the first column, so the first cell never produces a
                // gap.
                int prvCol = ((CellData)cells[0]).Column - 1;

                for (int i = 0; i < cells.Count; i++)
                {
                    CellData cell = (CellData)cells[i];
                    // Each missing column gets a whole 9-byte blank entry.
                    for (int gap = prvCol + 1; gap < cell.Column; gap++)
                    {
                        // A blank entry is never split: if its 9 bytes do not fit, the record is
                        // closed and the entry goes into the next one.
                        if (dataIndex + 9 > tempData.Length)
                        {
                            curRecord = CreateContinueRecord(curRecord, ref dataIndex);
                            tempData = curRecord.Data;
                        }
                        dataIndex += 9;
                    }
                    prvCol = cell.Column;
                    if (cell.RawType == RawCellValueType.String)
                    {
                        string text = cell.Value.ToString();
                        byte[] buffer = BiffStringHelper.GetStringData(text);

                        int length = buffer == null ? 0 : buffer.Length;
                        // If the whole string entry, header plus text, does not fit in what is
                        // left, a new record is opened first; only a string that still does not
                        // fit there reaches the splitting loop below.
                        if (dataIndex + 4 + length > tempData.Length)
                        {                            
                            curRecord = CreateContinueRecord(curRecord, ref dataIndex);
                            tempData = curRecord.Data;
                        }

                        // Writes the type byte, the 2-byte character count and a zero option byte;
                        // when text follows, the option byte is overwritten below together with
                        // the text.
                        tempData[dataIndex] = (byte)RawCellValueType.String;
                        System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, tempData, dataIndex + 1, 2);
                        tempData[dataIndex + 3] = 0x0;

                        // With no encoded text the entry is just these 4 bytes.
                        if (buffer == null)
                        {
                            dataIndex += 4;
                            continue;
                        }
                        // dataIndex now points at the option byte.
                        dataIndex += 3;
                        int start = 0;
                        int leftValue = tempData.Length - dataIndex;
                        // needValue counts the option byte plus every encoded byte.
                        int needValue = buffer.Length - start + 1;
                        // ff is true when the encoding used one byte per character; the option
                        // byte is then 0, and 1 for two-byte text.
                        bool ff = buffer.Length == text.Length;
                        if (leftValue >= needValue)
                        {
                            tempData[dataIndex] = (byte)(ff ? 0 : 1);
                            dataIndex += 1;
                            System.Array.Copy(buffer, 0, tempData, dataIndex, buffer.Length);
                            dataIndex += buffer.Length;
                            continue;
                        }
                        // Spreads the text over as many records as it needs. The first pass writes
                        // the option byte and fills the rest of the current record. Each later
                        // pass opens a continue record and copies the next part, until the
                        // remainder fits and the loop ends. flag2 makes the option byte appear
                        // only in the first part.
                        bool flag2 = true;
                        while (true)
                        {
                            if (leftValue < needValue)
                            {
                                if (flag2)
                                {
                                    tempData[dataIndex] = (byte)(ff ? 0 : 1);
                                    dataIndex += 1;
                                    leftValue--;
                                    // For two-byte text the first part is trimmed to an even byte
                                    // count so no character is cut across records; for example,
                                    // with 10 bytes left, 1 goes to the option byte and the odd 9
                                    // becomes 8.
                                    if (!ff && (0x1 == (leftValue % 2)))
                                    {
                                        leftValue--;
                                    }
                                    flag2 = false;
                                }
                                System.Array.Copy(buffer, start, tempData, dataIndex, leftValue);
                                start += leftValue;
                                dataIndex += leftValue;
                            }
                            else
                            {
                                System.Array.Copy(buffer, start, tempData, dataIndex, needValue);
                                start += needValue;
                                dataIndex += needValue;
                                break;
                            }
                            // Each later part starts at offset 0 of a fresh buffer and needs only
                            // the text bytes still uncopied, with no option byte.
                            curRecord = CreateContinueRecord(curRecord, ref dataIndex);
                            tempData = curRecord.Data;
                            dataIndex = 0;
                            leftValue = tempData.Length - dataIndex;
                            needValue = buffer.Length - start;
                        }
                    }
                    else
                    {
                        // Fixed-size entries also move whole to the next record when their 9 bytes
                        // do not fit.
                        if (dataIndex + 9 > tempData.Length)
                        {
                            curRecord = CreateContinueRecord(curRecord, ref dataIndex);
                            tempData = curRecord.Data;
                        }
                    }
                    // A cell without a value is written as a zero-filled 9-byte entry. String
                    // cells also reach this point but pass through the switch, which has no string
                    // case, since their entry is already written.
                    if (cell.Value == null)
                    {
                        dataIndex += 9;//null
                        continue;
                    }
                    switch (cell.RawType)
                    {
                        case RawCellValueType.Null:
                            dataIndex += 9;
                            continue;
                      
                        case RawCellValueType.Error:
                            tempData[dataIndex] = (byte)RawCellValueType.Error;
                            // The error value is unboxed directly as a byte, so Value must hold a
                            // byte for error cells.
                            tempData[dataIndex + 1] = (byte)cell.Value;
                            dataIndex += 9;
                            continue;

                        // Meta cells are written as an error entry with code 15.
                        case RawCellValueType.Meta:
                            tempData[dataIndex] = (byte)RawCellValueType.Error;
                            tempData[dataIndex + 1] = 15;
                            dataIndex += 9;
                            continue;

                        // RK cells hold an int, written after a Double type byte as an 8-byte
                        // double, so 3 is stored as 3.0.
                        case RawCellValueType.RK:
                            tempData[dataIndex] = (byte)RawCellValueType.Double;
                            double rkValue = (int)cell.Value;
                            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(tempData, dataIndex + 1, rkValue);
                            dataIndex += 9;
                            continue;
                        case RawCellValueType.Double:
                            tempData[dataIndex] = (byte)cell.RawType;
                            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(tempData, dataIndex + 1, (double)cell.Value);
                            dataIndex += 9;
                            continue;

                        // Booleans store 1 for true; false leaves the byte as 0.
                        case RawCellValueType.Bool:
                            tempData[dataIndex] = (byte)RawCellValueType.Bool;
                            if ((bool)cell.Value)
                            {
                                tempData[dataIndex + 1] = 1;
                            }
                            dataIndex += 9;
                            continue;
                    }continue;
                }
            }
            else
            {
                // Single-record branch: Length and the buffer equal GetLength's total, so every
                // entry written below must take the size GetLength counted for it.
                this.Length = (short)this.byteCount;
                this.data = new byte[this.byteCount];
                int pos = 0x4;
                this.data[0] = (byte)((CellData)cells[cells.Count - 1]).Column;
                this.data[1] = (byte)((CellData)cells[0]).Column;
                // prvCol is derived from the stored first-column byte, one before it, so the first
                // cell leaves no gap.
                int prvCol = this.data[1] - 1;

                System.Array.Copy(System.BitConverter.GetBytes((ushort)rowIndex), 0, this.data, 2, 2);
                for (int i = 0; i < cells.Count; i++)
                {
                    CellData cell = (CellData)cells[i];
                    //if there are null cells,then write blank value
                    if ((prvCol + 1) != cell.Column)
                    {
                        // Skipped columns advance pos by 9 bytes each; for example, previous
                        // column 3 and current column 6 skip 2 entries, 18 bytes.
                        pos += (cell.Column - prvCol - 1) * 9;
                    }
                    prvCol = cell.Column;
                    if (cell.Value == null)
                    {
                        pos += 9;//null type
                        continue;
                    }
                    switch (cell.RawType)
                    {
                        case RawCellValueType.Null:
                            pos += 9;//null type
                            continue;
                        case RawCellValueType.Error:
                            this.data[pos] = (byte)RawCellValueType.Error;
                            data[pos + 1] = (byte)cell.Value;
                            pos += 9;
                            continue;
                        case RawCellValueType.Meta:
                            this.data[pos] = (byte)RawCellValueType.Error;
                            data[pos + 1] = 15;
                            pos += 9;
                            continue;
                        case RawCellValueType.RK:
                            data[pos] = (byte)RawCellValueType.Double;
                            double rkValue = (int)cell.Value;
                            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, pos + 1, rkValue);
                            pos += 9;
                            continue;
                        case RawCellValueType.Double:
                            data[pos] = (byte)cell.RawType;
                            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, pos + 1, (double)cell.Value);
                            pos += 9;
                            continue;
                        case RawCellValueType.Bool:
                            data[pos] = (byte)RawCellValueType.Bool;
                            if ((bool)cell.Value)
                            {
                                data[pos + 1] = 1;
                            }
                            pos += 9;
                            continue;
                        // A string takes 4 header bytes plus the encoded text; a null encoding
                        // leaves just the type byte and zero count and option bytes.
                        case RawCellValueType.String:
                            string text = cell.Value.ToString();
                            data[pos] = (byte)RawCellValueType.String;
                            byte[] buffer = BiffStringHelper.GetStringData(text);
                            if (buffer == null)
                            {
                                data[pos + 3] = 0x0;
                                pos += 4;
                            }
                            else
                            {
                                // Equal byte and character counts mean one byte per character,
                                // marked by option byte 0; otherwise option byte 1 marks two-byte
                                // text.
                                if (buffer.Length == text.Length)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, data, pos + 1, 2);
                                    data[pos + 3] = 0x0;
                                    System.Array.Copy(buffer, 0, data, pos + 4, buffer.Length);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, data, pos + 1, 2);
                                    data[pos + 3] = 0x1;
                                    System.Array.Copy(buffer, 0, data, pos + 4, buffer.Length);
                                }
                                // Unlike other entries, a string advances pos by its real size,
                                // which is what GetLength reserved for it.
                                pos += 4 + buffer.Length;
                            }
                            continue;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the 2-byte identifier and length, then the first Length bytes of data, then each
        /// continue record through its own WriteRecord; Set must have run so that data and Length
        /// describe the payload.
        /// </summary>
        internal override void  WriteRecord(DataOutStream stream)
        {
            stream.WriteShort(Identifier);
            stream.WriteShort(Length);
            stream.WriteData(data, 0, Length);
            if (m_continueRecord != null)
            {
                for (int i = 0; i < m_continueRecord.Count; i++)
                {
                    ContinueRecord cr = (ContinueRecord)(m_continueRecord[i]);
                    cr.WriteRecord(stream);
                }
            }
        }
    }
}
