/*
 * Builds a SectionInfo from an XML node by keeping the direct children whose local name matches a
 * decoded name, ignoring case. Each match is parsed with XmlElementReader.Parse3 into the nodes
 * array.
 */
using System.Xml;
using System.Collections.Generic;

internal sealed class SectionInfo
{
    private XmlElementReader[] nodes;
    internal XmlElementReader[] GetNodes() { return nodes; }


    internal void SetNodes(XmlElementReader[] value)
    {
        nodes = value;
    }


    internal static SectionInfo Parse(XmlNode node)
    {
        SectionInfo info = new SectionInfo();
        ReadNodes(node, info);
        return info;
    }


    private static void ReadNodes(XmlNode node, SectionInfo info)
    {
        List<XmlElementReader> list = new List<XmlElementReader>();
        // Only direct children are scanned, not deeper ones; when none match, nodes becomes an
        // empty array rather than null.
        foreach (XmlNode xmlNode in node.ChildNodes) {
            if (!xmlNode.LocalName.Equals(StringDecoder2.GetString(1580951691), System.StringComparison.OrdinalIgnoreCase)) {
                continue;
            }

            list.Add(XmlElementReader.Parse3(xmlNode));
        }

        info.SetNodes(list.ToArray());
    }
}
