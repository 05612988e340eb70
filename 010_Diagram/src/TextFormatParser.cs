/*
 * Reads a line-based text format through a TextReader. ReadNextLine loads the next non-blank
 * trimmed line and resets the position, and ReadToken splits the current line on whitespace. Parse
 * reads the first line, skips an optional "sample project" header, and lets the first token pick
 * GraphParser or ElementParser. The chosen parser keeps reading through the same instance.
 */
using System;
using System.IO;

internal sealed class TextFormatParser
{
	private string text;

	private TextReader reader;

	private int line;

	private int position;

	/// <summary>
	/// Private, so instances come only from Parse.
	/// </summary>
	private TextFormatParser(TextReader reader)
	{
		this.reader = reader;
	}

	public string GetText()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public TextReader GetReader()
	{
		return this.reader;
	}

	public int GetLine()
	{
		return this.line;
	}

	public void SetLine(int value)
	{
		this.line = value;
	}

	public int GetPosition()
	{
		return this.position;
	}

	public void SetPosition(int value)
	{
		this.position = value;
	}

	public char CurrentChar()
	{
		return this.GetText()[this.GetPosition()];
	}

	public bool IsAtEnd()
	{
		// The last character already counts as the end; for "ab", position 1 is the end.
		return this.GetPosition() >= this.GetText().Length - 1;
	}

	public char PeekNextChar()
	{
		return this.GetText()[this.GetPosition() + 1];
	}

	public bool HasMore()
	{
		return !this.IsAtEnd();
	}

	public bool Advance()
	{
		if (this.IsAtEnd())
		{
			return false;
		}
		this.SetPosition(this.GetPosition() + 1);
		return true;
	}

	public string ReadToken()
	{
		while (!this.IsAtEnd() && char.IsWhiteSpace(this.CurrentChar()))
		{
			this.Advance();
		}
		// Returns null past the text, or when only a single non-alphanumeric character remains,
		// such as a lone ";".
		if (this.GetPosition() >= this.GetText().Length || (this.IsAtEnd() && !char.IsLetterOrDigit(this.CurrentChar())))
		{
			return null;
		}
		int num = this.GetPosition();
		while (this.HasMore())
		{
			this.Advance();
			if (char.IsWhiteSpace(this.CurrentChar()))
			{
				break;
			}
		}
		// The loop cannot step past the last character, so the position is moved past it here to
		// include it. Tracing "ab cd": the first call returns "ab" at position 2, the second
		// returns "cd" at position 5, and the third returns null.
		if (this.IsAtEnd() && !char.IsWhiteSpace(this.CurrentChar()))
		{
			this.SetPosition(this.GetPosition() + 1);
		}
		if (num == this.GetPosition())
		{
			return null;
		}
		return this.GetText().Substring(num, this.GetPosition() - num);
	}

	public bool ReadNextLine()
	{
		string text = this.GetReader().ReadLine();
		if (text != null)
		{
			text = text.Trim();
		}
		while (text != null && text.Length == 0)
		{
			// Blank lines also advance the count, so it tracks every physical line consumed.
			this.SetLine(this.GetLine() + 1);
			text = this.GetReader().ReadLine();
			if (text != null)
			{
				text = text.Trim();
			}
		}
		bool result = true;
		if (text == null)
		{
			result = false;
		}
		else
		{
			this.SetLine(this.GetLine() + 1);
			this.SetText(text);
			this.SetPosition(0);
		}
		return result;
	}

	public string ReadRest()
	{
		return this.GetText().Substring(this.GetPosition()).Trim();
	}

	public void Skip(int count)
	{
		this.SetPosition(this.GetPosition() + count);
	}

	public static DiagramRuleBase ParseString(string text)
	{
		return TextFormatParser.Parse(new StringReader(text));
	}

	public static DiagramRuleBase Parse(TextReader reader)
	{
		TextFormatParser parser = new TextFormatParser(reader);
		if (!parser.ReadNextLine())
		{
			throw new InvalidOperationException("1216");
		}
		// The header check is case-insensitive on the whole trimmed line.
		if (parser.GetText().Trim().ToLower().Equals("sample project") && !parser.ReadNextLine())
		{
			throw new InvalidOperationException("1216");
		}
		string text = parser.ReadToken();
		if (text != null)
		{
			text = text.Trim();
			// Matching is case-insensitive; any other first token, or none, throws.
			if (text.ToLower().Equals("project") || text.ToLower().Equals("sample_version"))
			{
				GraphParser graphParser = new GraphParser();
				return graphParser.Parse(parser);
			}
			if (text.ToLower().Equals("element"))
			{
				ElementParser elementParser = new ElementParser();
				return elementParser.Parse(parser);
			}
		}
		throw new InvalidOperationException("1223" + parser.GetText() + "')");
	}
}
