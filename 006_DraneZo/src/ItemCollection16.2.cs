using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ItemCollection16
{
    private ChildItem2[] items;

    /// <summary>
    /// Gets the items.
    /// </summary>
    internal ChildItem2[] GetItems()
    {
        // Returns the stored array itself, not a copy, so edits made by the caller change this
        // collection.
        return items;
    }

    /// <summary>
    /// Sets the items.
    /// </summary>
    internal void SetItems(ChildItem2[] value)
    {
        items = value;
    }

    /// <summary>
    /// Loads from XML.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns></returns>
    internal static ItemCollection16 FromXml(XmlNode node)
    {
        ItemCollection16 ret = new ItemCollection16();
        LoadFromXml(node, ret);
        return ret;
    }

    /// <summary>
    /// Loads from XML.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="ret">The ret.</param>
    private static void LoadFromXml(XmlNode node, ItemCollection16 ret)
    {

        XmlNode n = null;
        List<ChildItem2> attributes = new List<ChildItem2>();

        foreach (XmlNode node1 in node.ChildNodes)
        {
            n = node1;
            // Only child elements whose local name is A, in any letter case, become items. Text,
            // comments and every other child are skipped.
            if (!n.LocalName.Equals("A", StringComparison.OrdinalIgnoreCase))
                continue;

            attributes.Add(ChildItem2.FromXml(n));
        }

        // A node with no matching children yields an empty array, never null.
        ret.SetItems(attributes.ToArray());
    }
}
