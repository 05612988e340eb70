/*
 * Reads an XML node into settings: recognised child elements become parsed objects handed to bgoi,
 * then attributes set the kind, an optional sequence number and a value passed to efnu. Child
 * names, attribute names and kind values compare case-insensitively. Anything unmatched is skipped
 * without error.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal class XmlNodeSettings : VersionedXmlElement
{
	private NodeKind10 kind;

	private uint? sequenceNumber;

	internal NodeKind10 GetKind()
	{
		return kind;
	}

	internal void SetKind(NodeKind10 value)
	{
		kind = value;
	}

	internal uint? GetSequenceNumber()
	{
		return sequenceNumber;
	}

	internal void SetSequenceNumber(uint? value)
	{
		sequenceNumber = value;
	}

	internal static XmlNodeSettings FromXmlNode(XmlNode node)
	{
		XmlNodeSettings settings = new XmlNodeSettings();
		ParseChildNodes(node, settings);
		ParseAttributes(node, settings);
		return settings;
	}

	private static void ParseChildNodes(XmlNode node, XmlNodeSettings settings)
	{
		// Matches are kept in document order. Text, comment and unrecognised child nodes add
		// nothing, so a node with no matches yields an empty array.
		List<object> list = new List<object>();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457646), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ElementStyle.FromXml(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457631), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlConfigReader.FromXmlNode(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457616), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ItemParser.FromXml(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457714), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(EntryParser.FromXml4(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457704), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(VersionedXmlElement.efnv(childNode));
			}
		}
		settings.bgoi(list.ToArray());
	}

	private static void ParseKind(XmlNodeSettings settings, XmlAttribute attribute)
	{
		// Four recognised values map to kinds 3, 1, 5 and 6, and any other value leaves the kind
		// as it was.
		if (attribute.Value.Equals(StringTable5.Lookup(-844737611), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind((NodeKind10)3);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-844740068), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind((NodeKind10)1);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-844453993), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind((NodeKind10)5);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-845085083), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind((NodeKind10)6);
		}
	}

	private static void ParseAttributes(XmlNode node, XmlNodeSettings settings)
	{
		// The node must be an element, because XmlNode.Attributes is null for other node types and
		// the loop would throw.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringTable5.Lookup(-844737472), StringComparison.OrdinalIgnoreCase))
			{
				ParseKind(settings, attribute);
				continue;
			}
			if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
			{
				// Only a valid unsigned integer is stored: "42" gives 42, while "-1" or "abc"
				// leaves the number null or at its earlier value.
				if (uint.TryParse(attribute.Value, out var result))
				{
					settings.SetSequenceNumber(result);
				}
				continue;
			}
			if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase) && uint.TryParse(attribute.Value, out var result2))
			{
				// The third attribute reaches efnu only when it parses as an unsigned integer.
				settings.efnu(result2);
			}
		}
	}
}
