/*
 * Builds an XmlElementModel from an XmlNode. Child elements whose local names match one of five
 * looked-up names are parsed by a matching reader and stored as items, and one attribute supplies
 * the label. FromXml2 reads children before attributes. Both kinds of comparison ignore case, and
 * children or attributes that match no name are skipped.
 */
using System.Collections.Generic;
using System.Xml;

internal sealed class XmlElementModel : XmlElementBase
{
    private string label;

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string a)
    {
        label = a;
    }

    internal static XmlElementModel FromXml2(XmlNode a)
    {
        XmlElementModel model = new XmlElementModel();
        ReadChildren(a, model);
        ReadAttributes(a, model);
        return model;
    }

    private static void ReadChildren(XmlNode a, XmlElementModel b)
    {
        XmlNode xmlNode = null;
        List<object> list = new List<object>();
        // Children are visited in document order, so items keep that order; with no matching
        // child, the items array is empty.
        foreach (XmlNode childNode in a.ChildNodes)
        {
            xmlNode = childNode;
            // The checks are separate ifs, not else-if, so each child is tested against every
            // name.
            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457646), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ElementStyle.FromXml(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457631), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(XmlConfigReader.FromXmlNode(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457616), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ItemParser.apjh(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457714), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(EntryParser.euzk(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457704), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(VersionedXmlElement.efnv(xmlNode));
            }
        }

        b.SetItems(list.ToArray());
    }

    private static void ReadAttributes(XmlNode a, XmlElementModel b)
    {
        XmlAttribute xmlAttribute = null;
        // XmlNode.Attributes is null for nodes other than elements, so a must be an element for
        // this loop to run. If the label attribute repeats, the last one wins; without it, the
        // label stays null.
        foreach (XmlAttribute attribute in a.Attributes)
        {
            xmlAttribute = attribute;
            if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457688), System.StringComparison.OrdinalIgnoreCase))
            {
                b.SetLabel(xmlAttribute.Value);
            }
        }
    }
}
