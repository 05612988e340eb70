/*
 * Builds a holder for one string taken from an XML node's attributes. FromNode scans every
 * attribute and stores the value of any whose local name matches an encoded name, ignoring case.
 */
using System;
using System.Xml;

sealed class XmlSettingReader
{
    private string value;

    internal string GetValue()
    {
        return value;
    }

    internal void SetValue(string newValue)
    {
        value = newValue;
    }

    internal static XmlSettingReader FromNode(XmlNode node)
    {
        XmlSettingReader cvalue = new XmlSettingReader();
        XmlSettingReader.ReadAttributes(node, cvalue);
        return cvalue;
    }

    private static void ReadAttributes(XmlNode node, XmlSettingReader defPattern)
    {            
        // If several attributes match, the last one wins; if none match, the value stays null. A
        // node without attributes, such as a text node, has null Attributes and makes this loop
        // throw.
        foreach (XmlAttribute att in node.Attributes)
        {
            if (att.LocalName.Equals(StringDecoder2.GetString(1580950032), StringComparison.OrdinalIgnoreCase))
            {
                defPattern.SetValue(att.Value);
            }
        }
    }
}
