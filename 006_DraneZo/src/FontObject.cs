/*
 * A named XML node holding one child ConfigItem. It can be built from an existing element, written
 * back as a new element carrying the name as an attribute, or cloned.
 */
using System.Diagnostics;
using System.Xml;

internal class FontObject : XmlSourceNode, IRenderable, INamed3
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ConfigItem childContent;

    public FontObject(string name, ConfigItem childContent) : base(name)
    {
        this.childContent = childContent;
    }

    /// <summary>
    /// Reads the name from an attribute and uses only the node's first child; a missing attribute
    /// makes the Value access throw.
    /// </summary>
    internal FontObject(XmlNode node) : base(node.Attributes[StringDecoder2.GetString(1580696750)].Value)
    {
        childContent = new ConfigItem(node.FirstChild);
    }

    internal ConfigItem GetChildContent()
    {
        return childContent;
    }

    internal override XmlNode CreateXmlNode(XmlDocument document)
    {
        XmlElement element = document.CreateElement(StringDecoder2.GetString(1581239958), StringDecoder2.GetString(1580241949));
        element.SetAttribute(StringDecoder2.GetString(1580696750), Name());
        element.AppendChild(GetChildContent().CreateXmlNode(document));
        return element;
    }

    internal override XmlSourceNode Clone()
    {
        // The clone shares the same ConfigItem instance.
        return new FontObject(Name(), GetChildContent());
    }
}
