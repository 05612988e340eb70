using System;
using System.Collections.Generic;
using System.Text;

internal sealed class RtfParser
{
	/// <summary>
	/// Copies a brace group that starts after the first five characters into a <see cref="StringBuilder"/>.
	/// </summary>
	/// <param name="structuredArg"> The text to copy from. </param>
	/// <param name="sb"> The <see cref="StringBuilder"/> to write the group to. </param>
	/// <returns> The number of characters parsed, including the five skipped ones. </returns>
	public static int SkipBraceGroup(string structuredArg, System.Text.StringBuilder sb)
	{
		// The text is expected to begin with a five-character prefix, which the builder receives
		// in place of the skipped characters before the copied group.
		ValidationHelpers.ThrowIfNull(structuredArg, StringDecoder2.GetString(1579506232));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		sb.Append(StringDecoder2.GetString(1579505706));
		structuredArg = structuredArg.Substring(5);
		int parsed = 0;
		int level = 0;
		bool closedOnce = false;
		// Spaces are copied but never end the scan, so a run of spaces between two groups stays
		// inside the copied text.
		for (int i = 0; i < structuredArg.Length; i++ )
		{
			char ch = structuredArg[i];
			if (ch == '{')
				level++;
			else if (ch == '}')
				level--;
			sb.Append(ch);
			if (ch != ' ')
			{
				// The scan ends at the second time the depth returns to zero; the first return
				// only marks a candidate end. After "{a} {b}" it stops at the second closing
				// brace, giving 7 plus the 5 skipped.
				if (level == 0 && closedOnce)
				{
					parsed = i + 1;
					break;
				}
				else if (level == 0)
				{
					closedOnce = true;
					parsed = i + 1;
				}
			}
		}
		// The five skipped characters are added back so the count is relative to the text as
		// passed in. If the depth never returns to zero, only those five are counted.
		return parsed+5;
	}

	/// <summary>
	/// Parses a simple operand.  The only important consideration is if the operand starts with a
	/// { or a \. </summary>
	/// <param name="operand"> The operand to parse. </param>
	/// <param name="sb"> The sb to copy the operand into. </param>
	/// <param name="keepBraces"> True to keep braces.
	/// </param>
	/// <returns> The number of characters parsed. </returns>
	public static int ReadToken(string operand, System.Text.StringBuilder sb, bool keepBraces)
	{
		ValidationHelpers.ThrowIfNull(operand, StringDecoder2.GetString(1579506232));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		int parsed = 0;
		// Counts the leading characters at or below a space; an operand made only of such
		// characters runs past the end and throws.
		for (;;parsed++)
		{
			if (operand[parsed] > ' ')
			{
			break;
			}
		}
		// After trimming, the branches below work on the first visible character, and the skipped
		// count from above is added to their lengths.
		operand = operand.Trim();
		if (operand[0] == '{')
		{
			parsed += ReadDelimitedGroup(operand, sb, keepBraces, LayoutUtils.DelimiterPair.Braces);
		}
		else if (operand[0] == '\\')
		{
			string command = ReadControlWord(operand);
			sb.Append(command);
			parsed += command.Length;
		}
		else
		{
			// Anything that is neither a group nor a command counts as exactly one character.
			sb.Append(operand[0]);
			parsed++;
		}
		return parsed;
	}

	/// <summary>
	/// Parses a [... argument. </summary>
	/// <param name="operand"> The string to parse </param>
	/// <param name="sb">The <see cref="StringBuilder"/> to save it to. </param>
	/// <param name="keepBrackets"> True if to keep brackets.
	/// </param>
	/// <returns> The number of characters parsed. </returns>
	public static int SkipLeadingGroup(string operand, System.Text.StringBuilder sb, bool keepBrackets)
	{
		ValidationHelpers.ThrowIfNull(operand, StringDecoder2.GetString(1579506232));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		// Counts whitespace trimmed from both ends, so trailing whitespace is included in the
		// returned count as well.
		int parsed = operand.Length - operand.Trim().Length;
		operand = operand.Trim();
		if (operand[0] == '[')
		{
			parsed += ReadDelimitedGroup(operand, sb, keepBrackets, LayoutUtils.DelimiterPair.Brackets);
		}
		// Text that does not start with a bracket yields only the whitespace count and writes
		// nothing to the builder.
		return parsed;
	}

	/// <summary>
	/// Parses the next operand, starting at index 0 of the passed argument. </summary>
	/// <param name="operand"> The operand to parse. </param>
	/// <param name="sb"> The builder to write the parsed operand into. </param>
	/// <param name="keepBraces"> Set to true to keep braces when parsing </param>
	/// <returns> The number of characters parsed. </returns>
	public static int ReadLeadingSegment(string operand, System.Text.StringBuilder sb, bool keepBraces)
	{
		ValidationHelpers.ThrowIfNull(operand, StringDecoder2.GetString(1579506232));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		int parsed = 0;
		// Leading spaces are copied to the builder and counted; text made only of spaces runs past
		// the end and throws.
		char ch = operand[parsed];
		for (;;)
		{
			if (ch != ' ')
			{
			break;
			}
			parsed++;
			sb.Append(ch);
			ch = operand[parsed];
		}
		operand = operand.Substring(parsed);
		if (operand.StartsWith(StringDecoder2.GetString(1579505706)))
		{
			parsed += SkipBraceGroup(operand, sb);
		}
		else if (operand.StartsWith(StringDecoder2.GetString(1580711810)))
		{
			// A command alone is copied without any following group.
			operand = ReadControlWord(operand);
			parsed += operand.Length;
			sb.Append(operand);
		}
		else
		{
			parsed += ReadToken(operand, sb, keepBraces);
		}
		return parsed;
	}

	/// <summary>
	/// Copies a command followed by its first brace group into a string. </summary>
	/// <param name="structuredArg"> An argument which should start with a command.
	/// </param>
	/// <returns> The command name followed by the group up to the first closing brace. </returns>
	public static string ReadControlWithGroup(string structuredArg)
	{
		ValidationHelpers.ThrowIfNull(structuredArg, StringDecoder2.GetString(1579506232));
		if (structuredArg.Length == 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579453204));
		}
		if (structuredArg[0] != '\\')
		{
			throw new ArgumentException(StringDecoder2.GetString(1579453233) + structuredArg + StringDecoder2.GetString(1579453378));
		}
		string opName = ReadControlWord(structuredArg);
		string ret = opName;
		// Whitespace between the command and its group is dropped, and the group is cut at the
		// first closing brace, so nested braces are not balanced here.
		structuredArg = structuredArg.Substring(opName.Length).Trim();
		if (structuredArg[0] != '{')
		{
			throw new ArgumentException(StringDecoder2.GetString(1579453436));
		}
		string arg = structuredArg.Substring(0, structuredArg.IndexOf('}') + 1);
		ret += arg;
		return ret;
	}

	/// <summary>
	/// Parses a command. </summary>
	/// <param name="toParse"> An argument that starts with a command.
	/// </param>
	/// <param name="commandName"> The command that was read. </param>
	/// <param name="restOfString"> The text after the command. </param>
	/// <returns> The number of characters in the command. </returns>
	public static int SplitControlWord(string toParse, out string commandName, out string restOfString)
	{
		ValidationHelpers.ThrowIfNull(toParse, StringDecoder2.GetString(1580436853));
		commandName = ReadControlWord(toParse);
		restOfString = toParse.Substring(commandName.Length);
		// A remainder made only of the tested suffix, or only of white space that ends with it, is
		// replaced by that suffix alone, so it is not lost to the trim below.
		if (restOfString.EndsWith(StringDecoder2.GetString(1579506847)) && string.IsNullOrEmpty(restOfString.TrimStart()))
		{
			restOfString = StringDecoder2.GetString(1579506847);
		}
		else if ( ! string.IsNullOrEmpty(commandName))
		{
			restOfString = restOfString.TrimStart();
		}
		return commandName.Length;
	}

	/// <summary>
	/// Copies a command together with its simple or mixed argument groups. </summary>
	/// <param name="structuredArg"> The text starting with the command. </param>
	/// <param name="structureType"> Whether further groups may follow the first one. </param>
	/// <param name="sb"> The builder to copy into. </param>
	/// <returns> The number of characters parsed. </returns>
	public static int ParseControlGroup(string structuredArg, GroupMode structureType, System.Text.StringBuilder sb)
	{
		ValidationHelpers.ThrowIfNull(structuredArg, StringDecoder2.GetString(1580436853));
		ValidationHelpers.ThrowIfNull(structureType, StringDecoder2.GetString(1580698809));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		// Returns zero and writes nothing when the text does not start with a backslash; leading
		// white space counts as a mismatch.
		if (structuredArg.Trim().Length == 0 || structuredArg[0] != '\\')
		{
			return 0;
		}
		int totalParsed = 0;
		string commandName = ReadControlWord(structuredArg);
		sb.Append(commandName);
		string restOfString = structuredArg.Substring(commandName.Length);
		// The delimiter is the first character after the command that is neither letter nor white
		// space, so the open-character test below confirms the group directly follows it.
		LayoutUtils.DelimiterPair delimiter = FindDelimiter(restOfString, -1);
		if (delimiter != null)
		{
			if (!string.IsNullOrWhiteSpace(restOfString) && restOfString.Trim()[0] == delimiter.GetOpenChar())
			{
				int matchLevel = 0;
				System.Text.StringBuilder matchArg = new System.Text.StringBuilder();
				// Only the prefixes in the entry table limit the count; every other command reads
				// groups until the text or the mix check ends.
				int numberOfArgsToParse = GetRepeatLimit(structuredArg);
				int parsedArgs = 0;
				for (int i = 0; i < restOfString.Length; i++)
				{
					char ch = restOfString[i];
					if (ch == delimiter.GetOpenChar())
					{
			matchLevel++;
					}
					else if (ch == delimiter.GetCloseChar())
					{
			matchLevel--;
					}
					// Opening characters are appended at any depth; closing ones only finish a
					// group once depth is back to zero.
					if (ch == delimiter.GetOpenChar())
					{
			matchArg.Append(ch);
					}
					else
					{
					if (ch == delimiter.GetCloseChar() && matchLevel == 0)
					{
			matchArg.Append(ch);
						sb.Append(matchArg);
						matchArg.Remove(0, matchArg.Length);
						parsedArgs++;
						totalParsed = i + 1;
						if (parsedArgs >= numberOfArgsToParse)
						{
							break;
						}
						//short-circuit if this isn't a mix at all
						if (structureType != GroupMode.Mix || i + 1 > restOfString.Length)
						{
							break;
						}
						//look for non-whitespace text, which would indicate a mix
						matchLevel = 0;
						// A mix continues only when the text before the next delimiter is blank;
						// any other text ends the scan.
						delimiter = FindDelimiter(restOfString.Substring(i + 1), -1);
						if (delimiter == null)
						{
							break;
						}
						int nextOpenArg = restOfString.IndexOf(delimiter.GetOpenChar(), i + 1);
						if (restOfString.Substring(i + 1, nextOpenArg - (i + 1)).Trim().Length == 0)
						{
							continue;
						}
						break;
					}
					else
					{
			matchArg.Append(ch);
					}
					}
				}
			}
		}
		else if (structuredArg.StartsWith(StringDecoder2.GetString(1579451324)))
		{
	// In this branch the next visible character is wrapped in braces, so a bare argument becomes a
	// braced group.
	sb.Append('{');
			if (restOfString != StringDecoder2.GetString(1580706464) && restOfString != StringDecoder2.GetString(1580706615))
			{
				for (int i = 0; i < restOfString.Length; i++)
				{
					char ch = restOfString[i];
					switch (ch)
					{
						case '\n':
							break;
						case ' ':
							break;
						default:
							sb.Append(ch);
							break;
					}
					totalParsed++;
					// Only one visible character is taken; spaces and line breaks before it are
					// counted but not copied.
					if (ch != '\n' && ch != ' ')
					{
						break;
					}
				}
			}
			sb.Append('}');
			if (delimiter == null && totalParsed > 0 && totalParsed < restOfString.Length)
			{
				//skip the white space and new lines that follow
				if (restOfString[totalParsed] == '\n' || restOfString[totalParsed] == ' ')
				{
				totalParsed++;
					while (totalParsed < restOfString.Length && (restOfString[totalParsed] == '\n' || restOfString[totalParsed] == ' '))
					{
						totalParsed++;
					}
				}
			}
		}
		// The command length is added last, because the counts above are relative to the text
		// after the command.
		totalParsed += commandName.Length;
		return totalParsed;
	}

	public enum GroupMode
	{
		Simple = 0,
		Mix = 1
	}

	/// <summary>
	/// Table of command prefixes that limit how many argument groups are read; commands not listed
	/// get no limit.
	/// </summary>
	private sealed class ControlWordEntry
	{
	private static readonly ControlWordEntry MatchArgument;

		private readonly string prefix;
		private readonly int limit;

	private static readonly List<ControlWordEntry> entries;

	static ControlWordEntry()
	{
		MatchArgument = new ControlWordEntry(StringDecoder2.GetString(1579451324), 1);
		entries = new List<ControlWordEntry>();
		entries.Add(MatchArgument);
	}

		private ControlWordEntry(string prefix, int limit)
		{
			this.prefix = prefix;
			this.limit = limit;
		}
		public string GetPrefix()
		{
			return prefix;
		}

		public int GetLimit()
		{
			return limit;
		}

		public static IEnumerable<ControlWordEntry> GetAll()
		{
			return entries;
		}
	}

	internal static int GetRepeatLimit(string text)
	{
		// int.MaxValue means no limit; the first matching prefix wins, so order in the table
		// matters.
		int ret = int.MaxValue;
		foreach (ControlWordEntry op in ControlWordEntry.GetAll())
		{
			if (text.StartsWith(op.GetPrefix()))
			{
			ret = op.GetLimit();
			break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Finds the delimiter pair of the first character that is neither a letter nor white space.
	/// </summary>
	/// <param name="text">The text to search.</param>
	/// <param name="startIndex">The only index to look at, or -1 to search the whole text.</param>
	/// <returns>The matching delimiter pair, or null if none was found.</returns>
	internal static LayoutUtils.DelimiterPair FindDelimiter(string text, int startIndex)
	{
	LayoutUtils.DelimiterPair op = null;
		int firstIndex = startIndex == -1 ? 0 : startIndex;
		int lessThanIndex = startIndex == -1 ? int.MaxValue : startIndex;
	bool proceed = true;
	// With a start index only that single position is examined; with -1 letters and white space
	// are skipped until the first other character.
	for (int i = firstIndex; proceed && i < text.Length && i <= lessThanIndex; i++)
	{
		char ch = text[i];
		proceed = false;
		switch (ch)
		{
			case '(':
				op = LayoutUtils.DelimiterPair.Parentheses;
			break;
			case '[':
				op = LayoutUtils.DelimiterPair.Brackets;
			break;
			case '{':
				op = LayoutUtils.DelimiterPair.Braces;
			break;
			default:
					if (!char.IsLetter(ch) && !char.IsWhiteSpace(ch))
					{
				// Any other symbol is used as both its own opening and closing delimiter, so the
				// same character opens and closes the group.
				op = new LayoutUtils.DelimiterPair(ch, ch);
					}
					else
					{
				proceed = true;
					}
			break;
		}
	}
		return op;
	}

	/// <summary>
	/// Takes an argument that starts with a command and copies out just the command
	/// part.
	/// </summary>
	/// <param name="text"> The text to parse
	/// </param>
	/// <returns> The parse result (i.e. "" on error, a command on success). </returns>
	public static string ReadControlWord(string text)
	{
		if (!text.StartsWith(StringDecoder2.GetString(1580711810)))
		{
			return string.Empty;
		}
		System.Text.StringBuilder ret = new System.Text.StringBuilder();
		ret.Append(text[0]);
		int sizeOfText = text.Length;
		for (int i = 1; i < sizeOfText; i++)
		{
			char ch = text[i];
			// A star is accepted only after the first character and ends the command.
			if (char.IsLetter(ch) || (i > 1 && ch == '*'))
			{
				ret.Append(ch);
				if (ch != '*')
				{
					continue;
				}
			}
			else
			{
				if (i != 1)
				{
		break;
				}
					//special case for a command made of a single non-letter character
				ret.Append(ch); //Consume one more
			}
			break;
		}
		// A lone backslash is not a command and yields an empty string, as any text not starting
		// with one does.
		if (ret.Length == 1)
		{
			return string.Empty;
		}
		return ret.ToString();
	}

	/// <summary>
	/// Parses a delimited argument. </summary>
	/// <param name="structuredArg"> The text starting with the opening delimiter. </param>
	/// <param name="sb"> the builder to write (copy) parsed chars into.
	/// </param>
	/// <param name="keepDelimiters"> True to keep the delimiters, false to discard them. </param>
	/// <param name="delimiters"> The delimiter pair. </param>
	/// <returns> The number of characters parsed. </returns>
	/// <exception cref="ArgumentException"> if the first character of structuredArg is not the opening delimiter. </exception>
	public static int ReadDelimitedGroup(string structuredArg, System.Text.StringBuilder sb, bool keepDelimiters, LayoutUtils.DelimiterPair delimiters)
	{
		ValidationHelpers.ThrowIfNull(structuredArg, StringDecoder2.GetString(1579506232));
		ValidationHelpers.ThrowIfNull(sb, StringDecoder2.GetString(1580726585));
		int numberOfCharactersParsed;
		int level;
		char ch;
		char openArg = delimiters.GetOpenChar();
		char closeArg = delimiters.GetCloseChar();
		if (structuredArg[0] != openArg)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1579453359) + structuredArg + StringDecoder2.GetString(1579453361));
		}
		numberOfCharactersParsed = 0;
		level = 0;
		for (int sizeOfArgument = 0; sizeOfArgument < structuredArg.Length; sizeOfArgument++)
		{
			ch = structuredArg[sizeOfArgument];
			if (ch == openArg)
			{
				level++;
			}
			else if (ch == closeArg)
			{
				level--;
			}
			// Only the very first opening delimiter is dropped when delimiters are not kept;
			// nested ones are copied.
			if (keepDelimiters || ch != openArg || sizeOfArgument != 0)
			{
				sb.Append(ch);
			}
			if (level == 0)
			{
				numberOfCharactersParsed = sizeOfArgument + 1;
				if (keepDelimiters)
				{
					break;
				}
				else
				{
					// The final closing delimiter was appended above, so it is removed here when
					// delimiters are not kept.
					sb.Remove(sb.Length - 1, 1);
					break;
				}
			}
		}
		// Returns zero when the group is never closed, though the partial content has already been
		// written.
		return numberOfCharactersParsed;
	}

	/// <summary>
	/// Reads the comma separated items between the first pair of delimiters of a command.
	/// </summary>
	/// <param name="structuredArg"> an argument starting with a command</param>
	/// <param name="op"> The delimiter pair. </param>
	/// <param name="argOperands"> Receives the items, if not null.</param>
	/// <returns> The number of characters up to and including the closing delimiter. </returns>
	public static int ReadBracketList(string structuredArg, LayoutUtils.DelimiterPair op, List<string> argOperands)
	{
		ValidationHelpers.ThrowIfNull(structuredArg, StringDecoder2.GetString(1580727317));
		if (structuredArg == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579453012));
		}
		if (structuredArg.Length == 0 || structuredArg[0] != '\\')
		{
			throw new ArgumentException(StringDecoder2.GetString(1579453048) + structuredArg);
		}
		// Without an opening delimiter the whole text counts as consumed and no items are added.
		if (structuredArg.IndexOf(op.GetOpenChar()) == -1)
		{
			return structuredArg.Length;
		}
		List<string> args;
		int indexOfCharacter = structuredArg.IndexOf(op.GetOpenChar());
		string structArgs;
		int lastOpenBrace = structuredArg.IndexOf(op.GetCloseChar(), indexOfCharacter);
		// Items end at the first closing delimiter after the opening one, so nested pairs are not
		// supported; a missing close makes the length negative and throws.
		structArgs = structuredArg.Substring(indexOfCharacter + 1, lastOpenBrace - (indexOfCharacter + 1));
		if (structArgs.IndexOf(',') != -1)
		{
			// Square brackets are also separators, so any brackets inside an item are stripped.
			args = new List<string>(structArgs.Split(new char[] {'[', ',', ']'}));
			//remove empties
			args = LayoutUtils.RemoveEmptyStrings(args);
			//clear whitespace
			for (int i = 0; i < args.Count; i++)
			{
				args[i] = args[i].Trim();
			}
		}
		else
		{
			// Without a comma the single trimmed content is one item, even when empty.
			args = new List<string>(new[] {structArgs.Trim()});
		}
		if (argOperands != null)
		{
			argOperands.AddRange(args);
		}
		return lastOpenBrace + 1;
	}
}
