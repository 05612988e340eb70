/*
 * Exposes one segment of the source's token stream as a read-only, forward-only byte stream. With
 * a non-empty delimiter, FillBuffer pulls one token at a time from Source.ReadToken into an ASCII
 * buffer and counts the tokens that contain the delimiter. Once that count reaches BlockSize, it
 * cuts the token at the delimiter, so ReadByte then reports end. With an empty delimiter it
 * instead reads exactly BlockSize values from Source.GetLength as a fixed block. Close hands the
 * unread tail of the last token back to the source tokenizer and resets the read state. Flush
 * either drains to that point or captures the segment as the source's signature block.
 */
using System;
using System.IO;
using System.Text;

internal sealed class DelimitedStream : StreamBase, IFlagHolder
{
	/// <summary>
	/// In delimiter mode, the number of delimiter-bearing tokens that finishes the segment: 0 and 1
	/// both end at the first match, but 0 leaves the delimiter out of the bytes. In empty-delimiter
	/// mode, the fixed byte count of the block.
	/// </summary>
	protected int BlockSize;
	protected string Delimiter;
	/// <summary>
	/// Last token read, kept after its bytes are consumed so Close can work out how much of it lies
	/// past the delimiter; null once the source runs out.
	/// </summary>
	private string currentLine;
	private byte[] buffer;
	protected SignableDocumentStream Source = null;
	/// <summary>
	/// Index of the delimiter in currentLine, or -1 when the latest token has none.
	/// </summary>
	private int delimiterIndex = -1;
	/// <summary>
	/// Tokens so far that contained the delimiter; only Close resets it.
	/// </summary>
	private int matchCount = 0;
	private int bufferPosition = 0;

	public DelimitedStream(SignableDocumentStream source, int blockSize, string delimiter) : base(null)
	{
		Source = source;
		BlockSize = blockSize;
		Delimiter = TrimLineEnd(delimiter);
	}

	/// <summary>
	/// Scans back to the last character that is not CR or LF and cuts there, so "abc\r\n" gives
	/// "abc" and an empty string stays empty.
	/// </summary>
	private string TrimLineEnd(string value)
	{
		int num = value.Length - 1;
		int num2 = value.Length - 1;
		while (num2 > -1)
		{
			if (value[num2] != '\r' && value[num2] != '\n')
			{
				num = num2;
				break;
			}
			num2--;
		}
		return value.Substring(0, num + 1);
	}

	public SignableDocumentStream GetSource()
	{
		return Source;
	}

	public override void Close()
	{
		int num = 0;
		// No token, or a fixed block in empty-delimiter mode, leaves nothing to push back.
		if (currentLine == null || (Delimiter.Length == 0 && BlockSize != 0))
		{
			num = 0;
		}
		else
		{
			// Characters of the token after the delimiter: for token "abcEND rest" and delimiter
			// "END", 11 - (3 + 3) = 5 characters, " rest", go back to the tokenizer.
			num = currentLine.Length - (delimiterIndex + Delimiter.Length);
		}
		if (Source.Tokenizer != null)
		{
			Source.Tokenizer.PushBack(num);
		}
		// Clearing the buffer makes the next ReadByte fetch a new token; currentLine is kept.
		buffer = null;
		delimiterIndex = -1;
		bufferPosition = 0;
		matchCount = 0;
	}

	public override int ReadByte()
	{
		// Refill when nothing is buffered or the buffer is used up; a null token means the source
		// is exhausted.
		if (buffer == null || bufferPosition == buffer.Length)
		{
			FillBuffer();
			if (currentLine == null)
			{
				return -1;
			}
		}
		// Checked after every refill as well, so reading stops exactly at the segment end, even
		// partway through a buffered token.
		if (IsEnabled())
		{
			return -1;
		}
		byte result = buffer[bufferPosition];
		bufferPosition++;
		return result;
	}

	private void FillBuffer()
	{
		// Once the segment has ended, no further tokens are taken from the source.
		if (IsEnabled())
		{
			return;
		}
		// Only delimiter mode restarts at the buffer start; fixed-block mode keeps bufferPosition,
		// which IsBlockComplete compares with BlockSize.
		if (Delimiter.Length > 0)
		{
			bufferPosition = 0;
		}
		if (Delimiter.Length == 0)
		{
			FillFixedBlock();
			return;
		}
		string text = currentLine = Source.ReadToken();
		if (text == null)
		{
			return;
		}
		delimiterIndex = text.IndexOf(Delimiter);
		if (delimiterIndex > -1)
		{
			matchCount++;
			// With delimiter "END" and token "abcEND rest": BlockSize 0 buffers "abc" and
			// BlockSize 1 buffers "abcEND". BlockSize 2 needs a second token with the delimiter,
			// so this token passes through whole.
			if (IsSegmentComplete())
			{
				if (BlockSize == 0)
				{
					text = text.Substring(0, delimiterIndex);
				}
				else
				{
					text = text.Substring(0, delimiterIndex + Delimiter.Length);
				}
				buffer = Encoding.ASCII.GetBytes(text);
				return;
			}
		}
		// Tokens without the delimiter, or seen before the count is reached, are passed through in
		// full.
		buffer = new byte[text.Length];
		Encoding.ASCII.GetBytes(text, 0, text.Length, buffer, 0);
	}

	private void FillFixedBlock()
	{
		// Each value from Source.GetLength is truncated to a byte; currentLine mirrors the block
		// so ReadByte sees a non-null token.
		buffer = new byte[BlockSize];
		for (int i = 0; i < BlockSize; i++)
		{
			buffer[i] = (byte)Source.GetLength();
		}
		currentLine = Encoding.ASCII.GetString(buffer);
	}

	public override void Flush()
	{
		// In update mode Item2, a delimiter that contains the source's signature label makes this
		// segment the signature block; otherwise the segment is read and discarded up to its end.
		if (Source.GetUpdateMode() == ProcessState.Item2 && Delimiter.Contains(Source.GetSignatureLabel()))
		{
			Source.SetSignatureLabel(Delimiter);
			CaptureSignatureBlock();
			return;
		}
		int num;
		do
		{
			num = ReadByte();
		}
		while (num != -1);
		// Close runs after draining so the text past the delimiter returns to the tokenizer.
		Close();
	}

	private void CaptureSignatureBlock()
	{
		// The start mark uses the position before any segment byte is read, and the end mark is
		// taken only after Close has pushed back the tail.
		Source.GetOffsetTable().MarkStart(Source.GetStream().Position);
		int num;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			while (true)
			{
				num = ReadByte();
				if (num == -1)
				{
					break;
				}
				memoryStream.WriteByte((byte)num);
			}
			Source.LoadSignatureBlock(memoryStream.ToArray());
		}
		Close();
		Source.GetOffsetTable().MarkEnd(Source.GetStream().Position);
	}

	public bool IsSourceAvailable()
	{
		return Source.IsReady();
	}

	protected bool IsSegmentComplete()
	{
		// The delimiter must be in the current token, and matchCount must have reached BlockSize.
		return delimiterIndex > -1 && matchCount >= BlockSize;
	}

	public bool IsEnabled()
	{
		if (Delimiter.Length == 0)
		{
			return IsBlockComplete();
		}
		// End position in the buffer: at the delimiter for BlockSize 0, just past it otherwise;
		// for "abcEND" these are 3 and 6.
		int num = delimiterIndex;
		if (BlockSize > 0 && delimiterIndex > -1)
		{
			num = delimiterIndex + Delimiter.Length;
		}
		return IsSegmentComplete() && (buffer == null || bufferPosition == num);
	}

	private bool IsBlockComplete()
	{
		// With BlockSize 0 and no delimiter the block is empty, so it is complete at once.
		if (BlockSize == 0 && Delimiter.Length == 0)
		{
			return true;
		}
		return bufferPosition == BlockSize;
	}

	private bool TryMatchSplitDelimiter()
	{
		int num4 = Delimiter.Length;
		int i = 0;
		while (i < num4)
		{
			string target = Delimiter.Substring(0, num4 - i);
			int num2;
			if ((num2 = currentLine.LastIndexOf(target)) > -1)
			{
				Source.SetLimit(num4);
				byte[] array = new byte[num4 - i];
				for (int j = 0; j < array.Length; j++)
				{
					array[j] = (byte)Source.GetLength();
				}
				string @string = Encoding.ASCII.GetString(array);
				if (@string.Equals(Delimiter.Substring(num4 - i, i)))
				{
					bufferPosition += i;
					delimiterIndex += num2;
					return true;
				}
				if (@string.StartsWith("%"))
				{
					SkipComment();
				}
			}
			i++;
		}
		Source.Close2();
		return false;
	}

	private void SkipComment()
	{
		int num = -1;
		while (num != 96 || !TryMatchSplitDelimiter())
		{
			if ((num = Source.GetLength()) == 37)
			{
				break;
			}
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override int Read(byte[] target, int offset, int count)
	{
		if (target == null)
		{
			throw new Exception();
		}
		// An offset of -1 is read as 0, and a count of 0 returns -1. Count is cut to fit target:
		// length 10, offset 4 and count 8 give at most 6 bytes.
		if (offset == -1)
		{
			offset = 0;
		}
		if (count == 0)
		{
			return -1;
		}
		if (target.Length < offset + count)
		{
			count = target.Length - offset;
		}
		// Returns the number of bytes copied, which is fewer than count when the segment ends
		// first.
		for (int i = 0; i < count; i++)
		{
			int value = ReadByte();
			if (value == -1)
			{
				return i;
			}
			target[i + offset] = (byte)value;
		}
		return count;
	}

	public void SetBufferSize(int size)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] source, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override bool CanRead => true;

	public override bool CanSeek => false;

	public override bool CanWrite => false;

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public Stream GetBaseStream()
	{
		throw new NotSupportedException();
	}

	public override long Position
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public bool HasPendingBytes()
	{
		return false;
	}

	public void SetBlockSize(int size)
	{
		throw new NotSupportedException();
	}

	public void BeginTransaction()
	{
		throw new NotSupportedException();
	}

	public int SkipBytes(int count)
	{
		throw new NotSupportedException();
	}

	public int GetVersionNumber()
	{
		throw new NotSupportedException();
	}

	public void ReleaseResources()
	{
		throw new NotSupportedException();
	}

	public override int GetHashCode()
	{
		// Built from the same three values Equals compares, so equal streams hash alike.
		return Source.GetHashCode() + BlockSize + Delimiter.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj is DelimitedStream other)
		{
			if (Source == other.Source && BlockSize == other.BlockSize)
			{
				return Delimiter.Equals(other.Delimiter);
			}
			return false;
		}
		return false;
	}

	public object CreateCopy()
	{
		// The copy shares Source and settings but starts with fresh reading state; the delimiter
		// is already trimmed, so trimming it again changes nothing.
		return new DelimitedStream(Source, BlockSize, Delimiter);
	}
}
