/*
 * Builds the outline of a curved arrow and draws the arrow's text. GetArcPaths scales four adjust
 * values by the shorter side of the rectangle, taking them from the shape frame or from fixed
 * defaults. It traces one closed figure: an outer quarter arc, a straight shaft, a triangular
 * head, and an inner quarter arc back down to the bottom edge. DrawOutline rotates and flips the
 * shape's Mode() graphics around the shape centre, draws the text, then restores the saved state.
 * GetGeometryPoints computes four reference points of the same arrow from a Geometry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ArcArrowShape : ShapeBase
{
    internal ArcArrowShape(RenderContext context, float height, float width, ShapeOptions2 excel)
        : base(context, height, width, excel)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF rect)
    {
        // Only the first path is used; the second path returned by GetArcPaths is always empty.
        return GetArcPaths(shape, rect)[0];
    }

    internal static GraphicsPath[] GetArcPaths(ShapeObject obShape, RectangleF shapeRect)
    {
        float left = shapeRect.X;
        float top = shapeRect.Y;
        float width = shapeRect.Width;
        float height = shapeRect.Height;
        float adjust1 = 0f;
        float adjust2 = 0f;
        float adjust3 = 0f;
        float adjust4 = 0f;
        // Every adjust value is computed as size * raw / limit, so the arrow scales with the
        // shorter side rather than with width or height alone.
        float size = Math.Min(width, height);
        float limit = CellGeometryHelpers.GetChartSizeLimit(obShape.isVisible);
        if (obShape.GetFrame() != null)
        {
            // The frame's values are used only when at least four are present; with fewer, or with
            // no frame, the built-in defaults apply.
            if (obShape.GetFrame().AdjustValues.Count > 3)
            {
                adjust1 = size * (Convert.ToSingle(obShape.GetFrame().AdjustValues[0]) / limit);
                adjust2 = size * Convert.ToSingle(obShape.GetFrame().AdjustValues[1]) / limit;
                adjust3 = size * Convert.ToSingle(obShape.GetFrame().AdjustValues[2]) / limit;
                adjust4 = size * Convert.ToSingle(obShape.GetFrame().AdjustValues[3]) / limit;
            }
            else
            {
                adjust1 = size * (23830f / limit);
                adjust2 = size * (25000f / limit);
                adjust3 = size * (25000f / limit);
                adjust4 = size * (43750f / limit);
            }
        }
        else
        {
            adjust1 = size * (23830f / limit);
            adjust2 = size * (25000f / limit);
            adjust3 = size * (25000f / limit);
            adjust4 = size * (43750f / limit);
        }

        // A zero adjust value becomes 0.1, so no arc box or edge below collapses to zero size.
        adjust1 = ((adjust1 == 0f) ? 0.1f : adjust1);
        adjust2 = ((adjust2 == 0f) ? 0.1f : adjust2);
        adjust3 = ((adjust3 == 0f) ? 0.1f : adjust3);
        adjust4 = ((adjust4 == 0f) ? 0.1f : adjust4);
        float thickness = adjust1;
        float outerRadius = adjust4;
        float headLength = adjust3;
        float headHalf = adjust2;
        // The inner radius is the outer radius less the shaft thickness, so an outer radius of 40
        // and a thickness of 12 give 28; the absolute value keeps it non-negative when the
        // thickness is larger.
        float innerRadius = Math.Abs(outerRadius - thickness);
        innerRadius = ((innerRadius == 0f) ? 0.1f : innerRadius);
        // The shaft is centred on the head's mid line at headHalf, so a headHalf of 25 and a
        // thickness of 12 put the shaft's top edge at 19 and its bottom edge at 31.
        float shaftTop = headHalf - thickness / 2f;
        GraphicsPath graphicsPath = new GraphicsPath();
        GraphicsPath value = new GraphicsPath();
        // GraphicsPath joins the end of each arc or line to the start of the next one, so gaps
        // between these calls are closed automatically, such as from the head's lower corner back
        // to the shaft.
        graphicsPath.AddArc(left, top + shaftTop, 2f * outerRadius, 2f * outerRadius, 180f, 90f);
        graphicsPath.AddLine(left + outerRadius, top + shaftTop, left + (width - headLength), top + shaftTop);
        graphicsPath.AddLine(left + (width - headLength), top + shaftTop, left + (width - headLength), top);
        graphicsPath.AddLine(left + (width - headLength), top, left + width, top + headHalf);
        graphicsPath.AddLine(left + width, top + headHalf, left + (width - headLength), top + 2f * headHalf);
        graphicsPath.AddLine(left + (width - headLength), top + headHalf + thickness / 2f, left + outerRadius, top + 2f * headHalf - shaftTop);
        // The negative sweep runs the inner arc from its top point back to its left point, the
        // reverse of the outer arc.
        graphicsPath.AddArc(left + thickness, top + headHalf + thickness / 2f, 2f * innerRadius, 2f * innerRadius, 270f, -90f);
        // The leg ends with a line along the bottom edge from its inner side to its outer side,
        // and CloseFigure joins that back to the start of the outer arc.
        graphicsPath.AddLine(left + thickness, top + height, left, top + height);
        graphicsPath.CloseFigure();
        return new GraphicsPath[2] { graphicsPath, value };
    }

    internal override void DrawOutline()
    {
        // Nothing is drawn when there is no text or no Mode() graphics object.
        if (string.IsNullOrEmpty(shape.GetText()) || shape.Mode() == null)
        {
            return;
        }

        GraphicsState state = shape.Mode().Save();
        shape.Mode().Restore();
        Matrix matrix = new Matrix();
        float x;
        float y;
        if (shape.IsVerticalText())
        {
            // For locked vertical text, x is taken from top and height and y from left and width;
            // the translate applied after the rotation accounts for the exchanged sides.
            if (shape.IsLocked())
            {
                x = shape.GetTop() + shape.GetHeight() / 2f;
                y = shape.GetLeft() + shape.GetWidth() / 2f;
            }
            else
            {
                x = shape.GetLeft() + shape.GetWidth() / 2f;
                y = shape.GetTop() + shape.GetHeight() / 2f;
            }
        }
        else
        {
            x = shape.GetLeft() + shape.GetWidth() / 2f;
            y = shape.GetTop() + shape.GetHeight() / 2f;
        }

        // Flip types 2 and 3 negate both axes and translate by twice the centre through KeepSize.
        // Types 1 and 4, and any other value, keep the identity matrix.
        switch (shape.flipType)
        {
            case 2:
            case 3:
                matrix = new Matrix(-1f, 0f, 0f, -1f, DrawingUtils.KeepSize(x * 2f), DrawingUtils.KeepSize(y * 2f));
                break;
            case 1:
            case 4:
                break;
        }

        matrix.RotateAt((float)shape.GetRotation(), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
        if (shape.IsVerticalText() && shape.IsLocked())
        {
            matrix.Translate(DrawingUtils.KeepSize(shape.GetHeight() / 2f - shape.GetWidth() / 2f), DrawingUtils.KeepSize(shape.GetWidth() / 2f - shape.GetHeight() / 2f));
        }

        shape.Mode().MultiplyTransform(matrix);
        DrawText(shape.GetRectangle());
        // Restoring the state saved on entry removes this transform, so later drawing on the same
        // graphics is unaffected.
        shape.Mode().RestoreState(state);
    }

    internal static PointF[] GetGeometryPoints(RectangleF shapeRect, Geometry geo)
    {
        float left = shapeRect.X;
        float top = shapeRect.Y;
        float right = shapeRect.X + shapeRect.Width;
        float bottom = shapeRect.Y + shapeRect.Height;
        float width = shapeRect.Width;
        float height = shapeRect.Height;
        float size = Math.Min(width, height);
        float thickness = size * 0.2383f;
        float headHalf = size * 0.25f;
        float headLength = size * 0.25f;
        // Here the adjust values are plain fractions of the shorter side, used only when at least
        // four exist; the fourth is read and then discarded.
        if (geo != null && geo.ShapeAdjustValues.Count > 3)
        {
            thickness = size * (float)geo.ShapeAdjustValues[0].Value;
            headHalf = size * (float)geo.ShapeAdjustValues[1].Value;
            headLength = size * (float)geo.ShapeAdjustValues[2].Value;
            _ = geo.ShapeAdjustValues[3].Value;
        }

        // In order, the points are the top and bottom corners of the head's base, the middle of
        // the leg's bottom edge, and the arrow tip.
        PointF[] array = new PointF[4];
        array[0] = new PointF(right - headLength, top);
        array[1] = new PointF(array[0].X, top + headHalf * 2f);
        array[2] = new PointF(left + thickness / 2f, bottom);
        array[3] = new PointF(right, top + headHalf);
        return array;
    }
}
