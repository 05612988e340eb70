/*
 * Reads a size specification from an XML node. Children with the expected name are parsed into
 * attribute data, and two attributes supply an optional width and height. Children are read before
 * attributes, and a value that fails to parse leaves that dimension null.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class SizeSpec {
	private ParsedAttributes _element;
	private double? _width;
	private double? _height;

	internal ParsedAttributes Element() => this._element;

	internal void Element(ParsedAttributes _)
	{
		this._element = _;
	}

	internal double? Width() => _width;

	internal void Width(double? _) { this._width = _; }

	internal double? Height() => this._height;

	internal void Height(double? _) { this._height = _; }

	internal static SizeSpec Parse(XmlNode node) {
		var topnode = new SizeSpec();

		SizeSpec.ParseChildren(node, topnode);
		SizeSpec.ParseAttributes(node, topnode);

		return topnode;
	}

	private static void ParseChildren(XmlNode node, SizeSpec topnode) {
		foreach (XmlNode child in node.ChildNodes) {
			if (!child.LocalName.Equals(StringDecoder2.DecodeString(1580723133), StringComparison.OrdinalIgnoreCase))
				continue;

			// When several children match, each one overwrites the last, so the final match wins.
			topnode.Element(ParsedAttributes.Parse(child));
		}
	}

	private static void ParseAttributes(XmlNode node, SizeSpec topnode) {
		foreach (XmlAttribute attribute in node.Attributes) {
			if (attribute.LocalName.Equals(StringDecoder2.DecodeString(1580565930),
                    StringComparison.OrdinalIgnoreCase))
            {
				// Only digits and a decimal point are accepted, in the invariant culture, so
				// "12.5" parses while "-3", "1e2" or padded text leave the width null.
				if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double
                        width))
					topnode.Width(width);
				continue;
			}
			// Height follows the same parsing rule as width.
			if (attribute.LocalName.Equals(StringDecoder2.DecodeString(1580565922),
                    StringComparison.OrdinalIgnoreCase)
                && double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double
					height))
				topnode.Height(height);
		}
	}
}
