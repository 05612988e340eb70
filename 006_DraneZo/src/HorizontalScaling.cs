/*
 * Carries one numeric scale operand and, when run, copies it as a double into the visitor's text
 * state as horizontal scaling.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed partial class HorizontalScaling : ContentOperatorBase2
{
    private INumericValue scale;

    public HorizontalScaling(double value) : this()
    {
        // The double is wrapped by the factory, so writing and running both read the same numeric
        // object through GetScale.
        SetScale(PdfObjectFactory.CreateNumber(value));
    }

    public INumericValue GetScale()
    {
        return scale;
    }

    private void SetScale(INumericValue value)
    {
        scale = value;
    }

    public override void SetItems(List<IPdfObject> operands)
    {
        // One operand is required and is cast directly, so a non-numeric operand throws
        // InvalidCastException; any other count marks the operator inactive.
        if (operands.Count == 1)
        {
            SetScale((INumericValue)operands[0]);
        }
        else
        {
            isActive = false;
        }
    }

    protected override void WriteBody(ContentWriter writer)
    {
        WriteItem(writer, GetScale());
    }

    protected override void RunCore(OperatorVisitor visitor)
    {
        ITextState textState = visitor.GetGraphicsState().GetTextState();
        textState.SetHorizontalScaling(GetScale().GetDouble());
    }

    public override Operator CreateOperator(int index)
    {
        return new SetHorizontalTextScaling(index, this);
    }
}
