/*
 * Builds an XmlSettings3 from an XML element. The first child named "text" supplies the entries,
 * and the element's attributes set the visibility mode, the font size and the title. All names and
 * visibility values are compared case-insensitively. Anything not found keeps its default: null
 * entries, null title, size 0 and the default min value.
 */
using System;
using System.Xml;

internal class XmlSettings3
{
	private string[] entries;

	private min mode;

	private int size;

	private string title;

	internal string[] GetEntries()
	{
		return entries;
	}

	internal void SetEntries(string[] value)
	{
		entries = value;
	}

	internal min GetMode()
	{
		return mode;
	}

	internal void SetMode(min value)
	{
		mode = value;
	}

	internal int GetSize()
	{
		return size;
	}

	internal void SetSize(int value)
	{
		size = value;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal static XmlSettings3 Parse(XmlNode node)
	{
		XmlSettings3 settings = new XmlSettings3();
		ReadTextEntries(node, settings);
		ReadAttributes(node, settings);
		return settings;
	}

	private static void ReadTextEntries(XmlNode node, XmlSettings3 settings)
	{
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals("text", StringComparison.OrdinalIgnoreCase))
			{
				// Only the first matching child is used, and each of its child nodes, including
				// any text or whitespace node, becomes one entry holding its InnerText.
				settings.SetEntries(ReadInnerTexts(childNode.ChildNodes));
				break;
			}
		}
	}

	protected static string[] ReadInnerTexts(XmlNodeList nodes)
	{
		string[] array = new string[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			array[i] = nodes[i].InnerText;
		}
		return array;
	}

	private static void ApplyVisibility(XmlSettings3 settings, XmlAttribute attribute)
	{
		// An unrecognized visibility value leaves the mode unchanged.
		if (attribute.Value.Equals("hidden", StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(min.Hidden);
		}
		else if (attribute.Value.Equals("noPrint", StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(min.NoPrint);
		}
		else if (attribute.Value.Equals("print", StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(min.Print);
		}
	}

	private static void ReadAttributes(XmlNode node, XmlSettings3 settings)
	{
		// Attributes is null for non-element nodes, so Parse expects an element node.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals("visibility", StringComparison.OrdinalIgnoreCase))
			{
				ApplyVisibility(settings, attribute);
			}
			else if (attribute.LocalName.Equals("fontSize", StringComparison.OrdinalIgnoreCase))
			{
				// A non-numeric font size such as "12pt" is ignored, and the size stays at its
				// previous value.
				if (int.TryParse(attribute.Value, out var result))
				{
					settings.SetSize(result);
				}
			}
			else if (attribute.LocalName.Equals("trPr", StringComparison.OrdinalIgnoreCase))
			{
				settings.SetTitle(attribute.Value);
			}
		}
	}
}
