/*
 * Builds a CompositeXmlNode from an XmlNode. Each child whose local name matches one of five
 * decoded names (case-insensitive) becomes an item from the matching parser, and nested composites
 * recurse through FromXml3. Items keep document order in SetItems, and one attribute is parsed
 * into numericValue.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal class CompositeXmlNode : XmlItemContainer
{
	private uint numericValue;

	internal uint GetNumericValue()
	{
		return numericValue;
	}

	internal void SetNumericValue(uint value)
	{
		numericValue = value;
	}

	internal static CompositeXmlNode FromXml3(XmlNode node)
	{
		CompositeXmlNode compositeXmlNode = new CompositeXmlNode();
		ReadChildren(node, compositeXmlNode);
		ReadAttributes(node, compositeXmlNode);
		return compositeXmlNode;
	}

	private static void ReadChildren(XmlNode node, CompositeXmlNode target)
	{
		XmlNode xmlNode = null;
		List<object> list = new List<object>();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			xmlNode = childNode;
			// These are separate ifs, not else-ifs, so each child is tested against every name; a
			// child that matches none adds no item.
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949875), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ShapeXmlModel.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949762), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlElementModel.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949805), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlElementLoader.Load(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949823), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlSettingsParser.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949957), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(FromXml3(xmlNode));
			}
		}
		target.SetItems(list.ToArray());
	}

	private static void ReadAttributes(XmlNode node, CompositeXmlNode target)
	{
		foreach (XmlAttribute xmlAttribute in node.Attributes)
		{
			// A value that fails uint.TryParse, such as "-1" or "abc", is ignored and numericValue
			// keeps its earlier value (0 on a new node); if several attributes match, the last
			// parsable one wins.
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase) && uint.TryParse(xmlAttribute.Value, out var result))
			{
				target.SetNumericValue(result);
			}
		}
	}
}
