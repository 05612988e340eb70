/*
 * Builds a ReportSettings from an XML element by reading its child elements first and then its
 * attributes, matching each LocalName case-insensitively against looked-up strings. Recognised
 * children fill the two BorderParser items, the title, the sections and the frames. Recognised
 * attributes are parsed and passed to setters, some directly and some through small helpers that
 * map text to enum values. Unrecognised names and values that fail to parse are skipped, so those
 * settings keep whatever they held before.
 */
using System;
using System.Globalization;
using System.Xml;

internal partial class ReportSettings : XmlSettings
{
	private BorderParser primaryItem;

	private BorderParser secondaryItem;

	private string title;

	private bool isEnabled;

	private bool isLocked;

	private DisplayMode displayMode;

	internal BorderParser GetPrimaryItem()
	{
		return primaryItem;
	}

	internal void SetPrimaryItem(BorderParser primaryItem)
	{
		this.primaryItem = primaryItem;
	}

	internal BorderParser GetSecondaryItem()
	{
		return secondaryItem;
	}

	internal void SetSecondaryItem(BorderParser secondaryItem)
	{
		this.secondaryItem = secondaryItem;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string title)
	{
		this.title = title;
	}

	internal bool GetIsEnabled()
	{
		return isEnabled;
	}

	internal void SetIsEnabled(bool isEnabled)
	{
		this.isEnabled = isEnabled;
	}

	internal bool GetIsLocked()
	{
		return isLocked;
	}

	internal void SetIsLocked(bool isLocked)
	{
		this.isLocked = isLocked;
	}

	internal DisplayMode GetDisplayMode()
	{
		return displayMode;
	}

	internal void SetDisplayMode(DisplayMode displayMode)
	{
		this.displayMode = displayMode;
	}

	/// <summary>
	/// node must be an element, since the attribute loop enumerates node.Attributes, which is null
	/// for other XmlNode types.
	/// </summary>
	internal static ReportSettings ReadFromXml(XmlNode node)
	{
		ReportSettings settings = new ReportSettings();
		// Children are read before attributes, and the two passes call disjoint setters.
		ReadChildNodes(node, settings);
		ReadAttributes(node, settings);
		return settings;
	}

	private static void ReadChildNodes(XmlNode node, ReportSettings settings)
	{
		foreach (XmlNode childNode in node.ChildNodes)
		{
			// Matching uses LocalName, so a namespace prefix is ignored, and for the two items and
			// the title a repeated child replaces the earlier value.
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457090), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetPrimaryItem(BorderParser.Parse(childNode));
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844292748), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetSecondaryItem(BorderParser.Parse(childNode));
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455758), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetTitle(childNode.InnerText);
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
			{
				// Only the child's own ChildNodes are passed on; its attributes are not read here.
				settings.SetSections(ChildParser.ParseSections(childNode.ChildNodes));
			}
			else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetFrames(ChildParser.ParseFrames(childNode.ChildNodes));
			}
		}
	}

	private static void ReadDisplayMode(ReportSettings settings, XmlAttribute attribute)
	{
		// A value matching neither string leaves the display mode as it was.
		if (attribute.Value.Equals(StringTable5.Lookup(-845079867), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetDisplayMode(DisplayMode.Normal);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-844455604), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetDisplayMode(DisplayMode.Alternate);
		}
	}

	/// <summary>
	/// Unmatched values leave the mode unchanged, and ReadTextAlign follows the same pattern.
	/// </summary>
	private static void ReadLineCap(ReportSettings settings, XmlAttribute attribute)
	{
		if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(LineCap2.Butt);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
		{
			// The lookup key tested just above is the same one ReadTextAlign tests for Center.
			settings.SetMode(LineCap2.Round);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(LineCap2.Square);
		}
	}

	private static void ReadTextAlign(ReportSettings settings, XmlAttribute attribute)
	{
		if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind(TextAlign.Left);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind(TextAlign.Center);
		}
		else if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetKind(TextAlign.Right);
		}
	}

	private static void ReadAttributes(XmlNode node, ReportSettings settings)
	{
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringTable5.Lookup(-844220893), StringComparison.OrdinalIgnoreCase))
			{
				// bool.TryParse accepts only true or false, ignoring case and surrounding
				// whitespace, and anything else leaves isEnabled unchanged.
				if (bool.TryParse(attribute.Value, out var result))
				{
					settings.SetIsEnabled(result);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-845079711), StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(attribute.Value, out var result2))
				{
					settings.SetIsLocked(result2);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455587), StringComparison.OrdinalIgnoreCase))
			{
				ReadDisplayMode(settings, attribute);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetLabel(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetAuthor(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(attribute.Value, out var result3))
				{
					settings.SetFlag(result3);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetCode(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
			{
				// uint.TryParse uses the current culture here, unlike the double attributes below,
				// and rejects negative or out-of-range text such as -1.
				if (uint.TryParse(attribute.Value, out var result4))
				{
					settings.SetVersion(result4);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint alone rejects signs, exponents, thousands separators and
				// surrounding whitespace, so 0.75 parses but -0.75, 1e2 or " 2" fail and leave the
				// scale unchanged.
				if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result5))
				{
					settings.SetScale(result5);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
			{
				ReadLineCap(settings, attribute);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
			{
				ReadTextAlign(settings, attribute);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
			{
				// Same parsing rules as the scale attribute above.
				if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result6))
				{
					settings.SetRate(result6);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result7))
				{
					settings.SetOffset(result7);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
			{
				settings.SetNote(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out var result8))
			{
				// A matching name whose text int.TryParse rejects is simply skipped, as this is
				// the final branch.
				settings.SetLevel(result8);
			}
		}
	}
}
