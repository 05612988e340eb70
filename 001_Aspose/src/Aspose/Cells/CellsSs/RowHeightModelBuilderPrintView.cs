/*
 * Keeps row heights in sixteenths of a twip. Raw heights map through a fixed table or a shift left
 * by 4, and points, inches and twips divide by 16 times 20, 16 times 1440 and 16. Pixel
 * conversions use a ratio per sixteenth twip.
 */
using Aspose.Cells.Utility;

namespace Aspose.Cells.CellsSs
{
    internal class RowHeightModelBuilderPrintView : IRowHeightModelBuilder
    {
        /// <summary>
        /// Indexed by raw height for values below the table's 45 entries; larger raw heights use
        /// the shift in ToModelUnit instead.
        /// </summary>
        private static readonly int[] PrintViewHeight = {
                                                            0, 16, 32, 48, 64, 80, 96, 112,
                                                            128, 144, 160, 176, 192, 208, 224, 240,
                                                            256, 272, 288, 304, 320, 336, 352, 368,
                                                            384, 400, 416, 432, 448, 464, 480, 496,
                                                            512, 528, 544, 560, 576, 592, 608, 624,
                                                            634, 634, 634, 634, 634
                                                        };
        private double _pixelPerUnit;

        public RowHeightModelBuilderPrintView(double pixelPerTwips)
        {
            // The ratio is stored divided by 16, so pixel conversions act on sixteenth-twip units
            // while PixelPerTwips still reads and writes pixels per twip.
            _pixelPerUnit = pixelPerTwips/16;
        }

        public double PixelPerTwips
        {
            get { return _pixelPerUnit*16; }
            set { _pixelPerUnit = value/16; }
        }

        /// <summary>
        /// Raw 100 is past the table, so it becomes 100 &lt;&lt; 4 = 1600 units, which ToPoint
        /// turns into 5 points.
        /// </summary>
        public int ToModelUnit(int rawHeight)
        {
            if (rawHeight < PrintViewHeight.Length)
            {
                return PrintViewHeight[rawHeight];
            }
            return rawHeight << 4;
        }

        public int ToModelUnitByPixel(int pixel)
        {
            return (int) (pixel/_pixelPerUnit);
        }

        public int ToTwips(int modelUnit)
        {
            // The right shift truncates any partial twip.
            return modelUnit >> 4;
        }

        public double ToPoint(int modelUnit)
        {
            return modelUnit / (16*20.0);
        }

        public double ToInch(int modelUnit)
        {
            return modelUnit / (16*1440.0);
        }

        public int ToPixel(int modelUnit)
        {
            return (int)(modelUnit * _pixelPerUnit);
        }

        /// <summary>
        /// 是否需要使用PrintView的单位——太小了会无法精确分辨，所以使用更高的单位
        /// </summary>
        /// <param name="rawHeight"></param>
        /// <returns></returns>
        public static bool NeedPrintViewUnit(int rawHeight)
        {
            // True only for raw heights 41 through 44, the table indexes past 40.
            return rawHeight > 40 && rawHeight < PrintViewHeight.Length;
        }
    }
}
