/*
 * Operator that walks the current graphics path segment by segment, calling one of four procedures
 * for each. The first call, with no path yet, takes the procedures from the operand stack,
 * snapshots the path and replaces the top of the execution stack with a new instance holding them.
 * Each later call pushes one segment's coordinates and procedure and returns false, returning true
 * once all points are used or on an unknown point type.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class GraphicsPathSurrogate : ActionRegistry, IFileOperation
{
    private GraphicsPath path;
    private ValueList3 moveTo;
    private ValueList3 lineTo;
    private ValueList3 curveTo;
    private ValueList3 closePath;
    private int index;

    private GraphicsPathSurrogate(GraphicsPath path, ValueList3 moveTo, ValueList3 lineTo, ValueList3 curveTo, ValueList3 closePath)
    {
        this.path = path;
        this.moveTo = moveTo;
        this.lineTo = lineTo;
        this.curveTo = curveTo;
        this.closePath = closePath;
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845022584);
    }

    public override bool Execute(EvalStack stack)
    {
        if (path == null)
        {
            // Four procedures must be on top; otherwise an error is reported and the walk ends.
            if (!stack.MatchesTypes(typeof(ValueList3), typeof(ValueList3), typeof(ValueList3), typeof(ValueList3)))
            {
                DocumentItem.ReportError(stack, new UnsupportedError());
                return true;
            }
            // Taken top first, so they are expected as move, line, curve, close from bottom to
            // top.
            ValueList3 close = stack.PeekAsOperation();
            ValueList3 curve = stack.PeekAsOperation();
            ValueList3 line = stack.PeekAsOperation();
            ValueList3 move = stack.PeekAsOperation();
            // Clone gives an independent copy, so paths the procedures build do not alter the
            // points being walked.
            GraphicsPath copy = (GraphicsPath)stack.GetGraphicsState().GetCurrentPath().ToGraphicsPath().Clone();
            stack.GetExecutionStack().Pop();
            ((ObjectList)stack.GetExecutionStack()).Push(new GraphicsPathSurrogate(copy, move, line, curve, close));
            return false;
        }
        // Example: start, line, and closing line points give moveTo, then lineTo, then lineTo
        // followed by closePath; the fourth call, with index 3, returns true.
        if (index == path.PointCount)
        {
            return true;
        }
        switch ((PathPointType)path.PathTypes[index])
        {
            case PathPointType.Start:
                stack.Push(path.PathPoints[index].X);
                stack.Push(path.PathPoints[index].Y);
                ((ObjectList)stack.GetExecutionStack()).Push(moveTo);
                index++;
                return false;
            case PathPointType.Line:
                stack.Push(path.PathPoints[index].X);
                stack.Push(path.PathPoints[index].Y);
                ((ObjectList)stack.GetExecutionStack()).Push(lineTo);
                index++;
                return false;
            case PathPointType.Bezier3:
                stack.Push(path.PathPoints[index].X);
                stack.Push(path.PathPoints[index].Y);
                stack.Push(path.PathPoints[index + 1].X);
                stack.Push(path.PathPoints[index + 1].Y);
                stack.Push(path.PathPoints[index + 2].X);
                stack.Push(path.PathPoints[index + 2].Y);
                // The close flag is read from the curve's last point; closePath goes on first so
                // it runs after curveTo.
                if ((path.PathTypes[index + 2] & (byte)PathPointType.CloseSubpath) != 0)
                {
                    ((ObjectList)stack.GetExecutionStack()).Push(closePath);
                }
                ((ObjectList)stack.GetExecutionStack()).Push(curveTo);
                index += 3;
                return false;
            // Only a line point flagged as closing is accepted here; the line to it runs before the
            // close procedure. Other flag combinations end with an error.
            case PathPointType.Line | PathPointType.CloseSubpath:
                stack.Push(path.PathPoints[index].X);
                stack.Push(path.PathPoints[index].Y);
                ((ObjectList)stack.GetExecutionStack()).Push(closePath);
                ((ObjectList)stack.GetExecutionStack()).Push(lineTo);
                index++;
                return false;
            default:
                DocumentItem.ReportError(stack, new DisplayNameProvider());
                return true;
        }
    }
}
