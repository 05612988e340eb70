/*
 * Holds a text value and turns it into item descriptors; it produces no link entries.
 */
using System.Collections.Generic;

internal sealed class TextContent : IResources
{
	private string text = string.Empty;

	public TextContent()
	{
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		// A leading or trailing space adds an extra descriptor before the text one: " a" gives two
		// entries, while "a" or an empty text gives one.
		if (text.Length > 0 && (text[0] == ' ' || text[text.Length - 1] == ' '))
		{
			ItemDescriptor2 descriptor = new ItemDescriptor2(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580719199), StringDecoder2.GetString(1580726406), string.Empty);
			list.Add(descriptor);
		}
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580663252), text));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
