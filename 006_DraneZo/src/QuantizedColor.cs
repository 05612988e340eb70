/*
 * Wraps a System.Drawing color whose red, green and blue components are snapped to the nearest
 * multiple of 51, which gives six levels from 0 to 255. Named static instances are built from
 * standard colors, and each has a Default alias that is the same object. Resolve passes an
 * existing instance through unchanged and wraps a Color, mapping an empty Color to null.
 */
using System.Drawing;

internal sealed partial class QuantizedColor
{
    /// <summary>
    /// Offset that rounds each component to the nearest multiple of 51
    /// </summary>
    private static readonly int RoundingOffset = 25;

    protected internal System.Drawing.Color color;

    /// <summary>
    /// Sets the color with each component rounded
    /// </summary>
    public QuantizedColor(int red, int green, int blue)
    {
        // Adding 25 and then using integer division by 51 rounds each component. For example, 130
        // becomes 155/51 = 3, giving 153; 25 gives 0; 26 gives 51; 255 stays 255. An input of 281
        // or more yields 306, which Color.FromArgb rejects with ArgumentException.
        color = Color.FromArgb((red + RoundingOffset) / 51 * 51, (green + RoundingOffset) / 51 * 51, (blue + RoundingOffset) / 51 * 51);
    }

    #region Only one-color-constructors

    public static readonly QuantizedColor White = new QuantizedColor(Color.White);
    /// <summary>
    /// Each alias refers to the same instance as its plain name, so the two compare equal by
    /// reference.
    /// </summary>
    public static readonly QuantizedColor DefaultWhite = White;
    public static readonly QuantizedColor LightGray = new QuantizedColor(Color.LightGray);
    public static readonly QuantizedColor DefaultLightGray = LightGray;
    public static readonly QuantizedColor Gray = new QuantizedColor(Color.Gray);
    public static readonly QuantizedColor DefaultGray = Gray;
    public static readonly QuantizedColor DarkGray = new QuantizedColor(Color.DarkGray);
    public static readonly QuantizedColor DefaultDarkGray = DarkGray;
    public static readonly QuantizedColor Black = new QuantizedColor(Color.Black);
    public static readonly QuantizedColor DefaultBlack = Black;
    public static readonly QuantizedColor Red = new QuantizedColor(Color.Red);
    public static readonly QuantizedColor DefaultRed = Red;
    public static readonly QuantizedColor Pink = new QuantizedColor(Color.Pink);
    public static readonly QuantizedColor DefaultPink = Pink;
    public static readonly QuantizedColor Orange = new QuantizedColor(Color.Orange);
    public static readonly QuantizedColor DefaultOrange = Orange;
    public static readonly QuantizedColor Yellow = new QuantizedColor(Color.Yellow);
    public static readonly QuantizedColor DefaultYellow = Yellow;
    public static readonly QuantizedColor Green = new QuantizedColor(Color.Green);
    public static readonly QuantizedColor DefaultGreen = Green;
    public static readonly QuantizedColor Magenta = new QuantizedColor(Color.Magenta);
    public static readonly QuantizedColor DefaultMagenta = Magenta;
    public static readonly QuantizedColor Cyan = new QuantizedColor(Color.Cyan);
    public static readonly QuantizedColor DefaultCyan = Cyan;
    public static readonly QuantizedColor Blue = new QuantizedColor(Color.Blue);
    public static readonly QuantizedColor DefaultBlue = Blue;

    #endregion Only one-color-constructors

    public static QuantizedColor Resolve(QuantizedColor value) => value;

    public static QuantizedColor Resolve(Color value)
    {
        // An empty Color maps to null instead of being quantized to black.
        return value.IsEmpty ? null : new QuantizedColor(value);
    }
}
