/*
 * Writes values into a wrapped stream in big-endian order, most significant byte first: signed and
 * unsigned integers, four-byte tags, 16.16, 2.14 and 26.6 fixed-point numbers, and a seconds count
 * from 1904. Each write method returns the number of bytes it wrote, so a caller can add the
 * results up to track offsets. The position and length methods read or move the underlying stream
 * directly, which lets a caller come back and overwrite bytes it has already written. Dispose
 * closes the stream only if the constructor was told to. SizeWrapper wraps System.Drawing.Size and
 * compares two values by width and height.
 */
using System;
using System.IO;


//Base steram class. Internal. Unsafe, errors lead to unpredicted stream position. Be careful. 
internal sealed class FontWriter3 : IDisposable
{
    #region Fields

    /// <summary>
    /// Every position, length and write call goes straight to this stream; the writer keeps no
    /// buffer or position of its own.
    /// </summary>
    private Stream baseStream;
    /// <summary>
    /// Pass false when the caller still owns the stream and will close it itself.
    /// </summary>
    private bool needClose = true;
    #endregion
    #region constructor

    public FontWriter3(Stream objStream, bool _needClose)
    {
        this.baseStream = objStream;
        this.needClose = _needClose;
    }

    #endregion

    #region methods
    public Stream GetBaseStream()
    {
        return this.baseStream;
    }
    public long GetPosition()
    {
        return this.baseStream.Position;
    }
    public void SetPosition(long p)
    {
        this.baseStream.Position = p;
    }
    public long GetLength()
    {
        return this.baseStream.Length;
    }

    public bool AtEnd()
    {
        // True once the position reaches or passes the length; for an empty stream the limit is
        // -1, so position 0 already counts as the end.
        return this.GetPosition() > this.GetLength() - 1;
    }

    public void SeekTo(long p)
    {
        this.baseStream.Seek(p, SeekOrigin.Begin);
    }

    public void WriteByte(byte b)
    {
        this.baseStream.WriteByte(b);
    }
    public void WriteUInt8(byte b)
    {
        this.WriteByte(b);
    }
    public void WriteBytes(byte[] arr)
    {
        this.baseStream.Write(arr, 0, arr.Length);
    }
    public void WriteBytes(byte[] arr, int count)
    {
        // Writes only the first count bytes of arr.
        this.baseStream.Write(arr, 0, count);
    }

    public int WriteAscii(string text)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
        this.baseStream.Write(bytes, 0, bytes.Length);
        return bytes.Length;
    }

    public int WriteEncoded(string text, string cod)
    {
        // cod is looked up by name with Encoding.GetEncoding, which throws for unknown names; the
        // returned byte count can differ from text.Length for multibyte encodings.
        byte[] bytes = System.Text.Encoding.GetEncoding(cod).GetBytes(text);
        this.baseStream.Write(bytes, 0, bytes.Length);
        return bytes.Length;
    }
    //Check type_2(int16)
    public int WriteInt16(short n)
    {
        // 0x1234 writes 0x12 then 0x34; -2 writes 0xFF 0xFE.
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 2;
    }
    //Check type_2 (uint16)
    public int WriteUInt16(ushort n)
    {
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 2;
    }
    //Check type_4 (int32)
    public int WriteInt32(int n)
    {
        // 0x01020304 writes 01 02 03 04 in that order.
        this.baseStream.WriteByte((byte)(n >> 24));
        this.baseStream.WriteByte((byte)(n >> 16));
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 4;
    }
    //Check type_4 (uint32)
    public int WriteUInt32(uint n)
    {
        this.baseStream.WriteByte((byte)(n >> 24));
        this.baseStream.WriteByte((byte)(n >> 16));
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 4;
    }

    public int WriteTag(uint n)
    {
        // Uses the same byte order as WriteUInt32, so a tag packed with its first character in the
        // top byte comes out in reading order.
        this.baseStream.WriteByte((byte)(n >> 24));
        this.baseStream.WriteByte((byte)(n >> 16));
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 4;
    }
    //Check type_8 (unit64, int64)
    public int WriteInt64(long n)
    {
        // Eight bytes, most significant first; 1 writes seven zero bytes and then 0x01.
        this.baseStream.WriteByte((byte)(n >> 56));
        this.baseStream.WriteByte((byte)(n >> 48));
        this.baseStream.WriteByte((byte)(n >> 40));
        this.baseStream.WriteByte((byte)(n >> 32));
        this.baseStream.WriteByte((byte)(n >> 24));
        this.baseStream.WriteByte((byte)(n >> 16));
        this.baseStream.WriteByte((byte)(n >> 8));
        this.baseStream.WriteByte((byte)(n));
        return 8;
    }

    /// <summary>
    /// FIXED16 (signed 16-bit integer + 16-bit fraction)
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public int WriteFixed(float n)
    {
        // The integer part is rounded down and the fraction is scaled by 65536; 1.5 writes
        // 0x0001 then 0x8000. Negative values borrow from the integer part, so -1.5 writes
        // 0xFFFE then 0x8000.
        WriteInt16((short)Math.Floor(n));
        WriteUInt16((ushort)((n - Math.Floor(n)) * 0x10000));//as 65 536
        // Returns the four bytes written.
        return 0x4;
    }

    /// <summary>
    /// F2DOT14 (signed 2.14)
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public int WriteF2Dot14(double n)
    {
        // Scales by 16384 and rounds; 1.5 becomes 24576 (0x6000) and -0.5 becomes -8192 (0xE000).
        WriteInt16((short)Math.Round(n * (1 << 14)));
        // Returns 2, the number of bytes written.
        return 2;
    }
    /// <summary>
    /// F26DOT6 (signed 26-bit integer + 6-bit fraction) 
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public int WriteF26Dot6(double n)
    {
        // Scales by 64 and rounds; 2.25 becomes 144. Returns 4, the number of bytes written.
        WriteInt32((int)Math.Round(n * (1 << 6)));
        return 4;
    }
    /// <summary>
    /// Number of seconds since 12:00 midnight, January 1, 1904. 
    /// The value is represented as a signed 64-bit integer.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    internal int WriteLongDateTime(DateTime time)
    {
        var epoch = new DateTime(1904, 1, 1);
        // Times before 1904 give a negative count; the cast to long drops fractional seconds, so
        // 1904-01-02 00:00:00.9 writes 86400.
        var r = time - epoch;
        var result = (long)r.TotalSeconds;
        WriteInt64(result);
        return 8;
    }
    internal int WriteFWord(short u)
    {
        // FWord and UFWord are plain 16-bit signed and unsigned values here, with no scaling.
        return WriteInt16(u);
    }
    internal int WriteUFWord(ushort u)
    {
        return WriteUInt16(u);
    }
    #region IDisposable Members

    void IDisposable.Dispose()
    {
        // When the writer was built with _needClose false, the stream stays open and the caller
        // must close it.
        if (this.needClose)
            this.baseStream.Close();
    }

    #endregion
    #endregion
}

//Size
internal struct SizeWrapper
{
    /// <summary>
    /// Because this is a struct, SetWidth and SetHeight change only the copy they are called on,
    /// not copies already handed out.
    /// </summary>
    private System.Drawing.Size thisSize;
    public SizeWrapper(int width, int height)
    {
        this.thisSize = new System.Drawing.Size(width, height);
    }
    internal SizeWrapper(System.Drawing.Size p)
    {
        this.thisSize = p;
    }
    /// <summary>
    /// Wraps Size.Empty, width 0 and height 0, so IsEmpty is true for it.
    /// </summary>
    readonly public static SizeWrapper EmptySize = new SizeWrapper(System.Drawing.Size.Empty);

    internal System.Drawing.Size GetSize()
    {
        return this.thisSize;
    }

    static public bool operator ==(SizeWrapper a, SizeWrapper b)
    {
        // Compares the fields one by one, so any two wrappers of 3 by 4 are equal.
        return (a.GetSize().Width == b.GetSize().Width && a.GetSize().Height == b.GetSize().Height);
    }

    static public bool operator !=(SizeWrapper a, SizeWrapper b)
    {
        return !(a == b);
    }

    public object Clone()
    {
        // Returns a boxed copy; changing the original afterwards does not affect it.
        return new SizeWrapper(this.thisSize);
    }

    public bool Equals(object obj)
    {
        // Only a boxed SizeWrapper can match; any other object, including a plain Size, gives
        // false.
        return obj is SizeWrapper p &&
               p.GetSize().Width == this.thisSize.Width &&
               p.GetSize().Height == this.thisSize.Height;
    }

    public int GetHeight()
    {
        return this.thisSize.Height;
    }

    public void SetHeight(int value)
    {
        this.thisSize.Height = value;
    }

    public int GetWidth()
    {
        return this.thisSize.Width;
    }

    public void SetWidth(int value)
    {
        this.thisSize.Width = value;
    }

    public int GetHashCode()
    {
        return this.thisSize.GetHashCode();
    }


    public bool IsEmpty()
    {
        return this.thisSize.IsEmpty;
    }

    public string ToString()
    {
        return this.thisSize.ToString();
    }
}
