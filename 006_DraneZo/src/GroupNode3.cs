/*
 * A named group element that can be built in code or read from an XML element, and written back to
 * XML. The public constructors place a required first child at index 0, ahead of the other
 * children, and throw ArgumentException when it is null. The XML constructor reads the name from
 * an attribute and turns each child element into one of three child types according to its local
 * name. CreateXmlNode writes the name back under the same attribute key.
 */
using System;
using System.Xml;

// ReSharper disable once CheckNamespace
internal partial class GroupNode3 : NamedCompositeNode, IRenderable, INamed3, Element3
{
    public GroupNode3(string name, EnumBase first, params Element3[] children)
        : this(name, children)
    {
        // This check runs after the chained constructor has already added the other children.
        if (first == null)
            throw new ArgumentException(StringDecoder2.GetString(1581244762));
        InsertChild(0, first);
    }

    public GroupNode3(string name, GroupNode3 first, params Element3[] children)
        : this(name, children)
    {
        if (first == null)
            throw new ArgumentException(StringDecoder2.GetString(1581244795));
        InsertChild(0, first);
    }

    internal GroupNode3(XmlNode node)
        : base(node.Attributes[StringDecoder2.GetString(1580696750)].Value, Array.Empty<INamed3>())
    {
        // Enumerating an XmlNode yields all of its child nodes, so text nodes and child elements
        // with any other name fall through every check and are skipped.
        foreach (XmlNode item in node)
        {
            string localName = item.LocalName;
            if (localName == StringDecoder2.GetString(1581244699))
                AddChildren(new Element3[] { new SerializableGroup(item) });
            else if (localName == StringDecoder2.GetString(1581244712))
                AddChildren(new Element3[] { new EnumBase(item) });
            else if (localName == StringDecoder2.GetString(1580365708))
                AddChildren(new Element3[] { new GroupNode3(item) });
        }
    }

    public void AddChildren(Element3[] children)
    {
        INamed3[] items = children;
        base.AddChildren(items);
    }

    internal override XmlNode CreateXmlNode(XmlDocument a)
    {
        XmlElement xmlElement = a.CreateElement(StringDecoder2.GetString(1580242651), StringDecoder2.GetString(1580241949));
        xmlElement.SetAttribute(StringDecoder2.GetString(1580696750), Name());
        AppendToXml(a, xmlElement);
        return xmlElement;
    }
}
