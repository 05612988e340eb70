/// <summary>
/// Reads and writes offsets stored in byte arrays, either as plain values or, when a flag bit is
/// set, as values relative to a base that wrap around the field's range.
/// </summary>
internal sealed class CellReferenceReader
{
    internal static int ReadOffset(byte[] data,int offset, int baseValue, byte flags)
	{
		
		if((flags & 128) == 0)
		{
			return System.BitConverter.ToUInt16(data, offset);
		}
		// Relative mode adds the signed value to baseValue and wraps past 65535: a base of 65530
		// with a stored 10 gives 65540, then 4.
		int result = System.BitConverter.ToInt16(data, offset) + baseValue;
		if(result > 65535)
		{
			result -= 65535;
			result--;
		}
		return result;
	}
    
	internal static int ReadSmallOffset(byte[] data, int offset, int baseValue, byte flags)
	{
		if((flags & 64) == 0)
		{
			return data[offset] & 255;
		}
		int result = (data[offset] & 255) + baseValue;
		if(result > 255)
		{
			result -= 255;
			result--;
		}
		return result;
	}

    internal static void WriteOffset(byte[] data, int offset, int value, int baseValue, byte flags)
    {
        if ((flags & 64) != 0)
        {
            if (value > baseValue)
            {
                data[offset] = (byte)(value - baseValue);
            }
            else
            {
                // A backward step is stored as value minus base plus 256: value 3 with base 5
                // writes 254, which ReadSmallOffset turns back into 3.
                data[offset] = (byte)(255 - baseValue + value + 1);
            }
        }
        else
        {
            data[offset] = (byte)value;
        }
    }
}
