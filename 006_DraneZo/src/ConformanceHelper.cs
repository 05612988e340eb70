/*
 * Builds markup element strings from decoded fragments and maps the two supported conformance
 * models to names. As an EntryWriter, it writes two fixed entries before anything else.
 */
using System;

internal sealed class ConformanceHelper : EntryWriter
{
	/// <summary>
	/// Empty content yields an empty string rather than an empty element. Attributes must be
	/// non-null; when non-empty they follow the name after a decoded separator.
	/// </summary>
	internal static string BuildXmlElement(string name, string attributes, string content)
	{
		if (!UtilityHelpers.HasLength(content))
		{
			return string.Empty;
		}
		// When content starts with the fragment that opens the element, or ends with the fragment
		// that closes the start tag, an extra fragment is inserted on that side.
		return StringDecoder2.GetString(1580706448) + name + ((attributes.Length != 0) ? (StringDecoder2.GetString(1580706615) + attributes) : string.Empty) + StringDecoder2.GetString(1580706472) + (content.StartsWith(StringDecoder2.GetString(1580706448)) ? StringDecoder2.GetString(1580706464) : string.Empty) + content + (content.EndsWith(StringDecoder2.GetString(1580706472)) ? StringDecoder2.GetString(1580706464) : string.Empty) + StringDecoder2.GetString(1580694180) + name + StringDecoder2.GetString(1580689874);
	}

	internal static string BuildXmlElement(string name, string content)
	{
		return BuildXmlElement(name, string.Empty, content);
	}

	internal static string BuildXmlElement(string name, DateTime value)
	{
		// DateTime.MinValue stands for no value, so the whole element is omitted.
		if (value != DateTime.MinValue)
		{
			return BuildXmlElement(name, string.Empty, value.ToString(StringDecoder2.GetString(1580565707)) + StringDecoder2.GetString(1580565946));
		}
		return string.Empty;
	}

	private static string EscapeMarkup(string value)
	{
		if (!UtilityHelpers.HasLength(value))
		{
			return value;
		}
		return value.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167)).Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155)).Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580669172));
	}

	private static string GetConformanceName(ColorModel model)
	{
		// Only PdfA1a and PdfA1b have names; any other model throws.
		if (model == ColorModel.PdfA1a)
		{
			return StringDecoder2.GetString(1580727373);
		}
		if (model == ColorModel.PdfA1b)
		{
			return StringDecoder2.GetString(1580727562);
		}
		throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580866278));
	}

	internal override void OnBeforeWrite(ContentWriter3 writer)
	{
		writer.frgb(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580246014));
		writer.frgb(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580247953));
	}
}
