using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ItemCollection
{
    /// <summary>
    /// Null until Parse or SetItems assigns it.
    /// </summary>
    private chi[] items;

    /// <summary>
    /// Gets the item array.
    /// </summary>
    internal chi[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Sets the item array.
    /// </summary>
    internal void SetItems(chi[] value)
    {
        items = (value);
    }

    /// <summary>
    /// Reads the items from the child nodes of an XML node.
    /// </summary>
    /// <param name="node">XML node</param>
    /// <returns>The read collection</returns>
    internal static ItemCollection Parse(XmlNode node)
    {
        ItemCollection result = new ItemCollection();
        ItemCollection.ReadItems(node, result);
        return result;
    }

    private static void ReadItems(XmlNode node, ItemCollection result)
    {
        XmlNode child = null;
        System.Collections.Generic.List<chi> list = new System.Collections.Generic.List<chi>();

        foreach (XmlNode node2 in node.ChildNodes)
        {
            child = node2;
            // Only children whose local name matches, ignoring case, are read. All other child
            // nodes are skipped, and document order is kept.
            if (!(child.LocalName.Equals(StringDecoder.cnxq(-1297997213), System.StringComparison.OrdinalIgnoreCase)))
            {
                continue;
            }

            list.Add(chi.ayzd(child));
        }

        // A node with no matching children gives an empty array, not null.
        result.SetItems(list.ToArray());
    }
}
