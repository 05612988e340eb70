/*
 * Converts an SVG attribute between text and a string list, splitting on spaces or commas as
 * chosen at construction. Parsed lists are copied into the live list returned by Resolve, and null
 * text falls back to the default value.
 */
using System;
using System.Collections.Generic;

internal sealed class StringListHandler : AttributeValueHandler<SvgStringList, string>
{
	internal enum ListDelimiter
	{
		Space,
		Comma
	}

	private readonly ListDelimiter delimiter;

	public StringListHandler(SvgElement element, string name, ListDelimiter listDelimiter, string defaultValue)
		: base(element, name, defaultValue)
	{
		delimiter = listDelimiter;
	}

	internal override SvgStringList Parse(string text)
	{
		if (text == null)
		{
			text = GetDefaultValue();
		}
		if (delimiter == ListDelimiter.Space)
		{
			// Space mode drops empty pieces, so "a  b" gives two items; comma mode trims each
			// piece but keeps empty ones, so "a,,b" gives three.
			return new SvgStringList(new List<string>(text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
		}
		text = text.Trim();
		List<string> list = ((text.Equals(string.Empty) ? new List<string>() : new List<string>(text.Split(new char[] { ',' }))));
		for (int i = 0; i < list.Count; i++)
		{
			list[i] = list[i].Trim();
		}
		return new SvgStringList(list);
	}

	protected override void StoreValue(SvgStringList items)
	{
		string text = default(string);
		// The live list is cleared first, so the stored items replace its contents rather than
		// extend them.
		Resolve().Clear();
		foreach (string item in items)
		{
			text = item;
			Resolve().AppendItem(text);
		}
	}

	protected override SvgStringList CreateValue(List<string> items)
	{
		return new SvgStringList(items);
	}

	protected override string WriteTo(TextState2 state)
	{
		if (delimiter == ListDelimiter.Comma)
		{
			state.SetText(StringDecoder2.GetString(1580704150));
		}
		return base.WriteTo(state);
	}
}
