/*
 * Builds a positioned frame description from one XML element. FromXml creates an empty FrameSpec2,
 * fills its layout from a matching child element, then fills offsets, size, anchor, alignment and
 * name from attributes. Names are matched by local name, ignoring case, so namespace prefixes do
 * not affect matching. Anything missing or unparseable leaves its field at the default: offsets
 * read 0, width and height read null, and anchor and alignment keep their enum defaults.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class FrameSpec2
{
	private ElementParser2 layout;

	private double offsetX;

	private double offsetY;

	/// <summary>
	/// Null means no parseable size was given, unlike the offsets, which fall back to 0; height
	/// follows the same rule.
	/// </summary>
	private double? width;

	private double? height;

	private AnchorKind anchor;

	private AlignmentKind6 alignment;

	private string name;

	internal ElementParser2 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(ElementParser2 value)
	{
		layout = value;
	}

	internal double GetOffsetX()
	{
		return offsetX;
	}

	internal void SetOffsetX(double value)
	{
		offsetX = value;
	}

	internal double GetOffsetY()
	{
		return offsetY;
	}

	internal void SetOffsetY(double value)
	{
		offsetY = value;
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

	internal AnchorKind GetAnchor()
	{
		return anchor;
	}

	internal void SetAnchor(AnchorKind value)
	{
		anchor = value;
	}

	internal AlignmentKind6 GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(AlignmentKind6 value)
	{
		alignment = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal static FrameSpec2 FromXml(System.Xml.XmlNode node)
	{
		FrameSpec2 frame = new FrameSpec2();
		// Layout is read before the attributes, but the two steps set different fields, so
		// swapping them would give the same result.
		ReadChildren(node, frame);
		ReadAttributes(node, frame);
		return frame;
	}

	private static void ReadChildren(System.Xml.XmlNode node, FrameSpec2 frame)
	{
		foreach (System.Xml.XmlNode child in node.ChildNodes)
		{
			// Every matching child is parsed, and each one overwrites the layout, so the last
			// match wins.
			if (child.LocalName.Equals(StringDecoder2.GetString(1580950180), StringComparison.OrdinalIgnoreCase))
			{
				frame.SetLayout(ElementParser2.Parse(child));
			}
		}
	}

	private static void ReadAnchor(FrameSpec2 frame, System.Xml.XmlAttribute attribute)
	{
		// A value that matches none of the four names leaves the anchor as it was, so an unknown
		// word is ignored without error.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580714667), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAnchor(AnchorKind.TopLeft);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580484024), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAnchor(AnchorKind.TopRight);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580483697), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAnchor(AnchorKind.BottomLeft);
			return;
		}
		if (attribute.Value.Equals(StringDecoder2.GetString(1580950198), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAnchor(AnchorKind.BottomRight);
		}
	}

	private static void ReadAlignment(FrameSpec2 frame, System.Xml.XmlAttribute attribute)
	{
		// Only two words are recognised here; any other value keeps the earlier alignment.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580483708), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAlignment(AlignmentKind6.Start);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580727742), StringComparison.OrdinalIgnoreCase))
		{
			frame.SetAlignment(AlignmentKind6.End);
		}
	}

	private static void ReadAttributes(System.Xml.XmlNode node, FrameSpec2 frame)
	{
		// XmlNode.Attributes is null for nodes that are not elements, so the node passed in must
		// be an element or this loop throws.
		foreach (System.Xml.XmlAttribute item in node.Attributes)
		{
			if (item.LocalName.Equals(StringDecoder2.GetString(1580725513), StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint alone rejects signs, surrounding whitespace, thousands
				// separators and exponents. With the invariant culture, "12.5" gives 12.5, while
				// "-3", " 4" or "1,5" fail and leave the offset at 0.
				if (double.TryParse(item.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result))
				{
					frame.SetOffsetX(result);
				}
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580722793), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(item.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result2))
				{
					frame.SetOffsetY(result2);
				}
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580232451), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(item.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result3))
				{
					frame.SetWidth(result3);
				}
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580232471), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(item.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result4))
				{
					frame.SetHeight(result4);
				}
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580952899), StringComparison.OrdinalIgnoreCase))
			{
				ReadAnchor(frame, item);
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580952943), StringComparison.OrdinalIgnoreCase))
			{
				ReadAlignment(frame, item);
				continue;
			}
			if (item.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
			{
				// The name is stored verbatim, including an empty value.
				frame.SetName(item.Value);
			}
		}
	}
}
