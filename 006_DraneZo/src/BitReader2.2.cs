/*
 * Reads a stream as bits, most significant bit of each byte first, and acts as its own enumerator,
 * so every enumeration shares one position. Reset rewinds the stream and loads the first byte into
 * the buffer; MoveNext then steps through that byte and loads the next one after its eighth bit.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed class BitReader2 : IEnumerable<bool>, IEnumerator<bool> {
    private readonly Stream m_stream;
    private byte m_curByte;
    private long m_curBytePos;
    private readonly long m_streamLength;
    private int m_curBitPos;
    private bool m_curBit;

    public BitReader2(Stream stream) {
        m_stream = stream;
        m_streamLength = stream.Length;
    }

    private bool HasMoreBits() {
        if (m_curBytePos < m_streamLength) return true;
        return m_curBitPos < 8;
    }

    public bool MoveNext() {
        if (!HasMoreBits()) return false;
        // Subtraction binds tighter than the shift, so position 0 takes the top bit: for 0xA0,
        // positions 0 and 1 give true and then false.
        m_curBit = ((int) (m_curByte >> 7 - m_curBitPos) & 1) == 1;
        ++m_curBitPos;
        if (m_curBitPos == 8) {
            m_curBitPos = 0;
            ReadByte();
        }
        return true;
    }

    public bool Current {
        get { return m_curBit; }
    }

    object IEnumerator.Current {
        get { return Current; }
    }

    public void Reset() {
        m_stream.Position = 0;
        ReadByte();
        m_curBit = false;
        m_curBitPos = 0;
    }

    public void Dispose() {
        // foreach disposes its enumerator when it finishes, which here disposes the underlying
        // stream.
        m_stream.Dispose();
    }

    public IEnumerator<bool> GetEnumerator() {
        return this;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    private void ReadByte() {
        m_curByte = (byte) m_stream.ReadByte();
        ++m_curBytePos;
    }
}
