/*
 * Builds a tree of described blocks from XML and writes it back out. The constructor reads the
 * description from an attribute, turns one kind of child element into value nodes and recursively
 * turns another kind into nested blocks. ToXml emits a namespaced element carrying the same
 * attribute, followed by its children.
 */
using System.Xml;

internal partial class BlockElement2 : ContainerNode, ConfigItemBase, IDescribable, FilterBlock, FilterRule, FilterArgument, IXmlNamed
{
    internal BlockElement2(XmlNode INVALnode) :
        base(INVALnode.Attributes[StringTable5.Lookup(-844749392)].Value, new IDescribable[0])
    {
        XmlNode childNode = null;
        string nodeName = null;
        // Children whose local name matches neither lookup are ignored, so they are lost when the
        // block is written back with ToXml.
        foreach (XmlNode node in INVALnode)
        {
            childNode = node;
            nodeName = childNode.LocalName;
            if (nodeName == StringTable5.Lookup(-844737448))
            {
                AddChildren(new IDescribable[] { new XmlValueNode(childNode) });

                continue;
            }

            if (nodeName == StringTable5.Lookup(-844219747))
            {
                AddChildren(new IDescribable[] { new BlockElement2(childNode) });
            }
        }
    }

    internal override XmlNode ToXml(XmlDocument a)
    {
        XmlElement b = a.CreateElement(StringTable5.Lookup(-844209530), StringTable5.Lookup(-845076254));
        b.SetAttribute(StringTable5.Lookup(-844749392), GetDescription());
        AppendChildrenTo(a, b);
        return b;
    }

    internal override CloneResult CreateClone()
    {
        BlockElement2 nls = new BlockElement2(this);
        return nls;
    }
}
