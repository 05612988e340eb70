/// <summary>
/// Draws a rectangle whose top and bottom corners can be rounded with separate radii. Each radius
/// is the shorter side of the bounds times a buyr frame value, divided by a scale. Without a frame,
/// or with fewer than two values, the top gets 16% of the shorter side and the bottom stays square.
/// BuildPaths turns the radii into an outline path and a fill path. GetPath keeps only the outline,
/// and GetInsetBounds shrinks the bounds by a third of each radius.
/// </summary>
internal sealed class RoundedCornerBorder : ShapeBase {
    internal RoundedCornerBorder(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject)options) {
    }
    /// <summary>
    /// Only the outline is kept, so the fill path from BuildPaths is disposed here.
    /// </summary>
    internal override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.RectangleF bounds) {
        System.Drawing.Drawing2D.GraphicsPath[] paths = BuildPaths(RenderContext2, bounds);
        paths[1].Dispose();
        return paths[0];
    }
    internal static System.Drawing.Drawing2D.GraphicsPath[] BuildPaths(ShapeObject shape, System.Drawing.RectangleF bounds) {
        System.Drawing.Drawing2D.GraphicsPath outlinePath;
        float bottomRadius;
        float topRadius = 0;
        bottomRadius = 0f;
        var points = new System.Drawing.PointF[5];
        System.Drawing.Drawing2D.GraphicsPath fillPath;
        // This value is the divisor for the frame values here, while ComputeInnerBounds divides by
        // ShapeScale instead.
        float scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        outlinePath = new System.Drawing.Drawing2D.GraphicsPath();
        fillPath = new System.Drawing.Drawing2D.GraphicsPath();
        if (shape.GetFrame() != null) {
            if (shape.GetFrame().buyr.Count > 1) {
                topRadius = System.Math.Min(bounds.Width, bounds.Height) * System.Convert.ToSingle(shape.GetFrame().buyr[0]) / scale;
                bottomRadius = System.Math.Min(bounds.Width, bounds.Height) * System.Convert.ToSingle(shape.GetFrame().buyr[1]) / scale;
            } else {
                // For example, a 200 by 100 box gets a top radius of 100 * 0.16 = 16 and square
                // bottom corners.
                topRadius = System.Math.Min(bounds.Width, bounds.Height) * 0.16f;
                bottomRadius = 0f;
            }
        } else {
            topRadius = System.Math.Min(bounds.Width, bounds.Height) * 0.16f;
            bottomRadius = 0f;
        }
        // With no rounding, both paths are plain rectangles. Only this branch and the top-only
        // branch add anything to fillPath, so the other shapes return an empty fill path.
        if (topRadius <= 0f && bottomRadius == 0f) {
            outlinePath.AddRectangle(bounds);
            outlinePath.CloseFigure();
            fillPath.AddRectangle(bounds);
        } else {
            System.Drawing.RectangleF arcBounds;
            // When both radii are set, the top corners use arcs of size 2*topRadius and the bottom
            // corners arcs of size 2*bottomRadius. The arcs run clockwise from the top-left, so
            // the path joins each arc to the next with a straight edge.
            if (topRadius != 0f && bottomRadius != 0f) {
                System.Drawing.RectangleF topArc = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(topRadius * 2f, topRadius * 2f));
                System.Drawing.RectangleF bottomArc = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bottomRadius * 2f, bottomRadius * 2f));
                outlinePath.AddArc(topArc, 180f, 90f);
                topArc.X = bounds.Right - topRadius * 2f;
                outlinePath.AddArc(topArc, 270f, 90f);
                bottomArc.X = bounds.Right - bottomRadius * 2f;
                bottomArc.Y = bounds.Bottom - bottomRadius * 2f;
                outlinePath.AddArc(bottomArc, 0f, 90f);
                bottomArc.X = bounds.Left;
                outlinePath.AddArc(bottomArc, 90f, 90f);
                outlinePath.CloseFigure();
            } else {
                System.Drawing.PointF arcPoint;
                float insetX;
                float insetY;
                System.Drawing.RectangleF bottomArcBounds;
                if (topRadius != 0f && bottomRadius == 0f) {
                    arcBounds = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(topRadius * 2f, topRadius * 2f));
                    outlinePath.AddArc(arcBounds, 180f, 90f);
                    // The fill rectangle is anchored at the point ArcMath.apfe returns for the
                    // top-left arc box at 225 degrees.
                    arcPoint = ArcMath.apfe(arcBounds, 225f);
                    arcBounds.X = bounds.Right - topRadius * 2f;
                    outlinePath.AddArc(arcBounds, 270f, 90f);
                    points[0] = new System.Drawing.PointF(bounds.Right, bounds.Bottom);
                    points[1] = new System.Drawing.PointF(bounds.X, bounds.Bottom);
                    // The bottom edge runs right to left, so the figure continues from the
                    // top-right arc and closes back at the top-left arc.
                    outlinePath.AddLine(points[0], points[1]);
                    outlinePath.CloseFigure();
                    // The fill is inset by the anchor's horizontal distance on both sides but by
                    // its vertical distance only at the top, so it reaches the bottom edge. An
                    // anchor 5 units in on each axis of a 200 by 100 box at the origin gives a 190
                    // by 95 rectangle.
                    insetX = arcPoint.X - bounds.X;
                    insetY = arcPoint.Y - bounds.Y;
                    System.Drawing.SizeF innerSize;
                    innerSize = default(System.Drawing.SizeF);
                    innerSize.Width = bounds.Width - insetX * 2f;
                    innerSize.Height = bounds.Height - insetY;
                    fillPath.AddRectangle(new System.Drawing.RectangleF(arcPoint, innerSize));
                } else {
                    // In the bottom-only case, the two bottom arcs are followed by a left-to-right
                    // top edge, and fillPath stays empty.
                    if (topRadius == 0f && bottomRadius != 0f) {
                        bottomArcBounds = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bottomRadius * 2f, bottomRadius * 2f));
                        bottomArcBounds.X = bounds.Right - bottomRadius * 2f;
                        bottomArcBounds.Y = bounds.Bottom - bottomRadius * 2f;
                        outlinePath.AddArc(bottomArcBounds, 0f, 90f);
                        bottomArcBounds.X = bounds.Left;
                        outlinePath.AddArc(bottomArcBounds, 90f, 90f);
                        points[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
                        points[1] = new System.Drawing.PointF(bounds.Right, bounds.Y);
                        outlinePath.AddLine(points[0], points[1]);
                        outlinePath.CloseFigure();
                    }
                }
            }
        }
        // The outline is at index 0 and the fill at index 1; the caller owns both and must dispose
        // them.
        return new System.Drawing.Drawing2D.GraphicsPath[] {outlinePath, fillPath};
    }
    /// <summary>
    /// Computes the interior bounds, then passes them with the canvas and context to
    /// ApplyFlipTransform before returning them.
    /// </summary>
    internal override System.Drawing.RectangleF GetInsetBounds(System.Drawing.RectangleF bounds) {
        System.Drawing.RectangleF inset = this.ComputeInnerBounds(bounds);
        ShapeGeometryHelper.ApplyFlipTransform(this.GraphicsCanvas, inset, base.RenderContext2);
        return inset;
    }
    /// <summary>
    /// Repeats the radius rules of BuildPaths and returns the bounds unchanged when nothing is
    /// rounded.
    /// </summary>
    private System.Drawing.RectangleF ComputeInnerBounds(System.Drawing.RectangleF bounds) {
        float topInset, bottomInset;
        float topRadius = 0;
        float bottomRadius = 0;
        if (RenderContext2.GetFrame() != null) {
            if (RenderContext2.GetFrame().buyr.Count > 1) {
                topRadius = System.Math.Min(bounds.Width, bounds.Height) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
                bottomRadius = System.Math.Min(bounds.Width, bounds.Height) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale;
            } else {
                topRadius = System.Math.Min(bounds.Width, bounds.Height) * 0.16f;
                bottomRadius = 0f;
            }
        } else {
            topRadius = System.Math.Min(bounds.Width, bounds.Height) * 0.16f;
            bottomRadius = 0f;
        }
        if (topRadius <= 0f && bottomRadius == 0f) {
            return bounds;
        } else {
            float leftInset, topEdgeInset, bottomEdgeInset, rightInset;
            System.Drawing.RectangleF result = new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            // Each edge moves in by half of a third of a radius, and the left and right edges use
            // the larger radius. With the default 16-unit top radius on a 200 by 100 box at the
            // origin and xau 1, the result is about (2.67, 2.67, 194.67, 97.33).
            topInset = topRadius / 3f;
            bottomInset = bottomRadius / 3f;
            leftInset = 0f;
            rightInset = 0f;
            topEdgeInset = 0f;
            bottomEdgeInset = 0f;
            // When xau is 1 or 4, the top inset stays at the top; any other value swaps the top
            // and bottom insets.
            if (RenderContext2.xau == 1 || RenderContext2.xau == 4) {
                leftInset = topInset > bottomInset ? topInset : bottomInset;
                rightInset = topInset > bottomInset ? topInset : bottomInset;
                topEdgeInset = topInset;
                bottomEdgeInset = bottomInset;
            } else {
                leftInset = topInset > bottomInset ? topInset : bottomInset;
                rightInset = topInset > bottomInset ? topInset : bottomInset;
                topEdgeInset = bottomInset;
                bottomEdgeInset = topInset;
            }
            result.X += leftInset / 2f;
            result.Width -= leftInset / 2f;
            result.Width -= rightInset / 2f;
            result.Y += topEdgeInset / 2f;
            result.Height -= topEdgeInset / 2f;
            result.Height -= bottomEdgeInset / 2f;
            // The result is rotated through BrushFactory2.RotateRectangle only when the context
            // has children and a nonzero scale.
            if (RenderContext2.GetChildren().Count > 0 && RenderContext2.GetScale() != 0d) {
                result = BrushFactory2.RotateRectangle(RenderContext2.GetRectangle(), (float)RenderContext2.GetRotation(), result);
            }
            return result;
        }
    }
}
