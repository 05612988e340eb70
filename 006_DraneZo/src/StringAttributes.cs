/// <summary>
/// Holds an attribute name and value and exposes them as two named sheet entries under looked-up
/// keys, name first, then value. Either entry carries null if its setter was never called. GetRules
/// always returns an empty array.
/// </summary>
internal sealed class StringAttributes : IStyleCatalog
{
    private string attributeValue;

    private string attributeName;

    public string GetAttributeValue()
    {
        return attributeValue;
    }

    public void SetAttributeValue(string value)
    {
        attributeValue = value;
    }

    public string GetAttributeName()
    {
        return attributeName;
    }

    public void SetAttributeName(string value)
    {
        attributeName = value;
    }

    public NameValuePair2[] GetSheets()
    {
        System.Collections.Generic.List<NameValuePair2> obj = new System.Collections.Generic.List<NameValuePair2>();
        obj.Add(new NameValuePair2(StringTable5.Lookup(-844749392), attributeName));
        obj.Add(new NameValuePair2(StringTable5.Lookup(-844728622), attributeValue));
        return obj.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}
