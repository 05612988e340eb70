/*
 * Pairs a list of layout nodes with text metrics and returns both as given; GetItems returns the
 * stored list itself, not a copy.
 */
using System.Collections.Generic;

internal sealed class ResourceContext
{
    private readonly List<ILayoutNode> items;
    private readonly ITextMetrics metrics;

    public ResourceContext(List<ILayoutNode> items, ITextMetrics metrics)
    {
        this.items = items;
        this.metrics = metrics;
    }

    public ITextMetrics GetContext()
    {
        return metrics;
    }

    public List<ILayoutNode> GetItems()
    {
        return items;
    }
}
