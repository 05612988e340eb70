/*
 * Tracks which characters are drawn with one TrueType font and writes that font as WOFF data
 * inside a CSS font face. ContributeChars looks up each character's glyph index in a TTFontSubset
 * built from the font. Write serializes the subset, converts it to WOFF and passes the bytes, with
 * the font's family name and style, to an SvgFontFace. ContributeChars is meant to run for all
 * text before Write.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System.IO;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Internal.Rendering
{
    internal class SvgFont : SvgObject
    {
        private TTFontSubset mFontSubset;
        private TTFont mTTFont;

        internal SvgFont(SvgContext context, TTFont ttFont)
            : base(context)
        {
            mTTFont = ttFont;
            mFontSubset = new TTFontSubset(ttFont, false, true);
        }

        internal void ContributeChars(string text)
        {
            // The text is turned into Int32Char values so each character is handled through its
            // CharCode.
            Int32Char[] chars = Int32CharUtil.Instance.StringToInt32CharArray(text);
            for (int i = 0; i < chars.Length; i++)
            {
                int code = chars[i].CharCode;
                // The returned glyph index is not used; the lookup is made for its effect on the
                // subset.
                mFontSubset.CharToGlyphIndex(code);
            }
        }

        internal void SubsetFont(System.IO.Stream dstStream)
        {
            mFontSubset.WriteToStream(dstStream, true, false);
        }

        internal override void Write(XmlTextWriter writer)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (MemoryStream stream2 = new MemoryStream())
                {
                    SubsetFont(stream);
                    // SubsetFont leaves the stream at its end, so it is rewound before the
                    // converter reads the TTF bytes.
                    stream.Position = 0;
                    TtfToWoffConverter.ConvertTtfToWoff(stream, stream2);
                    byte[] data = stream2.ToArray();
                    SvgFontFace fontFace = new SvgFontFace(this.mContext, this.mTTFont.FamilyName
                        , this.mTTFont.Style, data);
                    fontFace.Write(writer);
                }
            }
        }
    }
}
