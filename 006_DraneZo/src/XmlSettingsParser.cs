/*
 * Builds a text-style settings object from an XML element. Child elements supply sections and
 * blocks, and attributes supply scalar settings such as version, weight, title, offsets, alignment
 * and depth. FromXml creates the object, reads the children and then the attributes. Names are
 * matched by local name, ignoring case and namespace prefix. Values that fail to parse, or that
 * match no known keyword, are skipped, so that setting keeps the new object's default.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

internal sealed class XmlSettingsParser : TextStyle6
{
	/// <summary>
	/// Filled from a version attribute only when its value parses as an unsigned integer.
	/// </summary>
	private uint version;

	internal uint GetVersion()
	{
		return this.version;
	}

	internal void SetVersion(uint value)
	{
		this.version = value;
	}

	internal static XmlSettingsParser FromXml(XmlNode node)
	{
		XmlSettingsParser settings = new XmlSettingsParser();
		// The node must be an element: XmlNode.Attributes is null for other node kinds, and
		// ParseAttributes would then throw.
		ParseChildNodes(node, settings);
		ParseAttributes(node, settings);
		return settings;
	}

	private static void ParseChildNodes(XmlNode node, XmlSettingsParser settings)
	{
		IDisposable disposable = default(IDisposable);
		IEnumerator enumerator = default(IEnumerator);
		try
		{
			// Manual enumeration mirrors foreach, disposing the enumerator in finally when it
			// implements IDisposable.
			enumerator = node.ChildNodes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Other child names are ignored; a repeated matching child calls its setter again
				// with the newer list.
				XmlNode child = (XmlNode)enumerator.Current;
				if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetSections(PdfHelpers.ParseElements(child.ChildNodes));
					continue;
				}
				if (child.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes));
				}
			}
		}
		finally
		{
			if ((disposable = enumerator as IDisposable) != null)
			{
				disposable.Dispose();
			}
		}
	}

	private static void ParseMode(XmlSettingsParser settings, XmlAttribute attribute)
	{
		// Three keywords map to Left, Center and Right; any other value leaves the mode untouched.
		if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(AlignmentMode.Left);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(AlignmentMode.Center);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetMode(AlignmentMode.Right);
		}
	}

	private static void ParseAlignment(XmlSettingsParser settings, XmlAttribute attribute)
	{
		// Same pattern for vertical placement; the center keyword is the same string the mode
		// uses.
		if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetAlignment(ItemKind4.Top);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetAlignment(ItemKind4.Center);
		}
		else if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
		{
			settings.SetAlignment(ItemKind4.Bottom);
		}
	}

	private static void ParseAttributes(XmlNode node, XmlSettingsParser settings)
	{
		IDisposable disposable = default(IDisposable);
		IEnumerator enumerator = default(IEnumerator);
		try
		{
			enumerator = node.Attributes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlAttribute attribute = (XmlAttribute)enumerator.Current;
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
				{
					// uint.TryParse rejects negative values such as "-1" and empty text, and in
					// those cases the setter is never called.
					if (uint.TryParse(attribute.Value, out uint parsedVersion))
					{
						settings.SetVersion(parsedVersion);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949555), StringComparison.OrdinalIgnoreCase))
				{
					if (uint.TryParse(attribute.Value, out uint weight))
					{
						settings.SetWeight(weight);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetTitle(attribute.Value);
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetLabel(attribute.Value);
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
				{
					// bool.TryParse accepts only true or false, in any case, so "1" or "yes" is
					// skipped.
					if (bool.TryParse(attribute.Value, out bool enabled))
					{
						settings.SetEnabled(enabled);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetCategory(attribute.Value);
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
				{
					if (uint.TryParse(attribute.Value, out uint priority))
					{
						// Stored as a nullable, and an absent or unparseable priority never calls
						// the setter.
						settings.SetPriority(new uint?(priority));
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
				{
					// Only a decimal point is allowed: "12.5" parses, but " 12.5", "-3" or "1e2"
					// are skipped.
					if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider)CultureInfo.InvariantCulture, out double width))
					{
						settings.SetWidth(width);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
				{
					ParseMode(settings, attribute);
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
				{
					ParseAlignment(settings, attribute);
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
				{
					// Offsets also allow a sign and surrounding spaces, so " -2.5 " gives -2.5;
					// parsing is culture-invariant, so "2,5" fails.
					if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, (IFormatProvider)CultureInfo.InvariantCulture, out double offsetX))
					{
						settings.SetOffsetX(offsetX);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
				{
					if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, (IFormatProvider)CultureInfo.InvariantCulture, out double offsetY))
					{
						settings.SetOffsetY(offsetY);
					}
					continue;
				}
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
				{
					settings.SetFormat(attribute.Value);
					continue;
				}
				// Reached only when no earlier name matched; depth is a signed int, so negative
				// values are accepted.
				int depth = 0;
				if (attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out depth))
				{
					settings.SetDepth(depth);
				}
			}
		}
		finally
		{
			if ((disposable = enumerator as IDisposable) != null)
			{
				disposable.Dispose();
			}
		}
	}
}
