/*
 * Couples a TrueType font fetched from the shared font cache with its metrics in points for one
 * size, and builds a matching System.Drawing Font on demand. The constructor resolves the font and
 * computes line spacing, ascent, descent and strikeout position once. The static MeasureString
 * methods then work from the TrueType font and the construction size, not from GDI+. The requested
 * style is kept apart from the resolved font's style so that missing bold or italic can be flagged
 * for simulation. The FetchFont overloads obtain instances through the cache rather than
 * constructing them directly.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    internal class GlyphsFont
    {
        private float mConstructSize;
        private string mOriginalFontName = "";
        /// <summary>
        /// Requested style; it can differ from mFont.Style when the cache resolves a face lacking
        /// bold or italic.
        /// </summary>
        private FontStyle mFontStyle;
        /// <summary>
        /// Created on the first GetGdiFont call and then reused, so later calls return it whatever
        /// isUseAllStyle they pass.
        /// </summary>
        private Font mGdiFont;
        private TTFont mFont;
        private readonly float mLineSpacing;
        private readonly float mAscent;
        private readonly float mDescent;
        private readonly float mStrikeoutPosition;
        private static readonly System.Drawing.StringFormat gStringFormat;


        public GlyphsFont(string name, float sizeInPoints, FontStyle style)
        {
            mFontStyle = style;
            mConstructSize = sizeInPoints;

            mFont = FontConfigsHelper.GetFontCache().FetchFont(name, style, false);
            mOriginalFontName = name;

            float emSize = mFont.DesignUnitsToPoints(mFont.EmHeight, sizeInPoints);
            // If the em height converts to practically zero points, design-unit metrics are
            // unusable and the line spacing is split instead: 12pt gives ascent 9.6, descent 2.4
            // and strikeout at 6.
            if (emSize < Single.Epsilon)
            {
                mLineSpacing = mFont.LineSpacingPoint(sizeInPoints);
                mAscent = mLineSpacing * 0.8f;
                mDescent = mLineSpacing * 0.2f;
                mStrikeoutPosition = mLineSpacing * 0.5f;
            }
            else
            {
                mLineSpacing = mFont.LineSpacingPoint(sizeInPoints);
                mAscent = mFont.DesignUnitsToPoints(mFont.Ascent, sizeInPoints);
                mDescent = mFont.DesignUnitsToPoints(mFont.Descent, sizeInPoints);
                mStrikeoutPosition = mFont.DesignUnitsToPoints(mFont.StrikeoutPosition, sizeInPoints);
            }
        }

        public string Name
        {
            get { return mOriginalFontName; }
        }

        public string EnglisName
        {
            get { return mFont.FamilyName; }
        }

        public float Size
        {
            get { return mConstructSize; }
        }
        public FontStyle Style
        {
            get
            {
                return mFontStyle;
            }
            // Changing the style later does not recompute the metrics or a GDI font that was
            // already created.
            set
            {
                mFontStyle = value;
            }
        }


        public bool IsSimulateBold
        {
            // True when bold was requested but the resolved face is not bold, e.g. Bold asked of a
            // family that only yielded a regular face.
            get { return (mFontStyle & FontStyle.Bold) != 0 && (mFont.Style & FontStyle.Bold) == 0; }
        }
        public bool IsSimulateItalic
        {
            get { return (mFontStyle & FontStyle.Italic) != 0 && (mFont.Style & FontStyle.Italic) == 0; }
        }

        public bool IsBold
        {
            get
            {
                return (this.Style & FontStyle.Bold) != 0;
            }
        }
        public bool IsItalic
        {
            get
            {
                return (this.Style & FontStyle.Italic) != 0;
            }
        }
        public bool IsStrikeout
        {
            get
            {
                return (this.Style & FontStyle.Strikeout) != 0;
            }
        }
        public bool IsUnderline
        {
            get
            {
                return (this.Style & FontStyle.Underline) != 0;
            }
        }

        public float LineSpacing
        {
            get { return mLineSpacing; }
        }
        public float Ascent
        {
            get { return mAscent; }
        }
        public float Descent
        {
            get { return mDescent; }
        }
        public float StrikeoutPosition
        {
            get { return mStrikeoutPosition; }
        }

        public TTFont TTFont
        {
            get { return mFont; }
        }

        public Font GdiFont
        {
            get
            {
                return GetGdiFont(false);
            }
        }

        internal Font GetGdiFont(bool isUseAllStyle)
        {
            System.Drawing.FontStyle fontType = this.Style;
            if (!isUseAllStyle)
            {
                // Without isUseAllStyle, Underline is dropped and only Bold, Italic and Strikeout
                // are kept.
                fontType = (this.Style & (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Strikeout));
            }
            if (mGdiFont == null)
            {
                try
                {
                    // The first attempt uses the original name with an explicit GDI charset and
                    // the vertical-font flag set.
                    mGdiFont = new Font(this.Name, mConstructSize, fontType, GraphicsUnit.Point, (byte)(128), true);
                }
                catch
                {
                }
                // Each fallback tries one fixed style, since some families accept only certain
                // styles; Arial with the full style is the last resort.
                if (mGdiFont == null)
                {
                    try
                    {
                        mGdiFont = new Font(this.Name, mConstructSize, System.Drawing.FontStyle.Regular);
                    }
                    catch
                    {
                    }
                }
                if (mGdiFont == null)
                {
                    try
                    {
                        mGdiFont = new Font(this.Name, mConstructSize, System.Drawing.FontStyle.Bold);

                    }
                    catch
                    {
                    }
                }
                if (mGdiFont == null)
                {
                    try
                    {
                        mGdiFont = new Font(this.Name, mConstructSize, System.Drawing.FontStyle.Italic);

                    }
                    catch
                    {
                    }
                }
                if (mGdiFont == null)
                {
                    mGdiFont = new Font("Arial", mConstructSize, this.Style);
                }
            }
            return mGdiFont;
        }

        public static System.Drawing.SizeF MeasureStringPrintview(string text, GlyphsFont glyphsFont)
        {
            // Height is the em height in points, not the line spacing stored by the constructor.
            float tempLineSpacing = glyphsFont.TTFont.DesignUnitsToPoints(glyphsFont.TTFont.EmHeight, glyphsFont.mConstructSize);
            float width = glyphsFont.TTFont.GetTextWidthPoint(text, glyphsFont.mConstructSize);
            return new System.Drawing.SizeF(width, tempLineSpacing);
        }

        /// <summary>
        /// Differs from MeasureStringPrintview only in taking the width from
        /// GetTextAjustedWidthPoint.
        /// </summary>
        public static System.Drawing.SizeF MeasureString(string text, GlyphsFont glyphsFont)
        {
            float tempLineSpacing = glyphsFont.TTFont.DesignUnitsToPoints(glyphsFont.TTFont.EmHeight, glyphsFont.mConstructSize);
            float width = glyphsFont.TTFont.GetTextAjustedWidthPoint(text, glyphsFont.mConstructSize);
            return new System.Drawing.SizeF(width, tempLineSpacing);

        }
        public static GlyphsFont FetchFont(string name, float sizeInPoints, FontStyle style)
        {
            return FontConfigsHelper.GetFontCache().FetchGlyphsFont(name, sizeInPoints, style);
        }

        /// <summary>
        /// isBold and isItalic both true give Bold | Italic; both false give Regular.
        /// </summary>
        public static GlyphsFont FetchFont(string name, float sizeInPoints, bool isBold, bool isItalic)
        {
            FontStyle style = FontStyle.Regular;
            if (isBold) style |= FontStyle.Bold;
            if (isItalic) style |= FontStyle.Italic;
            return FetchFont(name, sizeInPoints, style);
        }

        static GlyphsFont()
        {

            // Built from GenericTypographic with MeasureTrailingSpaces added, so trailing spaces
            // count in measured widths.
            gStringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            gStringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }

        /// <summary>
        /// One shared instance is returned to every caller, so changing its flags affects all later
        /// users.
        /// </summary>
        public static StringFormat StringFormat
        {
            get
            {
                return gStringFormat;
            }
        }
    }
}
