/*
 * Reads lines from a buffered byte stream, mapping each byte straight to the char of the same
 * value, and keeps each line's terminator (CRLF, lone CR or LF) on the returned string. Bytes are
 * pulled up to 8192 at a time into one char buffer. Rewind moves the stream back to just before
 * the unread buffered bytes, and Dispose only resets state.
 */
using System;
using System.Text;

internal sealed class BufferedLineReader : IDisposable
{
	private BufferedStreamBase stream;

	protected char[] buffer;

	protected int bufferLength;

	protected int position;

	protected long startPosition;

	public BufferedLineReader(BufferedStreamBase stream)
	{
		buffer = new char[8192];
		this.stream = stream;
		startPosition = stream.Position;
	}

	private void FillBuffer()
	{
		int count = 0;
		int value = -1;
		while (count < 8192 && (value = stream.ReadByte()) != -1)
		{
			buffer[count] = (char)value;
			count++;
		}
		position = 0;
		bufferLength = count;
	}

	public string ReadLine()
	{
		// A refill also happens while the stream still sits where the reader was created, which
		// forces the first read to load data.
		if (position == bufferLength || startPosition == stream.Position)
		{
			FillBuffer();
		}
		if (bufferLength == 0)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i = position;
		while (i < bufferLength)
		{
			stringBuilder.Append(buffer[i]);
			char next = i + 1 < bufferLength ? buffer[i + 1] : '\0';
			if (buffer[i] == '\r' && next == '\n')
			{
				i++;
				stringBuilder.Append(buffer[i]);
				position = i + 1;
				break;
			}
			if ((buffer[i] == '\r' && next != '\n') || buffer[i] == '\n')
			{
				position = i + 1;
				break;
			}
			i++;
		}
		// A line that runs past the buffered data comes back in pieces, one per call.
		if (i == bufferLength)
		{
			position = bufferLength;
		}
		return stringBuilder.ToString();
	}

	public void Reset()
	{
		ClearBuffer();
		position = 0;
		bufferLength = 0;
		startPosition = 0L;
	}

	protected internal void Rewind(int count)
	{
		long currentPosition = stream.Position;
		// Example: 8192 bytes buffered, position 100, count 5: the stream moves back 8092 + 5 =
		// 8097 bytes.
		stream.Position = currentPosition - (bufferLength - position + count);
	}

	public void Dispose()
	{
		Reset();
	}

	private void ClearBuffer()
	{
		Array.Clear(buffer, 0, buffer.Length);
	}
}
