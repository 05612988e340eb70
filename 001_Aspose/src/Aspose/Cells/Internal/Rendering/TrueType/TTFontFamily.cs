/*
 * Groups the faces of one font family by FontStyle and picks the closest stored face for a
 * requested style.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Internal.Rendering.All.Types;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class TTFontFamily
    {
        readonly string mFamilyName;
        readonly Hashtable mFonts;

        internal TTFontFamily(string familyName)
        {
            this.mFamilyName = familyName;
            this.mFonts = new Hashtable();
        }

        internal string FamilyName
        {
            get
            {
                return this.mFamilyName;
            }
        }

        internal int Count
        {
            get { return mFonts.Count; }
        }


        /// <summary>
        /// Stores the face under its Style, replacing any face already held for that style. A null
        /// face throws.
        /// </summary>
        internal void Add(TTFont font)
        {
            if (font == null)
            {
                throw new NullReferenceException("font");
            }
            mFonts[font.Style] = font;
        }

        /// <summary>
        /// Unless isExactStyle is set, falls back in this order: drop Underline, drop Strikeout,
        /// keep only Bold and Italic, the Bold part alone, the Italic part alone, Regular, then any
        /// stored face. Underline and Strikeout are removed one at a time, so
        /// Bold|Underline|Strikeout tries Bold|Strikeout and Bold|Underline before Bold. Returns
        /// null only for an empty family or a missed exact match.
        /// </summary>
        internal TTFont GetFont(FontStyle style, bool isExactStyle)
        {
            TTFont font = (TTFont)mFonts[style];

            if (font != null)
            {
                return font;
            }
            else if (isExactStyle)
            {
                return null;
            }

            FontStyle test = style & ~FontStyle.Underline;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }


            test = style & ~FontStyle.Strikeout;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }

            FontStyle tmpStyle = style & (FontStyle.Bold | FontStyle.Italic);
            test = tmpStyle;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }


            test = tmpStyle & ~FontStyle.Italic;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }


            test = tmpStyle & ~FontStyle.Bold;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }

            test = FontStyle.Regular;
            font = (TTFont)mFonts[test];

            if (font != null)
            {
                return font;
            }
            // Hashtable order is unspecified, so which face is returned here is not fixed.
            foreach (object o in mFonts.Values)
            {
                return (TTFont)o;
            }

            return null;
        }
    }
}
