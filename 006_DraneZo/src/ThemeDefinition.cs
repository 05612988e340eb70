/*
 * Loads a definition from XML. LoadFromPackage finds a named part in a package through ChildParser
 * with the given keys, opens its stream and delegates to LoadFromStream. LoadFromStream parses the
 * document and passes the first matching top-level element to FromXmlNode. Parse then walks that
 * element's direct children and routes each one, by case-insensitive local name, either to a
 * sub-parser or to its text.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class ThemeDefinition
{
	/// <summary>
	/// Each field is filled only from the child with the matching name and otherwise stays null.
	/// </summary>
	private dhw header;

	private PageSelector[] points;

	private ConfigNode3[] shapes;

	private ProfileConfig2 layout;

	private NodeContentReader[] frames;

	private vfv style;

	private TextBlock3[] items;

	private string label;

	private string caption;

	private string note;

	private string summary;

	internal dhw GetHeader()
	{
		return header;
	}

	internal void SetHeader(dhw value)
	{
		header = value;
	}

	internal PageSelector[] GetPoints()
	{
		return points;
	}

	internal void SetPoints(PageSelector[] value)
	{
		points = value;
	}

	internal ConfigNode3[] GetShapes()
	{
		return shapes;
	}

	internal void SetShapes(ConfigNode3[] value)
	{
		shapes = value;
	}

	internal ProfileConfig2 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(ProfileConfig2 value)
	{
		layout = value;
	}

	internal NodeContentReader[] GetFrames()
	{
		return frames;
	}

	internal void SetFrames(NodeContentReader[] value)
	{
		frames = value;
	}

	internal vfv GetStyle()
	{
		return style;
	}

	internal void SetStyle(vfv value)
	{
		style = value;
	}

	internal TextBlock3[] GetItems()
	{
		return items;
	}

	internal void SetItems(TextBlock3[] value)
	{
		items = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal string GetCaption()
	{
		return caption;
	}

	internal void SetCaption(string value)
	{
		caption = value;
	}

	internal string GetNote()
	{
		return note;
	}

	internal void SetNote(string value)
	{
		note = value;
	}

	internal string GetSummary()
	{
		return summary;
	}

	internal void SetSummary(string value)
	{
		summary = value;
	}

	internal static ThemeDefinition LoadFromPackage(ItemSequence package, string partName, string[] keys)
	{
		CipherHeader entry = ChildParser.cemc(package, partName, keys);
		if (entry == null)
		{
			// A part that cannot be found yields null instead of an exception.
			return null;
		}
		// The stream is disposed whether parsing finishes or throws.
		using (ResourceStream stream = entry.bkwg())
		{
			return LoadFromStream(stream);
		}
	}

	internal static ThemeDefinition LoadFromStream(Stream input)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, Load does not fetch external DTDs or entities that the document refers
		// to.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(input);
		// Only the top-level nodes of the document are examined. The first element with the
		// matching name is parsed and returned, and null means none matched.
		foreach (XmlNode childNode in xmlDocument.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringTable5.Lookup(-845006570), StringComparison.OrdinalIgnoreCase))
			{
				ThemeDefinition theme = FromXmlNode(childNode);
				if (theme != null)
				{
					return theme;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Always returns a new instance, even when no child is recognised, in which case every field
	/// is null.
	/// </summary>
	internal static ThemeDefinition FromXmlNode(XmlNode node)
	{
		ThemeDefinition theme = new ThemeDefinition();
		Parse(node, theme);
		return theme;
	}

	private static void Parse(XmlNode node, ThemeDefinition theme)
	{
		// The children are read in one pass, so their order is free. A repeated child replaces the
		// earlier value, and an unrecognised child is skipped.
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844454313), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetHeader(dhw.bbjl(childNode));
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844731467), StringComparison.OrdinalIgnoreCase))
			{
				// Every child node, comments included, gets an array slot and is handed to the
				// element parser, so the array length equals the child count.
				PageSelector[] array = new PageSelector[childNode.ChildNodes.Count];
				for (int j = 0; j < childNode.ChildNodes.Count; j++)
				{
					XmlNode item = childNode.ChildNodes[j];
					array[j] = PageSelector.efsn(item);
				}
				theme.SetPoints(array);
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-845047637), StringComparison.OrdinalIgnoreCase))
			{
				ConfigNode3[] array2 = new ConfigNode3[childNode.ChildNodes.Count];
				for (int i = 0; i < childNode.ChildNodes.Count; i++)
				{
					array2[i] = ConfigNode3.FromXml(childNode.ChildNodes[i]);
				}
				theme.SetShapes(array2);
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844454298), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetLayout(ProfileConfig2.ParseConfig(childNode));
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
			{
				// Frames are built by ChildParser from the whole child list at once, not one
				// element at a time.
				theme.SetFrames(ChildParser.cemp(childNode.ChildNodes));
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844454284), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetStyle(vfv.fmvj(childNode));
				continue;
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844454399), StringComparison.OrdinalIgnoreCase))
			{
				TextBlock3[] array3 = new TextBlock3[childNode.ChildNodes.Count];
				for (int i = 0; i < childNode.ChildNodes.Count; i++)
				{
					array3[i] = TextBlock3.Parse(childNode.ChildNodes[i]);
				}
				theme.SetItems(array3);
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844111774), StringComparison.OrdinalIgnoreCase))
			{
				// Label, caption, note and summary take InnerText, which joins the text of the
				// child's entire subtree rather than just its first text node.
				theme.SetLabel(childNode.InnerText);
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844454594), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetCaption(childNode.InnerText);
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844457549), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetNote(childNode.InnerText);
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844361586), StringComparison.OrdinalIgnoreCase))
			{
				theme.SetSummary(childNode.InnerText);
			}
		}
	}
}
