/*
 * An operator that draws nothing itself and creates BI operators bound to itself.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class InlineImageOperatorFactory : OperatorBase
{
    protected override void RenderContent(GraphicsState4 state)
    {
    }
    public override Operator CreateOperator(int index)
    {
        return new BI(index, (IOperatorSink)this);
    }
}
