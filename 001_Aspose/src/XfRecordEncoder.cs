/*
 * Packs an Aspose.Cells Style into the fixed 20-byte body of a record tagged 0x00e0, and can
 * rebuild that body from a longer raw record. The constructor sets the tag and size and then calls
 * ResetDefaults. EncodeStyle sets protection, fill, border, alignment and other flags bit by bit,
 * calling the border and alignment helpers in turn. Colors that ResolveIndex reports as not
 * allocated are collected in the returned CellExtensionData. Most steps OR bits into Data, so
 * encoding twice on one instance keeps bits from the first pass unless ResetDefaults runs in
 * between.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;

//this records should be built when need load a format of cell
internal sealed class XfRecordEncoder : TaggedBlock
{

    internal XfRecordEncoder()
    {
        SetTag((short)0x00e0);
        SetSize((short)20);
        base.Data = new byte[20];

        ResetDefaults();
    }

    /// <summary>
    /// Every byte becomes zero except the fixed values at offsets 4, 5, 6, 9, 18 and 19, which
    /// EncodeStyle starts from; for example, the background path may overwrite the 0x20 in byte 19.
    /// </summary>
    internal void ResetDefaults()
    {
        System.Array.Clear(Data, 0, Data.Length);
        Data[4] = (byte)0xF5;
        Data[5] = (byte)0xFF;
        Data[6] = (byte)0x20;
        Data[9] = (byte)0xF8;

        Data[18] = 0xC0;
        Data[19] = 0x20;
    }

    internal void SetFontIndex(ushort parent)
    {
        // Zero leaves bytes 0 and 1 as they are, so this cannot clear an earlier index; a nonzero
        // value is written as two bytes in BitConverter's order.
        if (parent != 0)
        {
            System.Array.Copy(BitConverter.GetBytes(parent), 0, Data, 0, 2);
        }
    }

    internal int GetPatternColorIndex(Aspose.Cells.Style style, out bool allocated)
    {
        // allocated starts as true, so the fixed-index returns never ask the caller to add an
        // extension entry; only ResolveIndex can set it to false.
        allocated = true;
        if (style.Pattern == Aspose.Cells.BackgroundType.None)
        {
            return 64;
        }
        if (style.Pattern == Aspose.Cells.BackgroundType.Solid)
        {
            // Solid fills pass 65 to ResolveIndex; every other pattern except None passes 64.
            int index = style.ForegroundCellColor.ResolveIndex(style.GetWorksheets(), 65, true, out allocated);
            return index;
        }

        return style.ForegroundCellColor.ResolveIndex(style.GetWorksheets(), 64, true, out allocated);
    }

    internal int GetBackgroundColorIndex(Aspose.Cells.Style style, out bool allocated)
    {
        allocated = true;
        // The fixed cases swap 64 and 65 compared with GetPatternColorIndex: None gives 65, Solid
        // gives 64, and other patterns resolve the background color, passing 65.
        switch (style.Pattern)
        {
            case BackgroundType.None:
                return 65;
            case BackgroundType.Solid:
                return 64;
            default:
                return style.BackgroundCellColor.ResolveIndex(style.GetWorksheets(), 65, true, out allocated);
        }
    }

    internal int GetBorderColorIndex(Aspose.Cells.Style style, CellColor2 color, out bool allocated)
    {
        allocated = true;
        int index = color.ResolveIndex(style.GetWorksheets(), 64, true, out allocated);
        return index;
    }


    internal CellExtensionData EncodeStyle(Aspose.Cells.Style style, int xfIndex)
    {
        CellExtensionData record = new CellExtensionData();

        // A cell format stores the used-attribute flags as they are; a style format stores their
        // complement with the low two bits cleared, so 0x14 becomes ~0x14 & 0xFC = 0xE8.
        if (style.IsCellXf())
        {
            Data[9] = style.GetUsedAttributes();
        }
        else
        {
            Data[9] = (byte)(~style.GetUsedAttributes() & 0x00FC);
        }

        //Settings of Cell Protection
        if (style.IsCellXf())
        {
            Data[4] = 0x01;
            Data[5] = 0x00;
            // The parent index goes above the low four bits with bit 0 set, so parent 3 gives
            // 0x31; the value 0xFFF1 (parent 0xFFF) is skipped and 0x0001 stays.
            if (style.ParentXfIndex != 0)
            {
                ushort formatIndex = (ushort)((style.ParentXfIndex << 4) + 0x01);
                if (formatIndex != 0xFFF1)
                {
                    System.Array.Copy(BitConverter.GetBytes(formatIndex), 0, Data, 4, 2);
                }
            }

        }
        else
        {
            Data[4] = 0xF5; //The foramt is Normal
            Data[5] = 0xFF;
        }

        bool allocated = false;

        if (style.IsGradient)
        {
            // A gradient writes 1 << 2 = 4 into byte 17 and the foreground index into byte 18; the
            // gradient fill itself goes into the extension data.
            int ivalue = 1;

            ivalue = ivalue << 2;

            Data[17] = (byte)ivalue;

            int colorIndex = GetPatternColorIndex(style, out allocated);
            if (!allocated)
            {
                record.Add(ColorRecordType.ForegroundColor, style.ForegroundCellColor);
            }

            // Masking with 0x80 keeps only bit 7 of byte 18 before the color index is ORed in.
            Data[18] &= 0x80;
            Data[18] |= (byte)colorIndex;

            GradientFill fill = new GradientFill(null, null);

            fill.SetGradientColor(Aspose.Cells.Drawing.GradientColorType.TwoColors, style.ForegroundCellColor, 0.0, style.BackgroundCellColor,
                style.GetGradientStyle(), style.GetGradientVariant());

            record.Add(ColorRecordType.GradientFill, fill);
        }
        else
        {
            // The background index is split: its low bit goes to bit 7 of byte 18 and the rest
            // replaces all of byte 19. For example, 65 sets bit 7 and writes 32 (0x20). A result
            // of -1 skips both writes.
            if (!ColorHelper2.IsEmptyColor(style.BackgroundColor) && style.Pattern != BackgroundType.None)
            {
                int colorIndex1 = GetBackgroundColorIndex(style, out allocated);
                if (!allocated)
                {
                    record.Add(ColorRecordType.BackgroundColor, style.BackgroundCellColor);
                }
                if (colorIndex1 != -1)
                {
                    int ivalue = (int)style.Pattern;

                    ivalue = ivalue << 2;

                    Data[17] = (byte)ivalue;

                    ivalue = colorIndex1 & 0x0001;
                    if (ivalue == 1)
                    {
                        Data[18] |= (byte)0x80;
                    }
                    else
                    {
                        Data[18] &= (byte)0x7F;
                    }

                    ivalue = colorIndex1 >> 1;
                    Data[19] = (byte)ivalue;

                }
            }
            // This runs after the background step, and its 0x80 mask keeps the bit that step put
            // in byte 18; byte 17 is assigned the pattern shifted left two once more.
            if (style.Pattern != BackgroundType.None)
            {
                int ivalue = (int)style.Pattern;

                ivalue = ivalue << 2;

                Data[17] = (byte)ivalue;

                int colorIndex = GetPatternColorIndex(style, out allocated);
                if (!allocated)
                {
                    record.Add(ColorRecordType.ForegroundColor, style.ForegroundCellColor);
                }
                Data[18] &= 0x80;
                Data[18] |= (byte)colorIndex;

            }
        }

        // This is set after the background step assigns byte 19, so that assignment cannot erase
        // it.
        if( style.IsPivotButton() )
        {
            Data[19] |= 0x40;
        }

        // AddBorderRecord writes color indexes into bytes 12 to 16; AddBorderStyle then ORs line
        // styles into bytes 10, 11, 13, 16 and 17.
        AddBorderRecord(style, record);

        AddBorderStyle(style);
        AddAlignment(style);
        AddVerticalAlignment(style);

        // Context leaves bits 6 and 7 of byte 8 clear; left-to-right sets bit 6, and any other
        // direction sets bit 7.
        if (style.TextDirection != TextDirectionType.Context)
        {
            if (style.TextDirection == TextDirectionType.LeftToRight)
            {
                Data[8] |= (byte)0x40;
            }
            else
            {
                Data[8] |= (byte)0x80;
            }
        }

        // At -1, bytes 2 and 3 keep their value; otherwise the index is cast to ushort and written
        // there.
        if (style.GetNumberFormatIndex() != -1)
        {
            System.Array.Copy(BitConverter.GetBytes((ushort)style.GetNumberFormatIndex()), 0, Data, 2, 2);
        }

        // Wrap is bit 3 and justify-distributed is bit 7 of byte 6; the alignment masks 0xF8 and
        // 0x8F both keep these bits.
        if (style.IsTextWrapped) Data[6] |= 0x08;
        if (style.IsJustifyDistributed) Data[6] |= 0x80;


        // Angles of zero or more are stored as they are; a negative angle is stored as 90 minus
        // the angle, so -45 becomes 135.
        if (style.RotationAngle >= 0)
            Data[7] = (byte)style.RotationAngle;
        else
            Data[7] = (byte)(90 - (style.RotationAngle));

        // These steps run after the protection bytes are chosen, so an unlocked style format turns
        // 0xF5 into 0xF4, and a cell format loses the bit 0 set above.
        if (!style.IsLocked)//If it is not locked, then don't set the lowest bit of it.
        {
            Data[4] = (byte)(Data[4] & 0xFE);
        }
        if (style.IsFormulaHidden)
        {
            Data[4] |= 0x02;
        }
        if (style.HasQuotePrefix())
        {
            Data[4] |= 0x08;
        }
        if (style.ShrinkToFit)
        {
            Data[8] |= 0x10;
        }

        // Only the low nibble of byte 8 holds the indent. A level above 15 stores 15 there and the
        // full level in the extension data, so 20 gives nibble 15 plus an IndentLevel entry of 20.
        if (style.IndentLevel != 0)
        {
            Data[8] = (byte)(Data[8] & 0xF0);

            if (style.IndentLevel > 15)
            {
                Data[8] |= (byte)0x0F;
                record.Add(ColorRecordType.IndentLevel,(short) style.IndentLevel);
                
            }
            else
            {
                Data[8] |= (byte)(style.IndentLevel);
            }
        }

        // Bit 1 of byte 17 is set for every style, after the fill steps have assigned that byte.
        Data[17] |= 2;

        return record;
    }

    /// <summary>
    /// Each side is written only when its line style is not None, and a color that ResolveIndex
    /// leaves unallocated is added to the record under that side's type. Every side resolves its
    /// color with 64.
    /// </summary>
    void AddBorderRecord(Aspose.Cells.Style style, CellExtensionData record)
    {
        int colorIndex = -1;
        bool allocated = false;

        CellColor2 borderColor;


        borderColor = style.Borders[BorderType.LeftBorder].CellColor;
        if (style.Borders[BorderType.LeftBorder].LineStyle != CellBorderType.None)
        {
            colorIndex = GetBorderColorIndex(style, borderColor, out allocated);
            if (!allocated)
            { 
                record.Add(ColorRecordType.LeftBorderColor, borderColor);
            }

            // The left color fills the low bits of byte 12; for example, 64 ORs in 0x40.
            Data[12] |= (byte)colorIndex;
        }

        borderColor = style.Borders[BorderType.RightBorder].CellColor;
        if (style.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
        {
            colorIndex = GetBorderColorIndex(style, borderColor, out allocated);
            if (!allocated)
            {
                record.Add(ColorRecordType.RightBorderColor, borderColor);
            }

            // A right color is split across two bytes: its low bit goes to bit 7 of byte 12 and
            // the rest into byte 13. For example, 64 clears bit 7 and ORs 32 into byte 13. Bottom
            // uses the same split with byte 14 and byte 15.
            int ivalue = colorIndex & 0x0001;
            colorIndex = colorIndex >> 1;
            if (ivalue == 0)
            {
                Data[12] &= (byte)0x7F;
            }
            else
            {
                Data[12] |= (byte)0x80;
            }

            Data[13] |= (byte)colorIndex;
        }

        borderColor = style.Borders[BorderType.TopBorder].CellColor;
        if (style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
        {
            colorIndex = GetBorderColorIndex(style,borderColor, out allocated);
            if (!allocated)
            {
                record.Add(ColorRecordType.TopBorderColor, borderColor);
            }
            Data[14] |= (byte)colorIndex;
        }

        borderColor = style.Borders[BorderType.BottomBorder].CellColor;
        if (style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
        {
            colorIndex = GetBorderColorIndex(style, borderColor, out allocated);
            if (!allocated)
            {
                record.Add(ColorRecordType.BottomBorderColor, borderColor);
            }
            int ivalue = colorIndex & 0x0001;
            if (ivalue == 0)
            {
                Data[14] &= (byte)0x7F;
            }
            else
            {
                Data[14] |= (byte)0x80;
            }

            colorIndex = colorIndex >> 1;
            Data[15] |= (byte)colorIndex;

        }

        borderColor = style.Borders.GetDiagonalCellColor();
        if (style.Borders.DiagonalStyle != CellBorderType.None)
        {
            colorIndex = GetBorderColorIndex(style, borderColor, out allocated);
            if (!allocated)
            {
                record.Add(ColorRecordType.DiagonalColor, borderColor);
            }

            // The diagonal color's low two bits go to bits 6 and 7 of byte 15, and the rest,
            // shifted right two, into byte 16; for example, 64 adds 0x10 to byte 16.
            int ivalue = colorIndex & 0x0003;
            if (ivalue != 0)
            {
                Data[15] |= (byte)(ivalue << 6);
            }

            ivalue = colorIndex & 0xFFFC;
            Data[16] |= (byte)(ivalue >> 2);
        }


    }

    /// <summary>
    /// Left and top line styles take the low nibble of bytes 10 and 11, and right and bottom take
    /// the high nibble.
    /// </summary>
    void AddBorderStyle(Aspose.Cells.Style style)
    {
        BorderCollection borders = style.Borders;

        CellBorderType borderStyle = borders[BorderType.LeftBorder].LineStyle;
        if (borderStyle != CellBorderType.None)
        {
            Data[10] |= (byte)(int)borderStyle;
        }

        borderStyle = borders[BorderType.RightBorder].LineStyle;
        if (borderStyle != CellBorderType.None)
        {
            Data[10] |= (byte)((byte)(int)borderStyle << 4);
        }

        borderStyle = borders[BorderType.TopBorder].LineStyle;
        if (borderStyle != CellBorderType.None)
        {
            Data[11] |= (byte)(int)borderStyle;
        }

        borderStyle = borders[BorderType.BottomBorder].LineStyle;
        if (borderStyle != CellBorderType.None)
        {
            Data[11] |= (byte)((byte)(int)borderStyle << 4);
        }

        borderStyle = borders.DiagonalStyle;
        if (borderStyle != CellBorderType.None)
        {

            // Shifted left five, a diagonal style of 8 or more goes past one byte, and bit 8 moves
            // to bit 0 of byte 17. For example, style 9 gives 0x120, so byte 16 gets 0x20 and bit
            // 0 of byte 17 is set. The diagonal type goes into bits 6 and 7 of byte 13.
            int border = (byte)(int)borderStyle << 5;
            Data[16] |= (byte)border;

            border = border & 0x0100;

            if (border == 0)
            {
                Data[17] &= 0xFE;
            }
            else
            {
                Data[17] |= 0x01;
            }

            Data[13] |= (byte)(borders.GetDiagonalType() << 6);
        }
    }

    void AddAlignment(Aspose.Cells.Style style)
    {
        // Each listed alignment clears bits 0 to 2 of byte 6 and writes a code from 0 to 7; an
        // unlisted value leaves the byte unchanged.
        switch (style.HorizontalAlignment)
        {
            case TextAlignmentType.General:
                Data[6] &= 0xF8;
                break;
            case TextAlignmentType.Left:
                Data[6] &= 0xF8;
                Data[6] |= 0x01;
                break;
            case TextAlignmentType.Center:
                Data[6] &= 0xF8;
                Data[6] |= 0x02;
                break;
            case TextAlignmentType.Right:
                Data[6] &= 0xF8;
                Data[6] |= 0x03;
                break;
            case TextAlignmentType.Fill:
                Data[6] &= 0xF8;
                Data[6] |= 0x04;
                break;
            case TextAlignmentType.Justify:
                Data[6] &= 0xF8;
                Data[6] |= 0x05;
                break;
            case TextAlignmentType.CenterAcross:
                Data[6] &= 0xF8;
                Data[6] |= 0x06;
                break;
            case TextAlignmentType.Distributed:
                Data[6] &= 0xF8;
                Data[6] |= 0x07;
                break;
        }
    }

    void AddVerticalAlignment(Aspose.Cells.Style style)
    {
        // Vertical alignment uses bits 4 to 6 of byte 6, and Top clears them to 0; unlisted values
        // leave the byte as it is.
        switch (style.VerticalAlignment)
        {
            case TextAlignmentType.Top:
                Data[6] &= 0x8F;
                break;
            case TextAlignmentType.Center:
                Data[6] &= 0x8F;
                Data[6] |= 0x10;
                break;
            case TextAlignmentType.Bottom:
                Data[6] &= 0x8F;
                Data[6] |= 0x20;
                break;
            case TextAlignmentType.Justify:
                Data[6] &= 0x8F;
                Data[6] |= 0x30;
                break;
            case TextAlignmentType.Distributed:
                Data[6] &= 0x8F;
                Data[6] |= 0x40;
                break;

        }
    }

    /// <summary>
    /// An input of equal length replaces Data by reference, so later writes change the caller's
    /// array. A shorter input is ignored. A longer one is repacked into the current array, and
    /// bytes 16 to 19 keep their old values.
    /// </summary>
    internal void LoadFromRecord(byte[] data)
    {
        if (Data.Length == data.Length)
        {
            Data = data;
        }
        else if (data.Length > Data.Length)
        {
            System.Array.Copy(data, 0, Data, 0, 7);
            for (int i = 7; i < 16; i++)
            {
                Data[i] = 0x00;
            }

            // Only 180, 90 and 255 map to 3, 2 and 1; any other value leaves byte 7 at zero before
            // the flag bits are added.
            switch (data[7])
            {
                case 180:
                    Data[7] = (byte)3;
                    break;
                case 90:
                    Data[7] = (byte)0x02;
                    break;
                case 255:
                    Data[7] = (byte)0x01;
                    break;
            }

            // Bits 2 to 7 of source byte 9 are copied one by one into the same bits of byte 7.
            if ((data[9] & 0x04) != 0)
            {
                Data[7] |= 0x04;
            }
            if ((data[9] & 0x08) != 0)
            {
                Data[7] |= 0x08;
            }
            if ((data[9] & 0x10) != 0)
            {
                Data[7] |= 0x10;
            }
            if ((data[9] & 0x20) != 0)
            {
                Data[7] |= 0x20;
            }
            if ((data[9] & 0x40) != 0)
            {
                Data[7] |= 0x40;
            }
            if ((data[9] & 0x80) != 0)
            {
                Data[7] |= 0x80;
            }

            Data[8] = data[18];
            Data[9] = data[19];

            // Byte 10 takes source byte 17 shifted right two (bits 2-7 move to 0-5) and source
            // byte 11 bits 4-5 moved up to bits 6-7.
            byte ivalue = (byte)(data[17] & 0xFC);
            ivalue = (byte)(ivalue >> 2);
            Data[10] = ivalue;

            ivalue = (byte)(data[11] & 0x30);
            ivalue = (byte)(ivalue << 2);
            Data[10] |= ivalue;

            // Byte 11 gathers source byte 11 bit 6 as bit 0, source byte 12 bit 7 as bit 1, and
            // source byte 13's low six bits in bits 2-7.
            ivalue = (byte)(data[11] & 0x40);
            ivalue = (byte)(ivalue >> 6);
            Data[11] = ivalue;

            ivalue = (byte)(data[12] & 0x80);
            if (ivalue != 0)
            {
                Data[11] |= (byte)0x02;
            }
            ivalue = (byte)(data[13] & 0x03F);
            ivalue = (byte)(ivalue << 2);
            Data[11] |= ivalue;


            // Byte 12 packs source byte 11 bits 0-2, source byte 10 bits 0-2 at bits 3-5, and
            // source byte 10 bits 4-5 at bits 6-7.
            ivalue = (byte)(data[11] & 0x07);
            Data[12] = ivalue;

            ivalue = (byte)(data[10] & 0x07);
            ivalue = (byte)(ivalue << 3);
            Data[12] |= ivalue;



            ivalue = (byte)(data[10] & 0x30);
            ivalue = (byte)(ivalue << 2);
            Data[12] |= ivalue;

            ivalue = (byte)(data[10] & 0x40);
            ivalue = (byte)(ivalue >> 6);
            Data[13] = ivalue;

            // This reads byte 14 of the incoming data, and byte 14 of Data is
            // overwritten right after.
            ivalue = (byte)(data[14] & 0x7F);
            ivalue = (byte)(ivalue << 1);
            Data[13] |= ivalue;

            // Source bytes 12 and 13 are copied whole, after their bits were already read for
            // bytes 11 and 12.
            Data[14] = data[12];
            Data[15] = data[13];
        }
    }
}
