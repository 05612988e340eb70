/// <summary>
/// Resolves a SourceItem to a tal, through either of two methods; both return a tal directly.
/// </summary>
internal interface INodeResolver
{
    tal ResolveNode(SourceItem item);
    tal ResolveNodeAsync(SourceItem item);
}
