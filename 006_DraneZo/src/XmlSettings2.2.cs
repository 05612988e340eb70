/*
 * Builds a settings record from one XML node. FromXml creates an empty instance, copies the text
 * of matching child elements, then reads the node's attributes by name. The two passes set
 * different fields, so their order does not change the result. Child and attribute names are
 * matched by local name ignoring case, and anything unmatched is skipped. Fields whose attribute
 * is missing or fails to parse keep their defaults: null for strings and nullable values, false
 * for the enabled flag.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class XmlSettings2
{
    private string text;
    private string key;
    private string value;
    private string path;
    /// <summary>
    /// Null means the attribute was absent or its text did not parse.
    /// </summary>
    private DateTime? createdDate;
    private DateTime? modifiedDate;
    private double? weight;
    private bool enabled;
    private string tag;
    internal string GetText()
    {
        return this.text;
    }

    internal void SetText(string a)
    {
        this.text = a;
    }

    internal string GetKey()
    {
        return this.key;
    }

    internal void SetKey(string a)
    {
        this.key = a;
    }

    internal string GetValue()
    {
        return this.value;
    }

    internal void SetValue(string a)
    {
        this.value = a;
    }

    internal string GetPath()
    {
        return this.path;
    }

    internal void SetPath(string a)
    {
        this.path = a;
    }

    internal DateTime? GetCreatedDate()
    {
        return this.createdDate;
    }

    internal void SetCreatedDate(DateTime? a)
    {
        this.createdDate = a;
    }

    internal DateTime? GetModifiedDate()
    {
        return this.modifiedDate;
    }

    internal void SetModifiedDate(DateTime? a)
    {
        this.modifiedDate = a;
    }

    internal double? GetWeight()
    {
        return this.weight;
    }

    internal void SetWeight(double? a)
    {
        this.weight = a;
    }

    internal bool IsEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool a)
    {
        this.enabled = a;
    }

    internal string GetTag()
    {
        return this.tag;
    }

    internal void SetTag(string a)
    {
        this.tag = a;
    }

    internal static XmlSettings2 FromXml(XmlNode a)
    {
        XmlSettings2 settings = new XmlSettings2();
        XmlSettings2.ReadChildNodes(a, settings);
        XmlSettings2.ReadAttributes(a, settings);
        return settings;
    }

    private static void ReadChildNodes(XmlNode a, XmlSettings2 b)
    {
        // Every matching child overwrites text with its InnerText, which joins all descendant
        // text, so with several matches the last one wins.
        foreach (XmlNode childNode in a.ChildNodes)
        {
            if (!childNode.LocalName.Equals(StringTable5.Lookup(-844457589), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            b.SetText(childNode.InnerText);
        }
    }

    private static void ReadAttributes(XmlNode a, XmlSettings2 b)
    {
        // Attributes is null for nodes that are not elements, so a is expected to be an element.
        foreach (XmlAttribute attribute in a.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                b.SetKey(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457568), StringComparison.OrdinalIgnoreCase))
            {
                b.SetPath(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845039177), StringComparison.OrdinalIgnoreCase))
            {
                DateTime dateTime;
                // DateTime.TryParse follows the current culture, so the same attribute text can
                // parse differently on another machine; on failure the date is left unchanged.
                if (DateTime.TryParse(attribute.Value, out dateTime))
                {
                    b.SetCreatedDate(new DateTime?(dateTime));
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845039036), StringComparison.OrdinalIgnoreCase))
            {
                DateTime dateTime1;
                if (DateTime.TryParse(attribute.Value, out dateTime1))
                {
                    b.SetModifiedDate(new DateTime?(dateTime1));
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739591), StringComparison.OrdinalIgnoreCase))
            {
                double num;
                // Only a decimal point is allowed, under invariant culture: 2.5 gives 2.5, while
                // -1, 1,000, 1e3 or a value with spaces fails and leaves weight unchanged.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num))
                {
                    b.SetWeight(new double?(num));
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                bool flag;
                // bool.TryParse accepts only true or false, in any letter case; text such as 1 or
                // yes fails and leaves enabled as it was, false by default.
                if (bool.TryParse(attribute.Value, out flag))
                {
                    b.SetEnabled(flag);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844159445), StringComparison.OrdinalIgnoreCase))
            {
                b.SetTag(attribute.Value);
            }
        }
    }
}
