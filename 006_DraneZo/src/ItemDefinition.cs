/*
 * Reads an item record from one XML element. FromXml creates an empty ItemDefinition, takes text,
 * a key-value array and a binding from child elements, then reads id, mode, key, timestamp, source
 * and five flags from attributes. Names are compared by local name, ignoring case. The nullable
 * fields stay null when an attribute is absent or fails to parse, so callers can tell "not given"
 * from false or zero. Mode has no such state and keeps its enum default.
 */
using System;
using System.Xml;

internal sealed class ItemDefinition
{
	private string text;

	/// <summary>
	/// Holds one entry per child node of the matching element, in document order. It stays null if
	/// no such element appears.
	/// </summary>
	private XmlKeyValue[] children;

	private XmlConfigNode binding;

	private uint? id;

	private AnnotationKind2 mode;

	private string key;

	private DateTime? timestamp;

	private bool? enabled;

	private string source;

	private bool? visible;

	private bool? required;

	private bool? readOnly;

	private bool? locked;

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	internal XmlKeyValue[] GetChildren()
	{
		return children;
	}

	internal void SetChildren(XmlKeyValue[] value)
	{
		children = value;
	}

	internal XmlConfigNode GetBinding()
	{
		return binding;
	}

	internal void SetBinding(XmlConfigNode value)
	{
		binding = value;
	}

	internal uint? GetId()
	{
		return id;
	}

	internal void SetId(uint? value)
	{
		id = value;
	}

	internal AnnotationKind2 GetMode()
	{
		return mode;
	}

	internal void SetMode(AnnotationKind2 value)
	{
		mode = value;
	}

	internal string GetKey()
	{
		return key;
	}

	internal void SetKey(string value)
	{
		key = value;
	}

	internal DateTime? GetTimestamp()
	{
		return timestamp;
	}

	internal void SetTimestamp(DateTime? value)
	{
		timestamp = value;
	}

	internal bool? GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool? value)
	{
		enabled = value;
	}

	internal string GetSource()
	{
		return source;
	}

	internal void SetSource(string value)
	{
		source = value;
	}

	internal bool? GetVisible()
	{
		return visible;
	}

	internal void SetVisible(bool? value)
	{
		visible = value;
	}

	internal bool? GetRequired()
	{
		return required;
	}

	internal void SetRequired(bool? value)
	{
		required = value;
	}

	internal bool? GetReadOnly()
	{
		return readOnly;
	}

	internal void SetReadOnly(bool? value)
	{
		readOnly = value;
	}

	internal bool? GetLocked()
	{
		return locked;
	}

	internal void SetLocked(bool? value)
	{
		locked = value;
	}

	internal static ItemDefinition FromXml(System.Xml.XmlNode node)
	{
		ItemDefinition item = new ItemDefinition();
		ReadChildren(node, item);
		ReadAttributes(node, item);
		return item;
	}

	private static void ReadChildren(System.Xml.XmlNode node, ItemDefinition item)
	{
		foreach (System.Xml.XmlNode child in node.ChildNodes)
		{
			// InnerText joins all descendant text, so any markup inside the element is flattened
			// into one string.
			if (child.LocalName.Equals(StringDecoder2.GetString(1580949994), StringComparison.OrdinalIgnoreCase))
			{
				item.SetText(child.InnerText);
				continue;
			}
			if (child.LocalName.Equals(StringDecoder2.GetString(1581036408), StringComparison.OrdinalIgnoreCase))
			{
				// The array is sized from ChildNodes.Count, so every child node kind gets an
				// entry, not only elements. This includes comments, and text or whitespace nodes
				// where the document keeps them.
				XmlKeyValue[] array = new XmlKeyValue[child.ChildNodes.Count];
				for (int i = 0; i < child.ChildNodes.Count; i++)
				{
					array[i] = XmlKeyValue.FromXmlNode(child.ChildNodes[i]);
				}
				// A later matching element replaces the whole array rather than adding to it.
				item.SetChildren(array);
			}
			else if (child.LocalName.Equals(StringDecoder2.GetString(1580950009), StringComparison.OrdinalIgnoreCase))
			{
				item.SetBinding(XmlConfigNode.FromXml2(child));
			}
		}
	}

	private static void ReadMode(ItemDefinition item, System.Xml.XmlAttribute attribute)
	{
		// Unknown mode words are ignored and leave the previous mode in place.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580727573), StringComparison.OrdinalIgnoreCase))
		{
			item.SetMode(AnnotationKind2.Text);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580238528), StringComparison.OrdinalIgnoreCase))
		{
			item.SetMode(AnnotationKind2.Link);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1581219097), StringComparison.OrdinalIgnoreCase))
		{
			item.SetMode(AnnotationKind2.Popup);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1581219313), StringComparison.OrdinalIgnoreCase))
		{
			item.SetMode(AnnotationKind2.Highlight);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1581219273), StringComparison.OrdinalIgnoreCase))
		{
			item.SetMode(AnnotationKind2.Stamp);
		}
	}

	private static void ReadAttributes(System.Xml.XmlNode node, ItemDefinition item)
	{
		foreach (System.Xml.XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
			{
				// This uses the current culture with integer style, so " 42 " gives 42. Values
				// like "-1", "4.5" or anything above 4294967295 fail and leave the id null.
				if (uint.TryParse(attribute.Value, out var idValue))
				{
					item.SetId(idValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
			{
				ReadMode(item, attribute);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580230188), StringComparison.OrdinalIgnoreCase))
			{
				item.SetKey(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949896), StringComparison.OrdinalIgnoreCase))
			{
				// DateTime.TryParse follows the current culture, so the same text can parse
				// differently, or fail, on machines with other settings.
				if (DateTime.TryParse(attribute.Value, out var timestampValue))
				{
					item.SetTimestamp(timestampValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
			{
				// bool.TryParse accepts only true or false, in any case and with surrounding
				// whitespace. Values like "1" or "yes" leave the flag null.
				if (bool.TryParse(attribute.Value, out var enabledValue))
				{
					item.SetEnabled(enabledValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580230355), StringComparison.OrdinalIgnoreCase))
			{
				item.SetSource(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581219389), StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(attribute.Value, out var visibleValue))
				{
					item.SetVisible(visibleValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581219377), StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(attribute.Value, out var requiredValue))
				{
					item.SetRequired(requiredValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581219524), StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(attribute.Value, out var readOnlyValue))
				{
					item.SetReadOnly(readOnlyValue);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581219560), StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out var lockedValue))
			{
				item.SetLocked(lockedValue);
			}
		}
	}
}
