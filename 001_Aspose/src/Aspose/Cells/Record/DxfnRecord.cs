/*
 * Encodes a Style's modified formatting as a fixed-layout body: a 32-bit option mask and a 16-bit
 * second option word, then optional blocks in a fixed order. The blocks are number format, font
 * (118 bytes), alignment (8), borders (8), pattern (4) and protection (2); alignment and
 * protection appear only for revision styles. Each constructor calls Init and then Write: Init
 * chooses the blocks, sets their option bits and adds their sizes to Length, which starts at 6.
 * Write allocates Length bytes and fills the same blocks in the same order, advancing offset. Both
 * methods must test identical conditions, or blocks would land at wrong offsets or overrun the
 * buffer; onlyBorder limits output to the border block.
 */
using System;
using Aspose.Cells.Revisions;
namespace Aspose.Cells.Record
{
	internal class DxfnRecord : BIFFRecord
	{
		private Style style;

		/// <summary>
		/// Option mask: starts with bits 0–21 set, each written block sets one of bits 25–30, and
		/// each modified property clears its own bit; it is zero when no block is written.
		/// </summary>
		private uint option;

		/// <summary>
		/// Second option word: 2 for revisions, plus 4 for range borders, plus 1 when a custom
		/// number format string is present.
		/// </summary>
		private ushort options2;

		private bool IsRevision;

		/// <summary>
		/// Write cursor into data, advanced by each block writer.
		/// </summary>
		private int offset;

		/// <summary>
		/// String data of the custom number format, computed in Init so its length is known before
		/// Write allocates the buffer.
		/// </summary>
		internal byte[] numberFormat = null;

		/// <summary>
		/// Revision styles enable the alignment and protection blocks; a range border makes
		/// options2 equal 6.
		/// </summary>
		internal DxfnRecord(RevisionStyle style)
		{
			this.IsRevision = true;
			this.options2 = 2;
			if (style.IsRangeBorder)
			{
				this.options2 = (ushort)((int)this.options2 | 4);
			}
			this.style = style.Style;
			this.Length = 6;
			this.Init(false);
			this.Write(false);
		}

		/// <summary>
		/// options2 stays 0 here, so only the number format, font, border and pattern blocks can
		/// appear.
		/// </summary>
		internal DxfnRecord(Style style, bool onlyBorder)
		{
			this.style = style;
			this.Length = 6;
			this.Init(onlyBorder);
			this.Write(onlyBorder);
		}

		private void Init(bool onlyBorder)
		{
			// 4194303 is 0x3FFFFF: bits 0–21 are set before any property bit is cleared.
			this.option = 4194303u;
			bool hasChanges = false;
			if (this.style != null)
			{
				if (onlyBorder)
				{
					if (this.style.IsModified(StyleModifyFlag.Borders))
					{
						hasChanges = true;
						this.InitBorderOption();
						this.Length += 8;
					}
				}
				else
				{
					if (this.style.IsModified(StyleModifyFlag.NumberFormat))
					{
						hasChanges = true;
						this.InitNumFmtOption();
					}
					if (this.style.IsModified(StyleModifyFlag.Font))
					{
						hasChanges = true;
						this.InitFontOption();
						this.Length += 118;
					}
					if (this.IsRevision && this.style.IsModified(StyleModifyFlag.AlignmentSettings))
					{
						hasChanges = true;
						this.InitAlignmentOption();
						this.Length += 8;
					}
					if (this.style.IsModified(StyleModifyFlag.Borders))
					{
						hasChanges = true;
						this.InitBorderOption();
						this.Length += 8;
					}
					if (this.style.IsModified(StyleModifyFlag.CellShading))
					{
						hasChanges = true;
						this.InitPatternOption();
						this.Length += 4;
					}
					if (this.IsRevision && this.style.IsModified(StyleModifyFlag.ProtectionSettings))
					{
						hasChanges = true;
						this.InitProtectionOption();
						this.Length += 2;
					}
				}
			}
			// With no block chosen the mask is cleared, and Write then outputs only the six header
			// bytes.
			if (!hasChanges)
			{
				this.option = 0u;
			}
		}

		private void InitNumFmtOption()
		{
			// Sets bit 25 for the block and clears bit 19.
			this.option |= 33554432u;
			this.option &= 4294443007u;
			string internalCustom = this.style.GetInternalCustom();
			if (!string.IsNullOrEmpty(internalCustom))
			{
				this.numberFormat = BiffStringHelper.GetStringData(internalCustom);
				this.options2 |= 1;
				// The block is 5 header bytes plus the string data; a built-in format needs only 2
				// bytes.
				this.Length += (short)(5 + this.numberFormat.Length);
			}
			else
			{
				this.Length += 2;
			}
		}

		private void InitFontOption()
		{
			// Bit 26; the font block has no per-property bits in the mask.
			this.option |= 67108864u;
		}

		private void InitAlignmentOption()
		{
			// Bit 27 marks the block; the masks below clear bits 0 to 7 for horizontal, vertical,
			// wrap, rotation, justify-distributed, indent, shrink and merge.
			this.option |= 134217728u;
			if (this.style.IsModified(StyleModifyFlag.HorizontalAlignment))
			{
				this.option &= 4294967294u;
			}
			if (this.style.IsModified(StyleModifyFlag.VerticalAlignment))
			{
				this.option &= 4294967293u;
			}
			if (this.style.IsModified(StyleModifyFlag.WrapText))
			{
				this.option &= 4294967291u;
			}
			if (this.style.IsModified(StyleModifyFlag.Rotation))
			{
				this.option &= 4294967287u;
			}
			if (this.style.IsJustifyDistributed)
			{
				this.option &= 4294967279u;
			}
			if (this.style.IsModified(StyleModifyFlag.Indent))
			{
				this.option &= 4294967263u;
			}
			if (this.style.IsModified(StyleModifyFlag.ShrinkToFit))
			{
				this.option &= 4294967231u;
			}
			if (this.style.MergedCell)
			{
				this.option &= 4294967167u;
			}
			if (this.style.IsModified(StyleModifyFlag.TextDirection))
			{
				this.option &= 2147483647u;
			}
		}

		private void InitBorderOption()
		{
			// Bit 28; left, right, top and bottom clear bits 10 to 13, in that order.
			this.option |= 268435456u;
			if (this.style.IsModified(StyleModifyFlag.LeftBorder))
			{
				this.option &= 4294966271u;
			}
			if (this.style.IsModified(StyleModifyFlag.RightBorder))
			{
				this.option &= 4294965247u;
			}
			if (this.style.IsModified(StyleModifyFlag.TopBorder))
			{
				this.option &= 4294963199u;
			}
			if (this.style.IsModified(StyleModifyFlag.BottomBorder))
			{
				this.option &= 4294959103u;
			}
		}

		private void InitPatternOption()
		{
			// Bit 29; pattern, foreground and background clear bits 16 to 18.
			this.option |= 536870912u;
			if (this.style.IsModified(StyleModifyFlag.Pattern))
			{
				this.option &= 4294901759u;
			}
			if (this.style.IsModified(StyleModifyFlag.ForegroundColor))
			{
				this.option &= 4294836223u;
			}
			if (this.style.IsModified(StyleModifyFlag.BackgroundColor))
			{
				this.option &= 4294705151u;
			}
		}

		private void InitProtectionOption()
		{
			// Bit 30; locked clears bit 8 and hidden formula clears bit 9.
			this.option |= 1073741824u;
			if (this.style.IsModified(StyleModifyFlag.Locked))
			{
				this.option &= 4294967039u;
			}
			if (this.style.IsModified(StyleModifyFlag.HideFormula))
			{
				this.option &= 4294966783u;
			}
		}

		private void Write(bool onlyBorder)
		{
			// A fresh zero-filled buffer sized by Init; the header is the mask followed by the
			// second word.
			this.data = new byte[(int)this.Length];
			Array.Copy(BitConverter.GetBytes(this.option), 0, this.data, 0, 4);
			Array.Copy(BitConverter.GetBytes(this.options2), 0, this.data, 4, 2);
			// A zero mask means Init found nothing to write, so only the header is emitted.
			if (this.style != null && this.option != 0u)
			{
				// Blocks begin right after the six-byte header.
				this.offset = 6;
				if (onlyBorder)
				{
					if (this.style.IsModified(StyleModifyFlag.Borders))
					{
						this.WriteBorders();
					}
				}
				else
				{
					if (this.style.IsModified(StyleModifyFlag.NumberFormat))
					{
						this.WriteFormat();
					}
					if (this.style.IsModified(StyleModifyFlag.Font))
					{
						this.WriteFont();
					}
					if (this.IsRevision && this.style.IsModified(StyleModifyFlag.AlignmentSettings))
					{
						this.WriteAlignment();
					}
					if (this.style.IsModified(StyleModifyFlag.Borders))
					{
						this.WriteBorders();
					}
					if (this.style.IsModified(StyleModifyFlag.CellShading))
					{
						this.WritePattern();
					}
					if (this.IsRevision && this.style.IsModified(StyleModifyFlag.ProtectionSettings))
					{
						this.WriteProtection();
					}
				}
			}
		}

		private void WriteFormat()
		{
			// Custom layout: a 2-byte block size (5 + data length), a 2-byte character count, a
			// 1-byte flag, then the string data.
			if (this.numberFormat != null)
			{
				string internalCustom = this.style.GetInternalCustom();
				Array.Copy(BitConverter.GetBytes(5 + this.numberFormat.Length), 0, this.data, this.offset, 2);
				this.offset += 2;
				Array.Copy(BitConverter.GetBytes(internalCustom.Length), 0, this.data, this.offset, 2);
				// The flag is 1 when the string data is not one byte per character.
				if (internalCustom.Length != this.numberFormat.Length)
				{
					this.data[this.offset + 2] = 1;
				}
				this.offset += 3;
				Array.Copy(this.numberFormat, 0, this.data, this.offset, this.numberFormat.Length);
				this.offset += this.numberFormat.Length;
			}
			else
			{
				// Built-in format: the format number goes in the block's second byte, with -1
				// written as 0; 14 gives the bytes 0 and 14.
				this.data[this.offset + 1] = (byte)((int)this.style.GetInternalNumber() == -1 ? 0 : (int)((byte)this.style.GetInternalNumber()));
				this.offset += 2;
			}
		}

		/// <summary>
		/// Writes the 118-byte font block. Unchanged properties are marked with all-ones values,
		/// and the words at 88–103 depend on which properties are modified.
		/// </summary>
		private void WriteFont()
		{
			for (int i = 0; i < 64; i++)
			{
				this.data[this.offset + i] = 0;
			}
			if (this.style.IsModified(StyleModifyFlag.FontSize))
			{
				// Size × 20, so 11 gives 220; an unmodified height is 0xFFFFFFFF.
				Array.Copy(BitConverter.GetBytes(this.style.Font.Size * 20), 0, this.data, this.offset + 64, 4);
			}
			else
			{
				this.data[this.offset + 64] = byte.MaxValue;
				this.data[this.offset + 65] = byte.MaxValue;
				this.data[this.offset + 66] = byte.MaxValue;
				this.data[this.offset + 67] = byte.MaxValue;
			}
			// The italic (2) and strikeout (128) bits follow the font's current values even when
			// those properties were not modified.
			this.data[this.offset + 68] |= (byte)(this.style.Font.IsItalic ? 2 : 0);
			this.data[this.offset + 68] |= (byte)(this.style.Font.IsStrikeout ? 128 : 0);
			if (this.style.IsModified(StyleModifyFlag.FontWeight))
			{
				int value = this.style.Font.IsBold ? 700 : 400;
				Array.Copy(BitConverter.GetBytes((short)value), 0, this.data, this.offset + 72, 2);
			}
			else
			{
				this.data[this.offset + 72] = byte.MaxValue;
				this.data[this.offset + 73] = byte.MaxValue;
			}
			// Stays -1 unless the script is modified to subscript (2) or superscript (1).
			short script = -1;
			if (this.style.IsModified(StyleModifyFlag.FontScript))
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
			Array.Copy(BitConverter.GetBytes(script), 0, this.data, this.offset + 74, 2);
			// 255 remains for an unmodified underline and for any modified type not listed below.
			byte underline = byte.MaxValue;
			if (this.style.IsModified(StyleModifyFlag.FontUnderline))
			{
				switch (this.style.Font.Underline)
				{
				case FontUnderlineType.Single:
					underline = 1;
					break;
				case FontUnderlineType.Double:
					underline = 2;
					break;
				case FontUnderlineType.Accounting:
					underline = 33;
					break;
				case FontUnderlineType.DoubleAccounting:
					underline = 34;
					break;
				}
			}
			this.data[this.offset + 76] = underline;
			for (int i = 0; i < 3; i++)
			{
				this.data[this.offset + 77 + i] = 0;
			}
			// -1 when the font color is unmodified; otherwise the style's index for the color,
			// with 32767 passed as the default.
			int colorIndex = -1;
			if (this.style.IsModified(StyleModifyFlag.FontColor))
			{
				colorIndex = this.style.GetColorIndex(this.style.Font.InternalColor, (int)short.MaxValue);
			}
			Array.Copy(BitConverter.GetBytes(colorIndex), 0, this.data, this.offset + 80, 4);
			for (int i = 0; i < 4; i++)
			{
				this.data[this.offset + 84 + i] = 0;
			}
			// 152 when weight or italic is modified, else 154; a modified strikeout clears bit
			// 128, giving 24 or 26.
			int fontFlags = this.style.IsModified(StyleModifyFlag.FontWeight) || this.style.IsModified(StyleModifyFlag.FontItalic) ? 152 : 154;
			if (this.style.IsModified(StyleModifyFlag.FontStrike))
			{
				fontFlags &= -129;
			}
			Array.Copy(BitConverter.GetBytes(fontFlags), 0, this.data, this.offset + 88, 4);
			// 0 when the script or underline is modified, 1 otherwise; bytes 100–103 hold 1 only
			// for an unmodified weight.
			Array.Copy(BitConverter.GetBytes(this.style.IsModified(StyleModifyFlag.FontScript) ? 0 : 1), 0, this.data, this.offset + 92, 4);
			Array.Copy(BitConverter.GetBytes(this.style.IsModified(StyleModifyFlag.FontUnderline) ? 0 : 1), 0, this.data, this.offset + 96, 4);
			if (!this.style.IsModified(StyleModifyFlag.FontWeight))
			{
				this.data[this.offset + 100] = 1;
				this.data[this.offset + 101] = 0;
				this.data[this.offset + 102] = 0;
				this.data[this.offset + 103] = 0;
			}
			else
			{
				this.data[this.offset + 100] = 0;
				this.data[this.offset + 101] = 0;
				this.data[this.offset + 102] = 0;
				this.data[this.offset + 103] = 0;
			}
			for (int i = 0; i < 12; i++)
			{
				this.data[this.offset + 104 + i] = 0;
			}
			// The last word of the block is 1; offset then moves past all 118 bytes.
			Array.Copy(BitConverter.GetBytes((short)1), 0, this.data, this.offset + 116, 2);
			this.offset += 118;
		}

		/// <summary>
		/// Writes the 8-byte alignment block. Byte 0 packs the horizontal code, wrap (8), the
		/// vertical code shifted by 4 and justify-distributed (128); byte 1 holds rotation. Byte 2
		/// holds indent, shrink, merge and direction, and bytes 4–7 hold the full indent.
		/// </summary>
		private void WriteAlignment()
		{
			byte horizontal = 0;
			if (this.style.IsModified(StyleModifyFlag.HorizontalAlignment))
			{
				switch (this.style.HorizontalAlignment)
				{
				case TextAlignmentType.Left:
					horizontal = 1;
					break;
				case TextAlignmentType.Right:
					horizontal = 3;
					break;
				case TextAlignmentType.General:
					horizontal = 0;
					break;
				case TextAlignmentType.CenterAcross:
					horizontal = 6;
					break;
				case TextAlignmentType.Center:
					horizontal = 2;
					break;
				case TextAlignmentType.Distributed:
					horizontal = 7;
					break;
				case TextAlignmentType.Justify:
					horizontal = 5;
					break;
				case TextAlignmentType.Fill:
					horizontal = 4;
					break;
				}
			}
			this.data[this.offset] = horizontal;
			if (this.style.IsModified(StyleModifyFlag.WrapText) && this.style.IsTextWrapped)
			{
				this.data[this.offset] |= 8;
			}
			// Bottom (2) is the default when vertical alignment is unmodified; Center gives 1 << 4
			// = 16.
			int vertical = 2;
			if (this.style.IsModified(StyleModifyFlag.VerticalAlignment))
			{
				switch (this.style.VerticalAlignment)
				{
				case TextAlignmentType.Top:
					vertical = 0;
					break;
				case TextAlignmentType.Center:
					vertical = 1;
					break;
				case TextAlignmentType.Bottom:
					vertical = 2;
					break;
				case TextAlignmentType.Justify:
					vertical = 3;
					break;
				case TextAlignmentType.Distributed:
					vertical = 4;
					break;
				}
			}
			this.data[this.offset] |= (byte)(vertical << 4);
			if (this.style.IsJustifyDistributed)
			{
				this.data[this.offset] |= 128;
			}
			if (this.style.IsModified(StyleModifyFlag.Rotation))
			{
				int rotationAngle = this.style.RotationAngle;
				// Negative angles map past 90, so -30 becomes 120.
				if (rotationAngle < 0)
				{
					rotationAngle = 90 - rotationAngle;
				}
				this.data[this.offset + 1] = (byte)rotationAngle;
			}
			// Indent is capped to 4 bits here, so 20 is stored as 15, while bytes 4–7 keep 20.
			if (this.style.IndentLevel <= 15)
			{
				this.data[this.offset + 2] = (byte)this.style.IndentLevel;
			}
			else
			{
				this.data[this.offset + 2] = 15;
			}
			if (this.style.ShrinkToFit)
			{
				this.data[this.offset + 2] |= 16;
			}
			if (this.style.MergedCell)
			{
				this.data[this.offset + 2] |= 32;
			}
			if (this.style.IsModified(StyleModifyFlag.TextDirection))
			{
				int direction = 0;
				switch (this.style.TextDirection)
				{
				case TextDirectionType.Context:
					direction = 0;
					break;
				case TextDirectionType.LeftToRight:
					direction = 1;
					break;
				case TextDirectionType.RightToLeft:
					direction = 2;
					break;
				}
				// Direction sits in bits 6 and 7 of byte 2, beside shrink (16) and merge (32).
				this.data[this.offset + 2] |= (byte)(direction << 6);
			}
			Array.Copy(BitConverter.GetBytes(this.style.IndentLevel), 0, this.data, this.offset + 4, 4);
			this.offset += 8;
		}

		/// <summary>
		/// Packs 4-bit line styles for left, right, top and bottom into bits 0, 4, 8 and 12 of a
		/// word, and 7-bit color indexes into bits 0, 7, 16 and 23 of a dword; unmodified sides
		/// stay zero. Left style 1 with color 8 alone gives 0x0001 and 8.
		/// </summary>
		private void WriteBorders()
		{
			int lineStyles = 0;
			int colors = 0;
			int colorIndex = 64;
			if (this.style.IsModified(StyleModifyFlag.LeftBorder))
			{
				lineStyles |= (int)this.style.Borders[BorderType.LeftBorder].LineStyle;
				colorIndex = this.style.GetColorIndex(this.style.Borders[BorderType.LeftBorder].InternalColor, 64);
				colors |= colorIndex;
			}
			if (this.style.IsModified(StyleModifyFlag.RightBorder))
			{
				lineStyles |= (int)this.style.Borders[BorderType.RightBorder].LineStyle << 4;
				colorIndex = this.style.GetColorIndex(this.style.Borders[BorderType.RightBorder].InternalColor, 64);
				colors |= colorIndex << 7;
			}
			if (this.style.IsModified(StyleModifyFlag.TopBorder))
			{
				lineStyles |= (int)this.style.Borders[BorderType.TopBorder].LineStyle << 8;
				colorIndex = this.style.GetColorIndex(this.style.Borders[BorderType.TopBorder].InternalColor, 64);
				colors |= colorIndex << 16;
			}
			if (this.style.IsModified(StyleModifyFlag.BottomBorder))
			{
				lineStyles |= (int)this.style.Borders[BorderType.BottomBorder].LineStyle << 12;
				colorIndex = this.style.GetColorIndex(this.style.Borders[BorderType.BottomBorder].InternalColor, 64);
				colors |= colorIndex << 23;
			}
			Array.Copy(BitConverter.GetBytes((short)lineStyles), 0, this.data, this.offset, 2);
			Array.Copy(BitConverter.GetBytes(colors), 0, this.data, this.offset + 2, 4);
			this.data[this.offset + 6] = 0;
			this.data[this.offset + 7] = 0;
			this.offset += 8;
		}

		private void WritePattern()
		{
			// The pattern goes in bits 10–15 of the first word. The second word packs the
			// foreground index in bits 0–6 and the background in bits 7–13 (defaults 64 and 65),
			// written whether or not the colors were modified. Foreground 10 with background 65
			// gives 10 + 65 × 128 = 8330.
			int pattern = 0;
			int colors = 0;
			if (this.style.IsModified(StyleModifyFlag.Pattern))
			{
				pattern |= (int)this.style.Pattern << 10;
			}
			Array.Copy(BitConverter.GetBytes((short)pattern), 0, this.data, this.offset, 2);
			bool isForeAuto = false;
			int foreIndex = this.style.ForeInternalColor.GetColorPaletteIndex(this.style.Sheets, 64, true, out isForeAuto);
			colors |= foreIndex;
			bool isBackAuto = false;
			int backIndex = this.style.BackgroundInternalColor.GetColorPaletteIndex(this.style.Sheets, 65, true, out isBackAuto);
			colors |= backIndex << 7;
			Array.Copy(BitConverter.GetBytes((short)colors), 0, this.data, this.offset + 2, 2);
			this.offset += 4;
		}

		/// <summary>
		/// Two-byte block with locked in bit 0 and hidden formula in bit 1 of the first byte.
		/// </summary>
		private void WriteProtection()
		{
			if (this.style.IsLocked)
			{
				this.data[this.offset] |= 1;
			}
			if (this.style.IsFormulaHidden)
			{
				this.data[this.offset] |= 2;
			}
			this.offset += 2;
		}
	}
}
