/*
 * Holds three caller-set strings (label, subtitle and code) and exposes them in the IStyleCatalog
 * shape. GetSheets wraps the label and subtitle in two name-value pairs keyed by looked-up names.
 * GetRules wraps the code in a single child node.
 */
using System.Collections.Generic;

internal sealed class LabelSet : IStyleCatalog
{
    private string label;

    private string subtitle;

    private string code;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetSubtitle()
    {
        return subtitle;
    }

    public void SetSubtitle(string value)
    {
        subtitle = value;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    /// <summary>
    /// Pairs come out in a fixed order, label first and subtitle second. Null fields are passed
    /// through unchanged.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        list.Add(new NameValuePair2(StringTable5.Lookup(-844749392), label));
        list.Add(new NameValuePair2(string.Empty, StringTable5.Lookup(-844730255), subtitle, string.Empty));
        return list.ToArray();
    }

    /// <summary>
    /// Always returns a one-element array whose node carries the code.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        ChildNode2[] array = new ChildNode2[1];
        array[0] = new ChildNode2(string.Empty, code);
        return array;
    }
}
