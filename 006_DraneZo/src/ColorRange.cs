/*
 * Holds an inclusive minimum and maximum per RGB channel and tests whether a color falls inside
 * both. One constructor widens a single color by a tolerance, clamped to 0..255; the other stores
 * explicit bounds as given.
 */
using System;

internal sealed class ColorRange
{
    private readonly ColorValue9 minimum;
    private readonly ColorValue9 maximum;

    public ColorRange(ColorValue9 color, int tolerance)
    {
        if (color == null || color.IsEmpty())
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580217391));
        }
        // Each channel is clamped separately. For example, red 250 with tolerance 10 gives a
        // minimum of 240 and a maximum of min(260, 255) = 255.
        minimum = new ColorValue9(Math.Max(color.GetRed() - tolerance, 0), Math.Max(color.GetGreen() - tolerance, 0), Math.Max(color.GetBlue() - tolerance, 0));
        maximum = new ColorValue9(Math.Min(color.GetRed() + tolerance, 255), Math.Min(color.GetGreen() + tolerance, 255), Math.Min(color.GetBlue() + tolerance, 255));
    }

    public ColorRange(ColorValue9 minimum, ColorValue9 maximum)
    {
        if (minimum == null || minimum.IsEmpty())
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580217376));
        }
        if (maximum == null || maximum.IsEmpty())
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580217397));
        }
        this.minimum = minimum;
        this.maximum = maximum;
    }

    public ColorValue9 GetMinimum()
    {
        return minimum;
    }

    public ColorValue9 GetMaximum()
    {
        return maximum;
    }

    /// <summary>
    /// All three channels must lie within their bounds, inclusive at both ends. Red is checked
    /// first and returns early when it fails.
    /// </summary>
    public bool Contains(ColorValue9 color)
    {
        if (color.GetRed() < GetMinimum().GetRed() || color.GetRed() > GetMaximum().GetRed())
        {
            return false;
        }
        return color.GetGreen() >= GetMinimum().GetGreen()
            && color.GetGreen() <= GetMaximum().GetGreen()
            && color.GetBlue() >= GetMinimum().GetBlue()
            && color.GetBlue() <= GetMaximum().GetBlue();
    }

    /// <summary>
    /// Multiplying the minimum's hash by 397 before the XOR means that swapping the two bounds
    /// generally changes the result.
    /// </summary>
    public override int GetHashCode()
    {
        return (minimum.GetHashCode() * 397) ^ maximum.GetHashCode();
    }
}
