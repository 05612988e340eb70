using System;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Holds the ParsedConfig entries read from one XML node; the array is replaced as a whole and
/// never merged.
/// </summary>
internal sealed class ItemCollection7
{
    private ParsedConfig[] _items;

    /// <summary>
    /// Returns the stored array itself, so changes made by a caller are seen by this holder.
    /// </summary>
    internal ParsedConfig[] GetItems()
    {
        return _items;
    }

    internal void SetItems(ParsedConfig[] value)
    {
        _items = value;
    }

    /// <summary>
    /// Creates an instance and populates its items from the XML.
    /// </summary>
    /// <param name="node">XML node containing data that has to be populated.</param>
    internal static ItemCollection7 FromXml(XmlNode node)
    {
        ItemCollection7 instance = new ItemCollection7();
        ItemCollection7.PopulateClass(node, instance);

        return instance;
    }

    /// <summary>
    /// Populates the instance items from the XML.
    /// </summary>
    /// <param name="node">XML node containing data that has to be populated.</param>
    /// <param name="instance">object instance that represents this class.</param>
    static private void PopulateClass(XmlNode node, ItemCollection7 instance)
    {
        // Only child elements whose local name matches the decoded name, compared ignoring case,
        // become items; all other children are skipped.
        List<ParsedConfig> instanceItems = new System.Collections.Generic.List<ParsedConfig>(1);
        foreach (XmlNode childNode in node.ChildNodes)
        {
             if (childNode.LocalName.Equals(StringDecoder2.GetString(1580951650), System.StringComparison.OrdinalIgnoreCase))
             {
                 instanceItems.Add(ParsedConfig.Parse(childNode));
             }
        }
        // A node with no matching children leaves an empty array, never null.
        instance.SetItems(instanceItems.ToArray());
    }
}
