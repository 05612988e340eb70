/*
 * Holds a 32-bit ARGB color packed into a long, together with an optional name, an optional
 * KnownColor tag and a flag that sets the empty default value apart. Values come from the
 * named-color factories, FromKnownColor, FromName or the FromArgb overloads. The per-channel ARGB
 * overloads range-check each channel and pack the bytes with MakeArgb, while the single-int
 * overload masks the int into the low 32 bits. The accessors shift channels back out of the packed
 * value, GetHslColor feeds the brightness, hue and saturation math, and the CMYK methods hand
 * values to ColorConverter. Equality and hashing look only at the packed value and the empty flag.
 */
using System;

namespace SelneNo
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Every instance field is readonly, so each factory or conversion yields a new Color and no
    /// method changes an existing one. The default(Color) value is the empty color: value 0, no
    /// name, KnownColor 0 and the non-empty flag false.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Represents an ARGB (alpha, red, green, blue) color value.
    /// </summary>
    internal struct Color
    {
        #region Private Fields
        /// <summary>
        ///  Specifies member represents an empty color.
        /// </summary>
        private static readonly Color empty = new Color();

        /// <summary>
        /// The color value.
        /// </summary>
        private readonly long value;

        /// <summary>
        /// The known color.
        /// </summary>
        private readonly KnownColor knownColor;

        /// <summary>
        /// The name of the color.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Determines whether this instance of the <see cref="Color"/> struct is non-empty.
        /// </summary>
        private readonly bool isNonEmptyColor;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct.
        /// </summary>
        private Color(KnownColor color)
        {
            // Known colors take their packed value and name from the KnownColor's GetValue and
            // GetName. They keep the enum member so IsKnownColor and ToKnownColor can report it.
            this.value = color.GetValue();
            this.name = color.GetName();
            this.knownColor = color;
            this.isNonEmptyColor = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct.
        /// </summary>
        private Color(long value, string name)
        {
            this.value = value;
            // Colors built from raw ARGB or from an unmatched name store KnownColor 0, which
            // IsKnownColor reads as not a known color. ARGB colors pass a null name, so Name()
            // falls back to hex.
            this.knownColor = (KnownColor)0;
            this.name = name;
            // Marks the value as non-empty even when value is 0, so FromArgb(0) differs from
            // Empty() under ==.
            this.isNonEmptyColor = true;
        }
        #endregion
        #region Static Methods
        /// <summary>
        /// Gets an empty <see cref="Color"/> structure.
        /// </summary>
        public static Color Empty()
        {
            // Returns the shared default instance: IsEmpty() is true, A, R, G and B read 0, and
            // ToString() gives "Color [Empty]".
            return empty;
        }

        /// <summary>
        /// Gets the transparent color.
        /// </summary>
        public static Color Transparent()
        {
            // Each named factory builds a new Color from one KnownColor member through the private
            // KnownColor constructor.
            return new Color(KnownColor.Transparent);
        }

        /// <summary>
        /// Gets the alice blue color.
        /// </summary>
        public static Color AliceBlue()
        {
            return new Color(KnownColor.AliceBlue);
        }

        /// <summary>
        /// Gets the antique white color.
        /// </summary>
        public static Color AntiqueWhite()
        {
            return new Color(KnownColor.AntiqueWhite);
        }

        /// <summary>
        /// Gets the aqua color.
        /// </summary>
        public static Color Aqua()
        {
            return new Color(KnownColor.Aqua);
        }

        /// <summary>
        /// Gets the aquamarine color.
        /// </summary>
        public static Color Aquamarine()
        {
            return new Color(KnownColor.Aquamarine);
        }
        /// <summary>
        /// Gets the azure color.
        /// </summary>
        public static Color Azure()
        {
            return new Color(KnownColor.Azure);
        }

        /// <summary>
        /// Gets the beige color.
        /// </summary>
        public static Color Beige()
        {
            return new Color(KnownColor.Beige);
        }

        /// <summary>
        /// Gets the bisque color.
        /// </summary>
        public static Color Bisque()
        {
            return new Color(KnownColor.Bisque);
        }

        /// <summary>
        /// Gets the black color.
        /// </summary>
        public static Color Black()
        {
            return new Color(KnownColor.Black);
        }

        /// <summary>
        /// Gets the blanched almond color.
        /// </summary>
        public static Color BlanchedAlmond()
        {
            return new Color(KnownColor.BlanchedAlmond);
        }

        /// <summary>
        /// Gets the blue color.
        /// </summary>
        public static Color Blue()
        {
            return new Color(KnownColor.Blue);
        }
        /// <summary>
        /// Gets the blue violet color.
        /// </summary>
        public static Color BlueViolet()
        {
            return new Color(KnownColor.BlueViolet);
        }

        /// <summary>
        /// Gets the brown color.
        /// </summary>
        public static Color Brown()
        {
            return new Color(KnownColor.Brown);
        }

        /// <summary>
        /// Gets the burly wood color.
        /// </summary>
        public static Color BurlyWood()
        {
            return new Color(KnownColor.BurlyWood);
        }

        /// <summary>
        /// Gets the cadet blue color.
        /// </summary>
        public static Color CadetBlue()
        {
            return new Color(KnownColor.CadetBlue);
        }
        /// <summary>
        /// Gets the chartreuse color.
        /// </summary>
        public static Color Chartreuse()
        {
            return new Color(KnownColor.Chartreuse);
        }

        /// <summary>
        /// Gets the chocolate color.
        /// </summary>
        public static Color Chocolate()
        {
            return new Color(KnownColor.Chocolate);
        }

        /// <summary>
        /// Gets the coral color.
        /// </summary>
        public static Color Coral()
        {
            return new Color(KnownColor.Coral);
        }

        /// <summary>
        /// Gets the cornflower blue color.
        /// </summary>
        public static Color CornflowerBlue()
        {
            return new Color(KnownColor.CornflowerBlue);
        }

        /// <summary>
        /// Gets the cornsilk color.
        /// </summary>
        public static Color Cornsilk()
        {
            return new Color(KnownColor.Cornsilk);
        }
        /// <summary>
        /// Gets the crimson color.
        /// </summary>
        public static Color Crimson()
        {
            return new Color(KnownColor.Crimson);
        }

        /// <summary>
        /// Gets the cyan color.
        /// </summary>
        public static Color Cyan()
        {
            return new Color(KnownColor.Cyan);
        }

        /// <summary>
        /// Gets the dark blue color.
        /// </summary>
        public static Color DarkBlue()
        {
            return new Color(KnownColor.DarkBlue);
        }

        /// <summary>
        /// Gets the dark cyan color.
        /// </summary>
        public static Color DarkCyan()
        {
            return new Color(KnownColor.DarkCyan);
        }

        /// <summary>
        /// Gets the dark goldenrod color.
        /// </summary>
        public static Color DarkGoldenrod()
        {
            return new Color(KnownColor.DarkGoldenrod);
        }
        public static Color DarkGray()
        {

            return new Color(KnownColor.DarkGray);
        }

        /// <summary>
        /// Gets the dark green color.
        /// </summary>
        public static Color DarkGreen()
        {
            return new Color(KnownColor.DarkGreen);
        }

        /// <summary>
        /// Gets the dark khaki color.
        /// </summary>
        public static Color DarkKhaki()
        {
            return new Color(KnownColor.DarkKhaki);
        }

        /// <summary>
        /// Gets the dark magenta color.
        /// </summary>
        public static Color DarkMagenta()
        {
            return new Color(KnownColor.DarkMagenta);
        }
        /// <summary>
        /// Gets the dark olive green color.
        /// </summary>
        public static Color DarkOliveGreen()
        {
            return new Color(KnownColor.DarkOliveGreen);
        }

        /// <summary>
        /// Gets the dark orange color.
        /// </summary>
        public static Color DarkOrange()
        {
            return new Color(KnownColor.DarkOrange);
        }

        /// <summary>
        /// Gets the dark orchid color.
        /// </summary>
        public static Color DarkOrchid()
        {
            return new Color(KnownColor.DarkOrchid);
        }

        /// <summary>
        /// Gets the dark red color.
        /// </summary>
        public static Color DarkRed()
        {
            return new Color(KnownColor.DarkRed);
        }
        /// <summary>
        /// Gets the dark salmon color.
        /// </summary>
        public static Color DarkSalmon()
        {
            return new Color(KnownColor.DarkSalmon);
        }

        /// <summary>
        /// Gets the dark sea green color.
        /// </summary>
        public static Color DarkSeaGreen()
        {
            return new Color(KnownColor.DarkSeaGreen);
        }

        /// <summary>
        /// Gets the dark slate blue color.
        /// </summary>
        public static Color DarkSlateBlue()
        {
            return new Color(KnownColor.DarkSlateBlue);
        }

        /// <summary>
        /// Gets the dark slate gray color.
        /// </summary>
        public static Color DarkSlateGray()
        {
            return new Color(KnownColor.DarkSlateGray);
        }

        /// <summary>
        /// Gets the dark turquoise color.
        /// </summary>
        public static Color DarkTurquoise()
        {
            return new Color(KnownColor.DarkTurquoise);
        }
        public static Color DarkViolet()
        {
            return new Color(KnownColor.DarkViolet);
        }
        public static Color DeepPink()
        {
            return new Color(KnownColor.DeepPink);
        }
        public static Color DeepSkyBlue()
        {
            return new Color(KnownColor.DeepSkyBlue);
        }
        public static Color DimGray()
        {
            return new Color(KnownColor.DimGray);
        }
        public static Color DodgerBlue()
        {
            return new Color(KnownColor.DodgerBlue);
        }
        public static Color Firebrick()
        {
            return new Color(KnownColor.Firebrick);
        }
        public static Color FloralWhite()
        {
            return new Color(KnownColor.FloralWhite);
        }
        public static Color ForestGreen()
        {
            return new Color(KnownColor.ForestGreen);
        }
        public static Color Fuchsia()
        {
            return new Color(KnownColor.Fuchsia);
        }
        public static Color Gainsboro()
        {
            return new Color(KnownColor.Gainsboro);
        }
        public static Color GhostWhite()
        {
            return new Color(KnownColor.GhostWhite);
        }
        public static Color Gold()
        {
            return new Color(KnownColor.Gold);
        }
        public static Color Goldenrod()
        {
            return new Color(KnownColor.Goldenrod);
        }

        public static Color Gray()
        {
            return new Color(KnownColor.Gray);
        }
        public static Color Green()
        {
            return new Color(KnownColor.Green);
        }
        public static Color GreenYellow()
        {
            return new Color(KnownColor.GreenYellow);
        }
        public static Color Honeydew()
        {
            return new Color(KnownColor.Honeydew);
        }
        public static Color HotPink()
        {
            return new Color(KnownColor.HotPink);
        }
        public static Color IndianRed()
        {
            return new Color(KnownColor.IndianRed);
        }
        public static Color Indigo()
        {
            return new Color(KnownColor.Indigo);
        }
        public static Color Ivory()
        {
            return new Color(KnownColor.Ivory);
        }
        public static Color Khaki()
        {
            return new Color(KnownColor.Khaki);
        }
        public static Color Lavender()
        {
            return new Color(KnownColor.Lavender);
        }
        public static Color LavenderBlush()
        {
            return new Color(KnownColor.LavenderBlush);
        }
        public static Color LawnGreen()
        {
            return new Color(KnownColor.LawnGreen);
        }
        public static Color LemonChiffon()
        {
            return new Color(KnownColor.LemonChiffon);
        }
        public static Color LightBlue()
        {
            return new Color(KnownColor.LightBlue);
        }
        public static Color LightCoral()
        {
            return new Color(KnownColor.LightCoral);
        }
        public static Color LightCyan()
        {
            return new Color(KnownColor.LightCyan);
        }
        public static Color LightGoldenrodYellow()
        {
            return new Color(KnownColor.LightGoldenrodYellow);
        }
        public static Color LightGreen()
        {
            return new Color(KnownColor.LightGreen);
        }
        public static Color LightGray()
        {
            return new Color(KnownColor.LightGray);
        }
        public static Color LightPink()
        {
            return new Color(KnownColor.LightPink);
        }
        public static Color LightSalmon()
        {
            return new Color(KnownColor.LightSalmon);
        }
        public static Color LightSeaGreen()
        {
            return new Color(KnownColor.LightSeaGreen);
        }
        public static Color LightSkyBlue()
        {
            return new Color(KnownColor.LightSkyBlue);
        }
        public static Color LightSlateGray()
        {
            return new Color(KnownColor.LightSlateGray);
        }
        public static Color LightSteelBlue()
        {
            return new Color(KnownColor.LightSteelBlue);
        }
        public static Color LightYellow()
        {
            return new Color(KnownColor.LightYellow);
        }
        public static Color Lime()
        {
            return new Color(KnownColor.Lime);
        }
        public static Color LimeGreen()
        {
            return new Color(KnownColor.LimeGreen);
        }
        public static Color Linen()
        {
            return new Color(KnownColor.Linen);
        }
        public static Color Magenta()
        {
            return new Color(KnownColor.Magenta);
        }
        public static Color Maroon()
        {
            return new Color(KnownColor.Maroon);
        }
        public static Color MediumAquamarine()
        {
            return new Color(KnownColor.MediumAquamarine);
        }
        public static Color MediumBlue()
        {
            return new Color(KnownColor.MediumBlue);
        }
        public static Color MediumOrchid()
        {
            return new Color(KnownColor.MediumOrchid);
        }
        public static Color MediumPurple()
        {
            return new Color(KnownColor.MediumPurple);
        }
        public static Color MediumSeaGreen()
        {
            return new Color(KnownColor.MediumSeaGreen);
        }
        public static Color MediumSlateBlue()
        {
            return new Color(KnownColor.MediumSlateBlue);
        }
        public static Color MediumSpringGreen()
        {
            return new Color(KnownColor.MediumSpringGreen);
        }
        public static Color MediumTurquoise()
        {
            return new Color(KnownColor.MediumTurquoise);
        }
        public static Color MediumVioletRed()
        {
            return new Color(KnownColor.MediumVioletRed);
        }
        public static Color MidnightBlue()
        {
            return new Color(KnownColor.MidnightBlue);
        }
        public static Color MintCream()
        {
            return new Color(KnownColor.MintCream);
        }
        public static Color MistyRose()
        {
            return new Color(KnownColor.MistyRose);
        }
        public static Color Moccasin()
        {
            return new Color(KnownColor.Moccasin);
        }
        public static Color NavajoWhite()
        {
            return new Color(KnownColor.NavajoWhite);
        }
        public static Color Navy()
        {
            return new Color(KnownColor.Navy);
        }
        public static Color OldLace()
        {
            return new Color(KnownColor.OldLace);
        }
        public static Color Olive()
        {
            return new Color(KnownColor.Olive);
        }
        public static Color OliveDrab()
        {
            return new Color(KnownColor.OliveDrab);
        }
        public static Color Orange()
        {
            return new Color(KnownColor.Orange);
        }
        public static Color OrangeRed()
        {
            return new Color(KnownColor.OrangeRed);
        }
        public static Color Orchid()
        {
            return new Color(KnownColor.Orchid);
        }

        public static Color PaleGoldenrod()
        {
            return new Color(KnownColor.PaleGoldenrod);
        }

        public static Color PaleGreen()
        {
            return new Color(KnownColor.PaleGreen);
        }

        public static Color PaleTurquoise()
        {
            return new Color(KnownColor.PaleTurquoise);
        }

        public static Color PaleVioletRed()
        {
            return new Color(KnownColor.PaleVioletRed);
        }

        public static Color PapayaWhip()
        {
            return new Color(KnownColor.PapayaWhip);
        }
        public static Color PeachPuff()
        {
            return new Color(KnownColor.PeachPuff);
        }
        public static Color Peru()
        {
            return new Color(KnownColor.Peru);
        }
        public static Color Pink()
        {
            return new Color(KnownColor.Pink);
        }
        public static Color Plum()
        {
            return new Color(KnownColor.Plum);
        }
        public static Color PowderBlue()
        {
            return new Color(KnownColor.PowderBlue);
        }
        public static Color Purple()
        {
            return new Color(KnownColor.Purple);
        }
        public static Color Red()
        {
            return new Color(KnownColor.Red);
        }
        public static Color RosyBrown()
        {
            return new Color(KnownColor.RosyBrown);
        }
        public static Color RoyalBlue()
        {
            return new Color(KnownColor.RoyalBlue);
        }
        public static Color SaddleBrown()
        {
            return new Color(KnownColor.SaddleBrown);
        }
        public static Color Salmon()
        {
            return new Color(KnownColor.Salmon);
        }
        public static Color SandyBrown()
        {
            return new Color(KnownColor.SandyBrown);
        }
        public static Color SeaGreen()
        {
            return new Color(KnownColor.SeaGreen);
        }
        public static Color SeaShell()
        {
            return new Color(KnownColor.SeaShell);
        }
        public static Color Sienna()
        {
            return new Color(KnownColor.Sienna);
        }
        public static Color Silver()
        {
            return new Color(KnownColor.Silver);
        }
        public static Color SkyBlue()
        {
            return new Color(KnownColor.SkyBlue);
        }
        public static Color SlateBlue()
        {
            return new Color(KnownColor.SlateBlue);
        }
        public static Color SlateGray()
        {
            return new Color(KnownColor.SlateGray);
        }
        public static Color Snow()
        {
            return new Color(KnownColor.Snow);
        }
        public static Color SpringGreen()
        {
            return new Color(KnownColor.SpringGreen);
        }
        public static Color SteelBlue()
        {
            return new Color(KnownColor.SteelBlue);
        }
        public static Color Tan()
        {
            return new Color(KnownColor.Tan);
        }
        public static Color Teal()
        {
            return new Color(KnownColor.Teal);
        }
        public static Color Thistle()
        {
            return new Color(KnownColor.Thistle);
        }
        public static Color Tomato()
        {
            return new Color(KnownColor.Tomato);
        }
        public static Color Turquoise()
        {
            return new Color(KnownColor.Turquoise);
        }
        public static Color Violet()
        {
            return new Color(KnownColor.Violet);
        }
        public static Color Wheat()
        {
            return new Color(KnownColor.Wheat);
        }
        public static Color White()
        {
            return new Color(KnownColor.White);
        }
        public static Color WhiteSmoke()
        {
            return new Color(KnownColor.WhiteSmoke);
        }
        public static Color Yellow()
        {
            return new Color(KnownColor.Yellow);
        }
        public static Color YellowGreen()
        {
            return new Color(KnownColor.YellowGreen);
        }
        #endregion

        #region Public Methods
        public byte R()
        {
            // Channels sit in the packed value as 0xAARRGGBB, with red in bits 16-23. For
            // 0xFFFF8000 the shift gives 0xFFFF and the mask leaves 0xFF.
            return (byte)((this.value >> 0x10) & 0xff);
        }

        public byte G()
        {
            // Green is bits 8-15; for 0xFFFF8000 the shift gives 0xFFFF80 and the mask leaves 0x80
            // (128).
            return (byte)((this.value >> 8) & 0xff);
        }

        public byte B()
        {
            return (byte)(this.value & 0xff);
        }

        public byte A()
        {
            // The mask keeps only bits 24-31 of the shifted value, so 0xFF0000FF gives 255.
            return (byte)((this.value >> 0x18) & 0xff);
        }

        public bool IsKnownColor()
        {
            // Only a positive KnownColor counts. The ARGB and unmatched-name constructors store 0,
            // so those colors and the empty color report false.
            return ((this.knownColor > 0) ? true : false);
        }

        public bool IsEmpty()
        {
            // Both constructors set the flag true, so only Empty() and default(Color) report
            // empty.
            return !this.isNonEmptyColor;
        }

        public bool IsNamedColor()
        {
            // True whenever a name string was stored, as FromName does when no KnownColor matches.
            // The FromArgb overloads and the empty color store none.
            return (this.name != null);
        }

        public string Name()
        {
            if (this.name == null)
            {
                // Unnamed colors fall back to the packed value in lowercase hex without leading
                // zeros: FromArgb(255, 255, 0, 0) gives "ffff0000", and the empty color gives "0".
                return this.value.ToString("x", CultureInfo.CurrentCulture);
            }

            return this.name;
        }

        public static bool operator ==(Color color1, Color color2)
        {
            // Compares only the empty flag and the packed value, ignoring name and KnownColor. An
            // unmatched FromName("x") equals FromArgb(0), since both are non-empty with value 0,
            // while FromArgb(0) differs from Empty() by the flag alone.
            return ((color1.isNonEmptyColor == color2.isNonEmptyColor) && (color1.value == color2.value));
        }

        public static bool operator !=(Color color1, Color color2)
        {
            return !(color1 == color2);
        }

        public static Color FromArgb(int value)
        {
            // Masking with the uint literal widens the int to long first. A negative input is
            // sign-extended and then cut to 32 bits, so -1 becomes 0xFFFFFFFF (4294967295) and A()
            // reads 255; ToArgb casts back and returns -1 again.
            return new Color(value & 0xffffffff, null);
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            // Channels are checked in alpha, red, green, blue order, so the first bad one names
            // the exception's parameter. Only after all four pass are the casts to byte lossless.
            SmartCheckARGBValues(alpha, "alpha");
            SmartCheckARGBValues(red, "red");
            SmartCheckARGBValues(green, "green");
            SmartCheckARGBValues(blue, "blue");
            return new Color(MakeArgb((byte)alpha, (byte)red, (byte)green, (byte)blue), null);
        }

        public static Color FromArgb(int alpha, Color baseColor)
        {
            // Keeps only the base color's RGB and swaps in the new alpha, which still goes through
            // the range check. The base name and KnownColor are dropped, so the result is an
            // unnamed ARGB color.
            int c = baseColor.ToArgb();
            int red = (c >> 0x10) & 0xff;
            int green = (c >> 8) & 0xff;
            int blue = c & 0xff;
            return FromArgb(alpha, red, green, blue);
        }

        public static Color FromArgb(int red, int green, int blue)
        {
            // Fully opaque: alpha is fixed at 255.
            return FromArgb(0xff, red, green, blue);
        }

        public static Color FromKnownColor(KnownColor knownColor)
        {
            // Passes the member straight to the KnownColor constructor, with no check of its
            // range.
            return new Color(knownColor);
        }

        public static Color FromName(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Walks the KnownColor member names in order with a case-insensitive compare, so "red"
            // and "RED" resolve alike; the first match wins.
            foreach (string n in System.Enum.GetNames(typeof(KnownColor)))
            {
                if (string.Compare(n, name, true) == 0)
                {
                    // Parses the enum's own spelling n rather than the caller's string, so the
                    // parse sees an exact member name.
                    return new Color((KnownColor)System.Enum.Parse(typeof(KnownColor), n));
                }
            }

            // No member matched, so the result keeps the caller's name but carries value 0. All
            // four channels read 0 while IsNamedColor() is true and IsKnownColor() false.
            return new Color(0, name);
        }

        public float GetBrightness()
        {
            HslColor hsl = GetHslColor();
            // Brightness is the HSL lightness, the mean of the largest and smallest normalized
            // channel. Pure red (255, 0, 0) has max 1 and min 0, giving 0.5.
            return (hsl.MinColorComponent + hsl.MaxColorComponent) / 2;
        }

        public float GetHue()
        {
            float hue = 0f;
            float range;
            byte r, g, b;

            r = (byte)((this.value >> 0x10) & 0xff);
            g = (byte)((this.value >> 8) & 0xff);

            b = (byte)(this.value & 0xff);
            // Grays, where r, g and b are equal, keep hue 0 and skip the division, whose range
            // would be 0 there.
            if ((r != g) || (g != b))
            {
                HslColor hsl = GetHslColor();
                range = hsl.MaxColorComponent - hsl.MinColorComponent;
                // The first channel equal to the maximum picks the sector, with red checked before
                // green and blue, so ties resolve toward red. The exact float compares hold
                // because the maximum was taken from these same values.
                if (hsl.Red == hsl.MaxColorComponent)
                {
                    hue = (hsl.Green - hsl.Blue) / range;
                }
                else if (hsl.Green == hsl.MaxColorComponent)
                {
                    hue = 2 + ((hsl.Blue - hsl.Red) / range);
                }
                else if (hsl.Blue == hsl.MaxColorComponent)
                {
                    // Pure blue (0, 0, 255) lands here with 4 + 0 = 4, which becomes 240 degrees.
                    hue = 4 + ((hsl.Red - hsl.Green) / range);
                }

                hue *= 60f; // Convert to degrees

                // Red-sector hues can come out negative and are wrapped into 0..360. For (255, 0,
                // 128): (0 - 0.502) / 1 = -0.502, times 60 is about -30.1, and adding 360 gives
                // about 329.9.
                if (hue < 0f)
                {
                    hue += 360f;
                }
            }

            return hue;
        }

        public float GetSaturation()
        {
            float saturation = 0f;
            HslColor hsl = GetHslColor();

            // Equal extremes mean a gray, whose saturation stays 0. Otherwise max > min, so both
            // divisors below are positive.
            if (hsl.MinColorComponent != hsl.MaxColorComponent)
            {
                float l = (hsl.MaxColorComponent + hsl.MinColorComponent) / 2;
                // Lightness at or below one half uses (max - min) / (max + min), above it (max -
                // min) / (2 - max - min). Pure red has lightness 0.5 and takes the first form: (1
                // - 0) / (1 + 0) = 1.
                if (l <= 0.5)
                {
                    saturation = (hsl.MaxColorComponent - hsl.MinColorComponent) / (hsl.MaxColorComponent + hsl.MinColorComponent);
                }
                else
                {
                    saturation = (hsl.MaxColorComponent - hsl.MinColorComponent) / (2 - hsl.MaxColorComponent - hsl.MinColorComponent);
                }
            }

            return saturation;
        }

        public int ToArgb()
        {
            // Casting the stored long to int keeps the low 32 bits, so an alpha of 128 or more
            // yields a negative int: 0xFFFF0000 comes back as -65536.
            return (int)this.value;
        }

        public KnownColor ToKnownColor()
        {
            // Gives 0 for ARGB colors, unmatched names and the empty color.
            return this.knownColor;
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(this.GetType().Name);
            sb.Append(" [");
            // A stored name wins over channels. Unnamed non-empty colors list decimal channels, as
            // "Color [A=255, R=255, G=0, B=0]", and the empty color prints "Color [Empty]".
            if (this.name != null)
            {
                sb.Append(this.name);
            }
            else if (this.isNonEmptyColor)
            {
                // The byte cast keeps only bits 24-31 after the shift, so alpha needs no mask.
                byte a = (byte)(this.value >> 0x18);
                byte r = (byte)((this.value >> 0x10) & 0xff);
                byte g = (byte)((this.value >> 8) & 0xff);
                byte b = (byte)(this.value & 0xff);
                sb.Append("A=");
                sb.Append(a);
                sb.Append(", R=");
                sb.Append(r);
                sb.Append(", G=");
                sb.Append(g);
                sb.Append(", B=");
                sb.Append(b);
            }
            else
            {
                sb.Append("Empty");
            }

            sb.Append("]");

            return sb.ToString();
        }
        #endregion

        #region Object Methods
        public override bool Equals(object value)
        {
            // Only a boxed Color can match; any other type or null gives false. The test defers to
            // ==, so name and KnownColor are ignored here too.
            if (value is Color)
            {
                Color temp = (Color)value;
                return temp == this;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that == compares, which keeps equal colors at equal hash
            // codes regardless of name.
            if (this.name != null)
            {
                return this.value.GetHashCode() ^ this.isNonEmptyColor.GetHashCode();
            }

            return this.value.GetHashCode() ^ this.isNonEmptyColor.GetHashCode();
        }

        public static CmykColor[] ToCmykColors(Color[] values)
        {
            // CMYK conversions are delegated to ColorConverter; this overload passes the array
            // through as given.
            return ColorConverter.ConvertFromArgbToCmyk(values);
        }

        public static CmykColor ToCmykColor(Color color)
        {
            // Hands ColorConverter the packed int from ToArgb, so alpha travels with the channels.
            return ColorConverter.ConvertFromArgbToCmyk(color.ToArgb());
        }

        #endregion
        #region Conversion Methods

        public static CmykColor ToGrayPalCmykColor(Color color)
        {
            return ColorConverter.ConvertFromArgbToCmyk(color);
        }

        public static CmykColor[] ToGrayPalCmykColors(Color[] values)
        {
            // Delegates the whole array to ColorConverter's gray-palette conversion.
            return ColorConverter.ConvertFromArgbToGrayPalCmyk(values);
        }

        public static CmykColor[] ToCmykColors(Color[] values, System.IO.Stream alphaFileData, System.IO.Stream maskFileData)
        {
            // Forwards both streams unchanged to ColorConverter along with the colors.
            return ColorConverter.ConvertFromArgbToCmyk(values, alphaFileData, maskFileData);
        }

        public static CmykColor ToCmykColor(Color color, System.IO.Stream alphaFileData, System.IO.Stream maskFileData)
        {
            return ColorConverter.ConvertFromArgbToCmyk(color, alphaFileData, maskFileData);
        }
        #endregion
        #region Static Methods
        private static void SmartCheckARGBValues(int value, string name)
        {
            // Accepts 0 through 255 inclusive; 256 or -1 throws ArgumentOutOfRangeException
            // carrying the channel's name.
            if ((value > 0xff) || (value < 0))
            {
                throw new ArgumentOutOfRangeException(name);
            }
        }

        private static long MakeArgb(byte alpha, byte red, byte green, byte blue)
        {
            // The bytes are promoted to int before shifting, so alpha 255 makes alpha << 24 the
            // negative int 0xFF000000. For FromArgb(255, 255, 0, 0) the OR is -65536, and the mask
            // with the uint literal widens it to the long 4294901760 (0xFFFF0000).
            return (((red << 0x10) | (green << 8) | blue | (alpha << 0x18)) & 0xffffffff);
        }

        private HslColor GetHslColor()
        {
            float r, g, b;
            byte red = (byte)((this.value >> 0x10) & 0xff);
            byte green = (byte)((this.value >> 8) & 0xff);
            byte blue = (byte)(this.value & 0xff);
            // Scales each channel to 0..1 so the HSL formulas in GetBrightness, GetHue and
            // GetSaturation work on fractions; 128 becomes about 0.502.
            r = red / 255f;
            g = green / 255f;
            b = blue / 255f;

            // The extremes come from the already scaled floats, so GetHue can compare a channel
            // with the maximum by exact equality.
            float maxColorComponent = Math.Max(Math.Max(g, r), b);
            float minColorComponent = Math.Min(Math.Min(g, r), b);

            return new HslColor(minColorComponent, maxColorComponent, r, g, b);
        }

        /// <summary>
        /// Private carrier for one color's scaled channels and their extremes, rebuilt on every
        /// GetHslColor call.
        /// </summary>
        private struct HslColor
        {
            #region Public Constructors
            /// <summary>
            /// Chaining to this() zero-initializes the struct so the auto-property setters may be
            /// called inside the constructor.
            /// </summary>
            public HslColor(float minColorComponent, float maxColorComponent, float r, float g, float b)
                : this()
            {
                this.MinColorComponent = minColorComponent;
                this.MaxColorComponent = maxColorComponent;
                this.Red = r;
                this.Green = g;
                this.Blue = b;
            }
            #endregion
            #region Public Properties
            /// <summary>
            /// Gets the Red color component value.
            /// </summary>
            public float Red { get; private set; }

            /// <summary>
            /// Gets the Green color component value.
            /// </summary>
            public float Green { get; private set; }

            /// <summary>
            /// Gets the Blue color component value.
            /// </summary>
            public float Blue { get; private set; }

            /// <summary>
            /// Gets the maximum color component.
            /// </summary>
            public float MaxColorComponent { get; private set; }

            /// <summary>
            /// Gets the minimum color component.
            /// </summary>
            public float MinColorComponent { get; private set; }
            #endregion
        }
        #endregion
    }
}
