/*
 * Builds a type 386 record: a 4-byte id, then the text, sized at 2 bytes per char plus 4.
 */
using System;

internal sealed class StringRecord10 : RecordBase
{
	internal StringRecord10(int id, string text)
	{
		syh = 386;
		int size = 4;
		size += text.Length * 2 + 4;
		syg = new byte[size];
		Array.Copy(BitConverter.GetBytes(id), 0, syg, 0, 4);
		int offset = 4;
		offset = BinaryRecordCodec.WriteNullableString(syg, offset, text);
	}
}
