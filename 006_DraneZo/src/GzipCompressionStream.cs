/*
 * Wraps a DeflateEngine in gzip mode as a forward-only Stream. When writing, the first Write emits
 * a gzip header built from the file name, comment and modification time, and every Write then
 * passes data to the engine. When reading, the engine parses the header, and the first Read copies
 * its name and comment into this object. Close and Dispose both go through ReleaseResources, which
 * closes the engine once and records its compressed length. Static helpers compress and decompress
 * whole byte arrays and UTF-8 strings in memory.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// <para>Provides the standard stream for GZip format</para>
/// </summary>
internal sealed partial class GzipCompressionStream : System.IO.Stream, System.IDisposable
{
    internal DeflateEngine Codec;
    private bool disposed = false;
    /// <summary>
    /// Set by the first Read, so the header values from the engine are copied only once.
    /// </summary>
    private bool headerRead = false;
    private string fileName;
    private string comment;
    /// <summary>
    /// Filled only when resources are released, so it reads zero while the stream is still open.
    /// </summary>
    private int compressedLength;
    /// <summary>
    /// Takes effect only if set before the first Write, because that call writes the header's
    /// mtime.
    /// </summary>
    public System.DateTime ModificationTime = System.DateTime.MinValue;
    internal static System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
    internal static System.Text.Encoding HeaderEncoding = System.Text.Encoding.GetEncoding(StringDecoder2.GetString(1580485676));
    /// <summary>
    /// Byte count from WriteHeader, which Position adds in write mode because the header bypasses
    /// the engine's counters.
    /// </summary>
    int headerLength;

    /// <summary>
    /// Instantiate the GZip stream
    /// </summary>
    /// <param name="stream">The GZip file stream</param>
    /// <param name="mode">The compression mode used for this stream.</param>
    /// <param name="level">The compression level</param>
    /// <param name="leaveOpen">Indicates whether stream should be closed when the GZipStream is closed.</param>
    public GzipCompressionStream(System.IO.Stream stream, CompressionMode3 mode, CompressionLevel level, bool leaveOpen)
    {
        // The engine owns the underlying stream and receives leaveOpen, so it decides whether that
        // stream is closed.
        Codec = new DeflateEngine(stream, mode, level, StreamFormat.GZip, leaveOpen);
    }

    /// <summary>
    /// Include a comment in the tagged-part of the file.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    public void SetComment(string value)
    {
        // Like the other setters, this throws once the stream is disposed, because the value could
        // no longer reach a header.
        if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        this.comment = value;
    }

    /// <summary>
    /// Specify the filename in the file.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This should be considered as advisory only, complying
    /// with the GZip specification.
    /// </para>
    /// </remarks>
    public string GetFileName()
    {
        return this.fileName;
    }

    public void SetFileName(string value)
    {
        if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        this.fileName = value;
        if (this.fileName == null) return;
        // When the name contains the first marker, forward slashes become backslashes before the
        // two checks below, so those checks see the converted form.
        if (this.fileName.IndexOf(StringDecoder2.GetString(1580711127)) != -1)
        {
            this.fileName = this.fileName.Replace('/', '\\');
        }
        // A name ending in the marker is rejected, and one that only contains it is cut down to
        // its last path part by Path.GetFileName. Read also passes the engine's stored name
        // through this setter, so a header name of the rejected form makes the first Read throw
        // InvalidOperationException.
        if (this.fileName.EndsWith(StringDecoder2.GetString(1580711810)))
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580253765));
        }
        if (this.fileName.IndexOf(StringDecoder2.GetString(1580711810)) != -1)
        {
            this.fileName = System.IO.Path.GetFileName(this.fileName);
        }
    }

    public int GetCompressedLength()
    {
        return this.compressedLength;
    }

    public StreamInfo GetBlockInfo()
    {
        return this.Codec.BlockInfo;
    }

    public void SetBlockInfo(StreamInfo value)
    {
        if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        this.Codec.BlockInfo = value;
    }

    /// <summary>
    /// Get or set the size of the intermediate buffer.
    /// </summary>
    public int GetDictionarySize()
    {
        return this.Codec.DictionarySize;
    }

    public void SetDictionarySize(int value)
    {
        if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        // The size can change only before the engine has allocated its working buffer, and it must
        // be at least 128.
        if (this.Codec.WorkingBuffer != null)
            throw new CompressionException2(StringDecoder2.GetString(1580254170));
        if (value < 128)
            throw new CompressionException2(System.String.Format(StringDecoder2.GetString(1580254093), value));
        this.Codec.DictionarySize = value;
    }

    public long GetStreamEnd()
    {
        return this.Codec.Processor.TotalBytesIn;
    }

    public long GetStreamStart()
    {
        return (this.Codec.Processor.TotalBytesOut);
    }

#region System.IO.Stream methods

    public override void Close()
    {
        this.ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        if (!this.disposed)
        {
            if (disposing && (this.Codec != null))
            {
                this.Codec.Close();
                // The length is read after Close, so it covers everything the engine emitted while
                // finishing.
                this.compressedLength = this.Codec.GetCompressedLength();
            }
            // The flag is set even when disposing is false, so every later call throws
            // ObjectDisposedException and the engine is never closed twice through this object.
            this.disposed = true;
        }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    /// <summary>
    /// Indicates whether the GZipStream is readable.
    /// </summary>
    public override bool CanRead
    {
        get
        {
            if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
            return this.Codec.BaseStream.CanRead;
        }
    }

    /// <summary>
    /// Indicates whether the GZipStream is writeable.
    /// </summary>
    public override bool CanWrite
    {
        get
        {
            if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
            return this.Codec.BaseStream.CanWrite;
        }
    }

    public override void Flush()
    {
        if (this.disposed)
            throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        this.Codec.Flush();
    }

    public override long Length
    {
        get { throw new System.NotSupportedException(); }
    }

    public override long Position
    {
        get
        {
            // In write mode, Position is engine output plus the header bytes from WriteHeader. In
            // read mode it is engine input plus the header bytes the engine parsed, and before
            // either mode it is 0.
            if (this.Codec.State == DeflateEngine.EngineState.Writer)
                return this.Codec.Processor.TotalBytesOut + this.headerLength;

            return (this.Codec.State == DeflateEngine.EngineState.Reader) ? this.Codec.Processor.TotalBytesIn + this.Codec.GzipHeaderByteCount : 0;
        }
        set { throw new System.NotSupportedException(); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.disposed)
        {
           throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        }

        int n = this.Codec.Read(buffer, offset, count);

        // Header fields exist only after the engine has read. They are copied through the setters,
        // so the name gets the same normalization as a name set by a caller.
        if (!this.headerRead)
        {
            this.headerRead = true;
            this.SetFileName(this.Codec.GzipFileName);
            this.SetComment(this.Codec.GzipComment);
        }

        return n;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new System.NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new System.NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.disposed) throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254138));
        // The first Write fixes the mode and writes the header before any compressed data, so the
        // name, comment and time must be set before it. If the engine cannot start writing, the
        // call throws InvalidOperationException.
        if (this.Codec.State == DeflateEngine.EngineState.Undefined)
        {
            if (this.Codec.TryStartWriting()) this.headerLength = this.WriteHeader();
            else throw new System.InvalidOperationException();
        }
        this.Codec.Write(buffer, offset, count);
    }
#endregion System.IO.Stream methods

    private int WriteHeader()
    {
        byte[] commentBytes = (GetComment() == null) ? null : HeaderEncoding.GetBytes(GetComment());
        byte[] nameBytes = (GetFileName() == null) ? null : HeaderEncoding.GetBytes(GetFileName());

        // Each string that is present takes its encoded bytes plus one zero terminator. Example: a
        // 5-byte name and no comment give nameLength 6 and a header of 10 + 6 = 16 bytes.
        int cbLength = (GetComment() == null) ? 0 : (commentBytes.Length + 1);
        int nameLength = (GetFileName() == null) ? 0 : (nameBytes.Length + 1);

        byte[] header = new byte[10 + cbLength + nameLength];
        int i = 0;
        // ID
        header[i++] = 0x1F;
        header[i++] = 0x8B;

        // compression method
        header[i++] = 8; // Z_DEFLATED;

        // flag byte
        byte flag = 0;
        // The flag starts at zero, so each ^= sets its bit: 0x10 marks a comment and 0x08 marks a
        // file name.
        if (GetComment() != null)
        {
            flag ^= (1 << 4);     // set ISCOMMENT
        }
        if (GetFileName() != null)
        {
            flag ^= (1 << 3);     // set ISFNAME
        }
        header[i++] = flag;

        // An unset time is replaced with the current UTC time and kept in this field for later
        // writes.
        if (this.ModificationTime == System.DateTime.MinValue)
            this.ModificationTime = System.DateTime.UtcNow;

        // mtime
        System.TimeSpan delta = this.ModificationTime - UnixEpoch;
        // Whole seconds since the Unix epoch, truncated to int; BitConverter returns the four
        // bytes in the machine's byte order.
        int timet = (int)delta.TotalSeconds;
        Array.Copy(System.BitConverter.GetBytes(timet), 0, header, i, 4);
        i += 4;

        // xfl (extra flags)
        header[i++] = 0;

        // OS
        header[i++] = 0xFF; // 255 == unknown

        // name, comment
        if (nameLength != 0)
        {
            // The name is written before the comment. Each is copied without the terminator
            // counted in its length, and a zero byte is then appended.
            Array.Copy(nameBytes, 0, header, i, nameLength - 1);
            i += nameLength - 1;
            header[i++] = 0;
        }
        if (cbLength != 0)
        {
            Array.Copy(commentBytes, 0, header, i, cbLength - 1);
            i += cbLength - 1;
            header[i++] = 0;
        }

        // That's the zero-th "segment", the metadata.
        this.Codec.BaseStream.Write(header, 0, header.Length);
        return header.Length;
    }

    /// <summary>
    /// Performs the gzip data compression on the given string.
    /// </summary>
    public static byte[] CompressString(string s)
    {
        // The string is encoded as UTF-8, which matches the decoding in DecompressToString.
        byte[] uncompressed = System.Text.Encoding.UTF8.GetBytes(s);
        return CompressBytes(uncompressed);
    }

    /// <summary>
    /// Compress the data to the internal buffer.
    /// </summary>
    public static byte[] CompressBytes(byte[] uncompressed)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            System.IO.Stream stream = null;
            // The inner using disposes the gzip stream before ToArray, which closes the engine so
            // its final output reaches ms.
            using (stream = new GzipCompressionStream(ms, CompressionMode3.Compress, CompressionLevel.BestCompression))
            {
                stream.Write(uncompressed, 0, uncompressed.Length);
            }
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Performs the gzip data decompression on the given byte buffer and returns a string.
    /// </summary>
    public static string DecompressToString(byte[] compressed)
    {
        byte[] decompressed = DecompressBytes(compressed);
        return System.Text.Encoding.UTF8.GetString(decompressed, 0, decompressed.Length);
    }

    /// <summary>
    /// Performs the gzip data decompression on the given byte buffer.
    /// </summary>
    public static byte[] DecompressBytes(byte[] compressed)
    {
        // Reads in 1024-byte chunks until Read returns 0. The output is copied out only after the
        // decompressor has been disposed.
        byte[] working = new byte[1024];
        using (var output = new System.IO.MemoryStream())
        {
            using (var input = new System.IO.MemoryStream(compressed))
            {
                using (System.IO.Stream decompressor = new GzipCompressionStream(input, CompressionMode3.Decompress))
                {
                    int n;
                    while ((n = decompressor.Read(working, 0, working.Length)) != 0)
                    {
                        output.Write(working, 0, n);
                    }
                }
                return output.ToArray();
            }
        }
    }

    #region IDisposable Members

    public void Dispose()
    {
        // Takes the same path as Close, so calling both is harmless because the disposed flag
        // stops a second release.
        this.ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }

    #endregion
}
