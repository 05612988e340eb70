/*
 * Walks a path and sends its outline to an ArithmeticCircuitEmitter as integer coordinates, with
 * each line and curve step given relative to the emitter's current position. EnterDwp sets
 * pendingMove so the first point of the next subpath becomes an absolute move and the remembered
 * start point. LeaveDwp draws back to that start point when the subpath is closed. Point runs
 * become line steps, and each curve is flattened into control and end pairs.
 */
using System.Drawing;

internal sealed class RelativePathCursor : NodeVisitor8
{
    private readonly ArithmeticCircuitEmitter emitter;
    private bool pendingMove;
    private PointF startPoint = PointF.Empty;

    public RelativePathCursor(ArithmeticCircuitEmitter emitter)
    {
        this.emitter = emitter;
    }

    public void Accept(GraphicsPath2 path)
    {
        path.Traverse(this);
    }

    public override void EnterDwp(ClosedPath op)
    {
        this.pendingMove = true;
    }

    public override void LeaveDwp(ClosedPath op)
    {
        if (op.IsClosed())
        {
            this.ClosePath();
        }
    }

    public override void VisitUby(PointPath op)
    {
        // An empty run emits nothing and leaves pendingMove set for the next part.
        if (op.GetPoints().Count <= 0)
        {
            return;
        }
        if (this.pendingMove)
        {
            this.startPoint = op.GetPoints()[0];
            this.MoveTo(this.startPoint);
            this.pendingMove = false;
        }
        // The loop starts again at index 0; LineTo skips any step whose rounded offset is zero.
        for (int i = 0; i < op.GetPoints().Count; i++)
        {
            PointF point = op.GetPoints()[i];
            this.LineTo(point);
        }
    }

    public override void VisitWzo(PathShape3 op)
    {
        CubicBezier geometry;
        if (this.pendingMove)
        {
            this.startPoint = op.GetGeometry().GetStartPoint();
            this.MoveTo(this.startPoint);
            this.pendingMove = false;
        }
        else
        {
            geometry = op.GetGeometry();
            // A curve that continues a subpath first draws a line to the curve's start point.
            this.LineTo(geometry.GetStartPoint());
        }
        geometry = op.GetGeometry();
        foreach (PointTriple segment in geometry.Flatten())
        {
            this.CurveTo(segment.GetSecondPoint(), segment.GetThirdPoint());
        }
    }

    private void MoveTo(PointF point)
    {
        this.emitter.EmitPair(UtilityHelpers.RoundToInt(point.X), UtilityHelpers.RoundToInt(point.Y));
    }

    private void LineTo(PointF point)
    {
        // For example, a rounded target of (11, 3) with the emitter at (8, 3) gives the offset (3,
        // 0), which is emitted.
        int x = UtilityHelpers.RoundToInt(point.X) - this.emitter.GetPositionX();
        int y = UtilityHelpers.RoundToInt(point.Y) - this.emitter.GetPositionY();
        if (x == 0 && y == 0)
        {
            return;
        }
        this.emitter.EmitConditionalPair(x, y);
    }

    private void CurveTo(PointF control, PointF end)
    {
        int num = UtilityHelpers.RoundToInt(control.X) - this.emitter.GetPositionX();
        int num2 = UtilityHelpers.RoundToInt(control.Y) - this.emitter.GetPositionY();
        // The end offset is measured from the rounded control point, not from the emitter
        // position.
        int num3 = UtilityHelpers.RoundToInt(end.X) - UtilityHelpers.RoundToInt(control.X);
        int num4 = UtilityHelpers.RoundToInt(end.Y) - UtilityHelpers.RoundToInt(control.Y);
        this.emitter.EmitQuad(num, num2, num3, num4);
    }

    private void ClosePath()
    {
        // Unlike LineTo, this passes a zero offset on to EmitConditionalPair.
        this.emitter.EmitConditionalPair(UtilityHelpers.RoundToInt(this.startPoint.X) - this.emitter.GetPositionX(), UtilityHelpers.RoundToInt(this.startPoint.Y) - this.emitter.GetPositionY());
    }
}
