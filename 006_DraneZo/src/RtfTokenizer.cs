/*
 * Splits an RTF character stream into tokens, one token per NextToken call. A token is a group
 * start or end, a control word with an optional signed integer parameter, a control symbol, an
 * escaped character, or a text run. Line breaks are dropped, and once input runs out every call
 * returns an EOF token. SkipChars lets a caller discard raw characters, such as binary data,
 * between tokens.
 */
using System.Globalization;
using System.IO;
using System.Text;

internal sealed class RtfTokenizer
{
	private readonly TextReader reader;
	public RtfTokenizer(TextReader reader)
	{
		this.reader = reader;
	}
	public RtfTokenizer(Stream stream)
	{
		reader = new StreamReader(stream);
	}
	public ObjectDescriptor NextToken()
	{
		int read = reader.Read();
		if (read == -1)
		{
			ObjectDescriptor endToken = new ObjectDescriptor();
			endToken.SetKind(ObjectKind.EOF);
			return endToken;
		}
		char current = (char)read;
		switch (current)
		{
			// Bare line breaks between tokens are skipped by recursing, so each newline in a run
			// adds one stack frame.
			case '\n':
			case '\r':
			{
				return NextToken();
			}
			case '\\':
			{
				return ReadControl();
			}
			case '{':
			{
				ObjectDescriptor startToken = new ObjectDescriptor();
				startToken.SetKind(ObjectKind.GroupStart);
				return startToken;
			}
			case '}':
			{
				ObjectDescriptor closeToken = new ObjectDescriptor();
				closeToken.SetKind(ObjectKind.GroupEnd);
				return closeToken;
			}
			default:
			{
				break;
			}
		}
		return ReadText(current);
	}
	private ObjectDescriptor ReadControl()
	{
		int next = reader.Peek();
		if (next == -1)
		{
			ObjectDescriptor endToken = new ObjectDescriptor();
			endToken.SetKind(ObjectKind.EOF);
			return endToken;
		}
		char current = (char)next;
		if (char.IsLetter(current))
		{
			StringBuilder word = new StringBuilder();
			// At end of input Peek returns -1, which casts to a non-letter, non-digit char and
			// ends these loops.
			while (char.IsLetter((char)reader.Peek()))
			{
				word.Append((char)reader.Read());
			}
			StringBuilder digits = new StringBuilder();
			bool negative = false;
			// For example, "\li-25 " yields the name li with parameter -25. A minus sign with no
			// digits after it is consumed and then dropped, and no parameter is reported.
			if (reader.Peek() == '-')
			{
				reader.Read();
				negative = true;
			}
			while (char.IsDigit((char)reader.Peek()))
			{
				digits.Append((char)reader.Read());
			}
			string name = word.ToString();
			string digitText = digits.ToString();
			int? parameter = null;
			bool hasParameter = false;
			if (digitText.Length > 0)
			{
				parameter = int.Parse(digitText) * (negative ? -1 : 1);
				hasParameter = true;
			}
			// A single space after a control word is its delimiter, so it is consumed and not
			// passed on as text.
			if (reader.Peek() == ' ')
			{
				reader.Read();
			}
			return ObjectDescriptor.CreateWithIndex(name, parameter, hasParameter);
		}
		else 
		{
			reader.Read();
			if (current == '\'')
			{
				// For example, \'e9 reads the two hex digits e and 9 and yields one text token
				// holding the character with code 0xE9.
				char high = (char)reader.Read();
				char low = (char)reader.Read();
				char decoded = (char)int.Parse(new string(new char[]{high, low}), NumberStyles.HexNumber);
				return ObjectDescriptor.CreateFromText(decoded.ToString());
			}
			switch (current)
			{
				case '\\':
				case '{':
				case '}':
				{
					// Escaped backslashes and braces become literal text instead of control
					// tokens.
					return ObjectDescriptor.CreateFromText(current.ToString());
				}
				default:
				{
					break;
				}
			}
			// Any other symbol, such as \~, becomes a control token named by that character with
			// no parameter.
			return ObjectDescriptor.CreateWithIndex(current.ToString(), null, false);
		}
	}
	private ObjectDescriptor ReadText(char first)
	{
		StringBuilder text = new StringBuilder();
		text.Append(first);
		while (true)
		{
			int next = reader.Peek();
			if (next == -1)
			{
				break;
			}
			char current = (char)next;
			// Stops before a brace or backslash without reading it, so the next NextToken call
			// handles it.
			if (current == '{' || current == '}' || current == '\\')
			{
				break;
			}
			reader.Read();
			if (current != '\r')
			{
				if (current != '\n')
				{
					text.Append(current);
				}
			}
		}
		return ObjectDescriptor.CreateFromText(text.ToString());
	}
	public void SkipChars(int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (reader.Read() == -1)
			{
				break;
			}
		}
	}
}
