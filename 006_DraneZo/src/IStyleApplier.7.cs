/// <summary>
/// Applies style by accepting an IElementVisitor2 visitor.
/// </summary>
internal interface IStyleApplier
{
    void Apply(IElementVisitor2 visitor);
}
