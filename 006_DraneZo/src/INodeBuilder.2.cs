using System.Collections.Generic;

/// <summary>
/// Visitable, cloneable builder that turns a page and a chainable item into a converted value.
/// </summary>
internal interface INodeBuilder : IVisitable
{
    ConvertedValue Build(IPageSource page, IChainable item);
    INodeBuilder Clone();
    List<IChainable> GetItems();
    void SetItems(List<IChainable> items);
}
