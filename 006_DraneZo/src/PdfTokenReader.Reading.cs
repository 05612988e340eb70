/*
 * Provides byte-level scanning over a PDF stream. It finds delimited runs, reads literal strings
 * like "(...)" and hex strings like "<...>", reads keywords, and skips whitespace forward,
 * backward or to the end of a line. The stream position is the shared cursor, and many methods
 * read past a token and then seek back, so each call leaves the cursor just after what it
 * consumed. MatchesAhead peeks without moving the cursor, and ReadUntil and FindMatch rely on
 * that. Object parsing goes to the inner reader, which receives whether the mode is Lenient.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

internal sealed partial class PdfTokenReader : PdfStreamBase, ITextReader, IDisposable, IFileStream
{
	private readonly InnerReader innerReader;

	private ISelectionRange context;

	private ReaderMode mode;

	private IPropertyNode adapter;

	private long position;

	private byte[] lookAheadBuffer;

	private int lookAheadCapacity;

	private IObjectIndex state;

	private StringBuilder keywordBuilder = new StringBuilder();

	public PdfTokenReader(Stream stream, ReaderMode mode, bool leaveOpen)
		: base(stream, leaveOpen)
	{
		this.mode = mode;
		SetContext(ColorSpaceFactory.CreateContext());
		adapter = new ReaderAdapter(this);
		innerReader = new InnerReader(this, adapter, mode == ReaderMode.Lenient);
	}

	public ReaderMode GetMode()
	{
		return mode;
	}

	public string ReadUntil(string start, string end, bool include)
	{
		// The loop skips bytes until start lies at the cursor. Both delimiters are then stepped
		// over, even at end of stream. For example, "xx<<a>>" with "<<" and ">>" and include false
		// yields "a".
		for (; !MatchesAhead(start) && !IsAtEnd(); ReadByte())
		{
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (include)
		{
			stringBuilder.Append(start);
		}
		Seek(start.Length, SeekOrigin.Current);
		while (!MatchesAhead(end) && !IsAtEnd())
		{
			stringBuilder.Append((char)ReadByte());
		}
		if (include)
		{
			stringBuilder.Append(end);
		}
		Seek(end.Length, SeekOrigin.Current);
		return stringBuilder.ToString();
	}

	public string ReadUntil(string[] starts, string[] ends, bool include)
	{
		if (starts == null)
		{
			throw new ArgumentNullException(StringTable2.GetString2(2121653422));
		}
		if (ends == null)
		{
			throw new ArgumentNullException(StringTable2.GetString2(2121653401));
		}
		// The first pass finds which start string occurs first, and its index picks the start
		// delimiter.
		int num = -1;
		while (num < 0 && !IsAtEnd())
		{
			num = FindMatch(starts);
			if (num < 0)
			{
				ReadByte();
			}
		}
		// This remembers the position of the start match. The second scan only decides which end
		// string comes first, and then the cursor returns here.
		long num2 = GetStreamPosition();
		int num3 = -1;
		while (num3 < 0 && !IsAtEnd())
		{
			num3 = FindMatch(ends);
			if (num3 < 0)
			{
				ReadByte();
			}
		}
		Seek(num2, SeekOrigin.Begin);
		if (num == -1)
		{
			throw new DraneZo.InvalidPdfFileFormatException(StringTable2.GetString2(2121653380));
		}
		if (num3 == -1)
		{
			// When no end string is found, ends[0] is used.
			num3 = 0;
		}
		return ReadUntil(starts[num], ends[num3], include);
	}

	public string ReadUntil(char start, char end, bool include)
	{
		string text = new string(start, 1);
		return ReadUntil(text, new string(end, 1), include);
	}

	public string ReadDelimitedObject()
	{
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		try
		{
			// A first character other than '(' or '<' is returned alone. End of stream returns
			// whatever was collected so far.
			char c = ReadChar();
			stringBuilder.Append(c);
			if (c == '(')
			{
				int openCount = 1;
				int closeCount = 0;
				int backslashCount = 0;
				bool escaped = false;
				while (!flag)
				{
					c = ReadChar();
					if (c == '\\')
					{
						string text = PeekChars(2);
						bool firstIsEol = text[0] == '\r' || text[0] == '\n';
						bool secondIsEol = text[1] == '\r' || text[1] == '\n';
						// A backslash followed by an end of line is a line continuation. The
						// backslash and one EOL are dropped, or two EOLs as in "\r\n". This is
						// skipped only when the state's source name equals a particular
						// string-table entry.
						if (firstIsEol)
						{
							int skip = (secondIsEol ? 2 : 1);
							if (GetState() == null || GetState().GetSourceName() != StringTable2.GetString2(2122171079))
							{
								Seek(skip, SeekOrigin.Current);
								continue;
							}
						}
					}
					stringBuilder.Append(c);
					// Parentheses are counted only when not escaped. For example, in "(a(b)c)" the
					// final ')' makes open and close both 2. In "(a\))" the escaped ')' is not
					// counted.
					if (!escaped)
					{
						switch (c)
						{
						case '(':
							openCount++;
							break;
						case ')':
							closeCount++;
							break;
						}
					}
					if (c == '\\')
					{
						backslashCount++;
					}
					else
					{
						backslashCount = 0;
					}
					// An odd run of backslashes escapes the next character, so "\\\\" followed by
					// ')' leaves that ')' unescaped.
					escaped = backslashCount % 2 != 0;
					if (c == ')' && openCount == closeCount)
					{
						flag = true;
					}
				}
			}
			else if (c == '<')
			{
				// A hex or angle-bracket token is read through the first '>'.
				while (!flag)
				{
					c = ReadChar();
					stringBuilder.Append(c);
					if (c == '>')
					{
						flag = true;
					}
				}
			}
		}
		catch (EndOfStreamException)
		{
		}
		return stringBuilder.ToString();
	}

	public IDomNode ReadObject()
	{
		SkipLeadingWhitespace();
		return GetReader().Owner();
	}

	public string ReadKeyword(out bool isKeyword)
	{
		SkipLeadingWhitespace();
		bool flag = false;
		char c;
		// The first character that is not a token character is read and then pushed back by
		// seeking -1, unless the loop stopped at end of stream.
		while (!(flag = IsAtEnd()) && CharTests.IsTokenChar(keywordBuilder, c = ReadChar()))
		{
			keywordBuilder.Append(c);
		}
		if (!flag)
		{
			Seek(-1L, SeekOrigin.Current);
		}
		// Recognized keywords come back as the text from TryGetKeyword; anything else comes back
		// as the raw characters. The builder is cleared so the next call starts empty.
		isKeyword = TokenParser2.TryGetKeyword(keywordBuilder, out var text);
		if (!isKeyword)
		{
			text = (keywordBuilder.ToString());
		}
		keywordBuilder.Clear();
		return text;
	}

	public void SkipLeadingWhitespace()
	{
		try
		{
			bool flag = false;
			while (!(flag = IsAtEnd()) && CharTests.IsWhitespace((char)ReadByte()))
			{
			}
			if (!flag)
			{
				// This steps back over the first non-whitespace byte, leaving it as the next byte
				// to read.
				Seek(-1L, SeekOrigin.Current);
			}
		}
		catch (EndOfStreamException)
		{
		}
	}

	public void SkipWhitespaceBackward()
	{
		// The cursor moves backward while the byte at the cursor is whitespace, and stops at
		// position 0. SkipRegularChars does the same over non-whitespace.
		while (CharTests.IsWhitespace((char)PeekByte()) && GetStreamPosition() > 0L)
		{
			Seek(-1L, SeekOrigin.Current);
		}
	}

	public void SkipRegularChars()
	{
		while (!CharTests.IsWhitespace((char)PeekByte()) && GetStreamPosition() > 0L)
		{
			Seek(-1L, SeekOrigin.Current);
		}
	}

	public void SkipEndOfLine()
	{
		try
		{
			char c = (char)PeekByte();
			// This consumes whitespace up to and including one end of line: "\n", "\r" or "\r\n".
			// For example, "  \r\nx" leaves the cursor at 'x', and indentation on the next line is
			// kept.
			while (CharTests.IsWhitespace(c))
			{
				if (c == '\n')
				{
					ReadChar();
					break;
				}
				if (c == '\r')
				{
					ReadChar();
					if ((char)PeekByte() == '\n')
					{
						ReadChar();
					}
					break;
				}
				ReadChar();
				c = (char)PeekByte();
			}
		}
		catch (EndOfStreamException)
		{
		}
	}

	public double GetVersion()
	{
		// This is a constant and does not depend on the stream.
		return 1.7;
	}

	public ISelectionRange GetContext()
	{
		return context;
	}

	private void SetContext(ISelectionRange value)
	{
		context = value;
	}

	public IBinaryPayload GetReader()
	{
		return innerReader;
	}

	public bool MatchesAhead(string text, bool ignoreCase = false)
	{
		int length = text.Length;
		// The buffer grows only when a longer text is requested and is reused otherwise.
		if (lookAheadCapacity < length)
		{
			lookAheadBuffer = new byte[length];
			lookAheadCapacity = length;
		}
		int num = Read(lookAheadBuffer, 0, length);
		// The cursor moves back by the number of bytes actually read, so a short read near the end
		// still restores the position.
		Seek(-num, SeekOrigin.Current);
		if (num < length)
		{
			return false;
		}
		if (ignoreCase)
		{
			for (int i = 0; i < length; i++)
			{
				// Setting bit 0x20 on both sides makes ASCII letters compare without regard to
				// case. Bytes are compared directly against chars.
				if ((lookAheadBuffer[i] | 0x20) != (text[i] | 0x20))
				{
					return false;
				}
			}
		}
		else
		{
			for (int i = 0; i < length; i++)
			{
				if (lookAheadBuffer[i] != text[i])
				{
					return false;
				}
			}
		}
		return true;
	}

	private int FindMatch(string[] candidates)
	{
		for (int i = 0; i < candidates.Length; i++)
		{
			// The first candidate in array order that matches wins, so an earlier entry takes
			// precedence over a later one that shares its prefix.
			if (MatchesAhead(candidates[i]))
			{
				return i;
			}
		}
		return -1;
	}

	public long GetPosition()
	{
		// This returns the stored field, which is separate from the stream cursor.
		return position;
	}

	public void SetPosition(long value)
	{
		position = value;
	}

	public IObjectIndex GetState()
	{
		return state;
	}

	public void SetState(IObjectIndex value)
	{
		state = value;
	}
}
