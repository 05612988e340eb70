/// <summary>
/// Writes numbers and their operators to the shared output in the compact CFF-style operand
/// encoding: integers take the shortest 1-, 2-, 3- or 5-byte form, and reals become byte 30
/// followed by packed nibbles. Every public Write method emits all its operands before calling
/// WriteOperator, which adds the escape byte 12 for two-byte operators. Array forms encode each
/// element in order, and delta forms encode the first element and then the successive differences.
/// </summary>
internal abstract class CharStringWriter2
{
    protected StreamWrapper output;

    public CharStringWriter2(StreamWrapper output)
    {
        this.output = output;
    }

    public void WriteInteger(long value, byte op, bool escape)
    {
        EmitInteger(value);
        WriteOperator(op, escape);
    }

    public void WriteReal(double value, byte op, bool escape)
    {
        EmitReal(value);
        WriteOperator(op, escape);
    }

    public void WriteArray(int[] values, byte op, bool escape)
    {
        foreach (int value in values)
        {
            EmitInteger(value);
        }
        WriteOperator(op, escape);
    }

    public void WriteArray(double[] values, byte op, bool escape)
    {
        foreach (double value in values)
        {
            EmitReal(value);
        }
        WriteOperator(op, escape);
    }

    public void WriteDeltaArray(int[] values, byte op, bool escape)
    {
        // Needs at least one element, since values[0] is read without a check; [10, 15, 12] is
        // written as 10, 5, -3, so small steps get short encodings.
        int previous = values[0];
        EmitInteger(previous);
        for (int i = 1; i < values.Length; i++)
        {
            int current = values[i];
            EmitInteger(current - previous);
            previous = current;
        }
        WriteOperator(op, escape);
    }

    public void WriteDeltaArray(double[] values, byte op, bool escape)
    {
        double previous = values[0];
        EmitReal(previous);
        for (int i = 1; i < values.Length; i++)
        {
            double current = values[i];
            EmitReal(current - previous);
            previous = current;
        }
        WriteOperator(op, escape);
    }

    public void WriteBool(bool value, byte op, bool escape)
    {
        WriteInteger(value ? 1 : 0, op, escape);
    }

    /// <summary>
    /// Goes through the general integer encoder, so the value takes its shortest form, not a fixed
    /// two bytes.
    /// </summary>
    public void WriteShort(ushort value, byte op, bool escape)
    {
        WriteInteger(value, op, escape);
    }

    public void WriteShort(int value, byte op, bool escape)
    {
        WriteInteger(value, op, escape);
    }

    protected void WriteOperator(byte op, bool escape)
    {
        if (escape)
        {
            output.WriteUInt8(12);
        }
        output.WriteUInt8(op);
    }

    protected byte[] EncodeInteger(long value)
    {
        byte[] result = null;
        // Bounds are exclusive. This branch takes -1131..-108; then -107..107 takes one byte (100
        // becomes 239), 108..1131 takes two, the rest of the 16-bit range goes behind prefix 28,
        // and anything else takes five bytes.
        if (value > -1132L && value < -107L)
        {
            result = new byte[2];
            EncodeNegativeTwoByte((int)value, out result[0], out result[1]);
        }
        else if (value > -108L && value < 108L)
        {
            result = new byte[1];
            result[0] = (byte)(value + 139L);
        }
        else if (value > 107L && value < 1132L)
        {
            result = new byte[2];
            EncodePositiveTwoByte((int)value, out result[0], out result[1]);
        }
        else if ((value > -32769L && value < -1131L) || (value > 1131L && value < 32768L))
        {
            result = new byte[3];
            result[0] = 28;
            // High byte first: 2000 gives 28, 0x07, 0xD0.
            EncodeInt16((int)value, out result[1], out result[2]);
        }
        else
        {
            result = PdfUtils.ToFiveByteArray((int)value);
        }
        return result;
    }

    private byte[] EncodeReal(double value, out int length)
    {
        byte[] result = null;
        length = 0;
        // Zero is written as 30, 0x0F: a 0 nibble followed by the end nibble 15.
        if (value == 0d)
        {
            length = 2;
            result = new byte[length];
            result[0] = 30;
            result[1] = 15;
            return result;
        }

        string text = value.ToString(StringDecoder2.GetString(1580565802));
        int textLength = text.Length;
        // Each character yields at most one nibble, so textLength/2+2 bytes fit the prefix, the
        // nibbles and the end marker.
        int size = textLength / 2 + 2;
        int lastIndex = 0;
        result = new byte[size];
        result[0] = 30;
        char[] chars = text.ToCharArray();
        // Nibble slots count from 1. Odd slots wait in high, even slots complete byte
        // nibbleIndex/2, and characters that give -1 take no slot.
        int nibbleIndex = 1;
        byte high = 0;
        for (int i = 0; i < textLength; i++)
        {
            sbyte nibble = ToNibble(chars, textLength, ref i);
            if (nibble != -1)
            {
                if (nibbleIndex % 2 == 1)
                {
                    high = (byte)nibble;
                }
                else
                {
                    result[nibbleIndex / 2] = (byte)(high << 4 | (byte)nibble);
                }
                nibbleIndex++;
            }
        }
        // An odd index here means an even nibble count, so a full 0xFF end byte follows; otherwise
        // the waiting nibble is paired with 15. Text like "-2.5" gives 30, 0xE2, 0xA5, 0xFF and a
        // length of 4.
        if (nibbleIndex % 2 == 1)
        {
            lastIndex = nibbleIndex / 2 + 1;
            result[lastIndex] = 255;
        }
        else
        {
            lastIndex = nibbleIndex / 2;
            result[lastIndex] = (byte)(high << 4 | 15);
        }
        length = lastIndex + 1;
        return result;
    }

    protected void EmitInteger(long value)
    {
        byte[] bytes = EncodeInteger(value);
        output.WriteBytes(bytes);
    }

    private void EmitReal(double value)
    {
        int length;
        byte[] bytes = EncodeReal(value, out length);
        output.WriteByteRange(bytes, 0, length);
    }

    private void EncodePositiveTwoByte(int value, out byte first, out byte second)
    {
        if (value > 107 && value < 364)
        {
            first = 247;
        }
        else if (value > 363 && value < 620)
        {
            first = 248;
        }
        else if (value > 619 && value < 876)
        {
            first = 249;
        }
        else
        {
            first = 250;
        }
        // Each first byte covers 256 values upward from 108: 1000 gets 250, and second = 1000 -
        // 108 - 3*256 = 124.
        second = (byte)(value - 108 - (first - 247) * 256);
    }

    private void EncodeNegativeTwoByte(int value, out byte first, out byte second)
    {
        if (value < -107 && value > -364)
        {
            first = 251;
        }
        else if (value < -363 && value > -620)
        {
            first = 252;
        }
        else if (value < -619 && value > -876)
        {
            first = 253;
        }
        else
        {
            first = 254;
        }
        // Mirror of the positive form: -1000 gets 254, and second = -3*256 - 108 + 1000 = 124.
        second = (byte)(-(first - 251) * 256 - 108 - value);
    }

    private void EncodeInt16(int value, out byte high, out byte low)
    {
        low = (byte)value;
        high = (byte)(value >> 8 & 255);
    }

    protected void EncodeInt32(int value, out byte b0, out byte b1, out byte b2, out byte b3)
    {
        b3 = (byte)value;
        b2 = (byte)(value >> 8 & 255);
        b1 = (byte)(value >> 16 & 255);
        b0 = (byte)(value >> 24 & 255);
    }

    private sbyte ToNibble(char[] chars, int length, ref int index)
    {
        char ch = chars[index];
        // Digits map to 0..9, and both ',' and '.' map to 10, so either decimal separator is
        // accepted.
        if (ch > '/' && ch < ':')
        {
            return (sbyte)(ch - 48);
        }
        if (ch == ',' || ch == '.')
        {
            return 10;
        }
        // 'E' is read together with the next character, and index is left on that character for
        // the caller's loop: 'E+' gives 11, 'E-' gives 12, and anything else gives -1.
        if (ch == 'E')
        {
            if (index + 1 == length)
            {
                return -1;
            }
            index = index + 1;
            if (chars[index] == '+')
            {
                return 11;
            }
            if (chars[index] == '-')
            {
                return 12;
            }
            return -1;
        }
        if (ch == '-')
        {
            return 14;
        }
        return -1;
    }
}
