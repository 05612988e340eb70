/*
 * Wraps a single System.Drawing.Color in a small value type and exposes it through methods rather
 * than properties. Values come from the named-color factories, the FromArgb overloads or FromName,
 * or start as Empty; the field is assigned only in the constructor, so a built value never
 * changes. Readers return channels, HSB components, the name or the packed ARGB integer, and
 * ToColor hands back the raw Color, which is also how FromArgb with a base color and both
 * comparison paths read the other operand. Equality, hashing and text all defer to Color, so they
 * follow its rules, including that names take part in equality.
 */
using System;
/// <summary>
/// Being a struct, a ColorValue is copied on assignment and on every call that takes one, and
/// default(ColorValue) wraps default(Color), which makes it equal to Empty.
/// </summary>
internal struct ColorValue
{
    /// <summary>
    /// The struct's one piece of state; every factory and reader works through this single Color.
    /// </summary>
    private System.Drawing.Color color;
    /// <summary>
    /// Stores the given color as is; no range or name check happens here, so any validation comes
    /// from the Color factory that built the argument.
    /// </summary>
    internal ColorValue(System.Drawing.Color value)
    {
        color = value;
    }
    /// <summary>
    /// Holds default(Color), for which IsEmptyColor returns true, ToArgb returns 0 and ToString
    /// gives "Color [Empty]"; it still compares unequal to Transparent and to FromArgb(0), even
    /// though those also have zero alpha.
    /// </summary>
    public static readonly ColorValue Empty = new ColorValue(default(System.Drawing.Color));
    /// <summary>
    /// Returns the wrapped Color; FromArgb with a base color, the equality operator and Equals all
    /// read the other operand through this method.
    /// </summary>
    internal System.Drawing.Color ToColor()
    {
        var result = color;
        return result;
    }
    /// <summary>
    /// Transparent has alpha 0 but red, green and blue of 255, so ToArgb gives 0x00FFFFFF
    /// (16777215); unlike Empty it is named and IsEmptyColor returns false.
    /// </summary>
    public static ColorValue Transparent()
    {
        var result = new ColorValue(System.Drawing.Color.Transparent);
        return result;
    }
    /// <summary>
    /// Each factory from here through YellowGreen wraps the matching known System.Drawing color, so
    /// the result reports IsNamed as true and GetName returns that color's name, for example
    /// "AliceBlue".
    /// </summary>
    public static ColorValue AliceBlue()
    {
        var result = new ColorValue(System.Drawing.Color.AliceBlue);
        return result;
    }
    public static ColorValue AntiqueWhite()
    {
        var result = new ColorValue(System.Drawing.Color.AntiqueWhite);
        return result;
    }
    /// <summary>
    /// Aqua has the same ARGB value as Cyan (0, 255, 255 at full alpha) but a different name, so
    /// Aqua() == Cyan() is false while Aqua().ToArgb() == Cyan().ToArgb() is true.
    /// </summary>
    public static ColorValue Aqua()
    {
        var result = new ColorValue(System.Drawing.Color.Aqua);
        return result;
    }
    public static ColorValue Aquamarine()
    {
        var result = new ColorValue(System.Drawing.Color.Aquamarine);
        return result;
    }
    public static ColorValue Azure()
    {
        var result = new ColorValue(System.Drawing.Color.Azure);
        return result;
    }
    public static ColorValue Beige()
    {
        var result = new ColorValue(System.Drawing.Color.Beige);
        return result;
    }
    public static ColorValue Bisque()
    {
        var result = new ColorValue(System.Drawing.Color.Bisque);
        return result;
    }
    /// <summary>
    /// Black is A=255 with R=G=B=0, so ToArgb returns unchecked((int)0xFF000000), which is
    /// -16777216; its brightness and saturation are both 0.
    /// </summary>
    public static ColorValue Black()
    {
        var result = new ColorValue(System.Drawing.Color.Black);
        return result;
    }
    public static ColorValue BlanchedAlmond()
    {
        var result = new ColorValue(System.Drawing.Color.BlanchedAlmond);
        return result;
    }
    /// <summary>
    /// Blue is R=0, G=0, B=255 at full alpha; GetHue returns 240 and GetSaturation returns 1.
    /// </summary>
    public static ColorValue Blue()
    {
        var result = new ColorValue(System.Drawing.Color.Blue);
        return result;
    }
    public static ColorValue BlueViolet()
    {
        var result = new ColorValue(System.Drawing.Color.BlueViolet);
        return result;
    }
    public static ColorValue Brown()
    {
        var result = new ColorValue(System.Drawing.Color.Brown);
        return result;
    }
    public static ColorValue BurlyWood()
    {
        var result = new ColorValue(System.Drawing.Color.BurlyWood);
        return result;
    }
    public static ColorValue CadetBlue()
    {
        var result = new ColorValue(System.Drawing.Color.CadetBlue);
        return result;
    }
    public static ColorValue Chartreuse()
    {
        var result = new ColorValue(System.Drawing.Color.Chartreuse);
        return result;
    }
    public static ColorValue Chocolate()
    {
        var result = new ColorValue(System.Drawing.Color.Chocolate);
        return result;
    }
    public static ColorValue Coral()
    {
        var result = new ColorValue(System.Drawing.Color.Coral);
        return result;
    }
    public static ColorValue CornflowerBlue()
    {
        var result = new ColorValue(System.Drawing.Color.CornflowerBlue);
        return result;
    }
    public static ColorValue Cornsilk()
    {
        var result = new ColorValue(System.Drawing.Color.Cornsilk);
        return result;
    }
    public static ColorValue Crimson()
    {
        var result = new ColorValue(System.Drawing.Color.Crimson);
        return result;
    }
    /// <summary>
    /// Shares its ARGB value with Aqua; see the note there on how names affect equality.
    /// </summary>
    public static ColorValue Cyan()
    {
        var result = new ColorValue(System.Drawing.Color.Cyan);
        return result;
    }
    public static ColorValue DarkBlue()
    {
        var result = new ColorValue(System.Drawing.Color.DarkBlue);
        return result;
    }
    public static ColorValue DarkCyan()
    {
        var result = new ColorValue(System.Drawing.Color.DarkCyan);
        return result;
    }
    public static ColorValue DarkGoldenrod()
    {
        var result = new ColorValue(System.Drawing.Color.DarkGoldenrod);
        return result;
    }
    /// <summary>
    /// In the known-color table DarkGray is R=G=B=169, lighter than Gray at 128, so the names do
    /// not order colors by brightness; compare GetBrightness or the channels when that matters.
    /// </summary>
    public static ColorValue DarkGray()
    {
        var result = new ColorValue(System.Drawing.Color.DarkGray);
        return result;
    }
    public static ColorValue DarkGreen()
    {
        var result = new ColorValue(System.Drawing.Color.DarkGreen);
        return result;
    }
    public static ColorValue DarkKhaki()
    {
        var result = new ColorValue(System.Drawing.Color.DarkKhaki);
        return result;
    }
    public static ColorValue DarkMagenta()
    {
        var result = new ColorValue(System.Drawing.Color.DarkMagenta);
        return result;
    }
    public static ColorValue DarkOliveGreen()
    {
        var result = new ColorValue(System.Drawing.Color.DarkOliveGreen);
        return result;
    }
    public static ColorValue DarkOrange()
    {
        var result = new ColorValue(System.Drawing.Color.DarkOrange);
        return result;
    }
    public static ColorValue DarkOrchid()
    {
        var result = new ColorValue(System.Drawing.Color.DarkOrchid);
        return result;
    }
    public static ColorValue DarkRed()
    {
        var result = new ColorValue(System.Drawing.Color.DarkRed);
        return result;
    }
    public static ColorValue DarkSalmon()
    {
        var result = new ColorValue(System.Drawing.Color.DarkSalmon);
        return result;
    }
    public static ColorValue DarkSeaGreen()
    {
        var result = new ColorValue(System.Drawing.Color.DarkSeaGreen);
        return result;
    }
    public static ColorValue DarkSlateBlue()
    {
        var result = new ColorValue(System.Drawing.Color.DarkSlateBlue);
        return result;
    }
    public static ColorValue DarkSlateGray()
    {
        var result = new ColorValue(System.Drawing.Color.DarkSlateGray);
        return result;
    }
    public static ColorValue DarkTurquoise()
    {
        var result = new ColorValue(System.Drawing.Color.DarkTurquoise);
        return result;
    }
    public static ColorValue DarkViolet()
    {
        var result = new ColorValue(System.Drawing.Color.DarkViolet);
        return result;
    }
    public static ColorValue DeepPink()
    {
        var result = new ColorValue(System.Drawing.Color.DeepPink);
        return result;
    }
    public static ColorValue DeepSkyBlue()
    {
        var result = new ColorValue(System.Drawing.Color.DeepSkyBlue);
        return result;
    }
    public static ColorValue DimGray()
    {
        var result = new ColorValue(System.Drawing.Color.DimGray);
        return result;
    }
    public static ColorValue DodgerBlue()
    {
        var result = new ColorValue(System.Drawing.Color.DodgerBlue);
        return result;
    }
    public static ColorValue Firebrick()
    {
        var result = new ColorValue(System.Drawing.Color.Firebrick);
        return result;
    }
    public static ColorValue FloralWhite()
    {
        var result = new ColorValue(System.Drawing.Color.FloralWhite);
        return result;
    }
    public static ColorValue ForestGreen()
    {
        var result = new ColorValue(System.Drawing.Color.ForestGreen);
        return result;
    }
    /// <summary>
    /// Fuchsia and Magenta both hold A=255, R=255, G=0, B=255, yet they compare unequal because
    /// their names differ.
    /// </summary>
    public static ColorValue Fuchsia()
    {
        var result = new ColorValue(System.Drawing.Color.Fuchsia);
        return result;
    }
    public static ColorValue Gainsboro()
    {
        var result = new ColorValue(System.Drawing.Color.Gainsboro);
        return result;
    }
    public static ColorValue GhostWhite()
    {
        var result = new ColorValue(System.Drawing.Color.GhostWhite);
        return result;
    }
    public static ColorValue Gold()
    {
        var result = new ColorValue(System.Drawing.Color.Gold);
        return result;
    }
    public static ColorValue Goldenrod()
    {
        var result = new ColorValue(System.Drawing.Color.Goldenrod);
        return result;
    }
    /// <summary>
    /// Gray is R=G=B=128 at full alpha; saturation is 0, and hue is reported as 0 because no
    /// channel dominates.
    /// </summary>
    public static ColorValue Gray()
    {
        var result = new ColorValue(System.Drawing.Color.Gray);
        return result;
    }
    /// <summary>
    /// Green is R=0, G=128, B=0, half the green channel of Lime, which is the full-intensity 0,
    /// 255, 0.
    /// </summary>
    public static ColorValue Green()
    {
        var result = new ColorValue(System.Drawing.Color.Green);
        return result;
    }
    public static ColorValue GreenYellow()
    {
        var result = new ColorValue(System.Drawing.Color.GreenYellow);
        return result;
    }
    public static ColorValue Honeydew()
    {
        var result = new ColorValue(System.Drawing.Color.Honeydew);
        return result;
    }
    public static ColorValue HotPink()
    {
        var result = new ColorValue(System.Drawing.Color.HotPink);
        return result;
    }
    public static ColorValue IndianRed()
    {
        var result = new ColorValue(System.Drawing.Color.IndianRed);
        return result;
    }
    public static ColorValue Indigo()
    {
        var result = new ColorValue(System.Drawing.Color.Indigo);
        return result;
    }
    public static ColorValue Ivory()
    {
        var result = new ColorValue(System.Drawing.Color.Ivory);
        return result;
    }
    public static ColorValue Khaki()
    {
        var result = new ColorValue(System.Drawing.Color.Khaki);
        return result;
    }
    public static ColorValue Lavender()
    {
        var result = new ColorValue(System.Drawing.Color.Lavender);
        return result;
    }
    public static ColorValue LavenderBlush()
    {
        var result = new ColorValue(System.Drawing.Color.LavenderBlush);
        return result;
    }
    public static ColorValue LawnGreen()
    {
        var result = new ColorValue(System.Drawing.Color.LawnGreen);
        return result;
    }
    public static ColorValue LemonChiffon()
    {
        var result = new ColorValue(System.Drawing.Color.LemonChiffon);
        return result;
    }
    public static ColorValue LightBlue()
    {
        var result = new ColorValue(System.Drawing.Color.LightBlue);
        return result;
    }
    public static ColorValue LightCoral()
    {
        var result = new ColorValue(System.Drawing.Color.LightCoral);
        return result;
    }
    public static ColorValue LightCyan()
    {
        var result = new ColorValue(System.Drawing.Color.LightCyan);
        return result;
    }
    public static ColorValue LightGoldenrodYellow()
    {
        var result = new ColorValue(System.Drawing.Color.LightGoldenrodYellow);
        return result;
    }
    public static ColorValue LightGreen()
    {
        var result = new ColorValue(System.Drawing.Color.LightGreen);
        return result;
    }
    public static ColorValue LightGray()
    {
        var result = new ColorValue(System.Drawing.Color.LightGray);
        return result;
    }
    public static ColorValue LightPink()
    {
        var result = new ColorValue(System.Drawing.Color.LightPink);
        return result;
    }
    public static ColorValue LightSalmon()
    {
        var result = new ColorValue(System.Drawing.Color.LightSalmon);
        return result;
    }
    public static ColorValue LightSeaGreen()
    {
        var result = new ColorValue(System.Drawing.Color.LightSeaGreen);
        return result;
    }
    public static ColorValue LightSkyBlue()
    {
        var result = new ColorValue(System.Drawing.Color.LightSkyBlue);
        return result;
    }
    public static ColorValue LightSlateGray()
    {
        var result = new ColorValue(System.Drawing.Color.LightSlateGray);
        return result;
    }
    public static ColorValue LightSteelBlue()
    {
        var result = new ColorValue(System.Drawing.Color.LightSteelBlue);
        return result;
    }
    public static ColorValue LightYellow()
    {
        var result = new ColorValue(System.Drawing.Color.LightYellow);
        return result;
    }
    /// <summary>
    /// Lime is pure green, 0, 255, 0: GetHue gives 120, GetSaturation 1 and GetBrightness 0.5.
    /// </summary>
    public static ColorValue Lime()
    {
        var result = new ColorValue(System.Drawing.Color.Lime);
        return result;
    }
    public static ColorValue LimeGreen()
    {
        var result = new ColorValue(System.Drawing.Color.LimeGreen);
        return result;
    }
    public static ColorValue Linen()
    {
        var result = new ColorValue(System.Drawing.Color.Linen);
        return result;
    }
    /// <summary>
    /// Same ARGB value as Fuchsia; the two still differ under == because of their names.
    /// </summary>
    public static ColorValue Magenta()
    {
        var result = new ColorValue(System.Drawing.Color.Magenta);
        return result;
    }
    public static ColorValue Maroon()
    {
        var result = new ColorValue(System.Drawing.Color.Maroon);
        return result;
    }
    public static ColorValue MediumAquamarine()
    {
        var result = new ColorValue(System.Drawing.Color.MediumAquamarine);
        return result;
    }
    public static ColorValue MediumBlue()
    {
        var result = new ColorValue(System.Drawing.Color.MediumBlue);
        return result;
    }
    public static ColorValue MediumOrchid()
    {
        var result = new ColorValue(System.Drawing.Color.MediumOrchid);
        return result;
    }
    public static ColorValue MediumPurple()
    {
        var result = new ColorValue(System.Drawing.Color.MediumPurple);
        return result;
    }
    public static ColorValue MediumSeaGreen()
    {
        var result = new ColorValue(System.Drawing.Color.MediumSeaGreen);
        return result;
    }
    public static ColorValue MediumSlateBlue()
    {
        var result = new ColorValue(System.Drawing.Color.MediumSlateBlue);
        return result;
    }
    public static ColorValue MediumSpringGreen()
    {
        var result = new ColorValue(System.Drawing.Color.MediumSpringGreen);
        return result;
    }
    public static ColorValue MediumTurquoise()
    {
        var result = new ColorValue(System.Drawing.Color.MediumTurquoise);
        return result;
    }
    public static ColorValue MediumVioletRed()
    {
        var result = new ColorValue(System.Drawing.Color.MediumVioletRed);
        return result;
    }
    public static ColorValue MidnightBlue()
    {
        var result = new ColorValue(System.Drawing.Color.MidnightBlue);
        return result;
    }
    public static ColorValue MintCream()
    {
        var result = new ColorValue(System.Drawing.Color.MintCream);
        return result;
    }
    public static ColorValue MistyRose()
    {
        var result = new ColorValue(System.Drawing.Color.MistyRose);
        return result;
    }
    public static ColorValue Moccasin()
    {
        var result = new ColorValue(System.Drawing.Color.Moccasin);
        return result;
    }
    public static ColorValue NavajoWhite()
    {
        var result = new ColorValue(System.Drawing.Color.NavajoWhite);
        return result;
    }
    public static ColorValue Navy()
    {
        var result = new ColorValue(System.Drawing.Color.Navy);
        return result;
    }
    public static ColorValue OldLace()
    {
        var result = new ColorValue(System.Drawing.Color.OldLace);
        return result;
    }
    public static ColorValue Olive()
    {
        var result = new ColorValue(System.Drawing.Color.Olive);
        return result;
    }
    public static ColorValue OliveDrab()
    {
        var result = new ColorValue(System.Drawing.Color.OliveDrab);
        return result;
    }
    public static ColorValue Orange()
    {
        var result = new ColorValue(System.Drawing.Color.Orange);
        return result;
    }
    public static ColorValue OrangeRed()
    {
        var result = new ColorValue(System.Drawing.Color.OrangeRed);
        return result;
    }
    public static ColorValue Orchid()
    {
        var result = new ColorValue(System.Drawing.Color.Orchid);
        return result;
    }
    public static ColorValue PaleGoldenrod()
    {
        var result = new ColorValue(System.Drawing.Color.PaleGoldenrod);
        return result;
    }
    public static ColorValue PaleGreen()
    {
        var result = new ColorValue(System.Drawing.Color.PaleGreen);
        return result;
    }
    public static ColorValue PaleTurquoise()
    {
        var result = new ColorValue(System.Drawing.Color.PaleTurquoise);
        return result;
    }
    public static ColorValue PaleVioletRed()
    {
        var result = new ColorValue(System.Drawing.Color.PaleVioletRed);
        return result;
    }
    public static ColorValue PapayaWhip()
    {
        var result = new ColorValue(System.Drawing.Color.PapayaWhip);
        return result;
    }
    public static ColorValue PeachPuff()
    {
        var result = new ColorValue(System.Drawing.Color.PeachPuff);
        return result;
    }
    public static ColorValue Peru()
    {
        var result = new ColorValue(System.Drawing.Color.Peru);
        return result;
    }
    public static ColorValue Pink()
    {
        var result = new ColorValue(System.Drawing.Color.Pink);
        return result;
    }
    public static ColorValue Plum()
    {
        var result = new ColorValue(System.Drawing.Color.Plum);
        return result;
    }
    public static ColorValue PowderBlue()
    {
        var result = new ColorValue(System.Drawing.Color.PowderBlue);
        return result;
    }
    public static ColorValue Purple()
    {
        var result = new ColorValue(System.Drawing.Color.Purple);
        return result;
    }
    /// <summary>
    /// Red gives GetHue 0, GetSaturation 1, GetBrightness 0.5 and ToArgb -65536 (0xFFFF0000);
    /// FromArgb(255, 0, 0) has the same channels but is unnamed, so Red() == FromArgb(255, 0, 0) is
    /// false.
    /// </summary>
    public static ColorValue Red()
    {
        var result = new ColorValue(System.Drawing.Color.Red);
        return result;
    }
    public static ColorValue RosyBrown()
    {
        var result = new ColorValue(System.Drawing.Color.RosyBrown);
        return result;
    }
    public static ColorValue RoyalBlue()
    {
        var result = new ColorValue(System.Drawing.Color.RoyalBlue);
        return result;
    }
    public static ColorValue SaddleBrown()
    {
        var result = new ColorValue(System.Drawing.Color.SaddleBrown);
        return result;
    }
    public static ColorValue Salmon()
    {
        var result = new ColorValue(System.Drawing.Color.Salmon);
        return result;
    }
    public static ColorValue SandyBrown()
    {
        var result = new ColorValue(System.Drawing.Color.SandyBrown);
        return result;
    }
    public static ColorValue SeaGreen()
    {
        var result = new ColorValue(System.Drawing.Color.SeaGreen);
        return result;
    }
    public static ColorValue SeaShell()
    {
        var result = new ColorValue(System.Drawing.Color.SeaShell);
        return result;
    }
    public static ColorValue Sienna()
    {
        var result = new ColorValue(System.Drawing.Color.Sienna);
        return result;
    }
    public static ColorValue Silver()
    {
        var result = new ColorValue(System.Drawing.Color.Silver);
        return result;
    }
    public static ColorValue SkyBlue()
    {
        var result = new ColorValue(System.Drawing.Color.SkyBlue);
        return result;
    }
    public static ColorValue SlateBlue()
    {
        var result = new ColorValue(System.Drawing.Color.SlateBlue);
        return result;
    }
    public static ColorValue SlateGray()
    {
        var result = new ColorValue(System.Drawing.Color.SlateGray);
        return result;
    }
    public static ColorValue Snow()
    {
        var result = new ColorValue(System.Drawing.Color.Snow);
        return result;
    }
    public static ColorValue SpringGreen()
    {
        var result = new ColorValue(System.Drawing.Color.SpringGreen);
        return result;
    }
    public static ColorValue SteelBlue()
    {
        var result = new ColorValue(System.Drawing.Color.SteelBlue);
        return result;
    }
    public static ColorValue Tan()
    {
        var result = new ColorValue(System.Drawing.Color.Tan);
        return result;
    }
    public static ColorValue Teal()
    {
        var result = new ColorValue(System.Drawing.Color.Teal);
        return result;
    }
    public static ColorValue Thistle()
    {
        var result = new ColorValue(System.Drawing.Color.Thistle);
        return result;
    }
    public static ColorValue Tomato()
    {
        var result = new ColorValue(System.Drawing.Color.Tomato);
        return result;
    }
    public static ColorValue Turquoise()
    {
        var result = new ColorValue(System.Drawing.Color.Turquoise);
        return result;
    }
    public static ColorValue Violet()
    {
        var result = new ColorValue(System.Drawing.Color.Violet);
        return result;
    }
    public static ColorValue Wheat()
    {
        var result = new ColorValue(System.Drawing.Color.Wheat);
        return result;
    }
    /// <summary>
    /// White packs to 0xFFFFFFFF, which ToArgb returns as -1; its brightness is 1 and its
    /// saturation 0.
    /// </summary>
    public static ColorValue White()
    {
        var result = new ColorValue(System.Drawing.Color.White);
        return result;
    }
    public static ColorValue WhiteSmoke()
    {
        var result = new ColorValue(System.Drawing.Color.WhiteSmoke);
        return result;
    }
    public static ColorValue Yellow()
    {
        var result = new ColorValue(System.Drawing.Color.Yellow);
        return result;
    }
    public static ColorValue YellowGreen()
    {
        var result = new ColorValue(System.Drawing.Color.YellowGreen);
        return result;
    }
    /// <summary>
    /// The channel readers return 0 to 255 straight from the wrapped color; for Empty all four
    /// return 0.
    /// </summary>
    public byte GetRed()
    {
        var result = color.R;
        return result;
    }
    public byte GetGreen()
    {
        var result = color.G;
        return result;
    }
    public byte GetBlue()
    {
        var result = color.B;
        return result;
    }
    /// <summary>
    /// Alpha 0 means fully transparent and 255 fully opaque; every named factory above except
    /// Transparent yields 255.
    /// </summary>
    public byte GetAlpha()
    {
        var result = color.A;
        return result;
    }
    /// <summary>
    /// True only for a value made as Empty or by default; Transparent and FromArgb(0) both return
    /// false although their alpha is 0.
    /// </summary>
    public bool IsEmptyColor()
    {
        var result = color.IsEmpty;
        return result;
    }
    /// <summary>
    /// True for every named factory and for any FromName result, even when the name matches no
    /// known color; false for the FromArgb overloads and for Empty.
    /// </summary>
    public bool IsNamed()
    {
        var result = color.IsNamedColor;
        return result;
    }
    /// <summary>
    /// For a named color this is the name it was created with; for an unnamed one Color.Name falls
    /// back to the ARGB value in lowercase hex, so FromArgb(255, 0, 0) gives "ffff0000".
    /// </summary>
    public string GetName()
    {
        var result = color.Name;
        return result;
    }
    /// <summary>
    /// Splits a packed 0xAARRGGBB integer into channels, with alpha in the top byte;
    /// unchecked((int)0x80FF0000) gives A=128, R=255, G=0, B=0. Any int is accepted because every
    /// 32-bit value maps to four bytes.
    /// </summary>
    public static ColorValue FromArgb(int argb)
    {
        var result = new ColorValue(System.Drawing.Color.FromArgb(argb));
        return result;
    }
    /// <summary>
    /// Each argument must lie in 0 to 255, or Color.FromArgb throws ArgumentException before any
    /// ColorValue exists. FromArgb(255, 0, 128, 0) matches Green() channel for channel but is
    /// unnamed, so it is not == Green().
    /// </summary>
    public static ColorValue FromArgb(int alpha, int red, int green, int blue)
    {
        var result = new ColorValue(System.Drawing.Color.FromArgb(alpha, red, green, blue));
        return result;
    }
    /// <summary>
    /// Keeps the red, green and blue of baseColor and replaces only alpha, which must be 0 to 255;
    /// FromArgb(128, Red()) yields A=128, R=255, G=0, B=0, and the result loses the name, so
    /// IsNamed is false.
    /// </summary>
    public static ColorValue FromArgb(int alpha, ColorValue baseColor)
    {
        var result = new ColorValue(System.Drawing.Color.FromArgb(alpha, baseColor.ToColor()));
        return result;
    }
    /// <summary>
    /// Alpha is fixed at 255, so FromArgb(r, g, b) equals FromArgb(255, r, g, b); each channel must
    /// be 0 to 255.
    /// </summary>
    public static ColorValue FromArgb(int red, int green, int blue)
    {
        var result = new ColorValue(System.Drawing.Color.FromArgb(red, green, blue));
        return result;
    }
    /// <summary>
    /// A known color name returns that known color. An unknown name still returns a value that
    /// reports IsNamed and the given name, but with all channels 0, so a returned value does not
    /// prove the name was recognised.
    /// </summary>
    public static ColorValue FromName(string name)
    {
        var result = new ColorValue(System.Drawing.Color.FromName(name));
        return result;
    }
    /// <summary>
    /// The HSB readers use only red, green and blue and ignore alpha. Brightness is (max + min) / 2
    /// over channels scaled to 0..1; for Gray that is (128 + 128) / 2 / 255, about 0.502.
    /// </summary>
    public float GetBrightness()
    {
        var result = color.GetBrightness();
        return result;
    }
    /// <summary>
    /// Hue is in degrees, from 0 up to but not including 360; when red, green and blue are equal
    /// there is no hue and 0 is returned, while Yellow() gives 60.
    /// </summary>
    public float GetHue()
    {
        var result = color.GetHue();
        return result;
    }
    /// <summary>
    /// Saturation lies in 0..1 and is 0 whenever all three channels are equal, which covers Black,
    /// White and every gray.
    /// </summary>
    public float GetSaturation()
    {
        var result = color.GetSaturation();
        return result;
    }
    /// <summary>
    /// Packs alpha, red, green and blue back into one int as 0xAARRGGBB, the inverse of
    /// FromArgb(int). Names are dropped here, so comparing ToArgb results checks whether two colors
    /// have the same channels, as with Aqua and Cyan.
    /// </summary>
    public int ToArgb()
    {
        var result = color.ToArgb();
        return result;
    }
    /// <summary>
    /// Uses Color's text form: "Color [Red]" for a named color, "Color [A=128, R=255, G=0, B=0]"
    /// for an unnamed one and "Color [Empty]" for Empty.
    /// </summary>
    public override string ToString()
    {
        var result = color.ToString();
        return result;
    }
    /// <summary>
    /// Compares through Color equality, which checks the ARGB value together with whether and how
    /// the color is named, so equal channels alone do not make two values equal.
    /// </summary>
    public static bool operator ==(ColorValue left, ColorValue right)
    {
        var result = left.ToColor() == right.ToColor();
        return result;
    }
    /// <summary>
    /// Defined as the negation of == so the two operators cannot disagree.
    /// </summary>
    public static bool operator !=(ColorValue left, ColorValue right)
    {
        var result = !(left == right);
        return result;
    }
    /// <summary>
    /// Returns a fresh ColorValue holding the same color, boxed as object; it compares equal to
    /// this value through Equals.
    /// </summary>
    public object Box()
    {
        object result = new ColorValue(color);
        return result;
    }
    /// <summary>
    /// Any argument that is not a boxed ColorValue, null included, gives false; otherwise the same
    /// Color rules as == apply, so Equals and == agree.
    /// </summary>
    public override bool Equals(object value)
    {
        if (!(value is ColorValue other))
            return false;
        var result = color.Equals(other.ToColor());
        return result;
    }
    /// <summary>
    /// The hash comes from the wrapped Color, so values that Equals treats as the same share a
    /// hash, as dictionaries and hash sets require.
    /// </summary>
    public override int GetHashCode()
    {
        var result = color.GetHashCode();
        return result;
    }
}
