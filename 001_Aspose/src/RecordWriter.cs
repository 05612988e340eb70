/*
 * Holds a 12-byte record tagged 2134. FillRecord stores c's low 16 bits at offset 4 and picks byte
 * 8 from e.
 */
using System;

internal sealed class RecordWriter : TaggedBlock
{
	internal RecordWriter()
	{
		SetTag(2134);
		SetSize(12);
		Data = new Byte[12];
	}

	internal void FillRecord(Int32 c, Boolean e)
	{
		Data[0] = 86;
		Data[1] = 8;
		Array.Copy(BitConverter.GetBytes((UInt16)c), 0, Data, 4, 2);
		Data[6] = 2;
		if (e)
		{
			Data[8] = 249;
		}
		else
		{
			Data[8] = 248;
		}
		Data[9] = 131;
	}
}
