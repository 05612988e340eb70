/*
 * Encodes a Style's modified formatting as the body of record 2189. SetStyle turns each flagged
 * property into a self-describing entry (a two-byte type, a two-byte entry size, then the value)
 * and collects the entries in list. It then sizes the body as an 18-byte header plus all entries,
 * fills the header and copies the entries in the order they were collected. The private WriteProp
 * helpers and WriteBorder each build one entry. WritePropColor and WriteBorder build theirs in
 * this.data, and WriteColor also writes into this.data, so the record's own body can only be
 * allocated after every entry is built. Most entries appear only when the style flags that
 * property as modified.
 */
using System;
using System.Collections;
using System.Text;
namespace Aspose.Cells.Record
{
	internal class DxfRecord : BIFFRecord
	{
		/// <summary>
		/// Entries built by SetStyle, each a finished byte array; the list is replaced on every
		/// call.
		/// </summary>
		private ArrayList list;

		internal DxfRecord()
		{
			this.Identifier = 2189;
		}

		/// <summary>
		/// isOutRange adds bit 2 to header byte 12; wb is needed only to resolve display colors.
		/// </summary>
		internal void SetStyle(Style style, bool isOutRange, Workbook wb)
		{
			this.list = new ArrayList();
			// Header size: bytes 0–1 repeat the identifier, byte 12 holds flags and bytes 16–17
			// hold the entry count, so entries start at offset 18.
			int size = 18;
			if (style.GetInternalFont() != null && style.IsModified(StyleModifyFlag.Font))
			{
				Font font = style.Font;
				if (style.IsModified(StyleModifyFlag.FontColor))
				{
					bool isAuto = false;
					int colorIndex = font.GetColorIndex(false, out isAuto);
					// Font color entry of 12 bytes: the entry header plus the 8-byte color that
					// WriteColor writes.
					this.list.Add(this.WritePropColor(5, font.InternalColor, colorIndex, false, wb));
				}
				if (style.IsModified(StyleModifyFlag.FontName) && font.Name != null)
				{
					this.list.Add(this.WritePropString(24, font.Name));
				}
				if (style.IsModified(StyleModifyFlag.FontWeight))
				{
					this.list.Add(this.WritePropWord(25, (ushort)font.Weight));
				}
				if (style.IsModified(StyleModifyFlag.FontUnderline))
				{
					this.list.Add(this.WritePropWord(26, (ushort)OpenXLSB.XlsbUtil.ToFontUnderlineValue(font.Underline)));
				}
				if (style.IsModified(StyleModifyFlag.FontScript))
				{
					this.list.Add(this.WritePropWord(27, (ushort)font.Script));
				}
				// The scheme entry depends only on the font having a scheme, not on a modify flag,
				// though it still sits inside the font block.
				if (style.Font.Scheme != null)
					list.Add(this.WritePropByte(37, OpenXLSB.XlsbUtil.SetFontScheme(style.Font.Scheme)));
				if (style.IsModified(StyleModifyFlag.FontItalic))
				{
					this.list.Add(this.WritePropBool(28, font.IsItalic));
				}
				if (style.IsModified(StyleModifyFlag.FontStrike))
				{
					this.list.Add(this.WritePropBool(29, font.IsStrikeout));
				}
				if (style.IsModified(StyleModifyFlag.FontFamily))
				{
					this.list.Add(this.WritePropByte(35, (byte)font.Family));
				}
				if (style.IsModified(StyleModifyFlag.FontSize))
				{
					this.list.Add(this.WritePropDWord(36, font.FontHeight));
				}
			}
			// A number format produces two entries: the format string (type 38) and the format
			// number (type 41).
			if (style.IsModified(StyleModifyFlag.NumberFormat))
			{
				int internalNumber = style.GetInternalNumber();
				this.list.Add(this.WritePropString(38, style.InnerCustom));
				this.list.Add(this.WritePropWord(41, (ushort)internalNumber));
			}
			if (style.IsModified(StyleModifyFlag.Pattern) || style.IsModified(StyleModifyFlag.ForegroundColor) || style.IsModified(StyleModifyFlag.BackgroundColor))
			{
				// Computed whenever any of the three flags is set, but written only when the
				// pattern itself is modified.
				int background = OpenXLSB.XlsbUtil.ToBackgroundValue(style.Pattern);
				if (style.IsModified(StyleModifyFlag.Pattern))
					this.list.Add(this.WritePropByte(0, (byte)background));
				if (style.IsModified(StyleModifyFlag.ForegroundColor))
					this.list.Add(this.WritePropColor(1, style.ForeInternalColor, style.ForegroundColorIndex, false, wb));
				if (style.IsModified(StyleModifyFlag.BackgroundColor))
					this.list.Add(this.WritePropColor(2, style.BackgroundInternalColor, style.BackgroundColorIndex, false, wb));
			}
			// Every alignment property is written together when text direction, alignment,
			// rotation or wrapping is flagged as modified.
			if (style.IsModified(StyleModifyFlag.TextDirection) || style.IsModified(StyleModifyFlag.HorizontalAlignment) || style.IsModified(StyleModifyFlag.VerticalAlignment) || style.IsModified(StyleModifyFlag.Rotation) || style.IsModified(StyleModifyFlag.WrapText))
			{
				this.list.Add(this.WritePropByte(15, (byte)OpenXLSB.XlsbUtil.ToHAlignmentValue(style.HorizontalAlignment)));
				this.list.Add(this.WritePropByte(16, (byte)OpenXLSB.XlsbUtil.ToVAlignmentValue(style.VerticalAlignment)));
				// Negative angles are stored past 90: -45 becomes 90 - (-45) = 135, while 0 to 90
				// are kept as they are.
				int rotation = style.RotationAngle;
				if (rotation < 0)
				{
					rotation = 90 - rotation;
				}
				this.list.Add(this.WritePropByte(17, (byte)rotation));
				this.list.Add(this.WritePropWord(18, (ushort)style.IndentLevel));
				// Direction is written as 1 or 2 only for left-to-right and right-to-left; any
				// other direction writes no type 19 entry.
				if (style.TextDirection == TextDirectionType.LeftToRight)
				{
					this.list.Add(this.WritePropByte(19, 1));
				}
				else if (style.TextDirection == TextDirectionType.RightToLeft)
				{
					this.list.Add(this.WritePropByte(19, 2));
				}
				this.list.Add(this.WritePropBool(20, style.IsTextWrapped));
				this.list.Add(this.WritePropBool(22, style.ShrinkToFit));
			}
			// Each side has its own modify flag, so only the changed sides among types 6 to 12
			// appear.
			if (style.IsModified(StyleModifyFlag.Borders) && style.GetInternalBorders() != null)
			{
				BorderCollection internalBorders = style.GetInternalBorders();
				Border border = null;
				if (style.IsModified(StyleModifyFlag.TopBorder))
				{
					border = internalBorders[BorderType.TopBorder];
					this.list.Add(this.WriteBorder(6, border, wb));
				}
				if (style.IsModified(StyleModifyFlag.BottomBorder))
				{
					border = internalBorders[BorderType.BottomBorder];
					this.list.Add(this.WriteBorder(7, border, wb));
				}
				if (style.IsModified(StyleModifyFlag.LeftBorder))
				{
					border = internalBorders[BorderType.LeftBorder];
					this.list.Add(this.WriteBorder(8, border, wb));
				}
				if (style.IsModified(StyleModifyFlag.RightBorder))
				{
					border = internalBorders[BorderType.RightBorder];
					this.list.Add(this.WriteBorder(9, border, wb));
				}
				Border diagonalBorder = null;
				// Each diagonal flag adds a five-byte entry (type 13 or 14, value 1) marking that
				// direction; the line itself is written once, as type 10.
				if (style.IsModified(StyleModifyFlag.DiagonalUpBorder))
				{
					diagonalBorder = internalBorders[BorderType.DiagonalUp];
					this.list.Add(new byte[]
					{
						13,
						0,
						5,
						0,
						1
					});
				}
				if (style.IsModified(StyleModifyFlag.DiagonalDownBorder))
				{
					diagonalBorder = internalBorders[BorderType.DiagonalDown];
					this.list.Add(new byte[]
					{
						14,
						0,
						5,
						0,
						1
					});
				}
				// When both diagonals are flagged, the down diagonal's border is the one written,
				// since it was assigned last.
				if (diagonalBorder != null)
				{
					this.list.Add(this.WriteBorder(10, diagonalBorder, wb));
				}
				if (style.IsModified(StyleModifyFlag.VerticalBorder))
				{
					border = internalBorders[BorderType.Vertical];
					this.list.Add(this.WriteBorder(11, border, wb));
				}
				if (style.IsModified(StyleModifyFlag.HorizontalBorder))
				{
					border = internalBorders[BorderType.Horizontal];
					this.list.Add(this.WriteBorder(12, border, wb));
				}
			}
			if (style.IsModified(StyleModifyFlag.Locked))
			{
				this.list.Add(this.WritePropBool(43, style.IsLocked));
				this.list.Add(this.WritePropBool(44, style.IsFormulaHidden));
			}
			foreach (byte[] item in this.list)
			{
				size += item.Length;
			}
			// Allocated only now because WritePropColor and WriteBorder reassign this.data while
			// the entries are being built.
			this.data = new byte[size];
			this.Length = (short)size;
			// 141 + 8 × 256 = 2189, the identifier set in the constructor, stored low byte first.
			this.data[0] = 141;
			this.data[1] = 8;
			// Byte 12 always has bit 1 set; with isOutRange it becomes 3.
			this.data[12] = 1;
			if (isOutRange)
			{
				this.data[12] |= 2;
			}
			// The count goes at offset 16: position moves from 14 past two bytes that stay zero.
			int position = 14;
			position += 2;
			// Only the first two bytes of the int count are copied, so the count occupies a 16-bit
			// field.
			Array.Copy(BitConverter.GetBytes(this.list.Count), 0, this.data, position, 2);
			position += 2;
			foreach (byte[] item in this.list)
			{
				Array.Copy(item, 0, this.data, position, item.Length);
				position += item.Length;
			}
		}

		/// <summary>
		/// Booleans are byte entries holding 1 or 0.
		/// </summary>
		private byte[] WritePropBool(int type, bool boolValue)
		{
			return this.WritePropByte(type, (byte)(boolValue ? 1 : 0));
		}

		/// <summary>
		/// Five-byte entry: type at bytes 0–1, size 5 at byte 2 with byte 3 left zero, and the
		/// value at byte 4.
		/// </summary>
		private byte[] WritePropByte(int type, byte byteValue)
		{
			byte[] buffer = new byte[5];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, buffer, 0, 2);
			buffer[2] = 5;
			buffer[4] = byteValue;
			return buffer;
		}

		/// <summary>
		/// Six-byte entry with the 16-bit value at bytes 4–5.
		/// </summary>
		private byte[] WritePropWord(int type, ushort shortValue)
		{
			byte[] buffer = new byte[6];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, buffer, 0, 2);
			buffer[2] = 6;
			Array.Copy(BitConverter.GetBytes(shortValue), 0, buffer, 4, 2);
			return buffer;
		}

		/// <summary>
		/// Eight-byte entry with the 32-bit value at bytes 4–7, used here for the font height.
		/// </summary>
		private byte[] WritePropDWord(int type, int intValue)
		{
			byte[] buffer = new byte[8];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, buffer, 0, 2);
			buffer[2] = 8;
			Array.Copy(BitConverter.GetBytes(intValue), 0, buffer, 4, 4);
			return buffer;
		}

		/// <summary>
		/// Builds the 12-byte color entry in this.data. With isSet, only byte 4 is set (to 4) and
		/// the color bytes stay zero; otherwise WriteColor fills bytes 4–11, using index 64 for
		/// automatic colors.
		/// </summary>
		private byte[] WritePropColor(int type, InternalColor color, int colorIndex, bool isSet, Workbook wb)
		{
			this.data = new byte[12];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, this.data, 0, 2);
			this.data[2] = 12;
			if (isSet)
			{
				this.data[4] = 4;
				return this.data;
			}
			this.WriteColor(this.data, 4, color, 64, wb);
			return this.data;
		}

		/// <summary>
		/// Size is 6 plus two bytes per character, matching the UTF-16 bytes from Encoding.Unicode;
		/// a 4-character format gives 14 bytes, with the count 4 at bytes 4–5.
		/// </summary>
		private byte[] WritePropString(int type, string stringValue)
		{
			byte[] buffer = new byte[6 + stringValue.Length * 2];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, buffer, 0, 2);
			Array.Copy(BitConverter.GetBytes((ushort)buffer.Length), 0, buffer, 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)stringValue.Length), 0, buffer, 4, 2);
			byte[] bytes = Encoding.Unicode.GetBytes(stringValue);
			Array.Copy(bytes, 0, buffer, 6, bytes.Length);
			return buffer;
		}

		/// <summary>
		/// Fourteen-byte border entry: the 8-byte color at bytes 4–11 and the line style code at
		/// bytes 12–13.
		/// </summary>
		private byte[] WriteBorder(int type, Border border, Workbook wb)
		{
			this.data = new byte[14];
			Array.Copy(BitConverter.GetBytes((ushort)type), 0, this.data, 0, 2);
			this.data[2] = 14;
			this.WriteColor(this.data, 4, border.InternalColor, 64, wb);
			int cellBorderValue = OpenXLSB.XlsbUtil.ToCellBorderValue(border.LineStyle);
			Array.Copy(BitConverter.GetBytes((ushort)cellBorderValue), 0, this.data, 12, 2);
			return this.data;
		}
		/// <summary>
		/// Writes go to this.data, not to the data parameter; both callers pass this.data, so they
		/// are the same array. An automatic color takes three bytes: 1, then defaultIndex.
		/// </summary>
		internal void WriteColor(byte[] data, int offset, InternalColor internalColor, int defaultIndex, Workbook wb)
		{
			if (internalColor.InnerAuto)
			{
				this.data[offset] = 1;
				Array.Copy(BitConverter.GetBytes((ushort)defaultIndex), 0, this.data, offset + 1, 2);
				return;
			}
			// The first byte is the type code shifted left with bit 0 set; Theme (3) gives (3 <<
			// 1) + 1 = 7.
			this.data[offset] = (byte)((SetColorType(internalColor.ColorType) << 1) + 1);
			this.data[offset + 1] = (byte)internalColor.ColorValue;
			// Tint is scaled by 32767 and truncated: 0.5 gives 16383.5, stored as 16383.
			Array.Copy(BitConverter.GetBytes((short)(internalColor.Tint * 32767.0)), 0, this.data, offset + 2, 2);
			int displayRGB = internalColor.GetDisplayRGB(wb);
			// Red, green and blue of the display color follow in that order, then 255; 0x336699
			// yields 0x33, 0x66, 0x99, 0xFF.
			this.data[offset + 4] = (byte)((displayRGB & 0xFF0000) >> 16);
			this.data[offset + 5] = (byte)((displayRGB & 0xFF00) >> 8);
			this.data[offset + 6] = (byte)(displayRGB & 0xFF);
			this.data[offset + 7] = byte.MaxValue;
		}
		/// <summary>
		/// AutomaticIndex and any unlisted type map to 4.
		/// </summary>
		internal byte SetColorType(ColorType type)
		{
			switch (type)
			{
			case ColorType.Automatic:
				return 0;
			case ColorType.IndexedColor:
				return 1;
			case ColorType.RGB:
				return 2;
			case ColorType.Theme:
				return 3;
			case ColorType.AutomaticIndex:
			default:
				return 4;
			}
		}
	}
}
