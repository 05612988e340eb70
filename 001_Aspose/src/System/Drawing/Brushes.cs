namespace System.Drawing
{
    /// <devdoc>
    ///      Maps color names to solid brushes.
    /// </devdoc>
    internal sealed class Brushes
    {
        /// <devdoc>
        ///     The color AliceBlue
        /// </devdoc>
        public static Brush AliceBlue
        {
            // Every read of this property builds a new brush, so two reads never return the same
            // instance. Comparing two results by reference is always false, even for the same
            // colour.
            get
            {
                // Nothing here is cached or shared between callers. A caller may change or keep
                // the brush it gets without affecting any other caller or any later read.
                return new SolidBrush(Color.AliceBlue);
            }
        }

        /// <devdoc>
        ///     The color AntiqueWhite
        /// </devdoc>
        public static Brush AntiqueWhite
        {
            // Each brush is made from the Color value at the moment of the read. A brush taken
            // earlier is never refreshed.
            get
            {
                // The return type is Brush, not SolidBrush. Callers that need the colour back must
                // cast, and that cast only holds because every getter in this class builds a
                // SolidBrush.
                return new SolidBrush(Color.AntiqueWhite);
            }
        }

        /// <devdoc>
        ///     The color Aqua
        /// </devdoc>
        public static Brush Aqua
        {
            get
            {
                return new SolidBrush(Color.Aqua);
            }
        }

        /// <devdoc>
        ///     The color Aquamarine
        /// </devdoc>
        public static Brush Aquamarine
        {
            get
            {
                return new SolidBrush(Color.Aquamarine);
            }
        }

        /// <devdoc>
        ///     The color Azure
        /// </devdoc>
        public static Brush Azure
        {
            get
            {
                return new SolidBrush(Color.Azure);
            }
        }

        /// <devdoc>
        ///     The color Beige
        /// </devdoc>
        public static Brush Beige
        {
            get
            {
                return new SolidBrush(Color.Beige);
            }
        }

        /// <devdoc>
        ///     The color Bisque
        /// </devdoc>
        public static Brush Bisque
        {
            get
            {
                return new SolidBrush(Color.Bisque);
            }
        }

        /// <devdoc>
        ///     The color Black
        /// </devdoc>
        public static Brush Black
        {
            // Reading this in a loop over many cells allocates one object per read. Drawing code
            // that fills thousands of cells can read the brush once and reuse it, because the
            // brush does not depend on the cell.
            get
            {
                // For example, filling 10,000 cells with a read inside the loop creates 10,000
                // brushes. A single read before the loop creates one.
                return new SolidBrush(Color.Black);
            }
        }

        /// <devdoc>
        ///     The color BlanchedAlmond
        /// </devdoc>
        public static Brush BlanchedAlmond
        {
            get
            {
                return new SolidBrush(Color.BlanchedAlmond);
            }
        }

        /// <devdoc>
        ///     The color Blue
        /// </devdoc>
        public static Brush Blue
        {
            get
            {
                return new SolidBrush(Color.Blue);
            }
        }

        /// <devdoc>
        ///     The color BlueViolet
        /// </devdoc>
        public static Brush BlueViolet
        {
            get
            {
                return new SolidBrush(Color.BlueViolet);
            }
        }

        /// <devdoc>
        ///     The color Brown
        /// </devdoc>
        public static Brush Brown
        {
            get
            {
                return new SolidBrush(Color.Brown);
            }
        }

        /// <devdoc>
        ///     The color BurlyWood
        /// </devdoc>
        public static Brush BurlyWood
        {
            get
            {
                return new SolidBrush(Color.BurlyWood);
            }
        }

        /// <devdoc>
        ///     The color CadetBlue
        /// </devdoc>
        public static Brush CadetBlue
        {
            get
            {
                return new SolidBrush(Color.CadetBlue);
            }
        }

        /// <devdoc>
        ///     The color Chartreuse
        /// </devdoc>
        public static Brush Chartreuse
        {
            get
            {
                return new SolidBrush(Color.Chartreuse);
            }
        }

        /// <devdoc>
        ///     The color Chocolate
        /// </devdoc>
        public static Brush Chocolate
        {
            get
            {
                return new SolidBrush(Color.Chocolate);
            }
        }

        /// <devdoc>
        ///     The color Coral
        /// </devdoc>
        public static Brush Coral
        {
            get
            {
                return new SolidBrush(Color.Coral);
            }
        }

        /// <devdoc>
        ///     The color CornflowerBlue
        /// </devdoc>
        public static Brush CornflowerBlue
        {
            get
            {
                return new SolidBrush(Color.CornflowerBlue);
            }
        }

        /// <devdoc>
        ///     The color Cornsilk
        /// </devdoc>
        public static Brush Cornsilk
        {
            get
            {
                return new SolidBrush(Color.Cornsilk);
            }
        }

        /// <devdoc>
        ///     The color Crimson
        /// </devdoc>
        public static Brush Crimson
        {
            get
            {
                return new SolidBrush(Color.Crimson);
            }
        }

        /// <devdoc>
        ///     The color Cyan
        /// </devdoc>
        public static Brush Cyan
        {
            // Cyan and Aqua are listed as separate properties, and each returns a new object on
            // every read. Even when their colours match, the brushes are never the same instance.
            get
            {
                // Code that matches fills by Brush reference cannot tell Cyan from Aqua, or one
                // read from another. Compare the colour instead.
                return new SolidBrush(Color.Cyan);
            }
        }

        /// <devdoc>
        ///     The color DarkBlue
        /// </devdoc>
        public static Brush DarkBlue
        {
            get
            {
                return new SolidBrush(Color.DarkBlue);
            }
        }

        /// <devdoc>
        ///     The color DarkCyan
        /// </devdoc>
        public static Brush DarkCyan
        {
            get
            {
                return new SolidBrush(Color.DarkCyan);
            }
        }

        /// <devdoc>
        ///     The color DarkGoldenrod
        /// </devdoc>
        public static Brush DarkGoldenrod
        {
            get
            {
                return new SolidBrush(Color.DarkGoldenrod);
            }
        }

        /// <devdoc>
        ///     The color DarkGray
        /// </devdoc>
        public static Brush DarkGray
        {
            get
            {
                return new SolidBrush(Color.DarkGray);
            }
        }

        /// <devdoc>
        ///     The color DarkGreen
        /// </devdoc>
        public static Brush DarkGreen
        {
            get
            {
                return new SolidBrush(Color.DarkGreen);
            }
        }

        /// <devdoc>
        ///     The color DarkKhaki
        /// </devdoc>
        public static Brush DarkKhaki
        {
            get
            {
                return new SolidBrush(Color.DarkKhaki);
            }
        }

        /// <devdoc>
        ///     The color DarkMagenta
        /// </devdoc>
        public static Brush DarkMagenta
        {
            get
            {
                return new SolidBrush(Color.DarkMagenta);
            }
        }

        /// <devdoc>
        ///     The color DarkOliveGreen
        /// </devdoc>
        public static Brush DarkOliveGreen
        {
            get
            {
                return new SolidBrush(Color.DarkOliveGreen);
            }
        }

        /// <devdoc>
        ///     The color DarkOrange
        /// </devdoc>
        public static Brush DarkOrange
        {
            get
            {
                return new SolidBrush(Color.DarkOrange);
            }
        }

        /// <devdoc>
        ///     The color DarkOrchid
        /// </devdoc>
        public static Brush DarkOrchid
        {
            get
            {
                return new SolidBrush(Color.DarkOrchid);
            }
        }

        /// <devdoc>
        ///     The color DarkRed
        /// </devdoc>
        public static Brush DarkRed
        {
            get
            {
                return new SolidBrush(Color.DarkRed);
            }
        }

        /// <devdoc>
        ///     The color DarkSalmon
        /// </devdoc>
        public static Brush DarkSalmon
        {
            get
            {
                return new SolidBrush(Color.DarkSalmon);
            }
        }

        /// <devdoc>
        ///     The color DarkSeaGreen
        /// </devdoc>
        public static Brush DarkSeaGreen
        {
            get
            {
                return new SolidBrush(Color.DarkSeaGreen);
            }
        }

        /// <devdoc>
        ///     The color DarkSlateBlue
        /// </devdoc>
        public static Brush DarkSlateBlue
        {
            get
            {
                return new SolidBrush(Color.DarkSlateBlue);
            }
        }

        /// <devdoc>
        ///     The color DarkSlateGray
        /// </devdoc>
        public static Brush DarkSlateGray
        {
            get
            {
                return new SolidBrush(Color.DarkSlateGray);
            }
        }

        /// <devdoc>
        ///     The color DarkTurquoise
        /// </devdoc>
        public static Brush DarkTurquoise
        {
            get
            {
                return new SolidBrush(Color.DarkTurquoise);
            }
        }

        /// <devdoc>
        ///     The color DarkViolet
        /// </devdoc>
        public static Brush DarkViolet
        {
            get
            {
                return new SolidBrush(Color.DarkViolet);
            }
        }

        /// <devdoc>
        ///     The color DeepPink
        /// </devdoc>
        public static Brush DeepPink
        {
            get
            {
                return new SolidBrush(Color.DeepPink);
            }
        }

        /// <devdoc>
        ///     The color DeepSkyBlue
        /// </devdoc>
        public static Brush DeepSkyBlue
        {
            get
            {
                return new SolidBrush(Color.DeepSkyBlue);
            }
        }

        /// <devdoc>
        ///     The color DimGray
        /// </devdoc>
        public static Brush DimGray
        {
            get
            {
                return new SolidBrush(Color.DimGray);
            }
        }

        /// <devdoc>
        ///     The color DodgerBlue
        /// </devdoc>
        public static Brush DodgerBlue
        {
            get
            {
                return new SolidBrush(Color.DodgerBlue);
            }
        }

        /// <devdoc>
        ///     The color Firebrick
        /// </devdoc>
        public static Brush Firebrick
        {
            // Firebrick is written with a lower-case "b". A lookup by name that is case-sensitive
            // must use that exact spelling.
            get
            {
                // The property name and the Color member share this spelling, so a case-sensitive
                // name lookup keeps working.
                return new SolidBrush(Color.Firebrick);
            }
        }

        /// <devdoc>
        ///     The color FloralWhite
        /// </devdoc>
        public static Brush FloralWhite
        {
            get
            {
                return new SolidBrush(Color.FloralWhite);
            }
        }

        /// <devdoc>
        ///     The color ForestGreen
        /// </devdoc>
        public static Brush ForestGreen
        {
            get
            {
                return new SolidBrush(Color.ForestGreen);
            }
        }

        /// <devdoc>
        ///     The color Fuchsia
        /// </devdoc>
        public static Brush Fuchsia
        {
            get
            {
                return new SolidBrush(Color.Fuchsia);
            }
        }

        /// <devdoc>
        ///     The color Gainsboro
        /// </devdoc>
        public static Brush Gainsboro
        {
            get
            {
                return new SolidBrush(Color.Gainsboro);
            }
        }

        /// <devdoc>
        ///     The color GhostWhite
        /// </devdoc>
        public static Brush GhostWhite
        {
            get
            {
                return new SolidBrush(Color.GhostWhite);
            }
        }

        /// <devdoc>
        ///     The color Gold
        /// </devdoc>
        public static Brush Gold
        {
            get
            {
                return new SolidBrush(Color.Gold);
            }
        }

        /// <devdoc>
        ///     The color Goldenrod
        /// </devdoc>
        public static Brush Goldenrod
        {
            get
            {
                return new SolidBrush(Color.Goldenrod);
            }
        }

        /// <devdoc>
        ///     The color Gray
        /// </devdoc>
        public static Brush Gray
        {
            // The colour name alone picks the brush. Gray and its variants each map to their own
            // Color member with no shared brush between them.
            get
            {
                // Both a spelling with "Gray" and any other grey shade must match a Color member
                // of exactly the same name, or this file will not compile.
                return new SolidBrush(Color.Gray);
            }
        }

        /// <devdoc>
        ///     The color Green
        /// </devdoc>
        public static Brush Green
        {
            get
            {
                return new SolidBrush(Color.Green);
            }
        }

        /// <devdoc>
        ///     The color GreenYellow
        /// </devdoc>
        public static Brush GreenYellow
        {
            get
            {
                return new SolidBrush(Color.GreenYellow);
            }
        }

        /// <devdoc>
        ///     The color Honeydew
        /// </devdoc>
        public static Brush Honeydew
        {
            get
            {
                return new SolidBrush(Color.Honeydew);
            }
        }

        /// <devdoc>
        ///     The color HotPink
        /// </devdoc>
        public static Brush HotPink
        {
            get
            {
                return new SolidBrush(Color.HotPink);
            }
        }

        /// <devdoc>
        ///     The color IndianRed
        /// </devdoc>
        public static Brush IndianRed
        {
            get
            {
                return new SolidBrush(Color.IndianRed);
            }
        }

        /// <devdoc>
        ///     The color Indigo
        /// </devdoc>
        public static Brush Indigo
        {
            get
            {
                return new SolidBrush(Color.Indigo);
            }
        }

        /// <devdoc>
        ///     The color Ivory
        /// </devdoc>
        public static Brush Ivory
        {
            get
            {
                return new SolidBrush(Color.Ivory);
            }
        }

        /// <devdoc>
        ///     The color Khaki
        /// </devdoc>
        public static Brush Khaki
        {
            get
            {
                return new SolidBrush(Color.Khaki);
            }
        }

        /// <devdoc>
        ///     The color Lavender
        /// </devdoc>
        public static Brush Lavender
        {
            get
            {
                return new SolidBrush(Color.Lavender);
            }
        }

        /// <devdoc>
        ///     The color LavenderBlush
        /// </devdoc>
        public static Brush LavenderBlush
        {
            get
            {
                return new SolidBrush(Color.LavenderBlush);
            }
        }

        /// <devdoc>
        ///     The color LawnGreen
        /// </devdoc>
        public static Brush LawnGreen
        {
            get
            {
                return new SolidBrush(Color.LawnGreen);
            }
        }

        /// <devdoc>
        ///     The color LemonChiffon
        /// </devdoc>
        public static Brush LemonChiffon
        {
            get
            {
                return new SolidBrush(Color.LemonChiffon);
            }
        }

        /// <devdoc>
        ///     The color LightBlue
        /// </devdoc>
        public static Brush LightBlue
        {
            get
            {
                return new SolidBrush(Color.LightBlue);
            }
        }

        /// <devdoc>
        ///     The color LightCoral
        /// </devdoc>
        public static Brush LightCoral
        {
            get
            {
                return new SolidBrush(Color.LightCoral);
            }
        }

        /// <devdoc>
        ///     The color LightCyan
        /// </devdoc>
        public static Brush LightCyan
        {
            get
            {
                return new SolidBrush(Color.LightCyan);
            }
        }

        /// <devdoc>
        ///     The color LightGoldenrodYellow
        /// </devdoc>
        public static Brush LightGoldenrodYellow
        {
            get
            {
                return new SolidBrush(Color.LightGoldenrodYellow);
            }
        }

        /// <devdoc>
        ///     The color LightGray
        /// </devdoc>
        public static Brush LightGray
        {
            get
            {
                return new SolidBrush(Color.LightGray);
            }
        }

        /// <devdoc>
        ///     The color LightGreen
        /// </devdoc>
        public static Brush LightGreen
        {
            get
            {
                return new SolidBrush(Color.LightGreen);
            }
        }

        /// <devdoc>
        ///     The color LightPink
        /// </devdoc>
        public static Brush LightPink
        {
            get
            {
                return new SolidBrush(Color.LightPink);
            }
        }

        /// <devdoc>
        ///     The color LightSalmon
        /// </devdoc>
        public static Brush LightSalmon
        {
            get
            {
                return new SolidBrush(Color.LightSalmon);
            }
        }

        /// <devdoc>
        ///     The color LightSeaGreen
        /// </devdoc>
        public static Brush LightSeaGreen
        {
            get
            {
                return new SolidBrush(Color.LightSeaGreen);
            }
        }

        /// <devdoc>
        ///     The color LightSkyBlue
        /// </devdoc>
        public static Brush LightSkyBlue
        {
            get
            {
                return new SolidBrush(Color.LightSkyBlue);
            }
        }

        /// <devdoc>
        ///     The color LightSlateGray
        /// </devdoc>
        public static Brush LightSlateGray
        {
            get
            {
                return new SolidBrush(Color.LightSlateGray);
            }
        }

        /// <devdoc>
        ///     The color LightSteelBlue
        /// </devdoc>
        public static Brush LightSteelBlue
        {
            get
            {
                return new SolidBrush(Color.LightSteelBlue);
            }
        }

        /// <devdoc>
        ///     The color LightYellow
        /// </devdoc>
        public static Brush LightYellow
        {
            get
            {
                return new SolidBrush(Color.LightYellow);
            }
        }

        /// <devdoc>
        ///     The color Lime
        /// </devdoc>
        public static Brush Lime
        {
            // Lime and LimeGreen are separate entries backed by separate Color members. Renaming
            // one here does not rename the other.
            get
            {
                // Lime and LimeGreen produce different brushes. Swapping the two names changes the
                // painted result without any compile error.
                return new SolidBrush(Color.Lime);
            }
        }

        /// <devdoc>
        ///     The color LimeGreen
        /// </devdoc>
        public static Brush LimeGreen
        {
            get
            {
                return new SolidBrush(Color.LimeGreen);
            }
        }

        /// <devdoc>
        ///     The color Linen
        /// </devdoc>
        public static Brush Linen
        {
            get
            {
                return new SolidBrush(Color.Linen);
            }
        }

        /// <devdoc>
        ///     The color Magenta
        /// </devdoc>
        public static Brush Magenta
        {
            // Magenta and Fuchsia follow the same rule as Cyan and Aqua. They are separate
            // properties, each returning a new brush per read.
            get
            {
                // Match by colour value, not brush reference, when deciding whether two fills are
                // the same.
                return new SolidBrush(Color.Magenta);
            }
        }

        /// <devdoc>
        ///     The color Maroon
        /// </devdoc>
        public static Brush Maroon
        {
            get
            {
                return new SolidBrush(Color.Maroon);
            }
        }

        /// <devdoc>
        ///     The color MediumAquamarine
        /// </devdoc>
        public static Brush MediumAquamarine
        {
            get
            {
                return new SolidBrush(Color.MediumAquamarine);
            }
        }

        /// <devdoc>
        ///     The color MediumBlue
        /// </devdoc>
        public static Brush MediumBlue
        {
            get
            {
                return new SolidBrush(Color.MediumBlue);
            }
        }

        /// <devdoc>
        ///     The color MediumOrchid
        /// </devdoc>
        public static Brush MediumOrchid
        {
            get
            {
                return new SolidBrush(Color.MediumOrchid);
            }
        }

        /// <devdoc>
        ///     The color MediumPurple
        /// </devdoc>
        public static Brush MediumPurple
        {
            get
            {
                return new SolidBrush(Color.MediumPurple);
            }
        }

        /// <devdoc>
        ///     The color MediumSeaGreen
        /// </devdoc>
        public static Brush MediumSeaGreen
        {
            get
            {
                return new SolidBrush(Color.MediumSeaGreen);
            }
        }

        /// <devdoc>
        ///     The color MediumSlateBlue
        /// </devdoc>
        public static Brush MediumSlateBlue
        {
            get
            {
                return new SolidBrush(Color.MediumSlateBlue);
            }
        }

        /// <devdoc>
        ///     The color MediumSpringGreen
        /// </devdoc>
        public static Brush MediumSpringGreen
        {
            get
            {
                return new SolidBrush(Color.MediumSpringGreen);
            }
        }

        /// <devdoc>
        ///     The color MediumTurquoise
        /// </devdoc>
        public static Brush MediumTurquoise
        {
            get
            {
                return new SolidBrush(Color.MediumTurquoise);
            }
        }

        /// <devdoc>
        ///     The color MediumVioletRed
        /// </devdoc>
        public static Brush MediumVioletRed
        {
            get
            {
                return new SolidBrush(Color.MediumVioletRed);
            }
        }

        /// <devdoc>
        ///     The color MidnightBlue
        /// </devdoc>
        public static Brush MidnightBlue
        {
            get
            {
                return new SolidBrush(Color.MidnightBlue);
            }
        }

        /// <devdoc>
        ///     The color MintCream
        /// </devdoc>
        public static Brush MintCream
        {
            get
            {
                return new SolidBrush(Color.MintCream);
            }
        }

        /// <devdoc>
        ///     The color MistyRose
        /// </devdoc>
        public static Brush MistyRose
        {
            get
            {
                return new SolidBrush(Color.MistyRose);
            }
        }

        /// <devdoc>
        ///     The color Moccasin
        /// </devdoc>
        public static Brush Moccasin
        {
            get
            {
                return new SolidBrush(Color.Moccasin);
            }
        }

        /// <devdoc>
        ///     The color NavajoWhite
        /// </devdoc>
        public static Brush NavajoWhite
        {
            get
            {
                return new SolidBrush(Color.NavajoWhite);
            }
        }

        /// <devdoc>
        ///     The color Navy
        /// </devdoc>
        public static Brush Navy
        {
            get
            {
                return new SolidBrush(Color.Navy);
            }
        }

        /// <devdoc>
        ///     The color OldLace
        /// </devdoc>
        public static Brush OldLace
        {
            get
            {
                return new SolidBrush(Color.OldLace);
            }
        }

        /// <devdoc>
        ///     The color Olive
        /// </devdoc>
        public static Brush Olive
        {
            get
            {
                return new SolidBrush(Color.Olive);
            }
        }

        /// <devdoc>
        ///     The color OliveDrab
        /// </devdoc>
        public static Brush OliveDrab
        {
            get
            {
                return new SolidBrush(Color.OliveDrab);
            }
        }

        /// <devdoc>
        ///     The color Orange
        /// </devdoc>
        public static Brush Orange
        {
            get
            {
                return new SolidBrush(Color.Orange);
            }
        }

        /// <devdoc>
        ///     The color OrangeRed
        /// </devdoc>
        public static Brush OrangeRed
        {
            get
            {
                return new SolidBrush(Color.OrangeRed);
            }
        }

        /// <devdoc>
        ///     The color Orchid
        /// </devdoc>
        public static Brush Orchid
        {
            get
            {
                return new SolidBrush(Color.Orchid);
            }
        }

        /// <devdoc>
        ///     The color PaleGoldenrod
        /// </devdoc>
        public static Brush PaleGoldenrod
        {
            get
            {
                return new SolidBrush(Color.PaleGoldenrod);
            }
        }

        /// <devdoc>
        ///     The color PaleGreen
        /// </devdoc>
        public static Brush PaleGreen
        {
            get
            {
                return new SolidBrush(Color.PaleGreen);
            }
        }

        /// <devdoc>
        ///     The color PaleTurquoise
        /// </devdoc>
        public static Brush PaleTurquoise
        {
            get
            {
                return new SolidBrush(Color.PaleTurquoise);
            }
        }

        /// <devdoc>
        ///     The color PaleVioletRed
        /// </devdoc>
        public static Brush PaleVioletRed
        {
            get
            {
                return new SolidBrush(Color.PaleVioletRed);
            }
        }

        /// <devdoc>
        ///     The color PapayaWhip
        /// </devdoc>
        public static Brush PapayaWhip
        {
            get
            {
                return new SolidBrush(Color.PapayaWhip);
            }
        }

        /// <devdoc>
        ///     The color PeachPuff
        /// </devdoc>
        public static Brush PeachPuff
        {
            get
            {
                return new SolidBrush(Color.PeachPuff);
            }
        }

        /// <devdoc>
        ///     The color Peru
        /// </devdoc>
        public static Brush Peru
        {
            get
            {
                return new SolidBrush(Color.Peru);
            }
        }

        /// <devdoc>
        ///     The color Pink
        /// </devdoc>
        public static Brush Pink
        {
            get
            {
                return new SolidBrush(Color.Pink);
            }
        }

        /// <devdoc>
        ///     The color Plum
        /// </devdoc>
        public static Brush Plum
        {
            get
            {
                return new SolidBrush(Color.Plum);
            }
        }

        /// <devdoc>
        ///     The color PowderBlue
        /// </devdoc>
        public static Brush PowderBlue
        {
            get
            {
                return new SolidBrush(Color.PowderBlue);
            }
        }

        /// <devdoc>
        ///     The color Purple
        /// </devdoc>
        public static Brush Purple
        {
            get
            {
                return new SolidBrush(Color.Purple);
            }
        }

        /// <devdoc>
        ///     The color Red
        /// </devdoc>
        public static Brush Red
        {
            get
            {
                return new SolidBrush(Color.Red);
            }
        }

        /// <devdoc>
        ///     The color RosyBrown
        /// </devdoc>
        public static Brush RosyBrown
        {
            get
            {
                return new SolidBrush(Color.RosyBrown);
            }
        }

        /// <devdoc>
        ///     The color RoyalBlue
        /// </devdoc>
        public static Brush RoyalBlue
        {
            get
            {
                return new SolidBrush(Color.RoyalBlue);
            }
        }

        /// <devdoc>
        ///     The color SaddleBrown
        /// </devdoc>
        public static Brush SaddleBrown
        {
            get
            {
                return new SolidBrush(Color.SaddleBrown);
            }
        }

        /// <devdoc>
        ///     The color Salmon
        /// </devdoc>
        public static Brush Salmon
        {
            get
            {
                return new SolidBrush(Color.Salmon);
            }
        }

        /// <devdoc>
        ///     The color SandyBrown
        /// </devdoc>
        public static Brush SandyBrown
        {
            get
            {
                return new SolidBrush(Color.SandyBrown);
            }
        }

        /// <devdoc>
        ///     The color SeaGreen
        /// </devdoc>
        public static Brush SeaGreen
        {
            get
            {
                return new SolidBrush(Color.SeaGreen);
            }
        }

        /// <devdoc>
        ///     The color SeaShell
        /// </devdoc>
        public static Brush SeaShell
        {
            get
            {
                return new SolidBrush(Color.SeaShell);
            }
        }

        /// <devdoc>
        ///     The color Sienna
        /// </devdoc>
        public static Brush Sienna
        {
            get
            {
                return new SolidBrush(Color.Sienna);
            }
        }

        /// <devdoc>
        ///     The color Silver
        /// </devdoc>
        public static Brush Silver
        {
            get
            {
                return new SolidBrush(Color.Silver);
            }
        }

        /// <devdoc>
        ///     The color SkyBlue
        /// </devdoc>
        public static Brush SkyBlue
        {
            get
            {
                return new SolidBrush(Color.SkyBlue);
            }
        }

        /// <devdoc>
        ///     The color SlateBlue
        /// </devdoc>
        public static Brush SlateBlue
        {
            get
            {
                return new SolidBrush(Color.SlateBlue);
            }
        }

        /// <devdoc>
        ///     The color SlateGray
        /// </devdoc>
        public static Brush SlateGray
        {
            get
            {
                return new SolidBrush(Color.SlateGray);
            }
        }

        /// <devdoc>
        ///     The color Snow
        /// </devdoc>
        public static Brush Snow
        {
            get
            {
                return new SolidBrush(Color.Snow);
            }
        }

        /// <devdoc>
        ///     The color SpringGreen
        /// </devdoc>
        public static Brush SpringGreen
        {
            get
            {
                return new SolidBrush(Color.SpringGreen);
            }
        }

        /// <devdoc>
        ///     The color SteelBlue
        /// </devdoc>
        public static Brush SteelBlue
        {
            get
            {
                return new SolidBrush(Color.SteelBlue);
            }
        }

        /// <devdoc>
        ///     The color Tan
        /// </devdoc>
        public static Brush Tan
        {
            get
            {
                return new SolidBrush(Color.Tan);
            }
        }

        /// <devdoc>
        ///     The color Teal
        /// </devdoc>
        public static Brush Teal
        {
            get
            {
                return new SolidBrush(Color.Teal);
            }
        }

        /// <devdoc>
        ///     The color Thistle
        /// </devdoc>
        public static Brush Thistle
        {
            get
            {
                return new SolidBrush(Color.Thistle);
            }
        }

        /// <devdoc>
        ///     The color Tomato
        /// </devdoc>
        public static Brush Tomato
        {
            get
            {
                return new SolidBrush(Color.Tomato);
            }
        }

        /// <devdoc>
        ///     The color Transparent
        /// </devdoc>
        public static Brush Transparent
        {
            // This brush paints with whatever alpha Color.Transparent carries. It is built the
            // same way as every opaque entry, with no special case for painting nothing.
            get
            {
                // A caller that wants to skip drawing for this colour must test for it itself.
                // This getter still returns a real brush object, never null.
                return new SolidBrush(Color.Transparent);
            }
        }

        /// <devdoc>
        ///     The color Turquoise
        /// </devdoc>
        public static Brush Turquoise
        {
            get
            {
                return new SolidBrush(Color.Turquoise);
            }
        }

        /// <devdoc>
        ///     The color Violet
        /// </devdoc>
        public static Brush Violet
        {
            get
            {
                return new SolidBrush(Color.Violet);
            }
        }

        /// <devdoc>
        ///     The color Wheat
        /// </devdoc>
        public static Brush Wheat
        {
            get
            {
                return new SolidBrush(Color.Wheat);
            }
        }

        /// <devdoc>
        ///     The color White
        /// </devdoc>
        public static Brush White
        {
            // White and Black are the fills read most often for cell backgrounds and text. The
            // per-read allocation cost falls mostly on these two.
            get
            {
                // Whatever releases brushes elsewhere in the drawing layer must release this one
                // too. The class keeps no reference to it after returning.
                return new SolidBrush(Color.White);
            }
        }

        /// <devdoc>
        ///     The color WhiteSmoke
        /// </devdoc>
        public static Brush WhiteSmoke
        {
            get
            {
                return new SolidBrush(Color.WhiteSmoke);
            }
        }

        /// <devdoc>
        ///     The color Yellow
        /// </devdoc>
        public static Brush Yellow
        {
            get
            {
                return new SolidBrush(Color.Yellow);
            }
        }

        /// <devdoc>
        ///     The color YellowGreen
        /// </devdoc>
        public static Brush YellowGreen
        {
            // Each property's name must stay equal to the Color member it wraps. Code that looks
            // colours up by name relies on this one-to-one pairing.
            get
            {
                // Adding a colour means adding a Color member and a property here with the same
                // name. Either one alone leaves the name unavailable as a fill.
                return new SolidBrush(Color.YellowGreen);
            }
        }
    }
}
