/*
 * Renders a glyph by turning its segment path into a PathOutline and applying the matrix. It then
 * replays the segments as move, line, curve and close calls on the painter. Both entry points
 * share DrawOutline and differ only in the path handed to CreateOutline.
 */
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;
using Aspose.Font.Rendering;
using Aspose.Font.RenderingPath;

namespace Aspose.Font.Renderers {
    public class GlyphOutlineRenderer : GlyphRendererBase {
        public GlyphOutlineRenderer(IGlyphPainter painter) : base(painter) {
        }

        internal override void DrawGlyphOutline(TransformationMatrix matrix, Glyph glyph, IGlyphPainter painter) {
            PathOutline outline = ErrorLogger.Instance().GetFallbackProvider().CreateOutline(glyph.Path);
            DrawOutline(outline, matrix, painter);
        }

        internal override void DrawIndependentOutline(TransformationMatrix matrix, Glyph glyph, IGlyphPainter painter) {
            // Hands CreateOutline a clone of the glyph's path instead of the path itself; the as
            // cast yields null if the clone is not a SegmentPath.
            PathOutline outline = ErrorLogger.Instance().GetFallbackProvider().CreateOutline(glyph.Path.Clone() as SegmentPath);
            DrawOutline(outline, matrix, painter);
        }

        private void DrawOutline(PathOutline outline, TransformationMatrix matrix, IGlyphPainter painter) {
            // The matrix is applied before the TX, TY offset. Both steps run before the painter
            // check, so a painter without outline support still costs the transform but receives
            // no calls.
            outline.Transform(matrix);
            outline.Translate(matrix.TX, matrix.TY);
            IGlyphOutlinePainter outlinePainter = painter as IGlyphOutlinePainter;
            if (outlinePainter == null) {
                return;
            }
            MoveTo moveTo;
            LineTo lineTo;
            CurveTo curveTo;
            foreach (IPathSegment segment in outline.ToSegmentPath().Segments) {
                if ((moveTo = segment as MoveTo) != null) {
                    outlinePainter.MoveTo(moveTo);
                    continue;
                }
                if ((lineTo = segment as LineTo) != null) {
                    outlinePainter.LineTo(lineTo);
                    continue;
                }
                if ((curveTo = segment as CurveTo) != null) {
                    outlinePainter.CurveTo(curveTo);
                    continue;
                }
                if (segment is ClosePath) {
                    outlinePainter.ClosePath();
                }

            }
        }
    }
}
