/// <summary>
/// Decodes one token at the current position in the byte source, using the CFF DICT operand
/// encoding. Bytes 28 and 29 start 16-bit and 32-bit integers, 30 starts a nibble-packed real, 32
/// to 254 are compact integers, and 0 to 31 are operators, with 12 as an escape prefix.
/// GetColorSpace sorts the byte under position into integer, real or other. GetComponentCount,
/// GetScale and GetLabel each leave position on the last byte they consumed. EncodeInt writes the
/// 5-byte integer form that GetComponentCount reads back.
/// </summary>
internal sealed class CborReader : ColorValueBase {
    public override CborKind GetColorSpace() {
        byte current = source[position];
        // Kind 1 covers every integer prefix: 28, 29 and 32 to 254. Byte 30 is kind 2. Bytes 0 to
        // 27, 31 and 255 are kind 0.
        if ((((current >= 28) && (current <= 29)) || ((current >= 32) && (current <= 254))))
            return (CborKind)1;
        if ((current == 30))
            return (CborKind)2;
        return (CborKind)0;
    }
    public override int GetComponentCount() {
        byte current = source[position];
        if ((current == 28)) {
            // Two more bytes must follow the prefix. Otherwise nothing is consumed and the method
            // falls through to return 0.
            if (((position + 2) < source.CurrentLength())) {
                position = (position + 1);
                int high = source[position];
                position = (position + 1);
                int low = source[position];
                // The short cast sign-extends the big-endian pair, so bytes 255, 255 give -1 and
                // bytes 1, 0 give 256.
                short value = (short)((high << 8) | low);
                return value;
            }
        }
        else if ((current == 29)) {
            if (((position + 4) < source.CurrentLength())) {
                position = (position + 1);
                int b1 = source[position];
                position = (position + 1);
                int b2 = source[position];
                position = (position + 1);
                int b3 = source[position];
                position = (position + 1);
                int b4 = source[position];
                // Four big-endian bytes, with no cast needed: a set high bit in the first byte
                // gives a negative int directly.
                return ((((b1 << 24) | (b2 << 16)) | (b3 << 8)) | b4);
            }
        }
        else {
            // Any other byte up to 246 maps to itself minus 139, so 32 gives -107, 139 gives 0 and
            // 246 gives 107.
            if ((current <= 246))
                return (current - 139);
            if ((current <= 250)) {
                if (((position + 1) < source.CurrentLength())) {
                    position = (position + 1);
                    int next = source[position];
                    // Bytes 247 to 250 plus one more byte cover 108 to 1131. For example, 247, 0
                    // gives 108, and 250, 255 gives 3*256+255+108 = 1131.
                    return ((((current - 247) * 256) + next) + 108);
                }
            }
            else if ((current <= 254) && ((position + 1) < source.CurrentLength())) {
                position = (position + 1);
                int next = source[position];
                // This mirrors the positive case: 251, 0 gives -108, and 254, 255 gives -1131.
                return ((-((current - 251) * 256) - next) - 108);
            }
        }
        // Reached when a multi-byte form is missing its trailing bytes, and for byte 255.
        return 0;
    }
    public override double GetScale() {
        System.Text.StringBuilder text;
        byte nibble;
        bool highNibble;
        // Skips the prefix byte 30. The nibbles start in the next byte, high nibble first.
        position = (position + 1);
        byte current = source[position];
        text = new System.Text.StringBuilder();
        highNibble = true;
        for (; ; ) {
            bool done = false;
            if ((highNibble)) {
                nibble = (byte)(current >> 4);
            }
            else {
                nibble = (byte)(current & 15);
            }
            if ((nibble >= 0) && (nibble <= 9)) {
                text.Append(nibble);
            }
            else {
                switch (nibble) {
                    case 10:
                        text.Append(System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                        break;
                    case 11:
                        text.Append('E');
                        break;
                    case 12:
                        // Nibble 12 appends a decoded string. Nibble 13 matches no case and
                        // appends nothing.
                        text.Append(StringDecoder2.DecodeString(1580572204));
                        break;
                    case 14:
                        text.Append('-');
                        break;
                    case 15:
                        done = true;
                        break;
                }
            }
            if ((done))
                break;
            highNibble = !highNibble;
            // The next byte is loaded only after a low nibble, so position ends on the byte that
            // holds the terminating 15 nibble.
            if ((highNibble)) {
                position = (position + 1);
                current = source[position];
            }
        }
        // Example: bytes 30, 26, 95 give nibbles 1, 10, 5, 15, which build "1.5" and parse to 1.5
        // under the invariant culture.
        return double.Parse(text.ToString(), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
    }
    public override string GetLabel() {
        byte current = source[position];
        // Bytes above 31 belong to operands, not operators, and raise DecodeException2.
        if ((current > 31))
            throw new DecodeException2(StringDecoder2.DecodeString(1580571713));
        switch (current) {
            case 0:
                return StringDecoder2.DecodeString(1580670036);
            case 1:
                return StringDecoder2.DecodeString(1580571682);
            case 2:
                return StringDecoder2.DecodeString(1580571844);
            case 3:
                return StringDecoder2.DecodeString(1580571839);
            case 4:
                return StringDecoder2.DecodeString(1580571697);
            case 5:
                return StringDecoder2.DecodeString(1580571861);
            case 13:
                return StringDecoder2.DecodeString(1580571899);
            case 14:
                return StringDecoder2.DecodeString(1580572520);
            case 15:
                return StringDecoder2.DecodeString(1580725533);
            case 16:
                return StringDecoder2.DecodeString(1580571784);
            case 17:
                return StringDecoder2.DecodeString(1580572541);
            case 18:
                return StringDecoder2.DecodeString(1580571656);
            case 12:
                // Byte 12 is an escape: the operator is the byte after it, and position moves onto
                // that byte.
                if (((position + 1) < source.CurrentLength())) {
                    position = (position + 1);
                    int escaped = source[position];
                    switch (escaped) {
                        case 0:
                            return StringDecoder2.DecodeString(1580572469);
                        case 1:
                            return StringDecoder2.DecodeString(1580572629);
                        case 2:
                            return StringDecoder2.DecodeString(1580572431);
                        case 3:
                            return StringDecoder2.DecodeString(1580572659);
                        case 4:
                            return StringDecoder2.DecodeString(1580572571);
                        case 5:
                            return StringDecoder2.DecodeString(1580572613);
                        case 6:
                            return StringDecoder2.DecodeString(1580572578);
                        case 7:
                            return StringDecoder2.DecodeString(1580572494);
                        case 8:
                            return StringDecoder2.DecodeString(1580572441);
                        case 20:
                            return StringDecoder2.DecodeString(1580572244);
                        case 21:
                            return StringDecoder2.DecodeString(1580572505);
                        case 22:
                            return StringDecoder2.DecodeString(1580572646);
                        case 23:
                            return StringDecoder2.DecodeString(1580572256);
                        case 30:
                            return StringDecoder2.DecodeString(1580572172);
                        case 31:
                            return StringDecoder2.DecodeString(1580572233);
                        case 32:
                            return StringDecoder2.DecodeString(1580572166);
                        case 33:
                            return StringDecoder2.DecodeString(1580572459);
                        case 34:
                            return StringDecoder2.DecodeString(1580571801);
                        case 35:
                            return StringDecoder2.DecodeString(1580571678);
                        case 36:
                            return StringDecoder2.DecodeString(1580571692);
                        case 37:
                            return StringDecoder2.DecodeString(1580571822);
                        case 38:
                            return StringDecoder2.DecodeString(1580571882);
                        default:
                            return StringDecoder2.DecodeString(1580571766);
                    }
                }
                // This same fallback string is returned for an escape with no second byte, for an
                // unlisted escaped value, and for unlisted single bytes such as 6 to 11 and 19 to
                // 31.
                return StringDecoder2.DecodeString(1580571766);
            default:
                return StringDecoder2.DecodeString(1580571766);
        }
    }
    public static byte[] EncodeInt(int value) {
        byte[] result = new byte[5];
        // Always uses the 29 prefix with four big-endian bytes, whatever the magnitude. For
        // example, 1000 becomes 29, 0, 0, 3, 232.
        result[0] = (byte)29;
        result[1] = (byte)((value >> 24));
        result[2] = (byte)((value >> 16));
        result[3] = (byte)((value >> 8));
        result[4] = (byte)value;
        return result;
    }
}
