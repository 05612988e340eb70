/// <summary>
/// Receives element visitors one at a time through its single Add method.
/// </summary>
internal interface IEntrySink
{
    void Add(IElementVisitor2 visitor);
}
