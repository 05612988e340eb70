using System.Drawing;
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;
using Aspose.Font.Rendering;

namespace Aspose.Font.Renderers {
    /// <summary>
    /// Base for glyph renderers. Each RenderGlyph overload builds one combined matrix and then
    /// calls one of the two abstract draw methods with the painter given at construction. Overloads
    /// without a matrix pass a newly constructed TransformationMatrix, and uint indices are wrapped
    /// in GlyphUInt32Id.
    /// </summary>
    public abstract class GlyphRendererBase : IGlyphRenderer {
        private IGlyphPainter painter;
        internal abstract void DrawGlyphOutline(TransformationMatrix matrix, Glyph glyph, IGlyphPainter painter);
        internal abstract void DrawIndependentOutline(TransformationMatrix matrix, Glyph glyph, IGlyphPainter painter);
        internal GlyphRendererBase(IGlyphPainter painter) {
            this.painter = painter;
        }

        public void RenderGlyph(IFont font, uint glyphIndex) {
            RenderGlyph(font, glyphIndex, new TransformationMatrix());
        }

        public void RenderGlyph(IFont font, uint glyphIndex, TransformationMatrix glyphPlacementMatrix) {
            RenderGlyph(font, new GlyphUInt32Id(glyphIndex), glyphPlacementMatrix);
        }

        public void RenderGlyph(IFont font, GlyphId glyphId) {
            RenderGlyph(font, glyphId, new TransformationMatrix());
        }

        /// <summary>
        /// If GetGlyphById returns null, nothing is drawn and no error is raised.
        /// </summary>
        public void RenderGlyph(IFont font, GlyphId glyphId, TransformationMatrix glyphPlacementMatrix) {
            TransformationMatrix tm = GetGlyphMatrix(font, glyphId, glyphPlacementMatrix);
            Glyph glyph = GetGlyph(font, glyphId, tm);
            if (glyph == null)
                return;

            DrawGlyphOutline(tm, glyph, painter);
        }

        /// <summary>
        /// The supplied glyph is drawn as given; glyphId is still needed because, for CFF fonts, it
        /// selects the font matrix.
        /// </summary>
        public void RenderGlyph(IFont font, GlyphId glyphId, Glyph glyph, TransformationMatrix glyphPlacementMatrix) {
            TransformationMatrix tm = GetGlyphMatrix(font, glyphId, glyphPlacementMatrix);
            if (glyph == null)
                return;

            DrawGlyphOutline(tm, glyph, painter);
        }

        public void RenderIndependentGlyphPath(IFont font, GlyphId glyphId, Glyph glyph, TransformationMatrix glyphPlacementMatrix) {
            TransformationMatrix tm = GetGlyphMatrix(font, glyphId, glyphPlacementMatrix);
            if (glyph == null)
                return;

            DrawIndependentOutline(tm, glyph, painter);
        }

        private TransformationMatrix GetGlyphMatrix(IFont font, GlyphId glyphId, TransformationMatrix placementMatrix) {
            // Copies the placement field by field into a new matrix, so the caller's matrix object
            // is not the one passed to Multiply.
            TransformationMatrix tm = new TransformationMatrix();
            tm.A = placementMatrix.A;
            tm.B = placementMatrix.B;
            tm.C = placementMatrix.C;
            tm.D = placementMatrix.D;
            tm.TX = placementMatrix.TX;
            tm.TY = placementMatrix.TY;
            // A CFF font gets a per-glyph font matrix, and this cast requires Metrics to be a
            // CffFontMetrics. Other fonts use the single FontMatrix. In both cases the font matrix
            // is the receiver of Multiply, with the placement as its argument.
            if (font.FontType == FontType.CFF)
                tm = ((CffFontMetrics)font.Metrics).GetFontMatrixForGlyph(glyphId).Multiply(tm);
            else
                tm = font.Metrics.FontMatrix.Multiply(tm);

            return tm;
        }

        private static Glyph GetGlyph(IFont font, GlyphId glyphId, TransformationMatrix matrix) {
            return font.GlyphAccessor.GetGlyphById(glyphId);
        }
    }
}
