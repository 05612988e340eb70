/*
 * Reads a name and a value from two attributes of an XmlNode into an XmlNameValue; child nodes are
 * not read.
 */
using System;
using System.Xml;

internal sealed class XmlNameValue
{
	private string name;

	private string value;

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string text)
	{
		name = text;
	}

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string text)
	{
		value = text;
	}

	internal static XmlNameValue FromXml(XmlNode node)
	{
		XmlNameValue xmlNameValue = new XmlNameValue();
		ReadAttributes(node, xmlNameValue);
		return xmlNameValue;
	}

	private static void ReadAttributes(XmlNode node, XmlNameValue target)
	{
		foreach (XmlAttribute xmlAttribute in node.Attributes)
		{
			// Attribute names are compared case-insensitively. A later duplicate overwrites an
			// earlier one, and a missing attribute leaves that field null.
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950032), StringComparison.OrdinalIgnoreCase))
			{
				target.SetName(xmlAttribute.Value);
			}
			else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950055), StringComparison.OrdinalIgnoreCase))
			{
				target.SetValue(xmlAttribute.Value);
			}
		}
	}
}
