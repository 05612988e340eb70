/*
 * Holds message content as a byte array and serves it as bytes, a read-only stream or decoded
 * text, all from one cached array. Readers go through LoadContent, which calls WriteContent only
 * when the array is null, so an override of WriteContent can produce the bytes on first use.
 * ReadText picks its decoder from a header in the lazily created TrackedHeaders. Disposing drops
 * the array and sets a flag that makes OpenStream, GetBytes and ReadText throw
 * ObjectDisposedException.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract partial class HttpContent2 : IDisposable
{
    internal static readonly Encoding Utf8 = Encoding.UTF8;

    internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    private bool disposed;

    private TrackedHeaders headers;

    private byte[] content;

    /// <summary>
    /// The buffer is kept by reference, so later changes the caller makes to it show through
    /// GetBytes and OpenStream.
    /// </summary>
    protected HttpContent2(byte[] buffer)
    {
        ArgumentGuard.ThrowIfNull(buffer, StringDecoder2.GetString(1580725538));
        content = buffer;
    }

    public TrackedHeaders GetMetadata()
    {
        if (headers == null)
        {
            headers = new TrackedHeaders();
        }

        return headers;
    }

    /// <summary>
    /// The base version copies the whole buffer to the stream and throws when the buffer is null,
    /// as it is after ReleaseResources.
    /// </summary>
    protected virtual void WriteContent(Stream stream)
    {
        if (!HasContent())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580269802));
        }

        stream.Write(content, 0, content.Length);
    }

    /// <summary>
    /// Cancellation is checked only before and after the write, so a write already under way runs
    /// to the end.
    /// </summary>
    protected virtual void WriteContent(Stream stream, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        WriteContent(stream);
        cancellationToken.ThrowIfCancellationRequested();
    }

    private bool HasContent()
    {
        var result = content != null;
        return result;
    }

    private byte[] LoadContent()
    {
        var result = LoadContent(CancellationToken.None);
        return result;
    }

    /// <summary>
    /// Fills the cache when it is empty: WriteContent writes into a MemoryStream whose bytes become
    /// the new content, and later calls skip this and return the same array.
    /// </summary>
    private byte[] LoadContent(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (!HasContent())
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                WriteContent(memoryStream, cancellationToken);
                this.content = memoryStream.ToArray();
            }
        }

        cancellationToken.ThrowIfCancellationRequested();
        return content;
    }

    public Stream OpenStream()
    {
        var result = OpenStream(CancellationToken.None);
        return result;
    }

    public Stream OpenStream(CancellationToken cancellationToken)
    {
        ThrowIfDisposed();
        // Each call makes a new MemoryStream over the same cached bytes, wrapped so that writes
        // are refused; separate streams keep separate positions.
        return new NonWritableStream(new MemoryStream(LoadContent(cancellationToken)));
    }

    public byte[] GetBytes()
    {
        var result = GetBytes(CancellationToken.None);
        return result;
    }

    /// <summary>
    /// Returns the cached array itself, not a copy, so a caller that changes it changes what every
    /// later read sees.
    /// </summary>
    public byte[] GetBytes(CancellationToken cancellationToken)
    {
        ThrowIfDisposed();
        return LoadContent(cancellationToken);
    }

    public string ReadText()
    {
        var result = ReadText(CancellationToken.None);
        return result;
    }

    public string ReadText(CancellationToken cancellationToken)
    {
        ThrowIfDisposed();
        cancellationToken.ThrowIfCancellationRequested();
        string encodingName = null;
        // The header value goes through HtmlEncodingSniffer; an unrecognised label leaves
        // encodingName null and the text is decoded as UTF-8.
        if (!String.IsNullOrEmpty(GetMetadata()[StringDecoder2.GetString(1580270416)]))
        {
            var encoding = HtmlEncodingSniffer.GetEncodingFromLabel(GetMetadata()[StringDecoder2.GetString(1580270416)]);
            if (encoding != null)
            {
                encodingName = encoding.WebName;
            }
        }

        var sourceEncoding = !String.IsNullOrEmpty(encodingName) ? Encoding.GetEncoding(encodingName) : Utf8;
        // detectEncodingFromByteOrderMarks is true, so a byte order mark at the start of the bytes
        // overrides the chosen encoding.
        using (StreamReader reader = new StreamReader(OpenStream(cancellationToken), sourceEncoding, true))
        {
            var result = reader.ReadToEnd();
            cancellationToken.ThrowIfCancellationRequested();
            return result;
        }
    }

    private void ThrowIfDisposed()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(GetType().ToString());
        }
    }

    /// <summary>
    /// Guarded by the disposed flag, so repeated calls change nothing.
    /// </summary>
    protected virtual void ReleaseResources(bool fromDispose)
    {
        if (!disposed)
        {
            this.content = null;
            this.disposed = true;
        }
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    private sealed partial class NonWritableStream : StreamBase4
    {
        /// <summary>
        /// Read-only view used by OpenStream: CanWrite is false, and Flush, SetLength, Write,
        /// WriteByte and WriteTimeout all throw NotSupportedException.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override int WriteTimeout
        {
            get
            {
                throw new NotSupportedException(StringDecoder2.GetString(1580269617));
            }
            set
            {
                throw new NotSupportedException(StringDecoder2.GetString(1580269617));
            }
        }

        public override void Flush()
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580269617));
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580269617));
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580269617));
        }

        public override void WriteByte(byte value)
        {
            throw new NotSupportedException(StringDecoder2.GetString(1580269617));
        }
    }
}
