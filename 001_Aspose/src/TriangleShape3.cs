/*
 * Draws a shape from a fixed three-point path. The shape's width and height come from buci, and
 * the path geometry is built from static tables. The geometry is wrapped in a ShapeRenderer3 of
 * kind BentConnector2 with handle values from buci. Rotation, print and lock state are applied,
 * and the shape is rendered with buce into bounds at the origin.
 */
using System.Diagnostics;
using System.Drawing;

internal sealed class TriangleShape3 : ShapeBase
{
    internal TriangleShape3(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape) : base(context, offsetX, offsetY, shape)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] Vertices = new Point[3]
    {
        new Point(0, 0),
        new Point(21600, 0),
        new Point(21600, 21600)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] SegmentInfo = new ushort[2] { 2, 32768 };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] EmptyPoints = new Point[0];

    internal override void Render()
    {
        int x = 0;
        int y = 0;
        int width = (int)buci.GetWidth();
        int height = (int)buci.GetHeight();
        // Width and height are truncated to whole units, so a width of 10.7 becomes 10.
        RectangleF boundsInMm = new RectangleF(x, y, width, height);

	    _ = buci.GetFrame().buyr;
        ShapeGeometry2 toPath = new ShapeGeometry2(Vertices, SegmentInfo, null, null, null, 21600, 21600, int.MinValue, int.MinValue, EmptyPoints);

		ShapeRenderer3 shapeGeometry = new ShapeRenderer3(
            ShapeKind4.BentConnector2,
            x, y, width, height,
            buci.GetRightHandle().berc(),
            buci.GetRightHandle().berj(),
            buci.GetLeftHandle().aqmc(),
            toPath);

		shapeGeometry.kzo((float)buci.GetRotation());
	    shapeGeometry.kzp(buci.IsPrinted());
	    shapeGeometry.kzo(buci.IsLocked2());

	    shapeGeometry.kzo(buce, buci, boundsInMm);
    }
}
