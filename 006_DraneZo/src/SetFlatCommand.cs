/*
 * Holds one flatness value. It is set from a single parsed operand or from the constructor,
 * applied as the requested flatness of the canvas graphics state on execution, and written out as
 * a real number followed by the operator name.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Represents the set flatness operator.
/// </summary>
internal sealed partial class SetFlatCommand : OperatorBase
{
    private double mFlatness;

    public SetFlatCommand(double flatness) : this()
    {
        SetFlatness(flatness);
    }

    public double GetFlatness()
    {
        return this.mFlatness;
    }

    private void SetFlatness(double flatness)
    {
        this.mFlatness = flatness;
    }

    protected override void ExecuteCore(PageRenderer2 state)
    {
        state.GetCanvas().GetGraphicsState().SetRequestedFlatness(this.GetFlatness());
    }

    public override Operator GetOperator(int id)
    {
        return new SetFlat(id, this);
    }

    public override void SetOperators(IList<PdfValue> values)
    {
        // Only exactly one operand is accepted. Any other count, including zero, sets enabled to
        // false and keeps the previous flatness.
        if (values.Count == 1)
        {
            PdfValue token = values[0];
            double flatness = token.GetDouble();
            SetFlatness(flatness);
        }
        else
        {
            enabled = false;
        }
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        WriteReal(writer, GetFlatness());
    }

    public override void AppendTo(StringBuilder sb)
    {
        // Produces the operand formatted by FormatReal, then a space, then the operator name.
        sb.Append(OperatorBase.FormatReal(GetFlatness())).Append(' ');
        sb.Append(GetName());
    }
}
