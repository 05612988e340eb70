/*
 * Keeps row heights in twips: raw heights pass through, points and inches are twips divided by 20
 * and 1440, and pixels come from UnitHelper.CellsTwipToPx.
 */
using Aspose.Cells.Rendering.Graphic;

namespace Aspose.Cells.CellsSs
{
    internal class RowHeightModelBuilderPointBased : IRowHeightModelBuilder
    {
        private double _pixelPerUnit;

        public RowHeightModelBuilderPointBased(double pixelPerTwips)
        {
            _pixelPerUnit = pixelPerTwips;
        }

        public double PixelPerTwips
        {
            get { return _pixelPerUnit; }
            set { _pixelPerUnit = value; }
        }

        public int ToModelUnit(int rawHeight)
        {
            return rawHeight;
        }
        /// <summary>
        /// Pixel input is divided by the stored pixels-per-twip ratio and truncated; this is the
        /// only place the ratio is used.
        /// </summary>
        public int ToModelUnitByPixel(int pixel)
        {
            return (int) (pixel/_pixelPerUnit);
        }
        public int ToTwips(int modelUnit)
        {
            return modelUnit;
        }
        public double ToPoint(int modelUnit)
        {
            return modelUnit / 20.0;
        }
        public double ToInch(int modelUnit)
        {
            return modelUnit / 1440.0;
        }
        public int ToPixel(int modelUnit)
        {
            return UnitHelper.CellsTwipToPx(modelUnit);
        }
    }
}
