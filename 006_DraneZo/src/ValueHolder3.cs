/// <summary>
/// Mutable holder for one uint. It presents itself as one sheet, a string-table name paired with
/// the uint formatted through a string-table format and recomputed on every call, and as having no
/// rules.
/// </summary>
internal sealed class ValueHolder3 : IStyleCatalog, IValueHolder
{
    private uint value;

    internal ValueHolder3(uint value)
    {
        this.value = value;
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint value)
    {
        this.value = value;
    }

    public string FormatText()
    {
        return string.Format(StringTable5.Lookup(-844727493), value);
    }

    public NameValuePair2[] GetSheets()
    {
        return
        [
            new NameValuePair2(StringTable5.Lookup(-844727135), FormatText()),
        ];
    }

    public ChildNode2[] GetRules()
    {
        return [];
    }
}
