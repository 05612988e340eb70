/*
 * Collects text blocks keyed by names and looks them up by name, with an optional scope prefix.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class LocaleTable
{
	internal Dictionary<string, StringBuilder> entries = new Dictionary<string, StringBuilder>();

	public LocaleTable()
	{
	}

	internal void Parse(string content)
	{
		// The text before each '{' is a comma-separated key list, and the body runs to the next
		// '}'. A repeated key appends its body with no separator. Example: "a, b { x } a { y }"
		// gives a = "xy" and b = "x".
		foreach (string block in content.Split('}'))
		{
			string[] parts = block.Split('{');
			string[] keys = parts[0].Split(',');
			if (parts.Length > 1)
			{
				string body = parts[1].Trim();
				for (int i = 0; i < keys.Length; i++)
				{
					string key = keys[i].Trim();
					if (!entries.ContainsKey(key))
					{
						entries.Add(key, new StringBuilder(body));
					}
					else
					{
						entries[key].Append(body);
					}
				}
			}
		}
	}

	internal string Lookup(string scope, string name)
	{
		// The unscoped name is tried before the scoped one, and a miss on both returns an empty
		// string.
		string qualifiedName = StringDecoder2.GetString(1580704052) + name;
		string scopedName = scope + qualifiedName;
		if (entries.ContainsKey(qualifiedName))
		{
			return entries[qualifiedName].ToString();
		}

		if (entries.ContainsKey(scopedName))
		{
			return entries[scopedName].ToString();
		}

		return string.Empty;
	}
}
