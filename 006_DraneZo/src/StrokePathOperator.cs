/*
 * Runs a stroke: when the draw state's check passes, calls a canvas step and sets the cache flag
 * first, then always calls the final canvas step.
 */
using DraneZo.Operators;

internal sealed class StrokePathOperator
    : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 value)
    {
        if (value.GetDrawState().ewve())
        {
            value.GetCanvas().__n48f90db49cb84c0b580ec755();
            value.GetResourceCache().gtbi = true;
        }
        value.GetCanvas().__nf778f13ce056a9d2cddd6453();
    }

    public override DraneZo.Operator GetOperator(int op)
    {
        // Each call wraps the op code in a new Stroke tied to this operator.
        return new Stroke(op, this);
    }
}
