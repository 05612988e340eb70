/*
 * Builds the fixed 20-byte XF record that describes one cell or style format. The constructor sets
 * default bytes through Reset. SetStyle then packs a Style's number format, locking, alignment,
 * rotation, indent, fill pattern, fill colors and borders into bit fields. It returns an extension
 * collection for any color or indent that the record's palette indexes or 4-bit indent field
 * cannot hold. Many of these writes OR bits into bytes, so SetStyle relies on the cleared state
 * that Reset leaves. SetXFData instead loads raw bytes, either adopting a buffer of equal length
 * or repacking a longer one into this layout.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents XF styles.
	/// </summary>
	internal class XFRecord : BIFFRecord
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal XFRecord()
		{
			// Length and the data array are both fixed at 20 bytes; Reset then fills in the
			// defaults.
			Identifier=0xE0;
			Length = 20;
			data=new byte[20];
			Reset();
		}
        
		/// <summary>
		/// Clears data and restores the default bytes. SetStyle and the border helpers OR bits into
		/// fields, so a styled record must be reset before it is styled again, or the old bits
		/// merge with the new.
		/// </summary>
		internal void Reset()
		{			

			System.Array.Clear(data,0,data.Length);			
	
			// Bytes 4-5 get 0xFFF5, the same value SetStyle writes for a non-cell style.
			data[4]=0xF5;
			data[5]=0xFF;
			// 0x20 in byte 6 is the code SetVerticalAlignment writes for Bottom, with the
			// horizontal bits left at General.
			data[6]=0x20;
			data[9]=0xF8;
			// Bytes 18-19 hold the fill colors. The low seven bits of byte 18 give the foreground
			// index 0x40. Bit 7 of byte 18 together with byte 19 give the background index 0x41,
			// since (0x20 << 1) | 1 = 0x41.
			data[18]=0xC0;
			data[19]=0x20;
		}

		internal void SetFontIndex(ushort fontIndex)
		{
			// A font index of 0 leaves bytes 0-1 as they are, which after Reset is zero.
			if (fontIndex!=0)
			{
				Array.Copy( BitConverter.GetBytes(fontIndex),0,data,0,2);	
			}
		}

		/// <summary>
		/// Returns the palette index for the fill foreground: 0x40 with no pattern, otherwise a
		/// palette lookup of ForeInternalColor whose second argument is 0x41 for solid fills and
		/// 0x40 for all others. When found comes back false, SetStyle also records the exact color
		/// as an extension property.
		/// </summary>
		internal int GetForegroundColorIndex(Style style, out bool found)
		{
            found = true;
            if (style.Pattern == BackgroundType.None)
                return 0x40;
            else if (style.Pattern == BackgroundType.Solid)
                return style.ForeInternalColor.GetColorPaletteIndex(style.Sheets, 0x41, true, out found);
            return style.ForeInternalColor.GetColorPaletteIndex(style.Sheets, 0x40, true, out found);
		}

		/// <summary>
		/// Mirrors the foreground logic with the defaults reversed. No pattern gives 0x41, and a
		/// solid fill gives 0x40 without looking at the background color. Other patterns look up
		/// BackgroundInternalColor with 0x41.
		/// </summary>
		internal int GetBackgroundColorIndex(Style style, out bool found)
		{
            found = true;
            switch (style.Pattern)
            {
                case BackgroundType.None:
                    return 0x41;
                case BackgroundType.Solid:
                    return 0x40;
            } 
            return style.BackgroundInternalColor.GetColorPaletteIndex(style.Sheets, 0x41, true, out found);
		}

        /// <summary>
        /// The initial true is always replaced, because GetColorPaletteIndex must assign found
        /// through its out parameter.
        /// </summary>
        internal int GetBorderColorIndex(Style style, InternalColor color, out bool found)
        {
            found = true;
            return color.GetColorPaletteIndex(style.Sheets, 0x40, true, out found);
        }

        /// <summary>
        /// Fills data from style and returns the extension properties for values the 20-byte layout
        /// cannot hold. The collection is empty when every color lookup matched and the indent is
        /// 15 or less.
        /// </summary>
        internal XFExternsionPropertyCollection SetStyle(Style style, int xfIndex)
        {
            XFExternsionPropertyCollection properties = new XFExternsionPropertyCollection();
            if (style.IsCellStyle)
            {
                // A cell style stores UsedFlag in byte 9 unchanged; any other style stores its
                // inverse with the two low bits cleared, so 0xF0 becomes 0x0C.
                data[9] = style.UsedFlag;
            }
            else
            {
                data[9] = (byte)(~style.UsedFlag & 0xFC);
            }

            if (style.IsCellStyle)
            {
                data[4] = 0x01;
                data[5] = 0;
                // For a cell style with a parent, the parent index is shifted into the upper 12
                // bits of the word at bytes 4-5 with bit 0 set, so ParentXFIndex 15 gives 0x00F1.
                // A parent of 0xFFF yields 0xFFF1, is not written and leaves 0x0001. Indexes from
                // 4096 up lose their high bits in the ushort cast.
                if (style.ParentXFIndex != 0)
                {
                    ushort refIndex = (ushort)((style.ParentXFIndex << 4) + 1);
                    if (refIndex != 0xFFF1)
                        Array.Copy(BitConverter.GetBytes(refIndex), 0, data, 4, 2);
                }
            }
            else
            {
                // Non-cell styles get the Reset default 0xFFF5; the protection steps below only
                // clear or set single bits of byte 4.
                data[4] = 0xF5;
                data[5] = 0xFF;
            }

            bool found = false;
            if (style.IsGradient)
            {
                // A gradient stores pattern code 1 in byte 17 starting at bit 2, and its full
                // description goes into a GradientTint extension.
                int p = 0x01;
                p = p << 2;
                data[17] = (byte)p;
                int theColorIndex = GetForegroundColorIndex(style, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.ForeColor, style.ForeInternalColor);
                }
                // Keeps bit 7, which belongs to the background index, and places the foreground
                // index in the low seven bits.
                data[18] &= 0x80;
                data[18] |= (byte)theColorIndex;
                GradientFill fill = new GradientFill(null, null);
                // The extension gradient is built as a two-color gradient from the style's
                // foreground and background colors, its gradient style type and its variant.
                fill.SetGradientOfCell(GradientColorType.TwoColors, style.ForeInternalColor, 0, style.BackgroundInternalColor, style.GradientStyleType, style.Variant);
                properties.Add(XFExtensionType.GradientTint, fill);
            }
            else
            {
                // The background index is written only when a background color is set and there is
                // a pattern; a lookup result of -1 leaves the fill bits unchanged.
                if (!style.BackgroundColor.IsEmpty && style.Pattern != BackgroundType.None)
                {
                    int theColorIndex = GetBackgroundColorIndex(style, out found);
                    if (!found)
                    {
                        properties.Add(XFExtensionType.BackColor, style.BackgroundInternalColor);
                    }
                    if (theColorIndex != -1)
                    {
                        // The pattern goes into bits 2-7 of byte 17 and replaces the whole byte,
                        // which is why SetBorderStyle, which sets bit 0, runs later.
                        int tempIndex = ((int)style.Pattern) << 2;
                        data[17] = (byte)tempIndex;
                        // The 7-bit background index is split: its low bit goes to bit 7 of byte
                        // 18 and the rest to byte 19, so index 0x41 sets bit 7 and stores 0x20.
                        tempIndex = theColorIndex & 0x1;
                        if (tempIndex == 1)
                            data[18] |= 0x80;
                        else
                            data[18] &= 0x7F;

                        tempIndex = theColorIndex >> 1;
                        data[19] = (byte)tempIndex;
                    }
                }

                // Any pattern, solid included, rewrites byte 17 and the foreground index. Only the
                // low seven bits of byte 18 change, so the background bit set above survives.
                if (style.Pattern != BackgroundType.None)
                {
                    int tempIndex, theColorIndex;
                    tempIndex = ((int)style.Pattern) << 2;
                    data[17] = (byte)tempIndex;

                    theColorIndex = GetForegroundColorIndex(style, out found);
                    if (!found)
                    {
                        properties.Add(XFExtensionType.ForeColor, style.ForeInternalColor);
                    }
                    data[18] &= 0x80;
                    data[18] |= (byte)theColorIndex;
                }
            }

            if (style.IsSxButton)
            {				
				// Bit 6 of byte 19 shares the byte that the background index assigns outright
				// above, so this step must come after it.
				data[19] |= 0x40;
			}

            // Both border helpers OR into bytes 13 and 16, and SetBorderStyle also writes bit 0 of
            // byte 17, so they must follow the fill code that assigns byte 17 outright.
            SetBorderColor(style, properties);
            SetBorderStyle(style);

            // Horizontal alignment takes bits 0-2 of byte 6 and vertical alignment bits 4-6; both
            // are masked writes made before the wrap and distributed bits of the same byte are
            // set.
            SetHorizontalAlignment(style);
            SetVerticalAlignment(style);

            if (style.TextDirection != TextDirectionType.Context)
            {
                // Bits 6-7 of byte 8 hold the text direction: 0x40 for LeftToRight, 0x80 for any
                // other non-Context value, and nothing for Context.
                if (style.TextDirection == TextDirectionType.LeftToRight)
                    data[8] |= 0x40;
                else
                    data[8] |= 0x80;
            }

            // A number format of -1 leaves bytes 2-3 at zero; other values are cast to a 16-bit
            // unsigned value.
            if (style.GetInternalNumber() != -1)
            {
                Array.Copy(BitConverter.GetBytes((System.UInt16)style.GetInternalNumber()), 0, data, 2, 2);
            }

            if (style.IsTextWrapped)
            {
                data[6] |= 0x08;
            }

            if (style.IsJustifyDistributed)
                data[6] |= 0x80;

            // Non-negative angles are stored as they are, while negative ones map above 90, so -45
            // becomes 135.
            if (style.RotationAngle >= 0)
                data[7] = (byte)style.RotationAngle;
            else
                data[7] = (byte)(90 - style.RotationAngle);

            // In byte 4, bit 0 is cleared for unlocked cells, bit 1 marks hidden formulas and bit
            // 3 marks the quote prefix.
            if (!style.IsLocked)
            {
                data[4] &= 0xFE;
            }

            if (style.IsFormulaHidden)
            {
                data[4] |= 0x02;
            }

            if (style.InnnerQuotePrefix)
                data[4] |= 0x08;

            // additional formating options
            if (style.ShrinkToFit)
                data[8] |= 0x10;

            //indent option
            if (style.IndentLevel != 0)
            {
                // The indent field is the low nibble of byte 8. Levels above 15 store 15 there and
                // the exact level as an Indent extension, so an indent of 20 writes 0x0F plus an
                // extension holding 20.
                data[8] &= 0xF0;
                if (style.IndentLevel > 15)
                {
                    data[8] |= 0x0F;
                    properties.Add(XFExtensionType.Indent, (short)style.IndentLevel);
                }
                else
                {
                    data[8] |= (byte)style.IndentLevel;
                }
            }

            // Bit 1 of byte 17 is set for every style, after all other writes to that byte.
            data[17] |= 0x02;

            return properties;
        }

        /// <summary>
        /// Packs the palette index of each drawn border into bytes 12-16; a border whose line style
        /// is None adds neither a color nor an extension. Left and top take the low seven bits of
        /// bytes 12 and 14. Right and bottom split their index: the low bit goes into bit 7 of
        /// bytes 12 and 14, and the rest into bytes 13 and 15.
        /// </summary>
        private void SetBorderColor(Style style, XFExternsionPropertyCollection properties)
        {
            int value;
            int theColorIndex;
            bool found = false;
            InternalColor ic = style.Borders[BorderType.LeftBorder].InternalColor;
            CellBorderType type = (style.Borders[BorderType.LeftBorder].LineStyle);
            if (type != CellBorderType.None)
            {
                theColorIndex = GetBorderColorIndex(style, ic, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.BorderColorLeft, ic);
                }
                data[12] |= (byte)theColorIndex;
            }

            ic = style.Borders[BorderType.RightBorder].InternalColor;
            type = (style.Borders[BorderType.RightBorder].LineStyle);
            if (type != CellBorderType.None)
            {
                theColorIndex = GetBorderColorIndex(style, ic, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.BorderColorRight, ic);
                }
                // A right index of 0x40 has low bit 0, so bit 7 of byte 12 is cleared and 0x20 is
                // ORed into byte 13.
                value = theColorIndex & 0x1;
                theColorIndex = theColorIndex >> 1;
                if (value == 0)
                    data[12] &= 0x7f;
                else
                    data[12] |= 0x80;
                data[13] |= (byte)theColorIndex;
            }

            ic = style.Borders[BorderType.TopBorder].InternalColor;
            type = (style.Borders[BorderType.TopBorder].LineStyle);
            if (type != CellBorderType.None)
            {
                theColorIndex = GetBorderColorIndex(style, ic, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.BorderColorTop, ic);
                }
                data[14] |= (byte)theColorIndex;
            }

            ic = style.Borders[BorderType.BottomBorder].InternalColor;
            type = (style.Borders[BorderType.BottomBorder].LineStyle);
            if (type != CellBorderType.None)
            {
                theColorIndex = GetBorderColorIndex(style, ic, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.BorderColorBottom, ic);
                }
                value = theColorIndex & 0x1;
                if (value == 0)
                    data[14] &= 0x7F;
                else
                    data[14] |= 0x80;

                theColorIndex = theColorIndex >> 1;
                data[15] |= (byte)theColorIndex;
            }

            ic = style.Borders.DiagonalInternalColor;
            type = (style.Borders.DiagonalStyle);
            if (type != CellBorderType.None)
            {
                theColorIndex = GetBorderColorIndex(style, ic, out found);
                if (!found)
                {
                    properties.Add(XFExtensionType.BorderColorDiag, ic);
                }
                // The diagonal index spans bytes 15 and 16. Its two low bits go to bits 6-7 of
                // byte 15, and the rest, shifted right by two, into byte 16, so index 0x40 adds
                // 0x10 to byte 16.
                value = theColorIndex & 0x3;
                if (value != 0)
                    data[15] |= (byte)(value << 6);
                value = theColorIndex & 0xFFFC;
                data[16] |= (byte)(value >> 2);
            }
        }

        /// <summary>
        /// Packs line styles: left and right into the low and high nibbles of byte 10, and top and
        /// bottom the same way into byte 11. Only non-None styles are written, and the values are
        /// ORed, so these bytes must start cleared.
        /// </summary>
        private void SetBorderStyle(Style style)
        {
            CellBorderType type;

            BorderCollection borders = style.Borders;
            type = borders[BorderType.LeftBorder].LineStyle;
            if (type != CellBorderType.None)
            {
                data[10] |= (byte)type;
            }

            type = borders[BorderType.RightBorder].LineStyle;
            if (type != CellBorderType.None)
            {
                data[10] |= (byte)((byte)type << 4);
            }

            type = borders[BorderType.TopBorder].LineStyle;
            if (type != CellBorderType.None)
            {
                data[11] |= (byte)type;
            }

            type = borders[BorderType.BottomBorder].LineStyle;
            if (type != CellBorderType.None)
            {
                data[11] |= (byte)((byte)type << 4);
            }
            type = style.Borders.DiagonalStyle;
            if (type != CellBorderType.None)
            {
                int tmpValue;
                // The diagonal style starts at bit 5 of byte 16, and its fourth bit spills past
                // the byte into bit 0 of byte 17. A style value of 9 gives 0x120, so byte 16 gains
                // 0x20 and bit 0 of byte 17 is set.
                tmpValue = ((byte)type) << 5;
                data[16] |= (byte)tmpValue;
                tmpValue &= 0x100;
                if (tmpValue == 0)
                    data[17] &= 0xFE;
                else
                    data[17] |= 0x1;

                // DiagonalOption is shifted into bits 6-7 of byte 13.
                data[13] |= (byte)(style.Borders.DiagonalOption << 6);
            }
        }

        /// <summary>
        /// Each case clears bits 0-2 of byte 6 and then stores a code from 0 for General to 7 for
        /// Distributed; an alignment not listed leaves those bits as they were.
        /// </summary>
        private void SetHorizontalAlignment(Style style)
        {
            switch (style.HorizontalAlignment)
            {
                case TextAlignmentType.General:
                    data[6] &= 0xF8;
                    break;
                case TextAlignmentType.Left:
                    data[6] &= 0xF8;
                    data[6] |= 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[6] &= 0xF8;
                    data[6] |= 0x02;
                    break;
                case TextAlignmentType.Right:
                    data[6] &= 0xF8;
                    data[6] |= 0x03;
                    break;
                case TextAlignmentType.Fill:
                    data[6] &= 0xF8;
                    data[6] |= 0x04;
                    break;
                case TextAlignmentType.Justify:
                    data[6] &= 0xF8;
                    data[6] |= 0x05;
                    break;
                case TextAlignmentType.CenterAcross:
                    data[6] &= 0xF8;
                    data[6] |= 0x06;
                    break;
                case TextAlignmentType.Distributed:
                    data[6] &= 0xF8;
                    data[6] |= 0x07;
                    break;
            }
        }

        //change value by text alignment type
        private void SetVerticalAlignment(Style style)
        {
            // Clears bits 4-6 of byte 6 and stores 0 for Top through 4 for Distributed, keeping
            // bit 7 and the horizontal bits; unlisted values leave the field unchanged.
            switch (style.VerticalAlignment)
            {
                case TextAlignmentType.Top:
                    data[6] &= 0x8F;
                    break;
                case TextAlignmentType.Center:
                    data[6] &= 0x8F;
                    data[6] |= 0x10;
                    break;
                case TextAlignmentType.Bottom:
                    data[6] &= 0x8F;
                    data[6] |= 0x20;
                    break;
                case TextAlignmentType.Justify:
                    data[6] &= 0x8F;
                    data[6] |= 0x30;
                    break;
                case TextAlignmentType.Distributed:
                    data[6] &= 0x8F;
                    data[6] |= 0x40;
                    break;
            }
        }

        /// <summary>
        /// Loads raw bytes into the record. A buffer of the same length replaces data by reference,
        /// so later changes to either array show in the other. A longer buffer is repacked field by
        /// field into this layout, and a shorter one is ignored.
        /// </summary>
        internal void SetXFData(byte[] buffer)
        {
            if (data.Length == buffer.Length)
                data = buffer;
            else if (buffer.Length > data.Length)
            {
                // Bytes 0-6 are copied unchanged, and bytes 7-15 are cleared and rebuilt from the
                // source; bytes 16-19 keep their earlier contents.
                Array.Copy(buffer, 0, data, 0, 7);
                for (int i = 7; i < 16; i++)
                    data[i] = 0;
                // Source byte 7 maps to a small code: 0xFF to 1, 90 to 2 and 180 to 3. Any other
                // value leaves 0.
                switch (buffer[7])
                {
                    case 0xff:
                        data[7] = 1;
                        break;
                    case 90:
                        data[7] = 2;
                        break;
                    case 180:
                        data[7] = 3;
                        break;
                }

                // Bits 2-7 of source byte 9 are copied one by one into the same bits of byte 7.
                if ((buffer[9] & 0x04) != 0)
                    data[7] |= 0x04;

                if ((buffer[9] & 0x08) != 0)
                    data[7] |= 0x08;

                if ((buffer[9] & 0x10) != 0)
                    data[7] |= 0x10;

                if ((buffer[9] & 0x20) != 0)
                    data[7] |= 0x20;

                if ((buffer[9] & 0x40) != 0)
                    data[7] |= 0x40;

                if ((buffer[9] & 0x80) != 0)
                    data[7] |= 0x80;

                // Source bytes 18-19 become bytes 8-9 unchanged.
                data[8] = buffer[18];
                data[9] = buffer[19];
                byte value;
                // Byte 10 takes bits 2-7 of source byte 17 in its low six bits and bits 4-5 of
                // source byte 11 in its top two.
                value = (byte)(buffer[17] & 0xFC);
                value >>= 2;
                data[10] = value;
                value = (byte)(buffer[11] & 0x30);
                value <<= 2;
                data[10] |= value;
                // Byte 11 gets bit 6 of source byte 11 in bit 0, bit 7 of source byte 12 in bit 1,
                // and bits 0-5 of source byte 13 in bits 2-7.
                value = (byte)(buffer[11] & 0x40);
                value >>= 6;
                data[11] = value;
                value = (byte)(buffer[12] & 0x80);
                if (value != 0)
                    data[11] |= 0x02;
                value = (byte)(buffer[13] & 0x3F);
                value <<= 2;
                data[11] |= value;
                // Byte 12 packs bits 0-2 of source byte 11, then bits 0-2 of source byte 10 at
                // bits 3-5, and bits 4-5 of source byte 10 at bits 6-7.
                value = (byte)(buffer[11] & 0x07);
                data[12] = value;
                value = (byte)(buffer[10] & 0x07);
                value <<= 3;
                data[12] |= value;
                value = (byte)(buffer[10] & 0x30);
                value <<= 2;
                data[12] |= value;
                // Byte 13 gets bit 6 of source byte 10 in bit 0 and bits 0-6 of source byte 14 in
                // bits 1-7.
                value = (byte)(buffer[10] & 0x40);
                value >>= 6;
                data[13] = value;
                value = (byte)(buffer[14] & 0x7F);
                value <<= 1;
                data[13] |= value;
                data[14] = buffer[12];
                data[15] = buffer[13];
            }
        }
    }
}
