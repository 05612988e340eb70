/// <summary>
/// Inspects and rewrites formulas held as byte arrays of tokens, stepping a pointer from token to
/// token by the fixed or counted length each kind byte implies. Each walker takes either a [start,
/// end) span or start = -1, in which case the first two bytes hold the token length and tokens
/// begin at offset 2. Most walkers edit the array in place, shifting, clamping or renumbering row,
/// column, sheet and name operands, and turn a reference that no longer fits into a sibling kind of
/// the same length. Two build new arrays whose length can differ. Each walker stops at the first
/// kind it does not list, since that kind's length is unknown.
/// </summary>
internal sealed class FormulaTokenEditor
{
    /// <summary>
    /// Every other member is static, so an instance carries no data.
    /// </summary>
    public FormulaTokenEditor() { }
    /// <summary>
    /// Builds a length-prefixed value token from a boxed scalar, the form DecodeValue reads with
    /// start = -1. Int16, Int32, Double and DateTime all become an 11-byte numeric form, and
    /// strings a 5 + 2n byte form. Any other type code, for example Int64, Boolean or Decimal,
    /// matches no case, and null is returned. A null argument throws before the switch is reached,
    /// because GetType is called on it.
    /// </summary>
    internal static byte[] EncodeValue(object value)
    {
        byte[] result = null;
        System.TypeCode typeCode = System.Type.GetTypeCode(value.GetType());
        switch (typeCode)
        {
            case System.TypeCode.Int16:
            {
                // Numeric layout: bytes 0-1 are the span length 9 (byte 1 stays zero), byte 2 is
                // the kind 31 (0x1f), and bytes 3-10 hold the double. Encoding 5 gives 9, 0, 31
                // and the eight bytes of 5.0. DecodeValue on that array with start -1 reads a span
                // of 9, sees 0x1f, passes its nine-byte check and returns 5.0 as a double.
                result = new byte[11];
                result[0] = 9;
                result[2] = 31;
                // The short is widened to double before encoding, so the token keeps no trace of
                // the original type and decoding always yields a double. The eight bytes come from
                // BitConverter in machine byte order and fill offsets 3 to 10.
                System.Array.Copy(System.BitConverter.GetBytes((double)(short)value), 0, result, 3, 8);
                break;
            }
            case System.TypeCode.Int32:
            {
                result = new byte[11];
                result[0] = 9;
                result[2] = 31;
                // Same layout as the Int16 case. Every Int32 value is exactly representable as a
                // double, so no precision is lost in the widening.
                System.Array.Copy(System.BitConverter.GetBytes((double)(int)value), 0, result, 3, 8);
                break;
            }
            case System.TypeCode.Double:
            {
                result = new byte[11];
                result[0] = 9;
                result[2] = 31;
                // Doubles are copied as they are. NaN and the infinities are encoded by
                // BitConverter like any other bit pattern.
                System.Array.Copy(System.BitConverter.GetBytes((double)value), 0, result, 3, 8);
                break;
            }
            case System.TypeCode.DateTime:
            {
                result = new byte[11];
                result[0] = 9;
                result[2] = 31;
                // Dates are turned into a serial number by CellsHelper.GetDoubleFromDateTime, with
                // its second argument false, and stored like any other double. DecodeValue
                // therefore returns that number, not a DateTime.
                System.Array.Copy(System.BitConverter.GetBytes(Aspose.Cells.CellsHelper.GetDoubleFromDateTime((System.DateTime)value, false)), 0, result, 3, 8);
                break;
            }
            case System.TypeCode.String:
            {
                string str = (string)value;
                // String layout: bytes 0-1 hold the span after them (3 + 2n), byte 2 the kind 23
                // (0x17), byte 3 the character count, byte 4 the flag 1, which DecodeValue reads
                // as two bytes per character, and then the UTF-16 text. For "ab" the array is 7,
                // 0, 23, 2, 1, 'a', 0, 'b', 0: nine bytes with a span of 7, which DecodeValue
                // accepts because 2 * 2 + 3 = 7.
                result = new byte[5 + str.Length * 2];
                System.Array.Copy(System.BitConverter.GetBytes((ushort)(result.Length - 2)), 0, result, 0, 2);
                result[2] = 23;
                // The count is cut to one byte, so a string longer than 255 characters stores its
                // length modulo 256 while the span keeps the full size. DecodeValue's size check
                // then does not match, and it returns null for such a token.
                result[3] = (byte)str.Length;
                result[4] = 1;
                // Encoding.Unicode is UTF-16 little-endian and gives exactly two bytes per char,
                // surrogate halves included. That matches the Length * 2 bytes reserved after the
                // five header bytes.
                System.Array.Copy(System.Text.Encoding.Unicode.GetBytes(str), 0, result, 5, str.Length * 2);
                break;
            }
        }
        // Null here means the type code matched no case.
        return result;
    }
    /// <summary>
    /// Reads one value token back as a string, an int or a double. It returns null for an empty
    /// span, an unknown kind byte, or a size that does not fit the kind. With start = -1 the span
    /// length comes from bytes 0-1 and the kind byte is at offset 2. With any other start the kind
    /// byte is at start, and the size checks compare against the whole array length.
    /// </summary>
    internal static object DecodeValue(byte[] data, int start)
    {
        // Without a prefix the whole array length stands in for the span. The size checks below
        // therefore pass only when the token fills the array, for example a bare 9-byte array
        // holding 0x1f and a double, read at start 0.
        int cChars = data.Length;
        int ptr = start;
        // start = -1 selects the prefixed form that EncodeValue produces.
        if (ptr == -1)
        {
            cChars = System.BitConverter.ToUInt16(data, 0);
            ptr = 2;
        }
        // A zero span yields null before any kind byte is read. That covers a prefix of 0, 0, and
        // also an empty array read with an explicit start.
        if (cChars == 0)
        {
            return null;
        }
        byte bType = data[ptr];
        switch (bType)
        {
            case 0x017:
            {
                // Byte +1 is the character count and byte +2 the width flag: 0 means one byte per
                // character, anything else two. The token must then be exactly count + 3 or count
                // * 2 + 3 bytes long. A 4-character one-byte string needs a span of 7, and the
                // same string stored two bytes wide needs 11.
                int length = data[ptr + 1];
                bool blue_compressed_unicode = data[ptr + 2] == 0;
                if (blue_compressed_unicode)
                {
                    if (length + 3 == cChars)
                    {
                        // StringCodec.DecodeString receives the text offset, the width flag and
                        // the character count. It is reached only once the recorded sizes agree.
                        return StringCodec.DecodeString(data, ptr + 3, blue_compressed_unicode, length);
                    }
                }
                else
                {
                    if (length * 2 + 3 == cChars)
                    {
                        return StringCodec.DecodeString(data, ptr + 3, blue_compressed_unicode, length);
                    }
                }
                break;
            }
            case 0x01e:
            {
                // Kind 0x1e is exactly three bytes: the kind and an unsigned 16-bit value, widened
                // to int. The bytes 0x1e, 0x2c, 0x01 give 300 on a little-endian machine.
                if (cChars == 3)
                {
                    return (int)System.BitConverter.ToUInt16(data, ptr + 1);
                }
                break;
            }
            case 0x01f:
            {
                // Kind 0x1f is exactly nine bytes, the kind and a double. This is the form
                // EncodeValue writes for every number and date.
                if (cChars == 9)
                {
                    return System.BitConverter.ToDouble(data, ptr + 1);
                }
                break;
            }
        }
        // Reached for unknown kinds, and for known kinds whose size check failed and broke out of
        // the switch.
        return null;
    }
    /// <summary>
    /// Counts tokens that begin with 0x18 followed by 0x19, each 14 bytes long, and steps over
    /// every other token by the same lengths UpdateTableReferences copies with.
    /// UpdateTableReferences sizes its output from this count, so the two walks must agree on token
    /// lengths. The method returns the count reached so far at the span end or at the first
    /// unlisted kind.
    /// </summary>
    internal static int CountTableReferences(byte[] data, int start, int end)
    {
        int ptr, stopPtr;
        int ival = 0;
        ptr = start;
        stopPtr = end;
        // A prefixed array starts after the two length bytes and ends at 2 + length. For a prefix
        // of 20, the tokens occupy offsets 2 to 21.
        if (ptr == -1)
        {
            ptr = 2;
            stopPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        // The loop runs while the pointer is before stopPtr. A token that reaches past stopPtr is
        // still stepped over whole, and the loop then ends.
        while (ptr < stopPtr)
        {
            switch (data[ptr])
            {
                case 0x018:
                    {
                        // 0x18 takes its length from the next byte. Followed by 0x19 it is a
                        // 14-byte token and is counted. Followed by 0x1d it is 6 bytes. Followed
                        // by anything else, only the 0x18 byte is stepped over, and the next byte
                        // is read as a new kind.
                        if (data[ptr + 1] == 0x19)
                        {
                            ival++;
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x1:
                    {
                        // 0x1 is a 5-byte token, which the count steps over.
                        ptr += 5;
                        break;
                    }
                // Kinds 0x03 to 0x16 are single bytes with no operands, so one step reaches the
                // next token.
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        // Byte +1 counts characters and byte +2 selects one or two bytes per
                        // character, so a 10-character two-byte string spans 23 bytes. The largest
                        // possible step, 255 * 2 + 3 = 513, fits the ushort cast.
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        // 0x19 tokens take a sub-kind from +1. All are 4 bytes except sub-kind 4,
                        // which holds a 16-bit entry count at +2 and spans count * 2 + 6 bytes, so
                        // a count of 3 makes it 12.
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                // 0x1c and 0x1d are 2 bytes. 0x1f is 9 bytes: the kind plus the double seen in
                // DecodeValue.
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                // From here kinds come in families whose members differ only in the 0x20, 0x40 and
                // 0x60 bits of the kind byte, such as 0x20, 0x40 and 0x60 themselves. Each family
                // shares one length, so every walker in this class lists family members together.
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                // 0x1e, already seen in DecodeValue as the kind plus a 16-bit value, is 3 bytes,
                // like the 0x21 family.
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                // The 0x39 to 0x3d families carry a sheet index at +1 and run 7 or 11 bytes. None
                // of them is counted here.
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                // An unlisted kind, for example 0x2 or 0x1a, ends the count. Its length is
                // unknown, so the next token could not be found.
                default:
                    {
                        return ival;
                    }
            }
        }
        // Reached when the pointer meets or passes the span end.
        return ival;
    }
    /// <summary>
    /// Returns a formula in which every 14-byte 0x18 0x19 token is replaced by an 11-byte
    /// sheet-qualified area covering the data rows of one column of a table on sheet. When that
    /// table or column is missing, an 11-byte placeholder is written instead. All other tokens are
    /// copied unchanged. When no such token exists, the input array itself is returned rather than
    /// a copy.
    /// </summary>
    internal static byte[] UpdateTableReferences(byte[] data, int start, int end, Aspose.Cells.Worksheet sheet)
    {
        int ptr, stopPtr;
        byte[] newData;
        stopPtr = end;
        // The count fixes the output size before any copying, because each replacement is 3 bytes
        // shorter. A 40-byte array holding two table tokens becomes 34 bytes.
        int num = CountTableReferences(data, start, stopPtr);
        if (num == 0)
        {
            return data;
        }
        ptr = start;
        newData = new byte[data.Length - num * 3];
        int nPtr = 0;
        // For a prefixed array the walk starts after the prefix, and the output cursor starts at
        // 2, leaving room for the new prefix.
        if (ptr == -1)
        {
            ptr = 2;
            int originCount = System.BitConverter.ToUInt16(data, 0);
            stopPtr = ptr + originCount;
            nPtr = 2;
            // The new span is the old one minus 3 per token, so a prefix of 30 with one table
            // token becomes 27. GetBytes of the int gives four bytes, and the first two fill the
            // prefix; on a little-endian machine those are the low half.
            int newCount = (short)(originCount - num * 3);
            System.Array.Copy(System.BitConverter.GetBytes(newCount), 0, newData, 0, 2);
            // Bytes stored after the token span are copied whole to the tail at newCount + 2,
            // which is where the shrunk span ends. The loop then only has to fill the span itself.
            if (stopPtr <= data.Length)
            {
                System.Array.Copy(data, stopPtr, newData, newCount + 2, data.Length - stopPtr);
            }
        }
        // The sheet's own reference index within its workbook is looked up once and reused for
        // every replacement, since every table is taken from this sheet's ListObjects.
        int index = sheet.ParentSheets.GetExternSheets().GetSheetRefIndex(sheet.ParentSheets.GetSelfBookIndex(), sheet.Index);
        // Template for the first three bytes of each replacement. The kind byte is overwritten per
        // token below, and the next line writes the 16-bit sheet index into it.
        byte[] refBytes = new byte[] { (byte)0x5B, 0, 0 };
        System.Array.Copy(System.BitConverter.GetBytes((ushort)index), 0, refBytes, 1, 2);
        if (start == -1)
        {
            nPtr = 2;
        }
        // ptr walks the input and nPtr the output. They drift apart by 3 bytes per replaced token.
        while (ptr < stopPtr)
        {
            switch (data[ptr])
            {
                case 0x018:
                    {
                        // A table token stores its flag byte at +5, the table id as an int32 at
                        // +6, and the zero-based column within the table at +10. The bytes at +2
                        // to +4 and at +12 to +13 are not read.
                        if (data[ptr + 1] == 0x19)
                        {
                            int dataSize;
                            int dpTableIndex = System.BitConverter.ToInt32(data, ptr + 6);
                            dataSize = System.BitConverter.ToUInt16(data, ptr + 10);
                            Aspose.Cells.Tables.ListObject lstObj = sheet.ListObjects.GetById(dpTableIndex);
                            // A table id with no ListObject, or a column index past the table's
                            // last column, gets the placeholder. With three columns, indexes 0 to
                            // 2 resolve and 3 does not.
                            if (lstObj == null || dataSize >= lstObj.ListColumns.Count)
                            {
                                // The placeholder is the 0x3d kind followed by ten zero bytes left
                                // over from the freshly allocated array. The shifting walkers here
                                // step over the 0x3d family without changing it.
                                newData[nPtr] = (byte)(0x003d);
                            }
                            else
                            {
                                System.Array.Copy(refBytes, 0, newData, nPtr, 3);
                                // Flag bit 8 selects kind 0x7b and bit 4 selects 0x5b; otherwise
                                // the kind is 0x3b. When both bits are set, bit 8 wins. All three
                                // share the 11-byte area layout.
                                if ((data[ptr + 5] & 8) != 0)
                                {
                                    newData[nPtr] = (byte)(0x007b);
                                }
                                else if ((data[ptr + 5] & 4) != 0)
                                {
                                    newData[nPtr] = (byte)(0x005b);
                                }
                                else
                                {
                                    newData[nPtr] = (byte)(0x003b);
                                }
                                // The column is the table's first column plus the index, so a
                                // table starting in column 3 with index 2 yields column 5.
                                int stCol = lstObj.StartColumn + dataSize;
                                int stRow = lstObj.StartRow;
                                // The range covers data rows only: a header row moves the start
                                // down one, and a totals row moves the end up one. A table on rows
                                // 4 to 20 with both gives rows 5 to 19.
                                if (lstObj.GetHeaderRowCount() > 0)
                                {
                                    stRow++;
                                }
                                int endRow = lstObj.EndRow;
                                if (lstObj.ShowTotals)
                                {
                                    endRow--;
                                }
                                // Bytes +3 and +5 get the start and end rows, and +7 and +9 get
                                // the same column for both corners. Bytes +8 and +10 are not
                                // written and stay zero from the new array. The casts keep the low
                                // 16 bits of a row and the low 8 bits of a column.
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)stRow), 0, newData, nPtr + 3, 2);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, newData, nPtr + 5, 2);
                                newData[nPtr + 7] = (byte)stCol;
                                newData[nPtr + 9] = (byte)stCol;
                            }
                            // The output moves 11 bytes and the input 14, which is the 3-byte
                            // shrink the count allowed for.
                            nPtr += 11;
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            // The 6-byte 0x18 0x1d form is copied as it is.
                            System.Array.Copy(data, ptr, newData, nPtr, 6);
                            nPtr += 6;
                            ptr += 6;
                        }
                        else
                        {
                            // After any other second byte, only the 0x18 itself is copied,
                            // matching how CountTableReferences steps over it.
                            newData[nPtr++] = (byte)data[ptr++];
                        }
                        break;
                    }
                // Operand-free single-byte kinds are copied one byte at a time.
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        newData[nPtr++] = (byte)data[ptr++];
                        break;
                    }
                // Copies the whole character token, using the same size rule as
                // CountTableReferences.
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            System.Array.Copy(data, ptr, newData, nPtr, cLen + 3);
                            nPtr += cLen + 3;
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            System.Array.Copy(data, ptr, newData, nPtr, cLen * 2 + 3);
                            nPtr += cLen * 2 + 3;
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        // Sub-kind 4 is variable length and is copied whole to the output.
                        if (data[ptr + 1] == 0x4)
                        {
                            ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                            System.Array.Copy(data, ptr, newData, nPtr, cCochildrenount * 2 + 6);
                            nPtr += cCochildrenount * 2 + 6;
                            ptr += cCochildrenount * 2 + 6;
                        }
                        else
                        {
                            // Every other sub-kind is a fixed 4 bytes.
                            System.Array.Copy(data, ptr, newData, nPtr, 4);
                            nPtr += 4;
                            ptr += 4;
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 2);
                        nPtr += 2;
                        ptr += 2;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 8);
                        nPtr += 8;
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x29:
                case 0x41:
                case 0x49:
                case 0x61:
                case 0x69:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 3);
                        nPtr += 3;
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 4);
                        nPtr += 4;
                        ptr += 4;
                        break;
                    }
                // This group joins 0x1 with several 5-byte families. Grouping by length alone is
                // enough here, because copying never looks inside the operands.
                case 0x1:
                case 0x23:
                case 0x24:
                case 0x2a:
                case 0x2c:
                case 0x43:
                case 0x44:
                case 0x4a:
                case 0x4c:
                case 0x63:
                case 0x64:
                case 0x6a:
                case 0x6c:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 5);
                        nPtr += 5;
                        ptr += 5;
                        break;
                    }
                case 0x1f:
                case 0x25:
                case 0x2b:
                case 0x2d:
                case 0x45:
                case 0x4b:
                case 0x4d:
                case 0x65:
                case 0x6b:
                case 0x6d:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 9);
                        nPtr += 9;
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x39:
                case 0x3a:
                case 0x3c:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x59:
                case 0x5a:
                case 0x5c:
                case 0x66:
                case 0x67:
                case 0x68:
                case 0x79:
                case 0x7a:
                case 0x7c:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 7);
                        nPtr += 7;
                        ptr += 7;
                        break;
                    }
                // Existing 11-byte area tokens, including any already in the 0x3b family, are
                // copied without being retargeted.
                case 0x3b:
                case 0x3d:
                case 0x5b:
                case 0x5d:
                case 0x7b:
                case 0x7d:
                    {
                        System.Array.Copy(data, ptr, newData, nPtr, 11);
                        nPtr += 11;
                        ptr += 11;
                        break;
                    }
                // 0x1a and 0x1b are copied as a single byte and end the loop, so the loop copies
                // nothing after them.
                case 0x1a:
                case 0x1b:
                    {
                        newData[nPtr++] = (byte)data[ptr++];
                        return newData;
                    }
                // An unlisted kind ends copying, and the output is returned as filled so far.
                // Bytes of the span that were not filled stay zero.
                default:
                    {
                        return newData;
                    }
            }
        }
        return newData;
    }
    /// <summary>
    /// Shifts the references of a copied formula in place by rowOffset and columnOffset. 0x1 tokens
    /// always move and are clamped into 0..65535 and 0..255. The 0x24, 0x25, 0x3a and 0x3b families
    /// move only the parts their flag byte marks relative. A reference whose shifted row (0x24
    /// only) or first column falls below 0 is turned into its same-length sibling kind. The 0x2c
    /// and 0x2d families are stepped over unchanged.
    /// </summary>
    internal static void AdjustReferencesForCopy(int sourceRow, int rowOffset, int sourceColumn, int targetRow, int columnOffset, int targetColumn, byte[] data, int start, int end, Aspose.Cells.CopyOptions options)
    {
        int ptr = start;
        int row;
        int col;
        byte opt;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        // opt holds the flag byte of the token being adjusted. In this method, bit 0x80 gates the
        // row and bit 0x40 the column.
        opt = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        // 0x1 keeps its row at +1 and its column at +3, and both move whatever the
                        // flags say. A row of 3 with offset -5 becomes 0, and a column of 250 with
                        // offset 10 becomes 255.
                        if (rowOffset != 0)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            row += rowOffset;
                            if (row < 0)
                            {
                                row = 0;
                            }
                            else if (row > 65535)
                            {
                                row = 65535;
                            }
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                        }
                        if (columnOffset != 0)
                        {
                            col = data[ptr + 3];
                            col += columnOffset;
                            if (col < 0)
                            {
                                col = 0;
                            }
                            else if (col > 255)
                            {
                                col = 255;
                            }
                            data[ptr + 3] = (byte)col;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        // 0x24 holds the row at +1, the column at +3 and the flags at +4. A
                        // relative row that falls below 0 adds 6 to the kind, for example turning
                        // 0x24 into 0x2a of the same 5-byte length. The column step is then
                        // skipped, so the converted token stays as it stands.
                        opt = data[ptr + 4];
                        if (rowOffset != 0 && (opt & 0x80U) != 0)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            row += rowOffset;
                            if (row > 65535)
                            {
                                row = 65535;
                            }
                            else
                            {
                                if (row < 0)
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                    ptr += 5;
                                    continue;
                                }
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                            }
                        }
                        if (columnOffset != 0 && (opt & 0x40U) != 0)
                        {
                            // A relative column below 0 converts the kind the same way: column 2
                            // with offset -3 gives -1, so 0x44 becomes 0x4a. A column above 255 is
                            // clamped, so 250 plus 10 is stored as 255.
                            col = data[ptr + 3] + columnOffset;
                            if (col < 0)
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                                ptr += 5;
                                continue;
                            }
                            else if (col > 255)
                            {
                                col = 255;
                            }

                            data[ptr + 3] = (byte)col;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        // 0x25 holds rows at +1 and +3, columns at +5 and +7, and flags for the
                        // first corner at +6 and the second at +8. Each row moves only if its
                        // corner's 0x80 bit is set, and is clamped into 0..65535. Rows 2 to 9
                        // shifted by -4 become 0 to 5.
                        if (rowOffset != 0)
                        {
                            opt = data[ptr + 6];
                            if ((opt & 0x80U) != 0)
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                                row += rowOffset;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                else if (row < 0)
                                {
                                    row = 0;
                                }

                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                            }
                            opt = data[ptr + 8];
                            if ((opt & 0x80U) != 0)
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 3);
                                row += rowOffset;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                else if (row < 0)
                                {
                                    row = 0;
                                }
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                            }
                        }
                        // Columns move under each corner's 0x40 bit. Only the first column can
                        // convert the token: when it drops below 0, 6 is added to the kind and the
                        // rest is skipped. The second column is clamped into 0..255 instead.
                        if (columnOffset != 0)
                        {
                            opt = data[ptr + 6];
                            if ((opt & 0x40U) != 0)
                            {
                                col = data[ptr + 5] + columnOffset;
                                if (col < 0)
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                    ptr += 9;
                                    continue;
                                }
                                else if (col > 255)
                                {
                                    col = 255;
                                }

                                data[ptr + 5] = (byte)col;
                            }
                            opt = data[ptr + 8];
                            if ((opt & 0x40U) != 0)
                            {
                                col = data[ptr + 7] + columnOffset;
                                if (col < 0)
                                {
                                    col = 0;
                                }
                                else if (col > 255)
                                {
                                    col = 255;
                                }

                                data[ptr + 7] = (byte)col;
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        // 0x3a carries a sheet index at +1, the row at +3, the column at +5 and
                        // flags at +6, read through RefFlags. The sheet index is not checked here.
                        // A row below 0 clamps to 0. A column below 0 adds 2 to the kind, turning
                        // 0x3a into 0x3c of the same 7 bytes, and ends work on this token.
                        if (rowOffset != 0 && RefFlags.IsRowRelative(data[ptr + 6]))
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            row += rowOffset;
                            if (row > 65535)
                            {
                                row = 65535;
                            }
                            else if (row < 0)
                            {
                                row = 0;
                            }

                            System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                        }
                        if (columnOffset != 0 && RefFlags.IsColumnRelative(data[ptr + 6]))
                        {
                            col = data[ptr + 5];
                            col += columnOffset;
                            if (col < 0)
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                                ptr += 7;
                                continue;
                            }
                            else if (col > 255)
                            {
                                col = 255;
                            }

                            data[ptr + 5] = (byte)col;
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        // 0x3b carries the sheet index at +1, rows at +3 and +5, columns at +7 and
                        // +9, and flags at +8 for the first corner and +10 for the second.
                        if (rowOffset != 0)
                        {
                            if (RefFlags.IsRowRelative(data[ptr + 8]))
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 3);
                                row += rowOffset;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                else if (row < 0)
                                {
                                    row = 0;
                                }

                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                            }
                            if (RefFlags.IsRowRelative(data[ptr + 10]))
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 5);
                                // An end row of 65535, the ceiling every clamp here uses, is not
                                // shifted. A range that reaches the last row therefore still
                                // reaches it after the copy.
                                if (row != 65535)
                                {
                                    row += rowOffset;
                                    if (row > 65535)
                                    {
                                        row = 65535;
                                    }
                                    if (row < 0)
                                    {
                                        row = 0;
                                    }

                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 5, 2);
                                }
                            }
                        }
                        if (columnOffset != 0)
                        {
                            if (RefFlags.IsColumnRelative(data[ptr + 8]))
                            {
                                col = data[ptr + 7];
                                col += columnOffset;
                                // A first column below 0 adds 2 to the kind, turning 0x3b into
                                // 0x3d, and leaves the second column unshifted. When the token is
                                // not converted, the second column alone is clamped into 0..255.
                                if (col < 0)
                                {
                                    data[ptr] = (byte)(data[ptr] + 2);
                                    ptr += 11;
                                    continue;
                                }
                                else if (col > 255)
                                {
                                    col = 255;
                                }
                                if (col < 0)
                                {
                                    col = 0;
                                }

                                data[ptr + 7] = (byte)col;
                            }
                            if (RefFlags.IsColumnRelative(data[ptr + 10]))
                            {
                                col = data[ptr + 9];
                                col += columnOffset;
                                if (col > 255)
                                {
                                    col = 255;
                                }
                                if (col < 0)
                                {
                                    col = 0;
                                }

                                data[ptr + 9] = (byte)col;
                            }
                        }

                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                // These kinds, and any unlisted one, end the adjustment at once and leave the rest
                // of the span untouched.
                case 0x2:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Shifts row operands in place for rowCount rows inserted at startRow, or removed when
    /// rowCount is negative. Local tokens change only when adjust is true; the 0x3a and 0x3b
    /// families change whenever their sheet index refers to sheet, whatever adjust says. Rows
    /// before startRow stay put. Rows at or after it move and clamp at 65535, and a reference whose
    /// rows all land before startRow becomes a same-length sibling kind. Relative 0x2c and 0x2d
    /// rows are resolved against cellRow and re-encoded as offsets from newCellRow.
    /// </summary>
    internal static void AdjustReferencesForInsert(Aspose.Cells.Worksheet sheet, bool adjust, int startRow, int rowCount, int cellRow, int newCellRow, int start, int end, byte[] data)
    {
        int ptr = start;
        int row;
        int col;
        int refIndex;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        if (adjust)
                        {
                            // 0x1 rows at or after startRow move by rowCount and clamp at 65535.
                            // This token is never converted.
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            if (row >= startRow)
                            {
                                row = row + rowCount;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 4);
                                    ptr += cCochildrenount + 4;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            // ShiftIndexWithinLimit returns true when the moved row lands before
                            // startRow, which only a negative count can do. With startRow 10 and
                            // rowCount -3, rows 10 to 12 map to 7 to 9 and convert the token to
                            // the 0x2a family. Row 14 is rewritten as 11.
                            if (ShiftIndexWithinLimit(startRow, rowCount, ref row, 65535))
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                            else
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (adjust)
                        {
                            // Here col holds the end row read from +3, not a column. This method
                            // shifts rows only.
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = System.BitConverter.ToUInt16(data, ptr + 3);
                            // A range from row 0 to 65535 spans every row, so it is left alone
                            // rather than shrunk or converted.
                            if (row == 0 && col == 65535)
                            {
                                ptr += 9;
                                continue;
                            }
                            // ShiftIndexRange shifts both ends and reports an emptied range. With
                            // startRow 10 and rowCount -3, rows 10 to 12 collapse and convert the
                            // token, rows 8 to 15 become 8 to 12, and rows 11 to 20 become 10 to
                            // 17.
                            if (ShiftIndexRange(startRow, rowCount, ref row, ref col, 65535))
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                            else
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)col), 0, data, ptr + 3, 2);
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        // Sheet-qualified references are adjusted only when the index at +1 refers
                        // to this sheet. Any other is stepped over whole, which is 7 bytes here.
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                        }
                        else
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            // Same rule as for the 0x24 family, but the row sits at +3 and
                            // conversion adds 2, giving the 0x3c family.
                            if (ShiftIndexWithinLimit(startRow, rowCount, ref row, 65535))
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                            else
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                            }
                            ptr += 7;
                        }
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                        }
                        else
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            col = System.BitConverter.ToUInt16(data, ptr + 5);
                            // Rows at +3 and +5 of this sheet's areas follow the 0x25 rules,
                            // including the exemption for a range from 0 to 65535. A collapsed
                            // range adds 2 to the kind.
                            if (row == 0 && col == 65535)
                            {
                                ptr += 11;
                                continue;
                            }
                            if (ShiftIndexRange(startRow, rowCount, ref row, ref col, 65535))
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                            else
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)col), 0, data, ptr + 5, 2);
                            }
                            ptr += 11;
                        }
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        if (adjust)
                        {
                            // 0x2c keeps its flags at +4. A relative row is a signed 16-bit offset
                            // from the formula's row, so with cellRow 5 a stored -2 means row 3.
                            // Otherwise the stored value is the row itself.
                            bool row_Rel = RefFlags.IsRowRelative(data[ptr + 4]);
                            if (row_Rel)
                            {
                                row = System.BitConverter.ToInt16(data, ptr + 1) + cellRow;
                            }
                            else
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                            }
                            // A reference to the formula's own row is exempt from conversion. When
                            // the shift removes it, it is neither rewritten nor converted.
                            bool atCellRow = row == cellRow;
                            if (ShiftIndexWithinLimit(startRow, rowCount, ref row, 65535))
                            {
                                if (!atCellRow)
                                {
                                    data[ptr] = (byte)(data[ptr] - 2);
                                }
                            }
                            else
                            {
                                // A surviving relative row is stored as an offset from newCellRow.
                                // With cellRow 5, a stored -2 means row 3; with startRow 2 and
                                // rowCount 5 it moves to 8, and with newCellRow 10 it is stored as
                                // -2. Conversion here subtracts 2 from the kind, turning 0x2c into
                                // 0x2a.
                                if (row_Rel)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((short)(row - newCellRow)), 0, data, ptr + 1, 2);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        if (adjust)
                        {
                            bool row1_Rel, row2_Rel;
                            // 0x2d holds its first row at +1, with flags at +6, and its second row
                            // at +3, with flags at +8; col here is the second row. Each row is
                            // decoded and re-encoded like the 0x2c row. An emptied range subtracts
                            // 2 from the kind, giving the 0x2b family.
                            row1_Rel = RefFlags.IsRowRelative(data[ptr + 6]);
                            row2_Rel = RefFlags.IsRowRelative(data[ptr + 8]);
                            if (row1_Rel)
                            {
                                row = System.BitConverter.ToInt16(data, ptr + 1) + cellRow;
                            }
                            else
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                            }
                            if (row2_Rel)
                            {
                                col = System.BitConverter.ToInt16(data, ptr + 3) + cellRow;
                            }
                            else
                            {
                                col = System.BitConverter.ToUInt16(data, ptr + 3);
                            }
                            if (ShiftIndexRange(startRow, rowCount, ref row, ref col, 65535))
                            {
                                data[ptr] = (byte)(data[ptr] - 2);
                            }
                            else
                            {
                                if (row1_Rel)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((short)(row - newCellRow)), 0, data, ptr + 1, 2);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                }
                                if (row2_Rel)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((short)(col - newCellRow)), 0, data, ptr + 3, 2);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)col), 0, data, ptr + 3, 2);
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                // These kinds, and any unlisted one, stop the walk and leave later tokens as they
                // are.
                case 0x2:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Shifts rows at or after startRow by rowOffset and columns at or after startColumn by
    /// columnOffset, in place. data is passed by ref, but the body never replaces the array. Unlike
    /// the insert and delete walkers, the 0x24, 0x25, 0x3a and 0x3b families move only the parts
    /// their flags mark relative, tested through RefFlags. Rows and columns are handled in two
    /// passes over the same token. The column pass converts the kind only if the row pass has not
    /// already done so.
    /// </summary>
    internal static void AdjustReferencesForMove(Aspose.Cells.Worksheet sheet, bool adjust, int startRow, int rowOffset, int cellRow, int newCellRow, int startColumn, int columnOffset, int cellColumn, int newCellColumn, int start, int end, ref byte[] data)
    {
        int ptr = start;
        int row;
        int col, refIndex;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        // 0x1 rows and columns move whatever the flags say when they are at or
                        // past their start. They clamp only at 65535 and 255.
                        if (adjust && rowOffset != 0)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            if (row >= startRow)
                            {
                                row += rowOffset;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                            }
                        }
                        if (adjust && columnOffset != 0)
                        {
                            col = data[ptr + 3];
                            if (col >= startColumn)
                            {
                                col += columnOffset;
                                if (col > 255)
                                {
                                    col = 255;
                                }
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            // A relative row that the shift drops before startRow adds 6 to the
                            // kind. Otherwise the new row is written back.
                            if (rowOffset != 0 && RefFlags.IsRowRelative(data[ptr + 4]))
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                                if (ShiftIndexWithinLimit(startRow, rowOffset, ref row, 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                }
                            }
                            if (columnOffset != 0 && RefFlags.IsColumnRelative(data[ptr + 4]))
                            {
                                col = data[ptr + 3];
                                if (ShiftIndexWithinLimit(startColumn, columnOffset, ref col, 255))
                                {
                                    // The kind is bumped only if its low five bits are still 0x04.
                                    // If the row pass already turned 0x24 into 0x2a, (0x2a & 0x1f)
                                    // is 0x0a, so a second bump to 0x30 is avoided. Masking with
                                    // 0x1f lets 0x44 and 0x64 pass the same test.
                                    if ((data[ptr] & 0x1f) == 0x04)
                                    {
                                        data[ptr] = (byte)(data[ptr] + 6);
                                    }
                                }
                                else
                                {
                                    data[ptr + 3] = (byte)col;
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (adjust)
                        {
                            if (rowOffset != 0)
                            {
                                // row and col hold the first and second rows here, read from +1
                                // and +3. ShiftIndexPairIfRelative moves each one only if its
                                // corner flag, at +6 or +8, marks it relative.
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                                col = System.BitConverter.ToUInt16(data, ptr + 3);
                                if (ShiftIndexPairIfRelative(startRow, rowOffset, ref row, data[ptr + 6], ref col, data[ptr + 8], 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)col), 0, data, ptr + 3, 2);
                                }
                            }
                            if (columnOffset != 0)
                            {
                                // The same variables are reused for the two columns at +5 and +7.
                                // They take their column flags from the same bytes and clamp at
                                // 255.
                                row = data[ptr + 5];
                                col = data[ptr + 7];
                                if (ShiftColumnPairIfRelative(startColumn, columnOffset, ref row, data[ptr + 6], ref col, data[ptr + 8], 255))
                                {
                                    // Guarded like the 0x24 case: after a row conversion the low
                                    // five bits read 0x0b, not 0x05, so 0x2b is not bumped again.
                                    if ((data[ptr] & 0x1f) == 0x05)
                                    {
                                        data[ptr] = (byte)(data[ptr] + 6);
                                    }
                                }
                                else
                                {
                                    data[ptr + 5] = (byte)row;
                                    data[ptr + 7] = (byte)col;
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // References to other sheets are stepped over whole.
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                        }
                        else
                        {
                            if (rowOffset != 0 && RefFlags.IsRowRelative(data[ptr + 6]))
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 3);
                                if (ShiftIndexWithinLimit(startRow, rowOffset, ref row, 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] + 2);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                                }
                            }
                            if (columnOffset != 0 && RefFlags.IsColumnRelative(data[ptr + 6]))
                            {
                                col = data[ptr + 5];
                                if (ShiftIndexWithinLimit(startColumn, columnOffset, ref col, 255))
                                {
                                    // 0x3a has the low bits 0x1a, while the converted 0x3c has
                                    // 0x1c. A token the row pass already converted is therefore
                                    // left as it is.
                                    if ((data[ptr] & 0x1f) == 0x1a)
                                    {
                                        data[ptr] = (byte)(data[ptr] + 2);
                                    }
                                }
                                else
                                {
                                    data[ptr + 5] = (byte)col;
                                }
                            }
                            ptr += 7;
                        }
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                        }
                        else
                        {
                            if (rowOffset != 0)
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 3);
                                col = System.BitConverter.ToUInt16(data, ptr + 5);
                                // Rows are at +3 and +5, with their flags at +8 and +10. A
                                // collapsed pair adds 2 to the kind, turning 0x3b into 0x3d.
                                if (ShiftIndexPairIfRelative(startRow, rowOffset, ref row, data[ptr + 8], ref col, data[ptr + 10], 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] + 2);
                                }
                                else
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)col), 0, data, ptr + 5, 2);
                                }
                            }
                            if (columnOffset != 0)
                            {
                                row = data[ptr + 7];
                                col = data[ptr + 9];
                                if (ShiftColumnPairIfRelative(startColumn, columnOffset, ref row, data[ptr + 8], ref col, data[ptr + 10], 255))
                                {
                                    // After a row conversion the low bits read 0x1d, so the column
                                    // pass bumps only an unconverted 0x3b family token.
                                    if ((data[ptr] & 0x1f) == 0x1b)
                                    {
                                        data[ptr] = (byte)(data[ptr] + 2);
                                    }
                                }
                                else
                                {
                                    data[ptr + 7] = (byte)row;
                                    data[ptr + 9] = (byte)col;
                                }
                            }
                            ptr += 11;
                        }
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        if (adjust)
                        {
                            if (rowOffset != 0)
                            {
                                // Same signed-offset decoding and re-encoding as in the insert
                                // walker, but driven by rowOffset. A row dropped before startRow
                                // subtracts 2 from the kind, turning 0x2c into 0x2a. Here there is
                                // no exemption for the formula's own row.
                                bool r_rel = RefFlags.IsRowRelative(data[ptr + 4]);
                                row = 0;
                                if (r_rel)
                                {
                                    row = System.BitConverter.ToInt16(data, ptr + 1) + cellRow;
                                }
                                else
                                {
                                    row = System.BitConverter.ToUInt16(data, ptr + 1);
                                }
                                if (ShiftIndexWithinLimit(startRow, rowOffset, ref row, 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] - 2);
                                }
                                else
                                {
                                    if (r_rel)
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((short)(row - newCellRow)), 0, data, ptr + 1, 2);
                                    }
                                    else
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                    }
                                }
                            }
                            if (columnOffset != 0)
                            {
                                // CellReferenceReader.ReadColumn resolves the column at +3 using
                                // the flags at +4 and cellColumn. WriteColumn stores the moved
                                // value back, given newCellColumn and the same flags.
                                col = CellReferenceReader.ReadColumn(data, ptr + 3, cellColumn, data[ptr + 4]);
                                if (ShiftIndexWithinLimit(startColumn, columnOffset, ref col, 255))
                                {
                                    // A token the row pass already turned into 0x2a has the low
                                    // bits 0x0a, so it is not decremented again to 0x28.
                                    if ((data[ptr] & 0x1f) == 0x0c)
                                    {
                                        data[ptr] = (byte)(data[ptr] - 2);
                                    }
                                }
                                else
                                {
                                    CellReferenceReader.WriteColumn(data, ptr + 3, col, newCellColumn, data[ptr + 4]);
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        if (adjust)
                        {
                            bool r1_rel, r2_rel;
                            int row1, row2;
                            if (rowOffset != 0)
                            {
                                r1_rel = RefFlags.IsRowRelative(data[ptr + 6]);
                                r2_rel = RefFlags.IsRowRelative(data[ptr + 8]);
                                // Each row is a signed offset from cellRow when its corner flag
                                // marks it relative, and an absolute row otherwise.
                                row1 = r1_rel ? (System.BitConverter.ToInt16(data, ptr + 1) + cellRow) : System.BitConverter.ToUInt16(data, ptr + 1);
                                row2 = r2_rel ? (System.BitConverter.ToInt16(data, ptr + 3) + cellRow) : System.BitConverter.ToUInt16(data, ptr + 3);
                                if (ShiftIndexRange(startRow, rowOffset, ref row1, ref row2, 65535))
                                {
                                    data[ptr] = (byte)(data[ptr] - 2);
                                }
                                else
                                {
                                    // Surviving rows are stored back as offsets from newCellRow
                                    // for relative corners, and as absolute rows otherwise.
                                    if (r1_rel)
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((short)(row1 - newCellRow)), 0, data, ptr + 1, 2);
                                    }
                                    else
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)row1), 0, data, ptr + 1, 2);
                                    }
                                    if (r2_rel)
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((short)(row2 - newCellRow)), 0, data, ptr + 3, 2);
                                    }
                                    else
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)row2), 0, data, ptr + 3, 2);
                                    }
                                }
                            }
                            if (columnOffset != 0)
                            {
                                int col1, col2;
                                // Both columns go through CellReferenceReader with their own
                                // corner flags. A collapsed pair subtracts 2 from the kind, unless
                                // the row pass already did; the 0x0d test detects that case.
                                col1 = CellReferenceReader.ReadColumn(data, ptr + 5, cellColumn, data[ptr + 6]);
                                col2 = CellReferenceReader.ReadColumn(data, ptr + 7, cellColumn, data[ptr + 8]);
                                if (ShiftIndexRange(startColumn, columnOffset, ref col1, ref col2, 255))
                                {
                                    if ((data[ptr] & 0x1f) == 0x0d)
                                    {
                                        data[ptr] = (byte)(data[ptr] - 2);
                                    }
                                }
                                else
                                {
                                    CellReferenceReader.WriteColumn(data, ptr + 5, col1, newCellColumn, data[ptr + 6]);
                                    CellReferenceReader.WriteColumn(data, ptr + 7, col2, newCellColumn, data[ptr + 8]);
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                // These kinds, and any unlisted one, end the walk.
                case 0x2:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Column counterpart of AdjustReferencesForInsert, working in place. Columns at or after
    /// startColumn move by columnCount, a negative count removing columns. They clamp at 255, and
    /// references whose columns all land before startColumn are converted. Local tokens change only
    /// when adjust is true, while the 0x3a and 0x3b families change whenever their sheet index
    /// refers to sheet. Relative 0x2c and 0x2d columns are resolved from one-byte offsets against
    /// cellColumn and re-encoded against newCellColumn.
    /// </summary>
    internal static void AdjustReferencesForDelete(Aspose.Cells.Worksheet sheet, bool adjust, int startColumn, int columnCount, int cellColumn, int newCellColumn, int start, int end, byte[] data)
    {
        int ptr = start;
        int col, refIndex;
        bool col_Rel;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        col = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        if (adjust)
                        {
                            // 0x1 columns at or after startColumn move and clamp at 255. This
                            // token is never converted.
                            col = data[ptr + 3];
                            if (col >= startColumn)
                            {
                                col = col + columnCount;
                                if (col > 255)
                                {
                                    col = 255;
                                }
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 4);
                                    ptr += cCochildrenount + 4;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            col = data[ptr + 3];
                            // With startColumn 4 and columnCount -2, column 5 moves to 3, which is
                            // before the start, so the token becomes the 0x2a family. Column 7 is
                            // rewritten as 5.
                            if (ShiftIndexWithinLimit(startColumn, columnCount, ref col, 255))
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                            else
                            {
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        if (adjust)
                        {
                            // A relative column is a one-byte offset from cellColumn. Stored
                            // values below 127 count forward and larger ones count backward, so a
                            // stored 254 with cellColumn 10 means column 8.
                            col_Rel = RefFlags.IsColumnRelative(data[ptr + 4]);
                            col = data[ptr + 3];
                            if (col_Rel)
                            {
                                if (col < 127)
                                {
                                    col += cellColumn;
                                }
                                else
                                {
                                    col = col - 256 + cellColumn;
                                }
                            }
                            if (ShiftIndexWithinLimit(startColumn, columnCount, ref col, 255))
                            {
                                data[ptr] = (byte)(data[ptr] - 2);
                            }
                            else
                            {
                                if (col_Rel)
                                {
                                    // A surviving relative column is stored as an offset from
                                    // newCellColumn, wrapped into a byte. Column 8 with
                                    // newCellColumn 10 is stored as 256 - 10 + 8 = 254, and column
                                    // 12 as 2. A column equal to newCellColumn gives 256, which
                                    // the byte cast stores as 0. A removed reference subtracts 2
                                    // from the kind instead.
                                    if (col > newCellColumn)
                                    {
                                        data[ptr + 3] = (byte)(col - newCellColumn);
                                    }
                                    else
                                    {
                                        data[ptr + 3] = (byte)(256 - newCellColumn + col);
                                    }
                                }
                                else
                                {
                                    data[ptr + 3] = (byte)col;
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (adjust)
                        {
                            int col0 = data[ptr + 5];
                            int col1 = data[ptr + 7];
                            // A range spanning columns 0 to 255 covers every column and is left
                            // alone. Otherwise ShiftIndexRange shifts both ends, and an emptied
                            // range adds 6 to the kind.
                            if (col0 == 0 && col1 == 255)
                            {
                                ptr += 9;
                                continue;
                            }
                            if (ShiftIndexRange(startColumn, columnCount, ref col0, ref col1, 255))
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                            else
                            {
                                data[ptr + 5] = (byte)col0;
                                data[ptr + 7] = (byte)col1;
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                        }
                        else
                        {
                            // This sheet's single cells follow the 0x24 rule with the column at
                            // +5, and conversion adds 2.
                            col = data[ptr + 5];
                            if (ShiftIndexWithinLimit(startColumn, columnCount, ref col, 255))
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                            else
                            {
                                data[ptr + 5] = (byte)col;
                            }
                            ptr += 7;
                        }
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                        }
                        else
                        {
                            // Columns are at +7 and +9. The span from 0 to 255 is exempt, and an
                            // emptied range adds 2 to the kind.
                            col = data[ptr + 7];
                            int col1 = data[ptr + 9];
                            if (col == 0 && col1 == 255)
                            {
                                ptr += 11;
                                continue;
                            }
                            if (ShiftIndexRange(startColumn, columnCount, ref col, ref col1, 255))
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                            else
                            {
                                data[ptr + 7] = (byte)col;
                                data[ptr + 9] = (byte)col1;
                            }
                            ptr += 11;
                        }
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        if (adjust)
                        {
                            bool col1_Rel, col2_Rel;
                            int col1, col2;
                            // Columns are at +5 and +7, with flags at +6 and +8, and are decoded
                            // and re-encoded like the 0x2c column.
                            col1_Rel = RefFlags.IsColumnRelative(data[ptr + 6]);
                            col2_Rel = RefFlags.IsColumnRelative(data[ptr + 8]);
                            col1 = data[ptr + 5];
                            if (col1_Rel)
                            {
                                col1 = data[ptr + 5];
                                if (col1 < 127)
                                {
                                    col1 += cellColumn;
                                }
                                else
                                {
                                    col1 = col1 - 256 + cellColumn;
                                }
                            }
                            col2 = data[ptr + 7];
                            if (col2_Rel)
                            {
                                if (col2 < 127)
                                {
                                    col2 += cellColumn;
                                }
                                else
                                {
                                    col2 = col2 - 256 + cellColumn;
                                }
                            }
                            // An emptied range subtracts 2 from the kind, giving the 0x2b family.
                            if (ShiftIndexRange(startColumn, columnCount, ref col1, ref col2, 255))
                            {
                                data[ptr] = (byte)(data[ptr] - 2);
                            }
                            else
                            {
                                if (col1_Rel)
                                {
                                    if (col1 > newCellColumn)
                                    {
                                        data[ptr + 5] = (byte)(col1 - newCellColumn);
                                    }
                                    else
                                    {
                                        data[ptr + 5] = (byte)(256 - newCellColumn + col1);
                                    }
                                }
                                else
                                {
                                    data[ptr + 5] = (byte)col1;
                                }
                                if (col2_Rel)
                                {
                                    if (col2 > newCellColumn)
                                    {
                                        data[ptr + 7] = (byte)(col2 - newCellColumn);
                                    }
                                    else
                                    {
                                        data[ptr + 7] = (byte)(256 - newCellColumn + col2);
                                    }
                                }
                                else
                                {
                                    data[ptr + 7] = (byte)col2;
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Reports whether a formula refers to the cell at targetRow, targetColumn. Local references
    /// are tested only when checkLocal is true, and sheet-qualified ones only when their sheet
    /// index equals sheetRefIndex. A name token matches whenever names has an entry for its
    /// zero-based index. Any unlisted kind, or reaching the span end, gives false.
    /// </summary>
    internal static bool ReferencesCell(int cellRow, int cellColumn, byte[] data, int start, int end, int targetRow, int targetColumn, int sheetRefIndex, Aspose.Cells.Cells cells, bool checkLocal, System.Collections.Hashtable names)
    {
        // Prepare is called on every call, including each nested call made for an 0x1 token,
        // before CheckCell lookups happen.
        cells.Prepare();
        int ptr = start;
        int row;
        int col;
        int temp;
        int index;
        int col_name;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            // For a prefixed array the span ends at length + 2.
            nPtr = System.BitConverter.ToUInt16(data, 0) + 2;
        }
        index = 0;
        row = 0;
        col = 0;
        col_name = 0;
        temp = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        // An 0x1 token names a cell by the row at +1 and the column at +3. When
                        // that cell exists, its formula data is scanned instead, with start -1, so
                        // the nested buffer must carry its own length prefix. The nested answer is
                        // returned at once, so tokens after this one are not examined. A formula
                        // object that is not an ArrayFormula makes the cast throw.
                        row = System.BitConverter.ToUInt16(data, ptr + 1);
                        col = data[ptr + 3];
                        Aspose.Cells.Cell cell = cells.CheckCell(row, col);
                        if (cell != null)
                        {
                            byte[] buffer = ((ArrayFormula)(object)cell.GetFormulaObject()).GetData();
                            return ReferencesCell(cellRow, cellColumn, buffer, -1, -1, targetRow, targetColumn, sheetRefIndex, cells, checkLocal, names);
                        }
                        // With no cell there, the token is skipped and the scan goes on.
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        int col_Name_Ref;
                        // Name indexes are stored one-based, so a stored 3 looks up names[2]. The
                        // Hashtable indexer returns null for absent keys, so only names present in
                        // the table match, whatever value they hold.
                        col_Name_Ref = System.BitConverter.ToUInt16(data, ptr + 1) - 1;
                        if (names[col_Name_Ref] != null)
                        {
                            return true;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (checkLocal)
                        {
                            // 0x24 is compared as an absolute row at +1 and an absolute column at
                            // +3, with no flag handling.
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            if (row == targetRow && col == targetColumn)
                            {
                                return true;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (checkLocal)
                        {
                            // An area matches when the target lies inside it, bounds inclusive:
                            // rows 2 to 6 and columns 1 to 3 contain (4, 2) but not (7, 2). temp
                            // holds the end row and col_name the end column.
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            temp = System.BitConverter.ToUInt16(data, ptr + 3);
                            col = data[ptr + 5];
                            col_name = data[ptr + 7];
                            if (targetRow >= row && targetRow <= temp && targetColumn >= col && targetColumn <= col_name)
                            {
                                return true;
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        // Sheet-qualified cells match only on their exact sheet index, and
                        // checkLocal is ignored. The row is at +3 and the column at +5.
                        if (index == sheetRefIndex)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            col = data[ptr + 5];
                            if (row == targetRow && col == targetColumn)
                            {
                                return true;
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        // Same inclusive test as for the 0x25 family, with rows at +3 and +5 and
                        // columns at +7 and +9.
                        if (sheetRefIndex == index)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            temp = System.BitConverter.ToUInt16(data, ptr + 5);
                            col = data[ptr + 7];
                            col_name = data[ptr + 9];
                            if (targetRow >= row && targetRow <= temp && targetColumn >= col && targetColumn <= col_name)
                            {
                                return true;
                            }
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        if (checkLocal)
                        {
                            // Relative cells are resolved through CellReferenceReader against the
                            // formula's own cellRow and cellColumn, using the flag byte at +4,
                            // before the exact comparison.
                            row = CellReferenceReader.ReadRow(data, ptr + 1, cellRow, data[ptr + 4]);
                            col = CellReferenceReader.ReadColumn(data, ptr + 3, cellColumn, data[ptr + 4]);
                            if (row == targetRow && col == targetColumn)
                            {
                                return true;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        if (checkLocal)
                        {
                            // Each corner is resolved with its own flag byte, +6 for the first and
                            // +8 for the second, and then tested like the other areas.
                            row = CellReferenceReader.ReadRow(data, ptr + 1, cellRow, data[ptr + 6]);
                            temp = CellReferenceReader.ReadRow(data, ptr + 3, cellRow, data[ptr + 8]);
                            col = CellReferenceReader.ReadColumn(data, ptr + 5, cellColumn, data[ptr + 6]);
                            col_name = CellReferenceReader.ReadColumn(data, ptr + 7, cellColumn, data[ptr + 8]);
                            if (targetRow >= row && targetRow <= temp && targetColumn >= col && targetColumn <= col_name)
                            {
                                return true;
                            }
                        }
                        ptr += 9;
                        break;
                    }
                // Unlisted kinds end the search with no match.
                default:
                    {
                        return false;
                    }
            }
        }
        return false;
    }
    /// <summary>
    /// Reports whether a formula uses a marked sheet or name. Every sheet-qualified family, 0x39
    /// through 0x3d, looks up its 16-bit index at +1 in sheetRefs. An entry counts unless it is
    /// null or is the very object WorkbookConstants.BoxedMinusOne. That is a reference comparison,
    /// so a separately boxed -1 would count. Name tokens count when names holds true for their
    /// zero-based index.
    /// </summary>
    internal static bool ReferencesMarkedSheets(byte[] data, int start, int end, Aspose.Cells.WorksheetCollection sheets, System.Collections.Hashtable sheetRefs, System.Collections.Hashtable names)
    {
        int ptr = start;
        int index;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + 2;
        }
        index = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        int nameRef;
                        nameRef = System.BitConverter.ToUInt16(data, ptr + 1) - 1;
                        // A non-null entry is unboxed as bool, so the table must hold booleans for
                        // names. A false entry does not count.
                        if (names[nameRef] != null && (bool)names[nameRef])
                        {
                            return true;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        // 0x39 is tested on its sheet index alone. Its name index at +3 is not
                        // consulted here.
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefs[index] != null && sheetRefs[index] != WorkbookConstants.BoxedMinusOne)
                        {
                            return true;
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefs[index] != null && sheetRefs[index] != WorkbookConstants.BoxedMinusOne)
                        {
                            return true;
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefs[index] != null && sheetRefs[index] != WorkbookConstants.BoxedMinusOne)
                        {
                            return true;
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefs[index] != null && sheetRefs[index] != WorkbookConstants.BoxedMinusOne)
                        {
                            return true;
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefs[index] != null && sheetRefs[index] != WorkbookConstants.BoxedMinusOne)
                        {
                            return true;
                        }
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                // 0x18, 0x2 and other unlisted kinds end the scan with false.
                default:
                    {
                        return false;
                    }

            }
        }
        return false;
    }
    /// <summary>
    /// Marks the names a formula uses by setting names[index] to true for each name token whose
    /// zero-based index already has an entry. Indexes absent from the table are not added. 0x39
    /// name tokens count only when their sheet index resolves, through the extern sheet list, to
    /// this workbook. 0x1, 0x2, 0x1a and any other unlisted kind end the walk.
    /// </summary>
    internal static void MarkReferencedCells(byte[] data, int start, int end, System.Collections.Hashtable names, Aspose.Cells.WorksheetCollection sheets)
    {
        int ptr = start;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        while (ptr < nPtr)
        {
            byte changeFlag;
            changeFlag = data[ptr];
            switch (changeFlag)
            {
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        int nameRef;
                        // The stored index is one-based, so a stored 5 marks names[4].
                        nameRef = System.BitConverter.ToUInt16(data, ptr + 1) - 1;
                        if (names[nameRef] != null)
                        {
                            names[nameRef] = true;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        int refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // The extern sheet entry at the token's index must carry this workbook's
                        // own book index. References into other books are skipped.
                        if (sheets.GetExternSheets()[refIndex].BookIndex == sheets.GetSelfBookIndex())
                        {
                            // The name index of a 0x39 token sits at +3, after the sheet index.
                            int nameRef = System.BitConverter.ToUInt16(data, ptr + 3) - 1;
                            if (names[nameRef] != null)
                            {
                                names[nameRef] = true;
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Rewrites the name indexes of a formula in place through nameMap, whose keys are old
    /// zero-based indexes and whose values are new ones. A null or empty map returns at once. A
    /// value is written only when it differs from the key and is not negative, and it is stored
    /// one-based, so mapping 4 to 2 turns a stored 5 into 3. 0x39 name tokens are remapped only
    /// when their sheet index belongs to this workbook, which sheets is used to test.
    /// </summary>
    internal static void RemapReferencedCells(byte[] data, int start, int end, System.Collections.Hashtable nameMap, Aspose.Cells.WorksheetCollection sheets)
    {
        int ptr = start;
        int ss, refIndex, nameRef, nPtr;
        if (nameMap == null || nameMap.Count == 0)
        {
            return;
        }
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        else
        {
            nPtr = end;
        }
        while (ptr < nPtr)
        {
            byte changeFlag;
            changeFlag = data[ptr];
            switch (changeFlag)
            {
                case 0x1:
                case 0x2:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x18:
                    {
                        if (data[ptr + 1] == 0x19)
                        {
                            ptr += 14;
                        }
                        else if (data[ptr + 1] == 0x1d)
                        {
                            ptr += 6;
                        }
                        else
                        {
                            ptr++;
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        nameRef = System.BitConverter.ToUInt16(data, ptr + 1) - 1;
                        if (nameMap[nameRef] != null)
                        {
                            // Map values are unboxed as int, so the table must hold ints. A
                            // negative value leaves the token as it is.
                            ss = (int)nameMap[nameRef];
                            if (ss != nameRef && ss >= 0)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)(ss + 1)), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x2a:
                case 0x44:
                case 0x4a:
                case 0x64:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        nameRef = System.BitConverter.ToUInt16(data, ptr + 3) - 1;
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // The workbook test calls GetBookIndex on the extern sheet list and
                        // compares the result with this workbook's own index.
                        if (nameMap[nameRef] != null && sheets.GetExternSheets().GetBookIndex(refIndex) == sheets.GetSelfBookIndex())
                        {
                            ss = (int)nameMap[nameRef];
                            if (ss != nameRef && ss >= 0)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)(ss + 1)), 0, data, ptr + 3, 2);
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Renumbers a formula in place. The sheet index at +1 of 0x3a, 0x3b, 0x3c and 0x3d family
    /// tokens is replaced through sheetRefMap. Name indexes are replaced through nameMap under the
    /// same rules as RemapReferencedCells. Here 0x39 names are remapped without any workbook test,
    /// and their sheet index stays as it is. 0x18 is among the kinds that end the walk.
    /// </summary>
    internal static void RenumberCellReferences(byte[] data, int start, int end, System.Collections.Hashtable sheetRefMap, System.Collections.Hashtable nameMap)
    {
        int ptr = start;
        int index, nameref, nPtr;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        else
        {
            nPtr = end;
        }
        while (ptr < nPtr)
        {
            byte changeFlag;
            changeFlag = data[ptr];
            switch (changeFlag)
            {
                case 0x1:
                case 0x2:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        nameref = System.BitConverter.ToUInt16(data, ptr + 1) - 1;
                        if (nameMap[nameref] != null)
                        {
                            // Only a non-negative new index that differs from the old one is
                            // written, and it is stored one-based.
                            int nameindex = (int)nameMap[nameref];
                            if (nameindex != nameref && nameindex >= 0)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)(nameindex + 1)), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x2d:
                case 0x45:
                case 0x4b:
                case 0x4d:
                case 0x65:
                case 0x6b:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        nameref = System.BitConverter.ToUInt16(data, ptr + 3) - 1;
                        if (nameMap[nameref] != null)
                        {
                            int nameindex = (int)nameMap[nameref];
                            if (nameindex != nameref && nameindex >= 0)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)(nameindex + 1)), 0, data, ptr + 3, 2);
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x3c:
                case 0x5a:
                case 0x5c:
                case 0x7a:
                case 0x7c:
                    {
                        // A sheet index missing from sheetRefMap is written as 0. With a map
                        // holding only 3 to 1, index 3 becomes 1 and index 5 becomes 0. The
                        // token's cell operands are not touched.
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefMap[index] != null)
                        {
                            index = (int)sheetRefMap[index];
                        }
                        else
                        {
                            index = 0;
                        }
                        System.Array.Copy(System.BitConverter.GetBytes((ushort)index), 0, data, ptr + 1, 2);
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x3d:
                case 0x5b:
                case 0x5d:
                case 0x7b:
                case 0x7d:
                    {
                        // Areas of both families get the same sheet renumbering and step 11 bytes.
                        index = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (sheetRefMap[index] != null)
                        {
                            index = (int)sheetRefMap[index];
                        }
                        else
                        {
                            index = 0;
                        }
                        System.Array.Copy(System.BitConverter.GetBytes((ushort)index), 0, data, ptr + 1, 2);
                        ptr += 11;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Adds rowOffset and columnOffset to the relative parts of 0x2c and 0x2d family tokens, in
    /// place, and turns those tokens into the 0x24 and 0x25 families of the same length. Other
    /// tokens are stepped over unchanged, and 0x1, 0x18 and unlisted kinds end the walk. Only sums
    /// above the maximum are wrapped explicitly, so once the casts narrow the values, all
    /// arithmetic ends up modulo 65536 for rows and 256 for columns.
    /// </summary>
    internal static void ShiftRelativeReferences(byte[] data, int start, int end, int rowOffset, int columnOffset)
    {
        int ptr = start;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        while (ptr < nPtr)
        {
            byte changeFlag;
            int newRow, newCol;
            changeFlag = data[ptr];
            switch (changeFlag)
            {
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        byte btId;
                        btId = data[ptr + 1];
                        switch (btId)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        // Clearing bit 0x08 (247 is 0xF7) maps 0x2c to 0x24, 0x4c to 0x44 and 0x6c
                        // to 0x64, whatever the flags say. The token is therefore rewritten even
                        // when neither part moves.
                        data[ptr] &= 247;
                        // Bit 0x80 of the flag byte at +4 marks the row relative. The wrapping
                        // keeps signed offsets right: a stored 65534, that is -2, plus 3 gives
                        // 65537, which wraps to 1.
                        if ((data[ptr + 4] & 0x80) != 0)
                        {
                            newRow = System.BitConverter.ToUInt16(data, ptr + 1);
                            newRow += rowOffset;
                            if (newRow > 65535)
                            {
                                newRow -= 65536;
                            }
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)newRow), 0, data, ptr + 1, 2);
                        }
                        // Bit 0x40 marks the column relative. A column of 250 plus 10 wraps to 4.
                        if ((data[ptr + 4] & 0x40) != 0)
                        {
                            newCol = data[ptr + 3];
                            newCol += columnOffset;
                            if (newCol > 255)
                            {
                                newCol -= 256;
                            }
                            data[ptr + 3] = (byte)newCol;
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        // 0x2d becomes the 0x25 family. Each corner is shifted under its own
                        // flags: the byte at +6 covers the row at +1 and the column at +5, and the
                        // byte at +8 covers the row at +3 and the column at +7.
                        data[ptr] &= 247;
                        if ((data[ptr + 6] & 0x80) != 0)
                        {
                            newRow = System.BitConverter.ToUInt16(data, ptr + 1);
                            newRow += rowOffset;
                            if (newRow > 65535)
                            {
                                newRow -= 65536;
                            }
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)newRow), 0, data, ptr + 1, 2);
                        }
                        if ((data[ptr + 6] & 0x40) != 0)
                        {
                            newCol = data[ptr + 5];
                            newCol += columnOffset;
                            if (newCol > 255)
                            {
                                newCol -= 256;
                            }
                            data[ptr + 5] = (byte)newCol;
                        }
                        if ((data[ptr + 8] & 0x80) != 0)
                        {
                            newRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            newRow += rowOffset;
                            if (newRow > 65535)
                            {
                                newRow -= 65536;
                            }
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)newRow), 0, data, ptr + 3, 2);
                        }
                        if ((data[ptr + 8] & 0x40) != 0)
                        {
                            newCol = data[ptr + 7];
                            newCol += columnOffset;
                            if (newCol > 255)
                            {
                                newCol -= 256;
                            }
                            data[ptr + 7] = (byte)newCol;
                        }
                        ptr += 9;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x3c:
                case 0x5a:
                case 0x5c:
                case 0x7a:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x3d:
                case 0x5b:
                case 0x5d:
                case 0x7b:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }

            }
        }
    }
    /// <summary>
    /// Moves references down by count rows, in place, when they sit at or below area.StartRow
    /// inside the column band area.StartColumn to area.EndColumn. Single cells move when their
    /// column is in the band. Areas move only when all their columns are in the band, and each end
    /// row at or below StartRow then moves separately. Local tokens move only when adjust is true,
    /// while the 0x3a and 0x3b families move whenever they refer to sheet.
    /// </summary>
    internal static void ExpandAreaReferences(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool adjust, byte[] data, int start, int end)
    {
        int ptr = start;
        int row;
        byte col, endCol;
        byte btInfo;
        int refIndex;
        int nPtr = end;
        // A count of 0 would change nothing, so the walk is skipped.
        if (count == 0)
        {
            return;
        }
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        refIndex = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // Single cells are not clamped; the row is written as the first two
                            // bytes of the int's encoding. With a band of columns 2 to 5 starting
                            // at row 10 and count 3, a cell at row 12, column 4 moves to row 15,
                            // while one in column 6 stays.
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                row += count;
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        btInfo = data[ptr + 1];
                        switch (btInfo)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                row += count;
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                // The 0x2c family is stepped over unchanged in this walker, along with the 0x2a
                // family.
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                // The converted 0x2b family is handled together with 0x25 and read at the same
                // offsets.
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        if (adjust)
                        {
                            col = data[ptr + 5];
                            endCol = data[ptr + 7];
                            // An area moves only when its columns fit inside the band: with a band
                            // of 2 to 5, columns 3 to 4 qualify but 1 to 4 do not. Each end row at
                            // or past StartRow then moves, and the end row clamps at 65535. Rows 8
                            // to 12 with StartRow 10 and count 3 become 8 to 15.
                            if (area.StartColumn <= col && area.EndColumn >= endCol)
                            {
                                row = System.BitConverter.ToUInt16(data, ptr + 1);
                                if (row >= area.StartRow)
                                {
                                    row += count;
                                    System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 1, 2);
                                }
                                row = System.BitConverter.ToUInt16(data, ptr + 3);
                                if (row >= area.StartRow)
                                {
                                    row += count;
                                    if (row > 65535)
                                    {
                                        row = 65535;
                                    }
                                    System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 3, 2);
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // References to other sheets are skipped, and the loop continues at the
                        // next token.
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 5];
                        if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                        {
                            row += count;
                            System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 3, 2);
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                            continue;
                        }
                        col = data[ptr + 7];
                        endCol = data[ptr + 9];
                        if (area.StartColumn <= col && area.EndColumn >= endCol)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 3);
                            if (row >= area.StartRow)
                            {
                                row += count;
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 3, 2);
                            }
                            row = System.BitConverter.ToUInt16(data, ptr + 5);
                            if (row >= area.StartRow)
                            {
                                row += count;
                                if (row > 65535)
                                {
                                    row = 65535;
                                }
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 5, 2);
                            }
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }

            }
        }
    }
    /// <summary>
    /// Pulls references up by count rows in place, the opposite direction to ExpandAreaReferences,
    /// within the column band of area. Single 0x24 and 0x3a family cells in the band below
    /// area.EndRow move up, while those inside area's rows are converted to their same-length
    /// sibling kind. Areas are passed to GetColumnShiftedArea, which decides whether each is
    /// rewritten, removed or kept. A count of 0 returns at once, and the 0x3a and 0x3b families are
    /// handled whenever they refer to sheet, whatever adjust says.
    /// </summary>
    internal static void ShrinkAreaReferences(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool adjust, byte[] data, int start, int end)
    {
        int ptr = start;
        int row;
        byte col;
        byte btInfo;
        int endRow, endCol;
        Aspose.Cells.CellArea res;
        int refIndex;
        int nPtr = end;
        if (count == 0)
        {
            return;
        }
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        refIndex = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // 0x1 and 0x2 tokens at or below StartRow in the band move up by
                            // count, with no conversion.
                            if (row >= area.StartRow && col >= area.StartColumn && col <= area.EndColumn)
                            {
                                row -= count;
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 1, 2);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        btInfo = data[ptr + 1];
                        switch (btInfo)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // With area rows 5 to 7, count 3, and the column inside the band, row
                            // 10 becomes 7, row 6 adds 6 to the kind, and row 3 stays.
                            if (col >= area.StartColumn && col <= area.EndColumn)
                            {
                                if (row > area.EndRow)
                                {
                                    row -= count;
                                    System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 1, 2);
                                }
                                else if (row >= area.StartRow)
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 5];
                            endRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            endCol = data[ptr + 7];
                            // left receives GetColumnShiftedArea's changed flag and cont its
                            // removed flag. A removed area adds 6 to the kind, a changed one takes
                            // the returned rows and columns, and otherwise the token stays. Rows
                            // are written only when they differ, while both columns are always
                            // written.
                            res = GetColumnShiftedArea(area, count, row, col, endRow, endCol, out bool left, out bool cont);
                            if (cont)
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                            else if (left)
                            {
                                if (res.StartRow != row)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)(res.StartRow)), 0, data, ptr + 1, 2);
                                }
                                if (res.EndRow != endRow)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)res.EndRow), 0, data, ptr + 3, 2);
                                }
                                data[ptr + 5] = (byte)res.StartColumn;
                                data[ptr + 7] = (byte)res.EndColumn;
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 5];
                        // Same rule as for the 0x24 family, with the row at +3 and the column at
                        // +5. Conversion adds 2.
                        if (col >= area.StartColumn && col <= area.EndColumn)
                        {
                            if (row > area.EndRow)
                            {
                                row -= count;
                                System.Array.Copy(System.BitConverter.GetBytes(row), 0, data, ptr + 3, 2);
                            }
                            else if (row >= area.StartRow)
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 7];
                        endRow = System.BitConverter.ToUInt16(data, ptr + 5);
                        endCol = data[ptr + 9];
                        // Same handling as for the 0x25 family, with rows at +3 and +5 and columns
                        // at +7 and +9. Removal adds 2, giving the 0x3d family.
                        res = GetColumnShiftedArea(area, count, row, col, endRow, endCol, out bool
                            left, out bool cont);
                        if (cont)
                        {
                            data[ptr] = (byte)(data[ptr] + 2);
                        }
                        else if (left)
                        {
                            if (res.StartRow != row)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)(res.StartRow)), 0, data, ptr + 3, 2);
                            }
                            if (res.EndRow != endRow)
                            {
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)res.EndRow), 0, data, ptr + 5, 2);
                            }
                            data[ptr + 7] = (byte)res.StartColumn;
                            data[ptr + 9] = (byte)res.EndColumn;
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }

            }
        }
    }
    /// <summary>
    /// Moves references right by count columns, in place, when they lie in the row band
    /// area.StartRow to area.EndRow at or right of area.StartColumn. Single cells move when their
    /// row is in the band. Areas move only when both rows lie inside the band; each column at or
    /// past StartColumn then moves and clamps at 255. No early return guards a count of 0, but such
    /// a count changes nothing.
    /// </summary>
    internal static void ExpandAreaReferencesWithin(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool adjust, byte[] data, int start, int end, int cellRow, int cellColumn, int newCellRow, int newCellColumn)
    {
        int ptr = start;
        int row, col, endRow;
        byte btInfo;
        int refIndex;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        refIndex = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // Single-cell columns are not clamped, and the byte cast keeps the low
                            // 8 bits. With rows 2 to 8 in the band, StartColumn 4 and count 2, a
                            // cell at row 3, column 6 moves to column 8.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                col += count;
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        btInfo = data[ptr + 1];
                        switch (btInfo)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                col += count;
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            endRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            // Both end rows must lie inside the band: rows 3 to 5 qualify for a
                            // band of 2 to 8, but rows 1 to 5 do not. Each column at or past
                            // StartColumn then moves, so columns 2 to 6 with StartColumn 4 and
                            // count 2 become 2 to 8.
                            if (area.StartRow <= row && area.EndRow >= endRow)
                            {
                                col = data[ptr + 5];
                                if (col >= area.StartColumn)
                                {
                                    col += count;
                                    if (col > 255)
                                    {
                                        col = 255;
                                    }
                                    data[ptr + 5] = (byte)col;
                                }
                                col = data[ptr + 7];
                                if (col >= area.StartColumn)
                                {
                                    col += count;
                                    if (col > 255)
                                    {
                                        col = 255;
                                    }
                                    data[ptr + 7] = (byte)col;
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // References to other sheets are skipped whole.
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 5];
                        if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                        {
                            col += count;
                            data[ptr + 5] = (byte)col;
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        endRow = System.BitConverter.ToUInt16(data, ptr + 5);
                        if (area.StartRow <= row && area.EndRow >= endRow)
                        {
                            col = data[ptr + 7];
                            if (col >= area.StartColumn)
                            {
                                col += count;
                                if (col > 255)
                                {
                                    col = 255;
                                }
                                data[ptr + 7] = (byte)col;
                            }
                            col = data[ptr + 9];
                            if (col >= area.StartColumn)
                            {
                                col += count;
                                if (col > 255)
                                {
                                    col = 255;
                                }
                                data[ptr + 9] = (byte)col;
                            }
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Computes the replacement for a rectangular reference, given area and a row count. changed
    /// means the returned rectangle should replace the reference, removed means the reference goes,
    /// and neither means it stays. Rows are lifted by count only when area spans all the
    /// reference's columns. Columns are trimmed only when area spans all its rows. Any other
    /// overlap leaves the reference alone.
    /// </summary>
    internal static Aspose.Cells.CellArea GetColumnShiftedArea(Aspose.Cells.CellArea area, int count, int startRow, int startColumn, int endRow, int endColumn, out bool changed, out bool removed)
    {
        Aspose.Cells.CellArea result = default(Aspose.Cells.CellArea);
        changed = false;
        removed = false;
        // An area starting right of the reference's last column cannot touch it.
        if (area.StartColumn > endColumn)
        {
            return result;
        }
        // When area starts inside the reference's columns, runs past its last column and covers
        // all its rows, the right part is cut. A reference on columns 2 to 8 under an area from
        // column 5 keeps columns 2 to 4.
        if (area.StartColumn > startColumn)
        {
            if (area.EndColumn >= endColumn && area.StartRow <= startRow && area.EndRow >= endRow)
            {
                changed = true;
                result.StartRow = startRow;
                result.EndRow = endRow;
                result.StartColumn = startColumn;
                result.EndColumn = area.StartColumn - 1;
                return result;
            }
        }
        else
        {
            // Here area starts at or left of the reference. If it ends before the reference, the
            // reference is untouched. If it ends inside the reference and covers all its rows, the
            // left part is cut, so columns 2 to 8 under an area ending at column 4 become 5 to 8.
            if (area.EndColumn < startColumn)
            {
                return result;
            }
            if (area.EndColumn < endColumn)
            {
                if (area.StartRow <= startRow && area.EndRow >= endRow)
                {
                    changed = true;
                    result.StartRow = startRow;
                    result.EndRow = endRow;
                    result.StartColumn = area.EndColumn + 1;
                    result.EndColumn = endColumn;
                    return result;
                }
            }
            else
            {
                // From here area spans every column of the reference. Rows of area wholly above
                // the reference lift both ends: rows 10 to 12 under an area on rows 5 to 7 with
                // count 3 become 7 to 9.
                if (area.EndRow < startRow)
                {
                    changed = true;
                    result.StartRow = startRow - count;
                    result.EndRow = endRow - count;
                    result.StartColumn = startColumn;
                    result.EndColumn = endColumn;
                    return result;
                }
                // When area's rows end inside the reference, only its end row is lifted. The start
                // becomes area.StartRow when area starts at or above the reference's first row,
                // and is kept otherwise. With area rows 5 to 7 and count 3, rows 4 to 9 become 4
                // to 6, and rows 6 to 9 become 5 to 6.
                if (area.EndRow < endRow)
                {
                    changed = true;
                    if (area.StartRow <= startRow)
                    {
                        result.StartRow = area.StartRow;
                    }
                    else
                    {
                        result.StartRow = startRow;
                    }
                    result.EndRow = endRow - count;
                    result.StartColumn = startColumn;
                    result.EndColumn = endColumn;
                    return result;
                }
                // Rows of area covering the whole reference mark it removed.
                if (area.StartRow <= startRow)
                {
                    removed = true;
                    return result;
                }
                // When area's rows start inside the reference and run past its end, the reference
                // is cut off above them: rows 3 to 6 under rows 5 to 7 become 3 to 4.
                if (area.StartRow <= endRow)
                {
                    changed = true;
                    result.StartRow = startRow;
                    result.EndRow = area.StartRow - 1;
                    result.StartColumn = startColumn;
                    result.EndColumn = endColumn;
                    return result;
                }
            }
        }
        // Any other case leaves the result at its default, with both flags false.
        return result;
    }
    /// <summary>
    /// Mirror of GetColumnShiftedArea with rows and columns swapped. Columns are moved left by
    /// count when area spans all the reference's rows, and rows are trimmed when area spans all its
    /// columns. The changed and removed flags mean the same as there.
    /// </summary>
    internal static Aspose.Cells.CellArea GetRowShiftedArea(Aspose.Cells.CellArea area, int count, int startRow, int startColumn, int endRow, int endColumn, out bool changed, out bool removed)
    {
        Aspose.Cells.CellArea result = default(Aspose.Cells.CellArea);
        changed = false;
        removed = false;
        if (area.StartRow > endRow)
        {
            return result;
        }
        // When area starts inside the reference's rows, runs past its last row and covers all its
        // columns, the lower part is cut. Rows 2 to 8 under an area from row 5 become 2 to 4.
        if (area.StartRow > startRow)
        {
            if (area.EndRow >= endRow && area.StartColumn <= startColumn && area.EndColumn >= endColumn)
            {
                changed = true;
                result.StartRow = startRow;
                result.EndRow = area.StartRow - 1;
                result.StartColumn = startColumn;
                result.EndColumn = endColumn;
                return result;
            }
        }
        else
        {
            // An area ending above the reference leaves it alone. An area ending inside its rows
            // and covering its columns cuts the upper part, so rows 2 to 8 under an area ending at
            // row 4 become 5 to 8.
            if (area.EndRow < startRow)
            {
                return result;
            }
            if (area.EndRow < endRow)
            {
                if (area.StartColumn <= startColumn && area.EndColumn >= endColumn)
                {
                    changed = true;
                    result.StartRow = area.EndRow + 1;
                    result.EndRow = endRow;
                    result.StartColumn = startColumn;
                    result.EndColumn = endColumn;
                    return result;
                }
            }
            else
            {
                // From here area spans every row of the reference. Columns of area wholly to its
                // left shift both ends left by count: columns 10 to 12 with area columns 5 to 7
                // and count 3 become 7 to 9.
                if (area.EndColumn < startColumn)
                {
                    changed = true;
                    result.StartRow = startRow;
                    result.EndRow = endRow;
                    result.StartColumn = startColumn - count;
                    result.EndColumn = endColumn - count;
                    return result;
                }
                // When area's columns end inside the reference, only its end column moves. Columns
                // 6 to 9 under columns 5 to 7 with count 3 become 5 to 6.
                if (area.EndColumn < endColumn)
                {
                    changed = true;
                    result.StartRow = startRow;
                    result.EndRow = endRow;
                    if (area.StartColumn <= startColumn)
                    {
                        result.StartColumn = area.StartColumn;
                    }
                    else
                    {
                        result.StartColumn = startColumn;
                    }
                    result.EndColumn = endColumn - count;
                    return result;
                }
                // Columns of area covering the whole reference remove it.
                if (area.StartColumn <= startColumn)
                {
                    removed = true;
                    return result;
                }
                // When area's columns start inside the reference and run past it, only the
                // reference's left part is kept: columns 3 to 6 under 5 to 7 become 3 to 4.
                if (area.StartColumn <= endColumn)
                {
                    changed = true;
                    result.StartRow = startRow;
                    result.EndRow = endRow;
                    result.StartColumn = startColumn;
                    result.EndColumn = area.StartColumn - 1;
                    return result;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Moves references left by count columns, in place, within the row band area.StartRow to
    /// area.EndRow. This is the column direction of ShrinkAreaReferences. Cells right of area move
    /// left, cells inside area become their same-length sibling kind, and areas not spanning all
    /// 256 columns go through GetRowShiftedArea. Local tokens change only when adjust is true; the
    /// 0x3a and 0x3b families change whenever they refer to sheet. Unlike ShrinkAreaReferences, a
    /// count of 0 does not return early.
    /// </summary>
    internal static void ShrinkAreaOnDelete(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool adjust, byte[] data, int start, int end)
    {
        int ptr = start;
        int col, row, endRow, endCol;
        byte btInfo;
        Aspose.Cells.CellArea res;
        int refIndex;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        refIndex = 0;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // 0x1 and 0x2 cells in the band at or right of StartColumn move left
                            // by count, without conversion.
                            if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                            {
                                col -= count;
                                data[ptr + 3] = (byte)col;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        btInfo = data[ptr + 1];
                        switch (btInfo)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // With area rows 2 to 8, columns 4 to 6 and count 3, a cell at row 3,
                            // column 9 moves to column 6. One at column 5 adds 6 to its kind, and
                            // one at column 2 stays.
                            if (row >= area.StartRow && row <= area.EndRow)
                            {
                                if (col > area.EndColumn)
                                {
                                    col -= count;
                                    data[ptr + 3] = (byte)col;
                                }
                                else if (col >= area.StartColumn)
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x2b:
                case 0x45:
                case 0x4b:
                case 0x65:
                case 0x6b:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 5];
                            endRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            endCol = data[ptr + 7];
                            // An area on columns 0 to 255 spans every column and is left alone.
                            // Otherwise the removed flag, held in cont, converts the token, and
                            // the changed flag, held in left, writes the new rectangle; its rows
                            // are written only when they differ.
                            if (col != 0 || endCol != 255)
                            {
                                res = GetRowShiftedArea(area, count, row, col, endRow, endCol, out bool left, out bool cont);
                                if (cont)
                                {
                                    data[ptr] = (byte)(data[ptr] + 6);
                                }
                                else if (left)
                                {
                                    if (row != res.StartRow)
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)res.StartRow), 0, data, ptr + 1, 2);
                                    }
                                    if (endRow != res.EndRow)
                                    {
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)res.EndRow), 0, data, ptr + 3, 2);
                                    }
                                    data[ptr + 5] = (byte)res.StartColumn;
                                    data[ptr + 7] = (byte)res.EndColumn;
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 5];
                        // Same rule for this sheet's cells, with the row at +3 and the column at
                        // +5. Conversion adds 2.
                        if (row >= area.StartRow && row <= area.EndRow && col >= area.StartColumn)
                        {
                            if (col > area.EndColumn)
                            {
                                col -= count;
                                data[ptr + 5] = (byte)col;
                            }
                            else if (col >= area.StartColumn)
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 7];
                        endRow = System.BitConverter.ToUInt16(data, ptr + 5);
                        endCol = data[ptr + 9];
                        // Same handling as for the 0x25 family, with rows at +3 and +5 and columns
                        // at +7 and +9. Removal adds 2.
                        if (col != 0 || endCol != 255)
                        {
                            res = GetRowShiftedArea(area, count, row, col, endRow, endCol, out bool left, out bool cont);
                            if (cont)
                            {
                                data[ptr] = (byte)(data[ptr] + 2);
                            }
                            else if (left)
                            {
                                if (row != res.StartRow)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)res.StartRow), 0, data, ptr + 3, 2);
                                }
                                if (endRow != res.EndRow)
                                {
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)res.EndRow), 0, data, ptr + 5, 2);
                                }
                                data[ptr + 7] = (byte)res.StartColumn;
                                data[ptr + 9] = (byte)res.EndColumn;
                            }
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Retargets references in place when the block source is moved so that its top-left cell lands
    /// at destRow, destColumn. A cell or area wholly inside source is translated by the same
    /// offset. One that is not inside source but lies wholly inside the destination block is
    /// converted to its same-length sibling kind. Partial overlaps are left alone. Local tokens
    /// change only when adjust is true, while the 0x3a and 0x3b families change whenever they refer
    /// to sheet.
    /// </summary>
    internal static void MoveAreaReferences(Aspose.Cells.CellArea source, int destRow, int destColumn, Aspose.Cells.Worksheet sheet, bool adjust, byte[] data, int start, int end)
    {
        int ptr = start, nPtr;
        int row;
        byte col;
        byte o1;
        int endRow, endCol;
        int refIndex;
        int destEndRow;
        int destEndColumn;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        else
        {
            nPtr = end;
        }
        refIndex = 0;
        // The destination block keeps the source's size. Source rows 2 to 4 and columns 1 to 2
        // moved to (10, 5) give a destination of rows 10 to 12 and columns 5 to 6.
        destEndRow = destRow + source.EndRow - source.StartRow;
        destEndColumn = destColumn + source.EndColumn - source.StartColumn;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            // 0x1 and 0x2 cells inside source are translated, the row written
                            // through ValueConverter.WriteInt16, and nothing converts them. In the
                            // example above, (3, 2) becomes (11, 6).
                            if (source.ContainsRow(row))
                            {
                                col = data[ptr + 3];
                                if (source.ContainsColumn(col))
                                {
                                    ValueConverter.WriteInt16(data, ptr + 1, (short)(destRow + row - source.StartRow));
                                    data[ptr + 3] = (byte)(destColumn + col - source.StartColumn);
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        o1 = data[ptr + 1];
                        switch (o1)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                    ptr += cCochildrenount * 2 + 6;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 3];
                            // Cells inside source move by the block offset. Otherwise a cell the
                            // destination block covers, such as (11, 5) in the example, adds 6 to
                            // its kind. The column is kept as a byte.
                            if (row >= source.StartRow && row <= source.EndRow && col >= source.StartColumn && col <= source.EndColumn)
                            {
                                row = destRow + row - source.StartRow;
                                col = (byte)(destColumn + col - source.StartColumn);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                data[ptr + 3] = col;
                            }
                            else if (row >= destRow && row <= destEndRow && col >= destColumn && col <= destEndColumn)
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x2c:
                case 0x4a:
                case 0x4c:
                case 0x6a:
                case 0x6c:
                    {
                        ptr += 5;
                        break;
                    }
                // 0x2b family areas are neither moved nor converted by this walker.
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (adjust)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            col = data[ptr + 5];
                            endRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            endCol = data[ptr + 7];
                            // An area moves only when both corners are inside source, each corner
                            // translated by the same offset. An area wholly inside the destination
                            // instead adds 6 to its kind.
                            if (row >= source.StartRow && endRow <= source.EndRow && col >= source.StartColumn && endCol <= source.EndColumn)
                            {
                                row = destRow + row - source.StartRow;
                                col = (byte)(destColumn + col - source.StartColumn);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 1, 2);
                                data[ptr + 5] = col;
                                endRow = destRow + endRow - source.StartRow;
                                endCol = (byte)(destColumn + endCol - source.StartColumn);
                                System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, data, ptr + 3, 2);
                                data[ptr + 7] = (byte)endCol;
                            }
                            else if (row >= destRow && endRow <= destEndRow && col >= destColumn && endCol <= destEndColumn)
                            {
                                data[ptr] = (byte)(data[ptr] + 6);
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        // References to other sheets are skipped whole.
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 5];
                        if (row >= source.StartRow && row <= source.EndRow && col >= source.StartColumn && col <= source.EndColumn)
                        {
                            row = destRow + row - source.StartRow;
                            col = (byte)(destColumn + col - source.StartColumn);
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                            data[ptr + 5] = col;
                        }
                        else if (row >= destRow && row <= destEndRow && col >= destColumn && col <= destEndColumn)
                        {
                            data[ptr] = (byte)(data[ptr] + 2);
                        }
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                            continue;
                        }
                        row = System.BitConverter.ToUInt16(data, ptr + 3);
                        col = data[ptr + 7];
                        // y1 and z hold the end row and end column. The test and translation match
                        // the 0x25 family, and conversion adds 2.
                        int y1 = System.BitConverter.ToUInt16(data, ptr + 5);
                        int z = data[ptr + 9];
                        if (row >= source.StartRow && y1 <= source.EndRow && col >= source.StartColumn && z <= source.EndColumn)
                        {
                            row = destRow + row - source.StartRow;
                            col = (byte)(destColumn + col - source.StartColumn);
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)row), 0, data, ptr + 3, 2);
                            data[ptr + 7] = col;
                            y1 = destRow + y1 - source.StartRow;
                            z = (byte)(destColumn + z - source.StartColumn);
                            System.Array.Copy(System.BitConverter.GetBytes((ushort)y1), 0, data, ptr + 5, 2);
                            data[ptr + 9] = (byte)(z);
                        }
                        else if (row >= destRow && y1 <= destEndRow && col >= destColumn && z <= destEndColumn)
                        {
                            data[ptr] = (byte)(data[ptr] + 2);
                        }
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x18:
                case 0x1a:
                case 0x1b:
                case 0x2e:
                case 0x2f:
                case 0x30:
                case 0x31:
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x3e:
                case 0x3f:
                case 0x4e:
                case 0x4f:
                case 0x50:
                case 0x51:
                case 0x52:
                case 0x53:
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57:
                case 0x58:
                case 0x5e:
                case 0x5f:
                case 0x6e:
                case 0x6f:
                case 0x70:
                case 0x71:
                case 0x72:
                case 0x73:
                case 0x74:
                case 0x75:
                case 0x76:
                case 0x77:
                case 0x78:
                default:
                    {
                        return;
                    }
            }
        }
    }
    /// <summary>
    /// Looks only at 0x2c family tokens whose flag byte at +4 has bit 0x80 set, whose column byte
    /// at +3 is 0 and whose stored row is non-zero, and compares the stored row with area. touches
    /// reports a hit from either comparison below, while the return value reports only hits from
    /// the first. The scan does not stop at a hit, and unlisted kinds end it with the result so
    /// far.
    /// </summary>
    internal static bool TouchesAreaRows(byte[] data, int start, int end, int rowOffset, int columnOffset, Aspose.Cells.CellArea area, out bool touches)
    {
        int ptr = start;
        int row;
        byte o1;
        // result and touches start false and can only become true.
        bool result = false;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        touches = false;
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        o1 = data[ptr + 1];
                        switch (o1)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 4);
                                    ptr += cCochildrenount + 4;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x4c:
                case 0x6c:
                    {
                        if ((data[ptr + 4] & 0x80) != 0)
                        {
                            row = System.BitConverter.ToUInt16(data, ptr + 1);
                            // In the first branch, taken while row + rowOffset stays below 65535,
                            // the stored row is added to area.StartRow: with area rows 10 to 20, a
                            // stored 3 gives 13, below 20, so both flags are set. Otherwise
                            // area.EndRow + row - 65535 is compared with area.StartRow, and a hit
                            // sets touches alone.
                            if (data[ptr + 3] == 0 && row != 0)
                            {
                                if (row + rowOffset < 65535)
                                {
                                    if (area.StartRow + row < area.EndRow)
                                    {
                                        touches = true;
                                        result = true;
                                    }
                                }
                                else if (area.EndRow + row - 65535 > area.StartRow)
                                {
                                    touches = true;
                                }
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2d:
                case 0x4d:
                case 0x6d:
                    {
                        ptr += 9;
                        break;
                    }
                default:
                    {
                        return result;
                    }
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true at the first 0x2c or 0x2d family token, whatever its flags. It returns false at
    /// the span end or at any unlisted kind, for example 0x18, even if a relative token follows.
    /// </summary>
    internal static bool HasRelativeReferences(byte[] data, int start, int end)
    {
        int ptr = start;
        byte btInfo;
        int nPtr = end;
        if (ptr == -1)
        {
            ptr = 2;
            nPtr = System.BitConverter.ToUInt16(data, 0) + ptr;
        }
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                case 0x2:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x19:
                    {
                        btInfo = data[ptr + 1];
                        switch (btInfo)
                        {
                            case 0x1: { ptr += 4; break; }
                            case 0x2: { ptr += 4; break; }
                            case 0x4:
                                {
                                    ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 4);
                                    ptr += cCochildrenount + 4;
                                    break;
                                }
                            case 0x8: { ptr += 4; break; }
                            case 0x10: { ptr += 4; break; }
                            case 0x20: { ptr += 4; break; }
                            case 0x40: { ptr += 4; break; }
                            default: { ptr += 4; break; }
                        }
                        break;
                    }
                case 0x1c:
                case 0x1d:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1f:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1e:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2a:
                case 0x4a:
                case 0x6a:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x2b:
                case 0x4b:
                case 0x6b:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3a:
                case 0x5a:
                case 0x7a:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3c:
                case 0x5c:
                case 0x7c:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3b:
                case 0x5b:
                case 0x7b:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x3d:
                case 0x5d:
                case 0x7d:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2c:
                case 0x2d:
                case 0x4c:
                case 0x4d:
                case 0x6c:
                case 0x6d:
                    return true;
                default:
                    return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns a new formula in which references that end on the given row (isRow) or column are
    /// stretched by offset. A single cell there grows into an area from the cell to the shifted
    /// cell, by opening four bytes after it: local cells go from 5 to 9 bytes and sheet-qualified
    /// ones from 7 to 11. Areas whose end row or end column equals it have that end moved. When the
    /// formula carries a length prefix, the prefix grows by 4 per insertion.
    /// </summary>
    internal static byte[] RewriteFormulaReferences(Aspose.Cells.Worksheet sheet, bool adjust, int row, int column, bool isRow, int offset, bool wholeRow, int maxColumn, int start, int end, byte[] data, int rowLimit, int columnLimit, int kind)
    {
        int ptr = start;
        int endRow, endCol, refIndex, refRow, refCol;
        int nPtr = end;
        ByteBuffer2 bo;
        bool mult = false;
        int nameLenOld = 0;
        if (ptr == -1)
        {
            // mult records that the array has a prefix, and nameLenOld tracks the prefix value so
            // it can be rewritten after each insertion.
            mult = true;
            nameLenOld = System.BitConverter.ToUInt16(data, 0);
            ptr = 2;
            nPtr = ptr + System.BitConverter.ToUInt16(data, 0);
        }
        // bo wraps data and grows it. After each gap, the local data is refreshed from bo.buffer
        // so that later reads see the shifted bytes.
        bo = new ByteBuffer2(data);
        while (ptr < nPtr)
        {
            switch (data[ptr])
            {
                case 0x1:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xa:
                case 0xb:
                case 0xc:
                case 0xd:
                case 0xe:
                case 0xf:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                    {
                        ptr++;
                        break;
                    }
                case 0x17:
                    {
                        byte cLen;
                        cLen = data[ptr + 1];
                        if (data[ptr + 2] == 0)
                        {
                            ptr += (ushort)(cLen + 3);
                        }
                        else
                        {
                            ptr += (ushort)(cLen * 2 + 3);
                        }
                        break;
                    }
                case 0x019:
                    {
                        byte ptgid = data[ptr + 1];
                        switch (ptgid)
                        {
                            case 0x1:
                                ptr += 4;
                                break;
                            case 0x2:
                                ptr += 4;
                                break;
                            case 0x04:
                                ushort cCochildrenount = System.BitConverter.ToUInt16(data, ptr + 2);
                                ptr += cCochildrenount * 2 + 6;
                                break;
                            case 0x8:
                                ptr += 4;
                                break;
                            case 0x10:
                                ptr += 4;
                                break;
                            case 0x20:
                                ptr += 4;
                                break;
                            case 0x40:
                                ptr += 4;
                                break;
                            default:
                                ptr += 4;
                                break;
                        }
                        break;
                    }
                case 0x1C:
                case 0x1D:
                    {
                        ptr += 2;
                        break;
                    }
                case 0x1F:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x20:
                case 0x40:
                case 0x60:
                    {
                        ptr += 8;
                        break;
                    }
                case 0x1E:
                case 0x21:
                case 0x41:
                case 0x61:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x22:
                case 0x42:
                case 0x62:
                    {
                        ptr += 4;
                        break;
                    }
                case 0x23:
                case 0x43:
                case 0x63:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x24:
                case 0x44:
                case 0x64:
                    {
                        // The gate for a local cell: for rows, the cell must be on row, rowLimit
                        // must be at least row, kind at most 2, and the kind byte not 0x44. For
                        // columns the same applies with column and columnLimit.
                        refRow = System.BitConverter.ToUInt16(data, ptr + 1);
                        refCol = data[ptr + 3];
                        if (adjust)
                        {
                            if ((isRow && refRow == row && rowLimit >= row && kind <= 2 && data[ptr] != 0x44)
                                || (!isRow && refCol == column && columnLimit >= column && kind <= 2 && data[ptr] != 0x44))
                            {
                                // After a 4-byte gap opens at +5, nPtr grows by 4 so the walk
                                // still reaches the end of the span, and the prefix, if there is
                                // one, is raised by 4.
                                bo.InsertGap(ptr + 5, 4);
                                nPtr += 4;
                                data = bo.buffer;
                                // GetBytes of the int prefix gives four bytes. The first two, the
                                // low half on a little-endian machine, are written back at offset
                                // 0.
                                if (mult)
                                {
                                    nameLenOld += 4;
                                    System.Array.Copy(System.BitConverter.GetBytes(nameLenOld), 0, data, 0, 2);
                                }
                                // The copies spread the 5-byte cell into the 9-byte area layout.
                                // The column and flags at +3 go to +5 and to +7 before the row is
                                // moved from +1 to +3, giving row, row, column, flags, column,
                                // flags. Incrementing the kind turns 0x24 into 0x25. A cell at row
                                // 7, column 2, stretched by 3 rows, becomes rows 7 to 10 in column
                                // 2.
                                System.Array.Copy(data, ptr + 3, data, ptr + 5, 2);
                                System.Array.Copy(data, ptr + 3, data, ptr + 7, 2);
                                System.Array.Copy(data, ptr + 1, data, ptr + 3, 2);
                                data[ptr]++;
                                // Only the second corner moves: its row at +3 for isRow, and its
                                // column at +7 otherwise.
                                if (isRow)
                                {
                                    refRow += offset;
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)refRow), 0, data, ptr + 3, 2);
                                }
                                else
                                {
                                    refCol += offset;
                                    data[ptr + 7] = (byte)refCol;
                                }
                                // The pointer skips the whole new 9-byte token.
                                ptr += 9;
                                break;
                            }
                        }
                        ptr += 5;
                        break;
                    }
                case 0x2A:
                case 0x4A:
                case 0x6A:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x25:
                case 0x45:
                case 0x65:
                    {
                        if (adjust)
                        {
                            if (isRow)
                            {
                                // For rows, the end row at +3 must equal row. With wholeRow it
                                // moves at once; otherwise it moves only when the area's columns
                                // lie within column to maxColumn.
                                endRow = System.BitConverter.ToUInt16(data, ptr + 3);
                                if (endRow == row)
                                {
                                    if (wholeRow)
                                    {
                                        endRow += offset;
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, data, ptr + 3, 2);
                                    }
                                    else
                                    {
                                        int startCol = data[ptr + 5];
                                        endCol = data[ptr + 7];
                                        if (column <= startCol && maxColumn >= endCol)
                                        {
                                            endRow += offset;
                                            System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, data, ptr + 3, 2);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For columns, the end column at +7 moves whenever it equals
                                // column, with no band test.
                                endCol = data[ptr + 7];
                                if (endCol == column)
                                {
                                    endCol += offset;
                                    data[ptr + 7] = (byte)endCol;
                                }
                            }
                        }
                        ptr += 9;
                        break;
                    }
                case 0x2B:
                case 0x4B:
                case 0x6B:
                    {
                        ptr += 9;
                        break;
                    }
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x46:
                case 0x47:
                case 0x48:
                case 0x66:
                case 0x67:
                case 0x68:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        ptr += 3;
                        break;
                    }
                case 0x39:
                case 0x59:
                case 0x79:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3A:
                case 0x5A:
                case 0x7A:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        // Sheet-qualified cells on other sheets are skipped. This branch has no
                        // adjust, rowLimit or kind gate.
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 7;
                        }
                        else
                        {
                            refRow = System.BitConverter.ToUInt16(data, ptr + 3);
                            refCol = data[ptr + 5];
                            if ((isRow && refRow == row) || (!isRow && refCol == column))
                            {
                                // The 7-byte cell gains four bytes at +7 and is spread as in the
                                // local case into sheet index, row, row, column, flags, column,
                                // flags.
                                bo.InsertGap(ptr + 7, 4);
                                nPtr += 4;
                                data = bo.buffer;
                                if (mult)
                                {
                                    nameLenOld += 4;
                                    System.Array.Copy(System.BitConverter.GetBytes(nameLenOld), 0, data, 0, 2);
                                }
                                System.Array.Copy(data, ptr + 5, data, ptr + 7, 2);
                                System.Array.Copy(data, ptr + 5, data, ptr + 9, 2);
                                System.Array.Copy(data, ptr + 3, data, ptr + 5, 2);
                                // Incrementing turns 0x3a, 0x5a and 0x7a into 0x3b, 0x5b and 0x7b.
                                data[ptr]++;
                                if (isRow)
                                {
                                    refRow += offset;
                                    System.Array.Copy(System.BitConverter.GetBytes((ushort)refRow), 0, data, ptr + 5, 2);
                                }
                                else
                                {
                                    refCol += offset;
                                    data[ptr + 9] = (byte)refCol;
                                }
                                // The pointer skips the new 11-byte token.
                                ptr += 11;
                            }
                            else
                            {
                                ptr += 7;
                            }
                        }
                        break;
                    }
                case 0x3C:
                case 0x5C:
                case 0x7C:
                    {
                        ptr += 7;
                        break;
                    }
                case 0x3B:
                case 0x5B:
                case 0x7B:
                    {
                        refIndex = System.BitConverter.ToUInt16(data, ptr + 1);
                        if (!sheet.ParentSheets.GetExternSheets().RefersTo(refIndex, sheet))
                        {
                            ptr += 11;
                        }
                        else
                        {
                            // Areas on this sheet follow the 0x25 rules, with the end row at +5
                            // and the columns at +7 and +9.
                            if (isRow)
                            {
                                endRow = System.BitConverter.ToUInt16(data, ptr + 5);
                                if (endRow == row)
                                {
                                    if (wholeRow)
                                    {
                                        endRow += offset;
                                        System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, data, ptr + 5, 2);
                                    }
                                    else
                                    {
                                        int startCol = data[ptr + 7];
                                        endCol = data[ptr + 9];
                                        if (column <= startCol && maxColumn >= endCol)
                                        {
                                            endRow += offset;
                                            System.Array.Copy(System.BitConverter.GetBytes((ushort)endRow), 0, data, ptr + 5, 2);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                endCol = data[ptr + 9];
                                if (endCol == column)
                                {
                                    endCol += offset;
                                    data[ptr + 9] = (byte)endCol;
                                }
                            }
                            ptr += 11;
                        }
                        break;
                    }
                case 0x3D:
                case 0x5D:
                case 0x7D:
                    {
                        ptr += 11;
                        break;
                    }
                case 0x2C:
                case 0x4C:
                case 0x6C:
                    {
                        ptr += 5;
                        break;
                    }
                case 0x2D:
                case 0x4D:
                case 0x6D:
                    {
                        ptr += 9;
                        break;
                    }
                default:
                    {
                        // An unlisted kind ends the rewrite, and the changes made so far are still
                        // returned.
                        return bo.ToArray();
                    }
            }
        }
        return bo.ToArray();
    }
    /// <summary>
    /// Moves index by offset when it is at or past start. When the result lands before start, which
    /// only a negative offset can cause, it returns true and leaves index shifted but unclamped;
    /// callers then convert the token instead of writing it. Otherwise the index is clamped at max
    /// and false is returned. With start 10 and offset -3, 11 becomes 8 and true is returned, 14
    /// becomes 11, and 9 is untouched.
    /// </summary>
    internal static bool ShiftIndexWithinLimit(int start, int offset, ref int index, int max)
    {
        if (index >= start)
        {
            index = index + offset;
            if (index < start)
            {
                return true;
            }
            // Only the upper bound is clamped. With start 0, offset 5 and max 255, 253 becomes
            // 255.
            if (index > max)
            {
                index = max;
            }
        }
        return false;
    }
    /// <summary>
    /// Moves each end of a range that is at or past start by offset, and reports whether the range
    /// has emptied. The first end clamps up to start and the last end down to start - 1, so a range
    /// wholly inside the removed part ends inverted. With start 10 and offset -3, 10 to 12 becomes
    /// 10 to 9 and true is returned, 5 to 11 becomes 5 to 9, and 11 to 20 becomes 10 to 17.
    /// </summary>
    internal static bool ShiftIndexRange(int start, int offset, ref int first, ref int last, int max)
    {
        if (first >= start)
        {
            first = first + offset;
            if (first < start)
            {
                first = start;
            }
            else if (first > max)
            {
                first = max;
            }
        }
        if (last >= start)
        {
            last = last + offset;
            if (last < start)
            {
                last = start - 1;
            }
            else if (last > max)
            {
                last = max;
            }
        }
        // Both ends also clamp at max, so a positive offset never pushes them past it.
        return last < first;
    }
    /// <summary>
    /// Same as ShiftIndexRange, but each end moves only when its flag byte passes
    /// RefFlags.IsRowRelative.
    /// </summary>
    internal static bool ShiftIndexPairIfRelative(int start, int offset, ref int first, byte firstFlags, ref int last,
        byte lastFlags, int max)
    {
        // An end whose flags mark it absolute stays put even when it is past start, so only
        // relative ends move. With start 10 and offset -5, an absolute first end of 12 and a
        // relative last end of 14 give 12 to 9, and true is returned.
        if (RefFlags.IsRowRelative(firstFlags) && first >= start)
        {
            first = first + offset;
            if (first < start)
            {
                first = start;
            }
            else if (first > max)
            {
                first = max;
            }
        }
        if (RefFlags.IsRowRelative(lastFlags) && last >= start)
        {
            last = last + offset;
            if (last < start)
            {
                last = start - 1;
            }
            else if (last > max)
            {
                last = max;
            }
        }
        return last < first;
    }
    /// <summary>
    /// Column twin of ShiftIndexPairIfRelative: it tests RefFlags.IsColumnRelative on each end's
    /// flag byte. AdjustReferencesForMove uses it with max 255 for the two columns of an area.
    /// </summary>
    private static bool ShiftColumnPairIfRelative(int start, int offset, ref int first, byte firstFlags, ref int last,
        byte lastFlags, int max)
    {
        if (RefFlags.IsColumnRelative(firstFlags) && first >= start)
        {
            first = first + offset;
            if (first < start)
            {
                first = start;
            }
            else if (first > max)
            {
                first = max;
            }
        }
        if (RefFlags.IsColumnRelative(lastFlags) && last >= start)
        {
            last = last + offset;
            if (last < start)
            {
                last = start - 1;
            }
            else if (last > max)
            {
                last = max;
            }
        }
        return last < first;
    }
}
