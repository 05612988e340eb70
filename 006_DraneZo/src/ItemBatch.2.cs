/*
 * Keeps a list of CellSource items alongside a float size that has plain getter and setter
 * methods.
 */
using System.Collections.Generic;


internal sealed class ItemBatch
{
    public List<CellSource> GetItems()
    {
        return items;
    }

    public float GetItemSize()
    {
        return itemSize;
    }

    public void SetItemSize(float value)
    {
        itemSize = value;
    }
    /// <summary>
    /// Calls fijg on every item, then empties and nulls the list. Later GetItems calls return null,
    /// and calling this again does nothing.
    /// </summary>
    internal void ReleaseItems()
    {
        if (items != null)
        {
            foreach (CellSource item in items)
            {
                item.fijg();
            }

            items.Clear();
            items = null;
        }
    }

    private float itemSize;

    private List<CellSource> items = new List<CellSource>();
}
