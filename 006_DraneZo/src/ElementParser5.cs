/*
 * Walks an XML tree on behalf of a document builder. Three element names each create their own
 * builder, which feeds its children back into this processor when its kind is Element. Any other
 * element is checked for a style section, and that section's children are processed the same way.
 * Non-element nodes are ignored, so recursion only follows elements.
 */
using System.Xml;

internal sealed class ElementParser5 : XmlNodeProcessor
{
    private int nestLevel;
    private readonly bool DefsScanOnly = true;

    internal ElementParser5(bool defsOnly = true)
    {
        DefsScanOnly = defsOnly;
    }

    public override void ProcessNode(BuildItem svgdocument, XmlNode node)
    {
        XmlElement element = node as XmlElement;

        if (element is null)
            return;

        BuildItem styleRule = null;

        string name = element.Name;
        if (name == StringTable5.Lookup(-845079961))
            styleRule = new Container(element, svgdocument, -1);
        else if (name == StringTable5.Lookup(-845079899))
            styleRule = new BrushedShape(element, svgdocument, -1);
        else if (name == StringTable5.Lookup(-845079878))
            styleRule = new GlyphElement(element, svgdocument, -1);
        else
            CollectStyleRules(svgdocument, element);

        // Only builders that report NodeKind8.Element recurse; the style-section path leaves the
        // builder null and stops here.
        if (styleRule != null && styleRule.GetKind() == NodeKind8.Element)
            styleRule.VisitXmlNodes(this, element);
    }

    private void CollectStyleRules(BuildItem svgdocument, XmlElement element)
    {
        if (element.LocalName != StringTable5.Lookup(-844207174))
            return;

        XmlNode defsElement = null;
        XmlNode styleElement = null;
        XmlNode style = null;

        // Because each match overwrites the previous one, the last child of the first name whose
        // attribute has the expected value is kept, and separately the last child of the second
        // name.
        foreach (XmlNode e in element.ChildNodes)
        {
            string localName = e.LocalName;
            if (localName == StringTable5.Lookup(-844204973))
            {
                if (e.Attributes[StringTable5.Lookup(-844204937)] != null && e.Attributes[StringTable5.Lookup(-844204937)].Value == StringTable5.Lookup(-844204936))
                {
                    defsElement = e;
                }
            }
            else if (localName == StringTable5.Lookup(-844204954))
            {
                styleElement = e;
            }
        }

        // A match of the first kind wins over one of the second kind; with neither, nothing below
        // this element is processed.
        if (defsElement != null)
            style = defsElement;
        else if (styleElement != null)
            style = styleElement;
        else
            return;

        foreach (XmlNode n in ((XmlElement)style))
        {
            ProcessNode(svgdocument, n);
        }
    }
}
