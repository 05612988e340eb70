/*
 * Computes vertical font measures for a font host at a given size. MeasureLength tries three
 * sources in turn: the TextMeasurer7 bounding box, the OpenType head table, and a ToEms/ToUnits
 * difference. The other methods key GlyphMetrics6 lookups on the PostScript name, with a decoded
 * suffix appended when the container resolves to one decoded value.
 */
using System;

internal sealed class MeasureHelper
{
    public static double MeasureLength(IFontHost g, double width)
    {
        double comHeight = 0d;
        double height = 0d;
        double fallback = 0d;

        if (g is TextMeasurer7)
        {
            if ((g as TextMeasurer7).Metrics() != null)
            {
                var rect = (g as TextMeasurer7).Metrics().GetBoundingBox();
                // Bounding-box values are in thousandths of an em. With rect[1] = -250, rect[3] =
                // 750 and width 12, the height is 12 * 1000 / 1000 = 12.
                comHeight = width * (rect [3] - rect [1]) / 1000d;
            }
        }

        if (g.GetMetrics() is OpenTypeFont)
        {
            var transformationMatrix = (OpenTypeFont)g.GetMetrics();
            double yMin = transformationMatrix.GetTables().GetHeader().GetYMin();
            double yMax = transformationMatrix.GetTables().GetHeader().GetYMax();

            // The head-table height is used only when both yMin and yMax lie more than 0.1 away
            // from zero.
            if (!CommonHelpers.IsWithinTolerance(yMin, 0d, 0.1) && !CommonHelpers.IsWithinTolerance(yMax, 0d, 0.1))
            {
                // With yMin -200, yMax 800, 2048 units per em and width 10, the height is 1000 /
                // 2048 * 10, about 4.88.
                height = (yMax - yMin) / transformationMatrix.FontSet().GetUnitsPerEm() * width;
            }
        }
        fallback = g.ToEms(width) - g.ToUnits(width);

        // The first positive result wins, and the fallback difference is returned even when it is
        // zero or negative.
        if (comHeight > 0)
        {
            return comHeight;
        }
        else if (height > 0)
        {
            return height;
        }

        return fallback;
    }

    private static Boolean getCompression(IFontHost g1)
    {
        var comp = g1.GetContainer().Resolve();
        return comp == StringDecoder2.GetString(1580228608);
    }

    private static String getFilter(IFontHost g1)
    {
        var result = g1.GetPostScriptName();

        result += getCompression(g1) ? StringDecoder2.GetString(1580707054) : string.Empty;
        return result;
    }

    public static double ComputeFactor(IFontHost g)
    {
        var result = 0.4104;

        var filter = getFilter(g);

        result = getCompression(g) ? result : 0;

        return GlyphMetrics6.GetAdvance(filter) + result;
    }
    public static double GetSize(IFontHost g)
    {
        double height = GlyphMetrics6.GetWidthScale(getFilter(g));

        return height;
    }
    public static double GetSpan(IFontHost g)
    {
        double height = GlyphMetrics6.GetRightBearing(getFilter(g));

        return height;
    }
    public static double ComputeExtent(IFontHost g, double width)
    {
        var filter = getFilter(g);
        double height = 0d;

        if (g.GetContainer().Resolve() == StringDecoder2.GetString(1580228608))
        {
            // This container value uses a flat 1.2 times the width instead of MeasureLength. The
            // top offset below is added in both branches.
            height = width * 1.2;
        }
        else
        {
            height = MeasureLength(g, width);
        }

        height += GlyphMetrics6.GetTopOffset(filter) * width;

        return height;
    }
}
