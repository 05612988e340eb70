/*
 * Buffers characters from a TextReader in a circular array and stores each one's line and column
 * in the parallel lines and columns arrays. ReadNextChar advances position and calls FillBuffer,
 * which wraps or grows the buffer by 2048 without overwriting the characters from tokenStart on.
 * Backtrack steps back so that later reads replay buffered characters. GetTokenText, GetLastChars
 * and FillLineInfo work on the span from tokenStart to position, even when that span wraps.
 */
using System;
using System.IO;

internal sealed class CharStream
{
	protected int[] lines;

	protected int[] columns;

	protected int column;

	/// <summary>
	/// Set by '\r'. The line count rises when the next character arrives, and a '\n' that follows
	/// only hands over to pendingNewLine, so CRLF counts as one break.
	/// </summary>
	protected bool pendingCarriageReturn;

	protected bool pendingNewLine;

	protected TextReader reader;

	protected char[] buffer;

	protected int bufferFill;

	public bool atStart = true;

	public int position = -1;

	protected int line = 1;

	private int bufferLength;

	private int available;

	/// <summary>
	/// Holds -1 while ReadCharPreservingToken reads, meaning no characters have to be kept.
	/// </summary>
	private int tokenStart;

	/// <summary>
	/// Counts characters stepped back by Backtrack. ReadNextChar replays them, without re-tracking,
	/// before it reads new input.
	/// </summary>
	protected int pushback;

	protected int tabWidth = 8;

	public CharStream(TextReader textReader, int startLine, int startColumn, int bufferSize)
	{
		reader = textReader;
		line = startLine;
		column = startColumn - 1;
		bufferLength = bufferSize;
		available = bufferSize;
		buffer = new char[bufferSize];
		lines = new int[bufferSize];
		columns = new int[bufferSize];
	}

	protected void SetTabWidth(int tabSize)
	{
		tabWidth = tabSize;
	}

	protected int GetTabWidth(int inputTabSize)
	{
		return tabWidth;
	}

	/// <summary>
	/// Moves the token from tokenStart to index 0 of arrays that are 2048 larger. With wrapAround,
	/// the part at the buffer start is appended after it.
	/// </summary>
	protected void ExpandBuffer(bool wrapAround)
	{
		char[] destinationArray = new char[bufferLength + 2048];
		int[] destinationArray2 = new int[bufferLength + 2048];
		int[] destinationArray3 = new int[bufferLength + 2048];
		try
		{
			if (wrapAround)
			{
				Array.Copy(buffer, tokenStart, destinationArray, 0, bufferLength - tokenStart);
				Array.Copy(buffer, 0, destinationArray, bufferLength - tokenStart, position);
				buffer = destinationArray;
				Array.Copy(lines, tokenStart, destinationArray2, 0, bufferLength - tokenStart);
				Array.Copy(lines, 0, destinationArray2, bufferLength - tokenStart, position);
				lines = destinationArray2;
				Array.Copy(columns, tokenStart, destinationArray3, 0, bufferLength - tokenStart);
				Array.Copy(columns, 0, destinationArray3, bufferLength - tokenStart, position);
				columns = destinationArray3;
				bufferFill = (position = position + (bufferLength - tokenStart));
			}
			else
			{
				Array.Copy(buffer, tokenStart, destinationArray, 0, bufferLength - tokenStart);
				buffer = destinationArray;
				Array.Copy(lines, tokenStart, destinationArray2, 0, bufferLength - tokenStart);
				lines = destinationArray2;
				Array.Copy(columns, tokenStart, destinationArray3, 0, bufferLength - tokenStart);
				columns = destinationArray3;
				bufferFill = (position = position - tokenStart);
			}
		}
		catch (Exception ex)
		{
			throw new Exception(ex.ToString());
		}
		bufferLength += 2048;
		available = bufferLength;
		tokenStart = 0;
	}

	protected void FillBuffer()
	{
		// At the buffer end, it wraps when more than 2048 slots precede tokenStart or no token is
		// kept, and grows otherwise. Mid-buffer, it fills to the end if the token lies behind,
		// grows when the gap before tokenStart is under 2048, and otherwise fills up to
		// tokenStart.
		if (bufferFill == available)
		{
			if (available == bufferLength)
			{
				if (tokenStart > 2048)
				{
					position = (bufferFill = 0);
					available = tokenStart;
				}
				else if (tokenStart < 0)
				{
					position = (bufferFill = 0);
				}
				else
				{
					ExpandBuffer(wrapAround: false);
				}
			}
			else if (available > tokenStart)
			{
				available = bufferLength;
			}
			else if (tokenStart - available < 2048)
			{
				ExpandBuffer(wrapAround: true);
			}
			else
			{
				available = tokenStart;
			}
		}
		try
		{
			int num;
			// A result of zero or fewer characters means end of input, so the reader is closed and
			// IOException is raised.
			if ((num = reader.Read(buffer, bufferFill, available - bufferFill)) <= 0)
			{
				reader.Close();
				throw new IOException();
			}
			bufferFill += num;
		}
		catch (IOException exception)
		{
			// Undoes ReadNextChar's advance. Backtrack(0) only wraps a -1 position to the buffer
			// end.
			position--;
			Backtrack(0);
			if (tokenStart == -1)
			{
				tokenStart = position;
			}
			throw exception;
		}
	}

	public char ReadCharPreservingToken()
	{
		// The character just read becomes the start of the new token.
		tokenStart = -1;
		char result = ReadNextChar();
		tokenStart = position;
		return result;
	}

	protected void TrackPosition(char curChar)
	{
		column++;
		if (pendingNewLine)
		{
			pendingNewLine = false;
			line += (column = 1);
		}
		else if (pendingCarriageReturn)
		{
			pendingCarriageReturn = false;
			if (curChar == '\n')
			{
				pendingNewLine = true;
			}
			else
			{
				line += (column = 1);
			}
		}
		switch (curChar)
		{
		case '\r':
			pendingCarriageReturn = true;
			break;
		case '\n':
			pendingNewLine = true;
			break;
		case '\t':
			// With tabWidth 8, a tab reaching column 4 is first backed to 3, then 3 + (8 - 3) puts
			// it at column 8.
			column--;
			column += tabWidth - column % tabWidth;
			break;
		}
		lines[position] = line;
		columns[position] = column;
	}

	public char ReadNextChar()
	{
		if (pushback > 0)
		{
			pushback--;
			if (++position == bufferLength)
			{
				position = 0;
			}
			return buffer[position];
		}
		if (++position >= bufferFill)
		{
			FillBuffer();
		}
		char curChar = buffer[position];
		TrackPosition(curChar);
		return curChar;
	}

	public int CurrentColumn()
	{
		return columns[position];
	}

	public int CurrentLine()
	{
		return lines[position];
	}

	public int GetPositionColumn()
	{
		return columns[position];
	}

	public int GetPositionLine()
	{
		return lines[position];
	}

	public int TokenStartColumn()
	{
		return columns[tokenStart];
	}

	public int TokenStartLine()
	{
		return lines[tokenStart];
	}

	public void Backtrack(int i)
	{
		pushback += i;
		if ((position -= i) < 0)
		{
			position += bufferLength;
		}
	}

	public string GetTokenText()
	{
		if (position >= tokenStart)
		{
			return new string(buffer, tokenStart, position - tokenStart + 1);
		}
		// Handles a wrapped token: with bufferLength 10, tokenStart 8 and position 1, it joins
		// indices 8-9 and 0-1.
		return new string(buffer, tokenStart, bufferLength - tokenStart) + new string(buffer, 0, position + 1);
	}

	public char[] GetLastChars(int len)
	{
		char[] array = new char[len];
		if (position + 1 >= len)
		{
			Array.Copy(buffer, position - len + 1, array, 0, len);
			return array;
		}
		Array.Copy(buffer, bufferLength - (len - position - 1), array, 0, len - position - 1);
		Array.Copy(buffer, 0, array, len - position - 1, position + 1);
		return array;
	}

	public void Release()
	{
		buffer = null;
		lines = null;
		columns = null;
	}

	/// <summary>
	/// Renumbers the token span, pushed-back characters included, so it starts at line inIndex and
	/// column inCol. The first original line keeps its column spacing, and each later line takes
	/// the next number with its columns unchanged. Afterwards line and column are set from the last
	/// entry touched.
	/// </summary>
	public void FillLineInfo(int inIndex, int inCol)
	{
		int start = tokenStart;
		int len = ((position < tokenStart) ? (bufferLength - tokenStart + position + 1 + pushback) : (position - tokenStart + pushback + 1));
		int i = 0;
		int j = 0;
		int k = 0;
		int nextColumnDiff = 0;
		int columnDiff = 0;
		while (i < len && lines[j = start % bufferLength] == lines[k = (start + 1) % bufferLength])
		{
			start++;
			lines[j] = inIndex;
			nextColumnDiff = columnDiff + columns[k] - columns[j];
			columns[j] = inCol + columnDiff;
			columnDiff = nextColumnDiff;
			i++;
		}
		if (i < len)
		{
			lines[j] = inIndex++;
			columns[j] = inCol + columnDiff;
			start++;
			while (i++ < len)
			{
				if (lines[j = start % bufferLength] != lines[(start + 1) % bufferLength])
				{
					lines[j] = inIndex++;
				}
				else
				{
					lines[j] = inIndex;
				}
				start++;
			}
		}
		line = lines[j];
		column = columns[j];
	}
}
