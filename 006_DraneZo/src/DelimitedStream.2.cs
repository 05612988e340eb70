/*
 * Exposes part of a DocumentStream as a read-only byte stream. With a non-empty delimiter,
 * FillBuffer reads lines, turns each into ASCII bytes, and counts the lines that contain the
 * delimiter. The stream ends on the line where that count reaches FixedLength. With an empty
 * delimiter, it yields FixedLength bytes taken from source.GetVersion(). ReadByte is the only path
 * that moves data, and Read and Flush are built on it. Close pushes the characters after the
 * delimiter back to the source's LineReader and resets the read state.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;

#endregion

internal sealed class DelimitedStream : BufferedStreamBase, IFlagProvider
{
    protected DocumentStream source;
    protected int FixedLength;
    protected string Delimiter;
    /// <summary>
    /// The last line read, or null at end of source. Close uses it to work out how many characters
    /// were not consumed.
    /// </summary>
    private string currentLine;
    private byte[] buffer;
    /// <summary>
    /// Counts the lines that contained the delimiter. Close does not reset it.
    /// </summary>
    private int matchCount;
    private int position;
    /// <summary>
    /// Index of the delimiter in currentLine, or -1 when it was not found or no line has been read
    /// yet.
    /// </summary>
    private int delimiterIndex = -1;

    public DelimitedStream(DocumentStream source, int fixedLength, string delimiter) : base(null)
    {
        this.source = source;
        FixedLength = fixedLength;
        // Trailing CR/LF characters are removed from the delimiter, so "END\r\n" is stored as
        // "END".
        Delimiter = TrimLineEnds(delimiter);
    }

    private string TrimLineEnds(string text)
    {
        int last = text.Length - 1;
        for (int i = text.Length - 1; i > -1; i--)
        {
            if (text[i] != '\r' && text[i] != '\n')
            {
                last = i;
                break;
            }
        }

        return text.Substring(0, last + 1);
    }

    public DocumentStream GetSource()
    {
        return source;
    }

    public override void Close()
    {
        int unread = 0;
        // Nothing is pushed back at end of source or in fixed-length mode. Example: line
        // "abc--xyz" with delimiter "--" gives 8 - (3 + 2) = 3 unread characters.
        if (currentLine == null || Delimiter.Length == 0 && FixedLength != 0)
        {
            unread = 0;
        }
        else
        {
            unread = currentLine.Length - (delimiterIndex + Delimiter.Length);
        }

        if (source.LineReader != null)
        {
            source.LineReader.PushBack(unread);
        }

        buffer = null;
        delimiterIndex = -1;
        position = 0;
        matchCount = 0;
    }

    public override int ReadByte()
    {
        if (buffer == null || position == buffer.Length)
        {
            FillBuffer();
            if (currentLine == null)
            {
                return -1;
            }
        }

        // Checked after refilling so the stream can end before any byte of the current buffer is
        // read. For example, a delimiter at index 0 with FixedLength 0 returns -1 at once.
        if (IsEnabled())
        {
            return -1;
        }

        byte value = buffer[position];
        position++;
        return value;
    }

    private void FillBuffer()
    {
        // Once the end condition holds, no further line is read, so extra lines are not taken from
        // the source.
        if (IsEnabled())
        {
            return;
        }

        // Only delimiter mode resets position. In fixed-length mode, position stays at FixedLength
        // after the first fill, which is what makes IsFixedLengthComplete report the end.
        if (Delimiter.Length > 0)
        {
            position = 0;
        }

        if (Delimiter.Length == 0)
        {
            FillFixedLength();
            return;
        }

        string line = source.ReadLine();
        currentLine = line;
        if (line == null)
        {
            return;
        }

        delimiterIndex = line.IndexOf(Delimiter);
        if (delimiterIndex > -1)
        {
            matchCount++;
            // Lines that contain the delimiter before the count is reached are emitted in full by
            // the code below.
            if (IsChunkComplete())
            {
                // A nonzero FixedLength keeps the delimiter in the output, and zero cuts it off.
                // For example, "xxENDyy" becomes "xxEND" or "xx".
                if (FixedLength != 0)
                {
                    line = line.Substring(0, delimiterIndex + Delimiter.Length);
                }
                else
                {
                    line = line.Substring(0, delimiterIndex);
                }

                buffer = Encoding.ASCII.GetBytes(line);
                return;
            }
        }

        buffer = new byte[line.Length];
        Encoding.ASCII.GetBytes(line, 0, line.Length, buffer, 0);
    }

    private void FillFixedLength()
    {
        buffer = new byte[FixedLength];
        for (int i = 0; i < FixedLength; i++)
        {
            buffer[i] = (byte)source.GetVersion();
        }

        currentLine = Encoding.ASCII.GetString(buffer);
    }

    public override void Flush()
    {
        // In Update mode, if the delimiter contains the source's end marker, the remaining bytes
        // are stored on the source instead of being thrown away.
        if (source.GetOpenMode() == OpenMode.Update && Delimiter.Contains(source.GetEndMarker()))
        {
            source.SetPendingDelimiter(Delimiter);
            CaptureRemaining();
            return;
        }

        // Drains the rest of the chunk so Close can push back only what follows the delimiter.
        int value;
        do
        {
            value = ReadByte();
        }
        while (value != -1);

        Close();
    }

    private void CaptureRemaining()
    {
        // The underlying stream position is recorded before reading and again after Close,
        // bracketing the captured bytes.
        source.GetRangeTracker().SetStart(source.GetUnderlyingStream().Position);
        using (MemoryStream data = new MemoryStream())
        {
            int value;
            while ((value = ReadByte()) != -1)
            {
                data.WriteByte((byte)value);
            }

            source.SetPendingData(data.ToArray());
        }

        Close();
        source.GetRangeTracker().SetEnd(source.GetUnderlyingStream().Position);
    }

    public bool HasSourceData()
    {
        return source.IsSatisfied();
    }

    protected bool IsChunkComplete()
    {
        if (delimiterIndex <= -1)
        {
            return false;
        }

        // With FixedLength 0, any line containing the delimiter completes the chunk. With
        // FixedLength 2, the second such line completes it.
        return matchCount >= FixedLength;
    }

    public bool IsEnabled()
    {
        if (Delimiter.Length == 0)
        {
            return IsFixedLengthComplete();
        }

        // This end offset matches the length that FillBuffer cut the final line to, so the stream
        // ends exactly when that buffer is used up.
        int end = delimiterIndex;
        if (FixedLength > 0)
        {
            if (delimiterIndex > -1)
            {
                end = delimiterIndex + Delimiter.Length;
            }
        }

        return IsChunkComplete() && (buffer == null || position == end);
    }

    private bool IsFixedLengthComplete()
    {
        if (FixedLength == 0 && Delimiter.Length == 0)
        {
            return true;
        }

        return position == FixedLength;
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
            throw new Exception(StringTable5.Lookup(-844231550));
        }

        if (offset == -1)
        {
            offset = 0;
        }

        if (count == 0)
        {
            // A zero count returns -1, not 0.
            return -1;
        }

        // The count is clamped to the space after offset. For example, length 10, offset 4 and
        // count 8 read at most 6 bytes.
        if (target.Length < offset + count)
        {
            count = target.Length - offset;
        }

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

    public void Advance(int count)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] data, int offset, int count)
    {
        throw new NotSupportedException();
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    public Stream GetBaseStream()
    {
        throw new NotSupportedException();
    }

    public override long Position
    {
        get { throw new NotSupportedException(); }
        set { throw new NotSupportedException(); }
    }

    public bool HasPendingBytes()
    {
        return false;
    }

    public void SetBufferSize(int size)
    {
        throw new NotSupportedException();
    }

    public void Rewind()
    {
        throw new NotSupportedException();
    }

    public int ReadAhead(int count)
    {
        throw new NotSupportedException();
    }

    public int ReadCount()
    {
        throw new NotSupportedException();
    }

    public void ResetState()
    {
        throw new NotSupportedException();
    }

    public override int GetHashCode()
    {
        // Uses the same three values as Equals, so instances that are equal have equal hashes.
        return source.GetHashCode() + FixedLength + Delimiter.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is DelimitedStream)
        {
            DelimitedStream other = (DelimitedStream)obj;
            // Instances are equal only if they share the same source instance, not merely an equal
            // one.
            if ((object)source == (object)other.source)
            {
                if (FixedLength == other.FixedLength)
                {
                    return Delimiter.Equals(other.Delimiter);
                }
            }

            return false;
        }

        return false;
    }

    public object Clone()
    {
        // The copy gets fresh read state. The delimiter has already been trimmed, so trimming it
        // again in the constructor leaves it the same.
        return new DelimitedStream(source, FixedLength, Delimiter);
    }
}
