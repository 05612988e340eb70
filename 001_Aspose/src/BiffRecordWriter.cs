/*
 * Fills a tagged block with one of several fixed binary records. Each writer sets the size first
 * and then replaces Data with an array of exactly that size. Most records are constant byte tables
 * chosen by kind and a variant flag. Only the font record is built from input: it places the font
 * name as UTF-16 after a 24-byte header.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class BiffRecordWriter : TaggedBlock
{
	internal BiffRecordWriter()
	{
		// Every record this class builds carries this one tag; the writers change only the size
		// and Data.
		SetTag((short)2129);
	}

	internal void WriteDefaultRecord()
	{
		SetSize(10);
		Data = new byte[10] { 81, 8, 0, 0, 38, 16, 2, 0, 9, 0 };
	}

	[BoolFlag(true)]
	internal void WriteFontRecord(Font font)
	{
		// Size is 24 header bytes plus the name's UTF-16 byte count. A 5-character name gives 10
		// bytes, so the size is 34 and Data[6..7] holds 26.
		byte[] bytes = Encoding.Unicode.GetBytes(font.Name);
		SetSize((short)(24 + bytes.Length));
		Data = new byte[GetSize()];
		Data[0] = 81;
		Data[1] = 8;
		Data[4] = 49;
		// Stores size minus 8 as a 16-bit value, using BitConverter's platform byte order.
		Array.Copy(BitConverter.GetBytes((short)(GetSize() - 8)), 0, Data, 6, 2);
		Data[8] = 200;
		Data[10] = 1;
		Data[12] = byte.MaxValue;
		Data[13] = 127;
		Data[14] = 188;
		Data[15] = 2;
		Data[19] = 2;
		// Holds the character count rather than the byte count; the byte cast keeps only the low 8
		// bits of the length.
		Data[22] = (byte)font.Name.Length;
		Data[23] = 1;
		Array.Copy(bytes, 0, Data, 24, bytes.Length);
	}

	internal void WriteRecord(int kind, bool variant)
	{
		// Kinds not listed here leave the size and Data unchanged, and variant matters only for
		// kinds 1 and 3.
		switch (kind)
		{
		case 1:
			SetSize(40);
			if (variant)
			{
				Data = new byte[40]
				{
					81, 8, 0, 0, 37, 16, 32, 0, 2, 2,
					1, 0, 0, 0, 0, 0, 63, 0, 0, 0,
					235, 1, 0, 0, 120, 0, 0, 0, 3, 2,
					0, 0, 145, 4, 77, 0, 128, 22, 254, 0
				};
			}
			else
			{
				Data = new byte[40]
				{
					81, 8, 0, 0, 37, 16, 32, 0, 2, 2,
					1, 0, 0, 0, 0, 0, 214, 255, 255, 255,
					185, 255, 255, 255, 0, 0, 0, 0, 0, 0,
					0, 0, 209, 0, 77, 0, 128, 22, 0, 0
				};
			}
			break;
		case 2:
			SetSize(8);
			Data = new byte[8] { 81, 8, 0, 0, 51, 16, 0, 0 };
			break;
		case 3:
			SetSize(28);
			Data = new byte[28];
			Data[0] = 81;
			Data[1] = 8;
			Data[4] = 79;
			Data[5] = 16;
			Data[6] = 20;
			Data[8] = 2;
			Data[10] = 2;
			if (variant)
			{
				Data[20] = 19;
				Data[24] = 20;
			}
			break;
		case 4:
			SetSize(16);
			Data = new byte[16];
			Data[0] = 81;
			Data[1] = 8;
			Data[4] = 81;
			Data[5] = 16;
			Data[6] = 8;
			Data[9] = 1;
			break;
		case 5:
			SetSize(14);
			Data = new byte[14];
			Data[0] = 81;
			Data[1] = 8;
			Data[4] = 39;
			Data[5] = 16;
			Data[6] = 6;
			Data[8] = 12;
			break;
		case 6:
			SetSize(8);
			Data = new byte[8];
			Data[0] = 81;
			Data[1] = 8;
			Data[4] = 52;
			Data[5] = 16;
			break;
		case 10:
			SetSize(28);
			Data = new byte[28]
			{
				81, 8, 0, 0, 49, 0, 20, 0, 200, 0,
				1, 0, 255, 127, 188, 2, 0, 0, 0, 0,
				134, 0, 2, 1, 139, 91, 83, 79
			};
			break;
		case 11:
			SetSize(18);
			Data = new byte[18]
			{
				81, 8, 0, 0, 96, 16, 10, 0, 249, 36,
				5, 10, 200, 0, 1, 0, 5, 0
			};
			break;
		}
	}
}
