/// <summary>
/// An item marker whose name is stored as null when the given value is null or blank, and kept as
/// given otherwise.
/// </summary>
internal sealed class NullableNamedItem : ElementNodeBase, IItemMarker
{
    internal string name;

    public NullableNamedItem() : this(null)
    {
    }

    public NullableNamedItem(string name)
    {
        if (StringUtil.IsNullOrBlank(name))
        {
            this.name = null;
        }
        else
        {
            this.name = name;
        }
    }
}
