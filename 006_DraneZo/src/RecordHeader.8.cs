/// <summary>
/// Parses a header whose first byte must be 3, followed by three 24-bit big-endian fields: Count,
/// Start and End. It throws InvalidOperationException when Start exceeds End or End exceeds the
/// array length.
/// </summary>
internal sealed class RecordHeader
{
	public byte Type;

	public int Count;

	public int Start;

	public int End;

	public RecordHeader(byte[] data)
	{
		Type = data[0];
		if (Type != 3)
		{
			throw new System.InvalidOperationException(StringTable2.GetString2(2122159103));
		}
		// Example: bytes 0x00 0x01 0x02 give (0 << 16) | (1 << 8) | 2 = 258.
		Count = (data[1] << 16) | (data[2] << 8) | data[3];
		Start = (data[4] << 16) | (data[5] << 8) | data[6];
		End = (data[7] << 16) | (data[8] << 8) | data[9];
		if (Start > End)
		{
			throw new System.InvalidOperationException(StringTable2.GetString2(2122158647));
		}
		if (End > data.Length)
		{
			throw new System.InvalidOperationException(StringTable2.GetString2(2122158672));
		}
	}
}
