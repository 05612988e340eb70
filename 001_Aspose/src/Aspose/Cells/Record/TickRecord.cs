/*
 * Builds a chart axis tick record holding the tick mark styles and the label position. When the
 * axis has tick labels, it also holds their color, rotation, reading order and background. The
 * constructor writes defaults into a 30-byte body, and SetTickType overwrites them from an Axis;
 * any enum value the switches don't list leaves its byte as it was. Byte 24 is a flag byte whose
 * default bits are cleared as explicit settings arrive.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Effect;
using Aspose.Cells.Graphics;
using ShapeType = Aspose.Cells.Drawing.ShapeType;
using System;
using System.Text;

namespace Aspose.Cells.Record
{
    /// <summary>
    ///是否显示刻度线
    /// </summary>
    internal class TickRecord : BIFFRecord
    {
        /// <summary>
        /// By the mappings in SetTickType, the defaults are Inside major ticks, no minor ticks,
        /// labels at Low and a transparent background. Bytes 26 to 27, the color index field, start
        /// as 0x004D. Byte 24 starts as 0x23, whose bits 0x01, 0x02 and 0x20 are cleared below.
        /// </summary>
        internal TickRecord()
        {
            this.Identifier = 0x101E;
            this.Length = 30;
            data = new byte[30];
            data[26] |= 0x4D;
            data[24] |= 0x23;

            data[0] = 0x01;
            data[2] = 0x01;
            //Default Background 
            data[3] |= 0x01;
        }

        internal void SetTickType(Axis axis)
        {
            //刻度类型
            switch (axis.MajorTickMark)
            {
                // The major tick code goes to byte 0 and the minor one to byte 1, both as 0 None,
                // 1 Inside, 2 Outside, 3 Cross.
                case TickMarkType.None:
                    data[0] = 0;
                    break;
                case TickMarkType.Inside:
                    data[0] = 1;
                    break;
                case TickMarkType.Outside:
                    data[0] = 2;
                    break;
                case TickMarkType.Cross:
                    data[0] = 3;
                    break;
            }

            switch (axis.MinorTickMark)
            {
                
                case TickMarkType.None:
                    data[1] = 0;
                    break;
                case TickMarkType.Inside:
                    data[1] = 1;
                    break;
                case TickMarkType.Outside:
                    data[1] = 2;
                    break;
                case TickMarkType.Cross:
                    data[1] = 3;
                    break;
            }

            switch (axis.TickLabelPosition)
            {
                case TickLabelPositionType.None:
                    data[2] = 0;
                    break;
                case TickLabelPositionType.Low:
                    data[2] = 1;
                    break;
                case TickLabelPositionType.High:
                    data[2] = 2;
                    break;
                case TickLabelPositionType.NextToAxis:
                    data[2] = 3;
                    break;
            }

            // write the text formatting.
            TickLabels tickLabels = axis.GetInternalTickLabels();
            // Without tick labels only bytes 0 to 2 are set.
            if (tickLabels != null)
            {
                Font font = tickLabels.GetDisplayFont();
                if (font != null)
                {
                    bool automatic = false;
                    int colorIndex = font.GetColorIndex(false, out automatic);
                    // A color is written only when the index is non-negative, is neither 0x7fff
                    // nor 0x7ff7, and the color is not empty. The index goes to 26, RGB to 4 to 6
                    // and byte 3 to 1, and bit 0x01 of byte 24 is cleared. The background switch
                    // below may still change byte 3.
                    if (colorIndex >= 0 && colorIndex != 0x7fff
                        && colorIndex != 0x7ff7 && !Aspose.Cells.Internal.Porting.PalColorUtil.IsEmpty(font.Color))
                    {
                        Array.Copy(BitConverter.GetBytes((ushort)colorIndex), 0, this.data, 0x1a, 2);
                        data[3] = 1;
                        // font colors
                        data[4] = font.Color.R;
                        data[5] = font.Color.G;
                        data[6] = font.Color.B;
                        data[0x18] &= (byte)(0xfe);
                    }
                }

                // Byte 28 takes the angle only for -90 to 90 or 255; otherwise it keeps its value.
                // Stacked text writes 0xff, and negative angles are stored as 90 minus the angle,
                // so -45 becomes 135 and -90 becomes 180.
                if ((tickLabels.RotationAngle >= -90) && (tickLabels.RotationAngle <= 90)
                    || (tickLabels.RotationAngle == 255))
                {
                    if (tickLabels.IsStackedText)
                    {
                        this.data[28] = 0xff;
                    }
                    else if (tickLabels.RotationAngle < 0)
                        this.data[28] = (byte)(90 - tickLabels.RotationAngle);
                    else
                        this.data[28] = (byte)tickLabels.RotationAngle;
                }

                // String angular direction
                if (tickLabels.IsStackedText)
                {
                    data[0x18] |= 4;
                    data[0x18] &= 0xdf;
                }
                else
                {
                    // Bits 0x0C of byte 24 give the direction: 0x04 for 255, 0x08 for 90, 0x0C for
                    // -90, cleared for 0 and other angles. Bit 0x20 is cleared in every case
                    // except angle 0 with automatic rotation.
                    switch (tickLabels.RotationAngle)
                    {
                        case 90:
                            data[0x18] |= 8;
                            data[0x18] &= 0xdf;
                            break;
                        case -90:
                            data[0x18] |= 12;
                            data[0x18] &= 0xdf;
                            break;
                        case 0:
                            data[0x18] &= 243;
                            if (!tickLabels.IsAutomaticRotation) data[0x18] &= 0xdf;
                            break;
                        case 255:
                            data[0x18] |= 4;
                            data[0x18] &= 223;
                            break;
                        default:
                            data[0x18] &= 0xf3;
                            data[0x18] &= 0xdf;
                            break;
                    }
                }

                //确定所有文本读取顺序的旗帜 
                switch (tickLabels.ReadingOrder)
                {
                    // Other reading orders add nothing to byte 25.
                    case TextDirectionType.LeftToRight:
                        data[0x19] |= 64;
                        break;
                    case TextDirectionType.RightToLeft:
                        data[0x19] |= 0x80;
                        break;
                }

                switch (tickLabels.BackgroundMode)
                {
                    // Either mode clears bit 0x02 of byte 24 and sets byte 3 to 1 for transparent
                    // or 2 for opaque, replacing the 1 written with a color.
                    case BackgroundMode.Transparent:
                        //区  域  填 充
                        data[0x18] &= 253;
                        data[3] = 1;
                        break;
                    case BackgroundMode.Opaque:
                        data[0x18] &= 253;
                        data[3] = 2;
                        break;
                }
            }

        }

    }
}
