/*
 * Static pass-throughs over System.Drawing.Color that return the transparent color, a color's
 * name, its emptiness or one of its A, R, G, B bytes, or whether two colors are equal.
 */
using System.Drawing;

internal sealed class ColorHelper2
{
    public ColorHelper2()
    {
    }

    static internal Color TransparentColor()
    {
        return Color.Transparent;
    }

    static internal string ColorName(Color color)
    {
        return color.Name;
    }

    static internal bool IsEmptyColor(Color color)
    {
        return color.IsEmpty;
    }

    static internal byte RedComponent(Color color)
    {
        return color.R;
    }

    static internal byte GreenComponent(Color color)
    {
        return color.G;
    }

    static internal byte BlueComponent(Color color)
    {
        return color.B;
    }

    static internal byte AlphaComponent(Color color)
    {
        return color.A;
    }

    /// <summary>
    /// Color's == compares more than the ARGB bytes, so a named color and an ARGB color with the
    /// same bytes are not equal.
    /// </summary>
    static internal bool AreEqual(Color first, Color second)
    {
        return first == second;
    }
}
