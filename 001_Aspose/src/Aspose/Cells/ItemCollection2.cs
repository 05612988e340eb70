/*
 * A typed list of PlaceholderExpander items with a read-only indexer.
 */
namespace Aspose.Cells;

using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class ItemCollection2 : Aspose.Cells.CollectionBase<PlaceholderExpander>
{
    public ItemCollection2()
    {
    }

    [IndexerName("ExpanderAt")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PlaceholderExpander this[int index] => InnerList[index];

    /// <summary>
    /// Returns the new item's position, so adding to an empty collection returns 0.
    /// </summary>
    internal int AddItem(PlaceholderExpander item)
    {
        InnerList.Add(item);
        return Count - 1;
    }
}
