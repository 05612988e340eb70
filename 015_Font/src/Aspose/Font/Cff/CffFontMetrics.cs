namespace Aspose.Font.Cff
{
    using Aspose.Font.Glyphs;

    /// <summary>
    /// Describe the Cff font metrics.
    /// </summary>
    public class CffFontMetrics : FontMetrics
    {
        private CffFont font;
        private uint unitsPerEM;
        private object unitsPerEmLock = new object();

        internal CffFontMetrics(CffFont cffCffFont)
        {
            this.font = cffCffFont;
        }

        /// <summary>
        /// Gets distance from baseline of highest ascender.
        /// </summary>
        public override double Ascender
        {
            get { return this.FontBBox.YMax; }
        }

        /// <summary>
        /// Gets distance below baseline of lowest descender.
        /// </summary>
        public override double Descender
        {
            get { return this.FontBBox.YMin; }
        }

        /// <summary>
        /// Gets the FontBBox from root dictionary in CFF font program.
        /// </summary>
        public override FontBBox FontBBox
        {
            get { return this.font.GetInnerFont().GetParser().GetFontBBox(); }
        }

        /// <summary>
        /// Gets the FontMatrix from root dictionary in CFF font program.
        /// </summary>
        public override TransformationMatrix FontMatrix
        {
            // Falls back to the default matrix when the root dictionary has no FontMatrix.
            get { return this.font.GetInnerFont().GetParser().GetFontMatrix() ?? FontDefaults.FontMatrix; }
        }

        /// <summary>
        /// Get font matrix for glyph.
        /// </summary>
        /// <param name="glyphId">Glyph Id.</param>
        /// <returns>FontMatrix.</returns>
        public TransformationMatrix GetFontMatrixForGlyph(GlyphId glyphId)
        {
            int gidInt;

            // Any id that is not a GlyphUInt32Id is treated as a GlyphStringId and resolved
            // through the font.
            if (glyphId is GlyphUInt32Id)
            {
                gidInt = (int)((GlyphUInt32Id)glyphId).Value;
            }
            else
            {
                gidInt = this.font.GetGidForCodeString(((GlyphStringId)glyphId).Value);
            }

            CffFont2 charStringsParentFont = CffFontUtil.GetFontDictForGlyph(this.font, (uint)gidInt);
            // The glyph's own font dictionary matrix is used only when that dictionary is not the
            // inner font and has its own entry. It is combined with the root matrix when the root
            // has one too.
            if ((charStringsParentFont != this.font.GetInnerFont()) && (charStringsParentFont.GetParser().GetFontMatrixEntry() != null))
            {
                if (this.font.GetInnerFont().GetParser().GetFontMatrixEntry() != null)
                {
                    return charStringsParentFont.GetParser().GetFontMatrix().Multiply(this.font.GetInnerFont().GetParser().GetFontMatrix());
                }
                else
                {
                    return charStringsParentFont.GetParser().GetFontMatrix();
                }
            }
            else
            {
                return this.FontMatrix;
            }
        }

        /// <summary>
        /// Gets the unitsPerEM for cff font. It is calculating from 'FontMatrix' in root dictionary (can be 1000 or 2048 typically).
        /// </summary>
        public override uint UnitsPerEM
        {
            get
            {
                // Zero means not yet computed; the second check inside the lock stops two threads
                // from both computing it.
                if (this.unitsPerEM == 0)
                {
                    lock (this.unitsPerEmLock)
                    {
                        if (this.unitsPerEM == 0)
                        {
                            // The reciprocal of the matrix's x scale, cast to uint. For example, A
                            // = 0.001 gives 1000.
                            this.unitsPerEM = (uint)(1 / this.FontMatrix.A);
                        }
                    }
                }

                return this.unitsPerEM;
            }
        }

        /// <summary>
        /// Gets the width of the glyph.
        /// </summary>
        /// <param name="glyphId">The GlyphId.</param>
        /// <returns>Width of the glyph.</returns>
        public override double GetGlyphWidth(GlyphId glyphId)
        {
            double widthFromHMetrics = base.GetGlyphWidth(glyphId);

            // if we haven't found a hmetrics value for glyphId, then we search for the glyphId and take it's width from there
            if (widthFromHMetrics == 0.0)
            {
                Glyph glyph = this.font.GetGlyphById(glyphId);
                if (glyph != null)
                {
                    return glyph.WidthVectorX;
                }
            }

            return widthFromHMetrics;
        }

        /// <summary>
        /// Sets the width of the glyph.
        /// </summary>
        /// <param name="value">Width of the glyph.</param>
        /// <param name="glyphId">The GlyphId.</param>
        public override void SetGlyphWidth(GlyphId glyphId, double value)
        {
            int gidInt;

            if (glyphId as GlyphUInt32Id != null)
            {
                gidInt = (int)(glyphId as GlyphUInt32Id).Value;
            }
            else
            {
                gidInt = this.font.GetGidForCodeString((glyphId as GlyphStringId).Value);
            }

            // Checked before the dictionary lookup, so a bad index fails before any table is
            // created.
            CffFontUtil.ValidateCharStringIndex(this.font, gidInt);

            CffFont2 charStringsParentFont = CffFontUtil.GetFontDictForGlyph(this.font, (uint)gidInt);

            // Creates an empty table on first use so that GetPadding can be read.
            if (charStringsParentFont.GetTable() == null)
            {
                charStringsParentFont.SetTable(new RenderingOptions());
            }

            int graphWidthInChars = charStringsParentFont.GetTable().GetPadding();
            double graphWidthDelta = value - graphWidthInChars;

            // The delta is truncated toward zero. For example, value 612.7 with padding 100 writes
            // 512.
            GlyphCharStringWriter.WriteCharString(this.font, glyphId, (int)graphWidthDelta);
        }

        /// <summary>
        /// Measures length of string.
        /// </summary>
        /// <param name="unicode">unicode string.</param>
        /// <param name="fontSize">glyph font size.</param>
        /// <returns>length of string.</returns>
        public override double MeasureString(string unicode, double fontSize)
        {
            double res = 0.0;
            // Each UTF-16 char is looked up separately. Chars without a glyph add nothing.
            for (int i = 0; i < unicode.Length; i++)
            {
                GlyphId gid = this.font.Encoding.UnicodeToGid(unicode[i]);
                Glyph glyph = this.font.GetGlyphById(gid);
                if (glyph != null)
                {
                    res += glyph.WidthVectorX;
                }
            }

            // Scales by the font's units per em. For example, a total of 1500 at size 12 with 1000 units per em gives 18.
            return res * fontSize / this.UnitsPerEM;
        }

        internal override int GetGlyphHashCode(GlyphId text)
        {
            GlyphUInt32Id uintId;
            // Numeric ids hash by their value, so equal ids built separately get the same hash.
            if ((uintId = text as GlyphUInt32Id) != null)
            {
                return uintId.Value.GetHashCode();
            }

            return text.GetHashCode();
        }
    }
}
