/*
 * Ends the current path on the renderer's canvas; GetOperator wraps this as an EndPath operator.
 */
using DraneZo;

internal sealed class PathOperatorFactory : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        renderer.GetCanvas().EndPath();
    }

    public override Operator GetOperator(int index)
    {
        return new DraneZo.Operators.EndPath(index, this);
    }
}
