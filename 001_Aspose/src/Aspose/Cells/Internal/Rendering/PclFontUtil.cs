/*
 * Maps a Windows font, given by family name and style, to a PCL printer font name, and reports
 * when bold has to be imitated. GetPclFontInfo first checks fonts the user registered, then a
 * built-in table of printer-resident fonts. Both lookups use a key made of the family plus a "
 * Bold"/" Italic" suffix, which GetFontNameWithStyle builds. A family that is not in the built-in
 * family set is swapped for Arial with the same style before the table lookup. When a built-in
 * family lacks the exact styled face, the code falls back through nearby styles and sets
 * IsSimulateBold where a regular or italic face stands in for a bold one. Both tables are filled
 * once in the static constructor and only read afterwards.
 */
using System.Drawing;
using System.Collections;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclFontUtil
    {
        /// <summary>
        /// Built-in font table, keyed by display name with style words. Values are space-padded
        /// printer names with tags such as Bd, It or Md at the end. Lookups use Hashtable's default
        /// comparer, so the case must match exactly.
        /// </summary>
        static readonly Hashtable mInternalFonts;
        /// <summary>
        /// Set of family names that count as built-in. Values are null and only ContainsKey is
        /// used. Some names here, such as "Univers", have no entry of their own in mInternalFonts,
        /// so a plain-style lookup for them has to go through the fallbacks.
        /// </summary>
        static readonly Hashtable mInternalFontFamilies;
        /// <summary>
        /// Family used in place of any family not in mInternalFontFamilies; all four of its style
        /// variants are in mInternalFonts.
        /// </summary>
        static readonly string mDefaultPclName = "Arial";
        
        static PclFontUtil()
        {
            // Internal font names
            mInternalFonts = new Hashtable();
            mInternalFonts.Add("Albertus Extra Bold", "Albertus      Xb");
            mInternalFonts.Add("Albertus Medium", "Albertus      Md");
            mInternalFonts.Add("Antique Olive", "AntiqOlive      ");
            mInternalFonts.Add("Antique Olive Bold", "AntiqOlive    Bd");
            mInternalFonts.Add("Antique Olive Italic", "AntiqOlive    It");
            mInternalFonts.Add("Arial", "Arial           ");
            mInternalFonts.Add("Arial Bold", "Arial         Bd");
            mInternalFonts.Add("Arial Bold Italic", "Arial       BdIt");
            mInternalFonts.Add("Arial Italic", "Arial         It");
            mInternalFonts.Add("CG Omega", "CG Omega        ");
            mInternalFonts.Add("CG Omega Bold", "CG Omega      Bd");
            mInternalFonts.Add("CG Omega Bold Italic", "CG Omega    BdIt");
            mInternalFonts.Add("CG Omega Italic", "CG Omega      It");
            mInternalFonts.Add("CG Times", "CG Times        ");
            mInternalFonts.Add("CG Times Bold", "CG Times      Bd");
            mInternalFonts.Add("CG Times Bold Italic", "CG Times    BdIt");
            mInternalFonts.Add("CG Times Italic", "CG Times      It");
            mInternalFonts.Add("Clarendon Bold Condensed", "Clarendon   CdBd");
            mInternalFonts.Add("Coronet", "Coronet         ");
            mInternalFonts.Add("Courier", "Courier         ");
            mInternalFonts.Add("Courier Bold", "Courier       Bd");
            mInternalFonts.Add("Courier Bold Italic", "Courier     BdIt");
            mInternalFonts.Add("Courier Italic", "Courier       It");
            mInternalFonts.Add("Garamond Antiqua", "Garamond Antiqua");
            mInternalFonts.Add("Garamond Halbfett", "Garamond     Hlb");
            mInternalFonts.Add("Garamond Kursiv", "Garamond    Krsv");
            mInternalFonts.Add("Garamond Kursiv Halbfett", "Garamond KrsvHlb");
            mInternalFonts.Add("Letter Gothic", "LetterGothic    ");
            mInternalFonts.Add("Letter Gothic Bold", "LetterGothic  Bd");
            mInternalFonts.Add("Letter Gothic Italic", "LetterGothic  It");
            mInternalFonts.Add("Line Printer 0N", "Line Printer  0N");
            mInternalFonts.Add("Line Printer 10U", "Line Printer 10U");
            mInternalFonts.Add("Line Printer 11U", "Line Printer 11U");
            mInternalFonts.Add("Line Printer 12U", "Line Printer 12U");
            mInternalFonts.Add("Line Printer 1U", "Line Printer  1U");
            mInternalFonts.Add("Line Printer 2N", "Line Printer  2N");
            mInternalFonts.Add("Line Printer 5N", "Line Printer  5N");
            mInternalFonts.Add("Line Printer 8U", "Line Printer  8U");
            mInternalFonts.Add("Marigold", "Marigold        ");
            mInternalFonts.Add("Symbol", "Symbol          ");
            mInternalFonts.Add("Times New Roman", "TimeNewRmn      ");
            mInternalFonts.Add("Times New Roman Bold", "TimeNewRmn    Bd");
            mInternalFonts.Add("Times New Roman Bold Italic", "TimeNewRmn  BdIt");
            mInternalFonts.Add("Times New Roman Italic", "TimeNewRmn    It");
            mInternalFonts.Add("Univers Bold", "Univers       Bd");
            mInternalFonts.Add("Univers Bold Condensed Italic", "Univers   CdBdIt");
            mInternalFonts.Add("Univers Bold Italic", "Univers     BdIt");
            mInternalFonts.Add("Univers Medium", "Univers       Md");
            mInternalFonts.Add("Univers Medium Condensed", "Univers     CdMd");
            mInternalFonts.Add("Univers Medium Condensed Italic", "Univers   CdMdIt");
            mInternalFonts.Add("Univers Medium Italic", "Univers     MdIt");
            mInternalFonts.Add("Wingdings", "Wingdings       ");

            // Internal font family names
            mInternalFontFamilies = new Hashtable();
            mInternalFontFamilies.Add("Albertus Extra Bold", null);
            mInternalFontFamilies.Add("Albertus Medium", null);
            mInternalFontFamilies.Add("Antique Olive", null);
            mInternalFontFamilies.Add("Arial", null);
            mInternalFontFamilies.Add("CG Omega", null);
            mInternalFontFamilies.Add("CG Times", null);
            mInternalFontFamilies.Add("Clarendon Bold Condensed", null);
            mInternalFontFamilies.Add("Coronet", null);
            mInternalFontFamilies.Add("Courier", null);
            mInternalFontFamilies.Add("Garamond Antiqua", null);
            mInternalFontFamilies.Add("Garamond Halbfett", null);
            mInternalFontFamilies.Add("Garamond Kursiv", null);
            mInternalFontFamilies.Add("Garamond Kursiv Halbfett", null);
            mInternalFontFamilies.Add("Letter Gothic", null);
            mInternalFontFamilies.Add("Line Printer 0N", null);
            mInternalFontFamilies.Add("Line Printer 10U", null);
            mInternalFontFamilies.Add("Line Printer 11U", null);
            mInternalFontFamilies.Add("Line Printer 12U", null);
            mInternalFontFamilies.Add("Line Printer 1U", null);
            mInternalFontFamilies.Add("Line Printer 2N", null);
            mInternalFontFamilies.Add("Line Printer 5N", null);
            mInternalFontFamilies.Add("Line Printer 8U", null);
            mInternalFontFamilies.Add("Marigold", null);
            mInternalFontFamilies.Add("Symbol", null);
            mInternalFontFamilies.Add("Times New Roman", null);
            mInternalFontFamilies.Add("Univers", null);
            mInternalFontFamilies.Add("Univers Bold Condensed", null);
            mInternalFontFamilies.Add("Univers Medium", null);
            mInternalFontFamilies.Add("Univers Medium Condensed", null);
            mInternalFontFamilies.Add("Wingdings", null);
        }

        /// <summary>
        /// Private so the class is never instantiated; all of its members are static.
        /// </summary>
        private PclFontUtil()
        {
        }

        /// <summary>
        /// Return PCL Font Name and whether it is simulate Bold.
        /// </summary>
        /// <param name="addedFonts">fonts added by user</param>
        /// <param name="glyphsFont">WMF Font</param>
        /// <returns>PCL Font Name</returns>
        internal static PclFontInfo GetPclFontInfo(Hashtable addedFonts, GlyphsFont glyphsFont)
        {
            // Use font added by user
            string fontName = null;
            FontStyle fontStyle = glyphsFont.Style;
            string fontFamilyName = glyphsFont.EnglisName;
            // Example: family "Arial" with FontStyle.Bold | FontStyle.Italic gives the key "Arial
            // Bold Italic"; Underline and Strikeout add nothing to the key.
            string key = GetFontNameWithStyle(fontFamilyName, fontStyle);
            // User-registered fonts win over everything else and come back with IsSimulateBold
            // left at its default.
            fontName = addedFonts[key] as string;
            if (fontName != null)
            {
                return new PclFontInfo(fontName);
            }

            // Use internal font if the font family name is internal
            if (!mInternalFontFamilies.ContainsKey(fontFamilyName))
            {
                // GetFontNameWithStyle yields only four style combinations, and all four Arial
                // variants are in the table. So a non-built-in family always returns at the next
                // lookup, and the fallbacks below are reached only for built-in families.
                key = GetFontNameWithStyle(mDefaultPclName, fontStyle);
            }

            fontName = mInternalFonts[key] as string;
            if (fontName != null)
            {
                return new PclFontInfo(fontName);
            }

            // Add simulate Bold flag
            bool isSimulateBold = false;
            // Example: "Antique Olive" bold italic has no exact entry, but "Antique Olive Italic"
            // exists, so that face is used with bold simulated. For a family lacking the italic
            // face, its bold face is taken instead and italic is not imitated.
            if ((glyphsFont.IsBold) && (glyphsFont.IsItalic))
            {
                // Find matching Italic font
                key = GetFontNameWithStyle(fontFamilyName, FontStyle.Italic);
                fontName = mInternalFonts[key] as string;
                if (fontName != null)
                {
                    // Found
                    isSimulateBold = true;
                }
                else
                {
                    // Find matching Bold font
                    key = GetFontNameWithStyle(fontFamilyName, FontStyle.Bold);
                    fontName = mInternalFonts[key] as string;
                }
            }
            if (fontName == null)
            {
                // Example: "Albertus Medium" requested bold has no bold entry, so its plain entry
                // is used and bold is simulated.
                fontName = mInternalFonts[fontFamilyName] as string;
                if ((glyphsFont.IsBold) && (fontName != null))
                {
                    isSimulateBold = true;
                }
            }

            // Find default Bold font
            if (fontName == null)
            {
                // The remaining fallbacks try the family's Bold, then Italic, then Bold Italic
                // face and never set simulation. For example, "Univers" regular has no plain entry
                // and resolves here to "Univers Bold".
                key = GetFontNameWithStyle(fontFamilyName, FontStyle.Bold);
                fontName = mInternalFonts[key] as string;
            }

            // Find default Italic font
            if (fontName == null)
            {
                key = GetFontNameWithStyle(fontFamilyName, FontStyle.Italic);
                fontName = mInternalFonts[key] as string;
            }

            // Find default Bold Italic font
            if (fontName == null)
            {
                key = GetFontNameWithStyle(fontFamilyName, FontStyle.Bold | FontStyle.Italic);
                fontName = mInternalFonts[key] as string;
            }

            // If no lookup matched, fontName is still null when it is passed to PclFontInfo.
            PclFontInfo fontInfo = new PclFontInfo(fontName);
            fontInfo.IsSimulateBold = isSimulateBold;
            return fontInfo;
        }

        // Add the style suffix to the font family name.
        private static string GetFontNameWithStyle(string fontName, FontStyle style)
        {
            // Appends " Bold" before " Italic", so a combined key always reads "Bold Italic";
            // other FontStyle flags are ignored.
            string result = fontName;

            if ((style & FontStyle.Bold) != 0)
            {
                result += " Bold";
            }

            if ((style & FontStyle.Italic) != 0)
            {
                result += " Italic";
            }

            return result;
        }

    }
}
