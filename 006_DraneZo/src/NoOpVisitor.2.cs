/// <summary>
/// Visitor whose Visit does nothing for any element.
/// </summary>
internal sealed class NoOpVisitor : tid
{
    public override void Visit(zak element)
    {
    }
}
