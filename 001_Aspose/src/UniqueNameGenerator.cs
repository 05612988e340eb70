/*
 * Returns a new name with its numeric suffix raised by one, or with a suffix numbered 1 appended
 * when suffixPattern finds none. The suffix goes before the last dot when the name has one, so any
 * extension is kept. A static counter shared by every call throws OverflowException on the 26th
 * call; nothing shown resets it.
 */
using System;
using System.Text.RegularExpressions;
internal sealed class UniqueNameGenerator
{
	private static Regex suffixPattern = new Regex(StringTable.GetString(-301938659));

	private static int callCount = 0;

	internal static string IncrementName(string name)
	{
		callCount++;
		if (callCount > 25)
		{
			throw new OverflowException(StringTable.GetString(-301938682));
		}
		int number = 1;
		int dotIndex = name.LastIndexOf('.');
		Match match;
		Match baseMatch;
		if (dotIndex == -1)
		{
			match = suffixPattern.Match(name);
			if (match.Success)
			{
				// The first capture group is parsed as the current number. The text from the match
				// start onward is replaced, so anything after the match is dropped.
				number = int.Parse(match.Groups[1].Value) + 1;
				string suffix = string.Format(StringTable.GetString(-301938593), number);
				name = name.Substring(0, match.Index) + suffix;
			}
			else
			{
				string suffix = string.Format(StringTable.GetString(-301938593), number);
				name += suffix;
			}
		}
		else
		{
			// Only the part before the last dot is matched, so digits in the extension are never
			// incremented.
			baseMatch = suffixPattern.Match(name.Substring(0, dotIndex));
			if (baseMatch.Success)
			{
				number = int.Parse(baseMatch.Groups[1].Value) + 1;
				string suffix = string.Format(StringTable.GetString(-301938593), number);
				name = name.Substring(0, baseMatch.Index) + suffix + name.Substring(dotIndex);
			}
			else
			{
				string suffix = string.Format(StringTable.GetString(-301938593), number);
				name = name.Substring(0, dotIndex) + suffix + name.Substring(dotIndex);
			}
		}
		return name;
	}
}
