/*
 * Renders a jagged star-like outline and its text: CreatePath builds a 28-vertex polygon from
 * fixed fractions of the bounds, DrawOutline fits the shape's text into an inner box and hands it
 * to ShapeGeometry.DrawTextBox, and GetArrowPoints returns four of the polygon's vertices. All
 * positions scale with the bounds, so the figure stretches with the shape.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class StarShape10 : ShapeBase
{
    internal StarShape10(RenderContext context, float x, float y, ShapeOptions2 shape) : base(context, x, y, shape)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        PointF[] array;
        float x = bounds.X;
        float y = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        // The polygon touches the top at vertex 6, the right at 10, the bottom at 22 and the left
        // at 26; for bounds 200 wide at x 0, vertex 0 sits at x 11.14.
        array = new PointF[28];
        array[0] = new PointF(x + 0.0557f * width, y + 0.3832f * height);
        array[1] = new PointF(x + 0.2516f * width, y + 0.3641f * height);
        array[2] = new PointF(x + 0.2103f * width, y + 0.1712f * height);
        array[3] = new PointF(x + 0.3979f * width, y + 0.2962f * height);
        array[4] = new PointF(x + 0.4516f * width, y + 0.0898f * height);
        array[5] = new PointF(x + 0.532f * width, y + 0.2038f * height);
        array[6] = new PointF(x + 0.6866f * width, y + 0f * height);
        array[7] = new PointF(x + 0.6742f * width, y + 0.269f * height);
        array[8] = new PointF(x + 0.8351f * width, y + 0.1495f * height);
        array[9] = new PointF(x + 0.7588f * width, y + 0.3044f * height);
        array[10] = new PointF(x + width, y + 0.3098f * height);
        array[11] = new PointF(x + 0.7876f * width, y + 0.4375f * height);
        array[12] = new PointF(x + 0.8474f * width, y + 0.5245f * height);
        array[13] = new PointF(x + 0.7588f * width, y + 0.5734f * height);
        array[14] = new PointF(x + 0.8742f * width, y + 0.7228f * height);
        array[15] = new PointF(x + 0.6784f * width, y + 0.6658f * height);
        array[16] = new PointF(x + 0.6928f * width, y + 0.8043f * height);
        array[17] = new PointF(x + 0.5649f * width, y + 0.7391f * height);
        array[18] = new PointF(x + 0.5402f * width, y + 0.875f * height);
        array[19] = new PointF(x + 0.4598f * width, y + 0.8043f * height);
        array[20] = new PointF(x + 0.4062f * width, y + 0.913f * height);
        array[21] = new PointF(x + 0.3505f * width, y + 0.8397f * height);
        array[22] = new PointF(x + 0.2287f * width, y + height);
        array[23] = new PointF(x + 0.2247f * width, y + 0.8451f * height);
        array[24] = new PointF(x + 0.0619f * width, y + 0.8261f * height);
        array[25] = new PointF(x + 0.1567f * width, y + 0.712f * height);
        array[26] = new PointF(x + 0f * width, y + 0.5978f * height);
        array[27] = new PointF(x + 0.1835f * width, y + 0.538f * height);
        var graphicsPath = new GraphicsPath();
        graphicsPath.AddPolygon(array);
        return graphicsPath;
    }

    internal override void DrawOutline()
    {
        var height = Shape.GetBounds();
        var num = Shape.GetBounds().X + height.Width * 0.28f;
        height = Shape.GetBounds();
        var num2 = height.Y;
        height = Shape.GetBounds();
        // The text box is 28% and 36% in from the left and top, 37% wide and 40% high; for bounds
        // 100 by 50 at the origin that is (28, 18, 37, 20).
        var rectangle = new RectangleF(num, num2 + height.Height * 0.36f, Shape.GetBounds().Width * 0.37f, Shape.GetBounds().Height * 0.4f);
        if (!Shape.GetRightHandle().IsInvisible())
        {
            // Shrinking by half the line weight on every side keeps text off the stroke; weight 2
            // turns (28, 18, 37, 20) into (29, 19, 35, 18).
            rectangle.Inflate(-(Shape.GetRightHandle().GetWeight() / 2f), -(Shape.GetRightHandle().GetWeight() / 2f));
        }
        var num3 = ShapeGeometry.GetFontMarginUnit(Shape.GetFont());
        // Left or Top moves the box right by the font margin, keeping its width; Bottom or Right
        // instead narrows it by the margin.
        if (Shape.GetHorizontalAlignment() == TextAlignmentType.Left || Shape.GetHorizontalAlignment() == TextAlignmentType.Top)
        {
            rectangle.X += num3;
        }
        else if (Shape.GetHorizontalAlignment() == TextAlignmentType.Bottom || Shape.GetHorizontalAlignment() == TextAlignmentType.Right)
        {
            rectangle.Width -= num3;
        }
        // Text body offsets shift the box after all insets.
        rectangle.X += (float)Shape.GetTextBody().GetOffsetX();
        rectangle.Y += (float)Shape.GetTextBody().GetOffsetY();

        // Text equal to this fixed StringTable entry is not drawn; the box is still computed
        // first.
        if (Shape.GetText().Equals(StringTable.GetString(-301373166))) return;

        ShapeGeometry.DrawTextBox(Context, Shape, rectangle, Shape.GetText(), Shape.GetOrientation(), Shape.GetFont(), Shape.GetFontColor(), Shape.GetHorizontalAlignment(), Shape.GetVerticalAlignment(), Shape.GetTextDirection());
    }

    internal static PointF[] GetArrowPoints(RectangleF bounds)
    {
        float y = bounds.X;
        float y2 = bounds.Y;
        float x = bounds.X + bounds.Width;
        float width = bounds.Width;
        float height = bounds.Height;
        // These are vertices 4, 26, 17 and 10 of CreatePath's polygon for the same bounds.
        PointF[] array = new PointF[4];
        array[0] = new PointF(y + 0.4516f * width, y2 + 0.0898f * height);
        array[1] = new PointF(y, y2 + 0.5978f * height);
        array[2] = new PointF(y + 0.5649f * width, y2 + 0.7391f * height);
        array[3] = new PointF(x, y2 + 0.3098f * height);
        return array;
    }
}
