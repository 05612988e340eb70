/// <summary>
/// Builds a 10-byte block tagged 638. Row, column and format index take two bytes each in
/// BitConverter order, and EncodeRk packs the number into the last four bytes. The set methods
/// return false when EncodeRk finds no four-byte form; Data then holds the header with zero value
/// bytes, because every false path returns before those bytes are written.
/// </summary>
internal sealed class RkNumberRecord : TaggedBlock
{
    internal RkNumberRecord()
    {
        SetTag(638);
        SetSize(10);
    }
    internal bool SetIntValue(ushort row, ushort column, ushort formatIndex, int value)
    {
        Data = new byte[10];
        Data[0] = System.BitConverter.GetBytes(row)[0];
        Data[1] = System.BitConverter.GetBytes(row)[1];
        Data[2] = System.BitConverter.GetBytes(column)[0];
        Data[3] = System.BitConverter.GetBytes(column)[1];
        Data[4] = System.BitConverter.GetBytes(formatIndex)[0];
        Data[5] = System.BitConverter.GetBytes(formatIndex)[1];
        return EncodeRk((double)value);
    }
    internal bool SetDoubleValue(ushort row, ushort column, ushort formatIndex, double value)
    {
        Data = new byte[10];
        Data[0] = System.BitConverter.GetBytes(row)[0];
        Data[1] = System.BitConverter.GetBytes(row)[1];
        Data[2] = System.BitConverter.GetBytes(column)[0];
        Data[3] = System.BitConverter.GetBytes(column)[1];
        Data[4] = System.BitConverter.GetBytes(formatIndex)[0];
        Data[5] = System.BitConverter.GetBytes(formatIndex)[1];
        return EncodeRk(value);
    }
    private bool EncodeRk(double value)
    {
        try
        {
            byte[] bytes = System.BitConverter.GetBytes(value);
            // Case 1: a double whose low four bytes are zero and whose byte 4 has its two lowest
            // bits clear is kept as its upper four bytes, with flag bits 00. On a little-endian
            // machine 1.5 (0x3FF8000000000000) is stored as 00 00 F8 3F.
            if ((bytes[4] & 3) == 0 && bytes[0] == 0 && bytes[1] == 0 && bytes[2] == 0 && bytes[3] == 0)
            {
                Data[6] = bytes[4];
                Data[7] = bytes[5];
                Data[8] = bytes[6];
                Data[9] = bytes[7];
            }
            else if (System.Math.Abs(value - (int)value) < double.Epsilon && System.Math.Abs((int)value) < 536870911)
            {
                int shifted = (int)value * 4;
                // The low byte of value*4 has its two lowest bits clear, so adding 2 sets the flag
                // without a carry. For example, 123456789 misses case 1 and becomes 493827156 with
                // flag 2.
                Data[6] = (byte)(System.BitConverter.GetBytes(shifted)[0] + 2);
                Data[7] = System.BitConverter.GetBytes(shifted)[1];
                Data[8] = System.BitConverter.GetBytes(shifted)[2];
                Data[9] = System.BitConverter.GetBytes(shifted)[3];
            }
            else
            {
                // These bounds are about double.MaxValue divided by 100, so value*100 below stays
                // finite.
                if (value > 1.7976931348623156e+306 || value < -1.7976931348623156e+306)
                {
                    return false;
                }
                bytes = System.BitConverter.GetBytes(value * 100d);
                if ((bytes[4] & 3) == 0 && bytes[0] == 0 && bytes[1] == 0 && bytes[2] == 0 && bytes[3] == 0)
                {
                    // Same as case 1 but applied to value*100, marked with flag 1.
                    Data[6] = (byte)(bytes[4] + 1);
                    Data[7] = bytes[5];
                    Data[8] = bytes[6];
                    Data[9] = bytes[7];
                }
                else
                {
                    double scaled = value * 100d;
                    if (System.Math.Abs(scaled - (int)scaled) < double.Epsilon && System.Math.Abs((int)scaled) < 536870911)
                    {
                        // The value is an exact integer after multiplying by 100, so it is stored
                        // as four times that integer with both flag bits set (3).
                        Data[6] = (byte)(System.BitConverter.GetBytes((int)scaled * 4)[0] + 3);
                        Data[7] = System.BitConverter.GetBytes((int)scaled * 4)[1];
                        Data[8] = System.BitConverter.GetBytes((int)scaled * 4)[2];
                        Data[9] = System.BitConverter.GetBytes((int)scaled * 4)[3];
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
