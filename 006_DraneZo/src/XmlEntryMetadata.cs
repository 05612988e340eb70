/*
 * Builds entry metadata from an XML node. Child elements with one particular name supply the
 * caption, and recognized attributes set flags, description, identifier, kind, and the hidden,
 * read-only, required and collapsed states. Names and kind values compare case-insensitively. An
 * attribute that is unknown or fails to parse is skipped and leaves the previous value in place.
 */
using System;
using System.Xml;

internal sealed class XmlEntryMetadata : ElementSettings4
{
	private uint flags;

	internal uint GetFlags()
	{
		return flags;
	}

	internal void SetFlags(uint value)
	{
		flags = value;
	}

	internal static XmlEntryMetadata FromXmlNode(XmlNode node)
	{
		XmlEntryMetadata metadata = new XmlEntryMetadata();
		ReadChildren(node, metadata);
		ReadAttributes(node, metadata);
		return metadata;
	}

	private static void ReadChildren(XmlNode node, XmlEntryMetadata target)
	{
		foreach (XmlNode child in node.ChildNodes)
		{
			// Each matching child overwrites the caption, so when there are duplicates the last
			// one wins.
			if (!child.LocalName.Equals(StringDecoder2.GetString(1580228628), StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}
			target.SetCaption(child.InnerText);
		}
	}

	private static void ApplyKind(XmlEntryMetadata target, XmlAttribute attribute)
	{
		// Each recognized value maps to one CompressionMethod and returns at once; an unrecognized
		// value leaves the kind unchanged.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580665779), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.Text);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950507), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.Date);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580466394), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.Number);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950525), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.FileName);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950413), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.Description);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950403), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.ModificationDate);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580467732), StringComparison.OrdinalIgnoreCase))
		{
			target.SetKind(CompressionMethod.CreationDate);
		}
	}

	private static void ReadAttributes(XmlNode node, XmlEntryMetadata target)
	{
		// Attributes is null for nodes that are not elements, so the node passed in must be an
		// element.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
			{
				uint value;
				// A value that is not a valid unsigned integer, such as -1 or text, leaves the
				// flags unchanged, which is 0 on a new object.
				if (uint.TryParse(attribute.Value, out value))
				{
					target.SetFlags(value);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580571882), StringComparison.OrdinalIgnoreCase))
			{
				target.SetDescription(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580571839), StringComparison.OrdinalIgnoreCase))
			{
				target.SetIdentifier(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950423), StringComparison.OrdinalIgnoreCase))
			{
				ApplyKind(target, attribute);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580665426), StringComparison.OrdinalIgnoreCase))
			{
				bool hidden;
				// bool.TryParse accepts only true or false in any case, so values such as 1 or yes
				// are ignored.
				if (bool.TryParse(attribute.Value, out hidden))
				{
					target.SetIsHidden(hidden);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580570268), StringComparison.OrdinalIgnoreCase))
			{
				bool readOnly;
				if (bool.TryParse(attribute.Value, out readOnly))
				{
					target.SetIsReadOnly(readOnly);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580204157), StringComparison.OrdinalIgnoreCase))
			{
				bool required;
				if (bool.TryParse(attribute.Value, out required))
				{
					target.SetIsRequired(required);
				}
			}
			else
			{
				bool collapsed;
				// The last branch also checks the name, so unrecognized attributes fall through
				// with no effect.
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950437), StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out collapsed))
				{
					target.SetIsCollapsed(collapsed);
				}
			}
		}
	}
}
