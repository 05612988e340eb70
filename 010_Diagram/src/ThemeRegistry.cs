/*
 * Keeps named themes, each a string-to-string map, and builds effective maps from a spec string.
 * The constructor registers two built-in themes under fixed names, which GetDefaultTheme and
 * GetAltTheme read back. ResolveTheme starts from a copy of a base map, or from an empty one, and
 * applies the spec's semicolon-separated parts from left to right. Each part is either a key=value
 * setting or the name of a registered theme whose entries are merged in.
 */
using System;
using System.Collections.Generic;

internal sealed class ThemeRegistry
{
	private Dictionary<string, Dictionary<string, string>> themes;

	public ThemeRegistry()
	{
		SetThemes(new Dictionary<string, Dictionary<string, string>>());
		SetDefaultTheme(CreateDefaultTheme());
		SetAltTheme(CreateAltTheme());
	}

	public Dictionary<string, Dictionary<string, string>> GetThemes()
	{
		return themes;
	}

	public void SetThemes(Dictionary<string, Dictionary<string, string>> value)
	{
		themes = value;
	}

	private Dictionary<string, string> CreateDefaultTheme()
	{
		Dictionary<string, string> result;
		Dictionary<string, string> theme = new Dictionary<string, string>();
		theme.Add(StringResources.ResourceText53, StringResources.ResourceText73);
		theme.Add(StringResources.ResourceText50, StringResources.ResourceText77);
		theme.Add(StringResources.ResourceText66, StringResources.ResourceText11);
		theme.Add(StringResources.ResourceText21, StringResources.ResourceText12);
		theme.Add(StringResources.ResourceText38, StringTable.GetString2(-231430511));
		theme.Add(StringResources.ResourceText63, StringTable.GetString2(-231430809));
		theme.Add(StringResources.ResourceText39, StringTable.GetString2(-231430795));
		result = theme;
		return result;
	}

	private Dictionary<string, string> CreateAltTheme()
	{
		Dictionary<string, string> result;
		Dictionary<string, string> theme = new Dictionary<string, string>();
		theme.Add(StringResources.ResourceText53, StringResources.ResourceText76);
		theme.Add(StringResources.ResourceText25, StringResources.ResourceText18);
		theme.Add(StringResources.ResourceText66, StringResources.ResourceText11);
		theme.Add(StringResources.ResourceText21, StringResources.ResourceText12);
		theme.Add(StringResources.ResourceText63, StringTable.GetString2(-231430809));
		theme.Add(StringResources.ResourceText39, StringTable.GetString2(-231430837));
		result = theme;
		return result;
	}

	public void SetDefaultTheme(Dictionary<string, string> theme)
	{
		SetTheme(StringTable.GetString2(-231429078), theme);
	}

	public void SetAltTheme(Dictionary<string, string> theme)
	{
		SetTheme(StringTable.GetString2(-231428878), theme);
	}

	public Dictionary<string, string> GetDefaultTheme()
	{
		// The Dictionary indexer throws KeyNotFoundException if SetThemes has replaced the map
		// with one that lacks this name.
		return GetThemes()[StringTable.GetString2(-231429078)];
	}

	public Dictionary<string, string> GetAltTheme()
	{
		return GetThemes()[StringTable.GetString2(-231428878)];
	}

	public void SetTheme(string name, Dictionary<string, string> theme)
	{
		// Assigns through the indexer, so an existing theme with the same name is replaced rather
		// than rejected.
		GetThemes()[name] = theme;
	}

	public Dictionary<string, string> ResolveTheme(string spec, Dictionary<string, string> baseTheme, bool allowRemove)
	{
		Dictionary<string, string> result = baseTheme;
		// A null or empty spec returns baseTheme itself rather than a copy, and that result may be
		// null.
		if (!string.IsNullOrEmpty(spec))
		{
			string text = spec;
			char[] separators = new char[1]
			{
				';'
			};
			string[] parts = text.Split(separators);
			// A leading ';' or a null base starts from an empty map; otherwise the base is copied
			// and is never changed. For example, base {a=1} with spec "k=v" gives {a=1, k=v},
			// while spec ";k=v" gives {k=v}.
			if (result != null && spec[0] != ';')
			{
				result = CopyTheme(result);
			}
			else
			{
				result = new Dictionary<string, string>();
			}
			string[] array = parts;
			foreach (string part in array)
			{
				// Splits at the first '=', so "k=a=b" sets k to "a=b", and later parts overwrite
				// earlier ones.
				int separatorIndex = part.IndexOf('=');
				if (separatorIndex >= 0)
				{
					string key = part.Substring(0, separatorIndex);
					string value = part.Substring(separatorIndex + 1);
					if (value == StringResources.ResourceText13 && allowRemove)
					{
						result.Remove(key);
					}
					else
					{
						result[key] = value;
					}
				}
				else
				{
					// Parts without '=' that name no registered theme are ignored.
					Dictionary<string, string> namedTheme = null;
					if (GetThemes().ContainsKey(part))
					{
						namedTheme = GetThemes()[part];
					}
					if (namedTheme != null)
					{
						// The theme name is recorded under a fixed key before the theme's entries
						// are merged, so an entry with that same key inside the theme would
						// overwrite it.
						if (result.ContainsKey(StringTable.GetString2(-231428200)))
						{
							result[StringTable.GetString2(-231428200)] = part;
						}
						else
						{
							result.Add(StringTable.GetString2(-231428200), part);
						}
						foreach (KeyValuePair<string, string> entry in namedTheme)
						{
							if (result.ContainsKey(entry.Key))
							{
								result[entry.Key] = entry.Value;
							}
							else
							{
								result.Add(entry.Key, entry.Value);
							}
						}
					}
				}
			}
		}
		return result;
	}

	public Dictionary<string, string> CopyTheme(Dictionary<string, string> theme)
	{
		Dictionary<string, string> copy = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> entry in theme)
		{
			copy[entry.Key] = entry.Value;
		}
		return copy;
	}
}
