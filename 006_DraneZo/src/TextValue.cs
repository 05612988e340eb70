/// <summary>
/// Mutable text holder that exposes its text as a single named sheet entry, under the same
/// looked-up name that ResourceAttributeProvider uses, and an empty rule list.
/// </summary>
internal sealed class TextValue : IStyleCatalog
{
    private string text;
    internal TextValue(string _id)
    {
        text = _id;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public NameValuePair2[] GetSheets()
    {
        NameValuePair2[] result = new NameValuePair2[1];
        result[0] = new NameValuePair2(StringTable5.Lookup(-844727135), text);
        return result;
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}
