/*
 * Operator carrying one leading value: SetOperators takes it from a single operand, ExecuteCore
 * applies it to the canvas text state, and WriteOperands writes it back as a real.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class TextLeadingOperator : OperatorBase
{
    public TextLeadingOperator(double a) : base(StringResources.StringResource66)
    {
        this.SetLeading(a);
    }

    public double GetLeading()
    {
        return this.leading;
    }

    private void SetLeading(double a)
    {
        this.leading = a;
    }

    protected override void ExecuteCore(PageRenderer2 a)
    {
        // Applies the operand through SetLeading on the text state.
        a.GetCanvas().GetTextState().SetLeading(this.GetLeading());
    }

    public override Operator GetOperator(int a)
    {
        // Wraps this instance, together with a, in a new SetTextLeading.
        return new SetTextLeading(a, this);
    }

    public override void SetOperators(IList<PdfValue> a)
    {
        // Any operand count other than one disables the operator and keeps the current leading.
        if (a.Count != 1)
        {
            this.enabled = false;
            return;
        }
        PdfValue operand = a[0];
        double value = operand.GetDouble();
        this.SetLeading(value);
    }

    protected override void WriteOperands(IByteWriter a)
    {
        base.WriteReal(a, this.GetLeading());
    }

    private double leading;
}
