/*
 * Lays out a curved connector shape. ApplyLayout reads the bounds, one adjust value and the handle
 * data from buci, and builds a ShapeGeometry2 from the fixed static path tables. It then hands all
 * of this to a ShapeRenderer3 of kind CurvedConnector3. The static tables are shared by all
 * instances, while adjustValues is replaced on every layout.
 */
#pragma warning disable CS1591

using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

internal sealed class ShapeLayout : ShapeBase
{
    /// <summary>
    /// ApplyLayout replaces this array on every call, so it reflects only the latest layout.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] adjustValues = new int[1];

    /**
     * 构造函数
     */
    internal ShapeLayout(RenderContext context, float h, float w, ShapeRenderer2 renderer)
        : base(context, h, w, renderer)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] pathPoints = new Point[7]
    {
        new Point(0, 0),
        new Point(-2147483648, 0),
        new Point(-2147483647, 5400),
        new Point(-2147483647, 10800),
        new Point(-2147483647, 16200),
        new Point(-2147483646, 21600),
        new Point(21600, 21600)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] segmentInfo = new ushort[2]
    {
        8194,
        32768
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] pathCommands = new PathCommand3[4]
    {
        new PathCommand3(8193, 327, 1, 2),
        new PathCommand3(8192, 327, 0, 0),
        new PathCommand3(8193, 1027, 1, 2),
        new PathCommand3(8192, 327, 21600, 0)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] emptyPoints = new Point[0];

    internal override void ApplyLayout()
    {
        var cesObject = buci;

        // Bounds are truncated to int before rectF is built, so fractions are dropped: 10.7
        // becomes 10.
        int left = (int)cesObject.GetLeft();
        int top = (int)cesObject.GetTop();
        int width = (int)cesObject.GetWidth();
        int height = (int)cesObject.GetHeight();

        RectangleF rectF = new RectangleF(left, top, width, height);

        int value = 0;
        // Only the first entry of buyr is checked. When its column is 327, its row becomes the
        // adjust value; otherwise, or when the list is empty, the value is 0. For example, column
        // 327 with row 5400 gives 5400.
        ArrayList alVals = (cesObject.GetFrame()).buyr;
        if (alVals.Count > 0)
        {
            if (((IndexPair2)alVals[0]).GetColumn() == 327)
            {
                value = Convert.ToInt32(((IndexPair2)alVals[0]).GetRow());
            }
            else
            {
                value = 0;
            }
        }
        else
        {
            value = 0;
        }
        adjustValues = new int[1] { value };

        // The geometry is rebuilt on each call because adjustValues changes, while the static
        // tables are passed in directly.
        ShapeGeometry2 inheritStyle = new ShapeGeometry2(pathPoints, //坐标点
            segmentInfo, //定义坐标点类型
            pathCommands, //定义扩展路径信息
            adjustValues,
            null,
            21600,
            21600,
            int.MinValue,
            int.MinValue,
            emptyPoints//default empty
        );

        ShapeRenderer3 abstrctAutoFormShape = new ShapeRenderer3(ShapeKind4.CurvedConnector3, left, top, width, height, cesObject.GetRightHandle().berc(), cesObject.GetRightHandle().berj(), cesObject.GetLeftHandle().aqmc(), inheritStyle);

        // Rotation, the printed flag and the locked flag are applied before the final kzo call,
        // which takes buce, the shape and rectF.
        abstrctAutoFormShape.kzo((float)cesObject.GetRotation());
        abstrctAutoFormShape.kzp(cesObject.IsPrinted());
        abstrctAutoFormShape.kzo(cesObject.IsLocked2());
        abstrctAutoFormShape.kzo(this.buce, cesObject, rectF);
    }
}
