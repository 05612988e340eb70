/*
 * Fills the 32-byte body that describes one piece of chart text: a data label, title, display-unit
 * label, legend or equation. The constructor writes defaults, and the caller then runs the Set
 * method for its kind of text. That method overwrites alignment, font color, background, position,
 * rotation and flag bytes. SetChartFrame, SetFont and SetBackgroud are shared helpers called from
 * the others. SetDataLabel, SetTitle, SetChartFrame and SetLegned return a five-integer summary
 * read back from bytes 0, 1, 2, 29 and 30 after writing.
 */
using System;
using System.Text;

using Aspose.Cells.Charts;
using Aspose.Cells.Xls;
using Aspose.Cells.Utility;
using Aspose.Cells.Crypto;
using Aspose.Cells.Errors;
using Aspose.Cells.Internal.Core;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.Services;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// Summary description for TextRecord.
    /// </summary>
    internal class TextRecord : BIFFRecord
    {
        /// <summary>
        /// Sets both alignment bytes to 2 and byte 2 to 1, which SetBackgroud may change to 2. The
        /// position and flag bytes get fixed values that the later Set calls overwrite.
        /// </summary>
        internal TextRecord()
        {
            this.Identifier = 0x1025;
            this.Length = 32;
            data = new byte[Length];
            data[0] = 0x02;
            data[1] = 0x02;
            data[2] = 0x01;
            data[8] = 0xD6;
            data[9] = 0xFF;
            data[10] = 0xFF;
            data[11] = 0xFF;
            data[12] = 0xBA;
            data[13] = 0xFF;
            data[14] = 0xFF;
            data[15] = 0xFF;
            data[24] = 0xB1;
            data[26] = 0x4D;
            data[28] = 0x50;
            data[29] = 0x1A;
        }

        /// <summary>
        /// Overwrites the position and flag bytes with a fixed layout; bytes 18-19 and 22-23 keep
        /// the constructor's zeros.
        /// </summary>
        internal void SetEquation()
        {
            data[8] = 0x16;
            data[9] = 0x06;
            data[10] = 0x00;
            data[11] = 0x00;
            data[12] = 0xAF;
            data[13] = 0x01;
            data[14] = 0x00;
            data[15] = 0x00;
            data[16] = 0x46;
            data[17] = 0x03;
            data[20] = 0xD8;
            data[21] = 0x01;
            data[24] = 0x91;
            data[25] = 0x40;
            data[28] = 0x30;
            data[29] = 0xB2;
        }

        /// <summary>
        /// Summary: [0] is 525 while byte 2 is still 1 and 269 otherwise, [1] is the rotation byte,
        /// [2] and [3] are the horizontal and vertical alignment codes, and [4] is the high nibble
        /// of byte 29. For example, left-to-right reading order sets 0x40 there, giving 4.
        /// </summary>
        internal int[] SetDataLabel(DataLabels labels)
        {
            SetDataLabel0(labels);

            int[] xyxy = new int[5] { 0, 0, 0, 0, 0 };
            if (data[2] == 1)
            {
                xyxy[0] = 525;
            }
            else
            {
                xyxy[0] = 269;
            }
            xyxy[1] = (int)data[30];
            xyxy[2] = (int)data[0];
            xyxy[3] = (int)data[1];
            xyxy[4] = (byte)((data[29] & 0xF0) >> 4);
            return xyxy;
        }

        /// <summary>
        /// The flags set after SetDataLabelDetail build on its result, since that call resets byte
        /// 24 to 0x91 and bytes 28-29 to zero. A trendline's label gets only a fixed byte 25 and
        /// its position.
        /// </summary>
        internal void SetDataLabel0(DataLabels labels)
        {
            data[28] |= 0x80;
            data[29] |= 0x3A;

            SetDataLabelDetail(labels);

            object parent = labels.Parent;
            if (parent is Trendline)
            {
                data[25] = 0x40;
                SetDataLabelsPosition(labels);
            }
            else
            {
                if (parent is Series)
                {
                    data[24] |= 0x10;
                }
                // Keeps only the low three bits of byte 25 before the show flags are ORed in:
                // percentage 0x10, bubble size 0x20, series or category name 0x40, and 0x08 when
                // percentage and category name are both shown. The value flag goes to bit 0x04 of
                // byte 24.
                data[25] &= 0x07;
                if (labels.ShowPercentage) data[25] |= 0x10;
                if (labels.ShowValue) data[24] |= 0x04;
                // Area charts map the 0x40 bit to the series name; every other chart type maps it
                // to the category name.
                if (ChartObjUtil.IsArea(labels.Chart.Type))
                {
                    if (labels.ShowSeriesName) data[25] |= 0x40;
                }
                else
                {
                    if (labels.ShowCategoryName) data[25] |= 0x40;
                }
                if (labels.ShowBubbleSize) data[25] |= 0x20;
                if (labels.ShowPercentage && labels.ShowCategoryName) data[25] |= 0x08;

                // Trims the flags to one combination. Example on a non-area chart showing
                // percentage and category name: byte 25 gets 0x10 | 0x40 | 0x08 = 0x58, the mask
                // 0x13 leaves 0x10, and the value bit in byte 24 is cleared.
                if (labels.IsOpition)
                {
                    if (labels.ShowPercentage)
                    {
                        data[25] &= 0X13;
                        data[24] &= 0XFB;
                    }
                    else if (labels.ShowBubbleSize)
                    {
                        if (labels.ShowValue)
                        {
                            data[25] &= 0X0F;
                        }
                        else if (labels.ShowCategoryName)
                        {
                            data[25] &= 0X4F;
                        }
                        else
                        {
                            data[25] &= 0X2F;
                        }
                    }
                    else if (labels.ShowValue)
                    {
                        data[25] &= 0x0F;
                    }
                }

                if (labels.ShowLegendKey) data[24] |= 0x02;

                // A label on a single point with an automatic position falls back to its series'
                // labels when those have an explicit position; otherwise byte 28 gets no position
                // code.
                DataLabels pointParentLabels = null;
                if (parent is ChartPoint)
                {
                    pointParentLabels = ((ChartPoint)parent).Parent.dataLabels;
                }
                if (!labels.IsAutoLabelPos)
                {
                    SetDataLabelsPosition(labels);
                }
                else if (pointParentLabels != null && (!pointParentLabels.IsAutoLabelPos))
                {
                    SetDataLabelsPosition(pointParentLabels);
                }
            }
        }

        /// <summary>
        /// ORs a position code from 1 to 10 into byte 28, which relies on its low bits being zero,
        /// as SetDataLabelDetail leaves them. A position not listed adds nothing.
        /// </summary>
        private void SetDataLabelsPosition(DataLabels labels)
        {
            switch (labels.Position)
            {
                case LabelPositionType.OutsideEnd:
                    data[28] |= 0x01;
                    break;
                case LabelPositionType.InsideEnd:
                    data[28] |= 0x02;
                    break;
                case LabelPositionType.InsideBase:
                    data[28] |= 0x04;
                    break;
                case LabelPositionType.Center:
                    data[28] |= 0x03;
                    break;
                case LabelPositionType.Above:
                    data[28] |= 0x05;
                    break;
                case LabelPositionType.Below:
                    data[28] |= 0x06;
                    break;
                case LabelPositionType.Left:
                    data[28] |= 0x07;
                    break;
                case LabelPositionType.Right:
                    data[28] |= 0x08;
                    break;
                case LabelPositionType.BestFit:
                    data[28] |= 0x09;
                    break;
                case LabelPositionType.Moved:
                    data[28] |= 0x0A;
                    break;
            }
        }

        /// <summary>
        /// Writes nothing when the font is null, its color is empty, or its color index is
        /// negative, 0x7FFF or 32759. Otherwise it clears bit 0 of byte 24 and stores the color as
        /// B&lt;&lt;16 | G&lt;&lt;8 | R in bytes 4-7, so RGB(255, 0, 0) gives bytes FF 00 00 00.
        /// The index goes in bytes 26-27.
        /// </summary>
        internal void SetFont(Font font)
        {
            if (font == null) return;
            if (PalColorUtil.IsEmpty(font.Color)) return;

            bool s;
            int code = font.GetColorIndex(false, out s);

            if (code < 0 || code == 0x7FFF || code == 32759)
            {
                return;
            }
            else
            {
                data[24] &= 0xfe;
                int color = (font.Color.B << 16) + (font.Color.G << 8) + font.Color.R;
                Array.Copy(BitConverter.GetBytes(color), 0, data, 4, 4);
                Array.Copy(BitConverter.GetBytes((ushort)code), 0, data, 26, 2);
            }
        }

        /// <summary>
        /// Resets byte 24 to 0x91 and maps the alignments to codes 1, 2, 3, 4 or 7; an alignment
        /// not listed keeps the earlier byte. With no label text, a deleted label sets 0x40 and
        /// auto text sets 0x10; with text, 0x10 is cleared. SetChartFrame then runs, so its font
        /// and background changes land on top of these flags.
        /// </summary>
        internal void SetDataLabelDetail(DataLabels labels)
        {
            data[24] = 0x91;
            switch (labels.TextHorizontalAlignment)
            {
                case TextAlignmentType.Left:
                    data[0] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[0] = 0x02;
                    break;
                case TextAlignmentType.Right:
                    data[0] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[0] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[0] = 0x07;
                    break;
            }

            switch (labels.TextVerticalAlignment)
            {
                case TextAlignmentType.Top:
                    data[1] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[1] = 0x02;
                    break;
                case TextAlignmentType.Bottom:
                    data[1] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[1] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[1] = 0x07;
                    break;
            }
            if (labels.GetInternalText() == null || labels.GetInternalText() == "")
            {
                if (labels.IsDeleted)
                {
                    data[24] |= 0x40;
                }
                else if (labels.IsAutoText)
                {
                    data[24] |= 0x10;
                }
            }
            else
            {
                data[24] &= 0xEF;
            }

            SetChartFrame(labels);
            TextPosition position = labels.TextPosition;
            if (position != null)
            {
                Array.Copy(BitConverter.GetBytes(position.X), 0, data, 8, 4);
                Array.Copy(BitConverter.GetBytes(position.Y), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes(position.DX), 0, data, 16, 4);
                Array.Copy(BitConverter.GetBytes(position.DY), 0, data, 20, 4);
            }

            // The rotation byte is 0xFF for stacked text, the angle itself when it is zero or
            // more, and 90 minus the angle when negative, so -30 is stored as 120. SetTitle and
            // SetDisplayUnitLabel use the same rule.
            if (labels.IsStackedText)
            {
                data[30] = 0xFF;
            }
            else if (labels.RotationAngle >= 0)
            {
                data[30] = (byte)labels.RotationAngle;
            }
            else
            {
                data[30] = (byte)(90 - labels.RotationAngle);
            }
            // Clearing bytes 28-29 here means the position codes SetDataLabel0 ORs in later start
            // from zero. Reading order then adds 0x40 for left-to-right or 0x80 for right-to-left.
            data[28] = 0x00;
            data[29] = 0x00;
            switch (labels.ReadingOrder)
            {
                case TextDirectionType.Context:
                    break;
                case TextDirectionType.LeftToRight:
                    data[29] |= 0x40;
                    break;
                case TextDirectionType.RightToLeft:
                    data[29] |= 0x80;
                    break;
            }
        }

        /// <summary>
        /// Writes the TextPosition when one is set. Otherwise the chart is calculated and the
        /// title's internal X, Y, width and height are written instead.
        /// </summary>
        internal int[] SetTitle(Title title)
        {
            data[24] = 0x91;

            TextPosition position = title.TextPosition;
            if (position != null)
            {
                Array.Copy(BitConverter.GetBytes(position.X), 0, data, 8, 4);
                Array.Copy(BitConverter.GetBytes(position.Y), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes(position.DX), 0, data, 16, 4);
                Array.Copy(BitConverter.GetBytes(position.DY), 0, data, 20, 4);
            }
            else
            {
                title.Chart.Calculate(false, false);
                Array.Copy(BitConverter.GetBytes(title.GetInternalX4000()), 0, data, 8, 4);
                Array.Copy(BitConverter.GetBytes(title.GetInternalY4000()), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes(title.GetInternalWidth4000()), 0, data, 16, 4);
                Array.Copy(BitConverter.GetBytes(title.GetInternalHeight4000()), 0, data, 20, 4);
            }


            switch (title.TextHorizontalAlignment)
            {
                case TextAlignmentType.Left:
                    data[0] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[0] = 0x02;
                    break;
                case TextAlignmentType.Right:
                    data[0] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[0] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[0] = 0x07;
                    break;
            }

            switch (title.TextVerticalAlignment)
            {
                case TextAlignmentType.Top:
                    data[1] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[1] = 0x02;
                    break;
                case TextAlignmentType.Bottom:
                    data[1] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[1] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[1] = 0x07;
                    break;
            }

            SetChartFrame(title);

            // Empty title text with the title deleted sets 0x40; otherwise auto text sets 0x10 and
            // manual text clears it, as non-empty text does.
            if (string.IsNullOrEmpty(title.m_text))
            {
                if (title.IsDeleted)
                {
                    data[24] |= 0x40;
                }
                else
                {
                    if (title.IsAutoText)
                        data[24] |= 0x10;
                    else
                        data[24] &= 0xEF;
                }
            }
            else
            {
                data[24] &= 0xEF;
            }

            if (title.IsStackedText)
            {
                data[30] = 0xFF;
            }
            else if (title.RotationAngle >= 0)
            {
                data[30] = (byte)title.RotationAngle;
            }
            else
            {
                data[30] = (byte)(90 - title.RotationAngle);
            }
            // Byte 28 starts at 0x30 and becomes 0x3A unless the title is both auto-positioned and
            // auto-sized. Byte 29 starts at 0x10 before the reading-order bits, so a left-to-right
            // title gives 0x50 and a summary [4] of 5.
            data[28] = 0x30;
            if (!(title.IsAutoPos && title.IsAutoSize))
            {
                data[28] |= 0x0A;
            }
            data[29] = 0x10;
            switch (title.ReadingOrder)
            {
                case TextDirectionType.Context:
                    break;
                case TextDirectionType.LeftToRight:
                    data[29] |= 0x40;
                    break;
                case TextDirectionType.RightToLeft:
                    data[29] |= 0x80;
                    break;
            }
            int[] xyxy = new int[5] { 0, 0, 0, 0, 0 };
            if (data[2] == 1)
            {
                xyxy[0] = 525;
            }
            else
            {
                xyxy[0] = 269;
            }
            xyxy[1] = (int)data[30];
            xyxy[2] = (int)data[0];
            xyxy[3] = (int)data[1];
            xyxy[4] = (byte)((data[29] & 0xF0) >> 4);
            return xyxy;
        }

        /// <summary>
        /// Works like SetTitle but writes no position bytes. A hidden unit label sets 0x40 in byte
        /// 24, a shown one with text clears 0x10, and a shown one without text keeps the 0x10 from
        /// 0x91.
        /// </summary>
        internal void SetDisplayUnitLabel(Axis axis, DisplayUnitLabel title)
        {
            data[24] = 0x91;

            switch (title.TextHorizontalAlignment)
            {
                case TextAlignmentType.Left:
                    data[0] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[0] = 0x02;
                    break;
                case TextAlignmentType.Right:
                    data[0] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[0] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[0] = 0x07;
                    break;
            }

            switch (title.TextVerticalAlignment)
            {
                case TextAlignmentType.Top:
                    data[1] = 0x01;
                    break;
                case TextAlignmentType.Center:
                    data[1] = 0x02;
                    break;
                case TextAlignmentType.Bottom:
                    data[1] = 0x03;
                    break;
                case TextAlignmentType.Justify:
                    data[1] = 0x04;
                    break;
                case TextAlignmentType.Distributed:
                    data[1] = 0x07;
                    break;
            }

            if (axis.IsDisplayUnitLabelShown)
            {
                if (!string.IsNullOrEmpty(title.InnerText))
                {
                    data[24] &= 0xEF;
                }
            }
            else
            {
                data[24] |= 0x40;
            }

            SetChartFrame(title);

            if (title.IsStackedText)
            {
                data[30] = 0xFF;
            }
            else if (title.RotationAngle >= 0)
            {
                data[30] = (byte)title.RotationAngle;
            }
            else
            {
                data[30] = (byte)(90 - title.RotationAngle);
            }
            data[28] = 0x30;
            if (!(title.IsAutoPos && title.IsAutoSize))
            {
                data[28] |= 0x0A;
            }
            data[29] = 0x10;
            switch (title.ReadingOrder)
            {
                case TextDirectionType.Context:
                    break;
                case TextDirectionType.LeftToRight:
                    data[29] |= 0x40;
                    break;
                case TextDirectionType.RightToLeft:
                    data[29] |= 0x80;
                    break;
            }
        }

        /// <summary>
        /// Applies the frame's display font and background, then builds the same summary as
        /// SetDataLabel, except that [4] keeps only bits 6-7 of byte 29. A byte 29 of 0x80 gives 8,
        /// and 0x50 gives 4. The callers in this class ignore the result.
        /// </summary>
        internal int[] SetChartFrame(ChartFrame chartFrame)
        {
            SetFont(chartFrame.GetDisplayFont());
            SetBackgroud(chartFrame.BackgroundMode);

            int[] xyxy = new int[5] { 0, 0, 0, 0, 0 };
            if (data[2] == 1)
            {
                xyxy[0] = 525;
            }
            else
            {
                xyxy[0] = 269;
            }
            xyxy[1] = (int)data[30];
            xyxy[2] = (int)data[0];
            xyxy[3] = (int)data[1];
            xyxy[4] = (byte)((data[29] & 0xC0) >> 4);
            return xyxy;
        }

        /// <summary>
        /// Writes the legend's position, or after calculating the chart its internal X, Y, width
        /// and height, then applies SetChartFrame. The alignment, rotation and flag bytes are left
        /// as they were.
        /// </summary>
        internal int[] SetLegned(ChartFrame legend)
        {
            TextPosition position = legend.TextPosition;
            if (position != null)
            {
                Array.Copy(BitConverter.GetBytes(position.X), 0, data, 8, 4);
                Array.Copy(BitConverter.GetBytes(position.Y), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes(position.DX), 0, data, 16, 4);
                Array.Copy(BitConverter.GetBytes(position.DY), 0, data, 20, 4);
            }
            else
            {
                legend.Chart.Calculate(false, false);
                Array.Copy(BitConverter.GetBytes(legend.GetInternalX4000()), 0, data, 8, 4);
                Array.Copy(BitConverter.GetBytes(legend.GetInternalY4000()), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes(legend.GetInternalWidth4000()), 0, data, 16, 4);
                Array.Copy(BitConverter.GetBytes(legend.GetInternalHeight4000()), 0, data, 20, 4);
            }
            SetChartFrame(legend);
            int[] xyxy = new int[5] { 0, 0, 0, 0, 0 };
            if (data[2] == 1)
            {
                xyxy[0] = 525;
            }
            else
            {
                xyxy[0] = 269;
            }
            xyxy[1] = (int)data[30];
            xyxy[2] = (int)data[0];
            xyxy[3] = (int)data[1];
            xyxy[4] = (byte)((data[29] & 0xC0) >> 4);
            return xyxy;
        }

        /// <summary>
        /// Both listed modes clear bit 0x80 of byte 24. Opaque also sets byte 2 to 2, which turns
        /// summary [0] from 525 into 269. Other modes change nothing.
        /// </summary>
        internal void SetBackgroud(BackgroundMode background)
        {
            switch (background)
            {
                case BackgroundMode.Transparent:
                    data[24] &= 0x7f;
                    break;
                case BackgroundMode.Opaque:
                    data[24] &= 0x7f;
                    data[2] = 2;
                    break;
            }
        }
    }
}
