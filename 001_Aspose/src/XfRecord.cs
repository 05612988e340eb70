/*
 * Encodes a FormatState into a 16-byte record of type 47: two index bytes, four 2-byte values,
 * rotation and indent, then bit bytes for alignment, text and protection, and the Has flags.
 * Alignment and text settings come from Pattern when it is present, otherwise from CellStyle. One
 * value variable is reused for each bit byte and cleared between them.
 */
using System;
using Aspose.Cells;

internal sealed class XfRecord : RecordBase
{
    internal XfRecord()
    {
        RecordType = 47;
    }

    internal void BuildCellFormat(FormatState c)
    {
        Data = new byte[16];

        if (c.IsLocked)
        {
            // When IsLocked is false, the index bytes are 0xFF 0xFF instead of ParentIndex.
            // IsLocked also decides whether byte 14 records present or absent parts.
            Array.Copy(BitConverter.GetBytes(c.ParentIndex), 0, Data, 0, 2);
        }
        else
        {
            Data[0] = byte.MaxValue;
            Data[1] = byte.MaxValue;
        }

        Array.Copy(BitConverter.GetBytes(c.Top), 0, Data, 2, 2);

        // Left values above 4 are stored one lower, so 5 becomes 4 and 7 becomes 6, while 0 to 4
        // are written unchanged.
        if (c.Left > 4)
        {
            Array.Copy(BitConverter.GetBytes(c.Left - 1), 0, Data, 4, 2);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(c.Left), 0, Data, 4, 2);
        }

        Array.Copy(BitConverter.GetBytes(c.Bottom), 0, Data, 6, 2);

        Array.Copy(BitConverter.GetBytes(c.Right), 0, Data, 8, 2);
        int value = 0;
        Style defaultStyle = c.CellStyle;

        if (c.Pattern != null)
        {
            Data[10] = (byte)c.Pattern.GetRotation();
            Data[11] = (byte)c.Pattern.GetIndent();
            value |= FormatCodeConverter.HorizontalAlignmentToCode(c.Pattern.HorizontalAlignment);
            // The horizontal code sits in the low bits and the vertical code starts at bit 3, and
            // wrapping adds 0x40. For example, horizontal 2, vertical 1 and wrap give 0x02 | 0x08
            // | 0x40 = 0x4A.
            value |= (FormatCodeConverter.VerticalAlignmentToCode(c.Pattern.VerticalAlignment) << 3);

            if (c.Pattern.IsTextWrapped())
            {
                value |= 0x40;
            }

            Data[12] = (byte)value;
            // Clearing here lets the shrink and direction bits begin byte 13, which the protection
            // section below completes before it is written.
            value = 0;

            if (c.Pattern.IsShrinkToFit())
            {
                value |= 0x01;
            }

            // Left-to-right sets 0x04 and right-to-left sets 0x08; any other direction leaves both
            // bits clear.
            if (c.Pattern.GetTextDirection() == TextDirectionType.LeftToRight)
            {
                value |= (1 << 2);
            }
            else if (c.Pattern.GetTextDirection() == TextDirectionType.RightToLeft)
            {
                value |= (1 << 3);
            }
        }
        else
        {
            // Without Pattern, rotation, indent and the wrap bit are never written, so bytes 10
            // and 11 stay zero.
            TextAlignmentType horizontAlignmentType = defaultStyle.HorizontalAlignment;

            TextAlignmentType verticalType = defaultStyle.VerticalAlignment;

            value |= FormatCodeConverter.HorizontalAlignmentToCode(horizontAlignmentType);
            value |= (FormatCodeConverter.VerticalAlignmentToCode(verticalType) << 3);

            Data[12] = (byte)value;
            value = 0;

            if (defaultStyle.ShrinkToFit)
            {
                value |= 0x01;
            }

            if (defaultStyle.TextDirection == TextDirectionType.LeftToRight)
            {
                value |= (1 << 2);
            }
            else if (defaultStyle.TextDirection == TextDirectionType.RightToLeft)
            {
                value |= (1 << 3);
            }
        }

        if (c.Shading != null)
        {
            if (c.Shading.Locked)
            {
                value |= 0x10;
            }

            if (c.Shading.Hidden)
            {
                value |= 0x20;
            }
        }
        else
        {
            // A missing Shading counts as locked and sets 0x10, while the hidden bit 0x20 stays
            // clear.
            value |= 0x10;
        }

        // IsHidden on the state adds 0x80, independent of Shading.Hidden at 0x20.
        if (c.IsHidden)
        {
            value |= 0x80;
        }

        Data[13] = (byte)value;
        value = 0;

        // With IsLocked, each true Has flag sets its bit; otherwise the bits are inverted and mark
        // the parts that are absent. For example, an unlocked state with only HasFont true gives
        // 0x1F.
        if (c.IsLocked)
        {
            if (c.HasBorder)
            {
                value |= 0x01;
            }

            if (c.HasFill)
            {
                value |= 0x02;
            }

            if (c.HasProtection)
            {
                value |= 0x04;
            }
            if (c.HasAlignment)
            {
                value |= 0x08;
            }

            if (c.HasNumberFormat)
            {
                value |= 0x10;
            }
            if (c.HasFont)
            {
                value |= 0x20;
            }
        }
        else
        {
            if (!c.HasBorder)
            {
                value |= 0x01;
            }

            if (!c.HasFill)
            {
                value |= 0x02;
            }

            if (!c.HasProtection)
            {
                value |= 0x04;
            }

            if (!c.HasAlignment)
            {
                value |= 0x08;
            }

            if (!c.HasNumberFormat)
            {
                value |= 0x10;
            }

            if (!c.HasFont)
            {
                value |= 0x20;
            }
        }

        // Byte 15 is never written and stays zero.
        Data[14] = (byte)value;
    }
}
