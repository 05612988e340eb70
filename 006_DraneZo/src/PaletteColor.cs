/*
 * PaletteColor wraps a System.Drawing.Color. Its three-component constructor snaps each of red,
 * green and blue to the nearest multiple of 0x33, which gives six levels per channel. Named static
 * instances are built from standard Color values, and each alias field holds the same instance as
 * its named color. FromColor turns an empty Color into null instead of an instance.
 */
using System.Drawing;

internal sealed partial class PaletteColor
{
    protected internal Color Color;

    public PaletteColor(int r, int g, int b)
    {
        Color = Color.FromArgb(
            FormatColorComponentValue(r),
            FormatColorComponentValue(g),
            FormatColorComponentValue(b)
        );
    }

    /// <summary>
    /// Half of the 0x33 step, added before the integer division so that the result rounds to the
    /// nearest step rather than down. It is declared above the named colors, so it is set before
    /// they are built.
    /// </summary>
    private static readonly int Offset = 0x19;

    /// <summary>
    /// Example: 100 gives (100+25)/51 = 2, then 2*51 = 102. Also 25 gives 0, 26 gives 51, and 255
    /// gives 255. For inputs from 0 to 255 the results stay from 0 to 255.
    /// </summary>
    private static int FormatColorComponentValue(int component)
    {
        return ((component + Offset) / 0x33) * 0x33;
    }

    public static readonly PaletteColor White = new PaletteColor(Color.White);
    public static readonly PaletteColor WhiteAlias = White;

    public static readonly PaletteColor LightGray = new PaletteColor(Color.LightGray);
    public static readonly PaletteColor LightGrayAlias = LightGray;

    public static readonly PaletteColor Gray = new PaletteColor(Color.Gray);
    public static readonly PaletteColor GrayAlias = Gray;

    public static readonly PaletteColor DarkGray = new PaletteColor(Color.DarkGray);
    public static readonly PaletteColor DarkGrayAlias = DarkGray;

    public static readonly PaletteColor Black = new PaletteColor(Color.Black);
    public static readonly PaletteColor BlackAlias = Black;

    public static readonly PaletteColor Red = new PaletteColor(Color.Red);
    public static readonly PaletteColor RedAlias = Red;

    public static readonly PaletteColor Pink = new PaletteColor(Color.Pink);
    public static readonly PaletteColor PinkAlias = Pink;

    public static readonly PaletteColor Orange = new PaletteColor(Color.Orange);
    public static readonly PaletteColor OrangeAlias = Orange;

    public static readonly PaletteColor Yellow = new PaletteColor(Color.Yellow);
    public static readonly PaletteColor YellowAlias = Yellow;

    public static readonly PaletteColor Green = new PaletteColor(Color.Green);
    public static readonly PaletteColor GreenAlias = Green;

    public static readonly PaletteColor Magenta = new PaletteColor(Color.Magenta);
    public static readonly PaletteColor MagentaAlias = Magenta;

    public static readonly PaletteColor Cyan = new PaletteColor(Color.Cyan);
    public static readonly PaletteColor CyanAlias = Cyan;

    public static readonly PaletteColor Blue = new PaletteColor(Color.Blue);
    public static readonly PaletteColor BlueAlias = Blue;

    /// <summary>
    /// Returns the argument itself, not a copy, so the result can be compared by reference with the
    /// input.
    /// </summary>
    public static PaletteColor Identity(PaletteColor color)
    {
        return color;
    }

    public static PaletteColor FromColor(Color color)
    {
        // Only Color.Empty, not a black or transparent color, takes this path, so callers must
        // handle a null result.
        if (color.IsEmpty) return null;
        return new PaletteColor(color);
    }
}
