/*
 * Walks binary formula token streams and either reads them or rewrites the reference fields inside
 * them. Each method steps through the bytes with a switch on the current token code and advances a
 * position by that token's fixed or length-prefixed size. Some methods patch in place, some copy
 * into a new array. A stream is given either by explicit start and end positions or, when the
 * start is -1, by a 4-byte little-endian length at index 0 with tokens from index 4. Rows are
 * clamped to 0..1048575 and columns to 0..16383 where a method clamps at all, and any code a
 * method has no case for ends that method's walk.
 */
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Utility;
using Aspose.Cells.Tables;
using Aspose.Cells.FormulaModel.Formula2007;

namespace Aspose.Cells.FormulaModel.Formula2007
{
    /// <summary>
    /// Formula helper.
    /// </summary>
    class XlsxFormulaHelper1
    {
        /// <summary>
        /// Encodes one constant as a length-prefixed token stream. Bytes 0..3 hold the stream
        /// length as a little-endian int, the token starts at index 4, and four zero bytes follow
        /// the token. Short, int, double and DateTime values become a 0x1F token with an 8-byte
        /// double; a string becomes a 0x17 token. GetConstantFormula reads these arrays back.
        /// </summary>
        internal static byte[] ConstantToBin(object value)
        {
            // Stays null for any type code without a case below, so a long, bool or decimal value
            // yields null. A null value throws at GetType before this matters.
            byte[] data = null;
            // Dispatches on the boxed runtime type. Each case unboxes the exact type that was
            // boxed before widening to double, because a boxed short cannot be unboxed straight to
            // double.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Int16:
                    // 17 bytes in total: a 4-byte length prefix, a 9-byte token (code plus 8-byte
                    // double), and 4 trailing bytes left zero by the allocation.
                    data = new byte[17];
                    // Length prefix 9 as a little-endian int. Byte 0 is 9 and bytes 1..3 stay zero
                    // from the allocation.
                    data[0] = 0x9;
                    // Token code at index 4, straight after the prefix. GetConstantFormula returns
                    // a double for this code when the stream length is 9.
                    data[4] = 0x1F;
                    // The short is widened to double, so (short)7 is stored as the 8 bytes of 7.0
                    // at indexes 5..12. Reading it back gives a double, not a short.
                    Array.Copy(
                        BitConverter.GetBytes((double)(short)value),
                        0, data, 5, 8);
                    break;
                case TypeCode.Int32:
                    data = new byte[17];
                    data[0] = 0x9;
                    data[4] = 0x1F;
                    // Every int fits a double exactly, so 123456 is stored as 123456.0 and
                    // round-trips without loss.
                    Array.Copy(
                        BitConverter.GetBytes((double)(int)value),
                        0, data, 5, 8);
                    break;
                case TypeCode.Double:
                    data = new byte[17];
                    data[0] = 0x9;
                    data[4] = 0x1F;
                    Array.Copy(
                        BitConverter.GetBytes((double)value),
                        0, data, 5, 8);
                    break;
                case TypeCode.DateTime:
                    data = new byte[17];
                    // 9 and 31 are the same length prefix and token code as 0x9 and 0x1F in the
                    // cases above, written in decimal.
                    data[0] = 9;
                    data[4] = 31;
                    // The date becomes a number through CellsHelper.GetDoubleFromDateTime with
                    // false as its second argument, and is stored in the same 8-byte slot as the
                    // other numbers. It reads back as a double, not as a DateTime.
                    Array.Copy(BitConverter.GetBytes(CellsHelper.GetDoubleFromDateTime((DateTime)value, false)), 0, data, 5, 8);
                    break;

                case TypeCode.String:
                    string text = (string)value;
                    // Size = 4-byte prefix + 3-byte token header (code and char count) + 2 bytes
                    // per UTF-16 char + 4 trailing zero bytes. For "ab" that is 4 + 3 + 4 + 4 = 15
                    // bytes.
                    data = new byte[7 + text.Length * 2 + 4];
                    // The stored stream length covers only the token: 3 + 2 * chars, so 7 for
                    // "ab". GetConstantFormula accepts the string only when this value equals
                    // strlen*2+3.
                    Array.Copy(BitConverter.GetBytes(3 + text.Length * 2), 0, data, 0, 4);
                    // String token code, at the same index 4 as the number code.
                    data[4] = 0x17;
                    // A character count (not a byte count) in two bytes at 5..6. Every walker in
                    // this file skips a string token by count*2+3 bytes.
                    Array.Copy(BitConverter.GetBytes((ushort)text.Length), 0, data, 5, 2);
                    // Encoding.Unicode is UTF-16 little-endian with two bytes per char. Exactly
                    // text.Length*2 bytes land from index 7, ending just before the four trailing
                    // zeros.
                    Array.Copy(Encoding.Unicode.GetBytes(text), 0, data, 7, text.Length * 2);
                    break;

            }
            // Null when the value's type had no case above.
            return data;
        }

        /// <summary>
        /// Returns the constant held by a stream made of exactly one string, 16-bit integer or
        /// double token, and null otherwise. The token's size must equal the whole stream length,
        /// so a stream with any further token after the constant gives null. ConstantToBin(5) reads
        /// back as the double 5.0, because its stream length is 9 and its code is 0x1F.
        /// </summary>
        internal static object GetConstantFormula(byte[] data, int offset0)
        {
            // offset1 is where the single token is read.
            int offset1 = offset0;
            // endOffset1 is the stream length the token must fill exactly. With an explicit offset
            // the whole array length is used, so a match then needs the token to span the entire
            // array.
            int endOffset1 = data.Length;

            //指定所分析公式的偏移量
            if (offset1 == -1)
            {
                // -1 selects the prefixed layout: the length comes from bytes 0..3 and the token
                // starts at index 4.
                endOffset1 = BitConverter.ToInt32(data, 0);
                offset1 = 4;
            }
            // An empty stream holds no constant.
            if (endOffset1 == 0)
                return null;

            // Only the first token is inspected. Its code picks which size check applies.
            switch (data[offset1])
            {
                case 0x17:
                    // Character count from the 2-byte field after the code.
                    int strlen = BitConverter.ToUInt16(data, offset1 + 1);
                    // A string token takes 3 + 2*count bytes. A two-char string needs a stream
                    // length of 7, which is what ConstantToBin writes for it.
                    if ((strlen * 2 + 3) == endOffset1)
                    {
                        // Decodes count*2 bytes as UTF-16 little-endian, starting after the 3-byte
                        // header.
                        string text = Encoding.Unicode.GetString(data, offset1 + 3, strlen * 2);
                        return text;
                    }
                    break;
                case 0x1E:
                    // A 0x1E token is 3 bytes: the code plus an unsigned 16-bit value, returned as
                    // a boxed int in 0..65535.
                    if (endOffset1 == 3)
                        return (int)BitConverter.ToUInt16(data, offset1 + 1);
                    break;
                case 0x1F:
                    // A 0x1F token is 9 bytes: the code plus an 8-byte double.
                    if (endOffset1 == 9)
                        return BitConverter.ToDouble(data, offset1 + 1);
                    break;
            }
            // Reached for an unknown first code or a size mismatch, for example a 0x1F token
            // inside a stream longer than 9 bytes.
            return null;
        }

        /// <summary>
        /// Counts the 0x18 0x19 table tokens in a stream by stepping over every other token at its
        /// encoded size. RemoveTableColumn uses the count to size its output, since each table
        /// token it rewrites grows by one byte. The walk stops at the end position or at the first
        /// unknown code, and returns the count found so far.
        /// </summary>
        internal static int HasTableColumn(byte[] data, int startPos, int endPos0)
        {
            // Running count, returned unchanged when the walk ends or meets an unknown code.
            int hasTableColumn = 0;

            int pos = startPos;
            int endPos = endPos0;
            // -1 means the stream is length-prefixed: tokens run from index 4 up to 4 plus the int
            // at 0..3.
            if (pos == -1)
            {
                pos = 4;
                // endPos is absolute. A prefix of 20 gives endPos 24.
                endPos = pos + BitConverter.ToInt32(data, 0);
            }

            // Each case must add the token's full size to pos. A wrong size would misread every
            // later code as data or data as a code.
            while (pos < endPos)
            {
                // The code byte alone decides the size, except for 0x18, 0x19 and 0x17, whose size
                // also depends on the following bytes.
                switch (data[pos])
                {
                    case 0x18:
                        // 0x18 starts a two-byte family. 0x18 0x19 is the 14-byte table token
                        // counted here, 0x18 0x1D is 6 bytes, and any other second byte makes 0x18
                        // a one-byte token.
                        if (data[pos + 1] == 0x19)
                        {
                            hasTableColumn++;
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            // 0x18 0x1D: 6 bytes, no reference data read.
                            pos += 6;
                        }
                        else
                        {
                            // Any other byte after 0x18 leaves the 0x18 as a single byte; the next
                            // byte is then read as a code of its own.
                            pos++;
                        }
                        break;

                    // 0x01 tokens carry a 4-byte row at +1 and a 2-byte column at +5, 7 bytes in
                    // all. Other methods read and shift those fields.
                    case 0x01:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        // Codes 0x03..0x16 have no payload and take one byte each.
                        pos++;
                        break;

                    case 0x17:
                        // String token: code, 2-byte char count, then UTF-16 text. A 4-char string
                        // spans 4*2+3 = 11 bytes.
                        int len1 = BitConverter.ToUInt16(data, pos + 1);
                        pos += (ushort)(len1 * 2 + 3);
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;
                            case 0x02:
                                pos += 4;
                                break;
                            case 0x04:
                                // In the 0x19 0x04 form the 2-byte value at +2 counts 2-byte
                                // entries after a 6-byte header, so a count of 3 spans 3*2+6 = 12
                                // bytes. Every other second byte gives a fixed 4-byte token.
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;
                            case 0x08:
                                pos += 4;
                                break;
                            case 0x10:
                                pos += 4;
                                break;
                            case 0x20:
                                pos += 4;
                                break;
                            case 0x40:
                                pos += 4;
                                break;
                            default:
                                // Unlisted 0x19 forms are also taken as 4 bytes, so 0x19 never
                                // ends a walk.
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        // 0x1C and 0x1D: the code plus one byte.
                        pos += 2;
                        break;

                    case 0x1F:
                        // 0x1F: the code plus an 8-byte double, the form ConstantToBin writes.
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        // Codes 0x20, 0x40 and 0x60 are 15-byte tokens that are only skipped.
                        pos += 15;
                        break;

                    // From here on codes come in groups 0x2n, 0x4n, 0x6n (and 0x3n, 0x5n, 0x7n)
                    // that differ only in bits 0x60. Each group shares one layout, which is why
                    // every case lists all three.
                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        // 0x22 group: 4 bytes.
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // 0x23 group: 5 bytes. Other methods read a one-based name index from the
                        // 2 bytes at +1.
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // 0x24 group, the cell reference: a 4-byte row at +1 and a 2-byte column
                        // at +5. Flag bits sit in the top of byte +6, the column's high byte.
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // 0x25 group, the area reference: rows at +1 and +5, columns at +9 and
                        // +11, 13 bytes.
                        pos += 13;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        // 0x2A group: 7 bytes. Other methods create it from a 0x24 cell by adding
                        // 6 when the reference is deleted.
                        pos += 7;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        // 0x2B group: 13 bytes. This is 0x25 + 6, the deleted form of an area.
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        // 0x26..0x28 groups: 7 bytes each, skipped.
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        // 0x29 group: 3 bytes.
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        // 0x39 group: 7 bytes. Other methods read a 2-byte sheet index at +1 and a
                        // one-based name index at +3.
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 0x3A group, the 3-D cell: a 2-byte sheet index at +1, the row at +3, the
                        // column at +7, and flags in byte +8; 9 bytes.
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 0x3B group, the 3-D area: sheet index at +1, rows at +3 and +7, columns
                        // at +11 and +13; 15 bytes.
                        pos += 15;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        // 0x3C group: 9 bytes, the 3-D cell layout. Other methods produce it from
                        // 0x3A by adding 2 on deletion.
                        pos += 9;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        // 0x3D group: 15 bytes, the 3-D area layout. It is produced from 0x3B by
                        // adding 2 on deletion.
                        pos += 15;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        // 0x2C group: 7 bytes in the cell layout. Other methods resolve its row
                        // and column against a base cell with GetRefRow/GetRefColumn.
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        // 0x2D group: 13 bytes in the area layout, resolved against a base cell
                        // like 0x2C.
                        pos += 13;
                        break;

                    default:
                        // Unknown code: the count found so far is returned, and table tokens after
                        // this point are not seen.
                        return hasTableColumn;
                }
            }
            // The whole range was walked.
            return hasTableColumn;
        }

        /// <summary>
        /// Returns a copy of the stream in which each 0x18 0x19 table token becomes a 15-byte 3-D
        /// area token covering that table column's data rows on this sheet. If the table or column
        /// cannot be found, a 0x3D token is written instead. Every other token is copied byte for
        /// byte at its encoded size. With no table tokens, the input array itself is returned
        /// rather than a copy.
        /// </summary>
        internal static byte[] RemoveTableColumn(byte[] data, int startPos, int endPos0, Worksheet sheet)
        {
            // Local copy so the -1 branch can replace the end with the absolute end of the
            // prefixed stream.
            int endPos = endPos0;
            // Each replaced token grows from 14 to 15 bytes, so this count is also the number of
            // extra bytes needed.
            int hasTableColumn = XlsxFormulaHelper1.HasTableColumn(data, startPos, endPos);
            if (hasTableColumn == 0)
            {
                // No table token: the same array object is handed back unchanged.
                return data;
            }

            // Read cursor in the old stream.
            int pos = startPos;
            // One byte longer per table token. Two table tokens in a 40-byte array give 42 bytes.
            byte[] newData = new byte[data.Length + hasTableColumn];
            // Write cursor in newData. It starts at 0, so with an explicit start the rewritten
            // tokens are laid out from the beginning of newData. It runs one byte ahead of the
            // matching input offset for each table token already rewritten.
            int newPos = 0;
            if (pos == -1)
            {
                pos = 4;
                // Old stream length from the prefix.
                int length = BitConverter.ToInt32(data, 0);
                // Absolute end of the old token stream.
                endPos = pos + length;
                // Tokens are written after the 4-byte prefix of the new array.
                newPos = 4;
                // New stream length: the old length plus one byte per table token, so 30 becomes
                // 32 for two tokens.
                length = length + hasTableColumn;
                // The grown length goes into the new prefix.
                Array.Copy(BitConverter.GetBytes(length), 0, newData, 0, 4);
                // Bytes stored after the token stream are moved first, straight to their final
                // place.
                if (endPos <= data.Length)
                {
                    // The destination is the new prefix length plus 4, the first byte after the
                    // grown token stream. A 30-byte stream with 2 table tokens in a 50-byte array
                    // copies 16 bytes to index 36.
                    Array.Copy(data, endPos, newData, length + newPos, data.Length - endPos);
                }
            }

            //check name scope sheet index
            int scopeSheetIndex = sheet.Sheets.ExternSheets.FindIndex(sheet.Sheets.InternalSupbook, sheet.Index);
            // Head template for the 3-D tokens written below: a code byte (0x5b here, replaced per
            // token) and then the 2-byte sheet index.
            byte[] startBytes = new byte[3];
            startBytes[0] = 0x5b;
            // The extern-sheet index that FindIndex returned for this sheet's own supbook entry
            // fills bytes 1..2 of the head.
            Array.Copy(BitConverter.GetBytes((ushort)scopeSheetIndex), 0, startBytes, 1, 2);

            // Same walk as HasTableColumn, but every case also copies its bytes.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    case 0x18:
                        // 0x18 0x19 table token: flags at +5, list object id as a 4-byte int at
                        // +6, column index within the table at +10.
                        if (data[pos + 1] == 0x19)
                        {
                            int listobjectId = BitConverter.ToInt32(data, pos + 6);
                            int tableColumnIndex = BitConverter.ToUInt16(data, pos + 10);
                            // The table is looked up by id among this sheet's list objects only.
                            ListObject listObject = sheet.ListObjects.GetById(listobjectId);
                            // Unknown table, or a column index at or past the table's column
                            // count. Only the 0x3D code is written, and the other 14 bytes of the
                            // slot keep the zeros from allocation.
                            if (listObject == null || tableColumnIndex >= listObject.ListColumns.Count)
                            {
                                newData[newPos] = 0x3d;
                            }
                            else
                            {
                                // Copies the 3-byte head, then replaces its code according to the
                                // table token's flag byte.
                                Array.Copy(startBytes, 0, newData, newPos, 3);
                                // Bit 0x08 wins over bit 0x04, and with neither the code is 0x3B.
                                // The three codes belong to the 3-D area group and share one
                                // layout.
                                if ((data[pos + 5] & 0x08) != 0)
                                {
                                    newData[newPos] = 0x7B;
                                }
                                else if ((data[pos + 5] & 0x04) != 0)
                                {
                                    newData[newPos] = 0x5B;
                                }
                                else
                                {
                                    newData[newPos] = 0x3B;
                                }

                                // Sheet column = table start column + index within the table.
                                // Index 2 in a table starting at column 3 gives column 5.
                                int currentColumn = listObject.StartColumn + tableColumnIndex;
                                int startRow = listObject.StartRow;
                                // With a header row, the range starts one row below the table's
                                // first row.
                                if (listObject.HeaderRowCount > 0)
                                {
                                    startRow++;
                                }
                                // Last row of the table.
                                int endRow = listObject.EndRow;
                                // A shown totals row is left out. A table on rows 4..20 with a
                                // header and totals gives rows 5..19.
                                if (listObject.ShowTotals)
                                {
                                    endRow--;
                                }
                                // Start and end rows go into the 4-byte fields at +3 and +7 of the
                                // new token.
                                XlsxFormulaHelper2007.SetRow(newData, newPos + 3, startRow, 0, true, false);
                                XlsxFormulaHelper2007.SetRow(newData, newPos + 7, endRow, 0, true, false);
                                // The same column goes into both column fields at +11 and +13, so
                                // the area is one column wide.
                                XlsxFormulaHelper2007.SetColumn(newData, newPos + 11, currentColumn, 0, true, false);
                                XlsxFormulaHelper2007.SetColumn(newData, newPos + 13, currentColumn, 0, true, false);
                            }
                            // Output advances 15 while input advances 14. This is the one extra
                            // byte per table token that HasTableColumn counted.
                            newPos += 15;
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            // 0x18 0x1D: 6 bytes copied as they are.
                            Array.Copy(data, pos, newData, newPos, 6);
                            newPos += 6;
                            pos += 6;
                        }
                        else
                            newData[newPos++] = data[pos++];
                        break;
                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        // One-byte codes copied as they are.
                        newData[newPos++] = data[pos++];
                        break;

                    case 0x17:
                        //字符串
                        int len1 = BitConverter.ToUInt16(data, pos + 1);
                        // String tokens are copied whole: the 3-byte header plus count*2 bytes.
                        Array.Copy(data, pos, newData, newPos, len1 * 2 + 3);
                        newPos += len1 * 2 + 3;
                        pos += len1 * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        byte k = data[pos + 1];
                        // Second byte of the 0x19 token; it decides whether the length field at +2
                        // is used.
                        switch (k)
                        {
                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                // 0x19 0x04 spans count*2+6 bytes, all copied.
                                Array.Copy(data, pos, newData, newPos, length * 2 + 6);
                                newPos += length * 2 + 6;
                                pos += length * 2 + 6;
                                break;

                            default:
                                // Every other 0x19 form is a fixed 4 bytes.
                                Array.Copy(data, pos, newData, newPos, 4);
                                newPos += 4;
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        // Two-byte codes.
                        Array.Copy(data, pos, newData, newPos, 2);
                        newPos += 2;
                        pos += 2;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        // 15-byte 0x20 group copied as a block.
                        Array.Copy(data, pos, newData, newPos, 15);
                        newPos += 15;
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x29:
                    case 0x41:
                    case 0x49:
                    case 0x61:
                    case 0x69:
                        // All 3-byte codes share this case, whatever their group.
                        Array.Copy(data, pos, newData, newPos, 3);
                        newPos += 3;
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        // 4-byte codes.
                        Array.Copy(data, pos, newData, newPos, 4);
                        newPos += 4;
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // 5-byte name tokens.
                        Array.Copy(data, pos, newData, newPos, 5);
                        newPos += 5;
                        pos += 5;
                        break;

                    // Cases here are grouped by size, not by meaning. 0x01 sits with the 7-byte
                    // cell codes because its copy is the same.
                    case 0x01:
                    case 0x24:
                    case 0x2A:
                    case 0x2C:
                    case 0x44:
                    case 0x4A:
                    case 0x4C:
                    case 0x64:
                    case 0x6A:
                    case 0x6C:
                        Array.Copy(data, pos, newData, newPos, 7);
                        newPos += 7;
                        pos += 7;
                        break;

                    case 0x1F:
                        Array.Copy(data, pos, newData, newPos, 9);
                        newPos += 9;
                        pos += 9;
                        break;

                    case 0x25:
                    case 0x2B:
                    case 0x2D:
                    case 0x45:
                    case 0x4B:
                    case 0x4D:
                    case 0x65:
                    case 0x6B:
                    case 0x6D:
                        // 13-byte codes: live, deleted and offset-style areas.
                        Array.Copy(data, pos, newData, newPos, 13);
                        newPos += 13;
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x39:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x59:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                    case 0x79:
                        // More 7-byte codes. Copying them from this case or the one above gives
                        // the same bytes.
                        Array.Copy(data, pos, newData, newPos, 7);
                        newPos += 7;
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x3C:
                    case 0x5A:
                    case 0x5C:
                    case 0x7A:
                    case 0x7C:
                        // 9-byte 3-D cell codes, live and deleted.
                        Array.Copy(data, pos, newData, newPos, 9);
                        newPos += 9;
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x3D:
                    case 0x5B:
                    case 0x5D:
                    case 0x7B:
                    case 0x7D:
                        // 15-byte 3-D area codes, live and deleted, including any 3-D area already
                        // in the stream.
                        Array.Copy(data, pos, newData, newPos, 15);
                        newPos += 15;
                        pos += 15;
                        break;

                    // 0x1A and 0x1B: this byte is copied and the rewrite ends at once.
                    case 0x1A:
                    case 0x1B:
                        newData[newPos++] = data[pos++];
                        // Tokens after this point are not copied, so their slots in newData keep
                        // whatever they hold already: zeros, or the trailer copied earlier.
                        return newData;

                    default:
                        // Unknown code: what has been built so far is returned.
                        return newData;
                }
            }
            // Normal end: all tokens between the positions were copied or rewritten.
            return newData;
        }

        //行和列的插入
        internal static void CopyRowColumn(int row, int shiftRows, int startRow, int column, int shiftColumns, int startColumn, byte[] data, int startPos, int endPos0, CopyOptions options)
        {
            #region 分析所有公式代码
            // Shifts references in place by shiftRows and shiftColumns, the offsets for a copied
            // formula. 0x01 tokens move whatever their flags say. Cell, area and 3-D tokens move
            // only in the parts their flag bits mark as relative, and 3-D areas shifted back are
            // kept from crossing startRow/startColumn. Results are clamped to 0..1048575 and
            // 0..16383, except that a plain cell pushed below row or column 0 becomes its deleted
            // form (code + 6).
            int pos = startPos;
            int endPos = endPos0;

            // -1: length-prefixed stream, tokens from index 4.
            if (pos == -1)
            {
                pos = 4;
                endPos = pos + BitConverter.ToInt32(data, 0);
            }

            // Scratch values shared by every case.
            int line, newColumn;
            // Holds the flag byte, or its masked top bits, of the token being edited.
            byte option = 0;
            // Edits happen in place, so the position arithmetic is the same as in the read-only
            // walkers.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01: the 4-byte row at +1 and the 2-byte column at +5 are shifted with no
                    // flag test.
                    case 0x01:
                        if (shiftRows != 0)
                        {
                            // Row read as a raw 4-byte int.
                            line = BitConverter.ToInt32(data, pos + 1);
                            line = line + shiftRows;
                            // Clamped rather than deleted. Row 3 shifted by -5 becomes 0, and row
                            // 1048570 shifted by 10 becomes 1048575.
                            if (line < 0)
                            {
                                line = 0;
                            }
                            else if (line > 1048575)
                            {
                                line = 1048575;
                            }

                            // Written back with base 0 and true as the first boolean, unlike the
                            // cell cases below, which pass false.
                            XlsxFormulaHelper2007.SetRow(data, pos + 1, line, 0, true, false);
                        }
                        if (shiftColumns != 0)
                        {
                            // Column read through XlsxFormulaHelper2007.GetColumn and clamped to
                            // 0..16383 below.
                            newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            newColumn += shiftColumns;
                            if (newColumn < 0)
                                newColumn = 0;
                            else if (newColumn > 16383)
                                newColumn = 16383;

                            XlsxFormulaHelper2007.SetColumn1(data, pos + 5, newColumn, 0, true, false);
                        }
                        pos += 7;
                        break;

                    // 0x02 tokens are 7 bytes and stay unchanged here, unlike 0x01.
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        // Single-byte codes.
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int len1 = BitConverter.ToUInt16(data, pos + 1);
                        // Skips the string header plus count*2 bytes of text.
                        pos += len1 * 2 + 3;
                        break;

                    case 0x18:
                        // Table tokens are not adjusted by a copy.
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                // 0x19 0x04: count*2+6 bytes; a count of 0 gives 6.
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        // Two-byte codes.
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        #region 单元格
                        // The top two bits of byte +6, the high byte of the column field at +5,
                        // are the cell's flags. They are saved here and ORed back after the column
                        // is rewritten.
                        option = (byte)(data[pos + 6] & 0xC0);
                        // Rows change only when there is a row shift and the row is marked
                        // relative.
                        if (shiftRows != 0)
                        {
                            if (FormulaHelper1.IsRelativeRow(option))
                            {
                                // Absolute row value of the cell.
                                line = BitConverter.ToInt32(data, pos + 1);
                                // For a cut within one sheet, a cell whose row is below the cut
                                // source's first row (FirstRow < line) keeps its row.
                                bool cutSource = options != null && options.IsCut && options.IsInSameSheet && options._sourceRange != null
                                    && options._sourceRange.FirstRow < line;
                                // Not cut-protected, so the row moves.
                                if (!cutSource)
                                {
                                    line += shiftRows;
                                    // Overflow clamps: row 1048570 shifted by 10 becomes 1048575.
                                    if (line > 1048575)
                                    {
                                        line = 1048575;
                                    }
                                    else
                                    {
                                        // A row pushed before 0 deletes the reference instead of
                                        // clamping.
                                        if (line < 0)
                                        {
                                            // 0x24 becomes 0x2A (0x44 becomes 0x4A, 0x64 becomes
                                            // 0x6A). That is a 7-byte token the walkers here only
                                            // skip.
                                            data[pos] += 6;
                                            pos += 7;
                                            // Leaves the switch case at once, so the column is not
                                            // shifted and the flags are not re-applied. pos has
                                            // already moved past the token.
                                            break;
                                        }
                                        // In-range row stored back in place.
                                        XlsxFormulaHelper2007.SetRow(data, pos + 1, line, 0, false, false);
                                    }
                                }
                            }
                        }
                        // Columns change only when there is a column shift and the column is
                        // marked relative.
                        if (shiftColumns != 0)
                        {
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                // New column before clamping.
                                int col = XlsxFormulaHelper2007.GetColumn(data, pos + 5) + shiftColumns;

                                // A column pushed before 0 deletes the reference the same way as a
                                // row.
                                if (col < 0)
                                {
                                    data[pos] += 6;
                                    pos += 7;
                                    break;
                                }
                                else if (col > 16383)
                                {
                                    // Past the last column clamps to 16383.
                                    col = 16383;
                                }
                                // The write covers byte +6 as well, since the column field spans
                                // +5..+6.
                                XlsxFormulaHelper2007.SetColumn(data, pos + 5, col, 0, false, false);
                            }
                        }
                        // Re-applies the flag bits saved above. When the column was not rewritten
                        // this leaves the byte as it was.
                        data[pos + 6] |= option;
                        pos += 7;
                        #endregion
                        break;

                    // Deleted cells (0x2A) and offset-style cells (0x2C) are not shifted by this
                    // method.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        #region 单元格区域
                        // Area token: rows at +1 and +5, columns at +9 and +11, flags in the high
                        // bytes +10 and +12.
                        if (shiftRows != 0)
                        {
                            // Cleared by the cut rule, and then it also stops the end row from
                            // moving.
                            bool changeEndRow = true;
                            // Start-cell flags. Unlike the cell case, the whole byte is passed to
                            // IsRelativeRow here.
                            option = data[pos + 10];

                            // The start row moves only if it is marked relative.
                            if (FormulaHelper1.IsRelativeRow(option))
                            {
                                line = BitConverter.ToInt32(data, pos + 1);
                                // Same cut rule as for cells. A start row below the cut source's
                                // first row freezes both rows of the area.
                                if (options != null && options.IsCut && options.IsInSameSheet && options._sourceRange != null)
                                {
                                    if (options._sourceRange.FirstRow < line)
                                    {
                                        changeEndRow = false;
                                    }
                                }
                                // Not cut-protected: shift the start row.
                                if (changeEndRow)
                                {
                                    line += shiftRows;

                                    // Area rows clamp at both ends instead of deleting. Rows 2..5
                                    // shifted by -4 become 0..1.
                                    if (line > 1048575)
                                    {
                                        line = 1048575;
                                    }
                                    else if (line < 0)
                                        line = 0;
                                    // Start row stored back.
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, line, 0, false, false);
                                }
                            }

                            // End-cell flag byte.
                            option = data[pos + 12];

                            // The end row needs its own relative flag and no cut block.
                            if (changeEndRow && FormulaHelper1.IsRelativeRow(option))
                            {
                                line = BitConverter.ToInt32(data, pos + 5);
                                line += shiftRows;
                                if (line > 1048575)
                                    line = 1048575;
                                else if (line < 0)
                                    line = 0;
                                XlsxFormulaHelper2007.SetRow(data, pos + 5, line, 0, false, false);
                            }


                        }
                        // Column ends use the masked top bits of each flag byte.
                        if (shiftColumns != 0)
                        {
                            // Start-column flags from +10.
                            option = (byte)(data[pos + 10] & 0xC0);
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                // Start column shifted and clamped to 0..16383.
                                newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                                newColumn += shiftColumns;
                                if (newColumn < 0)
                                    newColumn = 0;
                                else if (newColumn > 16383)
                                    newColumn = 16383;
                                XlsxFormulaHelper2007.SetColumn(data, pos + 9, newColumn, 0, false, false);
                            }
                            // End-column flags from +12.
                            option = (byte)(data[pos + 12] & 0xC0);
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                newColumn += shiftColumns;
                                if (newColumn < 0)
                                    newColumn = 0;
                                else if (newColumn > 16383)
                                    newColumn = 16383;
                                XlsxFormulaHelper2007.SetColumn(data, pos + 11, newColumn, 0, false, false);
                            }
                        }
                        // 13 bytes: code, two 4-byte rows, two 2-byte columns.
                        pos += 13;
                        #endregion
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        // Deleted areas are left alone.
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                    #region 单元格
                        // 3-D cell: sheet index at +1, row at +3, column at +7, flags in byte +8.
                        // The sheet is not checked, so references to any sheet are shifted.
                        if (shiftRows != 0)
                        {
                            // Row flags from the top two bits of byte +8.
                            option = (byte)(data[pos + 8] & 0xC0);
                            if (FormulaHelper1.IsRelativeRow(option))
                            {
                                // Unlike the plain cell, a negative row clamps to 0 here instead
                                // of deleting, and no cut rule applies.
                                line = BitConverter.ToInt32(data, pos + 3);
                                line += shiftRows;

                                // Clamp to the last row.
                                if (line > 1048575)
                                {
                                    line = 1048575;
                                }
                                else if (line < 0)
                                {
                                    line = 0;
                                }
                                XlsxFormulaHelper2007.SetRow(data, pos + 3, line, 0, false, false);
                            }
                        }
                        // Column of the 3-D cell, shifted if relative.
                        if (shiftColumns != 0)
                        {
                            option = (byte)(data[pos + 8] & 0xC0);
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 7);
                                newColumn += shiftColumns;
                                if (newColumn > 16383)
                                {
                                    newColumn = 16383;
                                }
                                else if (newColumn < 0)
                                {
                                    newColumn = 0;
                                }
                                XlsxFormulaHelper2007.SetColumn(data, pos + 7, newColumn, 0, false, false);
                                // Flags restored after the column write, as for the plain cell.
                                data[pos + 8] |= option;
                            }
                        }
                        // 9 bytes: code, 2-byte sheet index, 4-byte row, 2-byte column.
                        pos += 9;
                        #endregion
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        // Deleted 3-D cells are left alone.
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        #region 单元格区域
                        // 3-D area: start row +3, end row +7, start column +11, end column +13,
                        // flags +12 and +14.
                        if (shiftRows != 0)
                        {
                            // Start-row flags come from the start column's high byte at +12.
                            option = (byte)(data[pos + 12] & 0xC0);
                            if (FormulaHelper1.IsRelativeRow(option))
                            {
                                line = BitConverter.ToInt32(data, pos + 3);
                                line += shiftRows;

                                // After the range clamps, a row that lands before startRow while
                                // shifting back is raised to startRow. With startRow 10, row 12
                                // shifted by -5 gives 7, raised to 10.
                                if (line > 1048575)
                                {
                                    line = 1048575;
                                }
                                else if (line < 0)
                                    line = 0;
                                else if (line < startRow && shiftRows < 0)
                                    line = startRow;

                                // Start row stored back.
                                XlsxFormulaHelper2007.SetRow(data, pos + 3, line, 0, false, false);
                            }
                            // End-row flags from the end column's high byte at +14.
                            option = (byte)(data[pos + 14] & 0xC0);
                            if (FormulaHelper1.IsRelativeRow(option))
                            {
                                line = BitConverter.ToInt32(data, pos + 7);
                                line += shiftRows;
                                if (line > 1048575)
                                {
                                    line = 1048575;
                                }
                                else if (line < 0)
                                {
                                    line = 0;
                                }
                                else if (line < startRow && shiftRows < 0)
                                    line = startRow;

                                // End row stored after the same clamp and startRow floor.
                                XlsxFormulaHelper2007.SetRow(data, pos + 7, line, 0, false, false);
                            }
                        }
                        // Columns follow the same rules with startColumn as the floor.
                        if (shiftColumns != 0)
                        {
                            option = (byte)(data[pos + 12] & 0xC0);
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                newColumn += shiftColumns;
                                if (newColumn > 16383)
                                    newColumn = 16383;
                                else if (newColumn < 0)
                                    newColumn = 0;

                                // With startColumn 4, column 6 shifted by -3 becomes 3 and is
                                // raised to 4.
                                if (newColumn < startColumn && shiftColumns < 0)
                                    newColumn = startColumn;

                                XlsxFormulaHelper2007.SetColumn(data, pos + 11, newColumn, 0, false, false);
                                // Flags put back after the column write.
                                data[pos + 12] |= option;
                            }
                            // End column from +13, flags from +14.
                            option = (byte)(data[pos + 14] & 0xC0);
                            if (FormulaHelper1.IsRelativeColumn(option))
                            {
                                newColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                                newColumn += shiftColumns;
                                if (newColumn > 16383)
                                    newColumn = 16383;
                                else if (newColumn < 0)
                                    newColumn = 0;
                                // Same floor for the end column.
                                if (newColumn < startColumn && shiftColumns < 0)
                                    newColumn = startColumn;

                                XlsxFormulaHelper2007.SetColumn(data, pos + 13, newColumn, 0, false, false);
                                data[pos + 14] |= option;
                            }
                        }
                        // 15 bytes in total.
                        pos += 15;
                        #endregion
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        // Deleted 3-D areas are left alone.
                        pos += 15;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk, and tokens after it keep their values.
                        return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Adjusts rows in place after shiftRows rows are inserted (positive) or deleted (negative)
        /// at startRow. Cells, areas and 0x01/0x02 tokens are handled only when sameSheet is true,
        /// 3-D tokens only when ExternSheets.IsSameWorksheet matches their sheet index, and
        /// offset-style tokens are resolved against oldRow and rewritten against currentRow. Rows
        /// before startRow stay put. A reference lying wholly inside a deleted band becomes its
        /// deleted form. Flags are not checked except for the offset-style tokens.
        /// </summary>
        internal static void InsertRows(Worksheet sheet, bool sameSheet, int startRow, int shiftRows, int oldRow, int currentRow, int pos0, int endPos0, byte[] data)
        {
            // Scratch values shared by the cases.
            int row;
            int supbookIndex;
            int endRow;
            // Read and write cursor; edits happen in place.
            int pos = pos0;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = pos + BitConverter.ToInt32(data, 0);
            }

            // Each case advances pos by its token size whether or not it edits.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01 and 0x02 share the 7-byte layout with the row at +1.
                    case 0x01:
                    case 0x02:
                        // Only references on the edited sheet move.
                        if (sameSheet)
                        {
                            // Row read as a raw 4-byte int.
                            row = BitConverter.ToInt32(data, pos + 1);
                            // Rows at or after the insertion point move by shiftRows.
                            if (row >= startRow)
                            {
                                row += shiftRows;
                                // Only the upper bound is clamped; no lower clamp is applied.
                                if (row > 1048575)
                                {
                                    row = 1048575;
                                }
                                // Stored back with base 0.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                            }
                        }
                        // Skipped on other sheets too.
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        // String tokens are skipped by count*2+3.
                        pos += strLen * 2 + 3;
                        break;

                    case 0x18:
                        // Table tokens are not touched by row insertion here.
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                // 0x19 0x04: count*2+6 bytes.
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells change only on the same sheet.
                        if (sameSheet)
                        {
                            // Row field at +1.
                            row = BitConverter.ToInt32(data, pos + 1);
                            // InsertRef shifts rows at or after startRow and returns true when the
                            // row lay inside deleted rows. With startRow 5 and shift -3, row 6
                            // becomes 3 < 5 and is deleted, while row 9 becomes 6 and is kept.
                            if (InsertRef(startRow, shiftRows, ref row, 1048575))
                            {
                                // Deleted: 0x24 becomes 0x2A. The row bytes keep their old value.
                                data[pos] += 6;
                            }
                            else
                            {
                                // Kept: the shifted or clamped row is written back.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                            }
                        }
                        // 7-byte cell token.
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Areas change only on the same sheet.
                        if (sameSheet)
                        {
                            // Start and end rows of the area.
                            row = BitConverter.ToInt32(data, pos + 1);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            //don't
                            if (row == 0 && endRow == 1048575)
                            {
                                // An area covering every row (0..1048575) is left alone, so such
                                // full-height references survive any insertion or deletion.
                                pos += 13;
                                break;
                            }
                            // InsertArea shifts each end at or after startRow; the area is deleted
                            // only when its end ends up before its start. Rows 5..8 with startRow
                            // 5 and shift -4: the start pins to 5 and the end goes to 4, so it is
                            // deleted. Rows 3..8 with the same shift become 3..4.
                            if (InsertArea(startRow, shiftRows, ref row, ref endRow, 1048575))
                            {
                                // Deleted area: 0x25 becomes 0x2B.
                                data[pos] += 6;
                            }
                            else
                            {
                                // Both rows written back, possibly clamped.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                XlsxFormulaHelper2007.SetRow(data, pos + 5, endRow, 0, false, false);
                            }
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell: sheet index at +1. sameSheet is not consulted; the sheet index
                        // alone decides.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        // References to other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }

                        // Row at +3, after the sheet index.
                        row = BitConverter.ToInt32(data, pos + 3);
                        // Same delete test as the plain cell.
                        if (InsertRef(startRow, shiftRows, ref row, 1048575))
                        {
                            // Deleted 3-D cell: 0x3A becomes 0x3C (+2, not +6).
                            data[pos] += 2;
                        }
                        else
                        {
                            XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                        }
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:

                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        // Rows at +3 and +7.
                        row = BitConverter.ToInt32(data, pos + 3);
                        endRow = BitConverter.ToInt32(data, pos + 7);

                        //don't
                        if (row == 0 && endRow == 1048575)
                        {
                            // Full-height 3-D areas are not adjusted.
                            pos += 15;
                            break;
                        }
                        // Same area rule as the plain area.
                        if (InsertArea(startRow, shiftRows, ref row, ref endRow, 1048575))
                        {
                            // 0x3B becomes 0x3D.
                            data[pos] += 2;
                        }
                        else
                        {
                            XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                            XlsxFormulaHelper2007.SetRow(data, pos + 7, endRow, 0, false, false);
                        }
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        // Offset-style cell, handled on the same sheet only.
                        if (sameSheet)
                        {
                            // The flag is read before the rewrite and passed to SetRow as
                            // !relativeRow, together with currentRow as the base.
                            bool relativeRow = FormulaHelper1.IsRelativeRow(data[pos + 6]);
                            // Absolute row of the reference, resolved from the stored value with
                            // oldRow as the formula's row before the change.
                            row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1, oldRow, data[pos + 6]);
                            // lastF marks a reference to the formula's own old row. Such a
                            // reference is not deleted even when InsertRef reports its row as
                            // removed.
                            bool lastF = (row == oldRow);
                            // Shift the resolved absolute row.
                            if (InsertRef(startRow, shiftRows, ref row, 1048575))
                            {
                                // Removed row that is not the formula's own row.
                                if (!lastF)
                                {
                                    // 0x2C becomes 0x2A (-2), the same deleted code that 0x24 + 6
                                    // gives.
                                    data[pos] -= 2;
                                }
                            }
                            else
                            {
                                // Rewritten against currentRow, the formula's row after the
                                // change, so a stored offset again points at the shifted row.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                    row, currentRow, !relativeRow, true);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        if (sameSheet)
                        {
                            // Each end keeps its own relative flag, from bytes +10 and +12.
                            bool relativeRow = FormulaHelper1.IsRelativeRow(data[pos + 10]);
                            bool relativeEndRow = FormulaHelper1.IsRelativeRow(data[pos + 12]);
                            // Both ends are made absolute against oldRow before InsertArea.
                            row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1, oldRow, data[pos + 10]);
                            endRow = XlsxFormulaHelper2007.GetRefRow(data, pos + 5, oldRow, data[pos + 12]);
                            // Same area rule as for plain areas.
                            if (InsertArea(startRow, shiftRows, ref row, ref endRow, 1048575))
                            {
                                // 0x2D becomes 0x2B on deletion. Unlike the cell case there is no
                                // own-row exception.
                                data[pos] -= 2;
                            }
                            else
                            {
                                // Both ends written relative to currentRow.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                    row, currentRow, !relativeRow, true);
                                XlsxFormulaHelper2007.SetRow(data, pos + 5,
                                    endRow, currentRow, !relativeEndRow, true);
                            }
                        }
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Shifts rows and columns together after shiftRows rows at startRow and shiftColumns
        /// columns at startColumn change, and respects relative flags. Cell and 3-D cell fields
        /// move only when flagged relative. Area ends go through the flag-aware InsertArea
        /// overload, so an end that fails its flag test keeps its value. Offset-style tokens are
        /// resolved and rewritten against startRow/startColumn. data is passed by ref but is only
        /// edited in place here.
        /// </summary>
        internal static void InsertInDataSorter(Worksheet sheet, bool sameSheet, int startRow, int shiftRows, int oldRow, int currentRow,
           int startColumn, int shiftColumns, int oldColumn, int currentColumn, int pos0, int endPos0, ref byte[] data)
        {
            int row;
            int endRow;
            int col;
            int endCol;
            int supbookIndex;
            // Read and write cursor.
            int pos = pos0;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = pos + BitConverter.ToInt32(data, 0);
            }

            while (pos < endPos)
            {
                switch (data[pos])
                {
                    case 0x01:
                    case 0x02:
                        // 0x01/0x02 on the same sheet. Row and column move independently, with no
                        // flag test.
                        if (sameSheet)
                        {
                            // Rows only when there is a row shift.
                            if (shiftRows != 0)
                            {
                                row = BitConverter.ToInt32(data, pos + 1);
                                // Rows at or after startRow move.
                                if (row >= startRow)
                                {
                                    row += shiftRows;
                                    // Clamped above only.
                                    if (row > 1048575)
                                    {
                                        row = 1048575;
                                    }
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                }
                            }
                            // Columns only when there is a column shift.
                            if (shiftColumns != 0)
                            {
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                                // Columns at or after startColumn move.
                                if (col >= startColumn)
                                {
                                    col += shiftColumns;
                                    // Clamped at 16383.
                                    if (col > 16383)
                                    {
                                        col = 16383;
                                    }
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 5, col, 0, false, false);
                                }
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x18:
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            #region Row
                            // The row moves only when byte +6 marks it relative. A deleted row
                            // turns the token into the 0x2A group.
                            if (shiftRows != 0 && FormulaHelper1.IsRelativeRow(data[pos + 6]))
                            {
                                row = BitConverter.ToInt32(data, pos + 1);

                                // InsertRef returns true for a row inside deleted rows.
                                if (InsertRef(startRow, shiftRows, ref row, 1048575))
                                {
                                    // Deleted: +6.
                                    data[pos] += 6;
                                }
                                else
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                }
                            }
                            #endregion
                            #region Column
                            // Columns go through the same test with startColumn, shiftColumns and
                            // the 16383 bound.
                            if (shiftColumns != 0 && FormulaHelper1.IsRelativeColumn(data[pos + 6]))
                            {
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                                // Column inside deleted columns?
                                if (InsertRef(startColumn, shiftColumns, ref col, 16383))
                                {
                                    // Deleted: +6.
                                    data[pos] += 6;
                                }
                                else
                                {
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 5, col, 0, false, false);
                                }
                            }
                            #endregion
                        }
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Areas on the same sheet.
                        if (sameSheet)
                        {
                            #region Row
                            // Rows only when rows shift.
                            if (shiftRows != 0)
                            {
                                row = BitConverter.ToInt32(data, pos + 1);
                                endRow = BitConverter.ToInt32(data, pos + 5);
                                // Flag-aware overload: each end moves only if its own flag byte
                                // (+10 for the start, +12 for the end) passes the relative test.
                                // With startRow 6 and shift 2, a start row 5 stays 5, and a
                                // relative end row 8 becomes 10.
                                if (InsertArea(startRow, shiftRows, ref row, data[pos + 10], ref endRow, data[pos + 12], 1048575))
                                {
                                    // The area collapsed, so it becomes 0x2B.
                                    data[pos] += 6;
                                }
                                else
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                    XlsxFormulaHelper2007.SetRow(data, pos + 5, endRow, 0, false, false);
                                }
                            }
                            #endregion Row
                            #region Column
                            // Columns only when columns shift.
                            if (shiftColumns != 0)
                            {
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                                endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);

                                // Columns go through the same overload with the same two flag
                                // bytes.
                                if (InsertArea(startColumn, shiftColumns, ref col, data[pos + 10], ref endCol, data[pos + 12], 16383))
                                {
                                    // Collapsed by columns: +6.
                                    data[pos] += 6;
                                }
                                else
                                {
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 9, col, 0, false, false);
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 11, endCol, 0, false, false);
                                }
                            }
                            #endregion Column
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        #region 3Dref
                        // 3-D cell sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        // Skipped unless it names this worksheet and byte +8 passes IsRelativeRow.
                        // That one test gates both the row and the column step below.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet)
                                    || !FormulaHelper1.IsRelativeRow(data[pos + 8]))
                        {
                            pos += 9;
                            break;
                        }

                        //using DataSorter
                        #region Row
                        if (shiftRows != 0)
                        {
                            // Row at +3.
                            row = BitConverter.ToInt32(data, pos + 3);

                            // Same delete test as the plain cell.
                            if (InsertRef(startRow, shiftRows, ref row, 1048575))
                            {
                                // Deletion adds 2: 0x3A becomes 0x3C.
                                data[pos] += 2;
                            }
                            else
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                            }
                        }
                        #endregion Row
                        #region Column
                        // Column of the 3-D cell at +7.
                        if (shiftColumns != 0)
                        {
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                            // Column inside deleted columns?
                            if (InsertRef(startColumn, shiftColumns, ref col, 16383))
                            {
                                data[pos] += 2;
                            }
                            else
                            {
                                XlsxFormulaHelper2007.SetColumn(data, pos + 7, col, 0, false, false);
                            }
                        }
                        #endregion Column
                        pos += 9;
                        #endregion
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        #region 3DareaRef
                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        // Only areas on this worksheet are adjusted.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }

                        #region Row
                        if (shiftRows != 0)
                        {
                            row = BitConverter.ToInt32(data, pos + 3);
                            endRow = BitConverter.ToInt32(data, pos + 7);

                            // Rows through the flag-aware overload, with flags from +12 and +14.
                            if (InsertArea(startRow, shiftRows, ref row, data[pos + 12], ref endRow, data[pos + 14], 1048575))
                            {
                                // Collapsed: 0x3B becomes 0x3D.
                                data[pos] += 2;
                            }
                            else
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                                XlsxFormulaHelper2007.SetRow(data, pos + 7, endRow, 0, false, false);
                            }
                        }
                        #endregion Row
                        #region Column
                        if (shiftColumns != 0)
                        {
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);

                            // Columns through the same overload and flags.
                            if (InsertArea(startColumn, shiftColumns, ref col, data[pos + 12], ref endCol, data[pos + 14], 16383))
                            {
                                data[pos] += 2;
                            }
                            else
                            {
                                XlsxFormulaHelper2007.SetColumn(data, pos + 11, col, 0, false, false);
                                XlsxFormulaHelper2007.SetColumn(data, pos + 13, endCol, 0, false, false);
                            }
                        }
                        #endregion Column
                        pos += 15;
                        #endregion
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        // Offset-style cell on the same sheet.
                        if (sameSheet)
                        {
                            #region Row
                            if (shiftRows != 0)
                            {
                                // Flag kept so SetRow can be given !relativeRow.
                                bool relativeRow = FormulaHelper1.IsRelativeRow(data[pos + 6]);
                                // Resolved against startRow, not oldRow as in InsertRows.
                                row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1,
                                    startRow, data[pos + 6]);

                                // No own-row exception here.
                                if (InsertRef(startRow, shiftRows, ref row, 1048575))
                                {
                                    // 0x2C becomes 0x2A.
                                    data[pos] -= 2;
                                }
                                else
                                {
                                    // Stored back relative to startRow.
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                        row, startRow, !relativeRow, true);
                                }
                            }
                            #endregion Row
                            #region Column
                            if (shiftColumns != 0)
                            {
                                // Column flag from the same byte +6.
                                bool relativeColumn = FormulaHelper1.IsRelativeColumn(data[pos + 6]);
                                col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 5,
                                    startColumn, data[pos + 6]);

                                // Column inside deleted columns?
                                if (InsertRef(startColumn, shiftColumns, ref col, 16383))
                                {
                                    data[pos] -= 2;
                                }
                                else
                                {
                                    // Stored back relative to startColumn.
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 5, col, startColumn, !relativeColumn, true);
                                }
                            }
                            #endregion Column
                        }
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        if (sameSheet)
                        {
                            #region Row
                            if (shiftRows != 0)
                            {
                                // Separate flags for each end, from +10 and +12.
                                bool relativeRow = FormulaHelper1.IsRelativeRow(data[pos + 10]);
                                bool relativeEndRow = FormulaHelper1.IsRelativeRow(data[pos + 12]);
                                // Both ends resolved against startRow.
                                row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1,
                                    startRow, data[pos + 10]);
                                endRow = XlsxFormulaHelper2007.GetRefRow(data, pos + 5,
                                    startRow, data[pos + 12]);
                                // Plain InsertArea: both ends shift whatever their flags, once
                                // resolved.
                                if (InsertArea(startRow, shiftRows, ref row, ref endRow, 1048575))
                                {
                                    // 0x2D becomes 0x2B.
                                    data[pos] -= 2;
                                }
                                else
                                {
                                    // Both rows stored relative to startRow.
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                        row, startRow, !relativeRow, true);
                                    XlsxFormulaHelper2007.SetRow(data, pos + 5,
                                        endRow, startRow, !relativeEndRow, true);
                                }
                            }
                            #endregion Row
                            #region Column
                            if (shiftColumns != 0)
                            {
                                // Column flags from the same two bytes.
                                bool relativeCol = FormulaHelper1.IsRelativeColumn(data[pos + 10]);
                                bool relativeEndCol = FormulaHelper1.IsRelativeColumn(data[pos + 12]);
                                col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 9,
                                    startColumn, data[pos + 10]);
                                endCol = XlsxFormulaHelper2007.GetRefColumn(data, pos + 11,
                                    startColumn, data[pos + 12]);
                                // Same collapse test on columns.
                                if (InsertArea(startColumn, shiftColumns, ref col, ref endCol, 16383))
                                {
                                    // Collapsed: 0x2B.
                                    data[pos] -= 2;
                                }
                                else
                                {
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 9,
                                        col, startColumn, !relativeCol, true);
                                    XlsxFormulaHelper2007.SetColumn(data, pos + 11,
                                        endCol, startColumn, !relativeEndCol, true);
                                }
                            }
                            #endregion Column
                        }
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Adjusts columns in place after shiftCols columns are inserted or deleted at startCol.
        /// References inside a deleted band are deleted, and the column indexes inside table tokens
        /// of this sheet's tables are renumbered. Cells and areas need sameSheet, 3-D tokens need
        /// their sheet index to resolve to this worksheet, and offset-style tokens are resolved
        /// against oldCol and written against currentCol.
        /// </summary>
        internal static void InsertColumns(Worksheet sheet, bool sameSheet, int startCol, int shiftCols, int oldCol, int currentCol, int pos0, int endPos0, byte[] data)
        {
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = pos + BitConverter.ToInt32(data, 0);
            }

            int col;
            int endCol;
            // Table of the current table token, looked up per token.
            ListObject listObj = null;
            int supbookIndex;
            // Worksheet index that a table token's sheet field resolves to.
            int refSheet = 0;
            // Cursor moves by token size; edits happen in place.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    case 0x01:
                    case 0x02:
                        // 0x01/0x02 on the same sheet: the column moves if at or after startCol.
                        if (sameSheet)
                        {
                            // Column at +5.
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Earlier columns stay.
                            if (col >= startCol)
                            {
                                col += shiftCols;
                                // Clamped at 16383; no lower clamp is applied.
                                if (col > 16383)
                                {
                                    col = 16383;
                                }

                                // Stored back with SetColumn1.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int len1 = BitConverter.ToUInt16(data, pos + 1);
                        pos += len1 * 2 + 3;
                        break;

                    // 0x18 family: only 0x18 0x19 table tokens are edited.
                    case 0x18:
                        // Second byte picks the token form.
                        switch (data[pos + 1])
                        {
                            case 0x19:
                                //listObject
                                int refWorkSheet = BitConverter.ToUInt16(data, pos + 2);
                                // 2-byte field at +4, whose low two bits are read again below as
                                // the span form.
                                ushort colunmIndex = BitConverter.ToUInt16(data, pos + 4);
                                // Table id as a 4-byte int at +6.
                                int listObjId = BitConverter.ToInt32(data, pos + 6);
                                // Maps the token's extern-sheet index to a worksheet index through
                                // the internal supbook.
                                refSheet = sheet.Sheets.ExternSheets.FindSheet(refWorkSheet, sheet.Sheets.InternalSupbook);
                                // Tokens that do not resolve to this worksheet are left alone.
                                if (refSheet < 0 || refSheet > sheet.Sheets.Count || sheet.Index != refSheet)
                                {
                                    pos += 14;
                                    break;
                                }

                                // Table looked up by id on the resolved sheet.
                                listObj = sheet.Sheets[refSheet].ListObjects.GetById(listObjId);
                                // Skipped when the table is unknown, or when bits 0x30 of +5 are
                                // already set. This method writes that mark for a deleted table
                                // column.
                                if (listObj == null || ((data[pos + 5] & 0x30) != 0))
                                {
                                    pos += 14;
                                    break;
                                }

                                // The low two bits of +4 select the span form. 0 is skipped, 2
                                // means a column span whose end index is at +12, and any other
                                // nonzero value means a single column.
                                int part = (data[pos + 4] & 0x3);
                                // Form 0 carries no column to move.
                                if (part == 0) { pos += 14; break; }

                                //start column
                                int tempCol = BitConverter.ToUInt16(data, pos + 10);

                                //maybe the last column of table,don't move
                                if (tempCol >= listObj.ListColumns.Count)
                                {
                                    // A start index at or past the table's column count is left
                                    // alone.
                                    pos += 14;
                                    break;
                                }

                                // Index within the table turned into a sheet column. Index 1 in a
                                // table starting at column 4 is column 5.
                                tempCol = tempCol + listObj.StartColumn;

                                //end column
                                if (part == 2)
                                {
                                    // Span end index from +12; the variable part is reused to hold
                                    // it.
                                    part = BitConverter.ToUInt16(data, pos + 12);

                                    // An end index past the table's columns falls back to the
                                    // start column, making a one-column span.
                                    if (part >= listObj.ListColumns.Count)
                                    {
                                        // One-column span.
                                        part = tempCol;
                                    }
                                    else part = part + listObj.StartColumn;
                                }
                                else
                                {
                                    // A single column is a span whose start and end are the same.
                                    part = tempCol;
                                }
                                // The span is shifted like an area. If it collapses (end before
                                // start), every column it named was deleted.
                                if (InsertArea(startCol, shiftCols, ref tempCol, ref part, 16383))
                                {
                                    //mark deleted
                                    data[pos + 5] |= 0x30;
                                    // Id set to 0xFFFFFFFF together with flag bits 0x30; the check
                                    // above skips that state on later passes.
                                    data[pos + 6] = 0xFF;
                                    data[pos + 7] = 0xFF;
                                    data[pos + 8] = 0xFF;
                                    data[pos + 9] = 0xFF;
                                }
                                //no column deleted
                                else
                                {
                                    // The table's own column range is shifted the same way, so the
                                    // surviving span can be stored as indexes relative to the
                                    // table's new start.
                                    int tableStart = listObj.StartColumn;
                                    int tableEnd = listObj.EndColumn;
                                    // Example: table columns 4..9, span 6..7, two columns inserted
                                    // at 5. The span becomes 8..9 and the table 4..11, so the
                                    // stored indexes are 4 and 5.
                                    InsertArea(startCol, shiftCols, ref tableStart, ref tableEnd, 16383);

                                    // Back to indexes within the table.
                                    tempCol = tempCol - tableStart;
                                    part = part - tableStart;

                                    // Each index is written as the low two bytes of the int.
                                    Array.Copy(BitConverter.GetBytes(tempCol), 0, data, pos + 10, 2);
                                    Array.Copy(BitConverter.GetBytes(part), 0, data, pos + 12, 2);
                                }

                                // 14-byte table token.
                                pos += 14;
                                break;

                            // 0x18 0x1D: 6 bytes.
                            case 0x1D:
                                pos += 6;
                                break;

                            // Lone 0x18: one byte.
                            default:
                                pos++;
                                break;
                        }
                        break;
                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cell on the same sheet.
                        if (sameSheet)
                        {
                            // Column at +5.
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Deleted when its column lay inside deleted columns.
                            if (InsertRef(startCol, shiftCols, ref col, 16383))
                            {
                                // 0x24 becomes 0x2A.
                                data[pos] += 6;
                            }
                            else
                            {
                                // Otherwise written back.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        // Offset-style cell on the same sheet.
                        if (sameSheet)
                        {
                            // Flag byte +6 decides the mode passed to SetColumn1 as !relativeCol.
                            bool relativeCol = FormulaHelper1.IsRelativeColumn(data[pos + 6]);
                            // Absolute column, resolved against oldCol.
                            col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 5, oldCol, data[pos + 6]);
                            // No own-column exception, unlike the own-row case in InsertRows.
                            if (InsertRef(startCol, shiftCols, ref col, 16383))
                            {
                                // 0x2C becomes 0x2A.
                                data[pos] -= 2;
                            }
                            else
                            {
                                // Written relative to currentCol, the formula's column after the
                                // change.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, currentCol, !relativeCol, true);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Plain area on the same sheet.
                        if (sameSheet)
                        {
                            // Columns at +9 and +11.
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);

                            //don't
                            if (col == 0 && endCol == 16383)
                            {
                                // Areas spanning every column (0..16383) are not adjusted.
                                pos += 13;
                                break;
                            }

                            // Same collapse rule as InsertRows, applied to columns.
                            if (InsertArea(startCol, shiftCols, ref col, ref endCol, 16383))
                            {
                                // 0x25 becomes 0x2B.
                                data[pos] += 6;
                            }
                            else
                            {
                                // Both ends written back, with startCol passed as SetColumn1's
                                // base argument.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 9, col, startCol, false, false);
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, endCol, startCol, false, false);
                            }
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        // References to other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }

                        // Column at +7.
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                        // Deleted when inside deleted columns.
                        if (InsertRef(startCol, shiftCols, ref col, 16383))
                        {
                            // 0x3A becomes 0x3C.
                            data[pos] += 2;
                        }
                        else
                        {
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 7, col, 0, false, false);
                        }
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        // Columns at +11 and +13.
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);

                        //don't
                        if (col == 0 && endCol == 16383)
                        {
                            // Full-width 3-D areas are left alone.
                            pos += 15;
                            break;
                        }
                        // Same collapse rule.
                        if (InsertArea(startCol, shiftCols, ref col, ref endCol, 16383))
                        {
                            // 0x3B becomes 0x3D.
                            data[pos] += 2;
                        }
                        else
                        {
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 11, col, 0, false, false);
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 13, endCol, 0, false, false);
                        }
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        // Offset-style area on the same sheet.
                        if (sameSheet)
                        {
                            bool relativeColumn = FormulaHelper1.IsRelativeColumn(data[pos + 10]);
                            bool relativeEndColumn = FormulaHelper1.IsRelativeColumn(data[pos + 12]);
                            // Both ends resolved against oldCol.
                            col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 9, oldCol, data[pos + 10]);
                            endCol = XlsxFormulaHelper2007.GetRefColumn(data, pos + 11, oldCol, data[pos + 12]);
                            // Plain InsertArea: both resolved ends shift.
                            if (InsertArea(startCol, shiftCols, ref col, ref endCol, 16383))
                            {
                                // 0x2D becomes 0x2B.
                                data[pos] -= 2;
                            }
                            else
                            {
                                // Written relative to currentCol with each end's own flag.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 9, col, currentCol, !relativeColumn, true);
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, endCol, currentCol, !relativeEndColumn, true);
                            }
                        }
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// There referred other worksheet.
        /// Get dependences.
        /// </summary>
        internal static bool GetDependents(int currentRow, int currentColumn, byte[] data, int startPos, int endPos0, int checkRow, int checkColumn, int refSheet,
            Cells cells, bool sameWorksheet, Hashtable indexedNames)
        {
            // Returns true as soon as the formula refers to the cell (checkRow, checkColumn). On
            // the same sheet that means a cell equal to it, an area containing it, or an
            // offset-style cell or area resolved from (currentRow, currentColumn) that covers it.
            // It also means a 3-D token whose raw sheet index equals refSheet and covers the cell,
            // or a name whose zero-based index has an entry in indexedNames. A 0x01 token that
            // points at an existing cell hands the search over to that cell's formula bytes.
            WorksheetCollection sheets = cells.Sheets;
            int pos = startPos;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            // Scratch values for the cases below.
            int sheetIndex = 0;
            int row = 0;
            int column = 0;
            int endRow = 0;
            int endColumn = 0;

            // Read-only walk; the first match returns.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01: a 4-byte row at +1 and a column at +5 name another cell.
                    case 0x01:
                        row = BitConverter.ToInt32(data, pos + 1);
                        column = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                        // Cell looked up with CheckCell.
                        Cell cell = cells.CheckCell(row, column);
                        // Found: the search continues in that cell's formula instead of this one.
                        if (cell != null)
                        {
                            // The formula bytes come from the cell's FormulaCell cast to
                            // FormulaCellExp.
                            data = ((FormulaCellExp)cell.FormulaCell).ExpFormula;
                            // The recursive answer is returned directly, so tokens after this one
                            // are not examined. The call reuses the original startPos and the
                            // current endPos with the new array.
                            return GetDependents(currentRow, currentColumn, data, startPos, endPos, checkRow, checkColumn, refSheet, cells, sameWorksheet, indexedNames);
                        }
                        // No cell there: skip the 7-byte token.
                        pos += 7;
                        break;

                    // 0x02: 7 bytes, not followed.
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x18:
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // Name token: one-based index at +1, so a stored 1 is key 0.
                        int nameIndex = BitConverter.ToUInt16(data, pos + 1) - 1;

                        // Any non-null entry means the formula depends on that name.
                        if (indexedNames[nameIndex] != null)
                            return true;
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        #region Ref

                        // Plain cells count only when the formula sits on the checked sheet.
                        if (sameWorksheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            column = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Exact match on row and column; the flags are not consulted.
                            if (row == checkRow && column == checkColumn)
                            {
                                return true;
                            }
                        }

                        pos += 7;
                        #endregion
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        #region Area
                        // Plain area, same sheet only.
                        if (sameWorksheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            column = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 11);

                            // Containment includes the edges. Rows 2..4 and columns 1..3 contain
                            // (3, 2) but not (5, 2).
                            if (checkRow >= row && checkRow <= endRow &&
                                checkColumn >= column && checkColumn <= endColumn)
                            {
                                return true;
                            }
                        }
                        #endregion
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        #region 3DRef
                        // 3-D cell: the raw 2-byte sheet index is compared with refSheet, with no
                        // ExternSheets lookup.
                        sheetIndex = BitConverter.ToUInt16(data, pos + 1);

                        // Checked even when sameWorksheet is false.
                        if (sheetIndex == refSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 3);
                            column = XlsxFormulaHelper2007.GetColumn(data, pos + 7);
                            if (row == checkRow && column == checkColumn)
                            {
                                return true;
                            }
                        }

                        pos += 9;
                        #endregion
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        #region 3DArea
                        sheetIndex = BitConverter.ToUInt16(data, pos + 1);

                        // 3-D area on the matching sheet index.
                        if (sheetIndex == refSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 3);
                            endRow = BitConverter.ToInt32(data, pos + 7);
                            column = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            endColumn = XlsxFormulaHelper2007.GetColumn(data, pos + 13);

                            // Inclusive containment test, as for plain areas.
                            if (checkRow >= row && checkRow <= endRow &&
                                checkColumn >= column && checkColumn <= endColumn)
                            {
                                return true;
                            }
                        }
                        pos += 15;
                        #endregion
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        #region Ref
                        // Offset-style references count only on the same sheet.
                        if (sameWorksheet)
                        {
                            // Made absolute from the formula's own cell before comparing.
                            row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1, currentRow, data[pos + 6]);
                            column = XlsxFormulaHelper2007.GetRefColumn(data, pos + 5, currentColumn, data[pos + 6]);
                            if (row == checkRow && column == checkColumn)
                            {
                                return true;
                            }
                        }

                        pos += 7;
                        #endregion
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        #region Area
                        // Offset-style area, same sheet only.
                        if (sameWorksheet)
                        {
                            // Each end resolved with its own flag byte.
                            row = XlsxFormulaHelper2007.GetRefRow(data, pos + 1, currentRow, data[pos + 10]);
                            endRow = XlsxFormulaHelper2007.GetRefRow(data, pos + 5, currentRow, data[pos + 12]);
                            column = XlsxFormulaHelper2007.GetRefColumn(data, pos + 9, currentColumn, data[pos + 10]);
                            endColumn = XlsxFormulaHelper2007.GetRefColumn(data, pos + 11, currentColumn, data[pos + 12]);

                            // Inclusive containment.
                            if (checkRow >= row && checkRow <= endRow &&
                                checkColumn >= column && checkColumn <= endColumn)
                            {
                                return true;
                            }
                        }
                        #endregion
                        pos += 13;
                        break;

                    default:
                        // Unknown code: treated as no dependency.
                        return false;
                }
            }
            // No reference matched.
            return false;
        }

        /// <summary>
        /// Returns true if the formula reaches another sheet. That holds for a table, 3-D or
        /// 0x39-group token whose 2-byte sheet index has an extSheetRefs entry other than null and
        /// Constants.IntNegativeOne. It also holds for a name whose zero-based index maps to true
        /// in NamesContainsExtSheetRefs. 0x39 tokens on the internal supbook also check their name
        /// index. Plain cells and areas do not count.
        /// </summary>
        internal static bool HasExternRef(byte[] data, int startPos, int endPos0, WorksheetCollection sheets, Hashtable extSheetRefs, Hashtable NamesContainsExtSheetRefs)
        {
            int pos = startPos;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            // Sheet index of the 3-D token being checked.
            int supbookIndex = 0;

            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 7-byte tokens with no sheet field.
                    case 0x01:
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    // Table tokens carry a sheet index too.
                    case 0x18:
                        // 0x18 0x19 is the 14-byte table token.
                        if (data[pos + 1] == 0x19)
                        {
                            // Sheet index at +2.
                            int wsIndex = BitConverter.ToUInt16(data, pos + 2);
                            // Same rule as the 3-D tokens below: an entry other than null and
                            // Constants.IntNegativeOne means an external link.
                            if (extSheetRefs[wsIndex] != null && extSheetRefs[wsIndex] != Constants.IntNegativeOne)
                            {
                                return true;
                            }
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // Name index stored one-based; the table is keyed by the zero-based value.
                        int index = BitConverter.ToUInt16(data, pos + 1) - 1;
                        // Entries are booleans; a missing entry is null.
                        object obj = NamesContainsExtSheetRefs[index];
                        // A true entry means the name itself reaches another sheet.
                        if (obj != null && ((bool)obj))
                        {
                            return true;
                        }
                        pos += 5;
                        break;

                    // Plain cells: no sheet field.
                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    // 0x39 group: 2-byte sheet index at +1 and one-based name index at +3, 7
                    // bytes.
                    case 0x39:
                    case 0x59:
                    case 0x79:
                        //3DRef
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        //link other sheet
                        if (extSheetRefs[supbookIndex] != null
                            && extSheetRefs[supbookIndex] != Constants.IntNegativeOne)
                        {
                            return true;
                        }

                        // The name is checked only when FindSupbook maps the sheet index to the
                        // internal supbook.
                        if (sheets.ExternSheets.FindSupbook(supbookIndex) ==
                            sheets.InternalSupbook)
                        {
                            //defName index
                            index = BitConverter.ToUInt16(data, pos + 3) - 1;
                            obj = NamesContainsExtSheetRefs[index];
                            if (obj != null && ((bool)obj))
                            {
                                return true;
                            }
                        }
                        // 7 bytes total.
                        pos += 7;
                        break;

                    // 3-D cell: sheet index at +1, tested the same way.
                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        //3dRef
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        //link other sheet
                        if (extSheetRefs[supbookIndex] != null
                            && extSheetRefs[supbookIndex] != Constants.IntNegativeOne)
                        {
                            return true;
                        }
                        pos += 9;
                        break;

                    // Deleted 3-D cells keep their sheet index and are tested like live ones.
                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        //link other sheet
                        if (extSheetRefs[supbookIndex] != null
                            && extSheetRefs[supbookIndex] != Constants.IntNegativeOne)
                        {
                            return true;
                        }
                        pos += 9;
                        break;

                    // 3-D area: sheet index at +1.
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        //link other sheet
                        if (extSheetRefs[supbookIndex] != null
                            && extSheetRefs[supbookIndex] != Constants.IntNegativeOne)
                        {
                            return true;
                        }

                        pos += 15;
                        break;

                    // Deleted 3-D areas are tested too.
                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        //link other sheet
                        if (extSheetRefs[supbookIndex] != null
                            && extSheetRefs[supbookIndex] != Constants.IntNegativeOne)
                        {
                            return true;
                        }
                        pos += 15;
                        break;

                    // Offset-style cells have no sheet field.
                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code: no link found.
                        return false;
                }
            }
            // Whole stream checked with no link.
            return false;
        }

        /// <summary>
        /// Marks the names a formula uses. For each name token (0x23 group), and each 0x39 token
        /// whose extern sheet's SupbookIndex is the internal supbook, the zero-based name index is
        /// looked up in indexes. The entry is set to true only when a key for it already exists, so
        /// the caller's pre-seeded keys decide which names can be marked.
        /// </summary>
        internal static void ReferNames(byte[] data, int pos0, int endPos0, Hashtable indexes, WorksheetCollection sheets)
        {
            // Read cursor.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01 falls through to 0x02: both are 7 bytes.
                    case 0x01:

                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x18:
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // One-based index from +1, made zero-based.
                        int index = BitConverter.ToUInt16(data, pos + 1) - 1;
                        // Only an existing key is overwritten. With indexes {3: false}, a stored 4
                        // sets key 3 to true, while a stored 6 adds nothing.
                        if (indexes[index] != null)
                        {
                            indexes[index] = true;
                        }
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    // 7-byte cells of all kinds.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    // 13-byte areas of all kinds.
                    case 0x25:
                    case 0x2B:
                    case 0x2D:
                    case 0x45:
                    case 0x4B:
                    case 0x4D:
                    case 0x65:
                    case 0x6B:
                    case 0x6D:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        // Extern-sheet index at +1.
                        ushort extSheetIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Resolved by indexing ExternSheets and comparing its SupbookIndex with
                        // InternalSupbook.
                        if (sheets.ExternSheets[extSheetIndex].SupbookIndex == sheets.InternalSupbook)
                        {
                            // Name index at +3, made zero-based.
                            index = BitConverter.ToUInt16(data, pos + 3) - 1;
                            // Marked only if pre-seeded.
                            if (indexes[index] != null)
                            {
                                indexes[index] = true;
                            }
                        }
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Renumbers name references in place after names are reindexed. indexHash maps an old
        /// zero-based name index to a new one. Each name token, and each 0x39 token on the internal
        /// supbook, whose index has a mapping gets newIndex + 1 written back. A mapping to the same
        /// index, or to a negative index, leaves the token unchanged.
        /// </summary>
        internal static void ChangeName(byte[] data, int pos0, int endPos0, Hashtable indexHash, WorksheetCollection sheets)
        {
            // A null or empty map changes nothing, so the walk is skipped.
            if (indexHash == null || indexHash.Count == 0) return;

            // Cursor for the in-place walk.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01 falls through to 0x02: 7 bytes each.
                    case 0x01:

                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x18:
                        if (data[pos + 1] == 0x19)
                        {
                            pos += 14;
                        }
                        else if (data[pos + 1] == 0x1D)
                        {
                            pos += 6;
                        }
                        else
                        {
                            pos++;
                        }
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        //names
                        int index = BitConverter.ToUInt16(data, pos + 1) - 1;
                        // Only names that have a mapping change.
                        if (indexHash[index] != null)
                        {
                            // New zero-based index.
                            int newIndex = (int)indexHash[index];
                            // Unchanged and negative targets are not written.
                            if (newIndex != index && newIndex >= 0)
                            {
                                // Example: a stored 5 is key 4. If indexHash[4] is 2, the field
                                // becomes 3.
                                Array.Copy(BitConverter.GetBytes((ushort)(newIndex + 1)), 0, data, pos + 1, 2);
                            }
                        }
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x2B:
                    case 0x2D:
                    case 0x45:
                    case 0x4B:
                    case 0x4D:
                    case 0x65:
                    case 0x6B:
                    case 0x6D:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        // Name index of the 0x39 token at +3, made zero-based.
                        index = BitConverter.ToUInt16(data, pos + 3) - 1;
                        // Extern-sheet index at +1.
                        int externSheetIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Renumbered only when a mapping exists and FindSupbook maps the sheet to
                        // the internal supbook.
                        if (indexHash[index] != null && sheets.ExternSheets.FindSupbook(externSheetIndex) ==
                            sheets.InternalSupbook)
                        {
                            int newIndex = (int)indexHash[index];
                            if (newIndex != index && newIndex >= 0)
                            {
                                // Written back at +3, after the 2-byte sheet field.
                                Array.Copy(BitConverter.GetBytes((ushort)(newIndex + 1)), 0, data, pos + 3, 2);
                            }
                        }

                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:

                        //extern sheet
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Rewrites offset-style cell and area tokens (0x2C and 0x2D groups) for a formula placed
        /// at (row, column). Bit 0x08 of the code is cleared, turning 0x2C into 0x24 and 0x2D into
        /// 0x25. Each field flagged relative is resolved with GetRefRow/GetRefColumn against row
        /// and column and stored back with SetRow/SetColumn1; fields not flagged relative keep
        /// their bytes. Other tokens are skipped by size.
        /// </summary>
        internal static void ConvertSharedData(byte[] newData, int pos0, int endPos0, int row, int column)
        {
            #region 分析所有公式代码
            // Cursor in the edited array.
            int pos = pos0;
            int endPos = endPos0;

            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                // The prefix is read here as a 2-byte value.
                endPos = pos + BitConverter.ToUInt16(newData, 0);
            }

            // Resolved row or column being written back.
            int offsetNum;
            // Flag byte of the current cell or area end.
            byte option;
            while (pos < endPos)
            {
                switch (newData[pos])
                {
                    // 7-byte tokens left unchanged.
                    case 0x01:
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int len1 = BitConverter.ToUInt16(newData, pos + 1);
                        pos += len1 * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (newData[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(newData, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    // Offset-style cells: the only cells this method edits.
                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        #region 单元格
                        // Clearing 0x08 turns 0x2C/0x4C/0x6C into 0x24/0x44/0x64, which share this
                        // 7-byte layout.
                        newData[pos] &= 0xF7;
                        // The flag byte is the high byte of the column field at +5.
                        option = newData[pos + 6];
                        // A relative row is resolved from the formula's cell.
                        if (FormulaHelper1.IsRelativeRow(option))
                        {
                            // Row this field denotes when the formula sits at row.
                            offsetNum = XlsxFormulaHelper2007.GetRefRow(newData, pos + 1, row, option);
                            // Stored back through SetRow with row as the base.
                            XlsxFormulaHelper2007.SetRow(newData, pos + 1, offsetNum, row, false, false);
                        }
                        // Columns follow the same rule from the same flag byte.
                        if (FormulaHelper1.IsRelativeColumn(option))
                        {
                            // Column this field denotes when the formula sits at column.
                            offsetNum = XlsxFormulaHelper2007.GetRefColumn(newData, pos + 5, column, option);
                            XlsxFormulaHelper2007.SetColumn1(newData, pos + 5, offsetNum, column, false, false);
                        }

                        // 7 bytes.
                        pos += 7;
                        #endregion
                        break;

                    // Plain and deleted areas are left alone.
                    case 0x25:
                    case 0x2B:
                    case 0x45:
                    case 0x4B:
                    case 0x65:
                    case 0x6B:
                        pos += 13;
                        break;

                    // Offset-style areas: the start cell uses the flag byte +10, the end cell +12.
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        #region 单元格区域
                        // 0x2D becomes 0x25.
                        newData[pos] &= 0xF7;

                        //单元格区域首部
                        option = newData[pos + 10];
                        // Start row, if relative.
                        if (FormulaHelper1.IsRelativeRow(option))
                        {
                            // Resolved against row.
                            offsetNum = XlsxFormulaHelper2007.GetRefRow(newData, pos + 1, row, option);
                            XlsxFormulaHelper2007.SetRow(newData, pos + 1, offsetNum, row, false, false);
                        }
                        // Start column, if relative.
                        if (FormulaHelper1.IsRelativeColumn(option))
                        {
                            offsetNum = XlsxFormulaHelper2007.GetRefColumn(newData, pos + 9, column, option);
                            XlsxFormulaHelper2007.SetColumn1(newData, pos + 9, offsetNum, column, false, false);
                        }

                        //单元格区域尾部
                        option = newData[pos + 12];

                        // End row, if relative by its own flag.
                        if (FormulaHelper1.IsRelativeRow(option))
                        {
                            offsetNum = XlsxFormulaHelper2007.GetRefRow(newData, pos + 5, row, option);
                            XlsxFormulaHelper2007.SetRow(newData, pos + 5, offsetNum, row, false, false);
                        }
                        // End column, if relative by its own flag.
                        if (FormulaHelper1.IsRelativeColumn(option))
                        {
                            offsetNum = XlsxFormulaHelper2007.GetRefColumn(newData, pos + 11, column, option);
                            XlsxFormulaHelper2007.SetColumn1(newData, pos + 11, offsetNum, column, false, false);
                        }

                        // 13 bytes.
                        pos += 13;
                        #endregion
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x39:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x59:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        pos += 9;
                        break;
                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Moves references down by shiftRows for cells inserted into area, where cells below move
        /// down. Only references at or below area.StartRow whose columns lie within area's columns
        /// move. Cells and areas need sameSheet, 3-D tokens need their sheet to be this worksheet,
        /// and offset-style tokens are left unchanged. No deletion happens here.
        /// </summary>
        internal static void ShiftDown(CellArea area, int shiftRows, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
        {
            // Nothing moves for a zero shift.
            if (shiftRows == 0)
                return;
            int pos = pos0;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            int row;
            int col;
            int endCol;
            // Sheet index of the current 3-D token.
            int supbookIndex = 0;

            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01/0x02 follow the cell rule.
                    case 0x01:
                    case 0x02:
                        // Same sheet only.
                        if (sameSheet)
                        {
                            // Row and column of the reference.
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);

                            // Example: area rows 5..9, columns 1..3. A reference at row 7, column
                            // 2 moves; one at row 7, column 4 does not.
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                // Single cells get no clamp here.
                                row += shiftRows;
                                // Row written back.
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Same row and column test as 0x01.
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                // Shift down, with no clamp.
                                row += shiftRows;

                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    // Deleted and offset-style cells are not moved.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    // Plain areas on the same sheet.
                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Same sheet only.
                        if (sameSheet)
                        {
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            // An area moves only if its columns lie wholly inside area's columns.
                            if (area.StartColumn <= col && area.EndColumn >= endCol)
                            {
                                // Start row at +1.
                                row = BitConverter.ToInt32(data, pos + 1);
                                // Each end moves only if it is at or below StartRow. With StartRow
                                // 5 and shift 3, rows 2..8 become 2..11.
                                if (area.StartRow <= row)
                                {
                                    row += shiftRows;

                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                }
                                // End row at +5.
                                row = BitConverter.ToInt32(data, pos + 5);
                                if (area.StartRow <= row)
                                {
                                    // Only the end row is clamped at 1048575.
                                    row += shiftRows;
                                    if (row > 1048575)
                                        row = 1048575;
                                    XlsxFormulaHelper2007.SetRow(data, pos + 5, row, 0, false, false);
                                }
                            }
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    // 7-byte 0x39 tokens.
                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    // 3-D cell.
                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        //3dref
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }
                        // Row at +3, column at +7.
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                        // Same test as plain cells.
                        if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                        {
                            row += shiftRows;

                            XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                        }

                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    // 3-D area.
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        //3danref
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }

                        // endCol holds the token's start column (+11) and col its end column
                        // (+13).
                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                        // The test is containment, as for plain areas.
                        if (area.StartColumn <= endCol && area.EndColumn >= col)
                        {
                            // Start row at +3.
                            row = BitConverter.ToInt32(data, pos + 3);
                            if (area.StartRow <= row)
                            {
                                row += shiftRows;

                                XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                            }
                            // End row at +7, clamped at 1048575.
                            row = BitConverter.ToInt32(data, pos + 7);
                            if (area.StartRow <= row)
                            {
                                row += shiftRows;
                                if (row > 1048575)
                                    row = 1048575;

                                XlsxFormulaHelper2007.SetRow(data, pos + 7, row, 0, false, false);
                            }
                        }
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // Offset-style areas are not moved.
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Moves references up by shiftRows after area's cells are removed and cells below move up.
        /// Within area's columns, a cell below area.EndRow moves up and a cell inside area's rows
        /// is deleted (0x24 becomes 0x2A, 0x3A becomes 0x3C). Areas get new bounds from the
        /// ShiftUp(CellArea, ...) overload. 0x01/0x02 tokens at or below StartRow in area's columns
        /// simply have shiftRows subtracted.
        /// </summary>
        internal static void ShiftUp(CellArea area, int shiftRows, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
        {
            // Zero shift: nothing to do.
            if (shiftRows == 0)
                return;
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            int row;
            int col;
            int endCol;
            int endRow;
            int supbookIndex = 0;
            // Set by the overload when the area's bounds must be rewritten.
            bool relativeRow;
            // Set by the overload when the area vanished.
            bool isDelete;
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01/0x02 on the same sheet.
                    case 0x01:
                    case 0x02:
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Rows inside the removed band are also just shifted, not deleted.
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                // Moves up by the removed count.
                                row -= shiftRows;

                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Only cells within area's columns are affected.
                            if (col >= area.StartColumn && col <= area.EndColumn)
                            {
                                // Example: rows 5..7 removed with shiftRows 3. Row 10 goes to 7,
                                // row 6 is deleted, row 3 stays.
                                if (row > area.EndRow)
                                {
                                    // Below the removed block: move up.
                                    row -= shiftRows;

                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                }
                                else if (row >= area.StartRow)
                                {
                                    // Inside the removed block: 0x24 becomes 0x2A.
                                    data[pos] += 6;
                                }
                            }
                        }
                        pos += 7;
                        break;

                    // Deleted and offset-style cells are left alone.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:

                        // Plain areas on the same sheet.
                        if (sameSheet)
                        {
                            // Area bounds from +1, +9, +5 and +11.
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);

                            // The overload works out how the area changes; see the overload for
                            // the cases.
                            CellArea shiftedArea = ShiftUp(area, shiftRows, row, col, endRow, endCol, out relativeRow, out isDelete);
                            // The area lay wholly inside the removed cells.
                            if (isDelete)
                            {
                                // 0x25 becomes 0x2B.
                                data[pos] += 6;
                            }
                            else if (relativeRow)
                            {
                                // Only changed rows are written.
                                if (shiftedArea.StartRow != row)
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                        shiftedArea.StartRow, 0, false, false);
                                }
                                // End row written if it changed.
                                if (shiftedArea.EndRow != endRow)
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 5,
                                        shiftedArea.EndRow, 0, false, false);
                                }

                                // Columns are written from the result whenever it is flagged, even
                                // if they did not change.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 9, shiftedArea.StartColumn, 0, false, false);

                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, shiftedArea.EndColumn, 0, false, false);
                            }
                        }

                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);

                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }

                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                        // Only within area's columns.
                        if (col >= area.StartColumn && col <= area.EndColumn)
                        {
                            // Below the block: move up.
                            if (row > area.EndRow)
                            {
                                row -= shiftRows;

                                XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                            }
                            else if (row >= area.StartRow)
                            {
                                // Inside the block: 0x3A becomes 0x3C.
                                data[pos] += 2;
                            }
                        }
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:

                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }

                        // Bounds from +3, +11, +7 and +13.
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                        endRow = BitConverter.ToInt32(data, pos + 7);
                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);

                        // Same overload as the plain area.
                        CellArea shiftedArea1 = ShiftUp(area, shiftRows, row, col, endRow, endCol, out relativeRow, out isDelete);
                        if (isDelete)
                        {
                            // 0x3B becomes 0x3D.
                            data[pos] += 2;
                        }
                        else if (relativeRow)
                        {
                            // Changed rows written back.
                            if (shiftedArea1.StartRow != row)
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 3,
                                    shiftedArea1.StartRow, 0, false, false);
                            }
                            if (shiftedArea1.EndRow != endRow)
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 7,
                                    shiftedArea1.EndRow, 0, false, false);
                            }
                            // Columns written from the result.
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 11, shiftedArea1.StartColumn, 0, false, false);

                            XlsxFormulaHelper2007.SetColumn1(data, pos + 13, shiftedArea1.EndColumn, 0, false, false);
                        }


                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // Offset-style areas are not changed.
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Moves columns right by shiftNumber for cells inserted into area, where cells to the
        /// right move right. A reference in area's rows, at or right of area.StartColumn, moves.
        /// Cells test their own row, plain areas test only their start row, and 3-D areas need both
        /// rows inside area's rows. Offset-style tokens are left unchanged, and deleted forms are
        /// never produced.
        /// </summary>
        internal static void ShiftRight(CellArea area, int shiftNumber, Worksheet sheet, bool sameSheet,
            byte[] data, int pos0, int endPos0, int oldRow, int oldColumn, int currentRow, int currentColumn)
        {
            // Cursor for the in-place walk.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            int row;
            int col;
            int endRow;
            int supbookIndex = 0;

            // Walk ends at endPos or an unknown code.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01 falls through to 0x02.
                    case 0x01:

                    case 0x02:
                        // Same sheet only.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Example: area rows 2..6, StartColumn 4, shift 2. A cell at row 3,
                            // column 5 moves to column 7; one at column 3 stays.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                // No clamp for single cells.
                                col += shiftNumber;
                                // Column written with SetColumn1.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Same test as 0x01.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                col += shiftNumber;
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    // Deleted and offset-style cells are left alone.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Plain areas on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            // Only the start row is tested against area's rows.
                            if (area.StartRow <= row && area.EndRow >= row)
                            {
                                // Start column at +9.
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                                // Each end moves if at or right of StartColumn.
                                if (col >= area.StartColumn)
                                {
                                    col += shiftNumber;
                                    // Area ends clamp at 16383.
                                    if (col > 16383)
                                    {
                                        col = 16383;
                                    }
                                    XlsxFormulaHelper2007.SetColumn1(data, pos + 9, col, 0, false, false);
                                }
                                // End column at +11.
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                if (col >= area.StartColumn)
                                {
                                    col += shiftNumber;
                                    if (col > 16383)
                                    {
                                        col = 16383;
                                    }
                                    XlsxFormulaHelper2007.SetColumn1(data, pos + 11, col, 0, false, false);
                                }
                            }
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }

                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                        // Same test as plain cells, with no clamp.
                        if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                        {
                            col += shiftNumber;
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 7, col, 0, false, false);
                        }

                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        // Start and end rows.
                        row = BitConverter.ToInt32(data, pos + 3);
                        endRow = BitConverter.ToInt32(data, pos + 7);
                        // Both rows must lie inside area's rows.
                        if (area.StartRow <= row && area.EndRow >= endRow)
                        {
                            // Start column at +11.
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            if (col >= area.StartColumn)
                            {
                                col += shiftNumber;
                                // Clamped at 16383.
                                if (col > 16383)
                                    col = 16383;

                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, col, 0, false, false);
                            }
                            // End column at +13.
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                            if (col >= area.StartColumn)
                            {
                                col += shiftNumber;
                                if (col > 16383)
                                    col = 16383;

                                XlsxFormulaHelper2007.SetColumn1(data, pos + 13, col, 0, false, false);
                            }
                        }
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // Offset-style areas are left alone.
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Works out how an area (startRowIndex..endRowIndex, startColumnIndex..endColumnIndex)
        /// changes when ca's cells are removed and the cells below move up by shiftNumber. flag
        /// means the returned bounds replace the area's, isDelete means the area is removed, and
        /// both false means it is unaffected. When ca covers only part of the area's columns, only
        /// the side columns are trimmed, and only if ca spans all of the area's rows. When ca
        /// covers all of the area's columns, the rows are shifted, trimmed or deleted.
        /// </summary>
        internal static CellArea ShiftUp(CellArea ca, int shiftNumber, int startRowIndex,
     int startColumnIndex, int endRowIndex, int endColumnIndex, out bool flag, out bool isDelete)
        {
            // Default bounds, ignored by callers unless flag is set.
            CellArea result = new CellArea();
            // Cleared first so every early return leaves both outputs set.
            flag = false;
            isDelete = false;

            // ca lies wholly right of the area: nothing changes.
            if (ca.StartColumn > endColumnIndex)
                return result;

            // ca starts inside the area's columns.
            if (ca.StartColumn > startColumnIndex)
            {
                // Only if ca spans all of the area's rows, so the columns from ca.StartColumn
                // onward are emptied.
                if (ca.StartRow <= startRowIndex &&
                    ca.EndRow >= endRowIndex)
                {
                    // Keep rows, drop columns from ca.StartColumn on.
                    flag = true;
                    result.StartRow = startRowIndex;
                    result.EndRow = endRowIndex;

                    // Example: area columns 2..8, ca starting at column 5, gives 2..4.
                    result.StartColumn = startColumnIndex;
                    // Last kept column, just left of ca.
                    result.EndColumn = ca.StartColumn - 1;
                    return result;
                }
            }
            else if (ca.EndColumn < startColumnIndex)
            {
                // ca lies wholly left of the area: nothing changes.
                return result;
            }
            else if (ca.EndColumn < endColumnIndex)
            {
                // ca covers the area's left columns and ends inside it. Only if ca spans all rows.
                if (ca.StartRow <= startRowIndex &&
                    ca.EndRow >= endRowIndex)
                {
                    flag = true;
                    result.StartRow = startRowIndex;
                    result.EndRow = endRowIndex;

                    // Columns after ca remain: ca ending at column 4 on an area 2..8 gives 5..8.
                    result.StartColumn = ca.EndColumn + 1;
                    result.EndColumn = endColumnIndex;

                    return result;
                }
            }
            else
            {
                // ca covers all of the area's columns. The area's rows now decide.
                if (ca.EndRow < startRowIndex)
                {
                    flag = true;
                    // ca lies wholly above: the area moves up. With ca rows 5..7, shift 3, area
                    // rows 10..12 become 7..9.
                    result.StartRow = startRowIndex - shiftNumber;
                    result.EndRow = endRowIndex - shiftNumber;

                    result.StartColumn = startColumnIndex;
                    result.EndColumn = endColumnIndex;
                    return result;
                }
                else if (ca.EndRow < endRowIndex)
                {
                    // ca ends inside the area's rows.
                    flag = true;
                    // ca also covers the top: the area starts just below ca, moved up. Area 6..12
                    // becomes 5..9; area 3..12 keeps start 3 and becomes 3..9.
                    if (ca.StartRow <= startRowIndex)
                        result.StartRow = ca.EndRow + 1 - shiftNumber;
                    else
                        result.StartRow = startRowIndex;
                    // The end moves up by the removed count.
                    result.EndRow = endRowIndex - shiftNumber;

                    result.StartColumn = startColumnIndex;
                    result.EndColumn = endColumnIndex;
                    return result;
                }
                else if (ca.StartRow <= startRowIndex)
                {
                    // ca spans all of the area's rows and columns: the area vanishes. Area 6..7
                    // with ca rows 5..7 is deleted.
                    isDelete = true;
                    return result;
                }
                else if (ca.StartRow <= endRowIndex)
                {
                    // ca starts inside and reaches below the area: the area is cut off just above
                    // ca.
                    flag = true;
                    result.StartRow = startRowIndex;
                    // Area rows 3..6 with ca rows 5..7 become 3..4.
                    result.EndRow = ca.StartRow - 1;

                    result.StartColumn = startColumnIndex;
                    result.EndColumn = endColumnIndex;
                    return result;
                }
            }
            // ca lies wholly below, or a partial-column case did not apply: unaffected.
            return result;
        }

        /// <summary>
        /// Row-for-column counterpart of the ShiftUp overload, for cells removed with later cells
        /// moving left by shiftNumber. When ca covers only part of the area's rows, the rows are
        /// trimmed, but only if ca spans the needed columns. When ca covers all of the area's rows,
        /// the columns are shifted, trimmed or deleted. flag and isDelete have the same meaning as
        /// in ShiftUp.
        /// </summary>
        internal static CellArea ShiftLeft(CellArea ca, int shiftNumber, int startRowIndex,
            int startColumnIndex, int endRowIndex, int endColumnIndex, out bool flag, out bool isDelete)
        {
            // Default bounds, returned when neither output is set.
            CellArea result = new CellArea();
            flag = false;
            isDelete = false;

            // ca lies wholly below the area: unaffected.
            if (ca.StartRow > endRowIndex)
                return result;

            // ca starts inside the area's rows.
            if (ca.StartRow > startRowIndex)
            {
                // Trims only when ca reaches the area's last row and spans all its columns.
                if (ca.EndRow >= endRowIndex &&
                    ca.StartColumn <= startColumnIndex &&
                    ca.EndColumn >= endColumnIndex)
                {
                    // Keep the rows above ca.
                    flag = true;
                    result.StartRow = startRowIndex;
                    // Area rows 2..9 with ca starting at row 6 give 2..5.
                    result.EndRow = ca.StartRow - 1;

                    result.StartColumn = startColumnIndex;
                    result.EndColumn = endColumnIndex;
                    return result;
                }
            }
            else if (ca.EndRow < startRowIndex)
            {
                // ca lies wholly above: unaffected.
                return result;
            }
            else if (ca.EndRow < endRowIndex)
            {
                // ca ends inside the area's rows: trimmed only if ca spans all columns.
                if (ca.StartColumn <= startColumnIndex &&
                    ca.EndColumn >= endColumnIndex)
                {
                    flag = true;
                    // The rows below ca remain.
                    result.StartRow = ca.EndRow + 1;
                    result.EndRow = endRowIndex;

                    result.StartColumn = startColumnIndex;
                    result.EndColumn = endColumnIndex;
                    return result;
                }
            }
            else
            {
                // ca covers all of the area's rows; the columns decide.
                if (ca.EndColumn < startColumnIndex)
                {
                    // ca lies wholly left: the area moves left.
                    flag = true;
                    result.StartRow = startRowIndex;
                    result.EndRow = endRowIndex;

                    // With ca columns 2..3 and shift 2, area columns 5..8 become 3..6.
                    result.StartColumn = startColumnIndex - shiftNumber;
                    result.EndColumn = endColumnIndex - shiftNumber;
                    return result;
                }
                else if (ca.EndColumn < endColumnIndex)
                {
                    // ca ends inside the area's columns.
                    flag = true;
                    result.StartRow = startRowIndex;
                    result.EndRow = endRowIndex;
                    // If ca also covers the left edge, the area starts right after ca, moved left.
                    // Area 3..8 becomes 2..6.
                    if (ca.StartColumn <= startColumnIndex)
                        result.StartColumn = ca.EndColumn + 1 - shiftNumber;
                    else
                        result.StartColumn = startColumnIndex;
                    // The end moves left by the removed count.
                    result.EndColumn = endColumnIndex - shiftNumber;
                    return result;
                }
                else if (ca.StartColumn <= startColumnIndex)
                {
                    // ca spans the whole area: it vanishes.
                    isDelete = true;//Delete
                    return result;
                }
                else if (ca.StartColumn <= endColumnIndex)
                {
                    // ca starts inside and runs past the right edge: the area is cut off just left
                    // of ca.
                    flag = true;
                    result.StartRow = startRowIndex;
                    result.EndRow = endRowIndex;
                    result.StartColumn = startColumnIndex;
                    // Last kept column, just left of ca.
                    result.EndColumn = ca.StartColumn - 1;
                    return result;
                }
            }
            // ca lies wholly right, or a partial case did not apply: unaffected.
            return result;
        }

        /// <summary>
        /// Moves columns left by shiftNumber after area's cells are removed and later cells move
        /// left. Within area's rows, a cell right of area.EndColumn moves left and one inside
        /// area's columns is deleted. Areas get new bounds from the ShiftLeft overload, and
        /// full-width areas (columns 0..16383) are skipped. 0x01/0x02 tokens in area's rows at or
        /// right of StartColumn have shiftNumber subtracted.
        /// </summary>
        internal static void ShiftLeft(CellArea area, int shiftNumber, Worksheet sheet, bool sameSheet,
            byte[] data, int pos0, int endPos0)
        {
            // Cursor for the in-place walk.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            int row;
            int col;
            int endRow;
            int endCol;
            int supbookIndex = 0;
            // Set by the overload when bounds must be rewritten.
            bool relativeCol;
            bool isDelete;
            // Walk ends at endPos or an unknown code.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01 falls through to 0x02.
                    case 0x01:

                    case 0x02:
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Inside area's rows and at or right of its start column.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                // Subtracted even for columns inside the removed band; these
                                // tokens are never deleted.
                                col -= shiftNumber;
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(data, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // Only cells within area's rows are affected.
                            if (row >= area.StartRow && row <= area.EndRow)
                            {
                                // Example: columns 3..5 removed with shift 3. Column 8 goes to 5,
                                // column 4 is deleted, column 2 stays.
                                if (col > area.EndColumn)
                                {
                                    // Right of the block: move left.
                                    col -= shiftNumber;
                                    XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                                }
                                else if (col >= area.StartColumn)
                                {
                                    // Inside the block: 0x24 becomes 0x2A.
                                    data[pos] += 6;
                                }
                            }
                        }
                        pos += 7;
                        break;

                    // Deleted and offset-style cells are left alone.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Plain areas on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            // Full-width areas are not processed.
                            if (col == 0 && endCol == 16383)
                            {//不处理.
                                pos += 13;
                                break;
                            }
                            // The overload works out the new bounds.
                            CellArea shiftedArea = ShiftLeft(area, shiftNumber, row, col, endRow, endCol, out relativeCol, out isDelete);
                            // The area lay wholly inside the removed cells.
                            if (isDelete)
                            {
                                // 0x25 becomes 0x2B.
                                data[pos] += 6;
                            }
                            else if (relativeCol)
                            {
                                // Only changed rows are written.
                                if (row != shiftedArea.StartRow)
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1,
                                        shiftedArea.StartRow, 0, false, false);
                                }
                                if (endRow != shiftedArea.EndRow)
                                {
                                    XlsxFormulaHelper2007.SetRow(data, pos + 5,
                                        shiftedArea.EndRow, 0, false, false);
                                }

                                // Columns written from the result.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 9, shiftedArea.StartColumn, 0, false, false);

                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, shiftedArea.EndColumn, 0, false, false);
                            }
                        }

                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 9;
                            break;
                        }
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);
                        // Inside area's rows and at or right of its start column.
                        if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                        {
                            // Right of the removed columns: move left.
                            if (col > area.EndColumn)
                            {
                                col -= shiftNumber;
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 7, col, 0, false, false);
                            }
                            else if (col >= area.StartColumn)
                            {
                                // Inside them: 0x3A becomes 0x3C.
                                data[pos] += 2;
                            }
                        }

                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 3-D area sheet index.
                        supbookIndex = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(supbookIndex, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                        endRow = BitConverter.ToInt32(data, pos + 7);
                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                        // Full-width 3-D areas are skipped.
                        if (col == 0 && endCol == 16383)
                        {
                            pos += 15;
                            break;
                        }
                        // Same overload as the plain area.
                        CellArea shiftedArea1 = ShiftLeft(area, shiftNumber, row, col, endRow, endCol, out relativeCol, out isDelete);
                        if (isDelete)
                        {
                            // 0x3B becomes 0x3D.
                            data[pos] += 2;
                        }
                        else if (relativeCol)
                        {
                            // Changed rows written back.
                            if (row != shiftedArea1.StartRow)
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 3,
                                    shiftedArea1.StartRow, 0, false, false);
                            }
                            if (endRow != shiftedArea1.EndRow)
                            {
                                XlsxFormulaHelper2007.SetRow(data, pos + 7,
                                    shiftedArea1.EndRow, 0, false, false);
                            }
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 11, shiftedArea1.StartColumn, 0, false, false);

                            XlsxFormulaHelper2007.SetColumn1(data, pos + 13, shiftedArea1.EndColumn, 0, false, false);
                        }

                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Updates references after the cells of area are moved so that their top-left lands at
        /// (destRow, destColumn). A cell inside area, or an area wholly inside it, is translated by
        /// the same offset. A cell or area that is wholly inside the destination block, and was not
        /// itself moved, becomes its deleted form. 0x01/0x02 tokens are translated when inside area
        /// and are never deleted.
        /// </summary>
        internal static void MoveRange(CellArea area, int destRow, int destColumn, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
        {
            // Cursor for the in-place walk.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(data, 0) + pos;
            }

            int row;
            int col;
            int endRow;
            int endCol;
            // Sheet index of the current 3-D token.
            int refSheet = 0;
            // Last row of the destination block. Area rows 2..4 moved to row 10 give 10..12.
            int mynewEndRow = destRow + area.EndRow - area.StartRow;
            // Last column of the destination block.
            int mynewEndCol = destColumn + area.EndColumn - area.StartColumn;
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    // 0x01/0x02 tokens.
                    case 0x01:
                    case 0x02:
                        // Same sheet only.
                        if (sameSheet)
                        {
                            #region Ref
                            // Row at +1.
                            row = BitConverter.ToInt32(data, pos + 1);
                            // Membership here goes through CellArea.ContainsRow/ContainsColumn;
                            // the other cases compare bounds directly.
                            if (area.ContainsRow(row))
                            {
                                col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                                // Column inside the source area too.
                                if (area.ContainsColumn(col))
                                {
                                    // The offset within the block is kept: row 3 of an area
                                    // starting at 2, moved to 10, becomes 11.
                                    XlsxFormulaHelper2007.SetRow(data, pos + 1, destRow + row - area.StartRow, 0, false, false);
                                    // Column translated the same way.
                                    XlsxFormulaHelper2007.SetColumn1(data, pos + 5, destColumn + col - area.StartColumn, 0, false, false);
                                }
                            }
                            #endregion
                        }
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(data, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Plain cells on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                            // A cell inside the source block moves with it.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                // New row and column keep their offset inside the block.
                                row = destRow + row - area.StartRow;
                                col = destColumn + col - area.StartColumn;
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 5, col, 0, false, false);
                            }
                            else if (row >= destRow && row <= mynewEndRow && col >= destColumn && col <= mynewEndCol)
                            {
                                // A cell inside the destination block that did not move points at
                                // overwritten cells, so 0x24 becomes 0x2A.
                                data[pos] += 6;
                            }
                        }
                        pos += 7;
                        break;

                    // Deleted and offset-style cells are left alone.
                    case 0x2A:
                    case 0x2C:
                    case 0x4A:
                    case 0x4C:
                    case 0x6A:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Plain areas on the same sheet.
                        if (sameSheet)
                        {
                            row = BitConverter.ToInt32(data, pos + 1);
                            col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                            endRow = BitConverter.ToInt32(data, pos + 5);
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                            // Only areas wholly inside the source are moved. An area crossing the
                            // source edge keeps its bounds.
                            if (row >= area.StartRow && endRow <= area.EndRow && col >= area.StartColumn && endCol <= area.EndColumn)
                            {
                                // Start corner translated.
                                row = destRow + row - area.StartRow;
                                col = destColumn + col - area.StartColumn;
                                XlsxFormulaHelper2007.SetRow(data, pos + 1, row, 0, false, false);
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 9,
                                    col, 0, false, false);

                                // End corner translated by the same offset.
                                endRow = destRow + endRow - area.StartRow;
                                endCol = destColumn + endCol - area.StartColumn;
                                XlsxFormulaHelper2007.SetRow(data, pos + 5, endRow, 0, false, false);
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, endCol, 0, false, false);

                            }
                            else if (row >= destRow && endRow <= mynewEndRow && col >= destColumn && endCol <= mynewEndCol)
                            {
                                // An area wholly inside the destination, and not moved, becomes
                                // 0x2B.
                                data[pos] += 6;
                            }
                        }
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        // 3-D cell sheet index.
                        refSheet = BitConverter.ToUInt16(data, pos + 1);
                        // Other sheets are skipped.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(refSheet, sheet))
                        {
                            pos += 9;
                            break;
                        }
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 7);
                        // Same rule as plain cells.
                        if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn && col <= area.EndColumn)
                        {
                            row = destRow + row - area.StartRow;
                            col = destColumn + col - area.StartColumn;
                            XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);

                            XlsxFormulaHelper2007.SetColumn1(data, pos + 7, col, 0, false, false);

                        }
                        else if (row >= destRow && row <= mynewEndRow && col >= destColumn && col <= mynewEndCol)
                        {
                            // Overwritten: 0x3A becomes 0x3C.
                            data[pos] += 2;
                        }

                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 3-D area sheet index.
                        refSheet = BitConverter.ToUInt16(data, pos + 1);
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(refSheet, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        row = BitConverter.ToInt32(data, pos + 3);
                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                        endRow = BitConverter.ToInt32(data, pos + 7);
                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                        // Same rule as plain areas.
                        if (row >= area.StartRow && endRow <= area.EndRow && col >= area.StartColumn && endCol <= area.EndColumn)
                        {
                            row = destRow + row - area.StartRow;
                            col = destColumn + col - area.StartColumn;

                            XlsxFormulaHelper2007.SetRow(data, pos + 3, row, 0, false, false);
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 11,
                                col, 0, false, false);

                            endRow = destRow + endRow - area.StartRow;
                            endCol = destColumn + endCol - area.StartColumn;
                            XlsxFormulaHelper2007.SetRow(data, pos + 7, endRow, 0, false, false);
                            XlsxFormulaHelper2007.SetColumn1(data, pos + 13,
                                endCol, 0, false, false);

                        }
                        else if (row >= destRow && endRow <= mynewEndRow && col >= destColumn && endCol <= mynewEndCol)
                        {
                            // Overwritten: 0x3B becomes 0x3D.
                            data[pos] += 2;
                        }

                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // Offset-style areas are not changed.
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code ends the walk.
                        return;
                }
            }
        }

        /// <summary>
        /// Checks offset-style cell tokens (0x2C group) whose flag byte +6 has bit 0x80 set, whose
        /// byte +5 is 0, and whose stored row row0 is nonzero. If row0 + row is below 1048575 and
        /// ca.StartRow + row0 &lt; ca.EndRow, both the return value and flag become true. If row0 +
        /// row reaches 1048575 and ca.EndRow + row0 - 1048575 &gt; ca.StartRow, only flag becomes
        /// true. Both stay false when no token qualifies.
        /// </summary>
        internal static bool IsMehodBDown(byte[] formula, int pos0, int endPos0, int row, int column, CellArea ca, out bool flag)
        {
            // Read-only cursor.
            int pos = pos0;
            int endPos = endPos0;
            if (pos == -1)
            {
                pos = 4;
                // -1: prefix read here as a 2-byte value.
                endPos = BitConverter.ToUInt16(formula, 0) + pos;
            }

            // Return value; only the first branch below sets it.
            bool hasNegative = false;
            // Set by either branch below.
            flag = false;
            while (pos < endPos)
            {
                switch (formula[pos])
                {
                    case 0x01:
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(formula, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (formula[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(formula, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        #region pos += 13;
                        pos += 13;
                        #endregion
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // The only tokens this method examines.
                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        // Bit 0x80 of the flag byte must be set.
                        if ((formula[pos + 6] & 0x80) != 0)
                        {
                            // Stored row value as a raw 4-byte int.
                            int row0 = BitConverter.ToInt32(formula, pos + 1);
                            // Byte +5, the low byte of the column field, must be 0, and the stored
                            // row must be nonzero.
                            if (formula[pos + 5] == 0 && row0 != 0)
                            {
                                // Example: row 10, row0 3, ca rows 5..9. 13 < 1048575 and 5 + 3 =
                                // 8 < 9, so both results are true.
                                if (row0 + row < 1048575)
                                {
                                    // Compared against ca's own span.
                                    if (ca.StartRow + row0 < ca.EndRow)
                                    {
                                        flag = true;
                                        hasNegative = true;
                                    }
                                }
                                else
                                {
                                    // Example: row 10, row0 1048570, ca rows 5..20. 20 + 1048570 -
                                    // 1048575 = 15 > 5, so flag is true while the return value
                                    // stays false.
                                    if (ca.EndRow + row0 - 1048575 > ca.StartRow)
                                    {
                                        flag = true;
                                    }
                                }
                            }
                        }
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code: returns what was found so far.
                        return hasNegative;
                }
            }
            // End of stream.
            return hasNegative;
        }

        /// <summary>
        /// Returns true at the first offset-style cell or area token (0x2C, 0x2D, 0x4C, 0x4D, 0x6C,
        /// 0x6D). It returns false when the stream ends, or an unknown code appears, before any
        /// such token.
        /// </summary>
        internal static bool HasMehodB(byte[] formula, int pos0, int endPos0)
        {
            int pos = pos0;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                pos = 4;
                endPos = BitConverter.ToInt32(formula, 0) + pos;
            }

            // Read-only walk.
            while (pos < endPos)
            {
                switch (formula[pos])
                {
                    case 0x01:
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int strLen = BitConverter.ToUInt16(formula, pos + 1);
                        pos += strLen * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (formula[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort length = BitConverter.ToUInt16(formula, pos + 2);
                                pos += length * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64:
                        pos += 7;
                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:
                        #region pos += 13;
                        pos += 13;
                        #endregion
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        pos += 9;
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        pos += 15;
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    // Any offset-style token settles the answer.
                    case 0x2C:
                    case 0x2D:
                    case 0x4C:
                    case 0x4D:
                    case 0x6C:
                    case 0x6D:
                        // True on the first one.
                        return true;

                    default:
                        // Unknown code before any offset-style token.
                        return false;
                }
            }
            // None found.
            return false;
        }

        /// <summary>
        /// Widens references for an insertion at row (isVertical) or at column. A cell on that row
        /// or column grows into a 13-byte area, and a 3-D cell into a 15-byte 3-D area, whose far
        /// end is pushed out by insertCount. An area whose end row or end column equals row or
        /// column has that end extended by insertCount. Growth goes through BinaryArray.Insert, so
        /// the result comes from binArray.ToArray(), with the length prefix kept in step for the -1
        /// layout.
        /// </summary>
        internal static byte[] ReplaceSmart(Worksheet sheet, bool sameSheet, int row, int column,
            bool isVertical, int insertCount, bool adding, int endColumn, int pos0, int endPos0, byte[] data)
        {
            int refSheet;
            int endRow;
            int col;
            int endCol;

            // True only for the prefixed layout, where the length prefix must follow each growth.
            bool hasReAllocate = false;
            // Current stream length for the prefixed layout.
            int offset = 0;

            int pos = pos0;
            int endPos = endPos0;
            // -1: length-prefixed stream.
            if (pos == -1)
            {
                // Prefix must be updated on growth.
                hasReAllocate = true;
                pos = 4;
                // Starting length, raised by 6 per widened cell.
                offset = BitConverter.ToInt32(data, 0);
                // End of the token stream.
                endPos = pos + BitConverter.ToInt32(data, 0);
            }
            // Wrapper used to insert bytes. Its buffer is read back into data after each insert.
            BinaryArray binArray = new BinaryArray(data);
            // endPos grows with each insert, so the new area tokens are walked over correctly.
            while (pos < endPos)
            {
                switch (data[pos])
                {
                    case 0x01:
                    case 0x02:
                        pos += 7;
                        break;

                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x08:
                    case 0x09:
                    case 0x0A:
                    case 0x0B:
                    case 0x0C:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                    case 0x15:
                    case 0x16:
                        pos++;
                        break;

                    case 0x17:
                        //字符串
                        int len1 = BitConverter.ToUInt16(data, pos + 1);
                        pos += len1 * 2 + 3;
                        break;

                    case 0x19:
                        //AttrChoose    (19 04),(19 08),(19 10),(19 20),(19 40),(19 else)
                        switch (data[pos + 1])
                        {
                            case 0x01:
                                pos += 4;
                                break;

                            case 0x02:
                                pos += 4;
                                break;

                            case 0x04:
                                ushort shift = BitConverter.ToUInt16(data, pos + 2);
                                pos += shift * 2 + 6;
                                break;

                            case 0x08:
                                pos += 4;
                                break;

                            case 0x10:
                                pos += 4;
                                break;

                            case 0x20:
                                pos += 4;
                                break;

                            case 0x40:
                                pos += 4;
                                break;

                            default:
                                pos += 4;
                                break;
                        }
                        break;

                    case 0x1C:
                    case 0x1D:
                        pos += 2;
                        break;

                    case 0x1F:
                        pos += 9;
                        break;

                    case 0x20:
                    case 0x40:
                    case 0x60:
                        pos += 15;
                        break;

                    case 0x1E:
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        pos += 3;
                        break;

                    case 0x22:
                    case 0x42:
                    case 0x62:
                        pos += 4;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        pos += 5;
                        break;

                    // Plain cells.
                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Row at +1 and column at +5.
                        int r = XlsxFormulaHelper2007.GetRow(data, pos + 1);
                        int col1 = XlsxFormulaHelper2007.GetColumn(data, pos + 5);
                        // Same sheet, and the cell's row (vertical) or column (horizontal) equals
                        // the insertion line.
                        if (sameSheet && ((isVertical && r == row) || (!isVertical && col1 == column)))
                        {
                            // 6 bytes are opened after the 7-byte cell, giving the 13-byte area
                            // size.
                            binArray.Insert(pos + 7, 6);
                            // The stream end moves with the inserted bytes.
                            endPos += 6;
                            // data is re-pointed at the wrapper's buffer, so the copies below and
                            // later reads see the grown bytes.
                            data = binArray._data;
                            // Prefixed layout: keep the length in step.
                            if (hasReAllocate)
                            {
                                // Stream length up by 6.
                                offset += 6;
                                // New length written to bytes 0..3.
                                Array.Copy(BitConverter.GetBytes(offset), 0, data, 0, 4);
                            }
                            // The column is copied to +9 and +11 before the row copy below
                            // overwrites +5..+8, which still hold the column. The flag bits in the
                            // column's high byte go to both ends.
                            Array.Copy(data, pos + 5, data, pos + 9, 2);
                            Array.Copy(data, pos + 5, data, pos + 11, 2);
                            // The row is copied to +5, making the end row equal to the start row.
                            Array.Copy(data, pos + 1, data, pos + 5, 4);

                            // Code plus 1: 0x24 becomes 0x25, an area over the same single cell.
                            data[pos]++;
                            // Vertical: extend the end row.
                            if (isVertical)
                            {
                                // Example: a cell at row 5 with insertCount 3 becomes rows 5..8,
                                // one column wide.
                                r += insertCount;
                                XlsxFormulaHelper2007.SetRow(data, pos + 5, r, 0, false, false);
                            }
                            else
                            {
                                // Horizontal: extend the end column at +11.
                                col1 += insertCount;
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 11, col1, 0, false, false);
                            }
                            // Past the new 13-byte area.
                            pos += 13;
                        }
                        else pos += 7;

                        break;

                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        pos += 7;
                        break;

                    // Plain areas.
                    case 0x25:
                    case 0x45:
                    case 0x65:
                        #region pos += 13;
                        // Same sheet only.
                        if (sameSheet)
                        {
                            // Vertical insertion: end rows.
                            if (isVertical)
                            {
                                // End row at +5.
                                endRow = BitConverter.ToInt32(data, pos + 5);
                                // Only an area ending exactly on the insertion row is extended.
                                if (endRow == row)
                                {
                                    // adding extends the end whatever the area's columns.
                                    if (adding)
                                    {
                                        endRow += insertCount;
                                        XlsxFormulaHelper2007.SetRow(data, pos + 5, endRow, 0, false, false);
                                    }
                                    else
                                    {
                                        // Otherwise the area's columns must lie inside
                                        // column..endColumn.
                                        col = XlsxFormulaHelper2007.GetColumn(data, pos + 9);
                                        endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                        // Example: column 2, endColumn 6. An area over columns
                                        // 3..5 is extended, one over 1..5 is not.
                                        if (column <= col && endColumn >= endCol)
                                        {
                                            endRow += insertCount;
                                            XlsxFormulaHelper2007.SetRow(data, pos + 5, endRow, 0, false, false);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Horizontal insertion: end column at +11.
                                endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                // Only an area ending exactly on the insertion column is extended.
                                // adding is not consulted here.
                                if (endCol == column)
                                {
                                    // End column pushed out by insertCount.
                                    endCol += insertCount;
                                    XlsxFormulaHelper2007.SetColumn1(data, pos + 11, endCol, 0, false, false);

                                }
                            }
                        }
                        #endregion
                        pos += 13;
                        break;

                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        pos += 13;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        pos += 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        pos += 3;
                        break;

                    case 0x39:
                    case 0x59:
                    case 0x79:
                        pos += 7;
                        break;

                    // 3-D cells.
                    case 0x3A:
                    case 0x5A:
                    case 0x7A:

                        #region
                        // Sheet index at +1.
                        refSheet = BitConverter.ToUInt16(data, pos + 1);
                        // Only references to this worksheet are widened.
                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(refSheet, sheet))
                        {
                            pos += 9;
                            break;
                        }

                        // Row at +3, column at +7.
                        int r1 = XlsxFormulaHelper2007.GetRow(data, pos + 3);
                        int col2 = XlsxFormulaHelper2007.GetColumn(data, pos + 7);

                        // On the insertion row or column.
                        if ((isVertical && r1 == row) || (!isVertical && col2 == column))
                        {
                            // 6 bytes after the 9-byte 3-D cell give the 15-byte 3-D area.
                            binArray.Insert(pos + 9, 6);
                            endPos += 6;
                            // Re-pointed at the grown buffer.
                            data = binArray._data;
                            if (hasReAllocate)
                            {
                                offset += 6;
                                Array.Copy(BitConverter.GetBytes(offset), 0, data, 0, 4);
                            }
                            // Same order as the plain cell, shifted by the 2-byte sheet field: the
                            // column goes to +11 and +13 first.
                            Array.Copy(data, pos + 5 + 2, data, pos + 9 + 2, 2);
                            Array.Copy(data, pos + 5 + 2, data, pos + 11 + 2, 2);
                            // Then the row goes to +7.
                            Array.Copy(data, pos + 1 + 2, data, pos + 5 + 2, 4);

                            // 0x3A becomes 0x3B.
                            data[pos]++;
                            if (isVertical)
                            {
                                r1 += insertCount;
                                // Vertical: end row at +7.
                                XlsxFormulaHelper2007.SetRow(data, pos + 7, r1, 0, false, false);
                            }
                            else
                            {
                                col2 += insertCount;
                                // Horizontal: end column at +13.
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 13, col2, 0, false, false);

                            }
                            // Past the 15-byte area.
                            pos += 15;
                        }
                        else pos += 9;

                        #endregion
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        pos += 9;
                        break;

                    // 3-D areas.
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:

                        #region
                        // Sheet index at +1.
                        refSheet = BitConverter.ToUInt16(data, pos + 1);

                        if (!sheet.Sheets.ExternSheets.IsSameWorksheet(refSheet, sheet))
                        {
                            pos += 15;
                            break;
                        }
                        // Vertical insertion.
                        if (isVertical)
                        {
                            // End row at +7.
                            endRow = BitConverter.ToInt32(data, pos + 7);
                            if (endRow == row)
                            {
                                if (adding)
                                {
                                    endRow += insertCount;
                                    XlsxFormulaHelper2007.SetRow(data, pos + 7, endRow, 0, false, false);
                                }
                                else
                                {
                                    col = XlsxFormulaHelper2007.GetColumn(data, pos + 11);
                                    endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                                    // Same column containment test as the plain area.
                                    if (column <= col && endColumn >= endCol)
                                    {
                                        endRow += insertCount;
                                        XlsxFormulaHelper2007.SetRow(data, pos + 7, endRow, 0, false, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Horizontal: end column at +13.
                            endCol = XlsxFormulaHelper2007.GetColumn(data, pos + 13);
                            if (endCol == column)
                            {
                                endCol += insertCount;
                                XlsxFormulaHelper2007.SetColumn1(data, pos + 13, endCol, 0, false, false);

                            }
                        }

                        pos += 15;
                        #endregion
                        break;

                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        pos += 15;
                        break;

                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        pos += 7;
                        break;

                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        pos += 13;
                        break;

                    default:
                        // Unknown code: returns the bytes as they stand.
                        return binArray.ToArray();
                }
            }
            // Copy of the possibly grown stream.
            return binArray.ToArray();
        }

        /// <summary>
        /// Applies a shift to one row or column index. Indexes before start stay untouched, while
        /// others move by shift and are clamped to maxValue. Returns true, with index left shifted,
        /// when a negative shift moves an index before start, meaning it lay inside the deleted
        /// band. With start 10 and shift -3: 11 becomes 8 and returns true, 14 becomes 11 and
        /// returns false, 9 is untouched.
        /// </summary>
        internal static bool InsertRef(int start, int shift, ref int index, int maxValue)
        {
            // Only indexes at or after the edit point move.
            if (index >= start)
            {
                // Move by the inserted (+) or deleted (-) count.
                index += shift;
                //超过边界.需要删除
                if (index < start)
                {
                    // Only a negative shift can land before start.
                    return true;
                }
                // Insertions clamp at the upper bound.
                if (index > maxValue)
                {
                    index = maxValue;
                }
            }
            // Kept; index holds the new value.
            return false;
        }

        /// <summary>
        /// Shifts both ends of a range. An end at or after start moves by shift; a start that lands
        /// before start is pinned to start, and an end that lands before start is pinned to start -
        /// 1; both clamp to maxValue. Returns true when the range ends up empty (end &lt; start),
        /// so every index in it was deleted. Rows 5..8 with start 5 and shift -4 give 5..4, which
        /// is true.
        /// </summary>
        internal static bool InsertArea(int start, int shift, ref int startIndex, ref int endIndex, int maxValue)
        {
            // Start index moves only if at or after start.
            if (startIndex >= start)
            {
                startIndex += shift;
                // Pinned so the start cannot land before the edit point.
                if (startIndex < start)
                {
                    // The surviving range begins at the first row or column after the deleted
                    // band.
                    startIndex = start;
                }
                else if (startIndex > maxValue)
                {
                    startIndex = maxValue;
                }
            }
            // End index moves only if at or after start.
            if (endIndex >= start)
            {
                endIndex += shift;
                // The end fell into the deleted band.
                if (endIndex < start)
                {
                    // The end stops just before the band. A start before the band keeps the range
                    // non-empty; rows 3..8 give 3..4.
                    endIndex = start - 1;
                }
                else if (endIndex > maxValue)
                {
                    // Clamp on insertion.
                    endIndex = maxValue;
                }
            }
            // An empty range means the whole range was deleted.
            return (endIndex < startIndex);
        }

        /// <summary>
        /// Same as InsertArea, but each end moves only when FormulaHelper1.IsRelativeRow accepts
        /// its option byte. An end that is not accepted keeps its value, but still counts in the
        /// final emptiness test.
        /// </summary>
        internal static bool InsertArea(int start, int shift, ref int startIndex, byte startOption, ref int endIndex, byte endOption, int maxValue)
        {
            // Start end tested with its own option byte.
            if (FormulaHelper1.IsRelativeRow(startOption))
            {
                if (startIndex >= start)
                {
                    startIndex += shift;
                    if (startIndex < start)
                    {
                        startIndex = start;
                    }
                    else if (startIndex > maxValue)
                    {
                        startIndex = maxValue;
                    }
                }
            }

            // End tested with its own option byte.
            if (FormulaHelper1.IsRelativeRow(endOption))
            {
                if (endIndex >= start)
                {
                    endIndex += shift;
                    if (endIndex < start)
                    {
                        endIndex = start - 1;
                    }
                    else if (endIndex > maxValue)
                    {
                        endIndex = maxValue;
                    }
                }
            }

            // True when the range ended up empty.
            return (endIndex < startIndex);
        }
    }
}
