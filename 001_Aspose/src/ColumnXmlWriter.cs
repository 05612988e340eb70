/*
 * Builds the payload of a record typed 349 from one NameEntry2: its number, a flag byte, a kind
 * code and its text.
 */
using System;

#pragma warning disable 1591 // remove XML header warning
internal sealed class ColumnXmlWriter : RecordBase
{
	internal ColumnXmlWriter(NameEntry2 c)
	{
		RecordType2 = 349;
		// 12 fixed bytes come before the text; e.g. a 3-character text gives 16 + 6 = 22 bytes.
		int num = 16 + c.GetText().Length * 2;
		Payload = new byte[num];
		int destinationIndex = 0;
		Array.Copy(BitConverter.GetBytes(c.GetNumber()), 0, Payload, destinationIndex, 4);
		destinationIndex += 4;
		if (c.IsFlagged)
		{
			Payload[destinationIndex] = 2;
		}
		destinationIndex += 4;
		Payload[destinationIndex] = (byte)AlignmentCode.ToCode(c.GetKind());
		destinationIndex += 4;
		BinaryRecordCodec.WriteEmptyableString(Payload, destinationIndex, c.GetText());
	}
}
#pragma warning restore 1591 // restore XML header warning
