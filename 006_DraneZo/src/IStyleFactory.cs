/// <summary>
/// Creates style node builders from a selector through two variants.
/// </summary>
internal interface IStyleFactory
{
    INodeBuilder CreateStyle(SelectorNode selector);
    INodeBuilder CreateStyleFrom(SelectorNode selector);
}
