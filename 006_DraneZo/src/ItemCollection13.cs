using System.Collections.Generic;

internal sealed class ItemCollection13
{
    /// <summary>
    ///     Width value
    /// </summary>
    private float width;

    /// <summary>
    ///     The backing list containing the channels.
    /// </summary>
    private List<Channel> items = new List<Channel>();

    public ItemCollection13()
    {
    }

    /// <summary>
    ///     Gets the collection of <see cref="Channel" /> objects.
    /// </summary>
    public List<Channel> GetItems()
    {
        var obj = this;
        return obj.items;
    }

    /// <summary>
    ///     Gets the width value
    /// </summary>
    public float GetWidth()
    {
        var obj = this;
        return obj.width;
    }

    /// <summary>
    ///     Sets the width value
    /// </summary>
    public void SetWidth(float value)
    {
        width = value;
    }

    /// <summary>
    /// Releases each channel and then drops the list. After this, GetItems returns null and further
    /// calls return at once.
    /// </summary>
    internal void ClearItems()
    {
        if(items == null) return;

        foreach(var channel in items) channel.Release();

        items.Clear();
        items = null;
    }
}
