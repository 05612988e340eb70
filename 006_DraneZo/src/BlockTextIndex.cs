/*
 * Parses brace-delimited rule text into a map from each comma-separated selector to its
 * declaration body, then answers lookups for a class rule, falling back to an element-qualified
 * rule. IndexBlocks must run first; until then every Lookup returns an empty string.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class BlockTextIndex
{
	internal Dictionary<string, StringBuilder> blocks;

	public BlockTextIndex()
	{
		blocks = new Dictionary<string, StringBuilder>();
	}

	internal void IndexBlocks(string text)
	{
		// Splitting on '}' gives one chunk per block; text after the last closing brace has no '{'
		// and is skipped by the length check below.
		string[] source = text.Split(new char[1] { '}' });
		for (int i = 0; i < source.Length; i++)
		{
			string[] parts = source[i].Split(new char[1] { '{' });
			string[] selectors = parts[0].Split(new char[1] { ',' });
			if (parts.Length <= 1)
			{
				continue;
			}
			string body = parts[1].Trim();
			for (int j = 0; j < selectors.Length; j++)
			{
				string key = selectors[j].Trim();
				if (!blocks.ContainsKey(key))
				{
					blocks.Add(key, new StringBuilder(body));
				}
				else
				{
					// A repeated selector gets its body appended with no separator, so
					// "a{x:1}a{y:2}" stores "x:1y:2".
					blocks[key].Append(body);
				}
			}
		}
	}

	internal string Lookup(string element, string className)
	{
		// For element "p" and class "note", ".note" is tried first and "p.note" only if no bare
		// class rule exists.
		string classKey = '.' + className;
		string elementKey = element + classKey;
		if (blocks.ContainsKey(classKey))
		{
			return blocks[classKey].ToString();
		}
		if (blocks.ContainsKey(elementKey))
		{
			return blocks[elementKey].ToString();
		}
		return string.Empty;
	}
}
