/// <summary>
/// Expands coded entries into big-endian 16-bit values, evft giving the count. Each code byte
/// selects a literal below 238, a positive or negative offset in steps of 238, or an evfu read. A
/// running sum is stored.
/// </summary>
internal sealed class DeltaDecoder
{
	public static byte[] Decode(byte[] data)
	{
		BigEndianReader reader = new BigEndianReader(data);
		byte[] result = new byte[reader.evft() * 2];
		short previous = 0;
		for (int i = 0; i < result.Length; i += 2)
		{
			byte code = reader.evfv();
			short value;
			if (code < 238)
			{
				value = code;
			}
			else if (code >= 248 && code <= 255)
			{
				value = reader.evfv();
				// Example: code 248 followed by 10 gives 10 + 1 * 238 = 248.
				value = (short)(value + (code - 248 + 1) * 238);
			}
			else if (code >= 239 && code <= 247)
			{
				value = reader.evfv();
				value = (short)(-(value + (code - 239) * 238));
			}
			else
			{
				value = reader.evfu();
			}
			value = (short)(value + previous);
			previous = value;
			result[i] = (byte)(value >> 8);
			result[i + 1] = (byte)value;
		}
		return result;
	}
}
