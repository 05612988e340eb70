/// <summary>
/// Visitor that is invoked with a reversed stack.
/// </summary>
internal interface IStateVisitor
{
    void Visit(ReversedStack stack);
}
