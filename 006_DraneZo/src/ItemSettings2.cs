/// <summary>
/// Settings read from one XML node: Load creates a blank instance, copies the title from matching
/// child elements, then parses integer page size, indent width and tab stop from attributes. Values
/// that are absent or not parsable stay at their defaults, null for the title and 0 for the
/// numbers.
/// </summary>
internal sealed class ItemSettings2
{
	private string title;

	private int pageSize;

	private int indentWidth;

	private int tabStop;

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal int GetPageSize()
	{
		return pageSize;
	}

	internal void SetPageSize(int value)
	{
		pageSize = value;
	}

	internal int GetIndentWidth()
	{
		return indentWidth;
	}

	internal void SetIndentWidth(int value)
	{
		indentWidth = value;
	}

	internal int GetTabStop()
	{
		return tabStop;
	}

	internal void SetTabStop(int value)
	{
		tabStop = value;
	}

	internal static ItemSettings2 Load(System.Xml.XmlNode node)
	{
		ItemSettings2 settings = new ItemSettings2();
		LoadElements(node, settings);
		LoadAttributes(node, settings);
		return settings;
	}

	private static void LoadElements(System.Xml.XmlNode node, ItemSettings2 settings)
	{
		// When several children match, each overwrites the title, so the last one wins; matching
		// ignores case and any namespace prefix.
		foreach (System.Xml.XmlNode child in node.ChildNodes)
		{
			if (child.LocalName.Equals(StringDecoder2.GetString(1580238565), System.StringComparison.OrdinalIgnoreCase))
			{
				settings.SetTitle(child.InnerText);
			}
		}
	}

	private static void LoadAttributes(System.Xml.XmlNode node, ItemSettings2 settings)
	{
		// Attributes is null for nodes that are not elements, so node must be an element here.
		foreach (System.Xml.XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951990), System.StringComparison.OrdinalIgnoreCase))
			{
				// A value such as "12px" fails TryParse and is skipped, leaving the earlier or
				// default value in place.
				if (int.TryParse(attribute.Value, out int size))
				{
					settings.SetPageSize(size);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951619), System.StringComparison.OrdinalIgnoreCase))
			{
				if (int.TryParse(attribute.Value, out int indent))
				{
					settings.SetIndentWidth(indent);
				}
			}
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951635), System.StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out int tab))
			{
				settings.SetTabStop(tab);
			}
		}
	}
}
