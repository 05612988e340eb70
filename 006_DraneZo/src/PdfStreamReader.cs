/*
 * Reads PDF syntax from a stream: it finds delimited text, reads literal strings, hex strings and
 * tokens, and passes over whitespace and line breaks. __n39caab1b2d9a8bdc6530c036 compares the
 * upcoming bytes with a string and then seeks back; the ReadUntil overloads and FindMatch build on
 * it. The constructor sets the edit state and wraps this reader in a ServiceHost2 and a PdfParser.
 * GetBaseReader reads an object through that parser after skipping whitespace. In every scanning
 * loop, a true CanSeek() result stops the scan, as the atEnd variables show.
 */
using System;
using System.IO;
using System.Text;
using DraneZo;

internal sealed partial class PdfStreamReader : BinaryStreamReader, ITextReader, IDisposable, IRandomAccessStream
{
	private readonly PdfParser parser;

	private IEditState editState;

	private ParseMode mode;

	private INodeContainer owner;

	/// <summary>
	/// This value is stored and returned only by SetPosition and GetPosition2; the scanning methods
	/// use the base GetPosition instead.
	/// </summary>
	private long position;

	/// <summary>
	/// A scratch buffer for lookahead compares. It only grows, and matchBufferLength holds its
	/// size, so shorter compares reuse it.
	/// </summary>
	private byte[] matchBuffer;

	private int matchBufferLength;

	private IDocumentState2 state;

	/// <summary>
	/// Shared across ReadToken calls and cleared at the end of each one.
	/// </summary>
	private StringBuilder tokenBuilder = new StringBuilder();

	public PdfStreamReader(Stream stream, ParseMode mode, bool leaveOpen)
		: base(stream, leaveOpen)
	{
		this.mode = mode;
		SetEditState(PdfObjectFactory.fpzc());
		owner = new ServiceHost2(this);
		// The only part of mode that the parser receives is whether it equals Xml.
		parser = new PdfParser(this, owner, mode == ParseMode.Xml);
	}

	public ParseMode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Skips bytes until start comes next and steps over it. It then collects bytes, cast straight
	/// to char, until end comes next, and steps over end. For "xx&lt;&lt;ab&gt;&gt;" with
	/// "&lt;&lt;" and "&gt;&gt;", the result is "ab", or "&lt;&lt;ab&gt;&gt;" when
	/// includeDelimiters is true. If the stream runs out, the loops stop, but the seek past the
	/// delimiter still happens.
	/// </summary>
	public string ReadUntil(string start, string end, bool includeDelimiters)
	{
		while (!__n39caab1b2d9a8bdc6530c036(start) && !CanSeek())
		{
			ReadByte();
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (includeDelimiters)
		{
			stringBuilder.Append(start);
		}
		Seek(start.Length, SeekOrigin.Current);
		while (!__n39caab1b2d9a8bdc6530c036(end) && !CanSeek())
		{
			stringBuilder.Append((char)ReadByte());
		}
		if (includeDelimiters)
		{
			stringBuilder.Append(end);
		}
		Seek(end.Length, SeekOrigin.Current);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Finds the first position where any entry of starts matches and remembers it. It then scans
	/// on for any entry of ends, seeks back, and passes the matched pair to the single-string
	/// overload. When several entries match at the same position, the earlier array entry wins.
	/// </summary>
	public string ReadUntil(string[] starts, string[] ends, bool includeDelimiters)
	{
		if (starts == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844358906));
		}
		if (ends == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844358901));
		}
		int startIndex = -1;
		while (startIndex < 0 && !CanSeek())
		{
			startIndex = FindMatch(starts);
			if (startIndex < 0)
			{
				ReadByte();
			}
		}
		long startPosition = GetPosition();
		int endIndex = -1;
		while (endIndex < 0 && !CanSeek())
		{
			endIndex = FindMatch(ends);
			if (endIndex < 0)
			{
				ReadByte();
			}
		}
		// Seeking back first leaves the stream at the start match, both for the delegated read and
		// when the exception below is thrown.
		Seek(startPosition, SeekOrigin.Begin);
		if (startIndex < 0)
		{
			throw new InvalidPdfFileFormatException(StringTable5.Lookup(-844358896));
		}
		if (endIndex < 0)
		{
			// With no end match, the first end string is used, so the delegated read scans until
			// the stream ends.
			endIndex = 0;
		}
		return ReadUntil(starts[startIndex], ends[endIndex], includeDelimiters);
	}

	public string ReadUntil(char start, char end, bool includeDelimiters)
	{
		return ReadUntil(start.ToString(), end.ToString(), includeDelimiters);
	}

	/// <summary>
	/// Returns the next character; when it is '(' or '&lt;', the result runs through the closing
	/// ')' or '&gt;'. Literal strings nest: openCount starts at 1 for the opening parenthesis, and
	/// reading stops at the ')' that makes the two counts equal. An EndOfStreamException ends the
	/// read and returns the text gathered so far.
	/// </summary>
	public string ReadLine()
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			char c = __n7deeb3d3d7e211c81ef18a89();
			stringBuilder.Append(c);
			bool finished = false;
			if (c == '(')
			{
				int openCount = 1;
				int closeCount = 0;
				int backslashCount = 0;
				bool escaped = false;
				while (!finished)
				{
					c = __n7deeb3d3d7e211c81ef18a89();
					if (c == '\\')
					{
						string next = ReadString(2);
						bool firstIsNewLine = next[0] == '\r' || next[0] == '\n';
						bool secondIsNewLine = next[1] == '\r' || next[1] == '\n';
						if (firstIsNewLine)
						{
							int skip = secondIsNewLine ? 2 : 1;
							// A backslash before CR or LF is not appended. Instead, the reader
							// seeks past one break character, or two when the next one is also CR
							// or LF. This step is skipped only when the state's key equals the
							// looked-up string.
							if (GetState() == null || GetState().GetKey() != StringTable5.Lookup(-844883859))
							{
								Seek(skip, SeekOrigin.Current);
								continue;
							}
						}
					}
					stringBuilder.Append(c);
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
					// escaped applies to the next character: an odd run of backslashes escapes it.
					// In "(a\)b)" the first ')' follows one backslash and is not counted, so the
					// read ends at the second ')'.
					escaped = backslashCount % 2 != 0;
					if (c == ')' && openCount == closeCount)
					{
						finished = true;
					}
				}
			}
			else if (c == '<')
			{
				while (!finished)
				{
					// Hex strings do not nest; the first '>' ends them.
					c = __n7deeb3d3d7e211c81ef18a89();
					stringBuilder.Append(c);
					if (c == '>')
					{
						finished = true;
					}
				}
			}
		}
		catch (EndOfStreamException)
		{
		}
		return stringBuilder.ToString();
	}

	public PdfObject GetBaseReader()
	{
		SkipWhitespace();
		return GetWriter().__nff920718de3a3bbf6c34e223();
	}

	/// <summary>
	/// Skips whitespace, then appends characters while MathHelper.apcl accepts the next one given
	/// the text so far. The rejected character is given back with a one-byte seek, unless the loop
	/// ended because CanSeek() was true. OperatorParser is tried first; if it does not match, the
	/// raw text is returned.
	/// </summary>
	public string ReadToken(out bool isOperator)
	{
		SkipWhitespace();
		bool atEnd = false;
		while (true)
		{
			atEnd = CanSeek();
			if (atEnd)
			{
				break;
			}
			char c;
			if (!MathHelper.apcl(tokenBuilder, c = __n7deeb3d3d7e211c81ef18a89()))
			{
				break;
			}
			tokenBuilder.Append(c);
		}
		if (!atEnd)
		{
			Seek(-1L, SeekOrigin.Current);
		}
		string result;
		isOperator = OperatorParser.TryReadOperatorName(tokenBuilder, out result);
		if (!isOperator)
		{
			result = tokenBuilder.ToString();
		}
		tokenBuilder.Clear();
		return result;
	}

	/// <summary>
	/// Reads bytes while apcn accepts them, then seeks back one byte so the first unaccepted byte
	/// is read next. An EndOfStreamException simply ends the skip.
	/// </summary>
	public void SkipWhitespace()
	{
		try
		{
			bool atEnd = false;
			do
			{
				atEnd = CanSeek();
				if (atEnd)
				{
					break;
				}
			}
			while (MathHelper.apcn(ReadByte()));
			if (!atEnd)
			{
				Seek(-1L, SeekOrigin.Current);
			}
		}
		catch (EndOfStreamException)
		{
		}
	}

	/// <summary>
	/// Loops while apcn accepts the byte from ReadByteOrEnd, seeking back one byte each time. The
	/// GetPosition() &gt; 0 check stops the backward seek at the start of the stream. Rewind has
	/// the same shape with the test negated.
	/// </summary>
	public void SkipLine()
	{
		while (MathHelper.apcn((char)ReadByteOrEnd()) && GetPosition() > 0)
		{
			Seek(-1L, SeekOrigin.Current);
		}
	}

	public void Rewind()
	{
		while (!MathHelper.apcn((char)ReadByteOrEnd()) && GetPosition() > 0)
		{
			Seek(-1L, SeekOrigin.Current);
		}
	}

	/// <summary>
	/// Passes over apcn-accepted bytes up to and including the first line break. An LF ends it; a
	/// CR ends it after also taking a following LF. Between breaks, each accepted byte is passed
	/// over with __n7deeb3d3d7e211c81ef18a89 and the next byte is checked. The loop also stops when
	/// CanSeek() is true and that next byte is accepted.
	/// </summary>
	public void Close()
	{
		try
		{
			char c = (char)ReadByteOrEnd();
			if (!CanSeek() || MathHelper.apcn(c))
			{
				while (MathHelper.apcn(c))
				{
					if (c == '\n')
					{
						__n7deeb3d3d7e211c81ef18a89();
						return;
					}
					if (c == '\r')
					{
						__n7deeb3d3d7e211c81ef18a89();
						c = (char)ReadByteOrEnd();
						if (c == '\n')
						{
							__n7deeb3d3d7e211c81ef18a89();
						}
						return;
					}
					__n7deeb3d3d7e211c81ef18a89();
					c = (char)ReadByteOrEnd();
					if (CanSeek() && MathHelper.apcn(c))
					{
						break;
					}
				}
			}
		}
		catch (EndOfStreamException)
		{
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetDuration()
	{
		return 1.7;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IEditState GetReader()
	{
		return editState;
	}

	private void SetEditState(IEditState value)
	{
		editState = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IParser GetWriter()
	{
		return parser;
	}

	/// <summary>
	/// Reads up to text.Length bytes and seeks back by the number actually read, so the position is
	/// unchanged whatever the result. A short read near the end returns false. With ignoreCase,
	/// both sides are OR-ed with 0x20: 'A' (0x41) and 'a' (0x61) both become 0x61. Some
	/// non-letters, such as '@' and '`', also become equal this way.
	/// </summary>
	public bool __n39caab1b2d9a8bdc6530c036(string text, bool ignoreCase = false)
	{
		int length = text.Length;
		if (matchBufferLength < length)
		{
			matchBuffer = new byte[length];
			matchBufferLength = length;
		}
		int read = __n4b8790ddecc443f5098aade0(matchBuffer, 0, length);
		Seek(-read, SeekOrigin.Current);
		if (read < length)
		{
			return false;
		}
		if (ignoreCase)
		{
			for (int i = 0; i < length; i++)
			{
				if ((matchBuffer[i] | 0x20) != (text[i] | 0x20))
				{
					return false;
				}
			}
		}
		else
		{
			for (int j = 0; j < length; j++)
			{
				if (matchBuffer[j] != text[j])
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the index of the first candidate found at the current position, or -1 if none
	/// matches; when several match, array order decides.
	/// </summary>
	private int FindMatch(string[] candidates)
	{
		for (int i = 0; i < candidates.Length; i++)
		{
			if (__n39caab1b2d9a8bdc6530c036(candidates[i]))
			{
				return i;
			}
		}
		return -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long GetPosition2()
	{
		return position;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetPosition(long value)
	{
		position = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDocumentState2 GetState()
	{
		return state;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetState(IDocumentState2 value)
	{
		state = value;
	}
}
