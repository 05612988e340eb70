/*
 * Positions labels from a stream state and its shape. PositionRotatedLabel computes a point from
 * the state offset and stores it as the shape's size. PositionAxisLabel reads that size back into
 * the state offset, so calling them in that order carries the point back to the state.
 */
using System.Drawing;

internal sealed class LabelLayout
{
    public static void PositionRotatedLabel(IStreamState state)
    {
        PointF offset;
        float x, y;
        IShape shape = state.GetShape();
        x = 0;
        y = 0;
        // Each of the four orientations moves the offset along one axis by width times miter
        // limit. Example: offset (10,20), width 4, miter limit 2 and orientation 90 give (18,20).
        // Any other orientation leaves the point at (0,0).
        switch (shape.GetZOrder())
        {
            case 0:
                offset = state.GetOffset();
                x = offset.X;
                offset = state.GetOffset();
                y = offset.Y + state.GetWidth() * state.GetMiterLimit();
                break;
            case 90:
                offset = state.GetOffset();
                x = offset.X + state.GetWidth() * state.GetMiterLimit();
                offset = state.GetOffset();
                y = offset.Y;
                break;
            case 180:
                offset = state.GetOffset();
                x = offset.X;
                offset = state.GetOffset();
                y = offset.Y - state.GetWidth() * state.GetMiterLimit();
                break;
            case 270:
                offset = state.GetOffset();
                x = offset.X - state.GetWidth() * state.GetMiterLimit();
                offset = state.GetOffset();
                y = offset.Y;
                break;
        }
        // Rotation 3 on a closed path overrides the switch result: the point becomes the offset
        // with its y increased by the height.
        if (state.GetRotation() == 3 && shape.GetPath().IsClosed())
        {
            offset = state.GetOffset();
            x = offset.X;
            offset = state.GetOffset();
            y = offset.Y + state.GetHeight();
        }
        shape.SetSize(new PointF(x, y));
    }

    public static void PositionAxisLabel(IStreamState state, int side)
    {
        IShape shape = state.GetShape();
        float x = shape.GetScale();
        PointF point;
        // Sides 1 and 3 take x from the shape size; every other side keeps the shape scale as x.
        if (side == 1 || side == 3)
        {
            point = shape.GetSize();
            x = point.X;
        }
        point = shape.GetSize();
        float y = point.Y;
        // In the same rotation-3, closed-path case, x comes from the size and y becomes origin.Y
        // plus 50.
        if (state.GetRotation() == 3 && shape.GetPath().IsClosed())
        {
            point = shape.GetSize();
            x = point.X;
            point = shape.GetOrigin();
            y = point.Y + 50;
        }
        state.SetOffset(new PointF(x, y));
    }

    public static void AlignLabelAnchor(IStreamState state)
    {
        PointF offset = state.GetOffset();
        float x = offset.X;
        offset = state.GetOffset();
        float y = offset.Y;
        state.SetOffset(new PointF(x, y));
    }
}
