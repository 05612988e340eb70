/*
 * Reads one XML element's attributes into a record holding label, priority, source and target.
 * Parse creates an empty record and passes it to ReadAttributes. ReadAttributes compares each
 * attribute's local name with four resource strings, ignoring case and any prefix, and stores the
 * value through the matching setter.
 */
using System;
using System.Xml;

internal sealed class AttributeRecord
{
    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    internal uint GetPriority()
    {
        return this.priority;
    }

    internal void SetPriority(uint value)
    {
        this.priority = value;
    }

    internal string GetSource()
    {
        return this.source;
    }

    internal void SetSource(string value)
    {
        this.source = value;
    }

    internal string GetTarget()
    {
        return this.target;
    }

    internal void SetTarget(string value)
    {
        this.target = value;
    }

    internal static AttributeRecord Parse(XmlNode node)
    {
        AttributeRecord record = new AttributeRecord();
        AttributeRecord.ReadAttributes(node, record);
        return record;
    }

    /// <summary>
    /// Attributes matching none of the four names are skipped, and when a name appears twice the
    /// later one wins. The node must have an attribute collection, because XmlNode.Attributes is
    /// null for non-element nodes such as text, and the foreach would then throw.
    /// </summary>
    private static void ReadAttributes(XmlNode node, AttributeRecord record)
    {
        foreach (object obj in node.Attributes)
        {
            XmlAttribute xmlAttribute = (XmlAttribute)obj;
            StringComparison stringComparison = StringComparison.OrdinalIgnoreCase;
            string lookupString = ResourceStrings.GetText(-924346031);
            if (xmlAttribute.LocalName.Equals(lookupString, stringComparison))
            {
                record.SetLabel(xmlAttribute.Value);
            }
            else
            {
                lookupString = ResourceStrings.GetText(-924016067);
                if (xmlAttribute.LocalName.Equals(lookupString, stringComparison))
                {
                    uint value;
                    // Priority changes only when the parse succeeds: "42" gives 42, while "-1",
                    // "abc" or "4294967296" fail and leave the previous value, which is 0 for a
                    // new record.
                    bool flag = uint.TryParse(xmlAttribute.Value, out value);
                    if (flag)
                    {
                        record.SetPriority(value);
                    }
                }
                else
                {
                    lookupString = ResourceStrings.GetText(-924035163);
                    if (xmlAttribute.LocalName.Equals(lookupString, stringComparison))
                    {
                        record.SetSource(xmlAttribute.Value);
                    }
                    else
                    {
                        lookupString = ResourceStrings.GetText(-924375789);
                        if (xmlAttribute.LocalName.Equals(lookupString, stringComparison))
                        {
                            record.SetTarget(xmlAttribute.Value);
                        }
                    }
                }
            }
        }
    }

    private string label;

    private uint priority;

    private string source;

    private string target;
}
