/*
 * Holds one value plus an optional label, index, version and rank, and Load builds one from an XML
 * node. Load reads child nodes first to pick the value, then attributes for the metadata. Names
 * are matched case-insensitively against strings fetched from StringTable by numeric key.
 */
using System;
using System.Xml;

internal sealed class ValueEntry
{
	private object value;

	private string label;

	/// <summary>
	/// Null when the attribute is absent or does not parse as an int.
	/// </summary>
	private int? index;

	private uint? version;

	/// <summary>
	/// Stays 0 unless a rank attribute parses.
	/// </summary>
	private int rank;

	internal object GetValue()
	{
		return value;
	}

	internal void SetValue(object newValue)
	{
		value = newValue;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string newLabel)
	{
		label = newLabel;
	}

	internal int? GetIndex()
	{
		return index;
	}

	internal void SetIndex(int? newIndex)
	{
		index = newIndex;
	}

	internal uint? GetVersion()
	{
		return version;
	}

	internal void SetVersion(uint? newVersion)
	{
		version = newVersion;
	}

	internal int GetRank()
	{
		return rank;
	}

	internal void SetRank(int newRank)
	{
		rank = newRank;
	}

	internal static ValueEntry Load(XmlNode node)
	{
		ValueEntry entry = new ValueEntry();
		LoadChildren(node, entry);
		LoadAttributes(node, entry);
		return entry;
	}

	private static void LoadChildren(XmlNode node, ValueEntry entry)
	{
		// Every child is tested against every name with independent ifs, so the last matching
		// child in document order sets the value. Children matching no name are ignored.
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.LocalName.Equals(StringTable.Get(-1696535113), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetValue(ValueReader.Read(child));
			}
			if (child.LocalName.Equals(StringTable.Get(-1696535130), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetValue(TextParser.Parse(child));
			}
			if (child.LocalName.Equals(StringTable.Get(-1696535145), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetValue(NumberParser.Parse(child));
			}
			if (child.LocalName.Equals(StringTable.Get(-1695911521), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetValue(DateParser.Parse(child));
			}
			if (child.LocalName.Equals(StringTable.Get(-1696535166), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetValue(GuidParser.Parse(child));
			}
		}
	}

	private static void LoadAttributes(XmlNode node, ValueEntry entry)
	{
		foreach (XmlAttribute attribute in node.Attributes)
		{
			// Only one branch handles each attribute. A value that fails to parse is skipped
			// silently, leaving the earlier value in place, while a later duplicate that parses
			// overwrites it.
			if (attribute.LocalName.Equals(StringTable.Get(-1695757595), StringComparison.OrdinalIgnoreCase))
			{
				entry.SetLabel(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable.Get(-1696255004), StringComparison.OrdinalIgnoreCase))
			{
				if (int.TryParse(attribute.Value, out var parsedIndex))
				{
					entry.SetIndex(parsedIndex);
				}
			}
			else if (attribute.LocalName.Equals(StringTable.Get(-1695864303), StringComparison.OrdinalIgnoreCase))
			{
				// A negative text such as "-1" fails uint parsing, so the version stays unchanged.
				if (uint.TryParse(attribute.Value, out var parsedVersion))
				{
					entry.SetVersion(parsedVersion);
				}
			}
			else if (attribute.LocalName.Equals(StringTable.Get(-1695626829), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out var parsedRank))
			{
				entry.SetRank(parsedRank);
			}
		}
	}
}
