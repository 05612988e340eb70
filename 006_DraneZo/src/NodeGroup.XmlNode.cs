/*
 * Builds a group of describable children either directly or from an XML element, and writes it
 * back as an XML element carrying its description as an attribute. The XML constructor reads that
 * attribute, then creates one child per child element with a recognised local name, recursing into
 * NodeGroup for nested groups. Children with other names are skipped.
 */
using System.Linq;
using System.Xml;

internal partial class NodeGroup : ContainerNode, FilterRule, IDescribable, FilterArgument
{
    public NodeGroup(string description, XmlValueNode valueNode, params FilterArgument[] arguments)
       : base(description, new IDescribable[] { valueNode })
    {
        AddChildren(arguments);
    }

    internal NodeGroup(XmlNode node)
      : base(node.Attributes[StringTable5.Lookup(-844749392)].Value, new IDescribable[] { })
    {
        foreach (XmlNode childNode in node)
        {
            string name = childNode.LocalName;
            // Each while loop runs at most once because of its break, so it acts as an if.
            while (name == StringTable5.Lookup(-844209298))
            {
                AddChildren(new IDescribable[] { new XmlElementItem(childNode) });
                break;
            }
            while (name == StringTable5.Lookup(-844215055))
            {
                AddChildren(new IDescribable[] { new NodeGroup(childNode) });
                break;
            }
            while (name == StringTable5.Lookup(-844219747))
            {
                AddChildren(new IDescribable[] { new BlockElement2(childNode) });
                break;
            }
            while (name == StringTable5.Lookup(-844737448))
            {
                AddChildren(new IDescribable[] { new XmlValueNode(childNode) });
                break;
            }
        }
    }

    internal override XmlNode ToXmlNode(XmlDocument document)
    {
        XmlElement element = document.CreateElement(StringTable5.Lookup(-845075639), StringTable5.Lookup(-845076254));
        // Uses the same looked-up attribute name the XML constructor reads, so a written element
        // reads back with its description.
        element.SetAttribute(StringTable5.Lookup(-844749392), GetDescription());
        AppendChildrenTo(document, element);
        return element;
    }


    internal override CloneResult __nacba94ad74e147fdddc62b38()
    {
        return new NodeGroup(this);
    }
}
