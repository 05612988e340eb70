/*
 * Collects TreeNode16 items in insertion order and returns the live list itself, so a caller's
 * changes to it change the collector's contents.
 */
using System.Collections.Generic;

internal sealed class ItemCollector4
{
    private List<TreeNode16> items = new List<TreeNode16>();

    public ItemCollector4()
    {
    }

    public void AddItem(TreeNode16 item)
    {
        items.Add(item);
    }

    public List<TreeNode16> GetItems()
    {
        return items;
    }
}
