/*
 * Decodes the bit-packed bytes of font, cell-format, fill, border and view-setting records into
 * Font, Style and WorksheetViewSettings objects by overriding hooks of LegacyWorkbookReader.
 * LoadFromStream drives two passes over the same stream, rewinding between them, and turns IO or
 * invalid-data failures into a warning. ReadStyleRecord handles a format record: it decodes the
 * format, font, protection and alignment bits itself and hands bytes 6 and 8 to ReadFill and
 * ReadBorders.
 */
namespace Aspose.Cells
{
	using System;
	using System.IO;

    internal class CellStyleReader : LegacyWorkbookReader
    {
		internal CellStyleReader(Aspose.Cells.Workbook workbook, Aspose.Cells.LoadOptions options, int ver) : base(workbook, options, ver)
		{
			this.bwwh = 0;
		}
		/// <summary>
		/// Reads three bytes into bwwg, then builds a holder that pairs the string returned by lqo
		/// with the current cjfh count.
		/// </summary>
		internal override ByteRecordHolder ReadSharedString(BinaryStreamReader bdsW)
		{
			this.bwxk(bdsW, 3);
			ByteRecordHolder palette = new ByteRecordHolder();
			ushort rgb = (ushort) this.bwvm.cjfh().Count;
			this.bwwi[0] = 2;
			// bwwi[0], which is passed to lqo, becomes 0 when the first byte read plus one equals
			// bwwf, otherwise 2; the assignment of 2 above is always replaced here.
			if (this.bwwg[0] + 1 == this.bwwf)
			{
				this.bwwi[0] = 0;
			}
			else
			{
				this.bwwi[0] = 2;
			}
			string linename = this.lqo(this.bwxp(), this.bwwi);
			palette.brhm(linename, rgb);
			return palette;
		}
		internal override void LoadFromStream(Stream stream)
		{
			MemoryStream ms;
			// The second pass rewinds with Seek to offset 0, so a non-seekable input is first
			// copied into a MemoryStream positioned at its start.
			if (!stream.CanSeek)
			{
				ms = new MemoryStream();
				Stream outStm = ms;
				StreamUtilities.CopyStream(stream, outStm);
				ms.Position = 0;
				stream = ms;
			}
			BinaryStreamReader bdsW = new BinaryStreamReader(stream);
			bool busy = false;
			this.bwvm.cjex();
			// Default styles are installed only when bwvr is false.
			if (!this.bwvr)
			{
				((StyleCollection2) this.bwvm.cjfi()).InitDefaultStyles();
			}
			try
			{
				this.bwxt(bdsW);
				// bwvw records the index of the last style present after the first pass.
				this.bwvw = this.bwvm.cjfi().StyleCount() - 1;
				stream.Seek((long) 0, SeekOrigin.Begin);
				// An empty collection gets one entry, so the second pass never starts with zero
				// entries.
				if (this.bwvm.Count == 0)
				{
					this.bwvm.Add();
				}
				this.bwyn(bdsW);
			}
			catch (CellsException e)
			{
				// IO and InvalidData codes are reported through the settings' warning callback and
				// set busy, which is then passed to bwxk; any other code propagates.
				if (e.Code == ExceptionType.IO || e.Code == ExceptionType.InvalidData)
				{
					WarningInfo warning = new WarningInfo(ExceptionType.IO, StringTable.xjd(-301338872));
					this.bwvm.cjet().Settings.WarningCallback.Warning(warning);
					busy = true;
				}
				else
				{
					throw e;
				}
			}
			this.bwxk(busy);
		}
		/// <summary>
		/// Bytes 0–1 hold the size; byte 2 holds weight (bit 0: 700, else 400), italic (bit 1) and
		/// strikeout (bit 3); bytes 4–5 hold the color index.
		/// </summary>
		internal override void ReadFontRecord(Font currentFont, byte[] ByteBuffer)
		{
			ushort FontSize = BitConverter.ToUInt16(ByteBuffer, 0);
			if (FontSize > 0)
			{
				currentFont.cfec = (int) FontSize;
			}
			// The size flag is marked even when a zero size leaves cfec unchanged.
			currentFont.cfeq(StyleModifyFlag.FontSize);
			int attribute = ByteBuffer[2] & 1;
			if (attribute == 1)
			{
				currentFont.cfee = 700;
			}
			else
			{
				currentFont.cfee = 400;
			}
			attribute = ByteBuffer[2] & 2;
			currentFont.IsItalic = attribute != 0;
			attribute = ByteBuffer[2] & 8;
			currentFont.IsStrikeout = attribute != 0;
			int FontColorIndex = (int) BitConverter.ToUInt16(ByteBuffer, 4);
			CellColor2 fc = currentFont.cetw();
			// Indexes of 64 and above fall back to an automatic color.
			if (FontColorIndex >= 64 || FontColorIndex < 0)
			{
				fc.SetAutomatic(true);
			}
			else
			{
				fc.SetColor(ColorType.IndexedColor, FontColorIndex);
			}
			currentFont.cetl(fc);
			// lqo is given position 6 in bwwi, past bytes 0–5 read above.
			this.bwwi[0] = 6;
			currentFont.cfeq(this.lqo(ByteBuffer, this.bwwi));
			string style;
			style = currentFont.cfeg;
			// The string read back from cfeg can override the decoded bits: either of the first
			// two constants forces weight 700, the third forces italic, and any other value keeps
			// them.
			if (!(style == StringTable.xjd(-301075328)) && !(style == StringTable.xjd(-301075218)))
			{
				if (!(style == StringTable.xjd(-301075240)))
				{
					return;
				}
			}
			else
			{
				currentFont.cfee = 700;
				return;
			}
			currentFont.IsItalic = true;
		}
		internal void ReadBorders(Style style, byte[] d, int index)
		{
			// One 32-bit word packs four borders in 8-bit slices: top, left, bottom, right.
			int iColor = BitConverter.ToInt32(d, index);
			this.ReadBorder(style, BorderType.TopBorder, iColor, 0);
			this.ReadBorder(style, BorderType.LeftBorder, iColor, 8);
			this.ReadBorder(style, BorderType.BottomBorder, iColor, 16);
			this.ReadBorder(style, BorderType.RightBorder, iColor, 24);
		}
		internal override void ReadRecordBody(BinaryStreamReader bdsW)
		{
			this.bwxo(bdsW);
		}
		/// <summary>
		/// iColor2 is shifted right so its low 8 bits are this border's slice: bits 0–2 line style,
		/// bits 3–7 color index. A shifted value of zero leaves the border as it is. Example: slice
		/// 0x4A gives line style 2 and color 9.
		/// </summary>
		internal void ReadBorder(Style style, BorderType bt, int iColor2, int shiftValue)
		{
			int iColor = iColor2 >> shiftValue;
			if (iColor == 0)
			{
				return;
			}
			int lineStyle = iColor & 7;
			int colorIndex = (iColor & 248) >> 3;
			this.bwxj(style, lineStyle, bt);
			if (colorIndex < 0 || colorIndex >= 64)
			{
				style.Borders[bt].cbia.SetColor(ColorType.AutomaticIndex, colorIndex);
				return;
			}
			style.Borders[bt].cbia.SetColor(ColorType.IndexedColor, colorIndex);
		}
		/// <summary>
		/// The 16-bit word holds the pattern in bits 0–5, the color stored in chxw in bits 6–10 and
		/// the color stored in chxv in bits 11–15. Example: 0x0841 gives pattern 1 and both colors
		/// 1.
		/// </summary>
		internal void ReadFill(Style style, byte[] d, int index)
		{
            short suctx = BitConverter.ToInt16(d, index);
			int backgroundpattern = suctx & 63;
			int bgColor = ((int) suctx & 1984) >> 6;
			int patFGColor = ((int) suctx & 63488) >> 11;
			style.chxz = (BackgroundType) backgroundpattern;
			// With no pattern both colors are set automatic and no modify flag is raised.
			if (style.chxz == BackgroundType.None)
			{
				style.chxw.SetAutomatic(true);
				style.chxv.SetAutomatic(true);
				return;
			}
			style.chyq(StyleModifyFlag.Pattern);
			int colorIndex = bgColor;
			if (colorIndex < 0 || colorIndex >= 64)
			{
				style.chxw.SetAutomatic(true);
			}
			else
			{
				style.chxw.SetColor(ColorType.IndexedColor, colorIndex);
				// chxw is flagged as ForegroundColor, and chxv below as BackgroundColor.
				style.chyq(StyleModifyFlag.ForegroundColor);
			}
			colorIndex = patFGColor;
			if (colorIndex < 0 || colorIndex >= 64)
			{
				style.chxv.SetAutomatic(true);
				return;
			}
			style.chxv.SetColor(ColorType.IndexedColor, colorIndex);
			style.chyq(StyleModifyFlag.BackgroundColor);
		}
		/// <summary>
		/// Byte 0 is the number format and byte 1 the font, resolved through bwxj and bwxk; byte 2
		/// carries protection flags in its low bits and the low nibble of chyb in its high bits;
		/// byte 4 packs alignment, wrap and rotation. Returns what bwxj made of the format byte.
		/// </summary>
		internal override int ReadStyleRecord(Style style, byte[] d)
		{
			int format = d[0];
			format = this.bwxj(style, format);
			ushort font = d[1];
			this.bwxk(style, (int) font);
			style.IsLocked = ((int) d[2] & 1) != 0;
			style.IsFormulaHidden = ((int) d[2] & 2) != 0;
			if (((int) d[2] & 8) != 0)
			{
				style.chza(true);
			}
			style.chyq(((int) d[2] & 4) == 0);
			int attribute = 0;
			// chyb is 4095 when chyx() is false; otherwise it is a 12-bit value with byte 3 as its
			// high 8 bits and the high nibble of byte 2 as its low 4, except that all ones yields
			// 0. Example: byte 2 = 0x30 and byte 3 = 0x02 give 3 + 32 = 35.
			if (!style.chyx())
			{
				style.chyb = 4095;
			}
			else if (d[3] == 255)
			{
				attribute = ((int) d[2] & 240);
				if (attribute == 240)
				{
					style.chyb = 0;
				}
				else
				{
					style.chyb = ((((int) d[2] & 240) >> 4) + ((int) d[3] << 4));
				}
			}
			else
			{
				style.chyb = ((((int) d[2] & 240) >> 4) + ((int) d[3] << 4));
			}
			attribute = ((int) d[4] & 7);
			// bwwj ends true when horizontal alignment is not General, vertical is not Bottom, or
			// text wraps.
			this.bwwj = false;
			// chyk is rebuilt from zero: bits 0–2 of byte 4 go to bits 0–2, and bits 4–5 go to
			// bits 3–4.
			style.chyk = 0;
			style.chyk |= (byte) attribute;
			if (style.HorizontalAlignment != TextAlignmentType.General)
			{
				style.chyq(StyleModifyFlag.HorizontalAlignment);
				this.bwwj = true;
			}
			attribute = (((int) d[4] & 48) >> 4);
			style.chyk |= (byte) (attribute << 3);
			if (style.VerticalAlignment != TextAlignmentType.Bottom)
			{
				style.chyq(StyleModifyFlag.VerticalAlignment);
				this.bwwj = true;
			}
			attribute = ((int) d[4] & 8);
			if (attribute == 0)
			{
				style.IsTextWrapped = false;
			}
			else
			{
				style.IsTextWrapped = true;
				this.bwwj = true;
			}
			// Bits 6–7 of byte 4 select rotation 255, 90 or -90; zero leaves the angle unchanged.
			switch ((((int) d[4] & 192) >> 6))
			{
			case 1:
				style.RotationAngle = 255;
				break;
			case 2:
				style.RotationAngle = 90;
				break;
			case 3:
				style.RotationAngle = -90;
				break;
			}
			this.ReadFill(style, d, 6);
			this.ReadBorders(style, d, 8);
			this.bwxj(style, d, 5);
			return format;
		}
		internal override void ReadBookSettings(BinaryStreamReader bdsW)
		{
			// When book settings are filtered out, the record is skipped with bwxo, the same call
			// ReadRecordBody makes.
			if ((this.bwvo & LoadDataFilterOptions.BookSettings) == ((LoadDataFilterOptions) 0))
			{
				this.bwxo(bdsW);
				return;
			}
			WorksheetViewSettings setting;
			// The first record fills the existing civf[0]; each later one appends a new
			// WorksheetViewSettings.
			if (this.bwww)
			{
				setting = new WorksheetViewSettings();
				this.bwvm.cjet().Settings.civf.Add(setting);
			}
			else
			{
				setting = this.bwvm.cjet().Settings.civf[0];
				this.bwww = true;
			}
			// Nine bytes: four 16-bit values, then a flag byte whose bit 0 hides the view.
			this.bwxk(bdsW, 9);
			setting.Spacing = BitConverter.ToUInt16(this.bwwg, 0);
			setting.Padding = BitConverter.ToUInt16(this.bwwg, 2);
			setting.RowHeight = BitConverter.ToUInt16(this.bwwg, 4);
			setting.ColumnWidth = BitConverter.ToUInt16(this.bwwg, 6);
			if ((this.bwwg[8] & 1) != 0)
			{
				setting.Visibility = VisibilityType.Hidden;
			}
		}
		internal override void WriteRecord(ByteBuffer2 writer, ByteBuffer2 other)
		{
			// Copies three bytes from lpz at lpx, skips two bytes in writer and advances lpx by
			// 11.
			writer.WriteBytes(this.lpz, this.lpx, 3);
			writer.Skip(2);
			this.lpx += 11;
		}
	}
}
