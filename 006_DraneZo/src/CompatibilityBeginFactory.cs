/// <summary>
/// Does nothing when executed; GetOperator wraps this factory in a BX operator.
/// </summary>
internal sealed class CompatibilityBeginFactory : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 a)
    {
    }

    public override DraneZo.Operator GetOperator(int a)
    {
        return new DraneZo.Operators.BX(a, (IContentWriter2)this);
    }
}
