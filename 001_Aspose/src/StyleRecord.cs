/*
 * Builds a tagged block whose Data is either a 4-byte preset or a variable-length record that
 * holds a UTF-16 name. Each setter replaces Data entirely, so the last call wins. The constructor
 * fixes the tag and a size of 4, and only SetStringValue changes the size.
 */
using System;
using System.Text;

internal sealed class StyleRecord : TaggedBlock
{
	internal StyleRecord()
	{
		SetTag(659);
		SetSize(4);
	}

	internal void SetPaletteIndex(int c)
	{
		// Any value outside 1 to 5, including 0 and negatives, falls through to the default
		// preset.
		switch (c)
		{
		case 1:
			Data = new byte[4] { 0, 128, 0, byte.MaxValue };
			break;
		case 2:
			Data = new byte[4] { 17, 128, 4, byte.MaxValue };
			break;
		case 3:
			Data = new byte[4] { 18, 128, 7, byte.MaxValue };
			break;
		case 4:
			Data = new byte[4] { 19, 128, 3, byte.MaxValue };
			break;
		case 5:
			Data = new byte[4] { 20, 128, 6, byte.MaxValue };
			break;
		default:
			Data = new byte[4] { 16, 128, 5, byte.MaxValue };
			break;
		}
	}

	internal void SetByteValue(ushort c, byte e)
	{
		Data = new byte[4] { 16, 128, 5, byte.MaxValue };
		// Bit 15 is set before the copy, so bytes 0 and 1 receive c with its top bit on, in the
		// machine's byte order. For example, c = 5 becomes 0x8005. Byte 2 then takes e, and byte 3
		// keeps the preset's 0xFF.
		c = (ushort)(c | 0x8000u);
		Array.Copy(BitConverter.GetBytes(c), 0, Data, 0, 2);
		Data[2] = e;
	}

	internal void SetStringValue(ushort c, string e)
	{
		bool builtIn = true;
		if (e == StringTable.xjd(-301362751))
		{
			Data = new byte[4] { 0, 128, 0, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301088837))
		{
			Data = new byte[4] { 19, 128, 3, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301088841))
		{
			Data = new byte[4] { 17, 128, 4, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301338975))
		{
			Data = new byte[4] { 16, 128, 5, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301088864))
		{
			Data = new byte[4] { 20, 128, 6, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301088880))
		{
			Data = new byte[4] { 18, 128, 7, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301244291))
		{
			Data = new byte[4] { 21, 128, 8, byte.MaxValue };
		}
		else if (e == StringTable.xjd(-301088891))
		{
			Data = new byte[4] { 22, 128, 9, byte.MaxValue };
		}
		else
		{
			// For any other name the block size becomes the UTF-16 byte length plus 5. Bytes 2 and
			// 3 take the character count, byte 4 is 1, and the text starts at byte 5. For example,
			// "Ab" gives 4 text bytes and a size of 9.
			builtIn = false;
			byte[] bytes = Encoding.Unicode.GetBytes(e);
			SetSize((short)(bytes.Length + 5));
			Data = new byte[GetSize()];
			Array.Copy(BitConverter.GetBytes((ushort)e.Length), 0, Data, 2, 2);
			Data[4] = 1;
			Array.Copy(bytes, 0, Data, 5, bytes.Length);
		}
		// Only the preset names get bit 15 of c set; a custom name stores c unchanged.
		if (builtIn)
		{
			c = (ushort)(c | 0x8000u);
		}
		// Writes c into Data[0] and Data[1] for both the preset and the custom layout.
		Array.Copy(BitConverter.GetBytes(c), Data, 2);
	}
}
