using System.Collections.Generic;

internal sealed class TextRun7 : IGlyphTables
{
	// Doc: Destination string
	private string rawText = string.Empty;

	// Doc: Gets the destination string.
	// Returns: String destination value.
	internal string GetRawText()
	{
		return rawText;
	}

	// Doc: Sets the destination string.
	// Param: value: Destination value.
	internal void SetRawText(string value)
	{
		rawText = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		if (rawText.Length > 0)
		{
			char c = ' ';
			if (rawText[0] == c || rawText[rawText.Length - 1] == c)
			{
				PropertyEntry2 entry = new PropertyEntry2(StringDecoder2.DecodeString(1580719199), StringDecoder2.DecodeString(1580726406));
				entry.__naa6195f0fa3b67c86095f877(StringDecoder2.DecodeString(1580712225));
				list.Add(entry);
			}
		}
		list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580663252), rawText));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
