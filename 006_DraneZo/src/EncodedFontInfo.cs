/*
 * Describes an encoded font by name, title, bounds, style and a char-to-char map. ParseCharMap
 * builds the map from a bracketed list of codes and glyph names. Clone copies the bounds through
 * Bounds2's copy constructor and the map entry by entry, so edits to the clone's map leave the
 * original alone.
 */
using System;
using System.Collections.Generic;
[Serializable]
internal sealed class EncodedFontInfo
{
	public string Name;

	public string Title;

	public Bounds2 Bounds;

	public Style2 Style;

	public readonly Dictionary<char, char> CharMap = new Dictionary<char, char>();

	public EncodedFontInfo Clone()
	{
		EncodedFontInfo copy = new EncodedFontInfo();
		copy.Name = Name;
		copy.Title = Title;
		copy.Style = Style;
		copy.Bounds = new Bounds2(Bounds);
		foreach (KeyValuePair<char, char> item in CharMap)
		{
			copy.CharMap.Add(item.Key, item.Value);
		}
		return copy;
	}

	/// <summary>
	/// Example: for "[65 A B]" the number sets code 65 for A, and B, having no number before it,
	/// takes 66. Each name is mapped through CharMapTables2.CodeToCharMap, and names missing from
	/// that table are skipped.
	/// </summary>
	public void ParseCharMap(Source2 source)
	{
		int index = 0;
		while (source[index] != '[')
		{
			index++;
		}
		index++;
		int code = 0;
		while (true)
		{
			while (TextTokens.IsWhiteSpace(source[index]))
			{
				index++;
			}
			if (source[index] == ']')
			{
				// On reaching ']', a mapping from the straight apostrophe to the right single
				// quote is added unless the list already gave one.
				if (!CharMap.ContainsKey('\''))
				{
					CharMap.Add('\'', '’');
				}
				return;
			}
			if (TextTokens.IsDecimalDigit(source[index]))
			{
				code = 0;
				while (TextTokens.IsDecimalDigit(source[index]))
				{
					code *= 10;
					code += source[index] - 48;
					index++;
				}
			}
			else
			{
				// A name with no number before it takes the code one past the previous entry's
				// code.
				code++;
			}
			while (TextTokens.IsWhiteSpace(source[index]))
			{
				index++;
			}
			int start = index;
			// A name runs until whitespace or the closing bracket, so a name directly followed by
			// ']' still ends correctly.
			while (!TextTokens.IsWhiteSpace(source[index]) && source[index] != ']')
			{
				index++;
			}
			int endIndex = index;
			string key = source.Slice(start, endIndex);
			try
			{
				CharMap.Add((char)code, CharMapTables2.CodeToCharMap[key]);
			}
			catch (KeyNotFoundException)
			{
			}
		}
	}
}
