/*
 * Resolves a raw text value into resolvedValue, which starts as the preset key. Subclasses supply
 * the format name, which is used both for an attribute lookup and for unit parsing.
 */
using System;

internal abstract class LocalizedTextBase : NoOpVisitor
{
	public LocalizedTextBase(string value, ReportElement element)
	{
		rawValue = value;
		target = element;
		key = StringDecoder2.GetString(1580706923);
	}

	protected abstract string GetFormatName();

	public override void Resolve()
	{
		resolvedValue = key;
		// When the raw value equals this special string, it is replaced by the target context's
		// attribute named by the format name, and this happens before the numeric check.
		if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
		{
			rawValue = MarkupLoader.GetAttributeValue(target.context, GetFormatName());
		}

		if (MarkupLoader.IsNumeric(rawValue))
		{
			// Only numeric text overrides the key, and the parsed length is stored back as a
			// string.
			int length = UnitParser.ParseLength(GetFormatName(), rawValue);
			resolvedValue = length.ToString();
		}
	}
}
