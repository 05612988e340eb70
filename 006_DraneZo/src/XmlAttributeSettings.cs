/*
 * Holds three strings read from an XML node's attributes. FromXml starts with all three null, and
 * ReadAttributes copies each attribute whose local name matches one of three fixed names, ignoring
 * case. Other attributes are ignored, values are stored verbatim, and an absent attribute leaves
 * its field null.
 */
using System;
using System.Xml;

internal sealed class XmlAttributeSettings
{
    private string name;
    private string value;
    private string mode;

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal string GetValue()
    {
        return this.value;
    }

    internal void SetValue(string value)
    {
        this.value = value;
    }

    internal string GetMode()
    {
        return this.mode;
    }

    internal void SetMode(string value)
    {
        mode = value;
    }

    internal static XmlAttributeSettings FromXml(XmlNode xn)
    {
        XmlAttributeSettings config = new XmlAttributeSettings();
        ReadAttributes(xn, config);
        return config;
    }

    private static void ReadAttributes(XmlNode xn, XmlAttributeSettings config)
    {
        // xn must be an element, because XmlNode.Attributes is null for other node kinds. When two
        // names differ only in case, the one that appears later overwrites the earlier value.
        foreach (XmlAttribute xa in xn.Attributes)
        {
            if (xa.LocalName.Equals(StringDecoder2.GetString(1580230637), StringComparison.OrdinalIgnoreCase))
            {
                config.SetName(xa.Value);
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1580949744), StringComparison.OrdinalIgnoreCase))
            {
                config.SetValue(xa.Value);
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1580725578), StringComparison.OrdinalIgnoreCase))
            {
                config.SetMode(xa.Value);
            }
        }
    }
}
