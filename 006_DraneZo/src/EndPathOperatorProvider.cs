/*
 * Execution forwards to the state's dshx() object; GetOperator wraps the index and this provider
 * in an EndPath operator.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class EndPathOperatorProvider : ilg
{
    protected override void ExecuteOn(nuj state)
    {
        state.dshx().__n7a43e4c0516a76014fa69b25();
    }

    public override Operator GetOperator(int index)
    {
        return new EndPath(index, (IDocumentNode5)this);
    }
}
