/*
 * Reads one token at a time from a byte buffer at the current position. GetColorSpace classifies
 * the current byte as a number, a 32-bit number or an operator. GetComponentCount decodes an
 * integer operand, GetScale decodes a 16.16 fixed-point operand, and GetLabel maps an operator
 * byte, including the two-byte escape form that starts with 12, to a name. The decoding methods
 * leave position on the last byte they consumed, not past it.
 */
using System;

internal sealed class CffDictReader3 : ColorValueBase
{
    /// <summary>
    /// Only the value 2 matters here: it makes a leading 255 report as a 32-bit number rather than
    /// a plain number.
    /// </summary>
    private int format;

    public CffDictReader3(BufferChain buffer, int format)
        : base(buffer)
    {
        this.format = format;
    }

    public override CborKind GetColorSpace()
    {
        byte b = source[position];
        // 28 starts a 16-bit integer and 32–254 are one- or two-byte integers; bytes 0–27 and
        // 29–31 fall through to Operator.
        if (b == 28 || (b >= 32 && b < 255))
        {
            return CborKind.Number;
        }
        if (b == 255)
        {
            if (format == 2)
            {
                return CborKind.Number32Bit;
            }
            return CborKind.Number;
        }
        return CborKind.Operator;
    }

    public int PeekByte()
    {
        return source[position];
    }

    /// <summary>
    /// Decodes by the lead byte; when too few bytes remain for the form it selects, it returns 0
    /// with position unmoved.
    /// </summary>
    public override int GetComponentCount()
    {
        byte b = source[position];
        if (b == 28)
        {
            if (position + 2 < source.CurrentLength())
            {
                int num = source[++position];
                int num2 = source[++position];
                // Two big-endian bytes cast to short keep the sign: bytes FF FE give -2.
                return (short)((num << 8) | num2);
            }
        }
        else
        {
            if (b <= 246)
            {
                // Single-byte form: 139 gives 0, 32 gives -107, and 246 gives 107.
                return b - 139;
            }
            if (b <= 250)
            {
                if (position + 1 < source.CurrentLength())
                {
                    // Positive two-byte form: lead 247 with next 0 gives 108; lead 250 with next
                    // 255 gives 3*256+255+108 = 1131.
                    return (b - 247) * 256 + source[++position] + 108;
                }
            }
            else if (b <= 254)
            {
                if (position + 1 < source.CurrentLength())
                {
                    // Negative mirror: lead 251 with next 0 gives -108; lead 254 with next 255
                    // gives -1131.
                    return -((b - 251) * 256) - source[++position] - 108;
                }
            }
            else if (b == byte.MaxValue && position + 4 < source.CurrentLength())
            {
                int num = source[++position];
                int num2 = source[++position];
                int num3 = source[++position];
                int num4 = source[++position];
                // A leading 255 here is read as a full big-endian 32-bit integer; GetScale reads
                // the same four bytes as fixed point.
                return (num << 24) | (num2 << 16) | (num3 << 8) | num4;
            }
        }
        return 0;
    }

    /// <summary>
    /// Only a leading 255 with four following bytes is decoded; anything else returns 0.0 without
    /// moving position.
    /// </summary>
    public override double GetScale()
    {
        byte b = source[position];
        if (b == byte.MaxValue && position + 4 < source.CurrentLength())
        {
            int num = source[++position];
            int num2 = source[++position];
            int num3 = source[++position];
            int num4 = source[++position];
            // The high 16 bits are the signed integer part, and the low 16 bits are the unsigned
            // fraction over 65536.
            Int16 num5 = (short)((num << 8) | num2);
            int num6 = (num3 << 8) | num4;
            // Bytes 00 01 80 00 give 1 + 32768/65536 = 1.5; bytes FF FF 80 00 give -1 + 0.5 =
            // -0.5.
            return (double)(num5 + (num6 / 65536.0));
        }
        return 0.0;
    }

    public override string GetLabel()
    {
        byte b = source[position];
        // Bytes above 31 are operands, not operators, so asking for a name there throws.
        if (b > 31)
        {
            throw new DecodeException2(StringDecoder2.GetString(1580571713));
        }
        switch (b)
        {
            case 1:
                return StringDecoder2.GetString(1580569396);
            case 3:
                return StringDecoder2.GetString(1580569564);
            case 4:
                return StringDecoder2.GetString(1580569572);
            case 5:
                return StringDecoder2.GetString(1580569502);
            case 6:
                return StringDecoder2.GetString(1580569506);
            case 7:
                return StringDecoder2.GetString(1580569594);
            case 8:
                return StringDecoder2.GetString(1580569194);
            case 10:
                return StringDecoder2.GetString(1580569290);
            case 11:
                return StringDecoder2.GetString(1580569337);
            case 14:
                return StringDecoder2.GetString(1580569172);
            case 18:
                return StringDecoder2.GetString(1580569520);
            case 19:
                return StringDecoder2.GetString(1580569307);
            case 20:
                return StringDecoder2.GetString(1580569320);
            case 21:
                return StringDecoder2.GetString(1580569516);
            case 22:
                return StringDecoder2.GetString(1580569158);
            case 23:
                return StringDecoder2.GetString(1580569480);
            case 24:
                return StringDecoder2.GetString(1580569253);
            case 25:
                return StringDecoder2.GetString(1580569268);
            case 26:
                return StringDecoder2.GetString(1580569210);
            case 27:
                return StringDecoder2.GetString(1580569114);
            case 29:
                return StringDecoder2.GetString(1580569146);
            case 30:
                return StringDecoder2.GetString(1580569098);
            case 31:
                return StringDecoder2.GetString(1580569130);
            // 12 is an escape: the operator is the following byte, and position advances onto it.
            // Without a following byte, it falls to the default name.
            case 12:
                if (position + 1 < source.CurrentLength())
                {
                    position++;
                    int num = source[position];
                    switch (num)
                    {
                        case 22:
                            return StringDecoder2.GetString(1580569228);
                        case 23:
                            return StringDecoder2.GetString(1580569219);
                        case 36:
                            return StringDecoder2.GetString(1580569238);
                        case 34:
                            return StringDecoder2.GetString(1580569544);
                        case 37:
                            return StringDecoder2.GetString(1580569552);
                        case 3:
                            return StringDecoder2.GetString(1580571975);
                        case 4:
                            return StringDecoder2.GetString(1580631674);
                        case 5:
                            return StringDecoder2.GetString(1580571987);
                        case 27:
                            return StringDecoder2.GetString(1580571933);
                        case 26:
                            return StringDecoder2.GetString(1580571939);
                        case 12:
                            return StringDecoder2.GetString(1580719891);
                        case 24:
                            return StringDecoder2.GetString(1580662557);
                        case 11:
                            return StringDecoder2.GetString(1580666349);
                        case 10:
                            return StringDecoder2.GetString(1580571993);
                        case 9:
                            return StringDecoder2.GetString(1580572017);
                        case 28:
                            return StringDecoder2.GetString(1580571956);
                        case 14:
                            return StringDecoder2.GetString(1580571915);
                        case 15:
                            return StringDecoder2.GetString(1580571927);
                        case 18:
                            return StringDecoder2.GetString(1580571950);
                        case 20:
                            return StringDecoder2.GetString(1580572005);
                        case 21:
                            return StringDecoder2.GetString(1580572031);
                        case 30:
                            return StringDecoder2.GetString(1580572105);
                        case 35:
                            return StringDecoder2.GetString(1580572098);
                        case 29:
                            return StringDecoder2.GetString(1580710985);
                    }
                }
                break;
        }
        // Every operator byte with no case, including unknown escape codes, gets this one fallback
        // name.
        return StringDecoder2.GetString(1580571766);
    }
}
