/*
 * Builds a lightning bolt outline as an eleven-point polygon, scaled to the given width and height
 * and placed at the shape's offset. The line draw type selects one of four mirrored orientations.
 * The closed path is returned to the caller and not drawn here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Shape for LightningBolt.
	/// </summary>
	internal class ShapeLightningBoltShape2003 : BaseShape
	{
		internal ShapeLightningBoltShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{

		}
        /// <summary>
        /// Only rectangle.Width and Height are read; the position comes from _offsetX and _offsetY,
        /// not from rectangle.X or Y.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            float x = _offsetX;
            float y = _offsetY;
            float width = rectangle.Width;
            float height = rectangle.Height;
            // Each vertex is a fixed fraction of width and height. If LineDrawType matches no
            // case, all eleven points stay at (0,0), so the path encloses no area.
            PointF[] array = new PointF[11];
            switch (_shape.LineDrawType)
            {
            // Case 1 starts on the left edge and has its sharp tip at the bottom-right corner.
            // Example: width 200, height 100 and offset (10, 20) put array[4] at (164, 76) and the
            // tip at (210, 120).
            case 1:
                array[0] = new PointF(x, y + 0.18f * height);
                array[1] = new PointF(x + 0.4f * width, y);
                array[2] = new PointF(x + 0.6f * width, y + 0.28f * height);
                array[3] = new PointF(x + 0.51f * width, y + 0.32f * height);
                array[4] = new PointF(x + 0.77f * width, y + 0.56f * height);
                array[5] = new PointF(x + 0.7f * width, y + 0.6f * height);
                array[6] = new PointF(x + width, y + height);
                array[7] = new PointF(x + 0.47f * width, y + 0.7f * height);
                array[8] = new PointF(x + 0.59f * width, y + 0.65f * height);
                array[9] = new PointF(x + 0.24f * width, y + 0.46f * height);
                array[10] = new PointF(x + 0.35f * width, y + 0.4f * height);
                break;
            // Case 2 mirrors case 1 top to bottom (y becomes 1 - y). It lists the points starting
            // from case 1's tip and walking backward, so the tip lands at the top-right corner.
            case 2:
                array[0] = new PointF(x + width, y);
                array[1] = new PointF(x + 0.7f * width, y + 0.4f * height);
                array[2] = new PointF(x + 0.77f * width, y + 0.44f * height);
                array[3] = new PointF(x + 0.51f * width, y + 0.68f * height);
                array[4] = new PointF(x + 0.6f * width, y + 0.72f * height);
                array[5] = new PointF(x + 0.4f * width, y + height);
                array[6] = new PointF(x, y + 0.82f * height);
                array[7] = new PointF(x + 0.35f * width, y + 0.6f * height);
                array[8] = new PointF(x + 0.24f * width, y + 0.54f * height);
                array[9] = new PointF(x + 0.59f * width, y + 0.35f * height);
                array[10] = new PointF(x + 0.47f * width, y + 0.3f * height);
                break;
            // Case 3 mirrors case 2 left to right (x becomes 1 - x). This is case 1 turned through
            // 180 degrees, with the tip at the top-left corner.
            case 3:
                array[0] = new PointF(x, y);
                array[1] = new PointF(x + 0.3f * width, y + 0.4f * height);
                array[2] = new PointF(x + 0.23f * width, y + 0.44f * height);
                array[3] = new PointF(x + 0.49f * width, y + 0.68f * height);
                array[4] = new PointF(x + 0.4f * width, y + 0.72f * height);
                array[5] = new PointF(x + 0.6f * width, y + height);
                array[6] = new PointF(x + width, y + 0.82f * height);
                array[7] = new PointF(x + 0.65f * width, y + 0.6f * height);
                array[8] = new PointF(x + 0.76f * width, y + 0.54f * height);
                array[9] = new PointF(x + 0.41f * width, y + 0.35f * height);
                array[10] = new PointF(x + 0.53f * width, y + 0.3f * height);
                break;
            // Case 4 mirrors case 1 left to right and keeps the same point order, putting the tip
            // at the bottom-left corner.
            case 4:
                array[0] = new PointF(x + width, y + 0.18f * height);
                array[1] = new PointF(x + 0.6f * width, y);
                array[2] = new PointF(x + 0.4f * width, y + 0.28f * height);
                array[3] = new PointF(x + 0.49f * width, y + 0.32f * height);
                array[4] = new PointF(x + 0.23f * width, y + 0.56f * height);
                array[5] = new PointF(x + 0.3f * width, y + 0.6f * height);
                array[6] = new PointF(x, y + height);
                array[7] = new PointF(x + 0.53f * width, y + 0.7f * height);
                array[8] = new PointF(x + 0.41f * width, y + 0.65f * height);
                array[9] = new PointF(x + 0.76f * width, y + 0.46f * height);
                array[10] = new PointF(x + 0.65f * width, y + 0.4f * height);
                break;
            }
            // The vertices are joined in array order, so each case's point order sets the edges.
            // Reordering points within a case would produce crossing edges rather than the bolt.
            graphicsPath.AddPolygon(array);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }

    }
}
