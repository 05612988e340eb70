/*
 * Pairs an enabled flag, which is true after construction, with a list of EncodingEntry items.
 */
using System.Collections.Generic;
internal sealed class ItemHolder
{
    private bool enabled;
    public bool IsEnabled()
    {
        return enabled;
    }
    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
    /// <summary>
    /// Null until SetItems is called; GetItems returns this same list, not a copy.
    /// </summary>
    private List<EncodingEntry> items;
    public List<EncodingEntry> GetItems()
    {
        return items;
    }
    internal void SetItems(List<EncodingEntry> value)
    {
        items = value;
    }
    public ItemHolder()
    {
        SetEnabled(true);
    }
}
