/*
 * Builds a differential format payload from only the parts of a Style that are marked as modified.
 * Each private Write* helper returns one self-describing property block: a 16-bit property type,
 * its total size at offset 2, and the value from offset 4 onward (offset 6 for gradient stops).
 * SetStyle collects these blocks in a fixed order (font, number format, fill, alignment, borders,
 * protection). It then concatenates them behind a 6-byte header that carries an out-of-range flag
 * and the block count. The identifier is 0x1fb by default or is set through the second
 * constructor, and SetStyle checks for 0x84e to add automatic fill colors to gradients.
 */
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbDxfRecord : XlsbRecord
    {
        /// <summary>
        /// Holds the property blocks gathered by the current SetStyle call; it is replaced at the
        /// start of each call.
        /// </summary>
        private ArrayList list;

        internal XlsbDxfRecord()
        {
            this.identifier = 0x1fb;
        }

        internal XlsbDxfRecord(int identifier)
        {
            this.identifier = identifier;
        }

        /// <summary>
        /// Returns a 14-byte border block with the color at offset 4 and the line style code from
        /// XlsbUtil at offset 12. With isSet true, the color is replaced by the single byte 4 at
        /// offset 4. The block is also stored in data, but later helpers assign new arrays, so
        /// blocks already in the list keep their contents.
        /// </summary>
        private byte[] WriteBorder(int type, BorderType borderType, Border border, Style style, bool isSet, Workbook wb)
        {
            this.data = new byte[14];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, this.data, 0, 2);
            this.data[2] = 14;
            if (isSet)
            {
                this.data[4] = 4;
            }
            else
            {
                WriteColor(this.data, 4, border.InternalColor, 0x40, wb);
            }
            int val = XlsbUtil.ToCellBorderValue(border.LineStyle);
            Array.Copy(BitConverter.GetBytes((ushort) val), 0, this.data, 12, 2);
            return this.data;
        }

        /// <summary>
        /// Booleans are one-byte properties: true writes 1 and false writes 0.
        /// </summary>
        private byte[] WritePropBool(int type, bool boolValue)
        {
            return this.WritePropByte(type, boolValue ? ((byte) 1) : ((byte) 0));
        }

        /// <summary>
        /// Writes a five-byte block: the type, the size 5 at offset 2, and the value at offset 4.
        /// </summary>
        private byte[] WritePropByte(int type, byte byteValue)
        {
            byte[] buffer = new byte[5];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            buffer[2] = 5;
            buffer[4] = byteValue;
            return buffer;
        }

        /// <summary>
        /// Writes a twelve-byte color block with the color at offset 4. With isSet true, only the
        /// byte 4 goes there. For an RGB color, byte 5 is forced to 0xff after WriteColor runs.
        /// </summary>
        private byte[] WritePropColor(int type, InternalColor color, int colorIndex, bool isSet, Workbook wb)
        {
            this.data = new byte[12];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, this.data, 0, 2);
            this.data[2] = 12;
            if(isSet)
            {
                this.data[4] = 4;
                return this.data;
            }
            WriteColor(this.data, 4, color, 0x40, wb);
            if(color.ColorType == ColorType.RGB)
            {
                this.data[5] = 0xff;
            }
            return this.data;
        }

        /// <summary>
        /// Writes an automatic color without calling WriteColor. Byte 4 is 3, byte 5 is the given
        /// index, bytes 8 to 10 are 0xff for white, and byte 11 is always 0xff.
        /// </summary>
        private byte[] WritePropAutoColor(int type, int colorIndex, bool isWhite, Workbook wb)
        {
            this.data = new byte[12];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, this.data, 0, 2);
            this.data[2] = 12;
            this.data[4] = 3;
            this.data[5] = (byte) colorIndex;
            if (isWhite == true)
            {
                this.data[8] = 0xff;
                this.data[9] = 0xff;
                this.data[10] = 0xff;
            }
            this.data[11] = 0xff;
            return this.data;
        }

        /// <summary>
        /// Writes an eight-byte block with a 32-bit value at offset 4.
        /// </summary>
        private byte[] WritePropDWord(int type, int intValue)
        {
            byte[] buffer = new byte[8];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            buffer[2] = 8;
            Array.Copy(BitConverter.GetBytes(intValue), 0, buffer, 4, 4);
            return buffer;
        }

        /// <summary>
        /// Writes a 48-byte gradient block. Offset 4 holds a 32-bit 1 for a "path" gradient and 0
        /// otherwise. The degree and the left, right, top and bottom values follow as doubles at
        /// offsets 8, 16, 24, 32 and 40.
        /// </summary>
        private byte[] WritePropGradient(int type, DataCellGradientFill fill)
        {
            byte[] buffer = new byte[0x30];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            buffer[2] = 0x30;
            if (fill.Type == "path")
            {
                Array.Copy(BitConverter.GetBytes(1), 0, buffer, 4, 4);
            }
            Array.Copy(BitConverter.GetBytes((double) fill.Degree), 0, buffer, 8, 8);
            Array.Copy(BitConverter.GetBytes(fill.Left), 0, buffer, 0x10, 8);
            Array.Copy(BitConverter.GetBytes(fill.Right), 0, buffer, 0x18, 8);
            Array.Copy(BitConverter.GetBytes(fill.Top), 0, buffer, 0x20, 8);
            Array.Copy(BitConverter.GetBytes(fill.Bottom), 0, buffer, 40, 8);
            return buffer;
        }

        /// <summary>
        /// Writes a 22-byte gradient stop with the position as a double at offset 6 and the color
        /// at offset 14.
        /// </summary>
        private byte[] WritePropGradientStop(int type, double position, InternalColor color, Workbook wb)
        {
            byte[] buffer = new byte[0x16];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            buffer[2] = 0x16;
            Array.Copy(BitConverter.GetBytes(position), 0, buffer, 6, 8);
            WriteColor(buffer, 14, color, 0x40, wb);
            return buffer;
        }

        /// <summary>
        /// Writes a variable-size block. The 16-bit size at offset 2 counts the whole block and is
        /// followed by the character count and the UTF-16 text; for "Arial" that is 6 + 10 = 16
        /// bytes.
        /// </summary>
        private byte[] WritePropString(int type, string stringValue)
        {
            byte[] buffer = new byte[6 + (stringValue.Length * 2)];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort) buffer.Length), 0, buffer, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort) stringValue.Length), 0, buffer, 4, 2);
            byte[] bytes = Encoding.Unicode.GetBytes(stringValue);
            Array.Copy(bytes, 0, buffer, 6, bytes.Length);
            return buffer;
        }

        /// <summary>
        /// Writes a six-byte block with a 16-bit value at offset 4.
        /// </summary>
        private byte[] WritePropWord(int type, ushort shortValue)
        {
            byte[] buffer = new byte[6];
            Array.Copy(BitConverter.GetBytes((ushort) type), 0, buffer, 0, 2);
            buffer[2] = 6;
            Array.Copy(BitConverter.GetBytes(shortValue), 0, buffer, 4, 2);
            return buffer;
        }


        /// <summary>
        /// The header is 6 bytes, and every added block is summed into the final length, so adding
        /// or removing a property needs no other size change.
        /// </summary>
        internal void SetStyle(Style style, bool isOutRange, Workbook wb)
        {
            this.list = new ArrayList();
            int length = 6;
            // Font properties require both a font object and the Font flag; each sub-property then
            // also needs its own flag.
            if ((style.GetInternalFont() != null) && style.IsModified(StyleModifyFlag.Font))
            {
                Font font = style.Font;
                if (style.IsModified(StyleModifyFlag.FontColor))
                {
                    bool isNotThemeColor = false;
                    int colorIndex = font.GetColorIndex(false, out isNotThemeColor);
                    this.list.Add(this.WritePropColor(5, font.InternalColor, colorIndex, false, wb));
                }
                if (style.IsModified(StyleModifyFlag.FontName) && (font.Name != null))
                {
                    this.list.Add(this.WritePropString(0x18, font.Name));
                }
                if (style.IsModified(StyleModifyFlag.FontWeight))
                {
                    this.list.Add(this.WritePropWord(0x19, (ushort) font.Weight));
                }
                if (style.IsModified(StyleModifyFlag.FontUnderline))
                {
                    this.list.Add(this.WritePropWord(0x1a, (ushort) XlsbUtil.ToFontUnderlineValue(font.Underline)));
                }
                if (style.IsModified(StyleModifyFlag.FontScript))
                {
                    this.list.Add(this.WritePropWord(0x1b, font.Script));
                }
                // The scheme is written whenever the font has one, even if no font sub-flag is
                // set.
                if (style.Font.Scheme != null)
                    this.list.Add(this.WritePropByte(0x25, XlsbUtil.SetFontScheme(style.Font.Scheme)));
                if (style.IsModified(StyleModifyFlag.FontItalic))
                {
                    this.list.Add(this.WritePropBool(0x1c, font.IsItalic));
                }
                if (style.IsModified(StyleModifyFlag.FontStrike))
                {
                    this.list.Add(this.WritePropBool(0x1d, font.IsStrikeout));
                }
                if (style.IsModified(StyleModifyFlag.FontFamily))
                {
                    this.list.Add(this.WritePropByte(0x23, font.Family));
                }
                if (style.IsModified(StyleModifyFlag.FontSize))
                {
                    this.list.Add(this.WritePropDWord(0x24, font.FontHeight));
                }
            }
            // A number format writes two blocks: the custom format string, then the built-in
            // number as a 16-bit value.
            if (style.IsModified(StyleModifyFlag.NumberFormat))
            {
                int num3 = style.GetInternalNumber();
                this.list.Add(this.WritePropString(0x26, style.InnerCustom)); 
                this.list.Add(this.WritePropWord(0x29, (ushort) num3));
            }
            if ((style.IsModified(StyleModifyFlag.Pattern) || style.IsModified(StyleModifyFlag.ForegroundColor)) || (style.IsModified(StyleModifyFlag.BackgroundColor) || style.IsGradient))
            {
                // A gradient writes its geometry block and one stop block per position, pairing
                // Positions[i] with Colors[i]. Colors therefore needs at least as many entries as
                // Positions.
                if (style.IsGradient)
                {
                    DataFill fill = DataFill.GetDataExpFill(style, true);
                    DataCellGradientFill gradFill = fill.GradFill;
                    this.list.Add(this.WritePropGradient(3, gradFill));
                    if (gradFill.Positions != null)
                    {
                        int length1 = gradFill.Positions.Length;
                        for (int i = 0; i < length1; i++)
                        {
                            this.list.Add(this.WritePropGradientStop(4, gradFill.Positions[i], gradFill.Colors[i], wb));
                        }
                    }
                    // Only for records with identifier 0x84e, modified foreground and background
                    // colors are written as automatic colors with indexes 0x40 and 0x41; the
                    // background one is white.
                    if (this.identifier == 0x84e)
                    {
                        if (style.IsModified(StyleModifyFlag.ForegroundColor))
                        {
                            this.list.Add(this.WritePropAutoColor(1, 0x40, false, wb));
                        }
                        if (style.IsModified(StyleModifyFlag.BackgroundColor))
                        {
                            this.list.Add(this.WritePropAutoColor(2, 0x41, true, wb));
                        }
                    }
                }
                else
                {
                    // For pattern fills, each of pattern, foreground and background is written
                    // only if its own flag is set.
                    int val = XlsbUtil.ToBackgroundValue(style.Pattern);
                    if (style.IsModified(StyleModifyFlag.Pattern))
                    {
                        this.list.Add(this.WritePropByte(0, (byte) val));
                    }
                    if (style.IsModified(StyleModifyFlag.ForegroundColor))
                    {
                        this.list.Add(this.WritePropColor(1, style.ForeInternalColor, style.ForegroundColorIndex, false, wb));
                    }
                    if (style.IsModified(StyleModifyFlag.BackgroundColor))
                    {
                        this.list.Add(this.WritePropColor(2, style.BackgroundInternalColor, style.BackgroundColorIndex, false, wb));
                    }
                }
            }
            // All alignment properties are written when text direction, alignment, rotation or
            // wrapping is modified. A direction other than left-to-right or right-to-left writes no
            // 0x13 property.
            if (style.IsModified(StyleModifyFlag.TextDirection) || style.IsModified(StyleModifyFlag.HorizontalAlignment) || style.IsModified(StyleModifyFlag.VerticalAlignment) || style.IsModified(StyleModifyFlag.Rotation) || style.IsModified(StyleModifyFlag.WrapText))
            {
                this.list.Add(this.WritePropByte(15, (byte) XlsbUtil.ToHAlignmentValue(style.HorizontalAlignment)));
                this.list.Add(this.WritePropByte(0x10, (byte) XlsbUtil.ToVAlignmentValue(style.VerticalAlignment)));
                // Negative angles are stored above 90, so -45 becomes 90 - (-45) = 135;
                // non-negative angles are written as they are.
                int rotation = style.RotationAngle;
                if (rotation < 0)
                {
                    rotation = 90 - rotation;
                }
                this.list.Add(this.WritePropByte(0x11, (byte) rotation));
                 
                this.list.Add(this.WritePropWord(0x12, (ushort) style.IndentLevel));
                if (style.TextDirection == TextDirectionType.LeftToRight)
                {
                    this.list.Add(this.WritePropByte(0x13, 1));
                }
                else if (style.TextDirection == TextDirectionType.RightToLeft)
                {
                    this.list.Add(this.WritePropByte(0x13, 2));
                }
                this.list.Add(this.WritePropBool(20, style.IsTextWrapped));
                this.list.Add(this.WritePropBool(0x16, style.ShrinkToFit));
            }
            // Borders need both the Borders flag and a border collection. Each side is then
            // written only when its own flag is set, using types 6 to 12.
            if (style.IsModified(StyleModifyFlag.Borders) && (style.GetInternalBorders()  != null))
            {
                BorderCollection borders = style.GetInternalBorders();
                Border border = borders[BorderType.TopBorder];
                if (style.IsModified(StyleModifyFlag.TopBorder))
                {
                    this.list.Add(this.WriteBorder(6, BorderType.TopBorder, border, style, false, wb));
                }
                border = borders[BorderType.BottomBorder];
                if (style.IsModified(StyleModifyFlag.BottomBorder))
                {
                    this.list.Add(this.WriteBorder(7, BorderType.BottomBorder, border, style, false, wb));
                }
                border = borders[BorderType.LeftBorder];
                if (style.IsModified(StyleModifyFlag.LeftBorder))
                {
                    this.list.Add(this.WriteBorder(8, BorderType.LeftBorder, border, style, false, wb));
                }
                border = borders[BorderType.RightBorder];
                if (style.IsModified(StyleModifyFlag.RightBorder))
                {
                    this.list.Add(this.WriteBorder(9, BorderType.RightBorder, border, style, false, wb));
                }
                // Both diagonals share type 10, so at most one block is written for them, and the
                // up diagonal wins when both are modified. The two direction flags, types 13 and
                // 14, are added separately below.
                if (style.IsModified(StyleModifyFlag.DiagonalUpBorder))
                {
                    this.list.Add(this.WriteBorder(10, BorderType.DiagonalUp, borders[BorderType.DiagonalUp], style, false, wb));
                }
                else if (style.IsModified(StyleModifyFlag.DiagonalDownBorder))
                {
                    this.list.Add(this.WriteBorder(10, BorderType.DiagonalDown, borders[BorderType.DiagonalDown], style, false, wb));
                }
                if (style.IsModified(StyleModifyFlag.VerticalBorder))
                {
                    this.list.Add(this.WriteBorder(11, BorderType.Vertical, borders[BorderType.Vertical], style, false, wb));
                }
                if (style.IsModified(StyleModifyFlag.HorizontalBorder))
                {
                    this.list.Add(this.WriteBorder(12, BorderType.Horizontal, borders[BorderType.Horizontal], style, false, wb));
                }
                if (style.IsModified(StyleModifyFlag.DiagonalUpBorder))
                {
                    this.list.Add(this.WritePropBool(13, true));
                }
                if (style.IsModified(StyleModifyFlag.DiagonalDownBorder))
                {
                    this.list.Add(this.WritePropBool(14, true));
                }
            }
            // The protection flag writes the locked and formula-hidden blocks together.
            if (style.IsModified(StyleModifyFlag.Locked))
            {
                this.list.Add(this.WritePropBool(0x2b, style.IsLocked));
                this.list.Add(this.WritePropBool(0x2c, style.IsFormulaHidden));
            }
            foreach (byte[] buffer in list)
            {
                length += buffer.Length;
            }
            this.data = new byte[length];
            // Byte 1 gets 0x80 when isOutRange is set; bytes 0, 2 and 3 stay zero.
            if (isOutRange == true)
            {
                this.data[1] = 0x80;
            }
            int startIndex = 2;
            startIndex += 2;
            // The block count takes the first two bytes of its value at offset 4, and the blocks
            // follow from offset 6 in list order.
            Array.Copy(BitConverter.GetBytes(this.list.Count), 0, this.data, startIndex, 2);
            startIndex += 2;
            foreach (byte[] buffer2 in list)
            {
                Array.Copy(buffer2, 0, this.data, startIndex, buffer2.Length);
                startIndex += buffer2.Length;
            }
        }
    }
}
