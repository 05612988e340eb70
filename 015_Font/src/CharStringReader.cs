/*
 * Decodes the operands and operator names of a charstring held in a ByteSegment, starting at
 * ByteIndex. PeekKind classifies the current byte so the matching reader can be chosen: ReadInt,
 * ReadReal or ReadOperatorName. Each reader leaves ByteIndex on the last byte it consumed, so a
 * one-byte operand or operator leaves it unchanged. The charstring type passed to the constructor
 * only changes how byte 255 is classified.
 */
using System;
using System.Text;

/// <summary>
/// Represents Type 2 charstrings interpreter.
/// </summary>
internal sealed class CharStringReader : OperandReaderBase
{
    /// <summary>
    /// Charstring type from the constructor; when it is 2, a leading byte 255 is reported as Real
    /// rather than Number.
    /// </summary>
    private int charstringType;


    public CharStringReader(ByteSegment charstring, int beta)
        : base(charstring)
    {
        this.charstringType = beta;
    }


    public override OperandKind PeekKind()
    {
        byte firstByte = Charstring[ByteIndex];
        // Byte 28 and bytes 32 to 254 start integers, 255 depends on charstringType, and bytes 0
        // to 27 and 29 to 31 are commands.
        if (firstByte == 28 || (firstByte >= 32 && firstByte < 255))
        {
            return OperandKind.Number;
        }
        else if (firstByte == 255)
        {
            if (charstringType == 2)
            {
                return OperandKind.Real;
            }

            return OperandKind.Number;
        }
        return OperandKind.Command;
    }

    /// <summary>
    /// Returns the byte at ByteIndex as an int without advancing, so it can be inspected before a
    /// reader is chosen.
    /// </summary>
    public int PeekByte()
    {
        return Charstring[ByteIndex];
    }

    /// <summary>
    /// Decodes the integer that starts at ByteIndex and moves ByteIndex over any extra bytes it
    /// reads. If too few bytes remain for the encoding, it returns 0 and leaves ByteIndex where it
    /// was.
    /// </summary>
    public override int ReadInt()
    {
        int secondByte;

        byte firstByte = Charstring[ByteIndex];
        if (firstByte == 28)
        {
            // Byte 28 takes two more bytes as a big-endian signed 16-bit value: 28, 0x01, 0x2C
            // gives 300, and 28, 0xFF, 0xFF gives -1.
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
        else if (firstByte <= 246)
        {
            // One-byte form b - 139: 32 gives -107, 139 gives 0 and 246 gives 107.
            return firstByte - 139;
        }
        else if (firstByte <= 250)
        {
            if (ByteIndex + 1 < Charstring.ltj())
            {
                int self;
                secondByte = Charstring[self = ByteIndex + 1];
                ByteIndex = self;

                // Two-byte positive form: 247, 0 gives 108, and 250, 255 gives 3 * 256 + 255 + 108
                // = 1131.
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

                // Two-byte negative form mirrors the positive one: 251, 0 gives -108, and 254, 255
                // gives -1131.
                int negativeIntegerValue = -((firstByte - 251) * 256) - secondByte - 108;
                return negativeIntegerValue;
            }
        }
        else if (firstByte == 255)
        {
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

                // Here byte 255 is read as a big-endian 32-bit integer, so 255, 0, 1, 0x80, 0
                // gives 98304, the raw value that ReadReal turns into 1.5.
                int significand = byte1 << 24 | byte2 << 16 | byte3 << 8 | byte4;
                return significand;
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads byte 255 followed by four bytes as a 16.16 fixed value; any other first byte, or fewer
    /// than four following bytes, gives 0 and leaves ByteIndex where it was.
    /// </summary>
    public override double ReadReal()
    {
        if (Charstring[ByteIndex] == 255)
        {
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

                short integerPart = (short)(byte1 << 8 | byte2);
                int frationalPart = byte3 << 8 | byte4;

                // The high two bytes are the signed integer part and the low two are the fraction
                // over 65536. For example, 255, 0, 1, 0x80, 0 gives 1 + 32768 / 65536 = 1.5, and
                // 255, 0xFF, 0xFF, 0x80, 0 gives -1 + 0.5 = -0.5.
                double fixedValue = integerPart + frationalPart / 65536.0;
                return fixedValue;
            }
        }

        return 0;
    }

    /// <summary>
    /// Maps the command byte at ByteIndex to an operator name string. Bytes above 31 throw
    /// CharStringException, since PeekKind treats them as operands.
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
            case 1:
                return StringDecoder.GetString(1905214502);
            case 3:
                return StringDecoder.GetString(1905214526);
            case 4:
                return StringDecoder.GetString(1905214562);
            case 5:
                return StringDecoder.GetString(1905214600);
            case 6:
                return StringDecoder.GetString(1905214628);
            case 7:
                return StringDecoder.GetString(1905214572);
            case 8:
                return StringDecoder.GetString(1905214684);
            case 10:
                return StringDecoder.GetString(1905214780);
            case 11:
                return StringDecoder.GetString(1905214825);
            case 14:
                return StringDecoder.GetString(1905214674);
            case 18:
                return StringDecoder.GetString(1905214646);
            case 19:
                return StringDecoder.GetString(1905214799);
            case 20:
                return StringDecoder.GetString(1905214814);
            case 21:
                return StringDecoder.GetString(1905214618);
            case 22:
                return StringDecoder.GetString(1905214656);
            case 23:
                return StringDecoder.GetString(1905214590);
            case 24:
                return StringDecoder.GetString(1905214877);
            case 25:
                return StringDecoder.GetString(1905214898);
            case 26:
                return StringDecoder.GetString(1905214700);
            case 27:
                return StringDecoder.GetString(1905214732);
            case 29:
                return StringDecoder.GetString(1905214764);
            case 30:
                return StringDecoder.GetString(1905214716);
            case 31:
                return StringDecoder.GetString(1905214748);

            // Byte 12 is an escape: ByteIndex moves onto the next byte, whose value picks the
            // name, so afterwards ByteIndex sits on the second byte of the two-byte operator.
            case 12:
                if (ByteIndex + 1 < Charstring.ltj())
                {
                    ByteIndex++;
                    byte secondByte = Charstring[ByteIndex];

                    switch (secondByte)
                    {
                        case 3:
                            return StringDecoder.GetString(1905214915);
                        case 4:
                            return StringDecoder.GetString(1905215021);
                        case 5:
                            return StringDecoder.GetString(1905214935);
                        case 9:
                            return StringDecoder.GetString(1905214961);
                        case 10:
                            return StringDecoder.GetString(1905214921);
                        case 11:
                            return StringDecoder.GetString(1905214975);
                        case 12:
                            return StringDecoder.GetString(1905214981);
                        case 14:
                            return StringDecoder.GetString(1905214995);
                        case 15:
                            return StringDecoder.GetString(1905215034);
                        case 18:
                            return StringDecoder.GetString(1905215043);
                        case 20:
                            return StringDecoder.GetString(1905214941);
                        case 21:
                            return StringDecoder.GetString(1905214955);
                        case 22:
                            return StringDecoder.GetString(1905214842);
                        case 23:
                            return StringDecoder.GetString(1905214855);
                        case 24:
                            return StringDecoder.GetString(1905215001);
                        case 26:
                            return StringDecoder.GetString(1905215054);
                        case 27:
                            return StringDecoder.GetString(1905215015);
                        case 28:
                            return StringDecoder.GetString(1905215061);
                        case 29:
                            return StringDecoder.GetString(1905214538);
                        case 30:
                            return StringDecoder.GetString(1905215072);
                        case 34:
                            return StringDecoder.GetString(1905214514);
                        case 35:
                            return StringDecoder.GetString(1905215087);
                        case 36:
                            return StringDecoder.GetString(1905214864);
                        case 37:
                            return StringDecoder.GetString(1905214550);

                        // Unlisted escape codes return the same string as unknown one-byte codes
                        // and as a trailing 12 with no second byte.
                        case 0:
                        case 1:
                        case 2:
                        case 6:
                        case 7:
                        case 8:
                        case 13:
                        case 16:
                        case 17:
                        case 19:
                        case 25:
                        case 31:
                        case 32:
                        case 33:
                        default:
                            return StringDecoder.GetString(1905215259);
                    }
                }

                // Reached when 12 is the last byte; ByteIndex is not moved.
                return StringDecoder.GetString(1905215259);

            default:
                return StringDecoder.GetString(1905215259);
        }
    }
}
