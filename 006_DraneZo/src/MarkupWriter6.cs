internal sealed class MarkupWriter6 : ContentStreamWriter4
{
	/// <summary>
	/// Returns an empty string when style has no text, whatever the content. Separators are added
	/// next to style only when style begins or ends with the same markers used around it.
	/// </summary>
	internal static string WrapValue(string innerContent, string classProperty, string style)
	{
		if (!DataHelpers.HasText(style))
			return string.Empty;

		return string.Concat(new[]
		{
			StringDecoder2.GetString(1580706448),
			innerContent,
			classProperty.Length == 0 ? string.Empty : StringDecoder2.GetString(1580706615) + classProperty,
			StringDecoder2.GetString(1580706472),
			style.StartsWith(StringDecoder2.GetString(1580706448)) ? StringDecoder2.GetString(1580706464) : string.Empty,
			style,
			style.EndsWith(StringDecoder2.GetString(1580706472)) ? StringDecoder2.GetString(1580706464) : string.Empty,
			StringDecoder2.GetString(1580694180),
			innerContent,
			StringDecoder2.GetString(1580689874)
		});
	}

	internal static string WrapValue(string innerContent, string style)
	{
		return WrapValue(innerContent, string.Empty, style);
	}

	internal static string WrapDate(string innerContent, System.DateTime date)
	{
		// DateTime.MinValue is treated as no date and yields an empty string.
		if (date == System.DateTime.MinValue)
			return string.Empty;

		return WrapValue(innerContent, string.Empty,
			date.ToString(StringDecoder2.GetString(1580565707)) + StringDecoder2.GetString(1580565946));
	}

	private static string GetReplaceSymbolsInStyleOfHTMLOperator(string style)
	{
		if (DataHelpers.HasText(style))
		{
			return style.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167))
				.Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155))
				.Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580669172));
		}

		return style;
	}

	private static string GetFlagText(FontFlag flag)
	{
		switch (flag)
		{
			case FontFlag.Bold:
				return StringDecoder2.GetString(1580727373);
			case FontFlag.Italic:
				return StringDecoder2.GetString(1580727562);
		}

		// Only Bold and Italic are handled; any other flag throws.
		throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580247964));
	}

	internal override void OnPrepare(StreamTableWriter writer)
	{
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580246014));
		writer.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580247953));
	}
}
