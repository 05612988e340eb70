/// <summary>
/// Draws a shape in its rotated frame. It first fills and outlines the unrotated rectangle. It then
/// works out the shape's total flip and rotation, optionally including those of every ancestor
/// group. A rotation about the rectangle's centre, combined with a mirror for some flip
/// combinations, is multiplied into the canvas transform. Finally the rectangle is handed to
/// ArrangeBounds. The background is drawn before the transform changes.
/// </summary>
internal sealed class RotatedShapeRenderer : ShapeBase
{
    internal RotatedShapeRenderer(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, (ShapeObject)renderer) { }

    private static void DrawBackground(RenderContext graphics, ShapeObject shapeObject)
    {
        // The left handle supplies the fill and the right handle the outline; each is skipped when
        // empty or hidden.
        if (!shapeObject.GetLeftHandle().IsEmpty())
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(shapeObject.GetRectangle());
            System.Drawing.Brush brush = BrushFactory2.GetFillBrush(shapeObject.GetLeftHandle(), path);
            graphics.FillRectangle(brush, shapeObject.GetRectangle());
            brush.Dispose();
            path.Dispose();
        }
        if (!shapeObject.GetRightHandle().IsHidden())
        {
            // The arrow heads are saved and cleared so the pen outlines the rectangle without
            // them, then restored so the line format ends as it began.
            ArrowKind beginArrow = shapeObject.GetRightHandle().GetBeginArrow();
            ArrowKind endArrow = shapeObject.GetRightHandle().GetEndArrow();
            shapeObject.GetRightHandle().SetBeginArrow(ArrowKind.None);
            shapeObject.GetRightHandle().SetEndArrow(ArrowKind.None);
            LinePen pen = BrushFactory2.CreateLinePen(shapeObject.GetRightHandle());
            graphics.DrawRectangle(pen, shapeObject.GetLeft(), shapeObject.GetTop(), shapeObject.GetWidth(), shapeObject.GetHeight());
            pen.Dispose();
            shapeObject.GetRightHandle().SetBeginArrow(beginArrow);
            shapeObject.GetRightHandle().SetEndArrow(endArrow);
        }
    }

    internal override void ArrangeRotated()
    {
        DrawBackground(GraphicsCanvas, RenderContext2);
        System.Drawing.RectangleF bounds = RenderContext2.GetRectangle();
        System.Drawing.PointF location = bounds.Location;
        bounds = RenderContext2.GetRectangle();
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(location, bounds.Size);
        bool flipHorizontal = RenderContext2.IsPrinted();
        bool flipVertical = RenderContext2.IsLocked2();
        // Flips are XORed up the group chain, so two flips in the same direction cancel: a
        // horizontally flipped shape inside a horizontally flipped group ends up unflipped.
        if (!RenderContext2.skipGroupFlip)
        {
            Aspose.Cells.Drawing.GroupShape group;
            for (group = RenderContext2.shape.GetParentGroup() as Aspose.Cells.Drawing.GroupShape; group != null; group = group.GetParentGroup() as Aspose.Cells.Drawing.GroupShape)
            {
                flipHorizontal ^= group.IsFlippedHorizontally;
                flipVertical ^= group.IsFlippedVertically;
            }
        }
        float centerX = rect.X + rect.Width / 2f;
        float centerY = rect.Y + rect.Height / 2f;
        int flipCode = ShapeGeometry.GetCombinationCode(flipHorizontal, flipVertical);
        double rotation = RenderContext2.GetRotation();
        if (RenderContext2.includeGroupRotation)
        {
            Aspose.Cells.Drawing.GroupShape parent;
            for (parent = RenderContext2.shape.GetParentGroup() as Aspose.Cells.Drawing.GroupShape; parent != null;
                parent = parent.GetParentGroup() as Aspose.Cells.Drawing.GroupShape)
            {
                rotation += parent.RotationAngle;
            }
        }
        // For combination codes 2 and 4, the matrix maps x to 2·centerX − x, a mirror across the
        // vertical line through the centre; with centerX 50, x = 10 becomes 90. RotateAt prepends
        // by default, so points are rotated about the centre before they are mirrored.
        if (flipCode == 2 || flipCode == 4)
        {
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, 1f, centerX * 2f, 0f);
            matrix.RotateAt((float)rotation, new System.Drawing.PointF(centerX, centerY));
            GraphicsCanvas.MultiplyTransform(matrix);
        }
        else
        {
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.RotateAt((float)rotation, new System.Drawing.PointF(centerX, centerY));
            GraphicsCanvas.MultiplyTransform(matrix);
        }
        ArrangeBounds(rect);
    }
}
