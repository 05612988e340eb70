/*
 * Builds a configuration record from an XML node. Child elements named "string" or "list", in any
 * case, become the child config through their own parsers. The "id" attribute becomes an optional
 * unsigned number and the "type" attribute becomes the name. Neither step uses the result of the
 * other.
 */
using System;
using System.Xml;

internal sealed class ParsedConfig
{
    private XmlConfig child;

    private uint? number;

    private string name;

    internal XmlConfig GetChild()
    {
        return this.child;
    }

    internal void SetChild(XmlConfig value)
    {
        this.child = value;
    }

    internal uint? GetNumber()
    {
        return this.number;
    }

    internal void SetNumber(uint? value)
    {
        this.number = value;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    internal static ParsedConfig Parse(XmlNode xmlNode)
    {
        ParsedConfig config = new ParsedConfig();
        ParseChildren(xmlNode, config);
        ParseAttributes(xmlNode, config);
        return config;
    }

    private static void ParseChildren(XmlNode xmlNode, ParsedConfig config)
    {
        // Each matching child overwrites the one before, so the last "string" or "list" child
        // wins. With no match the child stays null.
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("string", StringComparison.OrdinalIgnoreCase))
            {
                config.SetChild(ElementSettings5.Parse(childNode));
            }

            if (childNode.LocalName.Equals("list", StringComparison.OrdinalIgnoreCase))
            {
                config.SetChild(ElementConfiguration.Parse(childNode));
            }
        }
    }

    private static void ParseAttributes(XmlNode xmlNode, ParsedConfig config)
    {
        // Expects an element node, since the attribute collection is read directly.
        foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
        {
            if (xmlAttribute.LocalName.Equals("id", StringComparison.OrdinalIgnoreCase))
            {
                // A value that is not a valid uint, such as "-1" or "abc", leaves the number
                // unset. The continue keeps an id attribute from also being checked as type.
                if (uint.TryParse(xmlAttribute.Value, out uint value))
                {
                    config.SetNumber(value);
                }

                continue;
            }

            if (xmlAttribute.LocalName.Equals("type", StringComparison.OrdinalIgnoreCase))
            {
                config.SetName(xmlAttribute.Value);
            }
        }
    }
}
