/// <summary>
/// Holds an optional geometry plus an optional width and height, read from an XML node. FromXml
/// first scans child elements and keeps a BorderParser built from any child whose local name
/// matches one table string. It then scans attributes for two more names, parsing them as width and
/// height. Names are compared ignoring case. A value stays null when it is absent or fails to
/// parse.
/// </summary>
internal sealed class ShapeSettings
{
	private BorderParser geometry;

	private double? width;

	private double? height;

	internal BorderParser GetGeometry()
	{
		return geometry;
	}

	internal void SetGeometry(BorderParser value)
	{
		geometry = value;
	}

	internal double? GetWidth()
	{
		return width;
	}

	internal void SetWidth(double? value)
	{
		width = value;
	}

	internal double? GetHeight()
	{
		return height;
	}

	internal void SetHeight(double? value)
	{
		height = value;
	}

	internal static ShapeSettings FromXml(System.Xml.XmlNode node)
	{
		ShapeSettings settings = new ShapeSettings();
		ReadChildren(node, settings);
		ReadAttributes(node, settings);
		return settings;
	}

	private static void ReadChildren(System.Xml.XmlNode node, ShapeSettings settings)
	{
		// If several children match, the last one wins, because each match overwrites the
		// geometry.
		foreach (System.Xml.XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844739952), System.StringComparison.OrdinalIgnoreCase))
			{
				settings.SetGeometry(BorderParser.cutg(childNode));
			}
		}
	}

	private static void ReadAttributes(System.Xml.XmlNode node, ShapeSettings settings)
	{
		// Expects an element node, because Attributes is null for other node kinds.
		foreach (System.Xml.XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringTable5.Lookup(-844883963), System.StringComparison.OrdinalIgnoreCase))
			{
				// With AllowDecimalPoint alone, "12.5" parses as 12.5, but a sign, surrounding
				// whitespace or a thousands separator makes TryParse fail. A failed parse leaves
				// any earlier value in place.
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var parsedWidth))
				{
					settings.SetWidth(parsedWidth);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844883955), System.StringComparison.OrdinalIgnoreCase) && double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var parsedHeight))
			{
				settings.SetHeight(parsedHeight);
			}
		}
	}
}
