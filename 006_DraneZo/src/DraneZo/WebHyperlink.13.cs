/*
 * A web link whose URL is written as a "URL" XML attribute and read back from attributes.
 */
using System;
using System.Xml;

namespace DraneZo;

public sealed class WebHyperlink : Hyperlink
{
    private string _url;

    public WebHyperlink(string url)
    {
        _url = url;
    }

    public string Url
    {
        get => _url;
        set => _url = value;
    }

    internal override void __neebe9d814442bab9310a3999(XmlTextWriter a)
    {
        a.WriteAttributeString("URL", Url);
    }

    internal override void ReadXml(XmlReader a)
    {
        // Every attribute overwrites Url whatever its name, so the last one wins; for example,
        // URL="a" followed by x="b" gives "b".
        for (int i = 0; i < a.AttributeCount; i++)
        {
            a.MoveToAttribute(i);
            Url = Convert.ToString(a.Value);
        }
    }
}
