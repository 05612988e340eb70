/*
 * Turns three keyword strings from StringTable into indent added to the current style instead of
 * visible text.
 */
using System.Collections.Generic;

internal sealed class TextTokenRule : TokenRuleBase
{
	public override bool IsSymbolic()
	{
		return false;
	}

	public override bool IsKeyword(string value)
	{
		return StringTable.GetString(-1037590018).Equals(value)
			|| StringTable.GetString(-1037590134).Equals(value)
			|| StringTable.GetString(-1037590121).Equals(value);
	}

	public override List<Token> ParseToken(string text, ScanState state, TextFormat.TokenStyle style, int index)
	{
		// Reads a single word starting at index.
		string word = TextEscape.ReadToken(text.Substring(index));
		if (StringTable.GetString(-1037590018).Equals(word))
		{
			// The first keyword adds one space width, the second adds two, and any other word adds
			// half; with a width of 4 that is 4, 8 or 2.
			style.Indent += state.GetSpaceWidth();
		}
		else if (StringTable.GetString(-1037590134).Equals(word))
		{
			style.Indent += 2f * state.GetSpaceWidth();
		}
		else
		{
			style.Indent += state.GetSpaceWidth() / 2f;
		}
		// Index moves to the word's last character, and EndIndex exposes that position.
		index += word.Length - 1;
		this.EndIndex = index;
		// The word is replaced by one TextToken with null content.
		return new List<Token> { new TextToken(null) };
	}
}
