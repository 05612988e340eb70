/*
 * Converts between the three CategoryInfo values and two sets of decoded strings. ToFormatName and
 * TryParseFormat are inverses over the first set, and both match exactly and case-sensitively.
 * TryParseFormatIgnoreCase lowercases its input and matches a second set. Both parsers set the out
 * value to document when nothing matches, so only the return value separates a miss from a real
 * document match.
 */
using System;

internal static class ConfigFormatConverter
{
	public static string ToFormatName(CategoryInfo documentType)
	{
		switch (documentType)
		{
		case CategoryInfo.document:
			return StringDecoder2.GetString(1580727373);
		case CategoryInfo.template:
			return StringDecoder2.GetString(1580446593);
		case CategoryInfo.macroEnabledTemplate:
			return StringDecoder2.GetString(1580446616);
		default:
			// Any CategoryInfo value other than the three handled ones throws here instead of
			// yielding a name. This includes an integer cast to the enum.
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	public static bool TryParseFormat(string contentType, out CategoryInfo documentType)
	{
		if (contentType == StringDecoder2.GetString(1580727373))
		{
			documentType = CategoryInfo.document;
			return true;
		}
		if (contentType == StringDecoder2.GetString(1580446593))
		{
			documentType = CategoryInfo.template;
			return true;
		}
		if (contentType == StringDecoder2.GetString(1580446616))
		{
			documentType = CategoryInfo.macroEnabledTemplate;
			return true;
		}
		documentType = CategoryInfo.document;
		return false;
	}

	public static bool TryParseFormatIgnoreCase(string extension, out CategoryInfo documentType)
	{
		// Lowercasing uses the current culture and lets mixed-case input match. A null extension
		// throws NullReferenceException here.
		string text = extension.ToLower();
		if (text == StringDecoder2.GetString(1580565531))
		{
			documentType = CategoryInfo.document;
			return true;
		}
		if (text == StringDecoder2.GetString(1580646354))
		{
			documentType = CategoryInfo.template;
			return true;
		}
		if (text == StringDecoder2.GetString(1580446645))
		{
			documentType = CategoryInfo.macroEnabledTemplate;
			return true;
		}
		documentType = CategoryInfo.document;
		return false;
	}
}
