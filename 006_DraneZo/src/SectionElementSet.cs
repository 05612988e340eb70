/*
 * Builds a SectionElementSet from the child elements of an XML node and exposes each part through
 * get and set pairs. ReadChildren compares each child's local name, ignoring case, with six
 * looked-up names. A single part is either parsed by its own FromXml or taken as inner text.
 * Matching item children are gathered into the item array, and unmatched children are skipped.
 */
using System.Xml;

internal sealed class SectionElementSet
{
    private SectionHeader header;

    private string titleText;

    private string descriptionText;

    private SectionStyle style;

    private SectionItem[] items;

    private ElementProperties properties;

    internal SectionHeader GetHeader()
    {
        return header;
    }

    internal void SetHeader(SectionHeader value)
    {
        header = value;
    }

    internal string GetTitleText()
    {
        return titleText;
    }

    internal void SetTitleText(string value)
    {
        titleText = value;
    }

    internal string GetDescriptionText()
    {
        return descriptionText;
    }

    internal void SetDescriptionText(string value)
    {
        descriptionText = value;
    }

    internal SectionStyle GetStyle()
    {
        return style;
    }

    internal void SetStyle(SectionStyle value)
    {
        style = value;
    }

    internal SectionItem[] GetItems()
    {
        return items;
    }

    internal void SetItems(SectionItem[] value)
    {
        items = value;
    }

    internal ElementProperties GetProperties()
    {
        return properties;
    }

    internal void SetProperties(ElementProperties value)
    {
        properties = value;
    }

    /// <summary>
    /// Only the direct children of node are examined; its attributes are not read here.
    /// </summary>
    internal static SectionElementSet FromXml(XmlNode node)
    {
        SectionElementSet elementSet = new SectionElementSet();
        ReadChildren(node, elementSet);
        return elementSet;
    }

    private static void ReadChildren(XmlNode node, SectionElementSet target)
    {
        System.Collections.Generic.List<SectionItem> list = new System.Collections.Generic.List<SectionItem>();
        foreach (XmlNode item in node.ChildNodes)
        {
            XmlNode xmlNode = item;
            // When a name appears twice, the later child overwrites the earlier header, title,
            // description, style or properties.
            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455061), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetHeader(SectionHeader.FromXml(item));
            }
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455044), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetTitleText(xmlNode.InnerText);
            }
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455146), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetDescriptionText(xmlNode.InnerText);
            }
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844464520), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetStyle(SectionStyle.FromXml(item));
            }
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455122), System.StringComparison.OrdinalIgnoreCase))
            {
                // Items keep document order, and every repeated item child is added.
                list.Add(SectionItem.FromXml(item));
            }
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455107), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetProperties(ElementProperties.FromXml(item));
            }
        }
        // Items are always replaced, with an empty array when no child matched, so a null item
        // array can come only from SetItems.
        target.SetItems(list.ToArray());
    }
}
