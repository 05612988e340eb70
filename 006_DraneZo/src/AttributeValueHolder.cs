/*
 * Reads an XML node's attributes into a holder that keeps a single string value. The value is
 * taken from the attribute whose local name matches a table string, compared without regard to
 * case.
 */
using System;
using System.Xml;

internal sealed class AttributeValueHolder
{
	private string value;

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string newValue)
	{
		value = newValue;
	}

	internal static AttributeValueHolder FromNode(XmlNode node)
	{
		AttributeValueHolder holder = new AttributeValueHolder();
		ReadAttributes(node, holder);
		return holder;
	}

	private static void ReadAttributes(XmlNode node, AttributeValueHolder holder)
	{
		foreach (XmlAttribute item in node.Attributes)
		{
			XmlAttribute xmlAttribute = item;
			// Every attribute is scanned without stopping, so when several match, the last one's
			// value wins. With no match, the value stays null.
			if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844454797), StringComparison.OrdinalIgnoreCase))
			{
				holder.SetValue(xmlAttribute.Value);
			}
		}
	}
}
