/*
 * Holds the four numeric operands of a path operator and replays them on a renderer. SetOperators
 * fills the fields from a parsed operand list. ExecuteCore hands them to the canvas's current path
 * as a quadratic segment. WriteOperands serializes them back in the same x1, y1, x2, y2 order. A
 * wrong operand count leaves the fields as they were and disables the operator rather than
 * throwing.
 */
using System;
using System.Collections.Generic;

internal sealed partial class BezierCurveOperator : OperatorBase
{
    private double x1;

    private double y1;

    private double x2;

    private double y2;

    public BezierCurveOperator(double x1, double y1, double x2, double y2) : this()
    {
        SetX1(x1);
        SetY1(y1);
        SetX2(x2);
        SetY2(y2);
    }

    public double GetX1() { return this.x1; }

    private void SetX1(double value) { this.x1 = value; }

    public double GetY1() { return this.y1; }

    private void SetY1(double value) { this.y1 = value; }

    public double GetX2() { return this.x2; }

    private void SetX2(double value) { this.x2 = value; }

    public double GetY2() { return this.y2; }

    private void SetY2(double value) { this.y2 = value; }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // The path is taken from the renderer's canvas; when it is null the segment has nowhere to
        // go, so execution stops with an exception.
        IPathBuilder7 path = renderer.GetCanvas().__n767f7731219f84bb7c5411e8();
        if (path == null)
            throw new InvalidOperationException();
        // The operands are stored as doubles but narrowed to float here, so digits beyond float
        // precision are lost.
        path.QuadTo((float)GetX1(), (float)GetY1(), (float)GetX2(), (float)GetY2());
    }

    public override void SetOperators(IList<PdfValue> operands)
    {
        if (operands.Count == 4)
        {
            SetX1(operands[0].GetDouble());
            SetY1(operands[1].GetDouble());
            SetX2(operands[2].GetDouble());
            SetY2(operands[3].GetDouble());
            return;
        }
        // Any count other than exactly four, such as three or five operands, only clears the
        // enabled flag and keeps the old coordinates.
        enabled = false;
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        this.WriteReal(writer, GetX1());
        this.WriteReal(writer, GetY1());
        this.WriteReal(writer, GetX2());
        this.WriteReal(writer, GetY2());
    }

    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.CurveTo1(index, this);
    }
}
