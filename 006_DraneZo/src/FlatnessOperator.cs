/*
 * Holds one flatness number for a graphics operator. ReadOperands takes it from a single operand,
 * and ApplyState pushes it into the current state's style sheet. WriteOperator and AppendText emit
 * it back out; the text form is the number, a space, then the operator text.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;

internal sealed partial class FlatnessOperator : OperatorBase
{
    private double value;

    public FlatnessOperator(double d) : this() {
        this.SetFlatness(d);
    }

    public double GetFlatness ()
    {
        return value;
    }

    private void SetFlatness(double value)
    {
        this.value = value;
    }


    protected override void ApplyState(GraphicsState4 operatorTokenState) {
        IStyleSheet operandColl = operatorTokenState.GetState().GetStyleSheet();
        operandColl.SetFlatness(GetFlatness());
    }

    public override Operator CreateOperator(int number) {
        return new DraneZo.Operators.SetFlat(number, this);
    }

    /// <summary>
    /// Any operand count other than exactly one marks the operator invalid and leaves the stored
    /// flatness unchanged.
    /// </summary>
    public override void ReadOperands (IList<OperandValue> eaBkColorToken)
    {
        if (eaBkColorToken.Count == 1)
        {
            OperandValue dashToken = eaBkColorToken[0];
            double value = dashToken.ToDouble();
            SetFlatness(value);
        }
        else
        {
            isValid = false;
        }
    }

    protected override void WriteOperator(IBinaryStream stream)
    {
        WriteNumber(stream, GetFlatness());
    }

    public override void AppendText(StringBuilder sb) {
        sb.Append(OperatorBase.FormatNumber(GetFlatness())).Append(' ');
        sb.Append(GetText());
    }
}
