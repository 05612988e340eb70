/*
 * Named composite node that is built either from a config item plus arguments or from an XML node,
 * and is written back to XML under the same name attribute that the XML constructor reads.
 */
using System;
using System.Xml;

internal partial class NodeGroup3 : NamedCompositeNode, ErrorDetail, INamed3, Argument
{
    public NodeGroup3(string name, ConfigItem config, params Argument[] arguments)
        : base(name, new INamed3[] { config })
    {
        AddChildren(arguments);
    }

    internal NodeGroup3(XmlNode node)
        : base(node.Attributes[StringDecoder2.GetString(1580696750)].Value, Array.Empty<INamed3>())
    {
        // Children are added in document order; nested groups recurse through this constructor and
        // unrecognized child names are ignored.
        foreach (XmlNode child in node)
        {
            string localName = child.LocalName;
            if (localName == StringDecoder2.GetString(1581238760))
            {
                AddChildren(new INamed3[] { new XmlWrapper(child) });
            }
            else if (localName == StringDecoder2.GetString(1581247359))
            {
                AddChildren(new INamed3[] { new NodeGroup3(child) });
            }
            else if (localName == StringDecoder2.GetString(1581244699))
            {
                AddChildren(new INamed3[] { new SerializableGroup(child) });
            }
            else if (localName == StringDecoder2.GetString(1580725621))
            {
                AddChildren(new INamed3[] { new ConfigItem(child) });
            }
        }
    }

    internal override XmlNode CreateXmlNode(XmlDocument document)
    {
        XmlElement element = document.CreateElement(StringDecoder2.GetString(1580242676), StringDecoder2.GetString(1580241949));
        element.SetAttribute(StringDecoder2.GetString(1580696750), Name());
        AppendToXml(document, element);
        return element;
    }

    internal override XmlSourceNode Clone()
    {
        return new NodeGroup3(this);
    }
}
