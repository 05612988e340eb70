/*
 * Builds a single shared table, once, from a resource. The text is lowercased and split into
 * records. Each record's tokens fill three fields, and the first field decides which of three
 * lists receives the name. Records in the first category also add a name-to-alias entry.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixedPropertyTable
{
	private List<string> names;

	private List<string> webkitNames;

	private List<string> mozNames;

	private Dictionary<string, string> aliases;

	/// <summary>
	/// Created eagerly when the type is first used, so Load runs once for the whole program.
	/// </summary>
	public static readonly PrefixedPropertyTable Instance = new PrefixedPropertyTable();

	private PrefixedPropertyTable()
	{
		Load();
	}

	internal List<string> GetNames()
	{
		return names;
	}

	internal List<string> GetWebkitNames()
	{
		return webkitNames;
	}

	internal List<string> GetMozNames()
	{
		return mozNames;
	}

	internal Dictionary<string, string> GetAliases()
	{
		return aliases;
	}

	private void Load()
	{
		names = new List<string>();
		webkitNames = new List<string>();
		mozNames = new List<string>();
		aliases = new Dictionary<string, string>();
		// These are declared outside the loop, so a record with a missing field keeps the value
		// from the previous record.
		string text = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = ResourceReader.ReadThirdResource();
		string[] separator = new string[1] { StringDecoder2.GetString(1580449606) };
		// The whole text is lowercased up front, so every later prefix and category comparison
		// runs on lowercase text.
		string[] array = text4.ToLower().Split(separator, StringSplitOptions.RemoveEmptyEntries);
		foreach (string input in array)
		{
			string[] separator2 = new string[1] { StringDecoder2.GetString(1580706464) };
			string[] array2 = input.Replace(StringDecoder2.GetString(1580706482), string.Empty).Split(separator2, StringSplitOptions.RemoveEmptyEntries);
			foreach (string text5 in array2)
			{
				if (text5.StartsWith(StringDecoder2.GetString(1580449625)))
				{
					// Each Substring cuts off a fixed count of characters (6, 8 or 17) to leave
					// the field value.
					text = text5.Substring(6);
				}
				else if (text5.StartsWith(StringDecoder2.GetString(1580449644)))
				{
					text2 = text5.Substring(8);
				}
				else if (text5.StartsWith(StringDecoder2.GetString(1580449661)))
				{
					text3 = text5.Substring(17);
				}
			}
			if (text == StringDecoder2.GetString(1580671922))
			{
				names.Add(text2);
				// Dictionary.Add throws if the same name appears twice in this category.
				aliases.Add(text2, text3);
			}
			else if (text == StringDecoder2.GetString(1580449541))
			{
				webkitNames.Add(text2);
			}
			else if (text == StringDecoder2.GetString(1580656938))
			{
				mozNames.Add(text2);
			}
		}
	}
}
