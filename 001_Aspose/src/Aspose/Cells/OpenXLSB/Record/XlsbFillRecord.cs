/*
 * Encodes a cell fill into a record payload, either as a gradient with its stops or as a pattern
 * with foreground and background colors. The workbook passed to the constructor is kept and handed
 * to each WriteColor call. SetFill fills the payload and replaces any earlier one.
 */
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    using Aspose.Cells;
    using System;

    internal class XlsbFillRecord : XlsbRecord
    {
        [CXXRawPointerMember]
        protected Workbook wb;

        internal XlsbFillRecord(Workbook wb)
        {
            this.identifier = 0x2d;
            this.wb = wb;
        }

        internal void SetFill(DataFill fill)
        {
            // The base size is 68 bytes, plus 16 per gradient color, since each stop takes an
            // 8-byte color and an 8-byte position.
            int length = 0x44;
            if (fill.GradFill != null)
            {
                length += fill.GradFill.Colors.Length * 0x10;
            }
            this.data = new byte[length];
            if (fill.GradFill != null)
            {
                this.data[0] = 40;
                this.data[5] = 0x40;
                this.data[13] = 0x40;
                DataCellGradientFill gradFill = fill.GradFill;
                // The gradient layout is: type byte at 20 (1 for "path"), degree at 24, then left,
                // right, top and bottom at 32, 40, 48 and 56. The stop count sits at 64 and the
                // stops start at 68, so two stops fill the 100-byte buffer exactly.
                int destinationIndex = 20;
                this.data[destinationIndex] = (gradFill.Type == "path") ? ((byte) 1) : ((byte) 0);
                destinationIndex += 4;
                Array.Copy(BitConverter.GetBytes((double) gradFill.Degree), 0, this.data, destinationIndex, 8);
                destinationIndex += 8;
                Array.Copy(BitConverter.GetBytes(gradFill.Left), 0, this.data, destinationIndex, 8);
                destinationIndex += 8;
                Array.Copy(BitConverter.GetBytes(gradFill.Right), 0, this.data, destinationIndex, 8);
                destinationIndex += 8;
                Array.Copy(BitConverter.GetBytes(gradFill.Top), 0, this.data, destinationIndex, 8);
                destinationIndex += 8;
                Array.Copy(BitConverter.GetBytes(gradFill.Bottom), 0, this.data, destinationIndex, 8);
                destinationIndex += 8;
                int num3 = gradFill.Colors.Length;
                Array.Copy(BitConverter.GetBytes(num3), 0, this.data, destinationIndex, 4);
                destinationIndex += 4;
                // Positions is read with the same index as Colors, so it must hold at least as
                // many entries.
                for (int i = 0; i < num3; i++)
                {
                    XlsbRecord.WriteColor(this.data, destinationIndex, gradFill.Colors[i], 0x40, this.wb);
                    destinationIndex += 8;
                    Array.Copy(BitConverter.GetBytes((double) gradFill.Positions[i]), 0, this.data, destinationIndex, 8);
                    destinationIndex += 8;
                }
            }
            else
            {
                // The pattern layout is: the 32-bit pattern code at offset 0, the foreground color
                // at 4, and the background color at 12.
                Array.Copy(BitConverter.GetBytes(XlsbUtil.ToBackgroundValue(OpenXMLUtil.PatternTypeFromString(fill.PatternFill.PatternType))), 0, this.data, 0, 4);
                if (fill.PatternFill.PatternType != "none")
                {
                    XlsbRecord.WriteColor(this.data, 4, fill.PatternFill.FgInternalColor, 0x40, this.wb);
                    // A solid fill writes only the foreground color, and its background slot stays
                    // zero.
                    if (OpenXMLUtil.PatternTypeFromString(fill.PatternFill.PatternType) !=  BackgroundType.Solid )
                    {
                        XlsbRecord.WriteColor(this.data, 12, fill.PatternFill.BgInternalColor, 0x41, this.wb);
                    }
                }
                else
                {
                    // With no pattern, both color slots get automatic colors with indexes 0x40 and
                    // 0x41.
                    XlsbRecord.WriteAutoColor(this.data, 4, 0x40, false);
                    XlsbRecord.WriteAutoColor(this.data, 12, 0x41, false);
                }
            }
        }
    }
}
