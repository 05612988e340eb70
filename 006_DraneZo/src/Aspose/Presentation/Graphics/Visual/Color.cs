using System;
using System.IO;

namespace Aspose.Presentation.Graphics.Visual
{
    /// <summary>
    /// Represents an ARGB (alpha, red, green, blue) color.
    /// </summary>
    [Serializable]
    internal struct Color
    {
        /// <summary>
        /// Represents a color that is null.
        /// </summary>
        private static readonly Color emptyColor;

        /// <summary>
        /// Holds the ARGB in the layout built by MakeArgb. Only the low 32 bits are read back by
        /// the getters and by ekce().
        /// </summary>
        private readonly long value;

        private readonly KnownColor knownColor;

        private readonly string name;

        /// <summary>
        /// Stored inverted so that default(Color), with every field zero, is the empty color.
        /// </summary>
        private readonly bool isNonEmptyColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct.
        /// </summary>
        /// <param name="knownColorValue">The known color.</param>
        private Color(KnownColor knownColorValue)
        {
            // Both the ARGB value and the name are looked up from the known color, so ekcb() is
            // true whenever the KnownColor is above 0.
            value = upd.dhhe(knownColorValue);
            name = upd.ehys(knownColorValue);
            knownColor = knownColorValue;
            isNonEmptyColor = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct.
        /// </summary>
        /// <param name="argb">The ARGB value.</param>
        /// <param name="colorName">The color name.</param>
        private Color(long argb, string colorName)
        {
            value = argb;
            // Zero is the enum's default; ekcb() relies on it to tell colors built from ARGB apart
            // from known colors.
            knownColor = (KnownColor)0;
            name = colorName;
            isNonEmptyColor = true;
        }

        /// <summary>
        /// Gets a color that is null.
        /// </summary>
        /// <value>A <see cref="Color"/> that is null.</value>
        public static Color drmo()
        {
            // Returns the default struct: value 0, no name, no known color, flagged empty. Because
            // every preset and every constructed color is flagged non-empty, this never compares
            // equal to any of them.
            return emptyColor;
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #00000000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #00000000.
        /// </value>
        public static Color drmp()
        {
            // Each preset builds a new struct whose ARGB and name come from lookups keyed by the
            // KnownColor. Since == compares only ARGB and the empty flag, presets whose lookups
            // give the same ARGB compare equal, while ekcf() still tells them apart.
            return new Color(KnownColor.Transparent);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF0F8FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF0F8FF.
        /// </value>
        public static Color drmq()
        {
            return new Color(KnownColor.AliceBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFAEBD7.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFAEBD7.
        /// </value>
        public static Color drmr()
        {
            return new Color(KnownColor.AntiqueWhite);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00FFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00FFFF.
        /// </value>
        public static Color drms()
        {
            return new Color(KnownColor.Aqua);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF7FFFD4.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF7FFFD4.
        /// </value>
        public static Color drmt()
        {
            return new Color(KnownColor.Aquamarine);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF0FFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF0FFFF.
        /// </value>
        public static Color drmu()
        {
            return new Color(KnownColor.Azure);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF5F5DC.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF5F5DC.
        /// </value>
        public static Color drmv()
        {
            return new Color(KnownColor.Beige);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFE4C4.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFE4C4.
        /// </value>
        public static Color drmw()
        {
            return new Color(KnownColor.Bisque);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF000000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF000000.
        /// </value>
        public static Color drmx()
        {
            return new Color(KnownColor.Black);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFEBCD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFEBCD.
        /// </value>
        public static Color drmy()
        {
            return new Color(KnownColor.BlanchedAlmond);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF0000FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF0000FF.
        /// </value>
        public static Color drmz()
        {
            return new Color(KnownColor.Blue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF8A2BE2.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF8A2BE2.
        /// </value>
        public static Color drna()
        {
            return new Color(KnownColor.BlueViolet);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFA52A2A.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFA52A2A.
        /// </value>
        public static Color drnb()
        {
            return new Color(KnownColor.Brown);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDEB887.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDEB887.
        /// </value>
        public static Color drnc()
        {
            return new Color(KnownColor.BurlyWood);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF5F9EA0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF5F9EA0.
        /// </value>
        public static Color drnd()
        {
            return new Color(KnownColor.CadetBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF7FFF00.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF7FFF00.
        /// </value>
        public static Color drne()
        {
            return new Color(KnownColor.Chartreuse);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFD2691E.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFD2691E.
        /// </value>
        public static Color drnf()
        {
            return new Color(KnownColor.Chocolate);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF7F50.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF7F50.
        /// </value>
        public static Color drng()
        {
            return new Color(KnownColor.Coral);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF6495ED.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF6495ED.
        /// </value>
        public static Color drnh()
        {
            return new Color(KnownColor.CornflowerBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFF8DC.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFF8DC.
        /// </value>
        public static Color drni()
        {
            return new Color(KnownColor.Cornsilk);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDC143C.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDC143C.
        /// </value>
        public static Color drnj()
        {
            return new Color(KnownColor.Crimson);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00FFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00FFFF.
        /// </value>
        public static Color drnk()
        {
            // The comment gives this the same ARGB as drms(). If the lookup agrees, the two
            // compare equal with ==, and only ekcf() and the name differ.
            return new Color(KnownColor.Cyan);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00008B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00008B.
        /// </value>
        public static Color drnl()
        {
            return new Color(KnownColor.DarkBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF008B8B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF008B8B.
        /// </value>
        public static Color drnm()
        {
            return new Color(KnownColor.DarkCyan);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFB8860B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFB8860B.
        /// </value>
        public static Color drnn()
        {
            return new Color(KnownColor.DarkGoldenrod);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFA9A9A9.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFA9A9A9.
        /// </value>
        public static Color drno()
        {
            return new Color(KnownColor.DarkGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF006400.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF006400.
        /// </value>
        public static Color drnp()
        {
            return new Color(KnownColor.DarkGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFBDB76B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFBDB76B.
        /// </value>
        public static Color drnq()
        {
            return new Color(KnownColor.DarkKhaki);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF8B008B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF8B008B.
        /// </value>
        public static Color drnr()
        {
            return new Color(KnownColor.DarkMagenta);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF556B2F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF556B2F.
        /// </value>
        public static Color drns()
        {
            return new Color(KnownColor.DarkOliveGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF8C00.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF8C00.
        /// </value>
        public static Color drnt()
        {
            return new Color(KnownColor.DarkOrange);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF9932CC.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF9932CC.
        /// </value>
        public static Color drnu()
        {
            return new Color(KnownColor.DarkOrchid);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF8B0000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF8B0000.
        /// </value>
        public static Color drnv()
        {
            return new Color(KnownColor.DarkRed);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFE9967A.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFE9967A.
        /// </value>
        public static Color drnw()
        {
            return new Color(KnownColor.DarkSalmon);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF8FBC8B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF8FBC8B.
        /// </value>
        public static Color drnx()
        {
            return new Color(KnownColor.DarkSeaGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF483D8B.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF483D8B.
        /// </value>
        public static Color drny()
        {
            return new Color(KnownColor.DarkSlateBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF2F4F4F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF2F4F4F.
        /// </value>
        public static Color drnz()
        {
            return new Color(KnownColor.DarkSlateGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00CED1.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00CED1.
        /// </value>
        public static Color droa()
        {
            return new Color(KnownColor.DarkTurquoise);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF9400D3.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF9400D3.
        /// </value>
        public static Color drob()
        {
            return new Color(KnownColor.DarkViolet);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF1493.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF1493.
        /// </value>
        public static Color droc()
        {
            return new Color(KnownColor.DeepPink);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00BFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00BFFF.
        /// </value>
        public static Color drod()
        {
            return new Color(KnownColor.DeepSkyBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF696969.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF696969.
        /// </value>
        public static Color droe()
        {
            return new Color(KnownColor.DimGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF1E90FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF1E90FF.
        /// </value>
        public static Color drof()
        {
            return new Color(KnownColor.DodgerBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFB22222.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFB22222.
        /// </value>
        public static Color drog()
        {
            return new Color(KnownColor.Firebrick);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFAF0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFAF0.
        /// </value>
        public static Color droh()
        {
            return new Color(KnownColor.FloralWhite);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF228B22.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF228B22.
        /// </value>
        public static Color droi()
        {
            return new Color(KnownColor.ForestGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF00FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF00FF.
        /// </value>
        public static Color droj()
        {
            return new Color(KnownColor.Fuchsia);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDCDCDC.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDCDCDC.
        /// </value>
        public static Color drok()
        {
            return new Color(KnownColor.Gainsboro);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF8F8FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF8F8FF.
        /// </value>
        public static Color drol()
        {
            return new Color(KnownColor.GhostWhite);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFD700.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFD700.
        /// </value>
        public static Color drom()
        {
            return new Color(KnownColor.Gold);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDAA520.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDAA520.
        /// </value>
        public static Color dron()
        {
            return new Color(KnownColor.Goldenrod);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF808080.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF808080.
        /// </value>
        public static Color droo()
        {
            return new Color(KnownColor.Gray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF008000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF008000.
        /// </value>
        public static Color drop()
        {
            return new Color(KnownColor.Green);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFADFF2F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFADFF2F.
        /// </value>
        public static Color droq()
        {
            return new Color(KnownColor.GreenYellow);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF0FFF0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF0FFF0.
        /// </value>
        public static Color dror()
        {
            return new Color(KnownColor.Honeydew);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF69B4.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF69B4.
        /// </value>
        public static Color dros()
        {
            return new Color(KnownColor.HotPink);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFCD5C5C.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFCD5C5C.
        /// </value>
        public static Color drot()
        {
            return new Color(KnownColor.IndianRed);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF4B0082.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF4B0082.
        /// </value>
        public static Color drou()
        {
            return new Color(KnownColor.Indigo);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFFF0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFFF0.
        /// </value>
        public static Color drov()
        {
            return new Color(KnownColor.Ivory);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF0E68C.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF0E68C.
        /// </value>
        public static Color drow()
        {
            return new Color(KnownColor.Khaki);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFE6E6FA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFE6E6FA.
        /// </value>
        public static Color drox()
        {
            return new Color(KnownColor.Lavender);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFF0F5.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFF0F5.
        /// </value>
        public static Color droy()
        {
            return new Color(KnownColor.LavenderBlush);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF7CFC00.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF7CFC00.
        /// </value>
        public static Color droz()
        {
            return new Color(KnownColor.LawnGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFACD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFACD.
        /// </value>
        public static Color drpa()
        {
            return new Color(KnownColor.LemonChiffon);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFADD8E6.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFADD8E6.
        /// </value>
        public static Color drpb()
        {
            return new Color(KnownColor.LightBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF08080.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF08080.
        /// </value>
        public static Color drpc()
        {
            return new Color(KnownColor.LightCoral);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFE0FFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFE0FFFF.
        /// </value>
        public static Color drpd()
        {
            return new Color(KnownColor.LightCyan);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFAFAD2.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFAFAD2.
        /// </value>
        public static Color drpe()
        {
            return new Color(KnownColor.LightGoldenrodYellow);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF90EE90.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF90EE90.
        /// </value>
        public static Color drpf()
        {
            return new Color(KnownColor.LightGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFD3D3D3.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFD3D3D3.
        /// </value>
        public static Color drpg()
        {
            return new Color(KnownColor.LightGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFB6C1.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFB6C1.
        /// </value>
        public static Color drph()
        {
            return new Color(KnownColor.LightPink);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFA07A.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFA07A.
        /// </value>
        public static Color drpi()
        {
            return new Color(KnownColor.LightSalmon);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF20B2AA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF20B2AA.
        /// </value>
        public static Color drpj()
        {
            return new Color(KnownColor.LightSeaGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF87CEFA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF87CEFA.
        /// </value>
        public static Color drpk()
        {
            return new Color(KnownColor.LightSkyBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF778899.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF778899.
        /// </value>
        public static Color drpl()
        {
            return new Color(KnownColor.LightSlateGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFB0C4DE.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFB0C4DE.
        /// </value>
        public static Color drpm()
        {
            return new Color(KnownColor.LightSteelBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFFE0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFFE0.
        /// </value>
        public static Color drpn()
        {
            return new Color(KnownColor.LightYellow);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00FF00.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00FF00.
        /// </value>
        public static Color drpo()
        {
            return new Color(KnownColor.Lime);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF32CD32.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF32CD32.
        /// </value>
        public static Color drpp()
        {
            return new Color(KnownColor.LimeGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFAF0E6.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFAF0E6.
        /// </value>
        public static Color drpq()
        {
            return new Color(KnownColor.Linen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF00FF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF00FF.
        /// </value>
        public static Color drpr()
        {
            // The comment gives this the same ARGB as droj(). If the lookup agrees, the two
            // compare equal with ==, and only ekcf() and the name differ.
            return new Color(KnownColor.Magenta);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF800000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF800000.
        /// </value>
        public static Color drps()
        {
            return new Color(KnownColor.Maroon);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF66CDAA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF66CDAA.
        /// </value>
        public static Color drpt()
        {
            return new Color(KnownColor.MediumAquamarine);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF0000CD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF0000CD.
        /// </value>
        public static Color drpu()
        {
            return new Color(KnownColor.MediumBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFBA55D3.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFBA55D3.
        /// </value>
        public static Color drpv()
        {
            return new Color(KnownColor.MediumOrchid);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF9370DB.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF9370DB.
        /// </value>
        public static Color drpw()
        {
            return new Color(KnownColor.MediumPurple);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF3CB371.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF3CB371.
        /// </value>
        public static Color drpx()
        {
            return new Color(KnownColor.MediumSeaGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF7B68EE.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF7B68EE.
        /// </value>
        public static Color drpy()
        {
            return new Color(KnownColor.MediumSlateBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00FA9A.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00FA9A.
        /// </value>
        public static Color drpz()
        {
            return new Color(KnownColor.MediumSpringGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF48D1CC.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF48D1CC.
        /// </value>
        public static Color drqa()
        {
            return new Color(KnownColor.MediumTurquoise);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFC71585.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFC71585.
        /// </value>
        public static Color drqb()
        {
            return new Color(KnownColor.MediumVioletRed);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF191970.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF191970.
        /// </value>
        public static Color drqc()
        {
            return new Color(KnownColor.MidnightBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF5FFFA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF5FFFA.
        /// </value>
        public static Color drqd()
        {
            return new Color(KnownColor.MintCream);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFE4E1.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFE4E1.
        /// </value>
        public static Color drqe()
        {
            return new Color(KnownColor.MistyRose);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFE4B5.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFE4B5.
        /// </value>
        public static Color drqf()
        {
            return new Color(KnownColor.Moccasin);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFDEAD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFDEAD.
        /// </value>
        public static Color drqg()
        {
            return new Color(KnownColor.NavajoWhite);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF000080.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF000080.
        /// </value>
        public static Color drqh()
        {
            return new Color(KnownColor.Navy);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFDF5E6.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFDF5E6.
        /// </value>
        public static Color drqi()
        {
            return new Color(KnownColor.OldLace);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF808000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF808000.
        /// </value>
        public static Color drqj()
        {
            return new Color(KnownColor.Olive);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF6B8E23.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF6B8E23.
        /// </value>
        public static Color drqk()
        {
            return new Color(KnownColor.OliveDrab);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFA500.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFA500.
        /// </value>
        public static Color drql()
        {
            return new Color(KnownColor.Orange);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF4500.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF4500.
        /// </value>
        public static Color drqm()
        {
            return new Color(KnownColor.OrangeRed);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDA70D6.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDA70D6.
        /// </value>
        public static Color drqn()
        {
            return new Color(KnownColor.Orchid);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFEEE8AA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFEEE8AA.
        /// </value>
        public static Color drqo()
        {
            return new Color(KnownColor.PaleGoldenrod);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF98FB98.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF98FB98.
        /// </value>
        public static Color drqp()
        {
            return new Color(KnownColor.PaleGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFAFEEEE.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFAFEEEE.
        /// </value>
        public static Color drqq()
        {
            return new Color(KnownColor.PaleTurquoise);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDB7093.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDB7093.
        /// </value>
        public static Color drqr()
        {
            return new Color(KnownColor.PaleVioletRed);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFEFD5.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFEFD5.
        /// </value>
        public static Color drqs()
        {
            return new Color(KnownColor.PapayaWhip);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFDAB9.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFDAB9.
        /// </value>
        public static Color drqt()
        {
            return new Color(KnownColor.PeachPuff);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFCD853F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFCD853F.
        /// </value>
        public static Color drqu()
        {
            return new Color(KnownColor.Peru);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFC0CB.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFC0CB.
        /// </value>
        public static Color drqv()
        {
            return new Color(KnownColor.Pink);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFDDA0DD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFDDA0DD.
        /// </value>
        public static Color drqw()
        {
            return new Color(KnownColor.Plum);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFB0E0E6.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFB0E0E6.
        /// </value>
        public static Color drqx()
        {
            return new Color(KnownColor.PowderBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF800080.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF800080.
        /// </value>
        public static Color drqy()
        {
            return new Color(KnownColor.Purple);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF0000.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF0000.
        /// </value>
        public static Color drqz()
        {
            return new Color(KnownColor.Red);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFBC8F8F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFBC8F8F.
        /// </value>
        public static Color drra()
        {
            return new Color(KnownColor.RosyBrown);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF4169E1.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF4169E1.
        /// </value>
        public static Color drrb()
        {
            return new Color(KnownColor.RoyalBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF8B4513.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF8B4513.
        /// </value>
        public static Color drrc()
        {
            return new Color(KnownColor.SaddleBrown);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFA8072.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFA8072.
        /// </value>
        public static Color drrd()
        {
            return new Color(KnownColor.Salmon);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF4A460.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF4A460.
        /// </value>
        public static Color drre()
        {
            return new Color(KnownColor.SandyBrown);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF2E8B57.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF2E8B57.
        /// </value>
        public static Color drrf()
        {
            return new Color(KnownColor.SeaGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFF5EE.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFF5EE.
        /// </value>
        public static Color drrg()
        {
            return new Color(KnownColor.SeaShell);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFA0522D.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFA0522D.
        /// </value>
        public static Color drrh()
        {
            return new Color(KnownColor.Sienna);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFC0C0C0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFC0C0C0.
        /// </value>
        public static Color drri()
        {
            return new Color(KnownColor.Silver);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF87CEEB.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF87CEEB.
        /// </value>
        public static Color drrj()
        {
            return new Color(KnownColor.SkyBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF6A5ACD.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF6A5ACD.
        /// </value>
        public static Color drrk()
        {
            return new Color(KnownColor.SlateBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF708090.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF708090.
        /// </value>
        public static Color drrl()
        {
            return new Color(KnownColor.SlateGray);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFAFA.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFAFA.
        /// </value>
        public static Color drrm()
        {
            return new Color(KnownColor.Snow);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF00FF7F.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF00FF7F.
        /// </value>
        public static Color drrn()
        {
            return new Color(KnownColor.SpringGreen);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF4682B4.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF4682B4.
        /// </value>
        public static Color drro()
        {
            return new Color(KnownColor.SteelBlue);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFD2B48C.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFD2B48C.
        /// </value>
        public static Color drrp()
        {
            return new Color(KnownColor.Tan);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF008080.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF008080.
        /// </value>
        public static Color drrq()
        {
            return new Color(KnownColor.Teal);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFD8BFD8.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFD8BFD8.
        /// </value>
        public static Color drrr()
        {
            return new Color(KnownColor.Thistle);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFF6347.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFF6347.
        /// </value>
        public static Color drrs()
        {
            return new Color(KnownColor.Tomato);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF40E0D0.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF40E0D0.
        /// </value>
        public static Color drrt()
        {
            return new Color(KnownColor.Turquoise);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFEE82EE.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFEE82EE.
        /// </value>
        public static Color drru()
        {
            return new Color(KnownColor.Violet);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF5DEB3.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF5DEB3.
        /// </value>
        public static Color drrv()
        {
            return new Color(KnownColor.Wheat);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFFFF.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFFFF.
        /// </value>
        public static Color drrw()
        {
            return new Color(KnownColor.White);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFF5F5F5.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFF5F5F5.
        /// </value>
        public static Color drrx()
        {
            return new Color(KnownColor.WhiteSmoke);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FFFFFF00.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FFFFFF00.
        /// </value>
        public static Color drry()
        {
            return new Color(KnownColor.Yellow);
        }

        /// <summary>
        /// Gets a system-defined color that has an ARGB value of #FF9ACD32.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> that has an ARGB value of #FF9ACD32.
        /// </value>
        public static Color drrz()
        {
            return new Color(KnownColor.YellowGreen);
        }

        /// <summary>
        /// Gets the red component value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The red component value of this <see cref="Color"/>.</value>
        public byte ekca()
        {
            return (byte)((value >> 16) & 0xFF);
        }

        /// <summary>
        /// Gets the green component value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The green component value of this <see cref="Color"/>.</value>
        public byte ekch()
        {
            return (byte)((value >> 8) & 0xFF);
        }

        /// <summary>
        /// Gets the blue component value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The blue component value of this <see cref="Color"/>.</value>
        public byte ekck()
        {
            return (byte)(value & 0xFF);
        }

        /// <summary>
        /// Gets the alpha component value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The alpha component value of this <see cref="Color"/>.</value>
        public byte ekcn()
        {
            // Alpha sits in bits 24-31 of the packed value; the mask keeps the result within a
            // byte whatever the higher bits of the long hold.
            return (byte)((value >> 24) & 0xFF);
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Color"/> is a predefined color. Predefined colors are
        /// represented by the elements of the <see cref="KnownColor"/> enumeration.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this <see cref="Color"/> was created from a predefined color; otherwise,
        /// <c>false</c>.
        /// </value>
        public bool ekcb()
        {
            // Colors built from ARGB, components or an unknown name keep the enum's default 0, so
            // only colors built from a KnownColor above 0 report true.
            return knownColor > 0;
        }

        /// <summary>
        /// Tests whether this <see cref="Color"/> is the empty color.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool ekci()
        {
            // Every constructor sets the non-empty flag, so only default(Color), including
            // emptyColor, reports empty.
            return !isNonEmptyColor;
        }

        /// <summary>
        /// Tests whether this <see cref="Color"/> has an assigned name.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has name; otherwise, <c>false</c>.
        /// </value>
        public bool ekcl()
        {
            // Colors built from an ARGB value or from components always have a null name.
            return name != null;
        }

        /// <summary>
        /// Gets the name of this <see cref="Color"/>.
        /// </summary>
        /// <value>The name of this <see cref="Color"/>.</value>
        public string ekcc()
        {
            // Without a name, this falls back to the ARGB value in uppercase hexadecimal, with no
            // prefix and no padding.
            return name ?? value.ToString("X", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Tests whether two <see cref="Color"/> structures are equal.
        /// </summary>
        /// <param name="left">The <see cref="Color"/> structure that is to the left of the equality operator.</param>
        /// <param name="right">The <see cref="Color"/> structure that is to the right of the equality operator.</param>
        /// <returns>This operator returns true if the two <see cref="Color"/> structures are both empty or both non-empty and have equal ARGB values.</returns>
        public static bool operator ==(Color left, Color right)
        {
            // Equality looks only at the empty flag and the ARGB value; the name and the known
            // color are ignored. So colors built from two different unknown names (both ARGB 0)
            // compare equal, and a preset equals a color built from components whenever their
            // stored values match. The empty color never equals a non-empty color, even one whose
            // ARGB is also 0.
            return left.isNonEmptyColor == right.isNonEmptyColor && left.value == right.value;
        }

        /// <summary>
        /// Tests whether two <see cref="Color"/> structures are different.
        /// </summary>
        /// <param name="left">The <see cref="Color"/> structure that is to the left of the inequality operator.</param>
        /// <param name="right">The <see cref="Color"/> structure that is to the right of the inequality operator.</param>
        /// <returns>This operator returns true if the two <see cref="Color"/> structures are not equal; otherwise false.</returns>
        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Creates a Color structure from a 32-bit ARGB value.
        /// </summary>
        /// <param name="argb">The ARGB value.</param>
        /// <returns>
        /// Color structure that is this method creates.
        /// </returns>
        public static Color drmo(int argb)
        {
            // Any int is accepted without checks. The result has no name and no known color, so
            // ekcl() and ekcb() are both false even when the value matches a preset.
            return new Color(argb & 0xFFFFFFFFL, null);
        }

        /// <summary>
        /// Creates a Color structure from the four ARGB component (alpha, red, green, and blue) values. Although this
        /// method allows a 32-bit value to be passed for each component, the value of each component is limited to 8
        /// bits.
        /// </summary>
        /// <param name="alpha">The alpha component. Valid values are 0 through 255.</param>
        /// <param name="red">The red component. Valid values are 0 through 255.</param>
        /// <param name="green">The green component. Valid values are 0 through 255.</param>
        /// <param name="blue">The blue component. Valid values are 0 through 255.</param>
        /// <returns>
        /// Color structure that this method creates.
        /// </returns>
        public static Color drmo(int alpha, int red, int green, int blue)
        {
            // All four components are checked before packing, so the byte casts below never
            // truncate. Alpha is checked first, so when several components are bad the exception
            // names the first in alpha, red, green, blue order.
            NotLessThanZeroAndLessThanByteMaxValue(alpha, "alpha");
            NotLessThanZeroAndLessThanByteMaxValue(red, "red");
            NotLessThanZeroAndLessThanByteMaxValue(green, "green");
            NotLessThanZeroAndLessThanByteMaxValue(blue, "blue");

            return new Color(MakeArgb((byte)alpha, (byte)red, (byte)green, (byte)blue), null);
        }

        /// <summary>
        /// Creates a Color structure from a specified Color structure and a new alpha value.
        /// </summary>
        /// <param name="alpha">The alpha value for the new Color.</param>
        /// <param name="baseColor">The Color from which to create the new Color.</param>
        /// <returns>
        /// The Color that this method creates.
        /// </returns>
        public static Color drmo(int alpha, Color baseColor)
        {
            // Only the RGB bits are taken from the base color. Its name and known color are
            // dropped, so the result is never a known color and has no name. An empty base
            // contributes red, green and blue of 0. The masks keep each component within 0..255,
            // so only the new alpha can fail the range check.
            int argb = baseColor.ekce();
            int red = (argb >> 16) & 0xFF;
            int green = (argb >> 8) & 0xFF;
            int blue = argb & 0xFF;

            return drmo(alpha, red, green, blue);
        }

        /// <summary>
        /// Creates an opaque Color structure from the red, green and blue components.
        /// </summary>
        /// <param name="red">The red component. Valid values are 0 through 255.</param>
        /// <param name="green">The green component. Valid values are 0 through 255.</param>
        /// <param name="blue">The blue component. Valid values are 0 through 255.</param>
        /// <returns>
        /// The Color that this method creates.
        /// </returns>
        public static Color drmo(int red, int green, int blue)
        {
            // Alpha is fixed at 255 (fully opaque); the range checks on red, green and blue happen
            // in the four-component overload.
            return drmo(255, red, green, blue);
        }

        /// <summary>
        /// Creates a <see cref="Color"/> from a <see cref="KnownColor"/>.
        /// </summary>
        /// <param name="color">A <see cref="KnownColor"/> element to create a <see cref="Color"/>.</param>
        /// <returns>
        /// The <see cref="Color"/> that this method creates.
        /// </returns>
        public static Color drmo(KnownColor color)
        {
            // The KnownColor value goes straight to the private constructor; no range check on the
            // enum happens here.
            return new Color(color);
        }

        /// <summary>
        /// Creates a <see cref="Color"/> from a <see cref="string"/> that represents a color name.
        /// </summary>
        /// <param name="name">The color name of a known color like red or green.</param>
        /// <returns>
        /// The <see cref="Color"/> that this method creates.
        /// </returns>
        public static Color drmo(string name)
        {
            // Only null is rejected; every other string produces a color, known or not.
            if (name == null) throw new ArgumentNullException("name");

            foreach (string knownColorName in Enum.GetNames(typeof(KnownColor)))
            {
                // Case-insensitive match under the current culture. The enum's own spelling is
                // then passed to Enum.Parse, so the parse cannot fail on casing. The first
                // matching name in enum order wins.
                if (string.Compare(knownColorName, name, true) == 0)
                {
                    return new Color((KnownColor)Enum.Parse(typeof(KnownColor), knownColorName));
                }
            }

            // A name that matches no known color still gives a non-empty color. It keeps the given
            // name, has ARGB 0 and is not a known color, so ekcl() is true while ekcb() is false.
            return new Color(0, name);
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) brightness value for this <see cref="Color"/>.
        /// </summary>
        /// <value>The brightness of this <see cref="Color"/>. The brightness ranges from 0.0 through 1.0, where 0.0
        /// represents black and 1.0 represents white.</value>
        public float ekcd()
        {
            Helpers hel = GetHelper();
            // Brightness here is the midpoint of the largest and smallest channel, not the largest
            // channel alone. For (255,128,0) it is (1.0 + 0.0) / 2 = 0.5. Alpha plays no part.
            return (hel.MaxValue + hel.MinValue) / 2;
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) hue value, in degrees, for this <see cref="Color"/>.
        /// </summary>
        /// <value>The hue, in degrees, of this <see cref="Color"/>. The hue is measured in degrees, ranging from 0.0 through 360.0, in HSB color space.</value>
        public float ekcj()
        {
            float r1 = 0;

            // The same channel extraction as in GetHelper; here the bytes only detect gray before
            // the helper is built.
            var redValue = (byte)((value >> 16) & 0xFF);
            var greenValue = (byte)((value >> 8) & 0xFF);
            var blueValue = (byte)(value & 0xFF);

            // Gray colors, with all three channels equal, have no defined hue and return 0.
            // Excluding them also keeps the divisions below from dividing by zero.
            if (!(redValue == greenValue && greenValue == blueValue))
            {
                var hel = GetHelper();
                float maxMinDelta = hel.MaxValue - hel.MinValue;
                // This is an ordered test of which channel holds the maximum. When two channels
                // tie for the maximum, red wins over green and green wins over blue. For example,
                // (255,255,0) takes the red branch: (1 - 0) / 1 = 1, which becomes 60 degrees. The
                // delta cannot be zero here because gray colors were excluded above.
                if (hel.scale1 == hel.MaxValue)
                    r1 = (hel.scale2 - hel.scale3) / maxMinDelta;
                else if (hel.scale2 == hel.MaxValue)
                    r1 = 2 + ((hel.scale3 - hel.scale1) / maxMinDelta);
                else if (hel.scale3 == hel.MaxValue)
                    r1 = 4 + ((hel.scale1 - hel.scale2) / maxMinDelta);

                // Before this step the result is in units of 60 degrees, between -1 and 5: red
                // gives -1..1, green 1..3 and blue 3..5. For (255,128,0) it is 0.502, which
                // becomes 30.1 degrees.
                r1 *= 60;
                // Only the red branch can go negative, which happens when blue exceeds green. For
                // example, (255,0,128) gives -0.502 * 60 = -30.1, which wraps to 329.9. After the
                // wrap the hue lies in [0, 360).
                if (r1 < 0) r1 += 360; // wrap around
            }

            return r1;
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) saturation value for this <see cref="Color"/>.
        /// </summary>
        /// <value>The saturation of this <see cref="Color"/>. The saturation ranges from 0.0 through 1.0, where
        /// 0.0 is grayscale and 1.0 is the most saturated.</value>
        public float ekcm()
        {
            float r1 = 0;

            Helpers hel = GetHelper();
            // Gray colors (max equals min) keep saturation 0 and skip both divisions.
            if (hel.MaxValue != hel.MinValue)
            {
                // The denominator depends on which half the brightness falls in, which keeps the
                // result within 0..1. Both denominators are positive once max differs from min.
                // max + min > 0 because max > min >= 0. 2 - max - min > 0 because both are at most
                // 1 and cannot both be 1. For example, (200,100,100) has max 0.784, min 0.392 and
                // brightness 0.588, so the result is 0.392 / (2 - 0.784 - 0.392) = 0.476.
                if ((hel.MaxValue + hel.MinValue) / 2 <= 0.5)
                    r1 = (hel.MaxValue - hel.MinValue) / (hel.MaxValue + hel.MinValue);
                else
                    r1 = (hel.MaxValue - hel.MinValue) / ((2 - hel.MaxValue) - hel.MinValue);
            }

            return r1;
        }

        /// <summary>
        /// Gets the 32-bit ARGB value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The 32-bit ARGB value of the this <see cref="Color"/>.</value>
        public int ekce()
        {
            // Returns the low 32 bits of the stored long as an int, so any color with alpha 128 or
            // more comes out negative.
            return (int)value;
        }

        /// <summary>
        /// Gets the <see cref="KnownColor"/> value of this <see cref="Color"/>.
        /// </summary>
        /// <value>The <see cref="KnownColor"/> value of the this <see cref="Color"/>.</value>
        public KnownColor ekcf()
        {
            return knownColor;
        }

        /// <summary>
        /// Gets a string representation of details about this instance.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(GetType().Name);
            sb.Append(" [");

            // A name takes precedence over the components, so named colors never print A, R, G and
            // B. An unnamed empty color prints "Color [Empty]". For example, an unnamed color with
            // ARGB 0xFF102030 prints "Color [A=255, R=16, G=32, B=48]".
            if (name != null)
                sb.Append(name);
            else if (isNonEmptyColor)
            {
                // The byte cast keeps only the low eight bits, so alpha needs no mask.
                var alpha = (byte)(value >> 24);
                var red = (byte)((value >> 16) & 0xFF);
                var green = (byte)((value >> 8) & 0xFF);
                var blue = (byte)(value & 0xFF);
                sb.Append("A="); sb.Append(alpha);
                sb.Append(", R="); sb.Append(red);
                sb.Append(", G="); sb.Append(green);
                sb.Append(", B="); sb.Append(blue);
            }
            else
                sb.Append("Empty");

            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to this <see cref="Color"/> instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Only boxed Color values can be equal. The check then defers to ==, so the name and
            // the known color are ignored here as well.
            return obj is Color && (Color)obj == this;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            if (name != null)
                return value.GetHashCode() ^ isNonEmptyColor.GetHashCode();

            return value.GetHashCode() ^ isNonEmptyColor.GetHashCode();
        }

        /// <summary>
        /// Converts array of RGB colors to array of CMYK colors.
        /// </summary>
        /// <param name="colors">The collection of RGB colors.</param>
        /// <returns>The conversion result.</returns>
        public static CmykColor[] drmo(Color[] colors)
        {
            return bak.aedw(colors);
        }

        /// <summary>
        /// Converts RGB color to CMYK color.
        /// </summary>
        /// <param name="rgbColor">The RGBColor object.</param>
        /// <returns>The conversion result.</returns>
        public static CmykColor drmo(Color rgbColor)
        {
            // Only the packed int is passed, so the conversion sees the ARGB but neither the name
            // nor the known color. drmp(Color) passes the whole struct instead.
            return bak.aedw(rgbColor.ekce());
        }

        /// <summary>
        /// Converts RGB color to CMYK color.
        /// </summary>
        /// <param name="rgbColor">The RGBColor object.</param>
        /// <returns>The conversion result.</returns>
        public static CmykColor drmp(Color rgbColor)
        {
            return bak.aedw(rgbColor);
        }

        /// <summary>
        /// Converts Rgb to Cmyk color.
        /// </summary>
        /// <param name="rgbColors">The RGB color.</param>
        /// <returns></returns>
        public static CmykColor[] drmp(Color[] rgbColors)
        {
            return bak.aedx(rgbColors);
        }

        /// <summary>
        /// Converts collection of RGB colors to collection of CMYK colors using color profiles.
        /// </summary>
        /// <param name="monitorRgbColors">The collection of RGB colors.</param>
        /// <param name="profileFileStream">The file stream of color profile.</param>
        /// <param name="sourceProfileFileStream">The file stream of an optional source color profile.</param>
        /// <returns>Converted to CMYK representation of source RGB colors.</returns>
        public static CmykColor[] drmo(Color[] monitorRgbColors, Stream profileFileStream, Stream sourceProfileFileStream)
        {
            // The conversion is delegated as is; this wrapper does no checks of its own on the
            // streams or the array.
            return bak.aedw(monitorRgbColors, profileFileStream, sourceProfileFileStream);
        }

        /// <summary>
        /// Converts RGB color to CMYK color using color profiles.
        /// </summary>
        /// <param name="monitorRgbColor">The RGB color.</param>
        /// <param name="profileFileStream">The file stream of color profile.</param>
        /// <param name="sourceProfileFileStream">The file stream of an optional source color profile.</param>
        /// <returns>The result of conversion.</returns>
        public static CmykColor drmo(Color monitorRgbColor, Stream profileFileStream, Stream sourceProfileFileStream)
        {
            return bak.aedw(monitorRgbColor, profileFileStream, sourceProfileFileStream);
        }

        /// <summary>
        /// Checks the number for being between 0 and 255.
        /// </summary>
        /// <param name="value">The number.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private static void NotLessThanZeroAndLessThanByteMaxValue(int value, string name)
        {
            // The bounds are inclusive: 0 and 255 pass, while -1 and 256 throw. The exception
            // carries only the parameter name.
            if (value < byte.MinValue || value > byte.MaxValue)
            {
                throw new ArgumentOutOfRangeException(name);
            }
        }

        /// <summary>
        /// Makes the 32-bit ARGB value from its components.
        /// </summary>
        /// <param name="a">The alpha component.</param>
        /// <param name="r">The red component.</param>
        /// <param name="g">The green component.</param>
        /// <param name="b">The blue component.</param>
        /// <returns></returns>
        private static long MakeArgb(byte a, byte r, byte g, byte b)
        {
            // Packs alpha into bits 24-31, red into 16-23, green into 8-15 and blue into 0-7. For
            // example, a=0x80, r=0x10, g=0x20 and b=0x30 give the bit pattern 0x80102030. The
            // shifts are done on int, and the int result is then widened to the long field. The
            // component getters read the value back through shifts and an 0xFF mask, so they
            // depend only on the low 32 bits.
            return ((((r << 0x10) | (g << 8)) | b) | (a << 0x18)) & 0xFFFFFFFFL;
        }

        /// <summary>
        /// Intermediate values for the HSB getters, all in 0..1: scale1 is red, scale2 is green and
        /// scale3 is blue, together with their minimum and maximum.
        /// </summary>
        private struct Helpers
        {
            public readonly float MinValue;
            public readonly float MaxValue;
            public readonly float scale1;
            public readonly float scale2;
            public readonly float scale3;
            public Helpers(float minValue, float maxValue, float r, float g, float b)
            {
                MinValue = minValue;
                MaxValue = maxValue;
                scale1 = r;
                scale2 = g;
                scale3 = b;
            }
        }

        /// <summary>
        /// Scales each channel to 0..1 by dividing by 255 and records the largest and smallest;
        /// alpha is ignored. For example, (255,128,0) gives r 1.0, g 0.502, b 0.0, max 1.0 and min
        /// 0.0.
        /// </summary>
        private Helpers GetHelper()
        {
            float r1, g1, b1;
            var redValue = (byte)((value >> 16) & 0xFF);
            var greenValue = (byte)((value >> 8) & 0xFF);
            var blueValue = (byte)(value & 0xFF);

            r1 = redValue / 255.0f;
            g1 = greenValue / 255.0f;
            b1 = blueValue / 255.0f;

            float max = Math.Max(Math.Max(g1, r1), b1);
            float min = Math.Min(Math.Min(g1, r1), b1);

            return new Helpers(minValue: min, maxValue: max, r: r1, g: g1, b: b1);
        }
    }
}
