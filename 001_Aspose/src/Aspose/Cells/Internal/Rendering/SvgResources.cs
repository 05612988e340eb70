/*
 * Collects the fonts used in an SVG so that each one is written once. FetchFont keys fonts by
 * family name plus style and creates an SvgFont only on the first request for that key. Callers
 * add characters to the returned SvgFont. Write later emits a style element that holds each font's
 * @font-face rule, and it writes nothing when no font was fetched.
 */
using System.Collections;
using System.Drawing;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Internal.Rendering
{
    internal class SvgResources : SvgObject
    {
        /// <summary>
        /// 字体
        /// </summary>
        internal SortedList  mFonts=new SortedList ();

        /// <summary>
        /// SvgResource的构造函数
        /// </summary>
        internal SvgResources(SvgContext context)
            : base(context)
        {
         
        }
        /// <summary>
        /// 获取字体的hash值
        /// </summary>
        private static string  GetFontHash(string  familyName,FontStyle style)
        {
            // The key is the family name followed by the style's numeric value as text, so the
            // same family in two styles gives two keys.
            return familyName +Aspose.Cells.Internal.Porting.PalFormatter.IntToStr ( (int) style);
        }
        internal SvgFont FetchFont(GlyphsFont glyphsFont)
        {
            Aspose.Cells.Internal.Rendering.TrueType.TTFont font = glyphsFont.TTFont;
            string hash = GetFontHash(font.FamilyName,font.Style);
            // The SortedList indexer returns null for a missing key, which signals that this font
            // has not been fetched yet.
            SvgFont svgFont = (SvgFont)mFonts[hash];
            if (svgFont == null)
            {
                svgFont = new SvgFont(mContext,glyphsFont.TTFont);
                mFonts[hash ] = svgFont;
            }
            return svgFont;
        }
        internal override void Write(XmlTextWriter writer)
        {
            if (mFonts.Count > 0)
            {

                writer.WriteStartElement("style");

                // SortedList enumerates its entries in key order, so the rules appear sorted by
                // key, not in the order the fonts were fetched.
                foreach (DictionaryEntry entry in mFonts)
                {
                    SvgFont font = (SvgFont)entry.Value;
                    font.Write(writer);
                }




                writer.WriteEndElement();
            }
        }
    }
}
