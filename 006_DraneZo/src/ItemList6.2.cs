/*
 * Keeps a mutable list of PageBox items and hands itself to a visitor.
 */
using System.Collections.Generic;

internal sealed class ItemList6 : IResultSink
{
    private IList<PageBox> items = (IList<PageBox>) new List<PageBox>();

    /// <summary>
    /// Returns the live list, so callers add and remove items directly.
    /// </summary>
    public IList<PageBox> GetItems() => this.items;

    public void Accept(IShapeVisitor visitor)
    {
      visitor.Visit(this);
    }
}
