/// <summary>
/// Reads a table from the binary stream in Perform. Its sizes come from two other steps found
/// through Lookup: a font header's DataSize gives the number of paired entries, and a record
/// header's EntryCount gives the total entry count, with the remainder read as plain 16-bit values.
/// ToString renders both parts, starting a new row every 8 pairs and every 16 extras.
/// </summary>
internal sealed class ArrayTable : ScriptStep
{
	public int[] values;

	public short[] codes;

	public short[] extras;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1580594245);
	}

	public override void Perform()
	{
		int num = ((FontHeader)Lookup(StringDecoder2.GetString(1580594608))).DataSize;
		int num2 = ((RecordHeader9)Lookup(StringDecoder2.GetString(1580594270))).EntryCount;
		// A negative DataSize, or an EntryCount smaller than it, is rejected, so the extras length
		// num2 - num is never negative; for example, 10 and 14 give 10 pairs and 4 extras.
		if (num < 0 || num2 < num)
		{
			throw new System.IO.InvalidDataException("Table entry counts are out of range.");
		}
		values = new int[num];
		codes = new short[num];
		for (int i = 0; i < num; i++)
		{
			// The two reads alternate in the stream, a 32-bit value followed at once by its 16-bit
			// code, so each pair takes 6 bytes and the order of these reads must stay as it is.
			values[i] = BinaryReader2.ReadInt32();
			codes[i] = BinaryReader2.ReadInt16();
		}
		extras = BinaryReader2.ReadInt16Array(num2 - num);
	}

	public override string ToString()
	{
		string text = base.ToString() + StringDecoder2.GetString(1580211085) + values.Length.ToString() + StringDecoder2.GetString(1580211102);
		for (int i = 0; i < values.Length; i++)
		{
			if ((i & 0x7) == 0)
			{
				text += StringDecoder2.GetString(1580264646);
			}
			text = text + StringDecoder2.GetString(1580704169) + values[i].ToString() + StringDecoder2.GetString(1580709144) + codes[i].ToString() + StringDecoder2.GetString(1580210043);
		}
		text += StringDecoder2.GetString(1580211090);
		text = text + StringDecoder2.GetString(1580211111) + extras.Length.ToString() + StringDecoder2.GetString(1580211102);
		for (int i = 0; i < extras.Length; i++)
		{
			if ((i & 0xF) == 0)
			{
				text += StringDecoder2.GetString(1580264646);
			}
			text = text + extras[i].ToString() + StringDecoder2.GetString(1580706615);
		}
		return text + StringDecoder2.GetString(1580211090);
	}
}
