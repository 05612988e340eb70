/*
 * Named composite node that can be built from XML, written back to XML, cloned, and sealed against
 * further children. When built from XML it takes the name attribute, turns child elements with
 * either of two local names into NodeGroup3 or SerializableGroup children, and skips all other
 * children.
 */
using System;
using System.Xml;

namespace DraneZo;

internal class EnumBase : NamedCompositeNode, Element3, INamed3
{
	private bool isSealed;

	/// <summary>
	/// The copy does not carry isSealed, so a clone starts open to new children.
	/// </summary>
	public EnumBase(EnumBase source)
		: base((NamedCompositeNode)source)
	{
	}

	internal EnumBase(XmlNode node)
		: base((node.Attributes[StringDecoder2.GetString(1580696750)] != null) ? node.Attributes[StringDecoder2.GetString(1580696750)].Value : null, Array.Empty<INamed3>())
	{
		foreach (XmlNode childNode in node)
		{
			string localName = childNode.LocalName;
			if (localName == StringDecoder2.GetString(1581247359))
			{
				AddChildren(new ErrorDetail[1] { new NodeGroup3(childNode) });
			}
			else if (localName == StringDecoder2.GetString(1581244699))
			{
				AddChildren(new ErrorDetail[1] { new SerializableGroup(childNode) });
			}
		}
	}

	internal override bool ShouldValidateChildren()
	{
		return true;
	}

	public void AddChildren(ErrorDetail[] children)
	{
		// After Seal, any further addition throws, with the node's name in the message.
		if (isSealed)
		{
			throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1581247242), Name()));
		}
		base.AddChildren(children);
	}

	internal override XmlNode CreateXmlNode(XmlDocument document)
	{
		XmlElement xmlElement = document.CreateElement(StringDecoder2.GetString(1580242661), StringDecoder2.GetString(1580241949));
		// The name attribute is written only when the name is non-empty.
		if (!string.IsNullOrEmpty(Name()))
		{
			xmlElement.SetAttribute(StringDecoder2.GetString(1580696750), Name());
		}
		AppendToXml(document, xmlElement);
		return xmlElement;
	}

	protected EnumBase Seal()
	{
		isSealed = true;
		return this;
	}

	internal override XmlSourceNode Clone()
	{
		return new EnumBase(this);
	}
}
