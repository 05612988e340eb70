using Aspose.Cells;
using System.Diagnostics;

/// <summary>
/// Represents a collection of data model connections.
/// </summary>
sealed class ItemCollection12 : CollectionBase<DataModelConnection>
{
    public ItemCollection12()
    {
    }

    internal void AddItem(DataModelConnection c)
    {
        this.InnerList.Add(c);
    }

    /// <summary>
    /// Returns the connection at the given index.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DataModelConnection this[int c]
    {
        get
        {
            return this.InnerList[c];
        }
    }

    /// <summary>
    /// Appends one new connection per source item, filled from that item with the given options.
    /// Existing items are kept.
    /// </summary>
    internal void CopyItemsFrom(ItemCollection12 c, CopyOptions e)
    {
        foreach (DataModelConnection s in c)
        {
            DataModelConnection toAdd = new DataModelConnection();
            toAdd.avxm(s, e);
            this.InnerList.Add(toAdd);
        }
    }
}
