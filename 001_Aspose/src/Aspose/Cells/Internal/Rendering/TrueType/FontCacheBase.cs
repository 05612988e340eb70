/*
 * Font lookup front end that forwards nearly every call to the FontCacheImplementation a subclass
 * supplies through FontCacheImp. GetFont first maps the family name through GetEnglishFamilyName
 * and turns any exception into null. FetchFont passes the name unchanged and lets exceptions
 * through. IsFontCanShowText builds on GetFont to check, code point by code point, that a font's
 * glyph table covers a string.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Rendering.TrueType.UcdUtils;
using System.Drawing;


namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal abstract class FontCacheBase
    {
        protected abstract FontCacheImplementation FontCacheImp { get; }        

        public virtual System.Drawing.Text.PrivateFontCollection GetNetPrivateFontCollection(FontData data)
        {
            return FontCacheImp.GetNetPrivateFontCollection(data);
        }

        /// <summary>
        /// Any exception from the name mapping or the lookup yields null, so callers see a missing
        /// font instead of an error.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public virtual TTFont GetFont(string familyName, FontStyle style, bool isExactStyle)
        {
            TTFont font = null;
            try
            {
                font
                    = FontCacheImp.GetFont(FontCacheImp.GetEnglishFamilyName(familyName),
                        style, isExactStyle);
            }
            catch 
            {
                font = null;
            }

            return font;
        }

        /// <summary>
        /// Unlike GetFont, this passes the family name as given and does not catch exceptions.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public virtual TTFont FetchFont(string familyName, FontStyle style, bool isExactStyle)
        {
            return FontCacheImp.FetchFont(familyName,
                style, isExactStyle);
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public virtual GlyphsFont FetchGlyphsFont(string name, float sizeInPoints, FontStyle style)
        {
            return FontCacheImp.FetchGlyphsFont(name, sizeInPoints, style);
        }


        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public bool IsFontCanShowText(string fontName, FontStyle fontStyle, string text)
        {
            return IsFontCanShowText(fontName, fontStyle, text, false);
        }
        
        /// <summary>
        /// Returns false when no font is found, when bold is both checked and requested but the
        /// found font lacks it, or at the first code point missing from the glyph table. Line feeds
        /// (10) and carriage returns (13) are skipped, so empty text or text of only line breaks
        /// gives true. Example: "A", line feed, "B" checks only 65 and 66.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public bool IsFontCanShowText(string fontName, FontStyle fontStyle, string text, bool isCheckBold)
        {
            TTFont font 
                = GetFont(fontName, fontStyle, false);
            if (font == null)
            {
                return false;
            }
            if (isCheckBold && (fontStyle & FontStyle.Bold) != 0)
            {
                if ((font.Style & FontStyle.Bold) == 0)
                {
                    return false;
                }
            }
            Int32Char[] int32Chars;
            int32Chars = Int32CharUtil.Instance.StringToInt32CharArray(text);
            for (int i = 0; i < int32Chars.Length; i++)
            {
                int charCode = int32Chars[i].CharCode;
                if (charCode == 10 || charCode == 13) continue;
                if (!font.Glyphs.ContainsChar(charCode))
                {
                    return false;
                }
            }
            return true;
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public virtual TTFont FindFont(FontStyle fontstyle, int c)
        {
            return FontCacheImp.FindFont(fontstyle, c);
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public virtual TTFont FindFont(FontStyle fontstyle, string text)
        {
            return FontCacheImp.FindFont(fontstyle, text);
        }
        
        [Aspose.Cells.Internal.Porting.JavaThrows(false)]
        public virtual string GetEnglishFamilyName(string originalFamilyName)
        {
            return FontCacheImp.GetEnglishFamilyName(originalFamilyName);
        }

        public SkiaSharp.SKTypeface FetchTypeface(string familyName, FontStyle fontStyle)
        {
            return FontCacheImp.FetchTypeface(familyName, fontStyle);
        }
    }
}
