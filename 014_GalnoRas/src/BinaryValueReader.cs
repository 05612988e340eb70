/*
 * Reads primitive values, length-prefixed strings and characters from a ByteStream, decoding text
 * with one Decoder that keeps its state across calls. Fixed-size values are first gathered into
 * _buffer by FillBuffer and then assembled by shifting bytes, and each method uses its own byte
 * order, which is not always plain little- or big-endian. Float, double and decimal reads reorder
 * the bytes into a scratch array before handing them to a reused MemoryStream/BinaryReader pair or
 * to DecimalFromBytes. Text reads share the 128-byte _charBytes area and _charBuffer, both
 * allocated on first use. After Close, _stream is null and every method that calls EnsureOpen
 * throws.
 */
using System;
using System.IO;
using System.Text;

internal sealed class BinaryValueReader : IDisposable
{
    /// <summary>
    /// Set to null by Dispose, which is the condition EnsureOpen checks.
    /// </summary>
    private ByteStream _stream;
    /// <summary>
    /// Receives fixed-size values from FillBuffer, so its length (at least 16) caps numBytes;
    /// ReadDecimal's 16-byte read depends on that floor.
    /// </summary>
    private byte[] _buffer;
    /// <summary>
    /// A Decoder carries incomplete byte sequences between GetChars calls, so a multi-byte
    /// character split across two chunks still decodes once its remaining bytes arrive.
    /// </summary>
    private Decoder _decoder;
    private byte[] _charBytes;
    private char[] _singleChar;
    private char[] _charBuffer;
    /// <summary>
    /// Upper bound on the characters 128 bytes can decode to, used to size _charBuffer so that one
    /// chunk's output always fits.
    /// </summary>
    private int _maxCharsSize;
    /// <summary>
    /// Set only for UnicodeEncoding; the public constructor passes UTF8Encoding, so on that path it
    /// is false and readers request one byte per character.
    /// </summary>
    private bool _is2BytesPerChar;
    /// <summary>
    /// Enables the direct-from-buffer paths in InternalReadChars and ReadInt32.
    /// </summary>
    private bool _isMemoryStream;
    private byte[] _scratchBytes;
    private MemoryStream _scratchStream;
    private BinaryReader _scratchReader;

    public BinaryValueReader(ByteStream input) : this(input, new UTF8Encoding())
    {
    }

    private BinaryValueReader(ByteStream input, Encoding encoding)
    {
        if (input == null)
        {
            throw new ArgumentNullException();
        }
        if (encoding == null)
        {
            throw new ArgumentNullException();
        }
        if (!input.IsReadable())
        {
            throw new ArgumentException();
        }
        _stream = input;
        _decoder = encoding.GetDecoder();
        _maxCharsSize = encoding.GetMaxCharCount(128);
        // The floor of 16 keeps _buffer large enough for ReadDecimal even when an encoding needs
        // few bytes per character.
        int num = encoding.GetMaxByteCount(1);
        if (num < 16)
        {
            num = 16;
        }
        _buffer = new byte[num];
        _charBuffer = null;
        _charBytes = null;
        _is2BytesPerChar = encoding is UnicodeEncoding;
        _isMemoryStream = _stream is MemoryBackedStream;
    }

    public ByteStream GetBaseStream()
    {
        return _stream;
    }

    public void Close()
    {
        Dispose(true);
    }

    /// <summary>
    /// The stream is closed only when disposing is true, but all buffers and the decoder are
    /// cleared either way. Nulling _stream before closing means a second Close finds null and
    /// closes nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            ByteStream stream = _stream;
            _stream = null;
            if (stream != null)
            {
                stream.Close();
            }
        }
        _stream = null;
        _buffer = null;
        _decoder = null;
        _charBytes = null;
        _singleChar = null;
        _charBuffer = null;
    }

    void IDisposable.Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Reads one character and then moves the stream back by the difference between the saved and
    /// current positions, so the next read sees the same bytes. When CanRead is false it returns -1
    /// without reading.
    /// </summary>
    public int Peek()
    {
        EnsureOpen();
        if (!_stream.CanRead())
        {
            return -1;
        }
        long position = _stream.GetPosition();
        int num = ReadRawChar();
        _stream.Seek2(position - _stream.GetPosition(), 1);
        return num;
    }

    public int ReadRawChar()
    {
        EnsureOpen();
        return InternalReadOneChar();
    }

    public bool ReadBoolean()
    {
        FillBuffer(1);
        // Any nonzero byte is read as true.
        return _buffer[0] != 0;
    }

    /// <summary>
    /// Reads straight from the stream instead of through _buffer and throws at end of data instead
    /// of returning -1.
    /// </summary>
    public byte ReadByte()
    {
        EnsureOpen();
        int num = _stream.ReadByte();
        if (num == -1)
        {
            throw new Exception();
        }
        return (byte)num;
    }

    public sbyte ReadSByte()
    {
        FillBuffer(1);
        return (sbyte)_buffer[0];
    }

    public char ReadChar()
    {
        int num = ReadRawChar();
        if (num == -1)
        {
            throw new Exception();
        }
        return (char)num;
    }

    /// <summary>
    /// The sign is the top bit of flags and the scale is bits 16 to 23; flags 0x80020000 gives a
    /// negative value with scale 2.
    /// </summary>
    private static decimal CreateDecimal(int lo, int mid, int hi, int flags)
    {
        bool isNegative = (flags & int.MinValue) != 0;
        byte scale = (byte)(flags >> 16);
        return new decimal(lo, mid, hi, isNegative, scale);
    }

    /// <summary>
    /// Each 32-bit part is assembled little-endian from four consecutive bytes: lo from bytes 0 to
    /// 3, mid from 4 to 7, hi from 8 to 11 and flags from 12 to 15. For example, bytes 0x39 0x30 0
    /// 0 give lo = 12345.
    /// </summary>
    internal static decimal DecimalFromBytes(byte[] bytes)
    {
        int lo = bytes[0] | (bytes[1] << 8) | (bytes[2] << 16) | (bytes[3] << 24);
        int mid = bytes[4] | (bytes[5] << 8) | (bytes[6] << 16) | (bytes[7] << 24);
        int hi = bytes[8] | (bytes[9] << 8) | (bytes[10] << 16) | (bytes[11] << 24);
        int flags = bytes[12] | (bytes[13] << 8) | (bytes[14] << 16) | (bytes[15] << 24);
        return CreateDecimal(lo, mid, hi, flags);
    }

    /// <summary>
    /// The 7-bit-encoded prefix counts bytes, not characters. Bytes are read in chunks of at most
    /// 128, and each chunk is decoded and appended; a length of 300 reads 128, 128 and then 44
    /// bytes. A Read that returns fewer bytes simply leads to another pass, and a Read that returns
    /// zero before the length is reached throws.
    /// </summary>
    public string ReadString()
    {
        int length;
        int totalRead = 0;
        EnsureOpen();
        length = Read7BitEncodedInt();
        if (length < 0)
        {
            throw new IOException();
        }
        if (length == 0)
        {
            return string.Empty;
        }
        if (_charBytes == null)
        {
            _charBytes = new byte[128];
        }
        if (_charBuffer == null)
        {
            _charBuffer = new char[_maxCharsSize];
        }
        StringBuilder stringBuilder = null;
        do
        {
            int toRead = ((length - totalRead) > 128) ? 128 : (length - totalRead);
            int bytesRead = _stream.Read(_charBytes, 0, toRead);
            if (bytesRead == 0)
            {
                throw new Exception();
            }
            int charsRead = _decoder.GetChars(_charBytes, 0, bytesRead, _charBuffer, 0);
            // Only when the very first Read delivers the whole string can the result be built
            // straight from _charBuffer without a StringBuilder.
            if (totalRead == 0 && bytesRead == length)
            {
                return new string(_charBuffer, 0, charsRead);
            }
            if (stringBuilder == null)
            {
                stringBuilder = new StringBuilder(length);
            }
            stringBuilder.Append(_charBuffer, 0, charsRead);
            totalRead += bytesRead;
        }
        while (totalRead < length);
        return stringBuilder.ToString();
    }

    public int ReadCharsInto(char[] buffer, int index, int count)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1061112371), ResourceStrings.GetString(1061112356));
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (buffer.Length - index < count)
        {
            throw new ArgumentException();
        }
        EnsureOpen();
        return InternalReadChars(buffer, index, count);
    }

    /// <summary>
    /// Each pass requests one byte per character still wanted, or two when _is2BytesPerChar is set,
    /// capped at 128. The decoder may return fewer characters than bytes, for example when a
    /// multi-byte sequence is still incomplete, so the loop continues until count characters are
    /// produced. At end of data it returns how many were read.
    /// </summary>
    private int InternalReadChars(char[] buffer, int index, int count)
    {
        int charsRead = 0;
        int numBytes = 0;
        int remaining = count;
        if (_charBytes == null)
        {
            _charBytes = new byte[128];
        }
        for (; remaining > 0; remaining -= charsRead)
        {
            numBytes = remaining;
            if (_is2BytesPerChar)
            {
                numBytes <<= 1;
            }
            if (numBytes > 128)
            {
                numBytes = 128;
            }
            // Skip advances the stream past numBytes, and the bytes are decoded in place from the
            // stream's buffer starting at the position saved before the skip, which avoids copying
            // them into _charBytes.
            if (_isMemoryStream)
            {
                MemoryBackedStream memoryStream = (MemoryBackedStream)_stream;
                int position = memoryStream.GetInternalPosition();
                numBytes = memoryStream.Skip(numBytes);
                if (numBytes == 0)
                {
                    return count - remaining;
                }
                charsRead = _decoder.GetChars(memoryStream.GetBuffer(), position, numBytes, buffer, index);
            }
            else
            {
                numBytes = _stream.Read(_charBytes, 0, numBytes);
                if (numBytes == 0)
                {
                    return count - remaining;
                }
                charsRead = _decoder.GetChars(_charBytes, 0, numBytes, buffer, index);
            }
            index += charsRead;
        }
        return count;
    }

    /// <summary>
    /// Feeds the decoder one byte at a time, or two for UTF-16, until it emits a character, so a
    /// three-byte UTF-8 character takes three passes. If decoding throws, the stream is moved back
    /// to the position saved at entry and the exception is rethrown.
    /// </summary>
    private int InternalReadOneChar()
    {
        int charsRead = 0;
        int numBytes = 0;
        long position = 0L;
        if (_stream.CanRead())
        {
            position = _stream.GetPosition();
        }
        if (_charBytes == null)
        {
            _charBytes = new byte[128];
        }
        if (_singleChar == null)
        {
            _singleChar = new char[1];
        }
        while (charsRead == 0)
        {
            numBytes = (_is2BytesPerChar ? 2 : 1);
            int value = _stream.ReadByte();
            _charBytes[0] = (byte)value;
            if (value == -1)
            {
                numBytes = 0;
            }
            // If the second byte of a UTF-16 pair is missing, the lone first byte is still passed
            // to the decoder.
            if (numBytes == 2)
            {
                value = _stream.ReadByte();
                _charBytes[1] = (byte)value;
                if (value == -1)
                {
                    numBytes = 1;
                }
            }
            if (numBytes == 0)
            {
                return -1;
            }
            try
            {
                charsRead = _decoder.GetChars(_charBytes, 0, numBytes, _singleChar, 0);
            }
            catch
            {
                if (_stream.CanRead())
                {
                    _stream.Seek2(position - _stream.GetPosition(), 1);
                }
                throw;
            }
        }
        return _singleChar[0];
    }

    /// <summary>
    /// When fewer than count characters are available, the result is trimmed to the number actually
    /// read; BlockCopy counts bytes, so it copies 2 per char.
    /// </summary>
    public char[] ReadCharArray(int count)
    {
        EnsureOpen();
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        char[] array = new char[count];
        int num = InternalReadChars(array, 0, count);
        if (num != count)
        {
            char[] array2 = new char[num];
            Buffer.BlockCopy(array, 0, array2, 0, 2 * num);
            array = array2;
        }
        return array;
    }

    /// <summary>
    /// Makes a single Read call, which can return fewer than count bytes.
    /// </summary>
    public int ReadBytesInto(byte[] buffer, int index, int count)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (buffer.Length - index < count)
        {
            throw new ArgumentException();
        }
        EnsureOpen();
        return _stream.Read(buffer, index, count);
    }

    private void EnsureOpen()
    {
        if (_stream == null)
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Keeps reading until count bytes arrive or the stream ends, and returns a shorter array in
    /// the second case; asking for 10 bytes with 6 left yields a 6-byte array.
    /// </summary>
    public byte[] ReadBytes(int count)
    {
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        EnsureOpen();
        byte[] array = new byte[count];
        int num = 0;
        do
        {
            // count shrinks as bytes arrive, so each request equals the space still free after
            // num.
            int num2 = _stream.Read(array, num, count);
            if (num2 == 0)
            {
                break;
            }
            num += num2;
            count -= num2;
        }
        while (count > 0);
        if (num != array.Length)
        {
            byte[] array2 = new byte[num];
            Buffer.BlockCopy(array, 0, array2, 0, num);
            array = array2;
        }
        return array;
    }

    /// <summary>
    /// A single byte goes through ReadByte; larger sizes loop because Read may return only part of
    /// the request, and end of data before numBytes bytes throws.
    /// </summary>
    private void FillBuffer(int numBytes)
    {
        EnsureOpen();
        int offset = 0;
        int num = 0;
        if (numBytes == 1)
        {
            num = _stream.ReadByte();
            if (num == -1)
            {
                throw new Exception();
            }
            _buffer[0] = (byte)num;
            return;
        }
        do
        {
            num = _stream.Read(_buffer, offset, numBytes - offset);
            if (num == 0)
            {
                throw new Exception();
            }
            offset += num;
        }
        while (offset < numBytes);
    }

    /// <summary>
    /// Each byte contributes its low 7 bits, least significant group first, and a set high bit
    /// means another byte follows. The bytes 0xAC 0x02 give 0x2C | (2 &lt;&lt; 7) = 300. The check
    /// at shift 35 limits the value to five bytes; bits above 31 are dropped, so the result can be
    /// negative, which ReadString rejects.
    /// </summary>
    internal int Read7BitEncodedInt()
    {
        int num = 0;
        int shift = 0;
        byte b;
        do
        {
            if (shift == 35)
            {
                throw new FormatException();
            }
            b = ReadByte();
            num |= (b & 0x7F) << shift;
            shift += 7;
        }
        while ((b & 0x80) != 0);
        return num;
    }

    public int ReadInt32()
    {
        if (_isMemoryStream)
        {
            return ((MemoryBackedStream)_stream).ReadInt32();
        }
        FillBuffer(4);
        // Byte significance runs 0, 2, 1, 3 from low to high: bytes 01 02 03 04 give 0x04020301.
        return _buffer[0] | (_buffer[3] << 24) | (_buffer[1] << 16) | (_buffer[2] << 8);
    }

    public uint ReadUInt32()
    {
        FillBuffer(4);
        // Byte 1 is lowest, then bytes 0, 3 and 2: bytes 01 02 03 04 give 0x03040102.
        return (uint)((_buffer[3] << 16) | _buffer[1] | (_buffer[0] << 8) | (_buffer[2] << 24));
    }

    public long ReadInt64()
    {
        FillBuffer(8);
        byte[] array = _buffer;
        // Low word from bytes 0, 7, 1, 2 and high word from bytes 4, 3, 6, 5, each listed from
        // least to most significant. The (uint) cast stops the low word sign-extending when byte 2
        // is 0x80 or above.
        return (long)(uint)((array[7] << 8) | (array[2] << 24) | array[0] | (array[1] << 16)) | (long)((array[5] << 24) | (array[6] << 16) | array[4] | (array[3] << 8)) << 32;
    }

    public ulong ReadUInt64()
    {
        FillBuffer(8);
        byte[] array = _buffer;
        // Low word from bytes 6, 4, 2, 5 and high word from bytes 0, 3, 1, 7, listed from least to
        // most significant.
        return (ulong)(uint)((array[2] << 16) | (array[5] << 24) | (array[4] << 8) | array[6]) | ((ulong)((array[1] << 16) | array[0] | (array[7] << 24) | (array[3] << 8)) << 32);
    }

    public short ReadInt16()
    {
        FillBuffer(2);
        byte[] array = _buffer;
        // Big-endian: bytes 0x01 0x02 give 258.
        return (short)((array[0] << 8) | array[1]);
    }

    public ushort ReadUInt16()
    {
        FillBuffer(2);
        byte[] array = _buffer;
        return (ushort)(array[1] | (array[0] << 8));
    }

    /// <summary>
    /// Created on first use with 16 bytes, enough for the decimal layout, and shared by the float,
    /// double and decimal readers.
    /// </summary>
    private byte[] GetScratchBuffer()
    {
        byte[] array = _scratchBytes;
        if (array == null)
        {
            _scratchBytes = array = new byte[16];
        }
        return array;
    }

    public float ReadSingle2()
    {
        FillBuffer(4);
        byte[] array = _buffer;
        byte[] array2 = GetScratchBuffer();
        // Scratch bytes 0 to 3 take buffer bytes 3, 1, 2, 0, which BinaryReader then reads as a
        // little-endian float.
        array2[1] = array[1];
        array2[3] = array[0];
        array2[2] = array[2];
        array2[0] = array[3];
        return GetScratchReader(array2).ReadSingle();
    }

    public double ReadDouble2()
    {
        FillBuffer(8);
        byte[] array = _buffer;
        byte[] array2 = GetScratchBuffer();
        // Scratch bytes 0 to 7 take buffer bytes 2, 5, 4, 3, 6, 1, 7, 0 before BinaryReader reads
        // them as a little-endian double.
        array2[5] = array[1];
        array2[2] = array[4];
        array2[0] = array[2];
        array2[3] = array[3];
        array2[7] = array[0];
        array2[4] = array[6];
        array2[1] = array[5];
        array2[6] = array[7];
        return GetScratchReader(array2).ReadDouble();
    }

    public decimal ReadDecimal()
    {
        FillBuffer(16);
        byte[] array = _buffer;
        byte[] array2 = GetScratchBuffer();
        // The sixteen bytes are permuted into the lo, mid, hi, flags layout that DecimalFromBytes
        // expects.
        array2[14] = array[11];
        array2[5] = array[12];
        array2[7] = array[9];
        array2[6] = array[1];
        array2[10] = array[8];
        array2[11] = array[10];
        array2[8] = array[3];
        array2[0] = array[14];
        array2[4] = array[15];
        array2[3] = array[13];
        array2[1] = array[2];
        array2[2] = array[6];
        array2[15] = array[7];
        array2[9] = array[4];
        array2[12] = array[0];
        array2[13] = array[5];
        return DecimalFromBytes(array2);
    }

    /// <summary>
    /// Reuses one MemoryStream: every call writes the whole 16-byte scratch array from position 0,
    /// overwriting the previous contents, and rewinds so the reader starts at the first of them.
    /// Float and double reads use only the first 4 or 8 bytes.
    /// </summary>
    private BinaryReader GetScratchReader(byte[] bytes)
    {
        MemoryStream memoryStream = _scratchStream;
        BinaryReader binaryReader = _scratchReader;
        if (memoryStream == null)
        {
            _scratchStream = memoryStream = new MemoryStream(8);
            _scratchReader = binaryReader = new BinaryReader(memoryStream);
        }
        else
        {
            binaryReader.BaseStream.Position = 0L;
        }
        memoryStream.Write(bytes, 0, bytes.Length);
        memoryStream.Position = 0L;
        return binaryReader;
    }
}
