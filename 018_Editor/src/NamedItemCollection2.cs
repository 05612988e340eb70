/*
 * Keyed collection of IFourStateValue items, keyed by each item's GetName with case-insensitive
 * ordinal comparison, so names that differ only in case clash. Each instance creates its own
 * index, lookup and tracker helpers, all bound to itself.
 */
using System;
using System.Collections.ObjectModel;

internal sealed class NamedItemCollection2 : KeyedCollection<string, IFourStateValue>
{
    private DocumentContext context;
    private readonly bool ownsItems;
    private readonly ItemIndex index;
    private readonly ItemLookup lookup;
    private readonly ItemTracker tracker;

    internal NamedItemCollection2() : base(StringComparer.OrdinalIgnoreCase)
    {
        index = new ItemIndex(this);
        lookup = new ItemLookup(this);
        tracker = new ItemTracker(this);
    }

    /// <summary>
    /// Chains to the parameterless constructor so the helpers exist before the context and
    /// ownership flag are set.
    /// </summary>
    internal NamedItemCollection2(DocumentContext context, bool ownsItems) : this()
    {
        this.context = context;
        this.ownsItems = ownsItems;
    }

    protected override string GetKeyForItem(IFourStateValue item)
    {
        return item.GetName();
    }
}
