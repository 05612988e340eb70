/*
 * Converts between HatchBrushStyle and HatchStyle by casting the underlying numbers, so both enums
 * need identical values per member.
 */
using System.Drawing.Drawing2D;

internal static class HatchStyleExtensions
{
    internal static HatchStyle ToHatchStyle(this HatchBrushStyle style)
    {
        HatchStyle result = (HatchStyle)style;
        return result;
    }

    internal static HatchBrushStyle ToHatchBrushStyle(this HatchStyle hatchStyle)
    {
        HatchBrushStyle result = (HatchBrushStyle)hatchStyle;
        return result;
    }
}
