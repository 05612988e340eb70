/*
 * Decodes the operands and operator names of a CFF DICT byte sequence, starting at ByteIndex.
 * PeekKind classifies the current byte. ReadInt and ReadReal consume an operand and leave
 * ByteIndex on its last byte. ReadOperatorName maps one-byte and two-byte operator codes to name
 * strings.
 */
using System.Globalization;
using System.Text;

internal sealed class DictOperandReader : OperandReaderBase
{
    public override OperandKind PeekKind()
    {
        byte firstByte = Charstring[ByteIndex];
        // Bytes 28, 29 and 32 to 254 start integers, 30 starts a nibble-coded real, and the
        // remaining bytes (0 to 27 and 31) are commands.
        if ((firstByte >= 28 && firstByte <= 29) || (firstByte >= 32 && firstByte <= 254))
        {
            return OperandKind.Number;
        }
        else if (firstByte == 30)
        {
            return OperandKind.Real;
        }
        return OperandKind.Command;
    }

    /// <summary>
    /// Uses the same integer forms as CharStringReader.ReadInt, except that 29 starts a 32-bit
    /// integer and 255 is not handled. If too few bytes remain, it gives 0 without moving
    /// ByteIndex.
    /// </summary>
    public override int ReadInt()
    {
        int secondByte;

        byte firstByte = Charstring[ByteIndex];
        if (firstByte == 28)
        {
            if (ByteIndex + 2 < Charstring.ltj()) 
            {
                int self;
                byte byte1 = Charstring[self = ByteIndex + 1];
                ByteIndex = self;
                    secondByte = Charstring[self = ByteIndex + 1];
                    ByteIndex = self;

                short shortIntegerValue = (short)(byte1 << 8 | secondByte);
                return shortIntegerValue;
            }
        }
        else if (firstByte == 29)
        {
            // Byte 29 takes four more bytes as a big-endian 32-bit integer: 29, 0, 1, 0, 0 gives
            // 65536.
            if (ByteIndex + 4 < Charstring.ltj()) 
            {
                int self;
                byte byte1 = Charstring[self = ByteIndex + 1];
                ByteIndex = self;
                int byte2 = Charstring[self = ByteIndex + 1];
                ByteIndex = self;
                int byte3 = Charstring[self = ByteIndex + 1];
                ByteIndex = self;
                int byte4 = Charstring[self = ByteIndex + 1];
                ByteIndex = self;

                int significand = byte1 << 24 | byte2 << 16 | byte3 << 8 | byte4;
                return significand;
            }
        }
        else if (firstByte <= 246)
        {
            // One-byte form b - 139, so 139 gives 0. Bytes 247 to 254 use two bytes and give 108
            // to 1131 or -108 to -1131.
            return firstByte - 139;
        }
        else if (firstByte <= 250)
        {
            if (ByteIndex + 1 < Charstring.ltj()) 
            {
                int self;
                    secondByte = Charstring[self = ByteIndex + 1];
                    ByteIndex = self;

                int positiveIntegerValue = (firstByte - 247) * 256 + secondByte + 108;
                return positiveIntegerValue;
            }
        }
        else if (firstByte <= 254)
        {
            if (ByteIndex + 1 < Charstring.ltj()) 
            {
                int self;
                    secondByte = Charstring[self = ByteIndex + 1];
                    ByteIndex = self;

                int negativeIntegerValue = -((firstByte - 251) * 256) - secondByte - 108;
                return negativeIntegerValue;
            }
        }
       
        return 0;
    }

    /// <summary>
    /// ByteIndex first moves past the 30 prefix. Each following byte holds two nibbles, high nibble
    /// first, which are turned into characters until nibble F is reached.
    /// </summary>
    public override double ReadReal()
    {
        int self;
        byte realNumberByte = Charstring[self = ByteIndex + 1];
        ByteIndex = self;

        StringBuilder realNumberBuilder = new StringBuilder();

        bool nibbleTop = true;
        bool nibbleFinished = false;
        while (!nibbleFinished)
        {
            byte nibble;
            if (nibbleTop)
            {
                nibble = (byte)(realNumberByte >> 4);
            }
            else
            {
                nibble = (byte)(realNumberByte & 0xF);
            }

            // Nibbles 0 to 9 are digits, A is the decimal point, B an exponent E, C a decoded
            // string and E a minus sign; D appends nothing. For example, after 30 the bytes 0x1A,
            // 0x5F give 1, '.', 5 and then F, so "1.5" parses to 1.5.
            if (nibble >= 0 && nibble <= 9)
            {
                realNumberBuilder.Append(nibble);
            }
            else if (nibble == 0xA)
            {
                realNumberBuilder.Append(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
            }
            else if (nibble == 0xB)
            {
                realNumberBuilder.Append('E');
            }
            else if (nibble == 0xC)
            {
                realNumberBuilder.Append(StringDecoder.GetString(1905215833));
            }
            else if (nibble == 0xE)
            {
                realNumberBuilder.Append('-');
            }
            else if (nibble == 0xF)
            {
                nibbleFinished = true;
            }
           
            // ByteIndex is left on the byte that holds the F nibble, because a new byte is read
            // only after the low nibble of the current one has been used.
            if (nibbleFinished) break;

            nibbleTop = !nibbleTop;
            if (nibbleTop)
            {
                realNumberByte = Charstring[self = ByteIndex + 1];
                ByteIndex = self;
            }
        }

        // Parses with the invariant culture to match the invariant decimal separator appended
        // above; text that is not a number makes double.Parse throw FormatException.
        return double.Parse(realNumberBuilder.ToString(), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Maps the command byte at ByteIndex to an operator name. Bytes above 31 throw
    /// CharStringException, and codes with no case return one shared result string.
    /// </summary>
    public override string ReadOperatorName()
    {
        byte commandByte = Charstring[ByteIndex];
        if (commandByte > 31)
        {
            throw new CharStringException(StringDecoder.GetString(1905215208));
        }

        switch (commandByte)
        {
            case 6:
                return StringDecoder.GetString(1905215846);
            case 7:
                return StringDecoder.GetString(1905215863);
            case 8:
                return StringDecoder.GetString(1905215876);
            case 9:
                return StringDecoder.GetString(1905215898);
            case 10:
                return StringDecoder.GetString(1905215917);
            case 11:
                return StringDecoder.GetString(1905215929);
            case 19:
                return StringDecoder.GetString(1905215941);
            case 20:
                return StringDecoder.GetString(1905215953);
            case 21:
                return StringDecoder.GetString(1905215973);

            // Byte 12 is an escape: ByteIndex moves onto the second byte, whose value selects the
            // name. If 12 is the last byte, ByteIndex stays put and the shared result is returned.
            case 12:
                if (ByteIndex + 1 < Charstring.ltj())
                {
                    ByteIndex++;
                    byte secondByte = Charstring[ByteIndex];

                    switch (secondByte)
                    {
                        case 9:
                            return StringDecoder.GetString(1905216013);
                        case 10:
                            return StringDecoder.GetString(1905216029);
                        case 11:
                            return StringDecoder.GetString(1905216093);
                        case 12:
                            return StringDecoder.GetString(1905216045);
                        case 13:
                            return StringDecoder.GetString(1905216061);
                        case 14:
                            return StringDecoder.GetString(1905216077);
                        case 17:
                            return StringDecoder.GetString(1905215993);
                        case 18:
                            return StringDecoder.GetString(1905216108);
                        case 19:
                            return StringDecoder.GetString(1905216134);

                        // These second bytes return the shared string explicitly; any other
                        // unlisted value leaves the inner switch and reaches the same return
                        // below.
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 15:
                        case 16:
                            return StringDecoder.GetString(1905215259);
                    }
                }

                return StringDecoder.GetString(1905215259);

            default:
                return StringDecoder.GetString(1905215259);
        }
    }
}
