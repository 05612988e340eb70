/// <summary>
/// Holds settings read from an XML node. An array of ScaleOptions comes from matching child
/// elements, and a mode, tolerance, text format, title and description come from attributes. Read
/// fills a new instance with the child items first and the attributes second. The getters and
/// setters store values without checks.
/// </summary>
internal sealed class SigningOptions
{
	private ScaleOptions[] childItems;

	private SettingMode mode;

	private double? tolerance;

	private SettingFormat format;

	private string title;

	private string description;

	internal ScaleOptions[] GetChildItems()
	{
		return childItems;
	}

	internal void SetChildItems(ScaleOptions[] value)
	{
		childItems = value;
	}

	internal SettingMode GetMode()
	{
		return mode;
	}

	internal void SetMode(SettingMode value)
	{
		mode = value;
	}

	internal double? GetTolerance()
	{
		return tolerance;
	}

	internal void SetTolerance(double? value)
	{
		tolerance = value;
	}

	internal SettingFormat GetFormat()
	{
		return format;
	}

	internal void SetFormat(SettingFormat value)
	{
		format = value;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal string GetDescription()
	{
		return description;
	}

	internal void SetDescription(string value)
	{
		description = value;
	}

	internal static SigningOptions Read(System.Xml.XmlNode node)
	{
		SigningOptions options = new SigningOptions();
		// Always leaves an array, which is empty when no child matches, so GetChildItems is not
		// null after Read.
		ReadChildItems(node, options);
		ReadAttributes(node, options);
		return options;
	}

	private static void ReadChildItems(System.Xml.XmlNode node, SigningOptions options)
	{
		System.Collections.Generic.List<ScaleOptions> list = new System.Collections.Generic.List<ScaleOptions>();
		// Only direct children are scanned, matched by local name ignoring case, so a namespace
		// prefix doesn't matter.
		foreach (System.Xml.XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringDecoder2.GetString(1580950217), System.StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ScaleOptions.FromXml(childNode));
			}
		}
		options.SetChildItems(list.ToArray());
	}

	private static void ReadMode(SigningOptions options, System.Xml.XmlAttribute attribute)
	{
		// An unrecognized value leaves the mode unchanged, which after Read is the enum's default
		// value.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950239), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetMode(SettingMode.None);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580251462), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetMode(SettingMode.Text);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580252848), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetMode(SettingMode.Graphics);
		}
	}

	private static void ReadFormat(SigningOptions options, System.Xml.XmlAttribute attribute)
	{
		// Same rule as ReadMode: values other than the four listed are ignored and the format
		// keeps its previous value.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580706923), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetFormat(SettingFormat.Left);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580726572), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetFormat(SettingFormat.Center);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580708995), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetFormat(SettingFormat.Right);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580717390), System.StringComparison.OrdinalIgnoreCase))
		{
			options.SetFormat(SettingFormat.Justify);
		}
	}

	private static void ReadAttributes(System.Xml.XmlNode node, SigningOptions options)
	{
		// Attribute names are compared by local name ignoring case; when a name repeats, the later
		// attribute overwrites the earlier value.
		foreach (System.Xml.XmlAttribute xmlAttribute in node.Attributes)
		{
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950226), System.StringComparison.OrdinalIgnoreCase))
			{
				ReadMode(options, xmlAttribute);
				continue;
			}
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950240), System.StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint alone permits no sign, whitespace or exponent. So "2.5" gives
				// 2.5, while "-1" or " 2" fail and leave the tolerance null.
				if (double.TryParse(xmlAttribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result))
				{
					options.SetTolerance(result);
				}
				continue;
			}
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580231850), System.StringComparison.OrdinalIgnoreCase))
			{
				ReadFormat(options, xmlAttribute);
				continue;
			}
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580252807), System.StringComparison.OrdinalIgnoreCase))
			{
				// Title and description are stored as given, including an empty string.
				options.SetTitle(xmlAttribute.Value);
				continue;
			}
			if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580252822), System.StringComparison.OrdinalIgnoreCase))
			{
				options.SetDescription(xmlAttribute.Value);
			}
		}
	}
}
