/*
 * Configuration node holding one string value read from XML, which is also returned as its text
 * for any culture. Unwrap copies the value onto the copy built by the base. Two named properties
 * read and write through converters found by name. A comparison parses both strings as dates.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class TextNode9 : ConfigNode2, ILocalizer
{
	private string value;

	public string GetValue()
	{
		return value;
	}

	public void SetValue(string text)
	{
		value = text;
	}

	public override object Unwrap()
	{
		// The base builds the copy, and only the value is added here.
		TextNode9 copy = (TextNode9)base.Unwrap();
		copy.value = value;
		return copy;
	}

	internal override void LoadXml(LoadContext context, XmlNode node)
	{
		// The value is read before the base loads the rest of the node.
		value = context.gfyz(node);
		base.LoadXml(context, node);
	}

	internal override ConfigNode2 CloneTyped()
	{
		return new TextNode9();
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return StringTable5.Lookup(-845004152);
	}

	internal string GetStringProperty()
	{
		return (string)FindItem(StringTable5.Lookup(-844939683)).fpeg();
	}

	internal void SetStringProperty(string text)
	{
		ConverterBase4 converter = FindItem(StringTable5.Lookup(-844939683));
		converter.fpeh(text);
	}

	internal string GetSecondaryProperty()
	{
		return (string)FindItem(StringTable5.Lookup(-844424022)).fpeg();
	}

	internal void SetSecondaryProperty(string text)
	{
		ConverterBase4 converter = FindItem(StringTable5.Lookup(-844424022));
		converter.fpeh(text);
	}

	public string Format(CultureInfo culture)
	{
		// The culture is ignored; the stored value is returned unchanged.
		return value;
	}

	public bool __n1edef9f1220572798b0d7b9b(string other)
	{
		// Both strings are parsed with the invariant culture, and any parse failure, including a
		// null, gives false instead of throwing.
		try
		{
			DateTime dateTime = DateTime.Parse(value, CultureInfo.InvariantCulture);
			return dateTime.Equals(DateTime.Parse(other, CultureInfo.InvariantCulture));
		}
		catch (Exception)
		{
			return false;
		}
	}
}
