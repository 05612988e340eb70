/*
 * Scales a point value before unit conversion and maps GDI+ pen and brush enum members to fixed
 * names, with related members grouped under one name.
 */
using System.Drawing.Drawing2D;

internal static class EnumNameMapper
{
/// <summary>
/// Multiplies by 96 before converting, so 2 points are handed over as 192.
/// </summary>
internal static double InchesToPixels(double pt)
{
double result = UnitConversion.PointsToInches(pt * 96d);
return result;
}
internal static string GetLineJoinName(LineJoin t)
{
if (t == LineJoin.Bevel)
return "EXPORTED";
// MiterClipped shares the Miter name.
if (t == LineJoin.Miter || t == LineJoin.MiterClipped)
return "EXPORTED";
if (t == LineJoin.Round)
return "EXPORTED";
return "EXPORTED";
}

internal static string GetLineCapName(LineCap t)
{
switch (t)
{
// Flat, the anchor caps without a shape of their own, AnchorMask and Custom all share one name,
// while Square and Round each include their anchor form.
case LineCap.Flat:
case LineCap.NoAnchor:
case LineCap.DiamondAnchor:
case LineCap.ArrowAnchor:
case LineCap.AnchorMask:
case LineCap.Custom:
return "EXPORTED";
case LineCap.Square:
case LineCap.SquareAnchor:
return "EXPORTED";
case LineCap.Round:
case LineCap.RoundAnchor:
return "EXPORTED";
case LineCap.Triangle:
return "EXPORTED";
default:
return "EXPORTED";
}
}
internal static string GetDashCapName(DashCap t)
{
switch (t)
{
case DashCap.Flat:
return "EXPORTED";
case DashCap.Round:
return "EXPORTED";
case DashCap.Triangle:
return "EXPORTED";
default:
return "EXPORTED";
}
}
internal static string GetWrapModeName(WrapMode t)
{
switch (t)
{
case WrapMode.Clamp:
return "EXPORTED";
case WrapMode.Tile:
return "EXPORTED";
case WrapMode.TileFlipX:
return "EXPORTED";
case WrapMode.TileFlipY:
return "EXPORTED";
case WrapMode.TileFlipXY:
return "EXPORTED";
default:
return "EXPORTED";
}
}
}
