/*
 * Converts lengths between centimetres, inches, points, pixels, EMUs, twips and himetric units,
 * using points as the common step. Pixel conversions read the screen DPI on each call, or take a
 * DPI argument. The To... helpers that add 0.5 round non-negative values to the nearest integer,
 * while the others truncate.
 */
using System;
namespace Aspose.Cells
{
    internal class UnitHelper
    {
        public const double CM_PER_INCH = 2.54;
        internal static int DPI
        {
            // Queried from DPIUtil on every access and truncated to an integer.
            get { return (int)(Aspose.Cells.Internal.Rendering.DPIUtil.GetDPI()); }
        }
        internal static double Convert(double value, CellsUnitType source, CellsUnitType dest)
        {
            // Equal units return the input untouched; all others go through points, for example
            // 2.54 cm to 72 pt to 1 inch.
            if (source == dest) return value;
            double pts = ConvertToPoint(value, source);
            return ConvertPointTo(pts, dest);
        }
        internal static double ConvertToPoint(double value, CellsUnitType unit)
        {
            switch (unit)
            {
                case CellsUnitType.Cm:
                    return value / CM_PER_INCH * 72f;
                case CellsUnitType.Inch:
                    return value * 72f;
                case CellsUnitType.Point:
                    return value;
                case CellsUnitType.Pixel:
                    return UnitHelper.PxToPt(value, UnitHelper.DPI);
            }
            // Units not handled by the switch pass through unchanged, here and in ConvertPointTo.
            return value;
        }
        internal static double ConvertPointTo(double value, CellsUnitType unit)
        {
            switch (unit)
            {
                case CellsUnitType.Cm:
                    return value / 72f * CM_PER_INCH;
                case CellsUnitType.Inch:
                    return value / 72f;
                case CellsUnitType.Point:
                    return value;
                case CellsUnitType.Pixel:
                    return
                         (int)(value / 72f * CellsHelper.DPI);
            }
            return value;
        }

        internal static int PixelsToEMUs(double pixels, int dpi)
        {
            // Pixels to points to EMUs at 12700 per point: 96 px at 96 dpi gives 72 pt, which is
            // 914400 EMUs.
            return (int)(pixels * 72.0 / dpi * 12700.0 + 0.5);
        }

        internal static int EMUsToPixels(double emus, int dpi)
        {
            return (int)(emus / 12700.0 / 72.0 * dpi + 0.5);
        }

        internal static double EMUsToFPixels(double emus, int dpi)
        {
            return emus / 12700.0 / 72.0 * dpi;
        }
        #region Cells Inner Convert POINT TO PIXEL
        internal static double EMUsPerPt = 12700f;//914400 / 72;
        internal static int CellsPtToPx(double pt)
        {
            // Adds 0.05 pt before truncating, so a value a hair below a whole pixel still reaches
            // it.
            return (int)((pt + 0.05) / 72f * DPI);
        }
        internal static int CellsTwipToPx(int twip)
        {
            // 1440 twips per inch: 300 twips at 96 dpi gives 301/1440*96, about 20.07, truncated
            // to 20 px.
            return (int)((twip + 1) / 1440f * DPI);
        }
        internal static double CellsTwipToPt(int twip)
        {
            // Floors to whole pixels and converts back, so points snap to the pixel grid: 300
            // twips at 96 dpi gives 20 px, which is 15 pt.
            return Math.Floor((twip + 1) / 1440f * UnitHelper.DPI) / UnitHelper.DPI * 72;
        }
        internal static int InchToPixels(double inches)
        {
            return (int)(inches * DPI + 0.5);
        }
        internal static double PixelsToInch(double pixels)
        {
            return pixels / DPI;
        }
        internal static int CmToPixels(double cm)
        {
            return (int)(cm * DPI / CM_PER_INCH + 0.5);
        }

        internal static double CmToInch(double cm)
        {
            return cm / CM_PER_INCH;
        }
        internal static double MmToInch(double mm)
        {
            return mm / 25.4;
        }
        internal static double PixelsToCm(int pixels)
        {
            return pixels * CM_PER_INCH / DPI;
        }
        internal static double PtToMM(double pt)
        {
            return pt / 72 * 25.4;
        }

        internal static double Convert2Px(string val)
        {
            return ParseValue(val, "px", (int)(CellsHelper.DPI));
        }

        internal static double ParseValue(string val, string dstUnit, int dpix)
        {
            // A trailing " !importa..." suffix is cut off before parsing.
            int index = val.IndexOf(" !importa");
            if (index != -1)
            {
                val = val.Substring(0, index);
            }
            string unit = "px";
            if (val.Length > 2)
            {
                if (val[val.Length - 1] == '%')
                {
                    return -1;
                }
                char ch = val[val.Length - 2];
                char ch1 = val[val.Length - 1];
                // Unless the last two characters are digits, they are taken as the unit. Values of
                // two characters or fewer keep the default px.
                if (!(ch >= '0' && ch <= '9' && ch1 >= '0') || ch1 > '9')
                {
                    unit = val.Substring(val.Length - 2);
                    val = val.Substring(0, val.Length - 2);
                }
            }
            double y = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(val);
            // The number is first brought to points from px, pt, in, mm or cm. An unknown unit
            // leaves it as is, which means it is treated as points.
            if ("px".Equals(unit)) y = y * 72f / dpix;
            else if ("pt".Equals(unit)) { }
            else if ("in".Equals(unit)) y *= 72f;
            else if ("mm".Equals(unit)) y = y / 10 / CM_PER_INCH * 72f;
            else if ("cm".Equals(unit)) y = y / CM_PER_INCH * 72f;

            // Then converted from points to the target unit: "12pt" to px at 96 dpi gives 16.
            if ("px".Equals(dstUnit)) y = y * dpix / 72f;
            else if ("in".Equals(dstUnit)) y /= 72f;
            else if ("mm".Equals(dstUnit)) y = y / 72f * CM_PER_INCH * 10;
            else if ("cm".Equals(dstUnit)) y = y / 72f * CM_PER_INCH;
            return y;
        }

        internal static double HimetricToPt(int w)
        {
            // 1000 units make one centimetre, so 1000 converts to about 28.35 pt.
            return w * 0.001 / CM_PER_INCH * 72;
        }

        internal static int PtToHimetric(double w)
        {
            return (int)(w / 72 * CM_PER_INCH * 1000);
        }

        internal static double EmuToPt(int w)
        {
            return w / EMUsPerPt;
        }
        internal static double EmuToPx(double w)
        {
            // Uses a fixed 96 pixels per inch, not the current DPI.
            return w / EMUsPerPt * 96 / 72;
        }
        internal static int PtToEmu(double w)
        {
            return (int)(w * EMUsPerPt + 0.5);
        }
        internal static int PixelsToEmu(double pixels)
        {
            // Unlike PixelsToEMUs, this takes the DPI from CellsHelper.
            return (int)(pixels / ((double)CellsHelper.DPI) * 72.0 * EMUsPerPt + 0.5);
        }
        internal static int PtToPx(double w, double dpi)
        {
            return (int)(w * dpi / 72 + 0.5);
        }
        internal static double PtToInch(double w)
        {
            return w / 72;
        }
        internal static double InchToPt(double w)
        {
            return w * 72;
        }
        internal static double PxToPt(double w, double dpi)
        {
            return w / dpi * 72;
        }

        internal static double From60000ths(int r)
        {
            return ((double)(r)) / Constants.PositiveFixedAnglePerDegree;
        }

        internal static int To60000ths(double r)
        {
            // Truncates rather than rounding, unlike the To... helpers below that add 0.5.
            return (int)(r * Constants.PositiveFixedAnglePerDegree);
        }

        internal static int ToHundredths(double r)
        {
            return (int)(r * 100 + 0.5);
        }
        internal static double FromHundredths(int r)
        {
            return r / 100.0;
        }

        internal static int To100000ths(double r)
        {
            return (int)(r * 100000 + 0.5);
        }
        internal static int To4000ths(double r)
        {
            return (int)(r * 4000 + 0.5);
        }

        internal static double From4000ths(double r)
        {
            return (r / 4000.0);
        }
        internal static double From100000ths(double r)
        {
            return r / 100000;
        }
        internal static int ToThousandths(double r)
        {
            return (int)(r * 1000 + 0.5);
        }
        internal static double FromThousandths(double r)
        {
            return r / 1000;
        }
        #endregion

    }
}
