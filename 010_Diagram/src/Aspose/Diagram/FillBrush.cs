/*
 * Base for pattern-type fill resources. CreateFill chooses a concrete subclass from the fill's
 * source kind. Subclasses supply the shading type and the pattern transform, and this class writes
 * the shading attributes and the final pattern matrix. A path gradient is treated as circular only
 * when it has one row of eight Bezier control points whose four opposite pairs share a midpoint
 * and a distance. Otherwise it goes through the linear gradient class. Each instance keeps a copy
 * of the render transform taken at construction, to combine with the pattern transform later.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Diagram
{
    internal abstract class FillBrush : MaskEncoder
    {
        protected PdfResourceManager geometryHelper;
        protected LineStyleWriter2 renderer;
        /// <summary>
        /// Cloned at construction, so later changes to the document's render transform do not alter
        /// this fill's matrix.
        /// </summary>
        private readonly TransformMatrix baseTransform;

        internal FillBrush(BlockContext diagram) : base(diagram) {
            geometryHelper = new PdfResourceManager(diagram);
            renderer = new LineStyleWriter2(Document, geometryHelper, this);
            baseTransform = Document.GetSettings().GetRenderContext().GetTransform().Clone();
        }

        internal override void WriteShadingAttributes(StringTableWriter exportData) {
            exportData.WriteText(StringTable.GetString2(-231352829), StringTable.GetString2(-231342201));
            // The shading type value comes from the subclass through GetShadingType.
            exportData.WriteValue(StringTable.GetString2(-231342186), GetShadingType());
        }

        /// <summary>
        /// Texture and Hatch both map to ImageRecord, and LinearGradient maps to
        /// LinearGradientFill. Any other source kind throws NotSupportedException.
        /// </summary>
        internal static FillBrush CreateFill(MarkupNode fill, BlockContext d) {
            switch (fill.GetSource()) {
                case Aspose.Diagram.FillKind.Texture:
                    return new ImageRecord(d, (TextureBrushSettings)fill);
                case Aspose.Diagram.FillKind.Hatch:
                    return new ImageRecord(d, (HatchBrushInfo)fill);
                case Aspose.Diagram.FillKind.LinearGradient:
                    return new LinearGradientFill(d, (GradientBrush)fill);
                case Aspose.Diagram.FillKind.PathGradient:
                    // A circular path gradient gets GradientFillRecord. Any other path gradient is
                    // rendered as linear from the object returned by its GetTransform.
                    if (IsCircularGradient(fill))
                        return new GradientFillRecord(d, (PathGradientBrushModel)fill);
                    else
                        return new LinearGradientFill(d, (GradientBrush)((PathGradientBrushModel)fill).GetTransform());
                default:
                    throw new NotSupportedException(StringTable.GetString2(-231342495));
            }
        }

        protected abstract int GetShadingType();

        protected abstract TransformMatrix GetPatternTransform();

        /// <summary>
        /// Returns null unless the colour blend has exactly one row of exactly eight items, all of
        /// which are BezierSegment2.
        /// </summary>
        private static BezierSegment2[] GetControlPoints(PathGradientBrushModel fill) {
            // The fill is handled only when it holds one row of exactly eight points
            if (fill.GetColorBlend().GetCount() == 1) {
                GeometryPath pointsRow = (GeometryPath)fill.GetColorBlend()[0];
                if (pointsRow.GetCount() == 8) {
                    BezierSegment2[] result = new BezierSegment2[8];

                    for (int i = 0; i < pointsRow.GetCount(); i++) {
                        if (pointsRow[i] is BezierSegment2)
                            result[i] = (BezierSegment2)pointsRow[i];
                        else
                            return null;
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Pairs point i with point i+4. Example: (1,0)/(-1,0), (0,1)/(0,-1) and two diagonal pairs
        /// through the origin of the same length all give the midpoint (0,0) and a distance of 2,
        /// so the fill is circular.
        /// </summary>
        private static bool IsCircularGradient(MarkupNode fill) {
            BezierSegment2[] points = GetControlPoints((PathGradientBrushModel)fill);
            if (points == null || points.Length != 8)
                return false;

            // Opposite points must share one center and one radius
            PointF center0 = GetMidpoint(points[0].GetPosition().ToPointF(), points[4].GetPosition().ToPointF());
            PointF center1 = GetMidpoint(points[1].GetPosition().ToPointF(), points[5].GetPosition().ToPointF());
            PointF center2 = GetMidpoint(points[2].GetPosition().ToPointF(), points[6].GetPosition().ToPointF());
            PointF center3 = GetMidpoint(points[3].GetPosition().ToPointF(), points[7].GetPosition().ToPointF());
            if (AreEqual(center0, center1) && AreEqual(center0, center2) && AreEqual(center0, center3)) {
                float radius0 = GetDistance(points[0].GetPosition().ToPointF(), points[4].GetPosition().ToPointF());
                float radius1 = GetDistance(points[1].GetPosition().ToPointF(), points[5].GetPosition().ToPointF());
                float radius2 = GetDistance(points[2].GetPosition().ToPointF(), points[6].GetPosition().ToPointF());
                float radius3 = GetDistance(points[3].GetPosition().ToPointF(), points[7].GetPosition().ToPointF());
                return AreEqual(radius0, radius1) && AreEqual(radius0, radius2) && AreEqual(radius0, radius3);
            }
            return false;
        }
        private static bool AreEqual(PointF point1, PointF point2) {
            return AreEqual(point1.X, point2.X) && AreEqual(point1.Y, point2.Y);
        }

        private static bool AreEqual(float value1, float value2) {
            // Absolute tolerance of 1e-6. For large coordinates this is close to exact equality.
            return Math.Abs(value1 - value2) < 0.000001;
        }

        private static PointF GetMidpoint(PointF xy1, PointF xy2) {
            return new PointF((xy1.X + xy2.X) / 2, (xy1.Y + xy2.Y) / 2);
        }

        private static float GetDistance(PointF xy1, PointF xy2) {
            // Euclidean distance. For (0,0) and (3,4) it gives 5.
            return (float)Math.Sqrt(Math.Pow(xy1.X - xy2.X, 2) + Math.Pow(xy1.Y - xy2.Y, 2));
        }

        #region transform

        /// <summary>
        /// Without a pattern transform, the matrix is a uniform scale by one pixel expressed in
        /// points, with no translation.
        /// </summary>
        protected void WriteTransform(StringTableWriter exportData) {
            TransformMatrix mat;
            if (GetPatternTransform() == null)
            {
                float offs = (float)UnitConverter2.PixelsToPoints(1);
                mat = new TransformMatrix(offs, 0, 0, offs, 0, 0);
            }
            else
            {
                mat = GetPatternTransform().Clone();
                TransformMatrix stdMat = baseTransform.Clone();
                stdMat.Scale((float)UnitConverter2.InchesToPoints(1), (float)UnitConverter2.InchesToPoints(1));
                // Appending means the pattern transform is applied first, then the saved render
                // transform scaled by one inch in points.
                mat.Multiply(stdMat, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            exportData.WriteValue(StringTable.GetString2(-231356151), mat);
        }

        #endregion
        #region kind

        /// <summary>
        /// Every fill built here reports itself as a pattern resource.
        /// </summary>
        internal override ResourceKind FillKind()
        {
            return ResourceKind.Pattern;
        }

        #endregion
    }
}
