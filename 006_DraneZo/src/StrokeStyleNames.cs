/*
 * Maps GDI+ line join, line cap, dash cap and wrap mode values to strings from StringTable5, and
 * scales a length by 96 with rounding. Several enum values share one string, and some keys are
 * reused across methods. As a result, a round join, a round cap and a round dash cap all yield the
 * same text.
 */
using System.Drawing.Drawing2D;

internal static class StrokeStyleNames
{
    internal static double PointsToPixels(double value)
    {
        // Example: 0.5 becomes UnitConverter2.Round(48.0).
        return UnitConverter2.Round(value * 96.0);
    }

    /// <summary>
    /// MiterClipped shares Miter's string, and unknown values share Bevel's.
    /// </summary>
    internal static string GetLineJoinName(LineJoin lineJoin)
    {
        switch (lineJoin)
        {
            case LineJoin.Bevel:
                return StringTable5.Lookup(-845079332);
            case LineJoin.Miter:
                return StringTable5.Lookup(-845079328);
            case LineJoin.Round:
                return StringTable5.Lookup(-844913367);
            case LineJoin.MiterClipped:
                return StringTable5.Lookup(-845079328);
            default:
                return StringTable5.Lookup(-845079332);
        }
    }

    /// <summary>
    /// Flat, NoAnchor, DiamondAnchor, ArrowAnchor, AnchorMask and Custom share one string, the same
    /// one DashCap.Flat uses. Square and SquareAnchor share the default's string.
    /// </summary>
    internal static string GetLineCapName(LineCap lineCap)
    {
        switch (lineCap)
        {
            case LineCap.Flat:
            case LineCap.NoAnchor:
            case LineCap.DiamondAnchor:
            case LineCap.ArrowAnchor:
            case LineCap.AnchorMask:
            case LineCap.Custom:
                return StringTable5.Lookup(-845079308);
            case LineCap.Square:
            case LineCap.SquareAnchor:
                return StringTable5.Lookup(-845079303);
            case LineCap.Round:
            case LineCap.RoundAnchor:
                return StringTable5.Lookup(-844913367);
            case LineCap.Triangle:
                return StringTable5.Lookup(-844392089);
            default:
                return StringTable5.Lookup(-845079303);
        }
    }

    /// <summary>
    /// Values other than Flat, Round and Triangle get the string that LineCap.Square uses.
    /// </summary>
    internal static string GetDashCapName(DashCap dashCap)
    {
        switch (dashCap)
        {
            case DashCap.Flat:
                return StringTable5.Lookup(-845079308);
            case DashCap.Round:
                return StringTable5.Lookup(-844913367);
            case DashCap.Triangle:
                return StringTable5.Lookup(-844392089);
            default:
                return StringTable5.Lookup(-845079303);
        }
    }

    /// <summary>
    /// Unknown values fall back to Clamp's string.
    /// </summary>
    internal static string GetWrapModeName(WrapMode wrapMode)
    {
        switch (wrapMode)
        {
            case WrapMode.Clamp:
                return StringTable5.Lookup(-844767642);
            case WrapMode.Tile:
                return StringTable5.Lookup(-845079412);
            case WrapMode.TileFlipX:
                return StringTable5.Lookup(-845079407);
            case WrapMode.TileFlipY:
                return StringTable5.Lookup(-845079387);
            case WrapMode.TileFlipXY:
                return StringTable5.Lookup(-845079383);
            default:
                return StringTable5.Lookup(-844767642);
        }
    }
}
