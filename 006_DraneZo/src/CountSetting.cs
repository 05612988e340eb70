/*
 * Wraps an optional integer limit together with named title and label items that are kept in the
 * base node's item store. The limit is read from XML before the base node reads the rest, and it
 * is carried over when the node is cloned. As a string converter it writes the limit in the given
 * culture and only matches text that parses to the same limit.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class CountSetting : ConfigNode, IStringConverter
{
	/// <summary>
	/// Null means no limit is set; ToText then returns null and TryParse rejects all text.
	/// </summary>
	private int? limit;

	public int? GetLimit()
	{
		return limit;
	}

	public void SetLimit(int? value)
	{
		limit = value;
	}

	internal string GetTitle()
	{
		return (string)FindItem(StringDecoder2.GetString(1580374556)).GetValue();
	}

	internal void SetTitle(string value)
	{
		FindItem(StringDecoder2.GetString(1580374556)).SetValue(value);
	}

	internal string GetLabel()
	{
		return (string)FindItem(StringDecoder2.GetString(1580917849)).GetValue();
	}

	internal void SetLabel(string value)
	{
		FindItem(StringDecoder2.GetString(1580917849)).SetValue(value);
	}

	public override object Clone()
	{
		// The base clone does not carry the limit, so it is copied here.
		CountSetting obj = (CountSetting)base.Clone();
		obj.limit = limit;
		return obj;
	}

	internal override void ReadXml(XmlContext context, XmlNode node)
	{
		// The limit is parsed from the node before the base reads the node's items.
		limit = context.ParseInt(node);
		base.ReadXml(context, node);
	}

	internal override ConfigNode ParentNode()
	{
		return new CountSetting();
	}

	internal override string GetTagName()
	{
		return StringDecoder2.GetString(1580340959);
	}

	public string ToText(CultureInfo culture)
	{
		if (!limit.HasValue)
		{
			return null;
		}
		return limit.Value.ToString(culture);
	}

	/// <summary>
	/// Nothing is stored here; the result is true only if the text, parsed with the invariant
	/// culture, equals the limit. For example, "5" matches only when the limit is 5, and "abc"
	/// gives false instead of throwing.
	/// </summary>
	public bool TryParse(string text)
	{
		if (!limit.HasValue)
		{
			return false;
		}
		try
		{
			int value = int.Parse(text, CultureInfo.InvariantCulture);
			return value.Equals(limit.Value);
		}
		catch (Exception)
		{
			return false;
		}
	}
}
