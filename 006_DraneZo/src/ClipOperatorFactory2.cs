/*
 * Runs a renderer canvas method when executed, and creates EOClip operators bound to the given
 * index and to itself.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class ClipOperatorFactory2 : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        renderer.GetCanvas().__neba1c0f789bdf5917bf480ba();
    }

    public override Operator GetOperator(int index)
    {
        return new EOClip(index, (IContentWriter2)this);
    }
}
