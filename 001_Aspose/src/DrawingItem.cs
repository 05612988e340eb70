/*
 * Captures one drawing's placement data for rendering. The painter's anchor offsets are always
 * copied. With an anchor, the item also takes the anchor's shape, start cell, shape size and shape
 * index. Without one, it takes the first row and column of the painter's cell range. GetChart
 * returns the chart behind the shape only when the shape is of chart type. Dispose releases
 * nothing.
 */
using System;
using System.Diagnostics;

internal sealed class DrawingItem : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ShapeAnchorInfo source;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Aspose.Cells.Drawing.Shape shape;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double anchorX;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double anchorY;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int top;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int width;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int height;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string label;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string altText;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int index;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ShapeContext style;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte[] data;

    /// <summary>
    /// The painter is read before the null check on the anchor, so a null painter throws
    /// NullReferenceException in every case.
    /// </summary>
    internal DrawingItem(ShapeAnchorInfo anchor, CellPainter painter)
    {
        this.source = anchor;
        this.anchorX = painter.AnchorX;
        this.anchorY = painter.AnchorY;
        // With a null anchor, shape stays null and width, height and index stay 0, so GetChart
        // returns null.
        if (anchor != null)
        {
            this.shape = anchor.GetShape();
            // left receives the start row and top the start column; the else branch keeps the same
            // row-then-column pairing.
            this.left = anchor.GetStartRow();
            this.top = anchor.GetStartColumn();
            this.width = anchor.GetShape().Width;
            this.height = anchor.GetShape().Height;
            this.index = anchor.GetShapeIndex();
        }
        else
        {
            this.left = painter.CellRange.GetFirstRow();
            this.top = painter.CellRange.GetFirstColumn();
        }
    }

    #region IDisposable

    public void Dispose()
    {
    }

    #endregion

    internal Aspose.Cells.Charts.Chart GetChart()
    {
        if (shape == null)
            return null;
        if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart)
        {
            // Reached only when MsoDrawingType is Chart; the cast throws InvalidCastException if
            // such a shape is not a ChartShape.
            return ((Aspose.Cells.Drawing.ChartShape)shape).GetChart();
        }
        return null;
    }
}
