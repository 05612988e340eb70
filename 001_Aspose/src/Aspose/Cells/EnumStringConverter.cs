/*
 * Turns a color name string into an opaque System.Drawing.Color by matching it against a fixed
 * table of names, each paired with red, green and blue components. Lookup is a single static
 * method with no shared state, so calls can come in any order. Matching is exact and
 * case-sensitive. Any string the table lacks, including null and the empty string, comes back as
 * opaque black, the same result as the name "Black".
 */
using System.Security.Cryptography;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace Aspose.Cells
{
    /// <summary>
    /// This class maps color names to colors.
    /// </summary>
    sealed class EnumStringConverter
    {
        /// <summary>
        /// Returns the color for name c, built by the three-argument FromArgb overload, which sets
        /// alpha to 255, so every result is fully opaque. Callers cannot tell an unrecognized name
        /// from "Black", because both yield (0, 0, 0); check the input against the table first if
        /// that difference matters. The returned Color is built from components rather than taken
        /// from a known color, so its IsNamedColor is false and == against, say, Color.Red is false
        /// even when the channels match; compare ToArgb() values instead.
        /// </summary>
        internal static System.Drawing.Color ParseNamedColor(string c)
        {
            // A C# switch on a string compares with ordinal equality, so "red", "RED" or " Red" do
            // not match "Red" and drop through to the black fallback. A null c matches no case and
            // also falls through without throwing. Adding a name means adding one case label; the
            // compiler rejects a duplicate label, so each name can appear only once.
            switch (c)
            {
                // Worked example: "AliceBlue" gives R=240, G=248, B=255, which with alpha 255
                // packs into the 32-bit ToArgb() value 0xFFF0F8FF (alpha, red, green, blue from
                // the high byte down).
                case "AliceBlue":
                    return System.Drawing.Color.FromArgb(240, 248, 255);
                case "AntiqueWhite":
                    return System.Drawing.Color.FromArgb(250, 235, 215);
                // "Aqua" and "Cyan" below share the channels (0, 255, 255), so either name yields
                // an equal ToArgb() value; the table holds two names for one color.
                case "Aqua":
                    return System.Drawing.Color.FromArgb(0, 255, 255);
                case "Aquamarine":
                    return System.Drawing.Color.FromArgb(127, 255, 212);
                case "Azure":
                    return System.Drawing.Color.FromArgb(240, 255, 255);
                case "Beige":
                    return System.Drawing.Color.FromArgb(245, 245, 220);
                case "Bisque":
                    return System.Drawing.Color.FromArgb(255, 228, 196);
                // This explicit "Black" case returns the same value as the fallback after the
                // switch, so removing it would not change any result, but it keeps the name listed
                // with the others.
                case "Black":
                    return System.Drawing.Color.FromArgb(0, 0, 0);
                case "BlanchedAlmond":
                    return System.Drawing.Color.FromArgb(255, 235, 205);
                case "Blue":
                    return System.Drawing.Color.FromArgb(0, 0, 255);
                case "BlueViolet":
                    return System.Drawing.Color.FromArgb(138, 43, 226);
                case "Brown":
                    return System.Drawing.Color.FromArgb(165, 42, 42);
                case "BurlyWood":
                    return System.Drawing.Color.FromArgb(222, 184, 135);
                case "CadetBlue":
                    return System.Drawing.Color.FromArgb(95, 158, 160);
                case "Chartreuse":
                    return System.Drawing.Color.FromArgb(127, 255, 0);
                case "Chocolate":
                    return System.Drawing.Color.FromArgb(210, 105, 30);
                case "Coral":
                    return System.Drawing.Color.FromArgb(255, 127, 80);
                case "CornflowerBlue":
                    return System.Drawing.Color.FromArgb(100, 149, 237);
                case "Cornsilk":
                    return System.Drawing.Color.FromArgb(255, 248, 220);
                case "Crimson":
                    return System.Drawing.Color.FromArgb(220, 20, 60);
                // Same channels as "Aqua" above; editing one without the other makes the two names
                // diverge.
                case "Cyan":
                    return System.Drawing.Color.FromArgb(0, 255, 255);
                // "Navy" (0, 0, 128), "DarkBlue" (0, 0, 139), "MediumBlue" (0, 0, 205) and "Blue"
                // (0, 0, 255) differ only in the blue channel.
                case "DarkBlue":
                    return System.Drawing.Color.FromArgb(0, 0, 139);
                case "DarkCyan":
                    return System.Drawing.Color.FromArgb(0, 139, 139);
                case "DarkGoldenrod":
                    return System.Drawing.Color.FromArgb(184, 134, 11);
                // "DarkGray" (169 on each channel) is lighter than "Gray" (128 on each), so the
                // Dark prefix does not always mean lower values in this table; trust the channels
                // here, not the name.
                case "DarkGray":
                    return System.Drawing.Color.FromArgb(169, 169, 169);
                case "DarkGreen":
                    return System.Drawing.Color.FromArgb(0, 100, 0);
                case "DarkKhaki":
                    return System.Drawing.Color.FromArgb(189, 183, 107);
                case "DarkMagenta":
                    return System.Drawing.Color.FromArgb(139, 0, 139);
                case "DarkOliveGreen":
                    return System.Drawing.Color.FromArgb(85, 107, 47);
                case "DarkOrange":
                    return System.Drawing.Color.FromArgb(255, 140, 0);
                case "DarkOrchid":
                    return System.Drawing.Color.FromArgb(153, 50, 204);
                case "DarkRed":
                    return System.Drawing.Color.FromArgb(139, 0, 0);
                case "DarkSalmon":
                    return System.Drawing.Color.FromArgb(233, 150, 122);
                case "DarkSeaGreen":
                    return System.Drawing.Color.FromArgb(143, 188, 139);
                case "DarkSlateBlue":
                    return System.Drawing.Color.FromArgb(72, 61, 139);
                case "DarkSlateGray":
                    return System.Drawing.Color.FromArgb(47, 79, 79);
                case "DarkTurquoise":
                    return System.Drawing.Color.FromArgb(0, 206, 209);
                case "DarkViolet":
                    return System.Drawing.Color.FromArgb(148, 0, 211);
                case "DeepPink":
                    return System.Drawing.Color.FromArgb(255, 20, 147);
                case "DeepSkyBlue":
                    return System.Drawing.Color.FromArgb(0, 191, 255);
                case "DimGray":
                    return System.Drawing.Color.FromArgb(105, 105, 105);
                case "DodgerBlue":
                    return System.Drawing.Color.FromArgb(30, 144, 255);
                case "Firebrick":
                    return System.Drawing.Color.FromArgb(178, 34, 34);
                case "FloralWhite":
                    return System.Drawing.Color.FromArgb(255, 250, 240);
                case "ForestGreen":
                    return System.Drawing.Color.FromArgb(34, 139, 34);
                // "Fuchsia" and "Magenta" further down both return (255, 0, 255).
                case "Fuchsia":
                    return System.Drawing.Color.FromArgb(255, 0, 255);
                case "Gainsboro":
                    return System.Drawing.Color.FromArgb(220, 220, 220);
                case "GhostWhite":
                    return System.Drawing.Color.FromArgb(248, 248, 255);
                case "Gold":
                    return System.Drawing.Color.FromArgb(255, 215, 0);
                case "Goldenrod":
                    return System.Drawing.Color.FromArgb(218, 165, 32);
                // Gray uses 128 on all three channels; DimGray is 105, DarkGray 169, Silver 192,
                // LightGray 211 and Gainsboro 220, so those grays run in that order from darkest
                // to lightest.
                case "Gray":
                    return System.Drawing.Color.FromArgb(128, 128, 128);
                // "Green" is half intensity (0, 128, 0); the full-intensity green (0, 255, 0) is
                // returned under "Lime" instead.
                case "Green":
                    return System.Drawing.Color.FromArgb(0, 128, 0);
                case "GreenYellow":
                    return System.Drawing.Color.FromArgb(173, 255, 47);
                case "Honeydew":
                    return System.Drawing.Color.FromArgb(240, 255, 240);
                case "HotPink":
                    return System.Drawing.Color.FromArgb(255, 105, 180);
                case "IndianRed":
                    return System.Drawing.Color.FromArgb(205, 92, 92);
                case "Indigo":
                    return System.Drawing.Color.FromArgb(75, 0, 130);
                case "Ivory":
                    return System.Drawing.Color.FromArgb(255, 255, 240);
                case "Khaki":
                    return System.Drawing.Color.FromArgb(240, 230, 140);
                case "Lavender":
                    return System.Drawing.Color.FromArgb(230, 230, 250);
                case "LavenderBlush":
                    return System.Drawing.Color.FromArgb(255, 240, 245);
                case "LawnGreen":
                    return System.Drawing.Color.FromArgb(124, 252, 0);
                case "LemonChiffon":
                    return System.Drawing.Color.FromArgb(255, 250, 205);
                // Lime is the only entry where green is 255 and red and blue are both 0;
                // Chartreuse (127, 255, 0) and SpringGreen (0, 255, 127) are the nearest
                // neighbors.
                case "Lime":
                    return System.Drawing.Color.FromArgb(0, 255, 0);
                case "LimeGreen":
                    return System.Drawing.Color.FromArgb(50, 205, 50);
                // The labels are not strictly alphabetical ("Linen" comes before the "Light"
                // names). Order has no effect on the result, since every label is a distinct
                // constant, but it matters when scanning for an existing name before adding one.
                case "Linen":
                    return System.Drawing.Color.FromArgb(250, 240, 230);
                case "LightBlue":
                    return System.Drawing.Color.FromArgb(173, 216, 230);
                case "LightCoral":
                    return System.Drawing.Color.FromArgb(240, 128, 128);
                case "LightCyan":
                    return System.Drawing.Color.FromArgb(224, 255, 255);
                case "LightGoldenrodYellow":
                    return System.Drawing.Color.FromArgb(250, 250, 210);
                case "LightGray":
                    return System.Drawing.Color.FromArgb(211, 211, 211);
                case "LightGreen":
                    return System.Drawing.Color.FromArgb(144, 238, 144);
                case "LightPink":
                    return System.Drawing.Color.FromArgb(255, 182, 193);
                case "LightSalmon":
                    return System.Drawing.Color.FromArgb(255, 160, 122);
                case "LightSeaGreen":
                    return System.Drawing.Color.FromArgb(32, 178, 170);
                case "LightSkyBlue":
                    return System.Drawing.Color.FromArgb(135, 206, 250);
                case "LightSlateGray":
                    return System.Drawing.Color.FromArgb(119, 136, 153);
                case "LightSteelBlue":
                    return System.Drawing.Color.FromArgb(176, 196, 222);
                case "LightYellow":
                    return System.Drawing.Color.FromArgb(255, 255, 224);
                // Same channels as "Fuchsia" above; both names give (255, 0, 255).
                case "Magenta":
                    return System.Drawing.Color.FromArgb(255, 0, 255);
                case "Maroon":
                    return System.Drawing.Color.FromArgb(128, 0, 0);
                case "MediumAquamarine":
                    return System.Drawing.Color.FromArgb(102, 205, 170);
                case "MediumBlue":
                    return System.Drawing.Color.FromArgb(0, 0, 205);
                case "MediumOrchid":
                    return System.Drawing.Color.FromArgb(186, 85, 211);
                case "MediumPurple":
                    return System.Drawing.Color.FromArgb(147, 112, 219);
                case "MediumSeaGreen":
                    return System.Drawing.Color.FromArgb(60, 179, 113);
                case "MediumSlateBlue":
                    return System.Drawing.Color.FromArgb(123, 104, 238);
                case "MediumSpringGreen":
                    return System.Drawing.Color.FromArgb(0, 250, 154);
                case "MediumTurquoise":
                    return System.Drawing.Color.FromArgb(72, 209, 204);
                case "MediumVioletRed":
                    return System.Drawing.Color.FromArgb(199, 21, 133);
                case "MidnightBlue":
                    return System.Drawing.Color.FromArgb(25, 25, 112);
                case "MintCream":
                    return System.Drawing.Color.FromArgb(245, 255, 250);
                case "MistyRose":
                    return System.Drawing.Color.FromArgb(255, 228, 225);
                case "Moccasin":
                    return System.Drawing.Color.FromArgb(255, 228, 181);
                case "NavajoWhite":
                    return System.Drawing.Color.FromArgb(255, 222, 173);
                case "Navy":
                    return System.Drawing.Color.FromArgb(0, 0, 128);
                case "OldLace":
                    return System.Drawing.Color.FromArgb(253, 245, 230);
                case "Olive":
                    return System.Drawing.Color.FromArgb(128, 128, 0);
                case "OliveDrab":
                    return System.Drawing.Color.FromArgb(107, 142, 35);
                // "Orange" (255, 165, 0), "DarkOrange" (255, 140, 0) and "OrangeRed" (255, 69, 0)
                // keep red at 255 and lower only green as the color moves toward red.
                case "Orange":
                    return System.Drawing.Color.FromArgb(255, 165, 0);
                case "OrangeRed":
                    return System.Drawing.Color.FromArgb(255, 69, 0);
                case "Orchid":
                    return System.Drawing.Color.FromArgb(218, 112, 214);
                case "PaleGoldenrod":
                    return System.Drawing.Color.FromArgb(238, 232, 170);
                case "PaleGreen":
                    return System.Drawing.Color.FromArgb(152, 251, 152);
                case "PaleTurquoise":
                    return System.Drawing.Color.FromArgb(175, 238, 238);
                case "PaleVioletRed":
                    return System.Drawing.Color.FromArgb(219, 112, 147);
                case "PapayaWhip":
                    return System.Drawing.Color.FromArgb(255, 239, 213);
                case "PeachPuff":
                    return System.Drawing.Color.FromArgb(255, 218, 185);
                case "Peru":
                    return System.Drawing.Color.FromArgb(205, 133, 63);
                case "Pink":
                    return System.Drawing.Color.FromArgb(255, 192, 203);
                case "Plum":
                    return System.Drawing.Color.FromArgb(221, 160, 221);
                case "PowderBlue":
                    return System.Drawing.Color.FromArgb(176, 224, 230);
                case "Purple":
                    return System.Drawing.Color.FromArgb(128, 0, 128);
                // "Red" is (255, 0, 0); with alpha 255 its ToArgb() is 0xFFFF0000.
                case "Red":
                    return System.Drawing.Color.FromArgb(255, 0, 0);
                case "RosyBrown":
                    return System.Drawing.Color.FromArgb(188, 143, 143);
                case "RoyalBlue":
                    return System.Drawing.Color.FromArgb(65, 105, 225);
                case "SaddleBrown":
                    return System.Drawing.Color.FromArgb(139, 69, 19);
                case "Salmon":
                    return System.Drawing.Color.FromArgb(250, 128, 114);
                case "SandyBrown":
                    return System.Drawing.Color.FromArgb(244, 164, 96);
                case "SeaGreen":
                    return System.Drawing.Color.FromArgb(46, 139, 87);
                case "SeaShell":
                    return System.Drawing.Color.FromArgb(255, 245, 238);
                case "Sienna":
                    return System.Drawing.Color.FromArgb(160, 82, 45);
                case "Silver":
                    return System.Drawing.Color.FromArgb(192, 192, 192);
                case "SkyBlue":
                    return System.Drawing.Color.FromArgb(135, 206, 235);
                case "SlateBlue":
                    return System.Drawing.Color.FromArgb(106, 90, 205);
                case "SlateGray":
                    return System.Drawing.Color.FromArgb(112, 128, 144);
                case "Snow":
                    return System.Drawing.Color.FromArgb(255, 250, 250);
                case "SpringGreen":
                    return System.Drawing.Color.FromArgb(0, 255, 127);
                case "SteelBlue":
                    return System.Drawing.Color.FromArgb(70, 130, 180);
                case "Tan":
                    return System.Drawing.Color.FromArgb(210, 180, 140);
                case "Teal":
                    return System.Drawing.Color.FromArgb(0, 128, 128);
                case "Thistle":
                    return System.Drawing.Color.FromArgb(216, 191, 216);
                case "Tomato":
                    return System.Drawing.Color.FromArgb(255, 99, 71);
                case "Turquoise":
                    return System.Drawing.Color.FromArgb(64, 224, 208);
                case "Violet":
                    return System.Drawing.Color.FromArgb(238, 130, 238);
                case "Wheat":
                    return System.Drawing.Color.FromArgb(245, 222, 179);
                // "White" is the only entry with all three channels at 255; Snow (255, 250, 250)
                // and Ivory (255, 255, 240) come close but differ.
                case "White":
                    return System.Drawing.Color.FromArgb(255, 255, 255);
                case "WhiteSmoke":
                    return System.Drawing.Color.FromArgb(245, 245, 245);
                case "Yellow":
                    return System.Drawing.Color.FromArgb(255, 255, 0);
                // "YellowGreen" is the last label; any name that matches none of the cases above,
                // "Transparent" among them, continues past the switch.
                case "YellowGreen":
                    return System.Drawing.Color.FromArgb(154, 205, 50);
            }
            // Fallback for every unmatched input: opaque black, (0, 0, 0) with alpha 255, ToArgb()
            // 0xFF000000. Because the result is black rather than an exception or a transparent
            // color, a misspelled name silently renders as black.
            return System.Drawing.Color.FromArgb(0, 0, 0);
        }
    }
}
