/*
 * Decodes a compact style record into a Style and returns the mapped font index. Also reads shared
 * strings and copies header and data bytes from lpz at the running offset lpx.
 */
using Aspose.Cells;


internal class XfStyleConverterBase : CellStyleReader
{
	internal XfStyleConverterBase(Workbook workbook, LoadOptions options, int version) : base(workbook, options, version)
	{
	}

	internal override int ReadStyleRecord(Style style, byte[] record)
	{
		int fontIndex = (int)record[0];
		fontIndex = bwxj(style, fontIndex);
		ushort formatIndex = record[1];
		bwxk(style, (int)formatIndex);
		// In byte 2, mask 1 sets locked and mask 2 sets formula hidden. Mask 8 passes true to
		// chza, and a clear mask 4 passes true to chyq.
		style.IsLocked = ((record[2] & 1) != 0);
		style.IsFormulaHidden = ((record[2] & 2) != 0);
		if ((record[2] & 8) != 0)
		{
			style.chza(true);
		}
		style.chyq((record[2] & 4) == 0);
		// Byte 4 bits 0-2 and 4-5 go into chyk bits 0-2 and 3-4. bwwj records whether either
		// alignment or wrapping departs from its default.
		int bits = (int)(record[4] & 7);
		bwwj = false;
		style.chyk = 0;
		style.chyk |= (byte)bits;
		if (style.HorizontalAlignment != TextAlignmentType.General)
		{
			style.chyq(StyleModifyFlag.HorizontalAlignment);
			bwwj = true;
		}
		bits = (int)((record[4] & 48) >> 4);
		int alignmentBits = style.chyk;
		style.chyk = (byte)(alignmentBits | (byte)(bits << 3));
		if (style.VerticalAlignment != TextAlignmentType.Bottom)
		{
			style.chyq(StyleModifyFlag.VerticalAlignment);
			bwwj = true;
		}
		bits = (int)(record[4] & 8);
		if (bits == 0)
		{
			style.IsTextWrapped = false;
		}
		else
		{
			style.IsTextWrapped = true;
			bwwj = true;
		}
		if (!style.chyx())
		{
			style.chyb = 4095;
		}
		else
		{
			if ((int)record[5] == 255)
			{
				bits = (int)(record[4] & 240);
				if (bits == 240)
				{
					style.chyb = 0;
				}
				else
				{
					// This is the high nibble of byte 4 plus byte 5 times 16, so 0x30 and 2 give 3
					// + 32 = 35. Byte 5 of 255 with nibble 15 gives 0 instead.
					style.chyb = (int)((record[4] & 240) >> 4) + ((int)record[5] << 4);
				}
			}
			else
			{
				style.chyb = (int)((record[4] & 240) >> 4) + ((int)record[5] << 4);
			}
		}
		this.ReadFill(style, record, 6);
		this.ReadBorders(style, record, 8);
		this.bwxj(style, record, 3);
		return fontIndex;
	}

	internal override ByteRecordHolder ReadSharedString(BinaryStreamReader reader)
	{
		this.bwxk(reader, 1);
		ByteRecordHolder holder = new ByteRecordHolder();
		// The new string's index is the count before it is added, which is the next free slot.
		ushort index = (ushort)this.bwvm.cjfh().Count;
		this.bwwi[0] = 0;
		string text = this.lqo(this.bwxp(), this.bwwi);
		holder.SetContent(text, index);
		return holder;
	}

	internal override void EmitHeaderRecord(ByteBuffer2 output, ByteBuffer2 extra)
	{
		// Two bytes are copied and one more output byte is skipped, while lpx advances only by the
		// two bytes read.
		output.WriteBytes(this.lpz, this.lpx, 2);
		output.Skip(1);
		this.lpx += 2;
	}

	internal override void EmitDataRecord(ByteBuffer2 output, ByteBuffer2 extra)
	{
		output.WriteBytes(this.lpz, this.lpx, 3);
		this.lpx += 3;
	}
}
