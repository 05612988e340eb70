/*
 * Handles lines that start with one of three prefixes, and Load registers this handler once per
 * prefix. Two of the prefixes store a braced value, read from the rest of the line, on the
 * resolver's current object, which is created as a PrinterInfo if it is absent. The third prefix
 * writes a block built from the stored values, the content, spacing scaled by the font size and a
 * date line, and then restores the font size. Every path records the remaining text, or null, as
 * the current name and returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixCommandHandler : ParserBase2
{
	private static readonly string[] prefixes = new string[3]
	{
		StringTable5.Lookup(-843774469),
		StringTable5.Lookup(-843774578),
		StringTable5.Lookup(-843774576)
	};

	/// <summary>
	/// Prefixes are tried in array order and the first match wins, so an earlier prefix that begins
	/// a later one hides it.
	/// </summary>
	public static string FindPrefix(string line)
	{
		string[] array = prefixes;
		foreach (string prefix in array)
		{
			if (line.StartsWith(prefix))
			{
				return prefix;
			}
		}
		return null;
	}

	public override bool CanParse(string line)
	{
		return FindPrefix(line) != null;
	}

	public override CommandResult ParseCore(string line)
	{
		string prefix = FindPrefix(line);
		if (Resolver.__ne1f34fd1c7c10a6341dffc96() == null)
		{
			Resolver.__nf8cb66ab789e83abbc6610ae(new PrinterInfo());
		}
		// When azrg reports true, no prefix action runs; only the trimmed remainder is kept as the
		// name.
		if (Resolver.__ne1f34fd1c7c10a6341dffc96().azrg())
		{
			SetCurrentName(line.Substring(prefix.Length).TrimStart());
			return null;
		}
		string rest = null;
		if (prefix.StartsWith(StringTable5.Lookup(-843774469)))
		{
			rest = line.Substring(prefix.Length);
			Resolver.__ne1f34fd1c7c10a6341dffc96().azrd(Source.__na2ac1703ff47798cdf3dcf89(ref rest, TextUtils.BracketPair.Braces));
			// Cleared so that the name set at the end is null for this prefix.
			rest = null;
		}
		else if (prefix.StartsWith(StringTable5.Lookup(-843774578)))
		{
			rest = line.Substring(prefix.Length);
			Resolver.__ne1f34fd1c7c10a6341dffc96().azrf(Source.__na2ac1703ff47798cdf3dcf89(ref rest, TextUtils.BracketPair.Braces));
			rest = null;
		}
		else if (prefix.StartsWith(StringTable5.Lookup(-843774576)))
		{
			if (Resolver.__ne1f34fd1c7c10a6341dffc96().azrc() == null)
			{
				throw new ParseException4(StringTable5.Lookup(-843774545));
			}
			// A missing list, or one holding a single empty entry, gets a default entry appended.
			// An existing empty list is left empty, and the block that depends on a non-empty list
			// below is then skipped.
			if (Resolver.__ne1f34fd1c7c10a6341dffc96().azre() == null || (Resolver.__ne1f34fd1c7c10a6341dffc96().azre().Count == 1 && string.IsNullOrEmpty(Resolver.__ne1f34fd1c7c10a6341dffc96().azre()[Resolver.__ne1f34fd1c7c10a6341dffc96().azre().Count - 1])))
			{
				if (Resolver.__ne1f34fd1c7c10a6341dffc96().azre() == null)
				{
					Resolver.__ne1f34fd1c7c10a6341dffc96().azrf(new List<string>());
				}
				Resolver.__ne1f34fd1c7c10a6341dffc96().azre().Add(StringTable5.Lookup(-844756260));
			}
			// Saved here and restored after the block is written.
			float fontSize = Resolver.__n2db873e60964e2881f0194b5();
			IList<CommandResult> content = Source.__ncc966312bee8aa9c83cb8d7a();
			if (content.Count > 0)
			{
				bool hasText = false;
				foreach (CommandResult item in content)
				{
					if (item is GroupNode4)
					{
						GroupNode4 group = item as GroupNode4;
						foreach (CommandResult child in group)
						{
							if (child is GlyphBox && !string.IsNullOrEmpty(((GlyphBox)child).ffxl().Trim()))
							{
								hasText = true;
							}
						}
					}
				}
				// The content is kept only if some group holds a GlyphBox with non-blank text;
				// otherwise it is cleared.
				if (hasText)
				{
					Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-844749368), string.Empty);
				}
				else
				{
					content.Clear();
				}
			}
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774388), string.Empty);
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843776278), string.Empty);
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779765), string.Empty);
			Source.__n0dabf2e0f261946bc13f5eae(Resolver.__ne1f34fd1c7c10a6341dffc96().azrc());
			Resolver.__n33a99d432c386ccd1de51c26(true);
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843779746), string.Empty);
			if (Resolver.__ne1f34fd1c7c10a6341dffc96().azre().Count > 0)
			{
				// The spacing number is joined into the string with current-culture formatting: a
				// font size of 10 gives 15 here and 7.5 for the 0.75 factor.
				Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774492) + 1.5 * Resolver.__n2db873e60964e2881f0194b5() + StringTable5.Lookup(-843774475), string.Empty);
				Source.__n0dabf2e0f261946bc13f5eae(Resolver.__ne1f34fd1c7c10a6341dffc96().azre());
				Resolver.__n33a99d432c386ccd1de51c26(true);
			}
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774492) + 0.75 * Resolver.__n2db873e60964e2881f0194b5() + StringTable5.Lookup(-843774475), string.Empty);
			// The current local time is written only when the source's date is DateTime.MinValue.
			if (Source.__n10f9221a6d3174d1f7f523e7() == DateTime.MinValue)
			{
				Source.__n9844297f893c117b71d26d13(DateTime.Now.ToString(StringTable5.Lookup(-843774376)), string.Empty);
			}
			else
			{
				Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774347), string.Empty);
			}
			Resolver.__n33a99d432c386ccd1de51c26(true);
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843776363), string.Empty);
			Source.__n9844297f893c117b71d26d13(StringTable5.Lookup(-843774492) + 1.5 * Resolver.__n2db873e60964e2881f0194b5() + StringTable5.Lookup(-843774475), string.Empty);
			Resolver.__nee239dedac84d5df40d640dc(fontSize, true);
			Resolver.__ne1f34fd1c7c10a6341dffc96().azrh(true);
			rest = line.Substring(prefix.Length).TrimStart();
		}
		SetCurrentName(rest);
		return null;
	}

	internal override void Load(Dictionary<string, ParserBase2> handlers)
	{
		string[] array = prefixes;
		foreach (string key in array)
		{
			// Dictionary.Add throws if the same prefix is already registered.
			handlers.Add(key, this);
		}
	}
}
