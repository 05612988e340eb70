using System.Collections.Generic;
/// <summary>
/// Lists string items, reports whether any exist, and adds Item lists under a key.
/// </summary>
internal interface IItemsProvider
{
    bool HasItems();
    string[] GetItems();
    void AddItems(string key, List<Item> items);
}
