/*
 * Reads an XML element into four properties by comparing each child's local name, ignoring case,
 * with four table strings. One matching child is parsed into content, and the inner text of two
 * others becomes name and description. The children of the fourth are each parsed into the items
 * array. Unmatched children are ignored, a repeated match overwrites the earlier value, and
 * properties with no matching child stay null.
 */
using System;
using System.Xml;

internal sealed class ResourceContext4
{
    private pge content;

    private string name;
        
    private rnw[] items;

    private string description;
        
    internal pge GetContent()
    {
        return this.content;
    }
    internal void SetContent(pge value)
    {
        this.content = value;
    }

    internal string GetName()
    {
        return this.name;
    }
    internal void SetName(string value)
    {
        this.name = value;
    }
    internal rnw[] GetItems()
    {
        return this.items;
    }

    internal void SetItems(rnw[] value)
    {
        this.items = value;
    }

    internal string GetDescription()
    {
        return this.description;
    }
    internal void SetDescription(string value)
    {
        this.description = value;
    }

    internal static ResourceContext4 FromXml(System.Xml.XmlNode xmlNode)
    {
        ResourceContext4 pdfOutline = new ResourceContext4();
        ParseChildren(xmlNode, pdfOutline);
        return pdfOutline;

    }
    
    private static void ParseChildren(System.Xml.XmlNode xmlNode, ResourceContext4 pdfOutline)
    {
        foreach (XmlNode xmlChileNode in xmlNode.ChildNodes)
        {
            if (xmlChileNode.LocalName.Equals(StringTable5.Lookup(-845047566), StringComparison.OrdinalIgnoreCase))
            {
                pdfOutline.SetContent(pge.dzhq(xmlChileNode));
                continue;
            }
            else if (xmlChileNode.LocalName.Equals(StringTable5.Lookup(-844455842), StringComparison.OrdinalIgnoreCase))
            {
                pdfOutline.SetName(xmlChileNode.InnerText);
            }
            else if (xmlChileNode.LocalName.Equals(StringTable5.Lookup(-844455840), StringComparison.OrdinalIgnoreCase))
            {
                // The array has one slot per child node, and every child node is passed to the
                // parser, non-element nodes such as text or comments included.
                rnw[] pdfLine = new rnw[xmlChileNode.ChildNodes.Count];
                for (int i = 0; i < xmlChileNode.ChildNodes.Count; i++)
                {
                    XmlNode xmlFragNode = xmlChileNode.ChildNodes[i];
                    pdfLine[i] = rnw.emqz(xmlFragNode);
                }
                pdfOutline.SetItems(pdfLine);
            }
            else if (xmlChileNode.LocalName.Equals(StringTable5.Lookup(-844467300), StringComparison.OrdinalIgnoreCase))
            {
                pdfOutline.SetDescription(xmlChileNode.InnerText);
            }
        }
    }
}
