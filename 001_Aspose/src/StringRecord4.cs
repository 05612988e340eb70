/*
 * A tag-442 record whose WriteString stores a two-byte character count, then a flag byte set to 1
 * when the encoded length differs from the character count, then the encoded bytes.
 */
using System;

internal sealed class StringRecord4 : TaggedBlock
{
	internal StringRecord4()
	{
		SetTag(442);
	}

	internal void WriteString(string text)
	{
		byte[] bytes = StringCodec.acha(text);
		// Size is the encoded length plus 3, so null bytes give a 3-byte block that stays zero.
		SetSize((short)((((bytes == null) ? 0 : bytes.Length) + 3) % 65536));
		Data = new byte[GetSize()];
		if (bytes != null)
		{
			Array.Copy(BitConverter.GetBytes(text.Length), Data, 2);
			if (bytes.Length != text.Length)
			{
				Data[2] = 1;
			}
			Array.Copy(bytes, 0, Data, 3, GetSize() - 3);
		}
	}
}
