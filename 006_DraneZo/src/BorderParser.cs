/*
 * Reads one XML node into a holder of a value, a text, an optional index, an optional count and a
 * priority. Parse creates an empty holder, fills the value from the node's child elements and then
 * fills the other four fields from its attributes. The two passes set different fields, so their
 * order does not change the result. Names are matched ignoring case. A name that matches nothing,
 * or a number that fails to parse, leaves the field at its default: null, or 0 for the priority.
 */
using System;
using System.Xml;

internal sealed class BorderParser
{
    #region Fields
    /// <summary>
    /// Set only from a matching child element, so it stays null when no child matches.
    /// </summary>
    private object value;
    private string text;
    private int? optionalIndex;
    private uint? optionalCount;
    private int priority;
    #endregion

    #region Public/Internal Methods
    internal object GetValue()
    {
        return value;
    }

    internal void SetValue(object newValue)
    {
        value = newValue;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string newText)
    {
        text = newText;
    }

    internal int? GetOptionalIndex()
    {
        return optionalIndex;
    }

    internal void SetOptionalIndex(int? newIndex)
    {
        optionalIndex = newIndex;
    }

    internal uint? GetOptionalCount()
    {
        return optionalCount;
    }

    internal void SetOptionalCount(uint? newCount)
    {
        optionalCount = newCount;
    }

    internal int GetPriority()
    {
        return priority;
    }

    internal void SetPriority(int newPriority)
    {
        priority = newPriority;
    }

    internal static BorderParser Parse(XmlNode node)
    {
        BorderParser parser = new BorderParser();
        ParseChildren(node, parser);
        ParseAttributes(node, parser);
        return parser;
    }

    /// <summary>
    /// Each match overwrites the value, so when several children match, the last one in document
    /// order wins.
    /// </summary>
    private static void ParseChildren(XmlNode node, BorderParser parser)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844457336), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetValue(ValueReader1.Read(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457319), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetValue(ValueReader2.Read(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457304), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetValue(ValueReader3.Read(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-845087208), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetValue(ValueReader4.Read(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457147), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetValue(ValueReader5.Read(child));
            }
        }
    }

    private static void ParseAttributes(XmlNode node, BorderParser parser)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            // The text is taken as written, with no parsing, and continue skips the remaining name
            // checks.
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844737448), StringComparison.OrdinalIgnoreCase))
            {
                parser.SetText(attribute.Value);
                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844125366), StringComparison.OrdinalIgnoreCase))
            {
                // A value that is not a valid int, such as "abc" or a number beyond int range, is
                // ignored, and the index keeps any earlier value.
                int index; if (int.TryParse(attribute.Value, out index))
                {
                    parser.SetOptionalIndex(index);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845037446), StringComparison.OrdinalIgnoreCase))
            {
                // Parsing as uint rejects negatives, so "-3" leaves the count unset while "3"
                // stores 3.
                uint count; if (uint.TryParse(attribute.Value, out count))
                {
                    parser.SetOptionalCount(count);
                }
            }
            else
            {
                // The priority is set only when both the name matches and the int parse succeeds;
                // otherwise it stays 0.
                int parsedPriority; if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out parsedPriority))
                {
                    parser.SetPriority(parsedPriority);
                }
            }
        }
    }
    #endregion
}
