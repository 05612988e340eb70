/*
 * Looks for an attribute whose local name matches a decoded name, ignoring case, and wraps that
 * attribute's value in a new reader. Read is the entry point.
 */
using System.Xml;

internal sealed class AttributeValueReader {
	string attributeValue;

	internal string GetAttributeValue()
	{
		AttributeValueReader self = this;
		return self.attributeValue;
	}

	internal void SetAttributeValue(string value)
	{
		attributeValue = value;
	}

	internal static AttributeValueReader Read(XmlNode node)
	{
		AttributeValueReader reader = new AttributeValueReader();
		ReadAttributes(node, reader);
		return reader;
	}

	static void ReadAttributes(XmlNode node, AttributeValueReader reader)
	{
		// The loop checks every attribute and never stops early, so the last match wins. With no
		// match the value stays null.
		foreach (XmlAttribute attribute in node.Attributes) {
			if (!attribute.LocalName.Equals(StringDecoder2.GetString(1580950032), System.StringComparison.OrdinalIgnoreCase)) {
				continue;
			}

			reader.SetAttributeValue(attribute.Value);
		}
	}
}
