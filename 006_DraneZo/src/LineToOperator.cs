/*
 * Path operator that draws a straight line to an (x, y) point. It takes its operands from two
 * tokens, writes them back as two reals, and on execution sends a line-to to the canvas path
 * builder. It also exposes itself as a public LineTo operator and prints as "x y name".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Text;

internal sealed partial class LineToOperator : OperatorBase
{
    private double x;
    private double y;

    public LineToOperator(double x, double y) : this()
    {
        SetX(x);
        SetY(y);
    }

    public double GetX() => x;
    private void SetX(double value) => x = value;

    public double GetY() => y;
    private void SetY(double value) => y = value;

    public override void SetOperators(IList<PdfValue> epsTokens)
    {
        // Token 0 is x and token 1 is y. Any other token count disables the operator and keeps the
        // coordinates it already had.
        if (epsTokens.Count == 2)
        {
            SetY(epsTokens[1].GetDouble());
            SetX(epsTokens[0].GetDouble());
        }
        else
            enabled = false;
    }

    protected override void WriteOperands(IByteWriter epsProcessor)
    {
        WriteReal(epsProcessor, GetX());
        WriteReal(epsProcessor, GetY());
    }

    protected override void ExecuteCore(PageRenderer2 stateSaver)
    {
        IPathBuilder7 wrapper = stateSaver.GetCanvas().__n767f7731219f84bb7c5411e8();
        // A canvas with no path builder makes execution throw rather than drop the segment.
        if (wrapper == null)
            throw new InvalidOperationException();

        // Coordinates are narrowed from double to float here.
        wrapper.LineTo((float)GetX(), (float)GetY());
    }

    public override DraneZo.Operator GetOperator(int operationIndex)
        => new DraneZo.Operators.LineTo(operationIndex, this);

    public override void AppendTo(StringBuilder buffer)
    {
        buffer.Append(OperatorBase.FormatReal(GetX())).Append(' ');
        buffer.Append(OperatorBase.FormatReal(GetY())).Append(' ');
        buffer.Append(GetName());
    }
}
