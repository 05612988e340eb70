using System;
using System.IO.Compression;
using System.IO;

/// <summary>
/// Forwards Stream calls to a DeflateStream2. It is never seekable and has no length. Once
/// disposed, most members throw ObjectDisposedException.
/// </summary>
sealed class CompressionStreamAdapter : StreamBase3,System.IDisposable
{
    internal DeflateStream2 InnerStream;
    private bool isDisposed;

    /// <summary>
    /// Create a stream that compresses or decompresses through an inner deflate stream.
    /// </summary>
    /// <param name="stream">The stream which will be read or written.</param>
    /// <param name="mode">Indicates whether the stream will compress or decompress.</param>
    /// <param name="level">The compression level to use.</param>
    /// <param name="leaveOpen">Whether the captive stream stays open when this stream is closed.</param>
    public CompressionStreamAdapter(
		Stream stream,
		CompressionMode mode,
            CompressionLevel4 level,
		bool leaveOpen)
    {
        // The fourth constructor argument is always DeflateStream2.eolk; only stream, mode, level
        // and leaveOpen vary.
        InnerStream = new DeflateStream2(stream, mode, level, DeflateStream2.eolk, leaveOpen);
	}

    /// <summary>
    /// Gets the target setting of the inner stream.
    /// </summary>
    internal TargetStream GetInnerOptions()
    {
        return InnerStream.eoan;
    }
	
	/// <summary>
	/// Rejected after disposal, as are the other setters.
	/// </summary>
	internal void SetInnerOptions(TargetStream a)
	{
        if (isDisposed) 
            throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

        InnerStream.eoan= a;
	}

    /// <summary>
    /// The size of the working buffer for the compression codec. 
    /// </summary>
    internal int GetBufferSize()
    {
        return  InnerStream.eoat;
    }

    internal void SetBufferSize(int a)
    {
        if (isDisposed)
                throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

        // The buffer size can no longer change once InnerStream.eoas has been set.
        if (InnerStream.eoas != null) 
                throw new CompressionException(StringDecoder2.GetString(1580254170));

        // The minimum is 128 bytes (1 << 7). For example, 127 throws and 128 is accepted.
        if (a < 1<<7)
                throw new CompressionException(string.Format(StringDecoder2.GetString(1580254093), a));

        InnerStream.eoat= a;
    }

    /// <summary>
    ///   Returns the total number of bytes input so far.
    /// </summary>
    internal long GetUncompressedSize()
    {
        return InnerStream.eoal.crmx;
    }

    /// <summary>
    ///  Returns the total number of bytes output so far.
    /// </summary>
    internal long GetCompressedSize()
    {
        return InnerStream.eoal.crnb;
    }


    #region System.IO.Stream methods

    /// <summary>
    ///   Closes the stream and releases the inner stream.
    /// </summary>
    public override void Close()
    {
        // Close and Dispose both route through Dispose26(true).
        Dispose26(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///   Releases the inner stream once; when <paramref name="a"/> is false
    ///   the inner stream is left untouched.
    /// </summary>
    /// <param name="a">
    ///   indicates whether the call came from user code.
    /// </param>
    protected void Dispose26(bool a)
    {
        // The flag makes repeat calls no-ops. It is set even when a is false, so a later call will
        // not close the inner stream either.
        if (!isDisposed)
        {
            if (a && InnerStream != null)
            {
                InnerStream.Close();
            }
            isDisposed = true;
        }
    }

    public override bool CanRead
    {
        get
        {
            // After disposal this throws rather than returning false.
            if (isDisposed) 
                throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

            return InnerStream.eoav.CanRead;
        }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get
        {
            if (isDisposed) 
                throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

            return InnerStream.eoav.CanWrite;
        }
    }

    public override void Flush()
    {
        if (isDisposed) 
            throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

        InnerStream.Flush();
    }

    public override long Length 
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Reports the compressed count in mode eolh, the uncompressed count in mode eolg, and 0 in any
    /// other mode. This getter does not check for disposal.
    /// </summary>
    public override long Position
    {
        get
        {
            if (InnerStream.eoam == DeflateStream2.qgq.eolh)
                return InnerStream.eoal.crnb;

            if (InnerStream.eoam == DeflateStream2.qgq.eolg)
                return InnerStream.eoal.crmx;

            return 0;
        }
        set { throw new NotSupportedException(); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (isDisposed) 
            throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));
        
        return InnerStream.Read(buffer, offset, count);
    }

    public override long Seek(long a, SeekOrigin b)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long a)
    {
        throw new NotSupportedException();
    }



    public override void Write(byte[] buffer, int offset, int count)
    {
        if (isDisposed) 
            throw new ObjectDisposedException(StringDecoder2.GetString(1580212899));

        InnerStream.Write(buffer, offset, count);
    }
    #endregion

    /// <summary>
    /// Compress a string into a byte array.
    /// </summary>
    ///
    /// <param name="s">
    /// A string to compress.
    /// </param>
    ///
    /// <returns>The string in compressed form</returns>
    public static byte[] DeserializeBytes(string s)
    {
        // Each one-shot helper passes this adapter's type to a DeflateStream2 static method, which
        // does the work.
        return DeflateStream2.eobl(s, typeof(CompressionStreamAdapter));
    }

    
    /// <summary>
    /// Compress a byte array into a new byte array.
    /// </summary>
    ///
    /// <param name="b">
    /// A buffer to compress.
    /// </param>
    ///
    /// <returns>The data in compressed form</returns>
    public static byte[] ProcessBytes(byte[] b)
    {
        return DeflateStream2.eobn(b, typeof(CompressionStreamAdapter));
    }


    /// <summary>
    /// Uncompress a byte array into a single string.
    /// </summary>
    ///
    /// <returns>The uncompressed string</returns>
    ///
    /// <param name="compressed">
    /// A buffer containing compressed data.
    /// </param>
    public static string SerializeToString(byte[] compressed)
    {
        return DeflateStream2.eobm(compressed, typeof(CompressionStreamAdapter));
    }


    /// <summary>
    /// Uncompress a byte array into a byte array.
    /// </summary>
    ///
    /// <param name="compressed">
    /// A buffer containing compressed data.
    /// </param>
    ///
    /// <returns>The data in uncompressed form</returns>
    public static byte[] TransformBytes(byte[] compressed)
    {
        return DeflateStream2.eobo(compressed, typeof(CompressionStreamAdapter));
    }

    /// <summary>
    /// Shares Dispose26(true) with Close, so calling both is harmless.
    /// </summary>
    public void Dispose()
    {
        Dispose26(true);
        GC.SuppressFinalize(this);
    }
}
