/*
 * Builds the 20-byte body of chart record 0x1009, which describes a series marker. The constructor
 * fills default bytes. SetMarker then updates the flag byte at offset 10 from the marker's style
 * and color setting types, and writes foreground and background colors with their palette indexes.
 * It finishes with the shape code at offset 8 and the size at 16. The series index drives the
 * automatic colors and, for an automatic style, which shape is chosen.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
    class MarkerFormatRecord : BIFFRecord
    {
        /// <summary>
        /// Used to find or match palette indexes for custom colors.
        /// </summary>
        Palette palette = null;

        internal MarkerFormatRecord(Palette palette)
        {
            Identifier = 0x1009;
            this.palette = palette;

            Length = 20;
            data = new byte[20];
            data[10] = 0x01;
            data[12] = 0x4d;
            data[14] = 0x4d;
            data[16] = 0x3c;
        }

        /// <summary>
        /// Sets the chart series marker.
        /// </summary>
        /// <param name="marker">The chart series marker.</param>
        /// <param name="index"> The index.</param>
        internal void SetMarker(Marker marker, int index)
        {
            // Bit 0 of byte 10 stays set only when style, both colors and size are all automatic;
            // any other combination clears it.
            if (marker.MarkerStyle == ChartMarkerType.Automatic)
            {
                if (marker.ForegroundColorSetType == FormattingType.Automatic &&
                    marker.BackgroundColorSetType == FormattingType.Automatic && marker.IsAuoSize)
                {
                    data[10] |= 0x01;
                }
                else
                {
                    data[10] &= 0xfe;
                }
            }
            else
            {
                data[10] &= 0xfe;
            }
            int colorIndex;
            switch (marker.ForegroundColorSetType)
            {
                case FormattingType.Automatic:
                    {
                        // Automatic colors derive an index from the series index, wrapping at 56:
                        // index 3 gives 35, and index 30 gives 62 % 56 = 6.
                        data[12] = (byte)((0x20 + index) % 56);
                        break;
                    }
                case FormattingType.Custom:
                    {
                        // An empty custom color leaves the previous RGB and index bytes in place.
                        if (!Aspose.Cells.Internal.Porting.PalColorUtil.IsEmpty(marker.ForegroundColor))
                        {
                            colorIndex = palette.IndexOf(marker.ForegroundColor);
                            SetForegroundColor(marker.ForegroundColor, colorIndex);
                        }
                        break;
                    }
                case FormattingType.None:
                    {
                        // No foreground sets bit 0x20 of byte 10; no background, below, sets 0x10.
                        data[10] |= 0x20;
                        break;
                    }
            }

            switch (marker.BackgroundColorSetType)
            {
                case FormattingType.Automatic:
                    data[14] = (byte)((0x20 + index) % 56);
                    break;
                case FormattingType.Custom:
                    {
                        if (!Aspose.Cells.Internal.Porting.PalColorUtil.IsEmpty(marker.BackgroundColor))
                        {
                            colorIndex = palette.IndexOf(marker.BackgroundColor);
                            SetBackgroundColor(marker.BackgroundColor, colorIndex);
                        }
                        break;
                    }
                case FormattingType.None:
                    {
                        data[10] |= 0x10;
                        break;
                    }
            }

            // Style and size are written last, after both color switches.
            SetMarkerStyle(marker.MarkerStyle, index);
            SetMarkerSize(marker.MarkerSize);
        }

        /// <summary>
        /// Falls back to the closest palette color when IndexOf returned -1, then writes RGB to
        /// bytes 0 to 2 and the index to byte 12.
        /// </summary>
        private void SetForegroundColor(System.Drawing.Color color, int colorIndex)
        {
            if (colorIndex == -1)
            {
                colorIndex = palette.MatchColor(color);
            }
            data[0] = color.R;
            data[1] = color.G;
            data[2] = color.B;
            data[12] = (byte)colorIndex;
        }

        /// <summary>
        /// Works like the foreground, but writes into bytes 4 to 6 and byte 14.
        /// </summary>
        private void SetBackgroundColor(System.Drawing.Color color, int colorIndex)
        {
            if (colorIndex == -1)
            {
                colorIndex = palette.MatchColor(color);
            }
            data[4] = color.R;
            data[5] = color.G;
            data[6] = color.B;
            data[14] = (byte)colorIndex;
        }

        private void SetMarkerSize(int markerSize)
        {
            // Size is stored times 20 in two bytes; for example, 7 becomes 140.
            System.Array.Copy(System.BitConverter.GetBytes(markerSize * 20), 0, data, 16, 2);
        }


        /// <summary>
        /// An automatic style is first resolved from the series index, so the switch sees a
        /// concrete shape. A style not listed leaves byte 8 unchanged.
        /// </summary>
        private void SetMarkerStyle(ChartMarkerType markerStyle, int index)
        {
            if (markerStyle == ChartMarkerType.Automatic)
            {
                markerStyle = GetMarkerTypeOfSepecifiedSeriecs(index);
            }
            switch (markerStyle)
            {
                case ChartMarkerType.Diamond:
                case ChartMarkerType.Automatic:
                    data[8] = 0x02;
                    break;
                case ChartMarkerType.Circle:
                    data[8] = 0x08;
                    break;
                case ChartMarkerType.Dash:
                    data[8] = 0x07;
                    break;
                case ChartMarkerType.Dot:
                    data[8] = 0x06;
                    break;
                case ChartMarkerType.None:
                    data[8] = 0x00;
                    break;
                case ChartMarkerType.Square:
                    data[8] = 0x01;
                    break;
                case ChartMarkerType.SquarePlus:
                    data[8] = 0x09;
                    break;
                case ChartMarkerType.SquareStar:
                    data[8] = 0x05;
                    break;
                case ChartMarkerType.SquareX:
                    data[8] = 0x04;
                    break;
                case ChartMarkerType.Triangle:
                    data[8] = 0x03;
                    break;
            }
        }

        private ChartMarkerType GetMarkerTypeOfSepecifiedSeriecs(int index)
        {
            // Index -1 always yields Square.
            if (index == -1)
            {
                return ChartMarkerType.Square;
            }
            else
            {
                // Other indexes cycle through nine shapes: index % 9 + 2 maps 0 to Diamond, 8 to
                // Dash, and 10 back to 3, Square. A negative index other than -1, such as -2,
                // gives 0 and so None.
                index %= 9;
                index += 2;
                switch (index)
                {
                    case 2:
                        return ChartMarkerType.Diamond;
                    case 3:
                        return ChartMarkerType.Square;
                    case 4:
                        return ChartMarkerType.Triangle;
                    case 5:
                        return ChartMarkerType.SquareX;
                    case 6:
                        return ChartMarkerType.SquareStar;
                    case 7:
                        return ChartMarkerType.Circle;
                    case 8:
                        return ChartMarkerType.SquarePlus;
                    case 9:
                        return ChartMarkerType.Dot;
                    case 10:
                        return ChartMarkerType.Dash;
                    default:
                        return ChartMarkerType.None;
                }
            }
        }
    }
}
