/*
 * Holds a label, a path and a BoolSetting target, and exposes them as three name-value pairs in
 * the order label, path, target, with no child rules.
 */
using System.Collections.Generic;

internal sealed class DataSourceItem : IStyleCatalog
{
    private string label;
    private string path;
    private BoolSetting target;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public BoolSetting GetTarget()
    {
        return target;
    }

    public void SetTarget(BoolSetting value)
    {
        target = value;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        // Only the label pair gets the two extra lookup strings passed through its two calls
        // before it is added.
        NameValuePair2 property = new NameValuePair2(StringTable5.Lookup(-844728622), label);
        property.__nefa3953f164857528cdb562b(StringTable5.Lookup(-844728615));
        property.__nb3ef3bf82b2afbeb048b2845(StringTable5.Lookup(-844728657));
        list.Add(property);
        list.Add(new NameValuePair2(StringTable5.Lookup(-844726579), path));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844726561), (IValueHolder)target));
        return list.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        // Returns a new empty array on every call rather than null, so callers can iterate without
        // a null check.
        return new ChildNode2[0];
    }
}
