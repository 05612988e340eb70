/*
 * Decodes a compact byte encoding of operands and operators from the buffer cohh at position cohi,
 * both inherited from eiw. PeekTokenType classifies the current byte without moving, and the
 * matching Read method decodes the token. Each read leaves cohi on the last byte it consumed, not
 * past it, so the next token starts one further on. EncodeInt32 builds the five-byte integer form
 * that ReadInteger accepts.
 */
using System.Text;

internal sealed class DictDataReader : eiw
{
    public override abad PeekTokenType()
    {
        byte b = cohh[cohi];
        // 28 and 29 start multi-byte integers, 30 starts a real, and 32 to 254 are integers on
        // their own or with one extra byte; the values 0 to 27, 31 and 255 count as operators.
        if (b >= 28 && b <= 29 || b >= 32 && b <= 254)
        {
            return abad.Integer;
        }
        else if (b == 30)
        {
            return abad.Real;
        }
        return abad.Operator;
    }

    public override int ReadInteger() //числа
    {
        byte v0 = cohh[cohi];
        if (v0 == 28)
        {
            // If the two data bytes do not fit this check, control falls to the final return 0 and
            // the position stays unchanged.
            if (cohi + 2 < cohh.emmv())
            {
                int high = cohh[++cohi];
                int low = cohh[++cohi];
                // The cast to short sign-extends the 16-bit value: bytes 0xFF 0xFF give -1, and
                // bytes 0x01 0x00 give 256.
                return (short)(high << 8 | low);
            }
        }
        else if (v0 == 29)
        {
            if (cohi + 4 < cohh.emmv())
            {
                int b1 = cohh[++cohi];
                int b2 = cohh[++cohi];
                int b3 = cohh[++cohi];
                int b4 = cohh[++cohi];
                return b1 << 24 | b2 << 16 | b3 << 8 | b4;
            }
        }
        else if (v0 <= 246)
        {
            // Single-byte form for 32 to 246: byte 139 gives 0, 32 gives -107 and 246 gives 107.
            return v0 - 139;
        }
        else if (v0 <= 250)
        {
            if (cohi + 1 < cohh.emmv())
            {
                int v1 = cohh[++cohi];
                // Covers 108 to 1131: bytes 247, 0 give 108, and 250, 255 give 1131.
                return (v0 - 247) * 256 + v1 + 108;
            }
        }
        else if (v0 <= 254)
        {
            if (cohi + 1 < cohh.emmv())
            {
                int v1 = cohh[++cohi];
                // Mirrors the branch above for -108 to -1131: bytes 251, 0 give -108.
                return -((v0 - 251) * 256) - v1 - 108;
            }
        }
        // Reached when a multi-byte form would run past the buffer end; 0 comes back with no
        // error.
        return 0;
    }

    public override double ReadReal()
    {
        // Decoding starts at the byte after the type byte, so cohi must still point at that type
        // byte on entry.
        byte v1 = cohh[++cohi];
        StringBuilder str = new StringBuilder();
        bool nibble_is_high = true;
        bool eof = false;
        while (!eof)
        {
            byte nibble;
            // Each byte holds two four-bit codes, high first. Digits append themselves, 10 adds a
            // decimal point, 11 an exponent mark, 12 the looked-up string and 14 a minus sign,
            // while 13 adds nothing and 15 ends the number. Bytes 0x1A 0x5F give the text 1.5.
            if (nibble_is_high)
            {
                nibble = (byte)(v1 >> 4);
            }
            else
            {
                nibble = (byte)(v1 & 0xf);
            }
            if (nibble >= 0 && nibble <= 9)
            {
                str.Append(nibble);
            }
            else if (nibble == 10)
            {
                str.Append(System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator);
            }
            else if (nibble == 11)
            {
                str.Append('E');
            }
            else if (nibble == 12)
            {
                str.Append(StringTable5.Lookup(-844877173));
            }
            else if (nibble == 14)
            {
                str.Append('-');
            }
            else if (nibble == 15)
            {
                eof = true;
            }
            if (eof)
                break;
            nibble_is_high = !nibble_is_high;
            // A new byte is fetched only after both halves of the current one are used.
            if (nibble_is_high)
            {
                v1 = cohh[++cohi];
            }
        }
        // Parsing uses the invariant culture, matching the invariant decimal separator appended
        // above; text that does not form a number makes double.Parse throw.
        return double.Parse(str.ToString(), System.Globalization.CultureInfo.InvariantCulture);
    }

    public override string ReadOperator() //операторы
    {
        byte v0 = cohh[cohi];
        if (v0 > 31)
        {
            throw new iwe(StringTable5.Lookup(-844877776));
        }
        switch (v0)
        {
            case 0:
                return StringTable5.Lookup(-844710750);
            case 1:
                return StringTable5.Lookup(-844877667);
            case 2:
                return StringTable5.Lookup(-844877645);
            case 3:
                return StringTable5.Lookup(-844877542);
            case 4:
                return StringTable5.Lookup(-844877664);
            case 5:
                return StringTable5.Lookup(-844877500);
            case 13:
                return StringTable5.Lookup(-844877466);
            case 14:
                return StringTable5.Lookup(-844877353);
            case 15:
                return StringTable5.Lookup(-844737424);
            case 16:
                return StringTable5.Lookup(-844877449);
            case 17:
                return StringTable5.Lookup(-844877348);
            case 18:
                return StringTable5.Lookup(-844877577);
            case 12:
                // Code 12 is an escape: the next byte picks the operator, and cohi is left on that
                // byte. With no next byte, or a value without a case, the same fallback name as an
                // unknown one-byte code is returned.
                if (cohi + 1 < cohh.emmv())
                {
                    ++cohi;
                    int v1 = cohh[cohi];
                    switch (v1)
                    {
                        case 0:
                            return StringTable5.Lookup(-844877404);
                        case 1:
                            return StringTable5.Lookup(-844877244);
                        case 2:
                            return StringTable5.Lookup(-844877334);
                        case 3:
                            return StringTable5.Lookup(-844877202);
                        case 4:
                            return StringTable5.Lookup(-844877306);
                        case 5:
                            return StringTable5.Lookup(-844877388);
                        case 6:
                            return StringTable5.Lookup(-844877283);
                        case 7:
                            return StringTable5.Lookup(-844877527);
                        case 8:
                            return StringTable5.Lookup(-844877320);
                        case 20:
                            return StringTable5.Lookup(-844877117);
                        case 21:
                            return StringTable5.Lookup(-844877512);
                        case 22:
                            return StringTable5.Lookup(-844877231);
                        case 23:
                            return StringTable5.Lookup(-844877089);
                        case 30:
                            return StringTable5.Lookup(-844877077);
                        case 31:
                            return StringTable5.Lookup(-844877272);
                        case 32:
                            return StringTable5.Lookup(-844877071);
                        case 33:
                            return StringTable5.Lookup(-844877418);
                        case 34:
                            return StringTable5.Lookup(-844877448);
                        case 35:
                            return StringTable5.Lookup(-844877575);
                        case 36:
                            return StringTable5.Lookup(-844877685);
                        case 37:
                            return StringTable5.Lookup(-844877559);
                        case 38:
                            return StringTable5.Lookup(-844877483);
                    }
                }
                return StringTable5.Lookup(-844877599);
            default:
                return StringTable5.Lookup(-844877599);
        }
    }

    public static byte[] EncodeInt32(int value)
    {
        // The value follows the 29 marker most significant byte first, so ReadInteger's five-byte
        // branch restores it; 256 encodes as 29, 0, 0, 1, 0.
        var byteArr = new byte[] { 29, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        return byteArr;
    }
}
