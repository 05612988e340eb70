/*
 * Maps integer codes to System.Drawing dash and hatch styles, marker shapes and opacity factors,
 * and supplies fixed defaults for widths, colors and limits. Every Default* method, like
 * GetDisplayName and GetHatchKind, ignores its argument and returns a constant, so the same result
 * comes back for any code. The switch-based mappers return a fallback for codes they don't list:
 * Solid dash, Horizontal hatch, or factor 1. The methods share no state and can be called in any
 * order.
 */
using System.Drawing.Drawing2D;

internal static class DrawingDefaults
{
    public static float DefaultWidth(int value)
    {
        return 1f;
    }
    public static DashStyle ToDashStyle(int value)
    {
        // The int is cast to DashKind without a range check, so any value that matches no case,
        // including undefined ones, reaches the Solid fallback below.
        switch ((DashKind)value)
        {
            case DashKind.Solid:
                return DashStyle.Solid;
            case DashKind.Dash:
                return DashStyle.Dash;
            case DashKind.Dot:
                return DashStyle.Dot;
            case DashKind.DashDot:
                return DashStyle.DashDot;
            case DashKind.DashDotDot:
                return DashStyle.DashDotDot;
        }
        return DashStyle.Solid;
    }
    public static ColorValue9 DefaultUnit(int value)
    {
        return ColorValue9.Black;
    }
    public static MarkerShape ToCapStyle(int value)
    {
        // Plain cast with no check: the code passes through unchanged, so 7 becomes (MarkerShape)7
        // whether or not that enum defines such a member.
        return (MarkerShape)value;
    }
    public static ColorValue9 DefaultMode(int value)
    {
        return ColorValue9.Black;
    }
    public static double DefaultMiterLimit(int value)
    {
        return 5.0;
    }
    public static string GetDisplayName(int value)
    {
        // Returns whatever StringDecoder2 yields for this fixed key, regardless of the value
        // passed.
        return StringDecoder2.DecodeString(1580727311);
    }
    public static ColorValue9 DefaultScaleMode(int value)
    {
        return ColorValue9.Black;
    }
    public static int DifferenceFromSeventeen(int value)
    {
        // Example: 5 gives 12, and inputs above 17 go negative, so 20 gives -3.
        return 17 - value;
    }
    public static float GetOpacityFactor(int value)
    {
        // Codes 1 to 5 give falling factors from 1 down to 0.5; zero, negatives and anything above
        // 5 get full opacity 1, the same as code 1.
        switch (value)
        {
            case 1:
                return 1f;
            case 2:
                return 0.8f;
            case 3:
                return 0.7f;
            case 4:
                return 0.65f;
            case 5:
                return 0.5f;
            default:
                return 1f;
        }
    }
    public static ColorValue9 DefaultFill(int value)
    {
        return ColorValue9.Black;
    }
    public static FillStyle3 GetHatchKind(int value)
    {
        return FillStyle3.HATCH;
    }
    public static HatchStyle ToHatchStyle(int value)
    {
        // Unlisted codes such as 0 or 6 fall back to Horizontal, the same result as code 1.
        switch (value)
        {
            case 1:
                return HatchStyle.Horizontal;
            case 2:
                return HatchStyle.Vertical;
            case 3:
                return HatchStyle.BackwardDiagonal;
            case 4:
                return HatchStyle.ForwardDiagonal;
            case 5:
                return HatchStyle.Cross;
            default:
                return HatchStyle.Horizontal;
        }
    }
    public static ColorValue9 DefaultAlignment(int value)
    {
        return ColorValue9.Black;
    }
    public static float DefaultPenWidth(int value)
    {
        return 1.0f;
    }
    public static DashStyle ToDashStyleFallback(int value)
    {
        // Same mapping and Solid fallback as ToDashStyle.
        switch ((DashKind)value)
        {
            case DashKind.Solid:
                return DashStyle.Solid;
            case DashKind.Dash:
                return DashStyle.Dash;
            case DashKind.Dot:
                return DashStyle.Dot;
            case DashKind.DashDot:
                return DashStyle.DashDot;
            case DashKind.DashDotDot:
                return DashStyle.DashDotDot;
        }
        return DashStyle.Solid;
    }
}
