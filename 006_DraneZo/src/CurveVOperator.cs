using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// A curve segment given by two coordinate pairs; the current point is taken as the first control point.
/// </summary>
internal sealed partial class CurveVOperator : OperatorBase
{
    /// <summary>
    /// Construct a curve with two points.
    /// </summary>
    public CurveVOperator(double x1, double y1, double x2, double y2) : this()
    {
        SetX1(x1);
        SetY1(y1);
        SetX2(x2);
        SetY2(y2);
    }

    /// <summary>
    /// X of the first point.
    /// </summary>
    public double X1()
    {
        return x1;
    }

    private void SetX1(double value)
    {
        x1 = value;
    }

    /// <summary>
    /// Y of the first point.
    /// </summary>
    public double Y1()
    {
        return y1;
    }

    private void SetY1(double value)
    {
        y1 = value;
    }

    /// <summary>
    /// X of the final point.
    /// </summary>
    public double X2()
    {
        return x2;
    }

    private void SetX2(double value)
    {
        x2 = value;
    }

    /// <summary>
    /// Y of the final point.
    /// </summary>
    public double Y2()
    {
        return y2;
    }

    private void SetY2(double value)
    {
        y2 = value;
    }

    /// <summary>
    /// Operands are read in the order x1, y1, x2, y2, matching the order in which WriteOperands and
    /// AppendTo emit them.
    /// </summary>
    public override void SetOperators(IList<PdfValue> path)
    {
        if (path.Count > 0)
            SetX1(path[0].GetDouble());
        if (path.Count > 1)
            SetY1(path[1].GetDouble());
        if (path.Count > 2)
            SetX2(path[2].GetDouble());
        if (path.Count > 3)
            SetY2(path[3].GetDouble());

        // Any operand count other than four disables the operator, even though the values that
        // were present are still stored. With too few values, the missing coordinates keep their
        // earlier values, which default to zero. With too many, the extra values are ignored.
        if (path.Count != 4)
            enabled = false;
    }

    protected override void WriteOperands(IByteWriter canvas)
    {
        WriteReal(canvas, X1());
        WriteReal(canvas, Y1());
        WriteReal(canvas, X2());
        WriteReal(canvas, Y2());
    }

    protected override void ExecuteCore(PageRenderer2 canvas) {
        IPathBuilder7 path = canvas.GetCanvas().GetCurrentPath();
        // A curve extends an existing path, so running this operator with no current path is an
        // error rather than a silent no-op.
        if (path == null)
            throw new InvalidOperationException();

        // Coordinates are narrowed from double to float here, so precision beyond float range is
        // lost when rendering.
        path.CurveV((float)X1(), (float)Y1(), (float)X2(), (float)Y2());
    }

    public override Operator GetOperator(int prevOp)
    {
        return new CurveTo2(prevOp, this);
    }

    public override void AppendTo(StringBuilder builder)
    {
        builder.Append(FormatReal(X1())).Append(' ');
        builder.Append(FormatReal(Y1())).Append(' ');
        builder.Append(FormatReal(X2())).Append(' ');
        builder.Append(FormatReal(Y2())).Append(' ');
        // The operator name comes last, after its operands, so the text takes the form "x1 y1 x2
        // y2 name".
        builder.Append(GetName());
    }
    double x1;
    double y1;
    double x2;
    double y2;
}
