/*
 * Encodes a pivot table format's style as a differential style record that starts with a 4-byte
 * option word at offset 0 and a 2-byte one at offset 4. The constructor builds data only when the
 * format yields a style. Init sizes the record by adding a fixed block for each modified group and
 * setting that group's bit in option1, then ToBin fills the blocks in the same order, so Init's
 * sizes must equal ToBin's advances. Within each group, ToBin sets an option1 bit for each
 * sub-property left unmodified.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxDXFRecord : BIFFRecord
	{
		private PivotTableFormat format = null;

		private Style style = null;

		/// <summary>
		/// Group bits are set in Init and per-property bits in ToBin; the word reaches data only at
		/// the end of ToBin.
		/// </summary>
		private uint option1 = 0u;

		/// <summary>
		/// Starting value of the second option word; 1 is ORed in for a custom number format and 4
		/// for outline borders.
		/// </summary>
		private ushort option2 = 32774;

		internal SxDXFRecord(PivotTableFormat format)
		{
			this.format = format;
			Identifier = 244;
			style = format.GetReadStyle();
			if (style != null)
			{
				Init();
			}
		}

		private void Init()
		{
			// Sizing starts after the two option words.
			int num = 6;
			if (style.IsModified(StyleModifyFlag.NumberFormat))
			{
				string text = style.InnerCustom;
				// A custom format string takes 4 bytes plus its encoded string; otherwise two
				// bytes hold a zero and style.Number.
				if (text != null && text.Length > 0)
				{
					option2 |= 1;
					num += 4 + BiffStringHelper.StringBytesLength(text);
				}
				else
				{
					num += 2;
				}
				option1 |= 33554432u;
			}
			// Each group adds the block size that ToBin advances past: font 118, alignment 8,
			// borders 8, shading 4 and protection 2.
			if (style.IsModified(StyleModifyFlag.Font))
			{
				option1 |= 67108864u;
				num += 118;
			}
			if (style.IsModified(StyleModifyFlag.AlignmentSettings))
			{
				option1 |= 134217728u;
				num += 8;
			}
			if (style.IsModified(StyleModifyFlag.Borders))
			{
				option1 |= 268435456u;
				num += 8;
			}
			if (style.IsModified(StyleModifyFlag.CellShading))
			{
				option1 |= 536870912u;
				num += 4;
			}
			if (style.IsModified(StyleModifyFlag.ProtectionSettings))
			{
				option1 |= 1073741824u;
				num += 2;
			}
			XFExternsionPropertyCollection xFExternsionPropertyCollection = format.GatherStyle();
			if (xFExternsionPropertyCollection != null)
			{
				// Extension properties add an 8-byte header ahead of their own bytes.
				num += 8 + XFExtensionRecord.Size(xFExternsionPropertyCollection);
			}
			Length = (short)num;
			data = new byte[Length];
			ToBin(xFExternsionPropertyCollection);
		}

		private void ToBin(XFExternsionPropertyCollection xfEx)
		{
			int num = 6;
			if (style.IsModified(StyleModifyFlag.NumberFormat))
			{
				string text = style.InnerCustom;
				if (text != null && text.Length > 0)
				{
					num += 2;
					int num2 = BiffStringHelper.WriteStringWithSize(data, ref num, text);
					// The number-format block starts at offset 6, so its first two bytes get the
					// string's written size plus 2.
					Array.Copy(BitConverter.GetBytes((short)(num2 + 2)), 0, data, 6, 2);
				}
				else
				{
					data[num++] = 0;
					data[num++] = (byte)style.Number;
				}
			}
			if (style.IsModified(StyleModifyFlag.Font))
			{
				// The font block is 118 bytes: name length at +0 and the name from +1 within the
				// first 64, size at +64, style bits at +68, weight at +72, script at +74,
				// underline at +76, color at +80 and a 1 at +116.
				for (int i = 0; i < 64; i++)
				{
					data[num + i] = 0;
				}
				if (style.IsModified(StyleModifyFlag.FontName))
				{
					BiffStringHelper.WriteStringWithoutSize(data, num + 1, style.Font.Name);
					data[num] = (byte)style.Font.Name.Length;
				}
				if (style.IsModified(StyleModifyFlag.FontSize))
				{
					// The size is stored multiplied by 20, so 11 becomes 220; an unmodified size
					// writes -1.
					Array.Copy(BitConverter.GetBytes(style.Font.Size * 20), 0, data, num + 64, 4);
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(-1), 0, data, num + 64, 4);
				}
				if (style.IsModified(StyleModifyFlag.FontItalic))
				{
					if (style.Font.IsItalic)
					{
						data[num + 68] |= 2;
					}
				}
				else
				{
					// An unmodified italic sets the same 2 bit at +88 instead of +68, and
					// strikeout does the same with 128; unmodified weight, script and underline
					// write a 1 at +100, +92 and +96.
					data[num + 88] |= 2;
				}
				if (style.IsModified(StyleModifyFlag.FontWeight))
				{
					Array.Copy(BitConverter.GetBytes((ushort)style.Font.Weight), 0, data, num + 72, 2);
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(1), 0, data, num + 100, 4);
				}
				if (style.IsModified(StyleModifyFlag.FontStrike))
				{
					if (style.Font.IsStrikeout)
					{
						data[num + 68] |= 128;
					}
				}
				else
				{
					data[num + 88] |= 128;
				}
				if (style.IsModified(StyleModifyFlag.FontScript))
				{
					// Subscript writes 2, superscript 1 and normal 0.
					short value = (short)(style.Font.IsSuperscript ? 1 : 0);
					if (style.Font.IsSubscript)
					{
						value = 2;
					}
					Array.Copy(BitConverter.GetBytes(value), 0, data, num + 74, 2);
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(1), 0, data, num + 92, 4);
				}
				if (style.IsModified(StyleModifyFlag.FontUnderline))
				{
					byte b = 0;
					switch (style.Font.Underline)
					{
					case FontUnderlineType.Single:
						b = 1;
						break;
					case FontUnderlineType.Double:
						b = 2;
						break;
					case FontUnderlineType.Accounting:
						b = 33;
						break;
					case FontUnderlineType.DoubleAccounting:
						b = 34;
						break;
					}
					data[num + 76] = b;
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(1), 0, data, num + 96, 4);
				}
				int value2 = -1;
				if (style.IsModified(StyleModifyFlag.FontColor))
				{
					value2 = style.GetColorIndex(style.Font.InternalColor, 32767);
				}
				// The color stays -1 when it is unmodified.
				Array.Copy(BitConverter.GetBytes(value2), 0, data, num + 80, 4);
				Array.Copy(BitConverter.GetBytes((short)1), 0, data, num + 116, 2);
				num += 118;
			}
			if (style.IsModified(StyleModifyFlag.AlignmentSettings))
			{
				// The alignment block is 8 bytes: horizontal in the low bits of +0, wrap as its 8
				// bit and vertical in its high nibble, rotation at +1, indent, shrink and
				// direction in +2, and a larger indent at +4.
				if (style.IsModified(StyleModifyFlag.HorizontalAlignment))
				{
					data[num] |= (byte)EnumHelper.ToTextAlignmentValue(style.HorizontalAlignment, vertical: false);
				}
				else
				{
					option1 |= 1u;
				}
				if (style.IsModified(StyleModifyFlag.VerticalAlignment))
				{
					data[num] |= (byte)(EnumHelper.ToTextAlignmentValue(style.VerticalAlignment, vertical: true) << 4);
				}
				else
				{
					option1 |= 2u;
				}
				if (style.IsModified(StyleModifyFlag.WrapText))
				{
					if (style.IsTextWrapped)
					{
						data[num] |= 8;
					}
				}
				else
				{
					option1 |= 4u;
				}
				if (style.IsModified(StyleModifyFlag.Rotation))
				{
					// Negative angles map above 90: -30 is stored as 120.
					data[num + 1] = (byte)(style.RotationAngle < 0 ? 90 - style.RotationAngle : style.RotationAngle);
				}
				else
				{
					option1 |= 8u;
				}
				// Whenever the alignment group is present, option1 gets the 16 and 128 bits.
				option1 |= 16u;
				if (style.IsModified(StyleModifyFlag.Indent))
				{
					// Indents up to 15 go in the low bits of +2 with +4 set to 255; 16 and above
					// are stored whole at +4.
					if (style.IndentLevel <= 15)
					{
						data[num + 2] |= (byte)style.IndentLevel;
						data[num + 4] = byte.MaxValue;
					}
					else
					{
						data[num + 4] = (byte)style.IndentLevel;
					}
				}
				else
				{
					option1 |= 32u;
				}
				if (style.IsModified(StyleModifyFlag.ShrinkToFit))
				{
					if (style.ShrinkToFit)
					{
						data[num + 2] |= 16;
					}
				}
				else
				{
					option1 |= 64u;
				}
				option1 |= 128u;
				if (style.IsModified(StyleModifyFlag.TextDirection))
				{
					byte b2 = 0;
					switch (style.TextDirection)
					{
					case TextDirectionType.LeftToRight:
						b2 = 1;
						break;
					case TextDirectionType.RightToLeft:
						b2 = 2;
						break;
					}
					// Direction codes 1 and 2 land in the top two bits of +2, and any other
					// direction leaves 0.
					data[num + 2] |= (byte)(b2 << 6);
				}
				else
				{
					option1 |= 2147483648u;
				}
				num += 8;
			}
			if (style.IsModified(StyleModifyFlag.Borders))
			{
				if (style.Borders.Outline)
				{
					option2 |= 4;
				}
				// value3 packs the four line styles in nibbles, from left lowest to bottom
				// highest. value4 holds the left and right colors in 7-bit fields plus the
				// diagonal-down and diagonal-up flags at bits 14 and 15. num2 holds the top and
				// bottom colors, the diagonal color from bit 14 and the diagonal style from bit
				// 21.
				ushort value3 = 0;
				ushort value4 = 0;
				uint num2 = 0u;
				int value5 = 64;
				if (style.IsModified(StyleModifyFlag.LeftBorder))
				{
					value3 |= (ushort)style.Borders[BorderType.LeftBorder].LineStyle;
					value5 = style.GetColorIndex(style.Borders[BorderType.LeftBorder].InternalColor, 64);
					value4 |= (ushort)value5;
				}
				else
				{
					option1 |= 1024u;
				}
				if (style.IsModified(StyleModifyFlag.RightBorder))
				{
					value3 |= (ushort)((int)style.Borders[BorderType.RightBorder].LineStyle << 4);
					value5 = style.GetColorIndex(style.Borders[BorderType.RightBorder].InternalColor, 64);
					value4 |= (ushort)(value5 << 7);
				}
				else
				{
					option1 |= 2048u;
				}
				if (style.IsModified(StyleModifyFlag.TopBorder))
				{
					value3 |= (ushort)((int)style.Borders[BorderType.TopBorder].LineStyle << 8);
					value5 = style.GetColorIndex(style.Borders[BorderType.TopBorder].InternalColor, 64);
					num2 |= (uint)value5;
				}
				else
				{
					option1 |= 4096u;
				}
				if (style.IsModified(StyleModifyFlag.BottomBorder))
				{
					value3 |= (ushort)((int)style.Borders[BorderType.BottomBorder].LineStyle << 12);
					value5 = style.GetColorIndex(style.Borders[BorderType.BottomBorder].InternalColor, 64);
					num2 |= (uint)(value5 << 7);
				}
				else
				{
					option1 |= 8192u;
				}
				if (style.IsModified(StyleModifyFlag.DiagonalDownBorder))
				{
					value4 |= 16384;
					// Both diagonals write into the same style and color fields of num2.
					num2 |= (uint)((int)style.Borders[BorderType.DiagonalDown].LineStyle << 21);
					value5 = style.GetColorIndex(style.Borders[BorderType.DiagonalDown].InternalColor, 64);
					num2 |= (uint)(value5 << 14);
				}
				else
				{
					option1 |= 16384u;
				}
				if (style.IsModified(StyleModifyFlag.DiagonalUpBorder))
				{
					value4 |= 32768;
					num2 |= (uint)((int)style.Borders[BorderType.DiagonalUp].LineStyle << 21);
					value5 = style.GetColorIndex(style.Borders[BorderType.DiagonalUp].InternalColor, 64);
					num2 |= (uint)(value5 << 14);
				}
				else
				{
					option1 |= 32768u;
				}
				Array.Copy(BitConverter.GetBytes(value3), 0, data, num, 2);
				Array.Copy(BitConverter.GetBytes(value4), 0, data, num + 2, 2);
				Array.Copy(BitConverter.GetBytes(num2), 0, data, num + 4, 4);
				num += 8;
			}
			if (style.IsModified(StyleModifyFlag.CellShading))
			{
				int num3 = 0;
				int num4 = 0;
				if (style.IsModified(StyleModifyFlag.Pattern))
				{
					// Pattern goes in bits 10 and up of the first word; the second word holds the
					// foreground color in its low 7 bits and the background color in the next 7.
					num3 |= (int)style.Pattern << 10;
				}
				else
				{
					option1 |= 65536u;
				}
				Array.Copy(BitConverter.GetBytes((short)num3), 0, data, num, 2);
				int num5 = 64;
				if (style.IsModified(StyleModifyFlag.ForegroundColor))
				{
					num5 = style.GetColorIndex(style.ForeInternalColor, 64);
					num4 |= num5;
				}
				else
				{
					option1 |= 131072u;
				}
				if (style.IsModified(StyleModifyFlag.BackgroundColor))
				{
					num5 = style.GetColorIndex(style.BackgroundInternalColor, 65);
					num4 |= num5 << 7;
				}
				else
				{
					option1 |= 262144u;
				}
				Array.Copy(BitConverter.GetBytes((short)num4), 0, data, num + 2, 2);
				num += 4;
			}
			if (style.IsModified(StyleModifyFlag.ProtectionSettings))
			{
				// In this 2-byte block, locked sets the 1 bit and hidden formula the 2 bit.
				if (style.IsModified(StyleModifyFlag.Locked))
				{
					if (style.IsLocked)
					{
						data[num] |= 1;
					}
				}
				else
				{
					option1 |= 256u;
				}
				if (style.IsModified(StyleModifyFlag.HideFormula))
				{
					if (style.IsFormulaHidden)
					{
						data[num] |= 2;
					}
				}
				else
				{
					option1 |= 512u;
				}
				num += 2;
			}
			// The option words are written last because the groups above keep adding bits to
			// option1 and option2.
			Array.Copy(BitConverter.GetBytes(option1), 0, data, 0, 4);
			Array.Copy(BitConverter.GetBytes(option2), 0, data, 4, 2);
			if (xfEx != null)
			{
				// The extension header is two zero bytes, 255 255, two zero bytes and the 16-bit
				// property count, followed by what XFExtensionRecord.Write writes.
				num += 2;
				data[num] = byte.MaxValue;
				data[num + 1] = byte.MaxValue;
				num += 2;
				num += 2;
				Array.Copy(BitConverter.GetBytes((ushort)xfEx.Count), 0, data, num, 2);
				num += 2;
				num = XFExtensionRecord.Write(xfEx, data, num);
			}
		}
	}
}
