/*
 * Represents a color as three bytes laid out red, green, blue at offsets 0 to 2. Equality against
 * another Color2 or a PackedBytes is delegated to ColorEquality.dhs, and the text form comes from
 * jar. The nested ColorNames class fills, in its static constructor, a dictionary of 148 entries
 * that maps names to colors. The names come from StringTable.Lookup, and the colors are preset
 * red, green, blue triples from BasicColors, ExtendedColors, PurpleColors and OrangeColors.
 * Several presets are aliases that copy or repeat another preset's triple, so different names can
 * map to equal colors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
internal partial struct Color2 : IEquatable<Color2>, IEquatable<PackedBytes>
{
    /// <summary>
    /// Explicit layout with Pack = 1 pins each component to its own byte, so the fields cover
    /// exactly bytes 0, 1 and 2 in the order red, green, blue.
    /// </summary>
    [FieldOffset(0)]
    private readonly byte red;
    [FieldOffset(1)]
    private readonly byte green;
    [FieldOffset(2)]
    private readonly byte blue;

    /// <summary>
    /// Private, so only code inside Color2, including its nested ColorNames classes, can create
    /// colors. The fields are readonly, so a value never changes after construction.
    /// </summary>
    private Color2(byte red, byte green, byte blue)
    {
        this.red = red;
        this.blue = blue;
        this.green = green;
    }

    /// <summary>
    /// Multiplication binds tighter than ^, so this computes (red*13) ^ (green*31) ^ (blue*47). Red
    /// (255, 0, 0) hashes to 3315, and (1, 1, 1) gives 13 ^ 31 ^ 47 = 61. Different colors can
    /// share a hash, so dictionary lookups still rely on Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return this.red * 13 ^ this.green * 31 ^ this.blue * 47;
    }

    public override string ToString()
    {
        return this.jar();
    }

    /// <summary>
    /// Equals(Color2) calls dhs with the same arguments, so == and Equals give the same answer for
    /// two Color2 values.
    /// </summary>
    public static bool operator ==(Color2 left, Color2 right)
    {
        return ColorEquality.dhs(left, right);
    }

    public static bool operator !=(Color2 left, Color2 right)
    {
        return !ColorEquality.dhs(left, right);
    }

    /// <summary>
    /// For the mixed comparison, the arguments are handed to dhs with the PackedBytes first.
    /// </summary>
    public static bool operator ==(Color2 left, PackedBytes right)
    {
        return ColorEquality.dhs(right, left);
    }

    public static bool operator !=(Color2 left, PackedBytes right)
    {
        return !ColorEquality.dhs(right, left);
    }

    public bool Equals(PackedBytes other)
    {
        // Uses the same argument order as the mixed == above, with the PackedBytes first and this
        // second.
        return ColorEquality.dhs(other, this);
    }

    public bool Equals(Color2 other)
    {
        return ColorEquality.dhs(this, other);
    }

    /// <summary>
    /// Passes obj through unchanged, so which types count as equal is decided entirely inside dhs.
    /// </summary>
    public override bool Equals(object obj)
    {
        return ColorEquality.dhs(this, obj);
    }

    internal static class ColorNames
    {
        /// <summary>
        /// Created with no comparer, so keys use the default ordinal, case-sensitive string
        /// equality. A lookup must match the stored name exactly, including case.
        /// </summary>
        private static readonly Dictionary<string, Color2> colorsByName;

        /// <summary>
        /// Runs once, before ColorNames is first used. Dictionary.Add throws ArgumentException on a
        /// repeated key, so every StringTable.Lookup result here must be distinct. One repeat would
        /// make the type initializer fail, and every later use of ColorNames would throw
        /// TypeInitializationException. Repeated values are allowed, and several entries hold the
        /// same color.
        /// </summary>
        static ColorNames()
        {
            colorsByName = new Dictionary<string, Color2>();

            // The 16 BasicColors entries come first, in the same order that class declares them.
            colorsByName.Add(StringTable.Lookup(2080301079), BasicColors.Black);
            colorsByName.Add(StringTable.Lookup(2080301091), BasicColors.Silver);
            colorsByName.Add(StringTable.Lookup(2080301100), BasicColors.Gray);
            colorsByName.Add(StringTable.Lookup(2080301115), BasicColors.White);
            colorsByName.Add(StringTable.Lookup(2080301127), BasicColors.Maroon);
            colorsByName.Add(StringTable.Lookup(2080301136), BasicColors.Red);
            colorsByName.Add(StringTable.Lookup(2080301150), BasicColors.Purple);
            colorsByName.Add(StringTable.Lookup(2080301163), BasicColors.Fuchsia);
            colorsByName.Add(StringTable.Lookup(2080301173), BasicColors.Green);
            colorsByName.Add(StringTable.Lookup(2080301185), BasicColors.Lime);
            colorsByName.Add(StringTable.Lookup(2080301196), BasicColors.Olive);
            colorsByName.Add(StringTable.Lookup(2080301208), BasicColors.Yellow);
            colorsByName.Add(StringTable.Lookup(2080301221), BasicColors.Navy);
            colorsByName.Add(StringTable.Lookup(2080301232), BasicColors.Blue);
            colorsByName.Add(StringTable.Lookup(2080301247), BasicColors.Teal);
            colorsByName.Add(StringTable.Lookup(2080301258), BasicColors.Aqua);
            // Orange comes from its own one-field class but is registered like any other entry.
            colorsByName.Add(StringTable.Lookup(2080301265), OrangeColors.Orange);
            // From here through YellowGreen, all 130 entries take their values from
            // ExtendedColors, including its alias fields.
            colorsByName.Add(StringTable.Lookup(2080301282), ExtendedColors.AliceBlue);
            colorsByName.Add(StringTable.Lookup(2080301298), ExtendedColors.AntiqueWhite);
            colorsByName.Add(StringTable.Lookup(2080301825), ExtendedColors.Aquamarine);
            colorsByName.Add(StringTable.Lookup(2080301846), ExtendedColors.Azure);
            colorsByName.Add(StringTable.Lookup(2080301858), ExtendedColors.Beige);
            colorsByName.Add(StringTable.Lookup(2080301870), ExtendedColors.Bisque);
            colorsByName.Add(StringTable.Lookup(2080301883), ExtendedColors.BlanchedAlmond);
            colorsByName.Add(StringTable.Lookup(2080301900), ExtendedColors.BlueViolet);
            colorsByName.Add(StringTable.Lookup(2080301917), ExtendedColors.Brown);
            colorsByName.Add(StringTable.Lookup(2080301929), ExtendedColors.BurlyWood);
            colorsByName.Add(StringTable.Lookup(2080301945), ExtendedColors.CadetBlue);
            // CadetBlueAlias holds the same triple as CadetBlue, so two keys map to equal colors
            // with the same hash.
            colorsByName.Add(StringTable.Lookup(2080301961), ExtendedColors.CadetBlueAlias);
            colorsByName.Add(StringTable.Lookup(2080301982), ExtendedColors.Chocolate);
            colorsByName.Add(StringTable.Lookup(2080301998), ExtendedColors.Coral);
            colorsByName.Add(StringTable.Lookup(2080302010), ExtendedColors.CornflowerBlue);
            colorsByName.Add(StringTable.Lookup(2080302031), ExtendedColors.Cornsilk);
            colorsByName.Add(StringTable.Lookup(2080302046), ExtendedColors.Crimson);
            // Cyan is a copy of BasicColors.Aqua, so this value equals the Aqua entry added
            // earlier: (0, 255, 255).
            colorsByName.Add(StringTable.Lookup(2080302056), ExtendedColors.Cyan);
            colorsByName.Add(StringTable.Lookup(2080302071), ExtendedColors.DarkBlue);
            colorsByName.Add(StringTable.Lookup(2080301574), ExtendedColors.DarkCyan);
            colorsByName.Add(StringTable.Lookup(2080301585), ExtendedColors.DarkGoldenrod);
            colorsByName.Add(StringTable.Lookup(2080301605), ExtendedColors.DarkGray);
            colorsByName.Add(StringTable.Lookup(2080301620), ExtendedColors.DarkGreen);
            // DarkGrey is a copy of DarkGray. The other Gray and Grey pairs below likewise store
            // one color under two keys.
            colorsByName.Add(StringTable.Lookup(2080301636), ExtendedColors.DarkGrey);
            colorsByName.Add(StringTable.Lookup(2080301655), ExtendedColors.DarkKhaki);
            colorsByName.Add(StringTable.Lookup(2080301671), ExtendedColors.DarkMagenta);
            colorsByName.Add(StringTable.Lookup(2080301685), ExtendedColors.DarkOliveGreen);
            colorsByName.Add(StringTable.Lookup(2080301710), ExtendedColors.DarkOrange);
            colorsByName.Add(StringTable.Lookup(2080301727), ExtendedColors.DarkOrchid);
            colorsByName.Add(StringTable.Lookup(2080301740), ExtendedColors.DarkRed);
            colorsByName.Add(StringTable.Lookup(2080301758), ExtendedColors.DarkSalmon);
            colorsByName.Add(StringTable.Lookup(2080301775), ExtendedColors.DarkSeaGreen);
            colorsByName.Add(StringTable.Lookup(2080301794), ExtendedColors.DarkSlateBlue);
            colorsByName.Add(StringTable.Lookup(2080301814), ExtendedColors.DarkSlateGray);
            colorsByName.Add(StringTable.Lookup(2080302346), ExtendedColors.DarkSlateGrey);
            colorsByName.Add(StringTable.Lookup(2080302366), ExtendedColors.DarkTurquoise);
            colorsByName.Add(StringTable.Lookup(2080302386), ExtendedColors.DarkViolet);
            colorsByName.Add(StringTable.Lookup(2080302403), ExtendedColors.DeepPink);
            colorsByName.Add(StringTable.Lookup(2080302418), ExtendedColors.DeepSkyBlue);
            // DeepSkyBlueAlias repeats DeepSkyBlue's triple, and DeepSkyBlueAlias2 copies
            // DeepSkyBlueAlias, so these entries and DeepSkyBlue all hold (0, 191, 255).
            colorsByName.Add(StringTable.Lookup(2080302432), ExtendedColors.DeepSkyBlueAlias);
            colorsByName.Add(StringTable.Lookup(2080302450), ExtendedColors.DeepSkyBlueAlias2);
            colorsByName.Add(StringTable.Lookup(2080302460), ExtendedColors.DodgerBlue);
            colorsByName.Add(StringTable.Lookup(2080302477), ExtendedColors.Firebrick);
            colorsByName.Add(StringTable.Lookup(2080302493), ExtendedColors.FloralWhite);
            colorsByName.Add(StringTable.Lookup(2080302515), ExtendedColors.ForestGreen);
            colorsByName.Add(StringTable.Lookup(2080302529), ExtendedColors.Gainsboro);
            colorsByName.Add(StringTable.Lookup(2080302545), ExtendedColors.GhostWhite);
            colorsByName.Add(StringTable.Lookup(2080302566), ExtendedColors.Gold);
            colorsByName.Add(StringTable.Lookup(2080302573), ExtendedColors.Goldenrod);
            colorsByName.Add(StringTable.Lookup(2080302589), ExtendedColors.GreenYellow);
            // Grey copies BasicColors.Gray, so it equals the Gray entry among the basic colors:
            // (128, 128, 128).
            colorsByName.Add(StringTable.Lookup(2080302099), ExtendedColors.Grey);
            colorsByName.Add(StringTable.Lookup(2080302110), ExtendedColors.Honeydew);
            colorsByName.Add(StringTable.Lookup(2080302121), ExtendedColors.HotPink);
            colorsByName.Add(StringTable.Lookup(2080302139), ExtendedColors.IndianRed);
            colorsByName.Add(StringTable.Lookup(2080302155), ExtendedColors.Indigo);
            colorsByName.Add(StringTable.Lookup(2080302164), ExtendedColors.Ivory);
            colorsByName.Add(StringTable.Lookup(2080302176), ExtendedColors.Khaki);
            colorsByName.Add(StringTable.Lookup(2080302188), ExtendedColors.Lavender);
            colorsByName.Add(StringTable.Lookup(2080302207), ExtendedColors.LavenderBlush);
            colorsByName.Add(StringTable.Lookup(2080302227), ExtendedColors.LawnGreen);
            colorsByName.Add(StringTable.Lookup(2080302243), ExtendedColors.LemonChiffon);
            colorsByName.Add(StringTable.Lookup(2080302262), ExtendedColors.LightBlue);
            colorsByName.Add(StringTable.Lookup(2080302278), ExtendedColors.LightCoral);
            colorsByName.Add(StringTable.Lookup(2080302295), ExtendedColors.LightCyan);
            colorsByName.Add(StringTable.Lookup(2080302311), ExtendedColors.LightGoldenrodYellow);
            colorsByName.Add(StringTable.Lookup(2080302850), ExtendedColors.LightGray);
            colorsByName.Add(StringTable.Lookup(2080302866), ExtendedColors.LightGreen);
            colorsByName.Add(StringTable.Lookup(2080302883), ExtendedColors.LightGrey);
            colorsByName.Add(StringTable.Lookup(2080302899), ExtendedColors.LightPink);
            colorsByName.Add(StringTable.Lookup(2080302915), ExtendedColors.LightSalmon);
            colorsByName.Add(StringTable.Lookup(2080302929), ExtendedColors.LightSeaGreen);
            colorsByName.Add(StringTable.Lookup(2080302949), ExtendedColors.LightSkyBlue);
            colorsByName.Add(StringTable.Lookup(2080302968), ExtendedColors.LightSlateGray);
            colorsByName.Add(StringTable.Lookup(2080302989), ExtendedColors.LightSlateGrey);
            colorsByName.Add(StringTable.Lookup(2080303014), ExtendedColors.LightSteelBlue);
            colorsByName.Add(StringTable.Lookup(2080303035), ExtendedColors.LightYellow);
            colorsByName.Add(StringTable.Lookup(2080303049), ExtendedColors.LimeGreen);
            colorsByName.Add(StringTable.Lookup(2080303065), ExtendedColors.Linen);
            // Magenta copies BasicColors.Fuchsia, giving (255, 0, 255) under a second key.
            colorsByName.Add(StringTable.Lookup(2080303077), ExtendedColors.Magenta);
            colorsByName.Add(StringTable.Lookup(2080303095), ExtendedColors.MediumAquamarine);
            colorsByName.Add(StringTable.Lookup(2080302606), ExtendedColors.MediumBlue);
            colorsByName.Add(StringTable.Lookup(2080302623), ExtendedColors.MediumOrchid);
            colorsByName.Add(StringTable.Lookup(2080302642), ExtendedColors.MediumPurple);
            colorsByName.Add(StringTable.Lookup(2080302657), ExtendedColors.MediumSeaGreen);
            colorsByName.Add(StringTable.Lookup(2080302682), ExtendedColors.MediumSlateBlue);
            colorsByName.Add(StringTable.Lookup(2080302700), ExtendedColors.MediumSpringGreen);
            colorsByName.Add(StringTable.Lookup(2080302724), ExtendedColors.MediumTurquoise);
            colorsByName.Add(StringTable.Lookup(2080302750), ExtendedColors.MediumVioletRed);
            colorsByName.Add(StringTable.Lookup(2080302768), ExtendedColors.MidnightBlue);
            colorsByName.Add(StringTable.Lookup(2080302791), ExtendedColors.MintCream);
            colorsByName.Add(StringTable.Lookup(2080302807), ExtendedColors.MistyRose);
            colorsByName.Add(StringTable.Lookup(2080302823), ExtendedColors.Moccasin);
            colorsByName.Add(StringTable.Lookup(2080302838), ExtendedColors.NavajoWhite);
            colorsByName.Add(StringTable.Lookup(2080299268), ExtendedColors.OldLace);
            colorsByName.Add(StringTable.Lookup(2080299286), ExtendedColors.OliveDrab);
            colorsByName.Add(StringTable.Lookup(2080299302), ExtendedColors.OrangeRed);
            colorsByName.Add(StringTable.Lookup(2080299318), ExtendedColors.Orchid);
            colorsByName.Add(StringTable.Lookup(2080299331), ExtendedColors.PaleGoldenrod);
            colorsByName.Add(StringTable.Lookup(2080299351), ExtendedColors.PaleGreen);
            colorsByName.Add(StringTable.Lookup(2080299367), ExtendedColors.PaleTurquoise);
            colorsByName.Add(StringTable.Lookup(2080299387), ExtendedColors.PaleVioletRed);
            colorsByName.Add(StringTable.Lookup(2080299407), ExtendedColors.PapayaWhip);
            colorsByName.Add(StringTable.Lookup(2080299420), ExtendedColors.PeachPuff);
            colorsByName.Add(StringTable.Lookup(2080299436), ExtendedColors.Peru);
            colorsByName.Add(StringTable.Lookup(2080299451), ExtendedColors.Pink);
            colorsByName.Add(StringTable.Lookup(2080299462), ExtendedColors.Plum);
            colorsByName.Add(StringTable.Lookup(2080299469), ExtendedColors.PowderBlue);
            colorsByName.Add(StringTable.Lookup(2080299490), ExtendedColors.RosyBrown);
            colorsByName.Add(StringTable.Lookup(2080299506), ExtendedColors.RoyalBlue);
            colorsByName.Add(StringTable.Lookup(2080299010), ExtendedColors.SaddleBrown);
            colorsByName.Add(StringTable.Lookup(2080299024), ExtendedColors.Salmon);
            colorsByName.Add(StringTable.Lookup(2080299037), ExtendedColors.SandyBrown);
            colorsByName.Add(StringTable.Lookup(2080299058), ExtendedColors.SeaGreen);
            colorsByName.Add(StringTable.Lookup(2080299069), ExtendedColors.SeaShell);
            colorsByName.Add(StringTable.Lookup(2080299084), ExtendedColors.Sienna);
            colorsByName.Add(StringTable.Lookup(2080299097), ExtendedColors.SkyBlue);
            colorsByName.Add(StringTable.Lookup(2080299115), ExtendedColors.SlateBlue);
            colorsByName.Add(StringTable.Lookup(2080299131), ExtendedColors.SlateGray);
            colorsByName.Add(StringTable.Lookup(2080299147), ExtendedColors.SlateGrey);
            colorsByName.Add(StringTable.Lookup(2080299163), ExtendedColors.Snow);
            colorsByName.Add(StringTable.Lookup(2080299174), ExtendedColors.SpringGreen);
            colorsByName.Add(StringTable.Lookup(2080299188), ExtendedColors.SteelBlue);
            colorsByName.Add(StringTable.Lookup(2080299204), ExtendedColors.Tan);
            colorsByName.Add(StringTable.Lookup(2080299218), ExtendedColors.Thistle);
            colorsByName.Add(StringTable.Lookup(2080299228), ExtendedColors.Tomato);
            colorsByName.Add(StringTable.Lookup(2080299241), ExtendedColors.Turquoise);
            colorsByName.Add(StringTable.Lookup(2080299257), ExtendedColors.Violet);
            colorsByName.Add(StringTable.Lookup(2080299786), ExtendedColors.Wheat);
            colorsByName.Add(StringTable.Lookup(2080299798), ExtendedColors.WhiteSmoke);
            colorsByName.Add(StringTable.Lookup(2080299815), ExtendedColors.YellowGreen);
            // The last entry, making 148 Add calls in all: 16 basic, 1 orange, 130 extended and 1
            // purple.
            colorsByName.Add(StringTable.Lookup(2080299829), PurpleColors.RebeccaPurple);
        }

        /// <summary>
        /// ExtendedColors reads Aqua, Gray and Fuchsia from this class. Reading a static field
        /// makes the runtime run this class's initializer first, so those aliases never see zeroed
        /// values.
        /// </summary>
        public static class BasicColors
        {
            /// <summary>
            /// Arguments are (red, green, blue). Black (0, 0, 0) has the same bytes as
            /// default(Color2).
            /// </summary>
            public static readonly Color2 Black = new Color2(0, 0, 0);
            public static readonly Color2 Silver = new Color2(192, 192, 192);
            public static readonly Color2 Gray = new Color2(128, 128, 128);
            public static readonly Color2 White = new Color2(255, 255, 255);
            public static readonly Color2 Maroon = new Color2(128, 0, 0);
            public static readonly Color2 Red = new Color2(255, 0, 0);
            public static readonly Color2 Purple = new Color2(128, 0, 128);
            public static readonly Color2 Fuchsia = new Color2(255, 0, 255);
            public static readonly Color2 Green = new Color2(0, 128, 0);
            public static readonly Color2 Lime = new Color2(0, 255, 0);
            public static readonly Color2 Olive = new Color2(128, 128, 0);
            public static readonly Color2 Yellow = new Color2(255, 255, 0);
            public static readonly Color2 Navy = new Color2(0, 0, 128);
            public static readonly Color2 Blue = new Color2(0, 0, 255);
            public static readonly Color2 Teal = new Color2(0, 128, 128);
            public static readonly Color2 Aqua = new Color2(0, 255, 255);
        }

        /// <summary>
        /// Static field initializers run in textual order, so an alias such as DarkGrey = DarkGray
        /// must stay below the field it copies. Moved above it, the alias would read the
        /// not-yet-set value (0, 0, 0).
        /// </summary>
        public static class ExtendedColors
        {
            public static readonly Color2 AliceBlue = new Color2(240, 248, 255);
            public static readonly Color2 AntiqueWhite = new Color2(250, 235, 215);
            public static readonly Color2 Aquamarine = new Color2(127, 255, 212);
            public static readonly Color2 Azure = new Color2(240, 255, 255);
            public static readonly Color2 Beige = new Color2(245, 245, 220);
            public static readonly Color2 Bisque = new Color2(255, 228, 196);
            public static readonly Color2 BlanchedAlmond = new Color2(255, 235, 205);
            public static readonly Color2 BlueViolet = new Color2(138, 43, 226);
            public static readonly Color2 Brown = new Color2(165, 42, 42);
            public static readonly Color2 BurlyWood = new Color2(222, 184, 135);
            public static readonly Color2 CadetBlue = new Color2(95, 158, 160);
            /// <summary>
            /// The triple is written out again instead of copying CadetBlue, so editing one of the
            /// two lines does not change the other.
            /// </summary>
            public static readonly Color2 CadetBlueAlias = new Color2(95, 158, 160);
            public static readonly Color2 Chocolate = new Color2(210, 105, 30);
            public static readonly Color2 Coral = new Color2(255, 127, 80);
            public static readonly Color2 CornflowerBlue = new Color2(100, 149, 237);
            public static readonly Color2 Cornsilk = new Color2(255, 248, 220);
            public static readonly Color2 Crimson = new Color2(220, 20, 60);
            /// <summary>
            /// Struct assignment copies the three bytes, so Cyan is a separate value equal to Aqua,
            /// not a reference to it.
            /// </summary>
            public static readonly Color2 Cyan = BasicColors.Aqua;
            public static readonly Color2 DarkBlue = new Color2(0, 0, 139);
            public static readonly Color2 DarkCyan = new Color2(0, 139, 139);
            public static readonly Color2 DarkGoldenrod = new Color2(184, 134, 11);
            public static readonly Color2 DarkGray = new Color2(169, 169, 169);
            public static readonly Color2 DarkGreen = new Color2(0, 100, 0);
            /// <summary>
            /// Declared after DarkGray, so this copy receives (169, 169, 169).
            /// </summary>
            public static readonly Color2 DarkGrey = DarkGray;
            public static readonly Color2 DarkKhaki = new Color2(189, 183, 107);
            public static readonly Color2 DarkMagenta = new Color2(139, 0, 139);
            public static readonly Color2 DarkOliveGreen = new Color2(85, 107, 47);
            public static readonly Color2 DarkOrange = new Color2(255, 140, 0);
            public static readonly Color2 DarkOrchid = new Color2(153, 50, 204);
            public static readonly Color2 DarkRed = new Color2(139, 0, 0);
            public static readonly Color2 DarkSalmon = new Color2(233, 150, 122);
            public static readonly Color2 DarkSeaGreen = new Color2(143, 188, 143);
            public static readonly Color2 DarkSlateBlue = new Color2(72, 61, 139);
            public static readonly Color2 DarkSlateGray = new Color2(47, 79, 79);
            /// <summary>
            /// Follows DarkSlateGray, as the textual-order rule requires, and so gets (47, 79, 79).
            /// </summary>
            public static readonly Color2 DarkSlateGrey = DarkSlateGray;
            public static readonly Color2 DarkTurquoise = new Color2(0, 206, 209);
            public static readonly Color2 DarkViolet = new Color2(148, 0, 211);
            public static readonly Color2 DeepPink = new Color2(255, 20, 147);
            public static readonly Color2 DeepSkyBlue = new Color2(0, 191, 255);
            /// <summary>
            /// The same triple as DeepSkyBlue, written out again rather than copied.
            /// </summary>
            public static readonly Color2 DeepSkyBlueAlias = new Color2(0, 191, 255);
            /// <summary>
            /// Copies DeepSkyBlueAlias, which is declared on the line above and so has already been
            /// set.
            /// </summary>
            public static readonly Color2 DeepSkyBlueAlias2 = DeepSkyBlueAlias;
            public static readonly Color2 DodgerBlue = new Color2(30, 144, 255);
            public static readonly Color2 Firebrick = new Color2(178, 34, 34);
            public static readonly Color2 FloralWhite = new Color2(255, 250, 240);
            public static readonly Color2 ForestGreen = new Color2(34, 139, 34);
            public static readonly Color2 Gainsboro = new Color2(220, 220, 220);
            public static readonly Color2 GhostWhite = new Color2(248, 248, 255);
            public static readonly Color2 Gold = new Color2(255, 215, 0);
            public static readonly Color2 Goldenrod = new Color2(218, 165, 32);
            public static readonly Color2 GreenYellow = new Color2(173, 255, 47);
            /// <summary>
            /// Cross-class alias. Reading BasicColors.Gray runs BasicColors' initializer first if
            /// needed, so this field gets (128, 128, 128).
            /// </summary>
            public static readonly Color2 Grey = BasicColors.Gray;
            public static readonly Color2 Honeydew = new Color2(240, 255, 240);
            public static readonly Color2 HotPink = new Color2(255, 105, 180);
            public static readonly Color2 IndianRed = new Color2(205, 92, 92);
            public static readonly Color2 Indigo = new Color2(75, 0, 130);
            public static readonly Color2 Ivory = new Color2(255, 255, 240);
            public static readonly Color2 Khaki = new Color2(240, 230, 140);
            public static readonly Color2 Lavender = new Color2(230, 230, 250);
            public static readonly Color2 LavenderBlush = new Color2(255, 240, 245);
            public static readonly Color2 LawnGreen = new Color2(124, 252, 0);
            public static readonly Color2 LemonChiffon = new Color2(255, 250, 205);
            public static readonly Color2 LightBlue = new Color2(173, 216, 230);
            public static readonly Color2 LightCoral = new Color2(240, 128, 128);
            public static readonly Color2 LightCyan = new Color2(224, 255, 255);
            public static readonly Color2 LightGoldenrodYellow = new Color2(250, 250, 210);
            public static readonly Color2 LightGray = new Color2(211, 211, 211);
            public static readonly Color2 LightGreen = new Color2(144, 238, 144);
            /// <summary>
            /// Declared after LightGray, so it copies (211, 211, 211).
            /// </summary>
            public static readonly Color2 LightGrey = LightGray;
            public static readonly Color2 LightPink = new Color2(255, 182, 193);
            public static readonly Color2 LightSalmon = new Color2(255, 160, 122);
            public static readonly Color2 LightSeaGreen = new Color2(32, 178, 170);
            public static readonly Color2 LightSkyBlue = new Color2(135, 206, 250);
            public static readonly Color2 LightSlateGray = new Color2(119, 136, 153);
            /// <summary>
            /// Declared after LightSlateGray, so it copies (119, 136, 153).
            /// </summary>
            public static readonly Color2 LightSlateGrey = LightSlateGray;
            public static readonly Color2 LightSteelBlue = new Color2(176, 196, 222);
            public static readonly Color2 LightYellow = new Color2(255, 255, 224);
            public static readonly Color2 LimeGreen = new Color2(50, 205, 50);
            public static readonly Color2 Linen = new Color2(250, 240, 230);
            /// <summary>
            /// Like Cyan and Grey, a copy of a BasicColors value, here (255, 0, 255).
            /// </summary>
            public static readonly Color2 Magenta = BasicColors.Fuchsia;
            public static readonly Color2 MediumAquamarine = new Color2(102, 205, 170);
            public static readonly Color2 MediumBlue = new Color2(0, 0, 205);
            public static readonly Color2 MediumOrchid = new Color2(186, 85, 211);
            public static readonly Color2 MediumPurple = new Color2(147, 112, 219);
            public static readonly Color2 MediumSeaGreen = new Color2(60, 179, 113);
            public static readonly Color2 MediumSlateBlue = new Color2(123, 104, 238);
            public static readonly Color2 MediumSpringGreen = new Color2(0, 250, 154);
            public static readonly Color2 MediumTurquoise = new Color2(72, 209, 204);
            public static readonly Color2 MediumVioletRed = new Color2(199, 21, 133);
            public static readonly Color2 MidnightBlue = new Color2(25, 25, 112);
            public static readonly Color2 MintCream = new Color2(245, 255, 250);
            public static readonly Color2 MistyRose = new Color2(255, 228, 225);
            public static readonly Color2 Moccasin = new Color2(255, 228, 181);
            public static readonly Color2 NavajoWhite = new Color2(255, 222, 173);
            public static readonly Color2 OldLace = new Color2(253, 245, 230);
            public static readonly Color2 OliveDrab = new Color2(107, 142, 35);
            public static readonly Color2 OrangeRed = new Color2(255, 69, 0);
            public static readonly Color2 Orchid = new Color2(218, 112, 214);
            public static readonly Color2 PaleGoldenrod = new Color2(238, 232, 170);
            public static readonly Color2 PaleGreen = new Color2(152, 251, 152);
            public static readonly Color2 PaleTurquoise = new Color2(175, 238, 238);
            public static readonly Color2 PaleVioletRed = new Color2(219, 112, 147);
            public static readonly Color2 PapayaWhip = new Color2(255, 239, 213);
            public static readonly Color2 PeachPuff = new Color2(255, 218, 185);
            public static readonly Color2 Peru = new Color2(205, 133, 63);
            public static readonly Color2 Pink = new Color2(255, 192, 203);
            public static readonly Color2 Plum = new Color2(221, 160, 221);
            public static readonly Color2 PowderBlue = new Color2(176, 224, 230);
            public static readonly Color2 RosyBrown = new Color2(188, 143, 143);
            public static readonly Color2 RoyalBlue = new Color2(65, 105, 225);
            public static readonly Color2 SaddleBrown = new Color2(139, 69, 19);
            public static readonly Color2 Salmon = new Color2(250, 128, 114);
            public static readonly Color2 SandyBrown = new Color2(244, 164, 96);
            public static readonly Color2 SeaGreen = new Color2(46, 139, 87);
            public static readonly Color2 SeaShell = new Color2(255, 245, 238);
            public static readonly Color2 Sienna = new Color2(160, 82, 45);
            public static readonly Color2 SkyBlue = new Color2(135, 206, 235);
            public static readonly Color2 SlateBlue = new Color2(106, 90, 205);
            public static readonly Color2 SlateGray = new Color2(112, 128, 144);
            /// <summary>
            /// Follows SlateGray, which keeps the textual-order rule for aliases and gives (112,
            /// 128, 144).
            /// </summary>
            public static readonly Color2 SlateGrey = SlateGray;
            public static readonly Color2 Snow = new Color2(255, 250, 250);
            public static readonly Color2 SpringGreen = new Color2(0, 255, 127);
            public static readonly Color2 SteelBlue = new Color2(70, 130, 180);
            public static readonly Color2 Tan = new Color2(210, 180, 140);
            public static readonly Color2 Thistle = new Color2(216, 191, 216);
            public static readonly Color2 Tomato = new Color2(255, 99, 71);
            public static readonly Color2 Turquoise = new Color2(64, 224, 208);
            public static readonly Color2 Violet = new Color2(238, 130, 238);
            public static readonly Color2 Wheat = new Color2(245, 222, 179);
            public static readonly Color2 WhiteSmoke = new Color2(245, 245, 245);
            public static readonly Color2 YellowGreen = new Color2(154, 205, 50);
        }

        /// <summary>
        /// Holds a single preset, which ColorNames registers as its final entry.
        /// </summary>
        public static class PurpleColors
        {
            /// <summary>
            /// Red 102, green 51, blue 153, hashing to (102*13) ^ (51*31) ^ (153*47).
            /// </summary>
            public static readonly Color2 RebeccaPurple = new Color2(102, 51, 153);
        }

        /// <summary>
        /// Holds a single preset, which ColorNames registers right after the 16 basic colors.
        /// </summary>
        public static class OrangeColors
        {
            /// <summary>
            /// (255, 165, 0). It is kept apart from ExtendedColors, so only its own Add call
            /// registers it.
            /// </summary>
            public static readonly Color2 Orange = new Color2(255, 165, 0);
        }
    }
}
