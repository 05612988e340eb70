/*
 * Reads a fill description from an XML element. The inner text of matching child elements becomes
 * the value text, and attributes set the fill kind and the name. Parse reads child nodes before
 * attributes, and every name and value comparison ignores case.
 */
using System;
using System.Xml;

internal class FillDefinition
{
	/// <summary>
	/// Inner text of the last matching child element, or null if none matched.
	/// </summary>
	private string valueText;

	private FillKind4 fillKind;

	private string name;

	internal string GetValueText()
	{
		FillDefinition definition = this;
		
		return definition.valueText;
	}

	internal void SetValueText(string value)
	{
		valueText = value;
	}

	internal FillKind4 GetFillKind()
	{
		FillDefinition definition = this;
		
		return definition.fillKind;
	}

	internal void SetFillKind(FillKind4 value)
	{
		fillKind = value;
	}

	internal string GetName()
	{
		FillDefinition definition = this;
		
		return definition.name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal static FillDefinition Parse(XmlNode node)
	{
		FillDefinition definition = new FillDefinition();
		ReadChildNodes(node, definition);
		ReadAttributes(node, definition);
		return definition;
	}

	private static void ReadChildNodes(XmlNode node, FillDefinition definition)
	{
		// Children that don't match are skipped, and when several match, each overwrites the
		// previous text so the last one wins.
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (!childNode.LocalName.Equals(StringDecoder2.GetString(1580950452), StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}
			definition.SetValueText(childNode.InnerText);
		}
	}

	/// <summary>
	/// A value matching none of the three recognised ones leaves the fill kind unchanged.
	/// </summary>
	private static void ApplyFillKind(FillDefinition definition, XmlAttribute attribute)
	{
		if (attribute.Value.Equals(StringDecoder2.GetString(1580461630), StringComparison.OrdinalIgnoreCase))
		{
			FillDefinition target = definition;
			
			target.SetFillKind(FillKind4.Solid);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1581210177), StringComparison.OrdinalIgnoreCase))
		{
			definition.SetFillKind(FillKind4.Gradient);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1581210189), StringComparison.OrdinalIgnoreCase))
		{
			definition.SetFillKind(FillKind4.Pattern);
		}
	}

	/// <summary>
	/// Expects an element node, because other node kinds have a null attribute collection.
	/// Unrecognised attributes are ignored, and a repeated attribute lets the later value win.
	/// </summary>
	private static void ReadAttributes(XmlNode node, FillDefinition definition)
	{
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
			{
				FillDefinition target = definition;
				
				ApplyFillKind(target, attribute);
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949597), StringComparison.OrdinalIgnoreCase))
			{
				definition.SetName(attribute.Value);
			}
		}
	}
}
