using System;

namespace GalnoRas.Watermark.Watermarks
{
    /// <summary>
    /// Represents an ARGB (alpha, red, green, blue) color. Can be initialized with ARGB, or with A, R, G, and B values.
    /// </summary>    
    public struct Color
    {
        /// <summary>
        /// Holds the packed AARRGGBB value, widened from a signed 32-bit int. Colours with alpha
        /// 128 or more therefore hold a negative number. Every construction path produces this same
        /// sign-extended form, which keeps ==, Equals and GetHashCode consistent between presets,
        /// FromArgb(int) and colours built from components.
        /// </summary>
        private readonly long value;
        /// <summary>
        /// False only for default(Color), which is what Empty returns. Every other Color goes
        /// through the private constructor, which sets it. This flag is the only thing that
        /// separates Empty from a known colour whose value is also zero.
        /// </summary>
        private readonly bool isKnown;
        /// <summary>
        /// The only path that marks a Color as known. It stores whatever it receives without
        /// checking, so callers must pass a value already in signed 32-bit form.
        /// </summary>
        private Color(long argb)
        {
            value = argb;
            isKnown = true;
        }

        /// <summary>
        /// Packs the channels as AARRGGBB. Each channel is masked to 8 bits first so it cannot
        /// spill into its neighbour. The shifts are done in int arithmetic, so an alpha of 128 or
        /// above gives a negative int that then sign-extends to long, the same form the (int)-cast
        /// presets produce. Example: (255, 255, 128, 0) gives 0xFFFF8000, which is -32768.
        /// </summary>
        private static long ToArgb(int alpha, int red, int green, int blue)
        {
            return (alpha & 0xFF) << 24 | (red & 0xFF) << 16 | (green & 0xFF) << 8 | blue & 0xFF;
        }

        /// <summary>
        /// Gets Empty color.
        /// </summary>
        public static Color Empty
        {
            get
            {
                // The zero-initialised struct, with value 0 and isKnown false. All four channels
                // read as 0, yet it is not equal to FromArgb(0), because == also compares IsEmpty.
                return default(Color);
            }
        }

        /// <summary>
        /// Gets Transparent color.
        /// </summary>
        public static Color Transparent
        {
            get
            {
                // Each preset getter builds a new known Color on every access from the
                // SelneNo colour of the same name. The (int) cast puts the value in signed
                // 32-bit form, so a preset compares equal to the same ARGB built with FromArgb.
                // Transparent is therefore a known colour and not Empty.
                return new Color((int)SelneNo.Color.Transparent.ToArgb());
            }
        }

        /// <summary>
        /// Gets AliceBlue color.
        /// </summary>
        public static Color AliceBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.AliceBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets AntiqueWhite color.
        /// </summary>
        public static Color AntiqueWhite
        {
            get
            {
                return new Color((int)SelneNo.Color.AntiqueWhite.ToArgb());
            }
        }

        /// <summary>
        /// Gets Aqua color.
        /// </summary>
        public static Color Aqua
        {
            get
            {
                return new Color((int)SelneNo.Color.Aqua.ToArgb());
            }
        }

        /// <summary>
        /// Gets Aquamarine color.
        /// </summary>
        public static Color Aquamarine
        {
            get
            {
                return new Color((int)SelneNo.Color.Aquamarine.ToArgb());
            }
        }

        /// <summary>
        /// Gets Azure color.
        /// </summary>
        public static Color Azure
        {
            get
            {
                return new Color((int)SelneNo.Color.Azure.ToArgb());
            }
        }

        /// <summary>
        /// Gets Beige color.
        /// </summary>
        public static Color Beige
        {
            get
            {
                return new Color((int)SelneNo.Color.Beige.ToArgb());
            }
        }

        /// <summary>
        /// Gets Bisque color.
        /// </summary>
        public static Color Bisque
        {
            get
            {
                return new Color((int)SelneNo.Color.Bisque.ToArgb());
            }
        }

        /// <summary>
        /// Gets Black color.
        /// </summary>
        public static Color Black
        {
            get
            {
                return new Color((int)SelneNo.Color.Black.ToArgb());
            }
        }

        /// <summary>
        /// Gets BlanchedAlmond color.
        /// </summary>
        public static Color BlanchedAlmond
        {
            get
            {
                return new Color((int)SelneNo.Color.BlanchedAlmond.ToArgb());
            }
        }

        /// <summary>
        /// Gets Blue color.
        /// </summary>
        public static Color Blue
        {
            get
            {
                return new Color((int)SelneNo.Color.Blue.ToArgb());
            }
        }

        /// <summary>
        /// Gets BlueViolet color.
        /// </summary>
        public static Color BlueViolet
        {
            get
            {
                return new Color((int)SelneNo.Color.BlueViolet.ToArgb());
            }
        }

        /// <summary>
        /// Gets Brown color.
        /// </summary>
        public static Color Brown
        {
            get
            {
                return new Color((int)SelneNo.Color.Brown.ToArgb());
            }
        }

        /// <summary>
        /// Gets BurlyWood color.
        /// </summary>
        public static Color BurlyWood
        {
            get
            {
                return new Color((int)SelneNo.Color.BurlyWood.ToArgb());
            }
        }

        /// <summary>
        /// Gets CadetBlue color.
        /// </summary>
        public static Color CadetBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.CadetBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets Chartreuse color.
        /// </summary>
        public static Color Chartreuse
        {
            get
            {
                return new Color((int)SelneNo.Color.Chartreuse.ToArgb());
            }
        }

        /// <summary>
        /// Gets Chocolate color.
        /// </summary>
        public static Color Chocolate
        {
            get
            {
                return new Color((int)SelneNo.Color.Chocolate.ToArgb());
            }
        }

        /// <summary>
        /// Gets Coral color.
        /// </summary>
        public static Color Coral
        {
            get
            {
                return new Color((int)SelneNo.Color.Coral.ToArgb());
            }
        }

        /// <summary>
        /// Gets CornflowerBlue color.
        /// </summary>
        public static Color CornflowerBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.CornflowerBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets Cornsilk color.
        /// </summary>
        public static Color Cornsilk
        {
            get
            {
                return new Color((int)SelneNo.Color.Cornsilk.ToArgb());
            }
        }

        /// <summary>
        /// Gets Crimson color.
        /// </summary>
        public static Color Crimson
        {
            get
            {
                return new Color((int)SelneNo.Color.Crimson.ToArgb());
            }
        }

        /// <summary>
        /// Gets Cyan color.
        /// </summary>
        public static Color Cyan
        {
            get
            {
                return new Color((int)SelneNo.Color.Cyan.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkBlue color.
        /// </summary>
        public static Color DarkBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkCyan color.
        /// </summary>
        public static Color DarkCyan
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkCyan.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkGoldenrod color.
        /// </summary>
        public static Color DarkGoldenrod
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkGoldenrod.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkGray color.
        /// </summary>
        public static Color DarkGray
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkGreen color.
        /// </summary>
        public static Color DarkGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkKhaki color.
        /// </summary>
        public static Color DarkKhaki
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkKhaki.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkMagenta color.
        /// </summary>
        public static Color DarkMagenta
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkMagenta.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkOliveGreen color.
        /// </summary>
        public static Color DarkOliveGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkOliveGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkOrange color.
        /// </summary>
        public static Color DarkOrange
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkOrange.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkOrchid color.
        /// </summary>
        public static Color DarkOrchid
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkOrchid.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkRed color.
        /// </summary>
        public static Color DarkRed
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkRed.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkSalmon color.
        /// </summary>
        public static Color DarkSalmon
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkSalmon.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkSeaGreen color.
        /// </summary>
        public static Color DarkSeaGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkSeaGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkSlateBlue color.
        /// </summary>
        public static Color DarkSlateBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkSlateBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkSlateGray color.
        /// </summary>
        public static Color DarkSlateGray
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkSlateGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkTurquoise color.
        /// </summary>
        public static Color DarkTurquoise
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkTurquoise.ToArgb());
            }
        }

        /// <summary>
        /// Gets DarkViolet color.
        /// </summary>
        public static Color DarkViolet
        {
            get
            {
                return new Color((int)SelneNo.Color.DarkViolet.ToArgb());
            }
        }

        /// <summary>
        /// Gets DeepPink color.
        /// </summary>
        public static Color DeepPink
        {
            get
            {
                return new Color((int)SelneNo.Color.DeepPink.ToArgb());
            }
        }

        /// <summary>
        /// Gets DeepSkyBlue color.
        /// </summary>
        public static Color DeepSkyBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.DeepSkyBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets DimGray color.
        /// </summary>
        public static Color DimGray
        {
            get
            {
                return new Color((int)SelneNo.Color.DimGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets DodgerBlue color.
        /// </summary>
        public static Color DodgerBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.DodgerBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets Firebrick color.
        /// </summary>
        public static Color Firebrick
        {
            get
            {
                return new Color((int)SelneNo.Color.Firebrick.ToArgb());
            }
        }

        /// <summary>
        /// Gets FloralWhite color.
        /// </summary>
        public static Color FloralWhite
        {
            get
            {
                return new Color((int)SelneNo.Color.FloralWhite.ToArgb());
            }
        }

        /// <summary>
        /// Gets ForestGreen color.
        /// </summary>
        public static Color ForestGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.ForestGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets Fuchsia color.
        /// </summary>
        public static Color Fuchsia
        {
            get
            {
                return new Color((int)SelneNo.Color.Fuchsia.ToArgb());
            }
        }

        /// <summary>
        /// Gets Gainsboro color.
        /// </summary>
        public static Color Gainsboro
        {
            get
            {
                return new Color((int)SelneNo.Color.Gainsboro.ToArgb());
            }
        }

        /// <summary>
        /// Gets GhostWhite color.
        /// </summary>
        public static Color GhostWhite
        {
            get
            {
                return new Color((int)SelneNo.Color.GhostWhite.ToArgb());
            }
        }

        /// <summary>
        /// Gets Gold color.
        /// </summary>
        public static Color Gold
        {
            get
            {
                return new Color((int)SelneNo.Color.Gold.ToArgb());
            }
        }

        /// <summary>
        /// Gets Goldenrod color.
        /// </summary>
        public static Color Goldenrod
        {
            get
            {
                return new Color((int)SelneNo.Color.Goldenrod.ToArgb());
            }
        }

        /// <summary>
        /// Gets Gray color.
        /// </summary>
        public static Color Gray
        {
            get
            {
                return new Color((int)SelneNo.Color.Gray.ToArgb());
            }
        }

        /// <summary>
        /// Gets Green color.
        /// </summary>
        public static Color Green
        {
            get
            {
                return new Color((int)SelneNo.Color.Green.ToArgb());
            }
        }

        /// <summary>
        /// Gets GreenYellow color.
        /// </summary>
        public static Color GreenYellow
        {
            get
            {
                return new Color((int)SelneNo.Color.GreenYellow.ToArgb());
            }
        }

        /// <summary>
        /// Gets Honeydew color.
        /// </summary>
        public static Color Honeydew
        {
            get
            {
                return new Color((int)SelneNo.Color.Honeydew.ToArgb());
            }
        }

        /// <summary>
        /// Gets HotPink color.
        /// </summary>
        public static Color HotPink
        {
            get
            {
                return new Color((int)SelneNo.Color.HotPink.ToArgb());
            }
        }

        /// <summary>
        /// Gets IndianRed color.
        /// </summary>
        public static Color IndianRed
        {
            get
            {
                return new Color((int)SelneNo.Color.IndianRed.ToArgb());
            }
        }

        /// <summary>
        /// Gets Indigo color.
        /// </summary>
        public static Color Indigo
        {
            get
            {
                return new Color((int)SelneNo.Color.Indigo.ToArgb());
            }
        }

        /// <summary>
        /// Gets Ivory color.
        /// </summary>
        public static Color Ivory
        {
            get
            {
                return new Color((int)SelneNo.Color.Ivory.ToArgb());
            }
        }

        /// <summary>
        /// Gets Khaki color.
        /// </summary>
        public static Color Khaki
        {
            get
            {
                return new Color((int)SelneNo.Color.Khaki.ToArgb());
            }
        }

        /// <summary>
        /// Gets Lavender color.
        /// </summary>
        public static Color Lavender
        {
            get
            {
                return new Color((int)SelneNo.Color.Lavender.ToArgb());
            }
        }

        /// <summary>
        /// Gets LavenderBlush color.
        /// </summary>
        public static Color LavenderBlush
        {
            get
            {
                return new Color((int)SelneNo.Color.LavenderBlush.ToArgb());
            }
        }

        /// <summary>
        /// Gets LawnGreen color.
        /// </summary>
        public static Color LawnGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.LawnGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets LemonChiffon color.
        /// </summary>
        public static Color LemonChiffon
        {
            get
            {
                return new Color((int)SelneNo.Color.LemonChiffon.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightBlue color.
        /// </summary>
        public static Color LightBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.LightBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightCoral color.
        /// </summary>
        public static Color LightCoral
        {
            get
            {
                return new Color((int)SelneNo.Color.LightCoral.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightCyan color.
        /// </summary>
        public static Color LightCyan
        {
            get
            {
                return new Color((int)SelneNo.Color.LightCyan.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightGoldenrodYellow color.
        /// </summary>
        public static Color LightGoldenrodYellow
        {
            get
            {
                return new Color((int)SelneNo.Color.LightGoldenrodYellow.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightGray color.
        /// </summary>
        public static Color LightGray
        {
            get
            {
                return new Color((int)SelneNo.Color.LightGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightGreen color.
        /// </summary>
        public static Color LightGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.LightGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightPink color.
        /// </summary>
        public static Color LightPink
        {
            get
            {
                return new Color((int)SelneNo.Color.LightPink.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightSalmon color.
        /// </summary>
        public static Color LightSalmon
        {
            get
            {
                return new Color((int)SelneNo.Color.LightSalmon.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightSeaGreen color.
        /// </summary>
        public static Color LightSeaGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.LightSeaGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightSkyBlue color.
        /// </summary>
        public static Color LightSkyBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.LightSkyBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightSlateGray color.
        /// </summary>
        public static Color LightSlateGray
        {
            get
            {
                return new Color((int)SelneNo.Color.LightSlateGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightSteelBlue color.
        /// </summary>
        public static Color LightSteelBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.LightSteelBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets LightYellow color.
        /// </summary>
        public static Color LightYellow
        {
            get
            {
                return new Color((int)SelneNo.Color.LightYellow.ToArgb());
            }
        }

        /// <summary>
        /// Gets Lime color.
        /// </summary>
        public static Color Lime
        {
            get
            {
                return new Color((int)SelneNo.Color.Lime.ToArgb());
            }
        }

        /// <summary>
        /// Gets LimeGreen color.
        /// </summary>
        public static Color LimeGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.LimeGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets Linen color.
        /// </summary>
        public static Color Linen
        {
            get
            {
                return new Color((int)SelneNo.Color.Linen.ToArgb());
            }
        }

        /// <summary>
        /// Gets Magenta color.
        /// </summary>
        public static Color Magenta
        {
            get
            {
                return new Color((int)SelneNo.Color.Magenta.ToArgb());
            }
        }

        /// <summary>
        /// Gets Maroon color.
        /// </summary>
        public static Color Maroon
        {
            get
            {
                return new Color((int)SelneNo.Color.Maroon.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumAquamarine color.
        /// </summary>
        public static Color MediumAquamarine
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumAquamarine.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumBlue color.
        /// </summary>
        public static Color MediumBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumOrchid color.
        /// </summary>
        public static Color MediumOrchid
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumOrchid.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumPurple color.
        /// </summary>
        public static Color MediumPurple
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumPurple.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumSeaGreen color.
        /// </summary>
        public static Color MediumSeaGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumSeaGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumSlateBlue color.
        /// </summary>
        public static Color MediumSlateBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumSlateBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumSpringGreen color.
        /// </summary>
        public static Color MediumSpringGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumSpringGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumTurquoise color.
        /// </summary>
        public static Color MediumTurquoise
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumTurquoise.ToArgb());
            }
        }

        /// <summary>
        /// Gets MediumVioletRed color.
        /// </summary>
        public static Color MediumVioletRed
        {
            get
            {
                return new Color((int)SelneNo.Color.MediumVioletRed.ToArgb());
            }
        }

        /// <summary>
        /// Gets MidnightBlue color.
        /// </summary>
        public static Color MidnightBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.MidnightBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets MintCream color.
        /// </summary>
        public static Color MintCream
        {
            get
            {
                return new Color((int)SelneNo.Color.MintCream.ToArgb());
            }
        }

        /// <summary>
        /// Gets MistyRose color.
        /// </summary>
        public static Color MistyRose
        {
            get
            {
                return new Color((int)SelneNo.Color.MistyRose.ToArgb());
            }
        }

        /// <summary>
        /// Gets Moccasin color.
        /// </summary>
        public static Color Moccasin
        {
            get
            {
                return new Color((int)SelneNo.Color.Moccasin.ToArgb());
            }
        }

        /// <summary>
        /// Gets NavajoWhite color.
        /// </summary>
        public static Color NavajoWhite
        {
            get
            {
                return new Color((int)SelneNo.Color.NavajoWhite.ToArgb());
            }
        }

        /// <summary>
        /// Gets Navy color.
        /// </summary>
        public static Color Navy
        {
            get
            {
                return new Color((int)SelneNo.Color.Navy.ToArgb());
            }
        }

        /// <summary>
        /// Gets OldLace color.
        /// </summary>
        public static Color OldLace
        {
            get
            {
                return new Color((int)SelneNo.Color.OldLace.ToArgb());
            }
        }

        /// <summary>
        /// Gets Olive color.
        /// </summary>
        public static Color Olive
        {
            get
            {
                return new Color((int)SelneNo.Color.Olive.ToArgb());
            }
        }

        /// <summary>
        /// Gets OliveDrab color.
        /// </summary>
        public static Color OliveDrab
        {
            get
            {
                return new Color((int)SelneNo.Color.OliveDrab.ToArgb());
            }
        }

        /// <summary>
        /// Gets Orange color.
        /// </summary>
        public static Color Orange
        {
            get
            {
                return new Color((int)SelneNo.Color.Orange.ToArgb());
            }
        }

        /// <summary>
        /// Gets OrangeRed color.
        /// </summary>
        public static Color OrangeRed
        {
            get
            {
                return new Color((int)SelneNo.Color.OrangeRed.ToArgb());
            }
        }

        /// <summary>
        /// Gets Orchid color.
        /// </summary>
        public static Color Orchid
        {
            get
            {
                return new Color((int)SelneNo.Color.Orchid.ToArgb());
            }
        }

        /// <summary>
        /// Gets PaleGoldenrod color.
        /// </summary>
        public static Color PaleGoldenrod
        {
            get
            {
                return new Color((int)SelneNo.Color.PaleGoldenrod.ToArgb());
            }
        }

        /// <summary>
        /// Gets PaleGreen color.
        /// </summary>
        public static Color PaleGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.PaleGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets PaleTurquoise color.
        /// </summary>
        public static Color PaleTurquoise
        {
            get
            {
                return new Color((int)SelneNo.Color.PaleTurquoise.ToArgb());
            }
        }

        /// <summary>
        /// Gets PaleVioletRed color.
        /// </summary>
        public static Color PaleVioletRed
        {
            get
            {
                return new Color((int)SelneNo.Color.PaleVioletRed.ToArgb());
            }
        }

        /// <summary>
        /// Gets PapayaWhip color.
        /// </summary>
        public static Color PapayaWhip
        {
            get
            {
                return new Color((int)SelneNo.Color.PapayaWhip.ToArgb());
            }
        }

        /// <summary>
        /// Gets PeachPuff color.
        /// </summary>
        public static Color PeachPuff
        {
            get
            {
                return new Color((int)SelneNo.Color.PeachPuff.ToArgb());
            }
        }

        /// <summary>
        /// Gets Peru color.
        /// </summary>
        public static Color Peru
        {
            get
            {
                return new Color((int)SelneNo.Color.Peru.ToArgb());
            }
        }

        /// <summary>
        /// Gets Pink color.
        /// </summary>
        public static Color Pink
        {
            get
            {
                return new Color((int)SelneNo.Color.Pink.ToArgb());
            }
        }

        /// <summary>
        /// Gets Plum color.
        /// </summary>
        public static Color Plum
        {
            get
            {
                return new Color((int)SelneNo.Color.Plum.ToArgb());
            }
        }

        /// <summary>
        /// Gets PowderBlue color.
        /// </summary>
        public static Color PowderBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.PowderBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets Purple color.
        /// </summary>
        public static Color Purple
        {
            get
            {
                return new Color((int)SelneNo.Color.Purple.ToArgb());
            }
        }

        /// <summary>
        /// Gets Red color.
        /// </summary>
        public static Color Red
        {
            get
            {
                return new Color((int)SelneNo.Color.Red.ToArgb());
            }
        }

        /// <summary>
        /// Gets RosyBrown color.
        /// </summary>
        public static Color RosyBrown
        {
            get
            {
                return new Color((int)SelneNo.Color.RosyBrown.ToArgb());
            }
        }

        /// <summary>
        /// Gets RoyalBlue color.
        /// </summary>
        public static Color RoyalBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.RoyalBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets SaddleBrown color.
        /// </summary>
        public static Color SaddleBrown
        {
            get
            {
                return new Color((int)SelneNo.Color.SaddleBrown.ToArgb());
            }
        }

        /// <summary>
        /// Gets Salmon color.
        /// </summary>
        public static Color Salmon
        {
            get
            {
                return new Color((int)SelneNo.Color.Salmon.ToArgb());
            }
        }

        /// <summary>
        /// Gets SandyBrown color.
        /// </summary>
        public static Color SandyBrown
        {
            get
            {
                return new Color((int)SelneNo.Color.SandyBrown.ToArgb());
            }
        }

        /// <summary>
        /// Gets SeaGreen color.
        /// </summary>
        public static Color SeaGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.SeaGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets SeaShell color.
        /// </summary>
        public static Color SeaShell
        {
            get 
            { 
                return new Color((int)SelneNo.Color.SeaShell.ToArgb());
            }
        }

        /// <summary>
        /// Gets Sienna color.
        /// </summary>
        public static Color Sienna
        {
            get
            {
                return new Color((int)SelneNo.Color.Sienna.ToArgb());
            }
        }

        /// <summary>
        /// Gets Silver color.
        /// </summary>
        public static Color Silver
        {
            get
            {
                return new Color((int)SelneNo.Color.Silver.ToArgb());
            }
        }

        /// <summary>
        /// Gets SkyBlue color.
        /// </summary>
        public static Color SkyBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.SkyBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets SlateBlue color.
        /// </summary>
        public static Color SlateBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.SlateBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets SlateGray color.
        /// </summary>
        public static Color SlateGray
        {
            get
            {
                return new Color((int)SelneNo.Color.SlateGray.ToArgb());
            }
        }

        /// <summary>
        /// Gets Snow color.
        /// </summary>
        public static Color Snow
        {
            get
            {
                return new Color((int)SelneNo.Color.Snow.ToArgb());
            }
        }

        /// <summary>
        /// Gets SpringGreen color.
        /// </summary>
        public static Color SpringGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.SpringGreen.ToArgb());
            }
        }

        /// <summary>
        /// Gets SteelBlue color.
        /// </summary>
        public static Color SteelBlue
        {
            get
            {
                return new Color((int)SelneNo.Color.SteelBlue.ToArgb());
            }
        }

        /// <summary>
        /// Gets Tan color.
        /// </summary>
        public static Color Tan
        {
            get
            {
                return new Color((int)SelneNo.Color.Tan.ToArgb());
            }
        }

        /// <summary>
        /// Gets Teal color.
        /// </summary>
        public static Color Teal
        {
            get
            {
                return new Color((int)SelneNo.Color.Teal.ToArgb());
            }
        }

        /// <summary>
        /// Gets Thistle color.
        /// </summary>
        public static Color Thistle
        {
            get
            {
                return new Color((int)SelneNo.Color.Thistle.ToArgb());
            }
        }

        /// <summary>
        /// Gets Tomato color.
        /// </summary>
        public static Color Tomato
        {
            get
            {
                return new Color((int)SelneNo.Color.Tomato.ToArgb());
            }
        }

        /// <summary>
        /// Gets Turquoise color.
        /// </summary>
        public static Color Turquoise
        {
            get
            {
                return new Color((int)SelneNo.Color.Turquoise.ToArgb());
            }
        }

        /// <summary>
        /// Gets Violet color.
        /// </summary>
        public static Color Violet
        {
            get
            {
                return new Color((int)SelneNo.Color.Violet.ToArgb());
            }
        }

        /// <summary>
        /// Gets Wheat color.
        /// </summary>
        public static Color Wheat
        {
            get
            {
                return new Color((int)SelneNo.Color.Wheat.ToArgb());
            }
        }

        /// <summary>
        /// Gets White color.
        /// </summary>
        public static Color White
        {
            get
            {
                return new Color((int)SelneNo.Color.White.ToArgb());
            }
        }

        /// <summary>
        /// Gets WhiteSmoke color.
        /// </summary>
        public static Color WhiteSmoke
        {
            get
            {
                return new Color((int)SelneNo.Color.WhiteSmoke.ToArgb());
            }
        }

        /// <summary>
        /// Gets Yellow color.
        /// </summary>
        public static Color Yellow
        {
            get
            {
                return new Color((int)SelneNo.Color.Yellow.ToArgb());
            }
        }

        /// <summary>
        /// Gets YellowGreen color.
        /// </summary>
        public static Color YellowGreen
        {
            get
            {
                return new Color((int)SelneNo.Color.YellowGreen.ToArgb());
            }
        }

        /// <summary>
        /// Extracts one 8-bit channel; shift is 24, 16, 8 or 0 for A, R, G and B. The shift binds
        /// tighter than the mask, and the mask also drops the sign-extended high bits of a negative
        /// value. Example: value -32768 (0xFFFF8000) with shift 8 gives 0x80, which is 128.
        /// </summary>
        private long GetARGBComponent(int shift)
        {
            return (long)(value >> shift & 0xFF);
        }

        /// <summary>
        /// Gets the red component value of this Color structure.
        /// </summary>
        public byte R
        {
            get { return (byte)GetARGBComponent(16); }
        }

        /// <summary>
        /// Gets the green component value of this Color structure.
        /// </summary>
        public byte G
        {
            get { return (byte)GetARGBComponent(8); }
        }

        /// <summary>
        /// Gets the blue component value of this Color structure.
        /// </summary>
        public byte B
        {
            get { return (byte)GetARGBComponent(0); }
        }

        /// <summary>
        /// Gets the alpha component value of this Color structure.
        /// </summary>
        public byte A
        {
            // Alpha is the top byte of the 32-bit pattern, so it reads correctly even though the
            // stored long is negative for alpha 128 and above.
            get { return (byte)GetARGBComponent(24); }
        }

        /// <summary>
        /// Tests whether this Color structure has been initialized.
        /// </summary>
        public bool IsEmpty
        {
            // True only for Empty. Its channels read as 0, the same as transparent black, so use
            // this property rather than the channels to detect it.
            get { return !isKnown; }
        }

        /// <summary>
        /// Creates a Color structure from a 32-bit ARGB value.
        /// </summary>
        /// <param name="argb">A value specifying the 32-bit ARGB value.</param> 
        /// <returns>The Color structure that this method creates.</returns>
        public static Color FromArgb(int argb)
        {
            // Accepts any int without validation, since every 32-bit pattern is a complete
            // AARRGGBB value. Widening to long sign-extends it, matching what the component
            // overloads store.
            return new Color(argb);
        }

        /// <summary>
        /// Creates a Color structure from the specified Color structure, but with the new specified alpha value.
        /// </summary>
        /// <param name="alpha">The alpha value for the new Color. Valid values are 0 through 255.</param>
        /// <param name="baseColor">The Color from which to create the new Color.</param>
        /// <returns>The Color that this method creates.</returns>
        /// <exception cref="ArgumentException">alpha is not a valid value; that is, not in the range from 0 through 255.</exception>
        public static Color FromArgb(int alpha, Color baseColor)
        {
            // Only the new alpha needs checking, because R, G and B are read from baseColor as
            // bytes and are already in range. The base colour's alpha is discarded. If baseColor
            // is Empty, the result is a known colour with R, G and B of 0.
            ValidateInt(alpha, "alpha");
            return new Color(ToArgb(alpha, baseColor.R, baseColor.G, baseColor.B));
        }

        /// <summary>
        /// Creates a Color structure from the specified 8-bit color values (red, green, and blue). 
        /// The alpha value is implicitly 255 (fully opaque).
        /// </summary>
        /// <param name="red">The red component. Valid values are 0 through 255.</param>
        /// <param name="green">The green component. Valid values are 0 through 255.</param>
        /// <param name="blue">The blue component. Valid values are 0 through 255.</param>
        /// <returns>The Color that this method creates.</returns>
        /// <exception cref="ArgumentException">A value: red, green, or blue is not a valid value; that is, not in the range from 0 through 255.</exception>
        public static Color FromArgb(int red, int green, int blue)
        {
            // Alpha is fixed at 255, so a colour from this overload is always fully opaque.
            ValidateInt(red, green, blue);
            return FromArgb(255, red, green, blue);
        }

        /// <summary>
        /// Creates a Color structure from the four ARGB component (alpha, red, green, blue) values. 
        /// </summary>
        /// <param name="alpha">The alpha component. Valid values are 0 through 255.</param>
        /// <param name="red">The red component. Valid values are 0 through 255.</param>
        /// <param name="green">The green component. Valid values are 0 through 255.</param>
        /// <param name="blue">The blue component. Valid values are 0 through 255.</param>
        /// <returns>The Color that this method creates.</returns>
        /// <exception cref="ArgumentException">A value:alpha, red, green or blue is not a valid value; that is, not in the range from 0 through 255.</exception>
        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            // Checks run in the order alpha, red, green, blue, so the first out-of-range argument
            // in that order is the one reported. After this check, the masking in ToArgb never
            // changes a value passed here.
            ValidateInt(alpha, red, green, blue);
            return new Color(ToArgb(alpha, red, green, blue));
        }

        /// <summary>
        /// Determine if the two objects equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the two objects are equal.</returns>
        public static bool operator ==(Color left, Color right)
        {
            // Equal only when both colours are empty, or both are known, and their packed values
            // also match. This keeps Empty apart from FromArgb(0) while letting a preset equal the
            // same ARGB built from components.
            return left.IsEmpty == right.IsEmpty && left.value == right.value;
        }

        /// <summary>
        /// Determine if the two objects not equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the two objects are not equal.</returns>
        public static bool operator !=(Color left, Color right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Gets the 32-bit ARGB value of this Color structure.
        /// </summary> 
        /// <returns>The 32-bit ARGB value of this Color structure.</returns>
        public int ToArgb()
        {
            // The cast loses nothing because value always holds a sign-extended int. Empty returns
            // 0 here, the same as FromArgb(0), so a round trip through ToArgb and FromArgb turns
            // Empty into a known transparent black.
            return (int)value;
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) hue value, in degrees, for this instance of the Color structure.
        /// </summary>
        /// <returns>The hue, in degrees, of this Color structure.</returns>
        public float GetHue()
        {
            // Grey, including black, white and Empty, has no defined hue. Returning early also
            // guarantees delta is non-zero for the divisions below. Alpha takes no part in hue,
            // saturation or brightness.
            if (R == G && G == B)
            {
                return 0; // 0 makes as good an UNDEFINED value as any
            }

            // Channels are scaled to 0 to 1 so that delta and the sextant offsets below are in the
            // same units.
            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;

            float hue = 0;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));

            float delta = max - min;

            // float.Epsilon is the smallest positive float, so each test here is exact equality.
            // That is sound because max is always exactly one of r, g or b. When two channels tie
            // for the maximum, red is tested before green, and green before blue.
            if (Math.Abs(r - max) < float.Epsilon)
            {
                // The hue is in sextants at this point. A red maximum gives -1 to 1, a green
                // maximum 1 to 3, and a blue maximum 3 to 5.
                hue = (g - b) / delta;
            }
            else if (Math.Abs(g - max) < float.Epsilon)
            {
                hue = 2 + (b - r) / delta;
            }
            else if (Math.Abs(b - max) < float.Epsilon)
            {
                // Example: pure blue (0, 0, 255) gives 4 + 0 = 4 sextants, which becomes 240
                // degrees.
                hue = 4 + (r - g) / delta;
            }

            // Converts sextants to degrees.
            hue *= 60;

            // Only the red-maximum branch can be negative; adding 360 puts the result in [0, 360).
            // Example: R=255, G=0, B=128 gives (0 - 0.502) / 1 = -0.502. Times 60 that is about
            // -30.1, and adding 360 gives about 329.9.
            if (hue < 0)
            {
                hue += 360;
            }

            return hue;
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) saturation value for this Color structure.
        /// </summary>
        /// <returns>The saturation of this Color structure.</returns>
        public float GetSaturation()
        {
            // Uses the lightness-based formula: the denominator depends on whether (max + min) / 2
            // is at most one half. The result lies in 0 to 1.
            float result;

            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;

            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));

            // Grey has zero saturation. Returning here also keeps both denominators below away
            // from zero.
            if (Math.Abs(max - min) < float.Epsilon)
            {
                return 0;
            }

            // A lightness of exactly 0.5, as for pure red, takes this branch and gives 1.
            if ((max + min) / 2.0f <= 0.5f)
            {
                // Here max is greater than min, so max + min is positive. Example: R=128, G=64,
                // B=64 gives max 0.502 and min 0.251, so 0.251 / 0.753, about 0.333.
                result = (max - min) / (max + min);
            }
            else
            {
                // Example: R=255, G=128, B=128 gives max 1 and min 0.502, a lightness of about
                // 0.751, and 0.498 / 0.498 = 1.
                result = (max - min) / (2.0f - max - min);
            }

            return result;
        }

        /// <summary>
        /// Gets the hue-saturation-brightness (HSB) brightness value for this Color structure.
        /// </summary>
        /// <returns>The brightness of this Color structure.</returns>
        public float GetBrightness()
        {
            var r = R / 255.0f;
            var g = G / 255.0f;
            var b = B / 255.0f;

            var max = Math.Max(r, Math.Max(g, b));
            var min = Math.Min(r, Math.Min(g, b));

            // The midpoint of the largest and smallest channel, in 0 to 1. Black gives 0, white
            // gives 1, and pure red (255, 0, 0) gives 0.5.
            return (max + min) / 2.0f;
        }

        /// <summary>
        /// Tests whether the specified object is a Color structure and is equivalent to this Color structure.
        /// </summary>
        /// <param name="other">The object to test.</param>
        /// <returns>true if other is a Color structure equivalent to this Color structure; otherwise, false.</returns>
        public bool Equals(Color other)
        {
            // Delegates to == so both equality paths share the empty-aware comparison.
            return other == this;
        }

        /// <summary>
        /// Tests whether the specified object is a Color structure and is equivalent to this Color structure.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>true if other is a Color structure equivalent to this Color structure; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // A null or non-Color object gives false. A boxed Color is unboxed and compared by
            // value.
            if (obj is Color)
            {
                return Equals((Color)obj);
            }

            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance</returns>
        public override int GetHashCode()
        {
            // Combines both fields that == compares, so equal colours always get equal hash codes.
            // Empty and FromArgb(0) share the value 0, so only the flag can tell their hashes
            // apart.
            bool flag = isKnown;
            int num = value.GetHashCode();
            return num ^ flag.GetHashCode();
        }

        /// <summary>
        /// Limits a channel to 0 through 255, the byte range that ToArgb packs. param is the name
        /// reported when the value falls outside that range.
        /// </summary>
        private static void ValidateInt(int value, string param)
        {
            ArgumentChecker.ValidateInRange(param, value, 0, 255);
        }

        /// <summary>
        /// Alpha is checked before the colour channels, so it is the one reported when several
        /// values are out of range.
        /// </summary>
        private static void ValidateInt(int alpha, int red, int green, int blue)
        {
            ValidateInt(alpha, "alpha");
            ValidateInt(red, green, blue);
        }

        /// <summary>
        /// Checks red, green and blue in that order; the first that fails is the one reported.
        /// </summary>
        private static void ValidateInt(int red, int green, int blue)
        {
            ValidateInt(red, "red");
            ValidateInt(green, "green");
            ValidateInt(blue, "blue");
        }
    }
}
