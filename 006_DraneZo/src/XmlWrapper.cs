/*
 * Writes a namespaced element whose name attribute is this node's Name(). A clone is a new wrapper
 * with the same name.
 */
using System.Xml;

internal sealed partial class XmlWrapper : XmlSourceNode, IRenderable, INamed3
{
	internal override XmlNode CreateXmlNode(XmlDocument doc)
	{
		XmlElement xmlElement = doc.CreateElement(StringDecoder2.GetString(1581239998), StringDecoder2.GetString(1580241949));
		xmlElement.SetAttribute(StringDecoder2.GetString(1580696750), Name());
		return xmlElement;
	}

	internal override XmlSourceNode Clone()
	{
		return new XmlWrapper(Name());
	}
}
