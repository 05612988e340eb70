/// <summary>
/// Implements both visit callbacks as no-ops, so passing it where a BindingBase is required causes
/// no work.
/// </summary>
sealed class EmptyVisitor : BindingBase
{
    public override void VisitBegin()
    {
    }

    public override void VisitItem(HandlerContext context)
    {
    }
}
