/*
 * Encodes a TableStyle as a record with tag 2191 (bytes 143, 8). Byte 12 holds flag bits 2 and 4,
 * bytes 14–17 the element count, bytes 18–19 the name length, and the UTF-16 name starts at byte
 * 20. The size is 20 plus 2 bytes per name character.
 */
using System;
using System.Text;
using Aspose.Cells.Tables;

internal sealed class TableStyleRecord2 : TaggedBlock
{
	internal TableStyleRecord2(TableStyle style)
	{
		SetTag(2191);
		SetSize(20);
		if (style.Name != null)
		{
			SetSize((short)(GetSize() + (short)(style.Name.Length * 2)));
		}
		Data = new byte[GetSize()];
		Data[0] = 143;
		Data[1] = 8;
		byte flags = 0;
		if (style.cigl())
		{
			flags = (byte)(flags | 2u);
		}
		if (style.cigm())
		{
			flags = (byte)(flags | 4u);
		}
		Data[12] = flags;
		Array.Copy(BitConverter.GetBytes(style.TableStyleElements.Count), 0, Data, 14, 4);
		int offset = 20;
		if (style.Name != null)
		{
			Array.Copy(BitConverter.GetBytes(style.Name.Length), 0, Data, 18, 2);
			byte[] bytes = Encoding.Unicode.GetBytes(style.Name);
			Array.Copy(bytes, 0, Data, offset, bytes.Length);
		}
	}
}
