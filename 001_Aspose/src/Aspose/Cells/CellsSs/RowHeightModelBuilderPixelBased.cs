/*
 * Keeps row heights in whole pixels, scaling raw twip heights by a pixels-per-twip ratio that
 * callers can change through PixelPerTwips.
 */
namespace Aspose.Cells.CellsSs
{
    internal class RowHeightModelBuilderPixelBased : IRowHeightModelBuilder
    {
        private double _pixelPerTwips;
        private double _pixelPerPoint;
        private double _pixelPerInch;

        /// <summary>
        /// The point and inch ratios are kept in step with pixels per twip (times 20 and times
        /// 1440), so every conversion is a single division.
        /// </summary>
        internal RowHeightModelBuilderPixelBased(double pixelPerTwips)
        {
            _pixelPerTwips = pixelPerTwips;
            _pixelPerPoint = pixelPerTwips * 20;
            _pixelPerInch = pixelPerTwips * 1440;
        }

        public double PixelPerTwips
        {
            get { return _pixelPerTwips; }
            set
            {
                _pixelPerTwips = value;
                _pixelPerPoint = value * 20;
                _pixelPerInch = value * 1440;
            }
        }

        /// <summary>
        /// Adds one twip before scaling and then truncates. At 96 DPI (about 0.0667 px per twip), a
        /// raw 320 gives 321 * 0.0667 = 21.4, so 21 pixels.
        /// </summary>
        public int ToModelUnit(int rawHeight)
        {
            return (int)(((rawHeight+1) * _pixelPerTwips));
        }

        public int ToModelUnitByPixel(int pixel)
        {
            return pixel;
        }

        /// <summary>
        /// Pixels back to twips truncates, so a round trip can come out a twip or so short.
        /// </summary>
        public int ToTwips(int modelUnit)
        {
            return (int)(modelUnit / _pixelPerTwips);
        }

        public double ToPoint(int modelUnit)
        {
            return modelUnit / _pixelPerPoint;
        }

        public double ToInch(int modelUnit)
        {
            return modelUnit / _pixelPerInch;
        }

        public int ToPixel(int modelUnit)
        {
            return modelUnit;
        }
    }
}
