/*
 * Parses comma-separated text into a flat list. Each part becomes an int if it parses, otherwise a
 * VersionRange, otherwise the trimmed text itself. Parts are parsed one by one through recursion,
 * so results keep the input order.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueListParser : List<object>
{
	public static ValueListParser Parse(string text)
	{
		ValueListParser result = new ValueListParser();
		string[] parts = text.Split(',');
		if (parts.Length > 1)
		{
			foreach (string part in parts)
			{
				ValueListParser range = Parse(part);
				result.AddRange(range);
			}
		}
		else
		{
			// Example: "1, 2-3" splits into "1" and " 2-3"; the first becomes int 1, and the
			// second is trimmed and passed to VersionRange.ParseRange.
			string trimmed = parts[0].Trim();
			object value = null;
			try
			{
				value = int.Parse(trimmed);
			}
			catch (Exception ex)
			{
				if (ex is FormatException || ex is OverflowException)
				{
					value = VersionRange.ParseRange(trimmed);
					if (value == null)
					{
						value = trimmed;
					}
				}
			}
			if (value != null)
			{
				result.Add(value);
			}
		}
		return result;
	}
}
