/*
 * Serializes the modified parts of a Style into one tagged binary record made of a fixed header
 * and a list of property entries. BuildStyleRecord checks each StyleModifyFlag group (font, number
 * format, fill, alignment, borders, protection) and appends one byte-array entry per property
 * through the CreateEntry overloads. It then sizes Data to hold the header plus all entries and
 * copies them in order. Each entry begins with a two-byte property type and a length from byte 2,
 * with the value from byte 4, and colors go through WriteColor as an eight-byte block.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class StylePropertiesRecord : TaggedBlock
{
	/// <summary>
	/// Entries from the latest BuildStyleRecord call, in output order; recreated on each call.
	/// </summary>
	private ArrayList entries = null;

	internal StylePropertiesRecord()
	{
		SetTag(2189);
	}

	internal void BuildStyleRecord(Style style, bool hasFlag, Workbook workbook)
	{
		entries = new ArrayList();
		Border border;
		Font font;
		BorderCollection borders;
		int offset;
		// Entries start after an 18-byte header, so size begins there and grows by each entry's
		// length.
		int size = 18;
		int rotation;
		Border diagonalBorder;
		int fontColorValue;
		int numberFormatIndex;
		int patternCode;
		if (style.chzd() != null && style.IsModified(StyleModifyFlag.Font))
		{
			font = style.Font;
			if (style.IsModified(StyleModifyFlag.FontColor))
			{
				bool isSet = false;
				fontColorValue = font.cfel(false, out isSet);
				// Font color entry; false is passed for the automatic argument, so the color goes
				// through WriteColor.
				entries.Add(CreateEntry(5, font.cetw(), fontColorValue, false, workbook));
			}
			if (style.IsModified(StyleModifyFlag.FontName) && font.Name != null)
			{
				entries.Add(CreateEntry(24, font.Name));
			}
			if (style.IsModified(StyleModifyFlag.FontWeight))
			{
				entries.Add(CreateEntry(25, (ushort)font.cfer()));
			}
			if (style.IsModified(StyleModifyFlag.FontUnderline))
			{
				entries.Add(CreateEntry(26, (ushort)FormatCodeConverter.FontUnderlineToCode(font.Underline)));
			}
			if (style.IsModified(StyleModifyFlag.FontScript))
			{
				entries.Add(CreateEntry(27, (ushort)font.cfep()));
			}
			// The scheme entry is added whenever a scheme name is present, without checking a
			// modify flag.
			if (style.Font.cfel() != null)
			{
				entries.Add(CreateEntry(37, FormatCodeConverter.FontSchemeCodeFromName(style.Font.cfel())));
			}
			if (style.IsModified(StyleModifyFlag.FontItalic))
			{
				entries.Add(CreateEntry(28, font.IsItalic));
			}
			if (style.IsModified(StyleModifyFlag.FontStrike))
			{
				entries.Add(CreateEntry(29, font.IsStrikeout));
			}
			if (style.IsModified(StyleModifyFlag.FontFamily))
			{
				entries.Add(CreateEntry(35, font.cfes()));
			}
			if (style.IsModified(StyleModifyFlag.FontSize))
			{
				entries.Add(CreateEntry(36, font.cfet()));
			}
		}
		if (style.IsModified(StyleModifyFlag.NumberFormat))
		{
			numberFormatIndex = style.chza();
			// A number format adds two entries: type 38 from chzf and type 41 with the format
			// index.
			entries.Add(CreateEntry(38, style.chzf()));
			entries.Add(CreateEntry(41, (ushort)numberFormatIndex));
		}
		// The pattern code is computed once for the fill group, but pattern, foreground and
		// background are each written only when their own flag is set.
		if (style.IsModified(StyleModifyFlag.Pattern) || style.IsModified(StyleModifyFlag.ForegroundColor) || style.IsModified(StyleModifyFlag.BackgroundColor))
		{
			patternCode = FormatCodeConverter.BackgroundToCode(style.Pattern);
			if (style.IsModified(StyleModifyFlag.Pattern))
			{
				entries.Add(CreateEntry(0, (byte)patternCode));
			}
			if (style.IsModified(StyleModifyFlag.ForegroundColor))
			{
				entries.Add(CreateEntry(1, style.chxw, style.chys(), false, workbook));
			}
			if (style.IsModified(StyleModifyFlag.BackgroundColor))
			{
				entries.Add(CreateEntry(2, style.chxv, style.chyq(), false, workbook));
			}
		}
		// Any alignment-related change writes the whole alignment group: horizontal, vertical,
		// rotation, indent, direction, wrap and shrink.
		if (style.IsModified(StyleModifyFlag.TextDirection) || style.IsModified(StyleModifyFlag.HorizontalAlignment) || style.IsModified(StyleModifyFlag.VerticalAlignment) || style.IsModified(StyleModifyFlag.Rotation) || style.IsModified(StyleModifyFlag.WrapText))
		{
			entries.Add(CreateEntry(15, (byte)FormatCodeConverter.HorizontalAlignmentToCode(style.HorizontalAlignment)));
			entries.Add(CreateEntry(16, (byte)FormatCodeConverter.VerticalAlignmentToCode(style.VerticalAlignment)));
			rotation = style.RotationAngle;
			// Negative angles are mapped above 90 so they fit an unsigned byte: -45 becomes 135.
			if (rotation < 0)
			{
				rotation = 90 - rotation;
			}
			entries.Add(CreateEntry(17, (byte)rotation));
			entries.Add(CreateEntry(18, (ushort)style.IndentLevel));
			// Direction is written only for left-to-right (1) or right-to-left (2); any other
			// value adds no entry.
			if (style.TextDirection == TextDirectionType.LeftToRight)
			{
				entries.Add(CreateEntry(19, (byte)1));
			}
			else if (style.TextDirection == TextDirectionType.RightToLeft)
			{
				entries.Add(CreateEntry(19, (byte)2));
			}
			entries.Add(CreateEntry(20, style.IsTextWrapped));
			entries.Add(CreateEntry(22, style.ShrinkToFit));
		}
		if (style.IsModified(StyleModifyFlag.Borders) && style.chyu() != null)
		{
			borders = style.chyu();
			border = null;
			if (style.IsModified(StyleModifyFlag.TopBorder))
			{
				border = borders[BorderType.TopBorder];
				entries.Add(CreateEntry(6, border, workbook));
			}
			if (style.IsModified(StyleModifyFlag.BottomBorder))
			{
				border = borders[BorderType.BottomBorder];
				entries.Add(CreateEntry(7, border, workbook));
			}
			if (style.IsModified(StyleModifyFlag.LeftBorder))
			{
				border = borders[BorderType.LeftBorder];
				entries.Add(CreateEntry(8, border, workbook));
			}
			if (style.IsModified(StyleModifyFlag.RightBorder))
			{
				border = borders[BorderType.RightBorder];
				entries.Add(CreateEntry(9, border, workbook));
			}
			// Each diagonal flag adds its own one-byte marker entry, but only one diagonal border
			// line is written; when both flags are set, the down diagonal's border is used.
			diagonalBorder = null;
			if (style.IsModified(StyleModifyFlag.DiagonalUpBorder))
			{
				diagonalBorder = borders[BorderType.DiagonalUp];
				entries.Add(new byte[5] { 13, 0, 5, 0, 1 });
			}
			if (style.IsModified(StyleModifyFlag.DiagonalDownBorder))
			{
				diagonalBorder = borders[BorderType.DiagonalDown];
				entries.Add(new byte[5] { 14, 0, 5, 0, 1 });
			}
			if (diagonalBorder != null)
			{
				entries.Add(CreateEntry(10, diagonalBorder, workbook));
			}
			if (style.IsModified(StyleModifyFlag.VerticalBorder))
			{
				border = borders[BorderType.Vertical];
				entries.Add(CreateEntry(11, border, workbook));
			}
			if (style.IsModified(StyleModifyFlag.HorizontalBorder))
			{
				border = borders[BorderType.Horizontal];
				entries.Add(CreateEntry(12, border, workbook));
			}
		}
		// Locked and formula-hidden are written together under the Locked flag.
		if (style.IsModified(StyleModifyFlag.Locked))
		{
			entries.Add(CreateEntry(43, style.IsLocked));
			entries.Add(CreateEntry(44, style.IsFormulaHidden));
		}
		// Entry lengths are summed first so Data can be allocated at its final size before
		// copying.
		byte[][] array = entries.ToArray(typeof(byte[])) as byte[][];
		foreach (byte[] entry in array)
		{
			size += entry.Length;
		}
		Data = new byte[size];
		SetSize((short)size);
		Data[0] = 141;
		Data[1] = 8;
		// Byte 12 always gets bit 1, and hasFlag adds bit 2.
		Data[12] = 1;
		if (hasFlag)
		{
			Data[12] |= 2;
		}
		offset = 14;
		// The entry count goes at offset 16, taken as the first two bytes BitConverter gives for
		// the int, just before the entries at offset 18.
		offset += 2;
		Array.Copy(BitConverter.GetBytes(entries.Count), 0, Data, offset, 2);
		offset += 2;
		byte[][] array2 = array;
		foreach (byte[] entry in array2)
		{
			Array.Copy(entry, 0, Data, offset, entry.Length);
			offset += entry.Length;
		}
	}

	/// <summary>
	/// Booleans become one-byte entries holding 1 or 0.
	/// </summary>
	private byte[] CreateEntry(int type, bool value)
	{
		return CreateEntry(type, (byte)(value ? 1 : 0));
	}

	/// <summary>
	/// Five-byte entry: type in bytes 0-1, total length 5 in byte 2, value in byte 4.
	/// </summary>
	private byte[] CreateEntry(int type, byte value)
	{
		byte[] entry = new byte[5];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, entry, 0, 2);
		entry[2] = 5;
		entry[4] = value;
		return entry;
	}

	/// <summary>
	/// Six-byte entry with the ushort value in bytes 4-5.
	/// </summary>
	private byte[] CreateEntry(int type, ushort value)
	{
		byte[] entry = new byte[6];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, entry, 0, 2);
		entry[2] = 6;
		Array.Copy(BitConverter.GetBytes(value), 0, entry, 4, 2);
		return entry;
	}

	/// <summary>
	/// Eight-byte entry with the int value in bytes 4-7.
	/// </summary>
	private byte[] CreateEntry(int type, int value)
	{
		byte[] entry = new byte[8];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, entry, 0, 2);
		entry[2] = 8;
		Array.Copy(BitConverter.GetBytes(value), 0, entry, 4, 4);
		return entry;
	}

	/// <summary>
	/// Builds the 12-byte color entry in Data, where WriteColor fills bytes 4 to 11; the automatic
	/// case only sets byte 4 to 4 and leaves the rest zero.
	/// </summary>
	private byte[] CreateEntry(int type, CellColor2 color, int colorValue, bool isAutomatic, Workbook workbook)
	{
		Data = new byte[12];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, Data, 0, 2);
		Data[2] = 12;
		if (isAutomatic)
		{
			Data[4] = 4;
			return Data;
		}
		WriteColor(Data, 4, color, 64, workbook);
		return Data;
	}

	/// <summary>
	/// String entry: type, total length as a ushort in bytes 2-3, character count in bytes 4-5,
	/// then UTF-16 text; a 5-character name gives 6 + 10 = 16 bytes.
	/// </summary>
	private byte[] CreateEntry(int type, string value)
	{
		byte[] entry = new byte[6 + value.Length * 2];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, entry, 0, 2);
		Array.Copy(BitConverter.GetBytes((ushort)entry.Length), 0, entry, 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)value.Length), 0, entry, 4, 2);
		byte[] text = System.Text.Encoding.Unicode.GetBytes(value);
		Array.Copy(text, 0, entry, 6, text.Length);
		return entry;
	}

	/// <summary>
	/// 14-byte border entry: color block in bytes 4-11 and the line style code in bytes 12-13.
	/// </summary>
	private byte[] CreateEntry(int type, Border border, Workbook workbook)
	{
		Data = new byte[14];
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, Data, 0, 2);
		Data[2] = 14;
		WriteColor(Data, 4, border.cbia, 64, workbook);
		Array.Copy(BitConverter.GetBytes((ushort)FormatCodeConverter.CellBorderToCode(border.LineStyle)), 0, Data, 12, 2);
		return Data;
	}

	internal void WriteColor(byte[] buffer, int offset, CellColor2 color, int autoIndex, Workbook workbook)
	{
		// An automatic color is written as flag byte 1 followed by autoIndex; the callers here
		// pass 64.
		if (color.IsAutomatic())
		{
			Data[offset] = 1;
			Array.Copy(BitConverter.GetBytes((ushort)autoIndex), 0, Data, offset + 1, 2);
			return;
		}
		// Otherwise byte 0 holds the type code shifted left plus 1, so RGB (2) gives 5; byte 1
		// holds the indexed value, bytes 2-3 the tint scaled to a short (0.5 gives 16383), then
		// red, green, blue and 255.
		Data[offset] = (byte)((ToColorTypeCode(color.GetColorType()) << 1) + 1);
		Data[offset + 1] = (byte)color.GetIndexedValue();
		Array.Copy(BitConverter.GetBytes((short)(color.GetTint() * 32767.0)), 0, Data, offset + 2, 2);
		int argb = color.GetArgb(workbook);
		Data[offset + 4] = (byte)((argb & 0xFF0000) >> 16);
		Data[offset + 5] = (byte)((argb & 0xFF00) >> 8);
		Data[offset + 6] = (byte)argb;
		Data[offset + 7] = byte.MaxValue;
	}

	internal byte ToColorTypeCode(ColorType colorType)
	{
		// Color types not listed fall back to code 4, the same as AutomaticIndex.
		switch (colorType)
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
			return 4;
		default:
			return 4;
		}
	}
}
