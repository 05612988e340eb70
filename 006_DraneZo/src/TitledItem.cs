/// <summary>
/// An element factory whose Clone returns a new TitledItem and whose label is a string-table
/// display name.
/// </summary>
internal sealed class TitledItem : ElementFactory2
{
    internal override ElementFactory2 Clone()
    {
        return new TitledItem();
    }

    internal static string GetDisplayName()
    {
        return StringTable2.GetString2(2121457456);
    }

    internal override string GetLabel()
    {
        return GetDisplayName();
    }
}
