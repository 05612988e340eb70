/*
 * Reads single bytes with random access over a Stream by keeping part or all of it in a byte
 * buffer. For a seekable stream the buffer is a window of up to 64 KiB that Seek reloads when a
 * position falls outside it. If that first window already holds everything, the stream is closed
 * at once unless the leave-open flag is set. For a non-seekable stream every byte read so far
 * stays in a buffer that starts at 1024 bytes and doubles as needed. Positions are absolute:
 * window start plus index in the buffer.
 */
using System;
using System.IO;

internal class BufferedStreamReader
{
    private const int BUFSIZE = 65536;

    private byte[] m_buffer;
    /// <summary>
    /// Stream offset of m_buffer[0]; GetPosition adds m_curBufPos to it.
    /// </summary>
    private int m_iBase;
    private int m_blockLength;
    /// <summary>
    /// Total length known so far; fixed for seekable streams, grown by each FillBuffer otherwise.
    /// </summary>
    private int m_lengthBridge;
    private int m_curBufPos;
    private Stream m_inStream;
    private bool m_bLeaveOpen;

    public BufferedStreamReader(Stream inStream, bool bNewStream)
    {
        m_inStream = inStream;
        m_bLeaveOpen = bNewStream;

        if (m_inStream.CanSeek)
        {
            m_lengthBridge = (int)m_inStream.Length;
            m_blockLength = Math.Min(m_lengthBridge, BUFSIZE);
            // int.MaxValue makes the window check in Seek fail, so Seek(0) below reads the first
            // block from the stream.
            m_iBase = int.MaxValue;
        }
        else
        {
            m_lengthBridge = m_blockLength = m_iBase = 0;
        }

        // A non-seekable or empty stream starts with 65536 >> 6 = 1024 bytes.
        m_buffer = new byte[m_blockLength > 0 ? m_blockLength : BUFSIZE >> 6];

        if (m_lengthBridge > 0)
            Seek(0);
        else
            m_curBufPos = m_iBase = 0;

        if (m_blockLength == m_lengthBridge && m_inStream.CanSeek)
            CloseStream();
    }

    protected BufferedStreamReader(BufferedStreamReader other)
    {
        m_buffer = other.m_buffer;
        m_iBase = other.m_iBase;
        m_blockLength = other.m_blockLength;
        m_lengthBridge = other.m_lengthBridge;
        m_curBufPos = other.m_curBufPos;
        m_inStream = other.m_inStream;
        // The new reader takes over the stream so only it can close it; the buffer array itself is
        // shared.
        other.m_inStream = null;
        m_bLeaveOpen = other.m_bLeaveOpen;
    }

    protected void CloseStream()
    {
        if (!m_bLeaveOpen && m_inStream != null)
        {
            m_inStream.Close();
            m_inStream = null;
        }
    }

    public virtual int ReadByte()
    {
        if (m_curBufPos < m_blockLength)
            return m_buffer[m_curBufPos++];

        if (GetPosition() < m_lengthBridge)
        {
            Seek(GetPosition());
            return m_buffer[m_curBufPos++];
        }

        if (m_inStream != null && !m_inStream.CanSeek && FillBuffer() > 0)
            return m_buffer[m_curBufPos++];

        // 65536 lies outside the byte range 0-255 and signals end of data; the position does not
        // advance.
        return 65536;
    }

    public int Peek()
    {
        int pos = GetPosition();
        int value = ReadByte();
        Seek(pos);
        return value;
    }

    public string GetString(int start, int end)
    {
        int count = 0;
        char[] chars = new char[end - start];
        int pos = GetPosition();
        Seek(start);
        while (GetPosition() < end)
        {
            // Each byte becomes one char directly, with no text decoding.
            chars[count++] = (char)ReadByte();
        }
        Seek(pos);
        return new string(chars, 0, count);
    }

    public int GetPosition()
    {
        return m_curBufPos + m_iBase;
    }

    public void Seek(int pos)
    {
        // For a non-seekable stream, pulls more data until the target lies inside what has been
        // read or the source runs out.
        if (pos >= m_lengthBridge && m_inStream != null && !m_inStream.CanSeek)
        {
            while (pos >= m_lengthBridge && FillBuffer() > 0)
            {
            }
        }

        // The end position, equal to the length, is allowed; anything past it throws.
        if (pos < 0 || pos > m_lengthBridge)
            throw new LexerException(StringDecoder2.GetString(1580842823) + pos.ToString());

        if (pos >= m_iBase && pos < m_iBase + m_blockLength)
        {
            m_curBufPos = pos - m_iBase;
            return;
        }

        if (m_inStream != null)
        {
            m_inStream.Seek(pos, SeekOrigin.Begin);
            m_blockLength = m_inStream.Read(m_buffer, 0, m_buffer.Length);
            m_iBase = pos;
            m_curBufPos = 0;
            return;
        }

        // With no stream to read from, the cursor is placed at the end of the known data: a fully
        // loaded 100-byte buffer and Seek(100) give position 100.
        m_curBufPos = m_lengthBridge - m_iBase;
    }

    private int FillBuffer()
    {
        int free = m_buffer.Length - m_blockLength;
        if (free == 0)
        {
            // Doubling a full 1024-byte buffer gives 2048, leaving 1024 free bytes for the next
            // read.
            byte[] grown = new byte[m_blockLength * 2];
            Array.Copy(m_buffer, grown, m_blockLength);
            m_buffer = grown;
            free = m_blockLength;
        }

        int read = m_inStream.Read(m_buffer, m_blockLength, free);
        if (read > 0)
        {
            m_lengthBridge = m_blockLength += read;
            return read;
        }

        return 0;
    }
}
