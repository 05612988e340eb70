/*
 * Holds one configuration entry read from an XML element: a list of values, plus key, hint,
 * source, an optional timestamp and a revision. FromXml fills a new instance by first collecting
 * matching child nodes as values and then reading the element's attributes. The setters can also
 * fill an instance directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ConfigEntry
{
	private object[] values;

	private string key;

	private string hint;

	private string source;

	private DateTime? timestamp;

	private uint revision;

	internal object[] GetValues()
	{
		return this.values;
	}

	internal void SetValues(object[] value)
	{
		this.values = value;
	}

	internal string GetKey()
	{
		return this.key;
	}

	internal void SetKey(string value)
	{
		this.key = value;
	}

	internal string GetHint()
	{
		return this.hint;
	}

	internal void SetHint(string value)
	{
		this.hint = value;
	}

	internal string GetSource()
	{
		return this.source;
	}

	internal void SetSource(string value)
	{
		this.source = value;
	}

	internal DateTime? GetTimestamp()
	{
		return this.timestamp;
	}

	internal void SetTimestamp(DateTime? value)
	{
		this.timestamp = value;
	}

	internal uint GetRevision()
	{
		return this.revision;
	}

	internal void SetRevision(uint value)
	{
		this.revision = value;
	}

	/// <summary>
	/// A new entry is returned even when nothing matches; Values is then an empty array, not null.
	/// </summary>
	internal static ConfigEntry FromXml(XmlNode node)
	{
		ConfigEntry entry = new ConfigEntry();
		ConfigEntry.ReadChildren(node, entry);
		ConfigEntry.ReadAttributes(node, entry);
		return entry;
	}

	private static void ReadChildren(XmlNode node, ConfigEntry entry)
	{
		List<object> list = new List<object>();
		// Children are matched by local name, ignoring case and namespace. Matches keep document
		// order: one kind is stored as inner text, the other as XmlNodeModel, and all other
		// children are skipped.
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.LocalName.Equals(StringDecoder2.GetString(1580953178), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(child.InnerText);
			}
			if (child.LocalName.Equals(StringDecoder2.GetString(1581244699), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlNodeModel.FromXmlNode(child));
			}
		}
		entry.SetValues(list.ToArray());
	}

	private static void ReadAttributes(XmlNode node, ConfigEntry entry)
	{
		// The node must carry an attribute collection, which XmlNode provides only for elements. A
		// repeated attribute name overwrites the earlier value.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953189), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetKey(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580717116), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetHint(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580717211), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetSource(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580676530), StringComparison.OrdinalIgnoreCase))
			{
				DateTime parsedTimestamp;
				// Unparseable text leaves the timestamp null; parsing follows the current culture.
				if (DateTime.TryParse(attribute.Value, out parsedTimestamp))
				{
					entry.SetTimestamp(new DateTime?(parsedTimestamp));
				}
			}
			else
			{
				uint parsedRevision;
				// Non-numeric, negative or larger-than-4294967295 text leaves the revision
				// unchanged, which is 0 for a new entry.
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953211), StringComparison.OrdinalIgnoreCase) && uint.TryParse(attribute.Value, out parsedRevision))
				{
					entry.SetRevision(parsedRevision);
				}
			}
		}
	}
}
