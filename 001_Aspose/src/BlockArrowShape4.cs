/*
 * Builds the outline of a bent arrow as one nine-point polygon: a stem ending in a triangular
 * head, joined at a right angle to a bar along the opposite edge. Up to three adjustment values
 * from the frame's buyr list are scaled by bucj into the head width, the stem offset and the head
 * height. The value of xau chooses which corner the head sits in.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BlockArrowShape4 : ShapeBase
{
    internal BlockArrowShape4(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer)
        : base(context, offsetX, offsetY, (ShapeObject)renderer)
    {
    }

    internal override System.Drawing.Drawing2D.GraphicsPath GetShapePath(System.Drawing.RectangleF bounds)
    {
        // Every point is built as an offset from the top-left corner of bounds, with num2 as the
        // width.
        float x = bounds.X;
        float num = bounds.Y;
        float num2 = bounds.Width;
        float height = bounds.Height;
        float num3 = 0f;
        float left = 0f;
        float left2 = 0f;
        float num5 = 0f;
        float num6 = 0f;
        float num7 = 0f;
        // The list length decides which values come from it: three supplies all of them, two
        // replaces the first with a fixed default, and one keeps only the first. Any other count,
        // zero included, uses fixed defaults for all three.
        if (buci.GetFrame().buyr.Count == 3)
        {
            num5 = num2 * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
            num6 = num2 * Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
            num7 = height * Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
        }
        else if (buci.GetFrame().buyr.Count == 2)
        {
            num5 = num2 * (8932f / bucj);
            num6 = num2 * Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
            num7 = height * Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
        }
        else if (buci.GetFrame().buyr.Count == 1)
        {
            num5 = num2 * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
            num6 = num2 * (18501f / bucj);
            num7 = height * (7168f / bucj);
        }
        else
        {
            num5 = num2 * (8932f / bucj);
            num6 = num2 * (18501f / bucj);
            num7 = height * (7168f / bucj);
        }
        // num3 is the thickness of both the stem and the bar, left is the half-width of the head,
        // and stemLeft is the gap between the stem's outer side and the nearest edge; e.g. width
        // 100 with num5 30 and num6 80 gives num3 30, left 35 and stemLeft 20.
        num3 = num2 - num5 - 2f * (num2 - num6);
        left = num2 - num6 + num3 / 2f;
        left2 = num7;
        GraphicsPath graphicsPath = new GraphicsPath();
        float stemLeft = left - num3 / 2f;
        PointF[] array = new PointF[9];
        // Case 1 puts the head at the top right pointing up, with the bar along the bottom. Case 2
        // mirrors case 1 vertically, and cases 3 and 4 mirror cases 2 and 1 horizontally. Any
        // other value leaves all nine points at the origin.
        switch (buci.xau)
        {
            case 1:
                // With the example numbers, the head base runs from x 30 to 100 with its apex at
                // 65, centred on a stem that spans x 50 to 80.
                array[0] = new PointF(x + (num2 - 2f * left), num + left2);
                array[1] = new PointF(x + (num2 - left), num);
                array[2] = new PointF(x + num2, num + left2);
                array[3] = new PointF(x + (num2 - stemLeft), num + left2);
                array[4] = new PointF(x + (num2 - stemLeft), num + height);
                array[5] = new PointF(x + 0f, num + height);
                array[6] = new PointF(x + 0f, num + (height - num3));
                array[7] = new PointF(x + (num2 - num3 - stemLeft), num + (height - num3));
                array[8] = new PointF(x + (num2 - num3 - stemLeft), num + left2);
                break;
            case 2:
                array[0] = new PointF(x + (num2 - 2f * left), num + height - left2);
                array[1] = new PointF(x + (num2 - left), num + height);
                array[2] = new PointF(x + num2, num + height - left2);
                array[3] = new PointF(x + (num2 - stemLeft), num + height - left2);
                array[4] = new PointF(x + (num2 - stemLeft), num);
                array[5] = new PointF(x + 0f, num);
                array[6] = new PointF(x + 0f, num + num3);
                array[7] = new PointF(x + (num2 - num3 - stemLeft), num + num3);
                array[8] = new PointF(x + (num2 - num3 - stemLeft), num + height - left2);
                break;
            case 3:
                array[0] = new PointF(x + 2f * left, num + height - left2);
                array[1] = new PointF(x + left, num + height);
                array[2] = new PointF(x + 0f, num + height - left2);
                array[3] = new PointF(x + stemLeft, num + height - left2);
                array[4] = new PointF(x + stemLeft, num);
                array[5] = new PointF(x + num2, num);
                array[6] = new PointF(x + num2, num + num3);
                array[7] = new PointF(x + num3 + stemLeft, num + num3);
                array[8] = new PointF(x + num3 + stemLeft, num + height - left2);
                break;
            case 4:
                array[0] = new PointF(x + 2f * left, num + left2);
                array[1] = new PointF(x + left, num);
                array[2] = new PointF(x + 0f, num + left2);
                array[3] = new PointF(x + stemLeft, num + left2);
                array[4] = new PointF(x + stemLeft, num + height);
                array[5] = new PointF(x + num2, num + height);
                array[6] = new PointF(x + num2, num + height - num3);
                array[7] = new PointF(x + num3 + stemLeft, num + height - num3);
                array[8] = new PointF(x + num3 + stemLeft, num + left2);
                break;
        }
        graphicsPath.AddPolygon(array);
        return graphicsPath;
    }
}
