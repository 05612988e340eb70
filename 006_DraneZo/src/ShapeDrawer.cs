/*
 * Turns run-length rows into one-unit-high rectangles on a path, which are scaled and offset by
 * the path's matrix.
 */
using System.Drawing;

/// <summary>
/// Draws run-length encoded rows as filled one-unit-high rectangles.
/// </summary>
internal sealed class ShapeDrawer
{
    private ColorValue9 color = ColorValue9.Black;

    public ShapeDrawer()
    {
    }

    internal void DrawRows(GraphicsPath2 path, ImageData2.ImageRow[] rows, float scaleX, float scaleY, float offsetX, float offsetY)
    {
        int y = 0;
        // The matrix maps each unit cell to a cell scaleX wide and scaleY high, shifted by the
        // offsets.
        path.SetMatrix(new TransformMatrix4(scaleX, 0f, 0f, scaleY, offsetX, offsetY));
        path.SetStrokePaint(new SolidFillBrush(color));
        foreach (ImageData2.ImageRow row in rows)
        {
            bool filled = true;
            int x = 0;
            // Runs alternate between filled and empty, starting with filled. Runs 3,2,4 give
            // rectangles at x 0 with width 3 and at x 5 with width 4, leaving a gap from 3 to 5.
            foreach (byte run in row.aflj)
            {
                if (filled)
                {
                    var rectangle = new ClosedPath();
                    path.AddChild(rectangle);
                    rectangle.AddRectangle(new RectangleF((float)x, (float)y, (float)run, 1f));
                    rectangle.SetClosed(true);
                }
                filled = !filled;
                x += run;
            }
            y++;
        }
    }
}
