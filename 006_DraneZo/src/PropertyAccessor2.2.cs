/// <summary>
/// Reads and writes values held in named items, each found by passing a StringTable5 key to
/// FindItem and then read with fpeg or written with fpeh. LookupName supplies the element's name,
/// and GetDependencies lists the names of five other providers.
/// </summary>
internal sealed class PropertyAccessor2 : BaseElement2
{
    internal override ConfigNode2 CreateInstance() => new PropertyAccessor2();

    internal static string LookupName()
    {
        return StringTable5.Lookup(-845015640);
    }

    public ValueParser.ItemPlacement ReadReference()
    {
        // The value from fpeg is cast directly, so it must already be an ItemPlacement.
        return (ValueParser.ItemPlacement)FindItem(StringTable5.Lookup(-844423288)).fpeg();
    }

    public float ReadFloat()
    {
        return (float)FindItem(StringTable5.Lookup(-844295215)).fpeg();
    }

    public void WriteFloat(float value)
    {
        // This is the same key that ReadFloat uses, so both methods act on one item.
        ConverterBase4 item = FindItem(StringTable5.Lookup(-844295215));
        item.fpeh(value);
    }

    /// <summary>
    /// This returns the same name as LookupName.
    /// </summary>
    internal override string __n16eab3381e3b27ffdec9deab() => LookupName();

    internal override string[] GetDependencies()
    {
        return new[] { KeyProvider2.goky(), aate.gvwd(), MarginSet.dlav(), StyleProvider.GetCategoryName(), ify.ccwz() };
    }
}
