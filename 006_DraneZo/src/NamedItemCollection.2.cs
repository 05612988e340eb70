/// <summary>
/// Holds an ObjectList of NamedItem and exposes a label taken from the string table.
/// </summary>
internal sealed class NamedItemCollection : NamedItemBase
{
    private ObjectList<NamedItem> items;

    public static string GetLabel()
    {
        return StringTable2.GetString2(2122159547);
    }

    public ObjectList<NamedItem> GetItems()
    { return this.items; }
}
