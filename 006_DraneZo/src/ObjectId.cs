/// <summary>
/// Wraps a mutable unsigned integer. As a style catalog it offers no sheets and one rule that pairs
/// a looked-up name with the value's decimal text, which GetText also returns.
/// </summary>
internal sealed class ObjectId : IStyleCatalog, IValueHolder
{
    private uint value;

    internal ObjectId(uint value)
    {
        this.value = value;
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint newValue)
    {
        value = newValue;
    }

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[1]
        {
            new ChildNode2(StringTable5.Lookup(-844727135), value.ToString())
        };
    }

    public string GetText()
    {
        return value.ToString();
    }
}
