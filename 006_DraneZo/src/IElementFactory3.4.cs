/// <summary>
/// Creates a path context for an element kind within a render context.
/// </summary>
internal interface IElementFactory3
{
    IPathContext CreateElement(ElementKind2 kind, IRenderContext2 context);
}
