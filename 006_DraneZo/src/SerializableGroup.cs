/*
 * Builds a named group from an XML element, taking its name from one attribute. Child elements
 * with one local name become ConfigItem children, and those with another become nested groups,
 * read recursively. Any other child is ignored. CreateXmlNode writes the group back as a
 * namespaced element with the name attribute and its children.
 */
using System.Xml;

internal partial class SerializableGroup : NamedCompositeNode, IRenderable, INamed3, Element3, ErrorDetail, Argument, ICopyable
{
    /// <summary>
    /// If the element lacks the name attribute, the indexer returns null and reading Value throws.
    /// </summary>
    internal SerializableGroup(XmlNode node) : base(node.Attributes[StringDecoder2.GetString(1580696750)].Value, new INamed3[0])
    {
        foreach (XmlNode child in node)
        {
            string localName = child.LocalName;
            string name = localName;
            if (name == StringDecoder2.GetString(1580725621)) { AddChildren(new INamed3[] { new ConfigItem(child) }); }
            else if (name == StringDecoder2.GetString(1581244699)) { AddChildren(new INamed3[] { new SerializableGroup(child) }); }
        }
    }
    internal override XmlNode CreateXmlNode(XmlDocument document)
    {
        XmlElement element = document.CreateElement(StringDecoder2.GetString(1581238640), StringDecoder2.GetString(1580241949));
        element.SetAttribute(StringDecoder2.GetString(1580696750), Name());
        // The name attribute is set before AppendToXml adds the children.
        AppendToXml(document, element);
        return element;
    }
    internal override XmlSourceNode Clone()
    {
        // The copy is made through a constructor that takes this group.
        XmlSourceNode copy = new SerializableGroup(this);
        return copy;
    }
}
