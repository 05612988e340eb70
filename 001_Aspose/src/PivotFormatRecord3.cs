/*
 * Builds a record with tag 0xF4 from the style of a PivotTableFormat. Build() sizes the record:
 * for each modified style group (number format, font, alignment, borders, shading, protection) it
 * sets a presence bit in flags and adds the group's byte length, then allocates Data.
 * Build(extension) writes the same groups in the same order from offset 6, sets more flag bits for
 * sub-properties that are not modified, and writes the header last. A change to a group's size
 * must be made in both passes.
 */
using System;
using System.Drawing;
#pragma warning disable 169, 618

internal sealed class PivotFormatRecord3 : TaggedBlock
{
	private Aspose.Cells.Pivot.PivotTableFormat pivotFormat;
	private Aspose.Cells.Style style;
	private uint flags;
	/// <summary>
	/// Options start at 0x8006; bit 0x01 marks a number-format string and bit 0x04 follows
	/// Borders.cbig.
	/// </summary>
	private ushort options = 0x8006;

	internal PivotFormatRecord3( Aspose.Cells.Pivot.PivotTableFormat rec)
	{
		this.pivotFormat = rec;
		base.SetTag ((short)0x00F4);
		this.style = rec.cgsl();

		if(this.style !=null)
			this.Build();

	}

	private void Build()
	{
		// The first 6 bytes hold flags (4 bytes) and options (2 bytes). Example: a modified number
		// format with no format string, plus a font, gives 6 + 2 + 118 = 126.
		int length = 6;

		String format;
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
		{
			format = this.style.chzf();
			if(format !=null && format.Length >0)
			{
				this.options |= 0x01;
				// A format string takes 4 bytes plus the size StringCodec.acgy reports for it;
				// without one, the block is 2 bytes holding the built-in format number.
				length += 4+StringCodec.acgy(format);
			}
			else
				length +=2;

			this.flags |= 0x2000000;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Font))
		{
			this.flags |= 0x4000000;
			length += 118;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.AlignmentSettings))
		{
			this.flags |= 0x8000000;
			length += 8;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
		{
			this.flags |= 0x10000000;
			length += 8;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
		{
			this.flags |= 0x20000000;
			length += 4;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.ProtectionSettings))
		{
			this.flags |= 0x40000000;
			length += 2;
		}

		CellExtensionData extension = this.pivotFormat.cgsk();
		if(extension !=null)
		{
			length += 8+ExtensionCodec.burs(extension);
		}

		base.SetSize((short)length);
		this.Data = new byte[this.GetSize()];

		this.Build(extension);
	}

	private void Build(CellExtensionData extension)
	{
		int offset = 6;

		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
		{
			String format = this.style.chzf();
			if(format !=null && format.Length >0)
			{
				offset +=2;
				// StringCodec.acgy writes the string after the 2 skipped bytes and advances
				// offset; its result plus 2 is stored at byte 6, the start of this block, because
				// the number format always comes first.
				System.Array.Copy(System.BitConverter.GetBytes ((short)(StringCodec.acgy(this.Data, ref offset, format)+2)),0,this.Data,6,2);

			}
			else
			{
				this.Data[offset++] = 0;
				this.Data[offset++] = (byte)this.style.Number;
			}
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Font))
		{
			Boolean value;
			int index;

			for(index = 0; index < 64 ; index++)
				this.Data[offset + index] = 0;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
			{
				StringCodec.acgz(this.Data,offset+1,this.style.Font.Name);
				this.Data[offset] = (byte)this.style.Font.Name.Length;
			}

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
				System.Array.Copy(System.BitConverter.GetBytes ((int)(this.style.Font.Size * 20)),0,this.Data,offset+64,4);
			else
				System.Array.Copy(System.BitConverter.GetBytes (-1),0,this.Data,offset+64,4);

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
			{
				value = this.style.Font.IsItalic;
				if(value == true)
				{
					// Italic and strikeout share the byte at offset+68 (0x02 and 0x80); when
					// unmodified, the same bits go into offset+88 instead.
					this.Data[offset + 64 + 4] |= 0x02;
				}
			}
			else
				this.Data[offset + 88] |= 0x02;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
			{
				// A modified weight is a ushort at offset+72; otherwise the int 1 is written at
				// offset+100.
				System.Array.Copy(System.BitConverter.GetBytes ((ushort)this.style.Font.cfer()),0,this.Data,offset+64+8,2);
			}
			else
				System.Array.Copy(System.BitConverter.GetBytes (1),0,this.Data,offset+64+36,4);

			if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
			{
				value = this.style.Font.IsStrikeout;
				if(value == true)
				{
					this.Data[offset + 64 + 4] |= 0x80;
				}
			}
			else
				this.Data[offset + 88] |= 0x80;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
			{
				// Script is 0 for none, 1 for superscript and 2 for subscript, with subscript
				// winning if both are set; an unmodified script writes the int 1 at offset+92.
				short script = (short)(this.style.Font.IsSuperscript ? 0x01 : 0x00);
				if(this.style.Font.IsSubscript == true)
				{
					script = 0x02;
				}
				System.Array.Copy(System.BitConverter.GetBytes (script),0,this.Data,offset+64+8+2,2);
			}
			else
				System.Array.Copy(System.BitConverter.GetBytes (0x1),0,this.Data,offset + 64+16+8+4,4);

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
			{
				Byte type = 0;
				switch(this.style.Font.Underline)
				{
					case Aspose.Cells.FontUnderlineType.Single:
						type = 0x01;
						break;
					case Aspose.Cells.FontUnderlineType.Double:
						type = 0x02;
						break;
					case Aspose.Cells.FontUnderlineType.Accounting:
						type = 0x21;
						break;
					case Aspose.Cells.FontUnderlineType.DoubleAccounting:
						type = 0x22;
						break;
				}
				this.Data[offset+64+8+4] = type;
			}
			else
				System.Array.Copy(System.BitConverter.GetBytes(0x01),0,this.Data,offset+64+24+8,4);

			int color = -1;
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
			{
				color = this.style.chyq(this.style.Font.cetw(),32767);
			}
			System.Array.Copy(System.BitConverter.GetBytes (color),0,this.Data,offset+64+16,4);

			System.Array.Copy(System.BitConverter.GetBytes((short)0x01),0,this.Data,offset+64+16+16+20,2);

			offset +=118;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.AlignmentSettings))
		{
			// Each unmodified alignment property sets its own flag bit (0x01, 0x02, 0x04, 0x08,
			// 0x20, 0x40, 0x80000000), while 0x10 and 0x80 are set whenever the group is present.
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
			{
				// Horizontal alignment fills the low bits of the first alignment byte, vertical
				// alignment is shifted into bits 4 and up, and wrap sets 0x08.
				this.Data[offset] |= (byte)AlignmentCode.leq(this.style.HorizontalAlignment,false);
			}
			else
				this.flags |= 0x00000001;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
			{
				this.Data[offset] |= (byte)(AlignmentCode.leq(this.style.VerticalAlignment,true)<<4);
			}
			else
				this.flags |= 0x00000002;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
			{
				if(this.style.IsTextWrapped == true)
				{
					this.Data[offset] |= 0x08;
				}
			}
			else
				this.flags |= 0x00000004;
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
			{
				// Negative angles are mapped above 90, so -45 is stored as 135, while 30 stays 30.
				this.Data[offset+1] = (byte)(this.style.RotationAngle < 0 ? 90 - this.style.RotationAngle : this.style.RotationAngle);
			}
			else
				this.flags |= 0x00000008;

			this.flags |= 0x00000010;
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
			{
				// An indent up to 15 goes into the low bits of offset+2 with 0xFF at offset+4; a
				// larger one, such as 20, is stored only at offset+4.
				if(this.style.IndentLevel <= 15)
				{
					this.Data[offset+2] |= (byte)this.style.IndentLevel;
					this.Data[offset+4] = 0xff;
				}
				else
				{
					this.Data[offset + 4] = (byte)this.style.IndentLevel;
				}
			}
			else
				this.flags |= 0x00000020;

			// Byte offset+2 also holds shrink-to-fit (0x10) and the text direction in bits 6–7: 1
			// for left-to-right, 2 for right-to-left, and 0 for any other value.
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.ShrinkToFit))
			{
				if(this.style.ShrinkToFit == true)
				{
					this.Data[offset+2] |= 0x10;
				}
			}
			else
				this.flags |= 0x00000040;

			this.flags |= 0x00000080;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.TextDirection))
			{
				Byte value = 0;
				switch(this.style.TextDirection)
				{
					case Aspose.Cells.TextDirectionType.LeftToRight:
						value = 0x01;
						break;
					case Aspose.Cells.TextDirectionType.RightToLeft:
						value = 0x02;
						break;
				}
				this.Data[offset+2] |= (byte)(value<<6);
			}
			else
				this.flags |= 0x80000000;

			offset +=8;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
		{

			if(this.style.Borders.cbig==true)
			{
				this.options |= 0x04;
			}
			else
			{
				this.options &= 0xfffb;
			}
			// line packs the left, right, top and bottom line styles at shifts 0, 4, 8 and 12;
			// line1 holds the left and right colors at bits 0 and 7 plus the diagonal flags 0x4000
			// and 0x8000; border holds the top and bottom colors at bits 0 and 7, a diagonal color
			// at bit 14 and a diagonal style at bit 21.
			ushort line = 0;
			ushort line1 = 0;
			int border = 0;
			int color = 64;
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
			{
				line |=(ushort)this.style.Borders[Aspose.Cells.BorderType.LeftBorder].LineStyle;
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.LeftBorder].cbia,64);
				line1 |= (ushort)color;
			}
			else
				this.flags |=0x00000400;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
			{
				line |=(ushort)((int)this.style.Borders[Aspose.Cells.BorderType.RightBorder].LineStyle <<4);
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.RightBorder].cbia,64);
				// Example: a left color of 10 and a right color of 8 give line1 = 10 | (8 << 7) =
				// 1034.
				line1 |= (ushort)(color <<7);
			}
			else
				this.flags |=0x00000800;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
			{
				line |=(ushort)((int)this.style.Borders[Aspose.Cells.BorderType.TopBorder].LineStyle <<8);
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.TopBorder].cbia,64);
				border |= color;
			}
			else
				this.flags |=0x00001000;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
			{
				line |=(ushort)((int)this.style.Borders[Aspose.Cells.BorderType.BottomBorder].LineStyle <<12);
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.BottomBorder].cbia,64);
				border |= (color <<7);
			}
			else
				this.flags |=0x00002000;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder))
			{
				line1 |= 0x4000;
				border |=((int)this.style.Borders[Aspose.Cells.BorderType.DiagonalDown].LineStyle)<<21;
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.DiagonalDown].cbia,64);
				border |= (color <<14);
			}
			else
				this.flags |=0x00004000;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder))
			{
				line1 |= 0x8000;
				border |=((int)this.style.Borders[Aspose.Cells.BorderType.DiagonalUp].LineStyle)<<21;
				color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.DiagonalUp].cbia,64);
				border |= (color <<14);
			}
			else
				this.flags |=0x00008000;

			System.Array.Copy(System.BitConverter.GetBytes(line),0,this.Data,offset,2);
			System.Array.Copy(System.BitConverter.GetBytes(line1),0,this.Data,offset+2,2);
			System.Array.Copy(System.BitConverter.GetBytes(border),0,this.Data,offset+4,4);
			offset +=8;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
		{
			int line = 0;
			int pattern = 0;
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
				line |= (int)this.style.Pattern <<10;
			else
				this.flags |= 0x00010000;

			System.Array.Copy(System.BitConverter.GetBytes((short)line),0,this.Data,offset,2);

			int color = 64;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
			{
				color = this.style.chyq(this.style.chxw,64);
				pattern |= color;
			}
			else
				this.flags |= 0x00020000;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
			{
				color = this.style.chyq(this.style.chxv,65);
				pattern |= (color <<7);
			}
			else
				this.flags |= 0x00040000;
			System.Array.Copy(System.BitConverter.GetBytes((short)pattern),0,this.Data,offset+2,2);
			offset +=4;
		}
		if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.ProtectionSettings))
		{
			// Locked sets 0x01 and hidden formula sets 0x02 in one byte; each unmodified setting
			// sets flag 0x100 or 0x200 instead.
			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.Locked))
			{
				if(this.style.IsLocked == true)
				{
					this.Data[offset] |= 0x01;
				}
			}
			else
				this.flags |= 0x00000100;

			if(this.style.IsModified(Aspose.Cells.StyleModifyFlag.HideFormula))
			{
				if(this.style.IsFormulaHidden == true)
				{
					this.Data[offset] |= 0x02;
				}
			}
			else
				this.flags |= 0x00000200;

			offset += 2;
		}

		// The header is written last because the pass above added the unmodified-property bits to
		// flags.
		System.Array.Copy(System.BitConverter.GetBytes(this.flags),0,this.Data,0,4);
		System.Array.Copy(System.BitConverter.GetBytes(this.options),0,this.Data,4,2);

		if(extension !=null)
		{
			// The extension layout is 2 skipped bytes, 0xFFFF, 2 more skipped bytes, then the
			// entry count as a ushort, followed by the entries from ExtensionCodec.burs: the 8
			// bytes counted in Build().
			offset +=2;
			this.Data[offset] = 0xff;
			this.Data[offset+1] = 0xff;
			offset+=2;
			offset +=2;
			System.Array.Copy(System.BitConverter.GetBytes((ushort)extension.Count),0,this.Data,offset,2);
			offset += 2;
			offset = ExtensionCodec.burs(extension,this.Data,offset);
		}
	}
}
