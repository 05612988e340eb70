/*
 * Builds a settings record from one XML node: child elements set the source object, and attributes
 * set the name, index, revision and depth. Parse reads the children before the attributes, and all
 * names are matched without regard to case on LocalName. Unknown children and attributes are
 * ignored. Numbers that fail to parse are ignored too, which leaves index and revision null and
 * depth at 0.
 */
using System;
using System.Xml;

internal sealed class ParsedAttributes
{
    /// <summary>
    /// Holds whichever reader result matched last, because each matching child replaces the one
    /// before it.
    /// </summary>
    private object source;
    private string name;
    private int? index;
    private uint? revision;
    private int depth;

    internal object GetSource()
    {
        return source;
    }

    internal void SetSource(object value)
    {
        source = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal int? GetIndex()
    {
        return index;
    }

    internal void SetIndex(int? value)
    {
        index = value;
    }

    internal uint? GetRevision()
    {
        return revision;
    }

    internal void SetRevision(uint? value)
    {
        revision = value;
    }

    internal int GetDepth()
    {
        return depth;
    }

    internal void SetDepth(int value)
    {
        depth = value;
    }

    internal static ParsedAttributes Parse(XmlNode node)
    {
        ParsedAttributes result = new ParsedAttributes();
        ReadChildren(node, result);
        ReadAttributes(node, result);
        return result;
    }

    private static void ReadChildren(XmlNode node, ParsedAttributes result)
    {
        // The checks are separate ifs, not else-ifs, so each child is tested against all five
        // names; when several children match, the last in document order wins.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949685), StringComparison.OrdinalIgnoreCase))
            {
                result.SetSource(SigningOptions.Read(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950346), StringComparison.OrdinalIgnoreCase))
            {
                result.SetSource(AxisOptions.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950357), StringComparison.OrdinalIgnoreCase))
            {
                result.SetSource(hxh.cotp(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580292658), StringComparison.OrdinalIgnoreCase))
            {
                result.SetSource(FrameSpec2.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950374), StringComparison.OrdinalIgnoreCase))
            {
                result.SetSource(SeriesHolder.FromXml(child));
            }
        }
    }

    private static void ReadAttributes(XmlNode node, ParsedAttributes result)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            // The name is taken as written, even if empty, and continue skips the numeric checks.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725621), StringComparison.OrdinalIgnoreCase))
            {
                result.SetName(attribute.Value);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581150650), StringComparison.OrdinalIgnoreCase))
            {
                int indexValue;
                // A non-numeric or out-of-range value such as "abc" leaves index null instead of
                // throwing.
                if (int.TryParse(attribute.Value, out indexValue))
                {
                    result.SetIndex(indexValue);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231921), StringComparison.OrdinalIgnoreCase))
            {
                uint revisionValue;
                // Parsing as uint rejects negatives, so "-1" leaves revision null.
                if (uint.TryParse(attribute.Value, out revisionValue))
                {
                    result.SetRevision(revisionValue);
                }
            }
            else
            {
                int depthValue;
                // Depth is a plain int, so a missing or unparsable value keeps 0 and looks the
                // same as an explicit 0.
                if (attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out depthValue))
                {
                    result.SetDepth(depthValue);
                }
            }
        }
    }
}
