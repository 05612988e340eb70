/*
 * Holds an id, name, priority and text read from the attributes of one XML node. FromXml creates
 * an empty instance, and ReadAttributes fills each field whose attribute local name matches a
 * decoded string, ignoring case. Attributes with other names are skipped, and fields without a
 * matching attribute keep their defaults.
 */
using System;
using System.Xml;

internal sealed class ElementInfo
{
	private uint id;
	private string name;
	private Priority3 priority;
	private string text;

	internal uint GetId()
	{
		return id;
	}

	internal void SetId(uint value)
	{
		id = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal Priority3 GetPriority()
	{
		return priority;
	}

	internal void SetPriority(Priority3 value)
	{
		priority = value;
	}

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	internal static ElementInfo FromXml(XmlNode node)
	{
		var info = new ElementInfo();
		ReadAttributes(node, info);
		return info;
	}

	/// <summary>
	/// Matches the value against three decoded strings, ignoring case; any other value leaves the
	/// priority as it was.
	/// </summary>
	private static void ParsePriority(ElementInfo info, XmlAttribute attribute)
	{
		if (attribute.Value.Equals(StringDecoder2.GetString(1580723001), StringComparison.OrdinalIgnoreCase))
		{
			info.SetPriority(Priority3.Low);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580953524), StringComparison.OrdinalIgnoreCase))
		{
			info.SetPriority(Priority3.Normal);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580727622), StringComparison.OrdinalIgnoreCase))
		{
			info.SetPriority(Priority3.High);
		}
	}

	private static void ReadAttributes(XmlNode node, ElementInfo info)
	{
		// If a name appears twice, the later attribute overwrites the earlier value.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
			{
				uint parsed;
				// A value that is not a valid uint, such as "-1" or "abc", leaves the id
				// unchanged, which is 0 for a new instance.
				if (uint.TryParse(attribute.Value, out parsed))
				{
					info.SetId(parsed);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
			{
				info.SetName(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953159), StringComparison.OrdinalIgnoreCase))
			{
				ParsePriority(info, attribute);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952626), StringComparison.OrdinalIgnoreCase))
			{
				info.SetText(attribute.Value);
			}
		}
	}
}
