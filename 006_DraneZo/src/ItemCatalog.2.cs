/*
 * Keeps catalog items in a list alongside a selected index that outside code can read but not set.
 */
using System.Collections.Generic;

sealed class ItemCatalog
{
    public int GetSelectedIndex()
    {
        return _selectedIndex;
    }
    private void SetSelectedIndex(int value)
    {
        _selectedIndex  = value;
    }
    public CatalogItem GetItem(int index)
    {
        // Throws ArgumentOutOfRangeException for a negative index or one at or past the item
        // count.
        return _items[index];
    }

    /// <summary>
    /// Starts at zero even when the list is empty.
    /// </summary>
    int _selectedIndex = 0;
    readonly List<CatalogItem> _items = new List<CatalogItem>();       
}
