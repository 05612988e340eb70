/*
 * Holds a list of CollectionItem2 read by position, plus a current index that only this class can
 * change.
 */
using System.Collections.Generic;

internal sealed class IndexedCollection
{
    private int _currentIndex;
    private readonly List<CollectionItem2> _items;
    internal int GetCurrentIndex()
    {
        return _currentIndex;
    }

    private void SetCurrentIndex(int index)
    {
        _currentIndex = index;
    }

    public CollectionItem2 GetItem(int index)
    {
        // An index outside the list throws ArgumentOutOfRangeException.
        return _items[index];
    }
}
