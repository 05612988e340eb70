/*
 * Builds a label and an enabled flag from an XML node's attributes, matching attribute names
 * case-insensitively.
 */
using System;
using System.Xml;

internal sealed class ParagraphParser
{
	private string label;

	private bool enabled;

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal static ParagraphParser FromXmlNode(XmlNode node)
	{
		ParagraphParser parser = new ParagraphParser();
		ParseAttributes(node, parser);
		return parser;
	}

	/// <summary>
	/// The node must be an element, because XmlNode.Attributes is null for other node types and the
	/// loop would throw.
	/// </summary>
	private static void ParseAttributes(XmlNode node, ParagraphParser parser)
	{
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringTable5.Lookup(-844457392), StringComparison.OrdinalIgnoreCase))
			{
				parser.SetLabel(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844186760), StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out var result))
			{
				// Only reached when bool.TryParse accepts the value, so "yes" would leave enabled
				// at its default false.
				parser.SetEnabled(result);
			}
		}
	}
}
