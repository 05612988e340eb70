/*
 * Holds a content kind and text, taken either directly or from an XML node's attribute and inner
 * text. It writes them back as a namespaced element with a namespaced kind attribute.
 */
using System.Xml;

internal class XmlValueNode : CloneResult, FilterArgument, IDescribable, IXmlNamed
{
    private readonly string content;
    /// <summary>
    /// The kind stays Default when none is given or when the node lacks the kind attribute.
    /// </summary>
    private readonly ContentKind kind = ContentKind.Default;

    internal XmlValueNode() : base(null)
    {
    }

    internal XmlValueNode(ContentKind kind, string content) : base(null)
    {
        this.kind = kind;
        this.content = content;
    }

    internal XmlValueNode(XmlNode node) : base(null)
    {
        if (node.Attributes[StringTable5.Lookup(-844998852)] != null)
        {
            kind = ContentKind.FromName(node.Attributes[StringTable5.Lookup(-844998852)].Value);
        }

        content = node.InnerText;
    }

    internal ContentKind GetKind()
    {
        return kind;
    }

    public string GetContent()
    {
        return content;
    }

    internal override XmlNode CreateXmlNode(XmlDocument document)
    {
        XmlElement element = document.CreateElement(StringTable5.Lookup(-845075616), StringTable5.Lookup(-845076254));
        element.SetAttribute(StringTable5.Lookup(-844747364), StringTable5.Lookup(-844731797), kind.GetCode());
        element.AppendChild(document.CreateTextNode(GetContent()));
        return element;
    }

    internal override CloneResult CreateCopy()
    {
        // The copy gets the same kind object and text, and its base receives null as in every
        // constructor.
        return new XmlValueNode(kind, GetContent());
    }
}
