/*
 * Reads attribute values from an XML element into a record of key, order, title and path; FromXml
 * creates an empty instance and Populate fills it in one pass over the attributes.
 */
using System;
using System.Xml;

#nullable disable

internal sealed class ElementInfo3
{
	private string key;

	private uint order;

	private string title;

	private string path;

	internal string GetKey()
	{
		return key;
	}

	internal void SetKey(string value)
	{
		key = value;
	}

	internal uint GetOrder()
	{
		return order;
	}

	internal void SetOrder(uint value)
	{
		order = value;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal string GetPath()
	{
		return path;
	}

	internal void SetPath(string value)
	{
		path = value;
	}

	internal static ElementInfo3 FromXml(XmlNode node)
	{
		ElementInfo3 elementInfo = new ElementInfo3();
		Populate(node, elementInfo);
		return elementInfo;
	}

	private static void Populate(XmlNode node, ElementInfo3 target)
	{
		// Attribute names match case-insensitively; unrecognised attributes are ignored, and a
		// repeated one overwrites the earlier value.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
			{
				target.SetKey(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952511), StringComparison.OrdinalIgnoreCase))
			{
				// A value that is not a valid uint, such as "-1" or "abc", is skipped, leaving
				// order at its previous value, which is 0 for a new instance.
				if (uint.TryParse(attribute.Value, out var result))
				{
					target.SetOrder(result);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
			{
				target.SetTitle(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580238755), StringComparison.OrdinalIgnoreCase))
			{
				target.SetPath(attribute.Value);
			}
		}
	}
}
