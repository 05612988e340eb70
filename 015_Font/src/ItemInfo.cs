/// <summary>
/// Holds a numeric identifier and a name read from one item element of a service response, with
/// plain get and set accessors.
/// </summary>
internal sealed class ItemInfo
{
    private long
    itemId;

    private string
    itemName;

    public long
    GetItemId()
    {
        var that = this;

        return that.itemId;
    }

    public void
    SetItemId(
        long value
    )
    {
        itemId = value;
    }

    public string
    GetItemName()
    {
        var that = this;

        return that.itemName;
    }

    public void
    SetItemName(
        string
        value
    )
    {
        itemName = value;
    }
}
