/*
 * Typed list of CacheFieldItems; the indexer casts stored items back, and AddItem appends without
 * checks.
 */
using Aspose.Cells;

internal sealed class PivotAreaFilterList : System.Collections.CollectionBase
{
    public PivotAreaFilterList()
    {
    }

    public CacheFieldItems this[int index] => (CacheFieldItems)InnerList[index];

    internal void AddItem(CacheFieldItems bag)
    {
        InnerList.Add(bag);
    }
}
