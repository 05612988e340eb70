/// <summary>
/// Represents a collection of properties with unique property names.
/// </summary>
internal sealed class NamedItemCollection3 : System.Collections.ObjectModel.KeyedCollection<string, CssPropertyInfo>
{
    public NamedItemCollection3()
    {
    }

    protected override string GetKeyForItem(CssPropertyInfo item)
    {
        return item.GetName();
    }
}
