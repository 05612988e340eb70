/*
 * Builds the byte payload of a cell style block from an Aspose.Cells.Style, writing only the
 * sections the style reports as modified. Each constructor sets a 6-byte starting size.
 * PrepareHeader then walks the modified sections, building a 32-bit change mask and growing the
 * size. WriteData allocates Data at that size and fills it section by section. Both passes must
 * test the same conditions in the same order, because WriteData moves one shared offset cursor
 * through a buffer sized by PrepareHeader. The holder constructor gives a full style with
 * alignment and protection sections; the other constructor leaves those out and, when blank,
 * writes only borders.
 */
using System;
using System.Drawing;

internal sealed class CellStyleRecord : TaggedBlock
{
	private Aspose.Cells.Style style;

	/// <summary>
	/// Written as bytes 0–3. Bits 0–21 start set and are cleared per modified attribute. Bits 25–30
	/// are set per included section. The whole mask becomes zero when no section was modified.
	/// </summary>
	private uint changeMask;

	/// <summary>
	/// Written as bytes 4–5. Bit 1 is set for a full style, bit 2 when the holder is default, and
	/// bit 0 when a number format string is stored.
	/// </summary>
	private ushort flags;

	internal byte[] numberFormatBytes;

	/// <summary>
	/// True only through the holder constructor. When false, the alignment and protection sections
	/// are skipped and the number format index is remapped through DxfCollection.cexz.
	/// </summary>
	private bool isFullStyle;

	private int numberFormatIndex;

	/// <summary>
	/// Write cursor into Data. WriteData starts it at 6, and each Write method advances it by
	/// exactly the bytes PrepareHeader reserved for that section.
	/// </summary>
	private int offset;

	internal CellStyleRecord(StyleHolder holder)
	{
		// Set before PrepareHeader, which reads it to decide whether the alignment and protection
		// sections are included.
		isFullStyle = true;
		flags = 2;
		if (holder.IsDefault)
		{
			flags |= 4;
		}
		style = holder.Style;
		// Six bytes cover the mask and flags header; PrepareHeader adds each section's size on
		// top.
		SetSize(6);
		PrepareHeader(isBorderStyle: false);
		WriteData(blank: false);
	}

	internal CellStyleRecord(Aspose.Cells.Style style, bool blank)
	{
		this.style = style;
		SetSize(6);
		// With blank true, PrepareHeader takes its border-only branch, which matches WriteData's
		// blank path.
		PrepareHeader(blank);
		WriteData(blank);
	}

	private void PrepareHeader(bool isBorderStyle)
	{
		// Starts as 0x3FFFFF, bits 0–21 set. Each Mark method ORs in a section bit and clears bits
		// for the attributes that apply.
		changeMask = 4194303u;
		bool hasChanges = false;
		if (this.style != null)
		{
			if (isBorderStyle)
			{
				if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
				{
					hasChanges = true;
					this.MarkBorders();
					this.SetSize((short)((ushort)(this.GetSize() + 8)));
				}
			}
			else
			{
				// Sizes added here must equal what the matching Write method consumes: number
				// format 2, or 5 plus its byte length; font 118; alignment 8; borders 8; shading
				// 4; protection 2. For example, a full style with font and borders modified totals
				// 6 + 118 + 8 = 132 bytes.
				if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
				{
					hasChanges = true;
					this.PrepareNumberFormat();
				}
				if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Font))
				{
					hasChanges = true;
					this.MarkFont();
					this.SetSize((short)((ushort)(this.GetSize() + 118)));
				}
				if (this.isFullStyle && this.style.IsModified(Aspose.Cells.StyleModifyFlag.AlignmentSettings))
				{
					hasChanges = true;
					this.MarkAlignment();
					this.SetSize((short)((ushort)(this.GetSize() + 8)));
				}
				if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
				{
					hasChanges = true;
					this.MarkBorders();
					this.SetSize((short)((ushort)(this.GetSize() + 8)));
				}
				if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
				{
					hasChanges = true;
					this.MarkShading();
					this.SetSize((short)((ushort)(this.GetSize() + 4)));
				}
				if (this.isFullStyle && this.style.IsModified(Aspose.Cells.StyleModifyFlag.ProtectionSettings))
				{
					hasChanges = true;
					this.MarkProtection();
					this.SetSize((short)((ushort)(this.GetSize() + 2)));
				}
			}
		}
		// With no modified section the mask becomes zero, so WriteData stops after the 6-byte
		// header.
		if (!hasChanges)
		{
			this.changeMask = 0u;
		}
	}

	private void PrepareNumberFormat()
	{
		// Sets bit 25 and clears bit 19.
		this.changeMask |= 33554432u;
		this.changeMask &= 4294443007u;
		string format = this.style.chzg();
		int index = this.style.chza();
		this.numberFormatIndex = index;
		// For a non-full style, a nonnegative remapped index replaces the format string, so only
		// the 2-byte index form is written.
		if (!this.isFullStyle)
		{
			this.numberFormatIndex = Aspose.Cells.DxfCollection.cexz(index);
			if (this.numberFormatIndex >= 0)
			{
				format = null;
			}
		}
		// A string is stored as a 5-byte prefix plus its encoded bytes, with flags bit 0 marking
		// that form. Otherwise 2 bytes hold an index.
		if (!string.IsNullOrEmpty(format))
		{
			this.numberFormatBytes = StringCodec.acha(format);
			this.flags |= 1;
			this.SetSize((short)((ushort)(this.GetSize() + 5 + this.numberFormatBytes.Length)));
		}
		else
		{
			this.SetSize((short)((ushort)(this.GetSize() + 2)));
		}
	}

	private void MarkFont()
	{
		// Sets bit 26; the font section clears no per-attribute bits in the mask.
		this.changeMask |= 67108864u;
	}

	private void MarkAlignment()
	{
		// Sets bit 27, then clears bits 0–7 for each alignment attribute that is modified. Bits 4
		// and 7 are cleared instead when IsJustifyDistributed or chzi is true.
		this.changeMask |= 134217728u;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
		{
			this.changeMask &= 4294967294u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
		{
			this.changeMask &= 4294967293u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
		{
			this.changeMask &= 4294967291u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
		{
			this.changeMask &= 4294967287u;
		}
		if (this.style.IsJustifyDistributed)
		{
			this.changeMask &= 4294967279u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
		{
			this.changeMask &= 4294967263u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.ShrinkToFit))
		{
			this.changeMask &= 4294967231u;
		}
		if (this.style.chzi())
		{
			this.changeMask &= 4294967167u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.TextDirection))
		{
			this.changeMask &= 2147483647u;
		}
	}

	private void MarkBorders()
	{
		// Sets bit 28 and clears bits 10–13 for a modified left, right, top or bottom border.
		this.changeMask |= 268435456u;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
		{
			this.changeMask &= 4294966271u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
		{
			this.changeMask &= 4294965247u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
		{
			this.changeMask &= 4294963199u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
		{
			this.changeMask &= 4294959103u;
		}
	}

	private void MarkShading()
	{
		// Sets bit 29 and clears bits 16–18 for a modified pattern, foreground color or background
		// color.
		this.changeMask |= 536870912u;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
		{
			this.changeMask &= 4294901759u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
		{
			this.changeMask &= 4294836223u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
		{
			this.changeMask &= 4294705151u;
		}
	}

	private void MarkProtection()
	{
		// Sets bit 30, then clears bit 8 for a modified Locked and bit 9 for a modified
		// HideFormula.
		this.changeMask |= 1073741824u;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Locked))
		{
			this.changeMask &= 4294967039u;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.HideFormula))
		{
			this.changeMask &= 4294966783u;
		}
	}

	private void WriteData(bool blank)
	{
		// Data is sized from the total PrepareHeader computed, so every section written below must
		// have been counted there.
		this.Data = new byte[this.GetSize()];
		// The header puts the mask in bytes 0–3 and the flags in bytes 4–5, in BitConverter's
		// machine byte order.
		Array.Copy(BitConverter.GetBytes(this.changeMask), 0, this.Data, 0, 4);
		Array.Copy(BitConverter.GetBytes(this.flags), 0, this.Data, 4, 2);
		if (this.style == null || this.changeMask == 0)
		{
			return;
		}
		this.offset = 6;
		// The blank path mirrors PrepareHeader's border-only branch and writes nothing else.
		if (blank)
		{
			if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
			{
				this.WriteBorders();
			}
			return;
		}
		// Sections follow the same order and conditions as in PrepareHeader, so the offset lines
		// up with the reserved sizes.
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
		{
			this.WriteNumberFormat();
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Font))
		{
			this.WriteFont();
		}
		if (this.isFullStyle && this.style.IsModified(Aspose.Cells.StyleModifyFlag.AlignmentSettings))
		{
			this.WriteAlignment();
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
		{
			this.WriteBorders();
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
		{
			this.WriteShading();
		}
		if (this.isFullStyle && this.style.IsModified(Aspose.Cells.StyleModifyFlag.ProtectionSettings))
		{
			this.WriteProtection();
		}
	}

	private void WriteNumberFormat()
	{
		// numberFormatBytes is set only when PrepareNumberFormat chose the string form.
		if (this.numberFormatBytes != null)
		{
			string format = this.style.chzg();
			// Only the low two bytes of each int are copied: first a 2-byte section length, then a
			// 2-byte character count.
			Array.Copy(BitConverter.GetBytes(5 + this.numberFormatBytes.Length), 0, this.Data, this.offset, 2);
			this.offset += 2;
			Array.Copy(BitConverter.GetBytes(format.Length), 0, this.Data, this.offset, 2);
			// The byte after the count becomes 1 when the encoded byte length differs from the
			// character count, and stays 0 otherwise. For example, a 4-character format encoding
			// to 8 bytes sets it.
			if (format.Length != this.numberFormatBytes.Length)
			{
				this.Data[this.offset + 2] = 1;
			}
			this.offset += 3;
			Array.Copy(this.numberFormatBytes, 0, this.Data, this.offset, this.numberFormatBytes.Length);
			this.offset += this.numberFormatBytes.Length;
		}
		else
		{
			// In the index form, byte 0 stays zero and byte 1 takes the index, with -1 written as
			// 0. The cast keeps only the low 8 bits.
			this.Data[this.offset + 1] = (byte)((this.numberFormatIndex != -1) ? this.numberFormatIndex : 0);
			this.offset += 2;
		}
	}

	private void WriteFont()
	{
		// The 118-byte font section is laid out as: 0–63 zero, 64–67 size, 68 style bits, 72–73
		// weight, 74–75 script, 76 underline, 80–83 color, 88–103 flag words, and 116–117 a
		// constant 1.
		for (int i = 0; i < 64; i++)
		{
			this.Data[this.offset + i] = 0;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
		{
			// Size is stored multiplied by 20, so 11 becomes 220. An unmodified size is written as
			// four 0xFF bytes.
			Array.Copy(BitConverter.GetBytes(this.style.Font.Size * 20), 0, this.Data, this.offset + 64, 4);
		}
		else
		{
			this.Data[this.offset + 64] = byte.MaxValue;
			this.Data[this.offset + 65] = byte.MaxValue;
			this.Data[this.offset + 66] = byte.MaxValue;
			this.Data[this.offset + 67] = byte.MaxValue;
		}
		// Italic and strikeout bits are taken from the font whether or not those attributes are
		// marked modified.
		this.Data[this.offset + 68] |= (byte)(this.style.Font.IsItalic ? 2 : 0);
		this.Data[this.offset + 68] |= (byte)(this.style.Font.IsStrikeout ? 128 : 0);
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
		{
			// Weight is 700 for bold and 400 otherwise, or 0xFFFF when weight is unmodified.
			Array.Copy(BitConverter.GetBytes((short)(this.style.Font.IsBold ? 700 : 400)), 0, this.Data, this.offset + 72, 2);
		}
		else
		{
			this.Data[this.offset + 72] = byte.MaxValue;
			this.Data[this.offset + 73] = byte.MaxValue;
		}
		// Script stays -1 unless modified. Subscript writes 2 and superscript 1, and a modified
		// font with neither keeps -1.
		short script = -1;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
		{
			if (this.style.Font.IsSubscript)
			{
				script = 2;
			}
			else if (this.style.Font.IsSuperscript)
			{
				script = 1;
			}
		}
		Array.Copy(BitConverter.GetBytes(script), 0, this.Data, this.offset + 74, 2);
		// Underline stays 255 unless it is modified to one of the four listed types.
		byte underline = byte.MaxValue;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
		{
			switch (this.style.Font.Underline)
			{
			case Aspose.Cells.FontUnderlineType.Single:
				underline = 1;
				break;
			case Aspose.Cells.FontUnderlineType.Double:
				underline = 2;
				break;
			case Aspose.Cells.FontUnderlineType.Accounting:
				underline = 33;
				break;
			case Aspose.Cells.FontUnderlineType.DoubleAccounting:
				underline = 34;
				break;
			}
		}
		this.Data[this.offset + 76] = underline;
		for (int j = 0; j < 3; j++)
		{
			this.Data[this.offset + 77 + j] = 0;
		}
		int fontColor = -1;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
		{
			// The color comes from chyq with 32767 as its second argument; -1 marks an unmodified
			// color.
			fontColor = this.style.chyq(this.style.Font.cetw(), 32767);
		}
		Array.Copy(BitConverter.GetBytes(fontColor), 0, this.Data, this.offset + 80, 4);
		for (int k = 0; k < 4; k++)
		{
			this.Data[this.offset + 84 + k] = 0;
		}
		// The flag word starts at 154, or 152 when weight or italic is modified. A modified strike
		// then clears bit 7, so 154 becomes 26.
		int fontFlags = ((!this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight) && !this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic)) ? 154 : 152);
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
		{
			fontFlags &= -129;
		}
		Array.Copy(BitConverter.GetBytes(fontFlags), 0, this.Data, this.offset + 88, 4);
		// Bytes 92–95 and 96–99 hold 1 when script or underline, respectively, is unmodified, and
		// 0 otherwise. Bytes 100–103 below do the same for weight.
		Array.Copy(BitConverter.GetBytes((!this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontScript)) ? 1 : 0), 0, this.Data, this.offset + 92, 4);
		Array.Copy(BitConverter.GetBytes((!this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline)) ? 1 : 0), 0, this.Data, this.offset + 96, 4);
		if (!this.style.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
		{
			this.Data[this.offset + 100] = 1;
			this.Data[this.offset + 101] = 0;
			this.Data[this.offset + 102] = 0;
			this.Data[this.offset + 103] = 0;
		}
		else
		{
			this.Data[this.offset + 100] = 0;
			this.Data[this.offset + 101] = 0;
			this.Data[this.offset + 102] = 0;
			this.Data[this.offset + 103] = 0;
		}
		for (int l = 0; l < 12; l++)
		{
			this.Data[this.offset + 104 + l] = 0;
		}
		Array.Copy(BitConverter.GetBytes((short)1), 0, this.Data, this.offset + 116, 2);
		// Advances by exactly the 118 bytes PrepareHeader reserved for the font.
		this.offset += 118;
	}

	private void WriteAlignment()
	{
		// Byte 0 packs the horizontal code in bits 0–2, wrap in bit 3, the vertical code in bits
		// 4–6 and justify-distributed in bit 7.
		byte horizontal = 0;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
		{
			switch (this.style.HorizontalAlignment)
			{
			case Aspose.Cells.TextAlignmentType.Left:
				horizontal = 1;
				break;
			case Aspose.Cells.TextAlignmentType.Right:
				horizontal = 3;
				break;
			case Aspose.Cells.TextAlignmentType.General:
				horizontal = 0;
				break;
			case Aspose.Cells.TextAlignmentType.CenterAcross:
				horizontal = 6;
				break;
			case Aspose.Cells.TextAlignmentType.Center:
				horizontal = 2;
				break;
			case Aspose.Cells.TextAlignmentType.Distributed:
				horizontal = 7;
				break;
			case Aspose.Cells.TextAlignmentType.Justify:
				horizontal = 5;
				break;
			case Aspose.Cells.TextAlignmentType.Fill:
				horizontal = 4;
				break;
			}
		}
		this.Data[this.offset] = horizontal;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.WrapText) && this.style.IsTextWrapped)
		{
			this.Data[this.offset] |= 8;
		}
		// Vertical defaults to 2, the same code as Bottom, when unmodified.
		int vertical = 2;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
		{
			switch (this.style.VerticalAlignment)
			{
			case Aspose.Cells.TextAlignmentType.Top:
				vertical = 0;
				break;
			case Aspose.Cells.TextAlignmentType.Center:
				vertical = 1;
				break;
			case Aspose.Cells.TextAlignmentType.Bottom:
				vertical = 2;
				break;
			case Aspose.Cells.TextAlignmentType.Justify:
				vertical = 3;
				break;
			case Aspose.Cells.TextAlignmentType.Distributed:
				vertical = 4;
				break;
			}
		}
		this.Data[this.offset] |= (byte)(vertical << 4);
		if (this.style.IsJustifyDistributed)
		{
			this.Data[this.offset] |= 128;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
		{
			int rotation = this.style.RotationAngle;
			if (rotation < 0)
			{
				// Negative angles are stored as 90 minus the angle; e.g. -45 is stored as 135.
				rotation = 90 - rotation;
			}
			this.Data[this.offset + 1] = (byte)rotation;
		}
		// Byte 2 keeps the indent capped at 15 in its low 4 bits, leaving bits 4–7 for
		// shrink-to-fit, chzi and text direction. For example, indent 20 stores 15 here but the
		// full 20 in bytes 4–7.
		if (this.style.IndentLevel <= 15)
		{
			this.Data[this.offset + 2] = (byte)this.style.IndentLevel;
		}
		else
		{
			this.Data[this.offset + 2] = 15;
		}
		if (this.style.ShrinkToFit)
		{
			this.Data[this.offset + 2] |= 16;
		}
		if (this.style.chzi())
		{
			this.Data[this.offset + 2] |= 32;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.TextDirection))
		{
			int direction = 0;
			switch (this.style.TextDirection)
			{
			case Aspose.Cells.TextDirectionType.Context:
				direction = 0;
				break;
			case Aspose.Cells.TextDirectionType.LeftToRight:
				direction = 1;
				break;
			case Aspose.Cells.TextDirectionType.RightToLeft:
				direction = 2;
				break;
			}
			// The direction code 0–2 goes into bits 6–7 of byte 2.
			this.Data[this.offset + 2] |= (byte)(direction << 6);
		}
		Array.Copy(BitConverter.GetBytes(this.style.IndentLevel), 0, this.Data, this.offset + 4, 4);
		this.offset += 8;
	}

	private void WriteBorders()
	{
		// Line styles take 4 bits per side in a 16-bit field: left 0–3, right 4–7, top 8–11,
		// bottom 12–15. Colors take 7 bits each in a 32-bit field at bits 0, 7, 16 and 23, with
		// chyq given 64 as default. For example, left color 8 and right color 10 give 8 | 10 << 7
		// = 1288.
		int lineStyles = 0;
		int colors = 0;
		int color = 64;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
		{
			lineStyles |= (int)this.style.Borders[Aspose.Cells.BorderType.LeftBorder].LineStyle;
			color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.LeftBorder].cbia, 64);
			colors |= color;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
		{
			lineStyles |= (int)this.style.Borders[Aspose.Cells.BorderType.RightBorder].LineStyle << 4;
			color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.RightBorder].cbia, 64);
			colors |= color << 7;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
		{
			lineStyles |= (int)this.style.Borders[Aspose.Cells.BorderType.TopBorder].LineStyle << 8;
			color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.TopBorder].cbia, 64);
			colors |= color << 16;
		}
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
		{
			lineStyles |= (int)this.style.Borders[Aspose.Cells.BorderType.BottomBorder].LineStyle << 12;
			color = this.style.chyq(this.style.Borders[Aspose.Cells.BorderType.BottomBorder].cbia, 64);
			colors |= color << 23;
		}
		Array.Copy(BitConverter.GetBytes((short)lineStyles), 0, this.Data, this.offset, 2);
		Array.Copy(BitConverter.GetBytes(colors), 0, this.Data, this.offset + 2, 4);
		// Bytes 6–7 stay zero to complete the 8-byte section.
		this.Data[this.offset + 6] = 0;
		this.Data[this.offset + 7] = 0;
		this.offset += 8;
	}

	private void WriteShading()
	{
		// The pattern is shifted left by 10 into the first 16-bit word; colorBits stays 0.
		int patternBits = 0;
		int colorBits = 0;
		if (this.style.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
		{
			patternBits |= (int)this.style.Pattern << 10;
		}
		Array.Copy(BitConverter.GetBytes((short)patternBits), 0, this.Data, this.offset, 2);
		bool foregroundAuto = false;
		// Both colors are written even when not marked modified: foreground in the low 7 bits,
		// background shifted left by 7, with 64 and 65 passed to bfar. For example, 64 and 65 give
		// 64 | 65 << 7 = 8384.
		int foreground = this.style.chxw.bfar(this.style.chyv(), 64, true, out foregroundAuto);
		int combined = colorBits | foreground;
		bool backgroundAuto = false;
		int background = this.style.chxv.bfar(this.style.chyv(), 65, true, out backgroundAuto);
		Array.Copy(BitConverter.GetBytes((short)(combined | (background << 7))), 0, this.Data, this.offset + 2, 2);
		this.offset += 4;
	}

	private void WriteProtection()
	{
		if (this.style.IsLocked)
		{
			// These bits go into the first byte at the current offset; the section takes 2
			// bytes.
			this.Data[this.offset] |= 1;
		}
		if (this.style.IsFormulaHidden)
		{
			this.Data[this.offset] |= 2;
		}
		this.offset += 2;
	}
}
