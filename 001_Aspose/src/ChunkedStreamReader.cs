/*
 * Holds two sources built from a byte array or stream and exposes their identifiers, the primary's
 * bytes, and byte reads over a stream obtained per call. Both byte reads go through ReadWith,
 * which disposes the stream and wraps unexpected failures in ProcessingException7.
 */
using System;
using System.IO;
using Aspose.Cells;

internal sealed partial class ChunkedStreamReader
{
    private readonly SequenceWrapper3 primarySource;
    private readonly ComponentPair secondarySource;

    public ChunkedStreamReader(byte[] c)
        : this(ConversionHelpers.aabo(c))
    {
    }

    public ChunkedStreamReader(Stream c)
        : this(ConversionHelpers.aabo(c))
    {
    }

    public ObjectIdentifier GetPrimary()
    {
        return this.primarySource.GetSource();
    }

    public ObjectIdentifier GetSecondary()
    {
        return this.secondarySource.GetSecondary().GetSource();
    }

    public Asn1EncodingStream CreateReader()
    {
        // The stream from bvga is passed to the encoding stream and not disposed here, unlike in
        // ReadWith.
        return new Asn1EncodingStream(this.GetSecondary(), this.bvga());
    }

    public byte[] ReadAllBytes()
    {
        // The delegate is created on first call and kept in a static field, so later calls reuse
        // it.
        return this.ReadWith(DelegateCache.cachedReader ?? (DelegateCache.cachedReader = new Func<Stream, byte[]>(DelegateCache.Instance.bvgd)));
    }

    public byte[] ReadChunk(int c)
    {
        // ChunkState carries the requested size into the delegate, giving each call its own
        // captured value.
        ChunkState e = new ChunkState();
        e.chunkSize = c;
        return this.ReadWith(new Func<Stream, byte[]>(e.bvgf));
    }

    public ComponentPair GetSecondarySource()
    {
        return this.secondarySource;
    }

    public SequenceWrapper3 GetPrimarySource()
    {
        return this.primarySource;
    }

    public byte[] GetPrimaryBytes()
    {
        return this.primarySource.ToBytes();
    }

    private byte[] ReadWith(Func<Stream, byte[]> c)
    {
        Stream e = this.bvga();
        try
        {
            // The stream is disposed whether the delegate returns or throws.
            using (e)
            {
                return c.Invoke(e);
            }
        }
        catch (ProcessingException7)
        {
            // Exceptions already of this type pass through unchanged, so they are never wrapped
            // twice.
            throw;
        }
        catch (Exception o)
        {
            // Any other failure is wrapped, keeping the original as the inner exception.
            throw new ProcessingException7(StringTable.xjd(-301788099), o);
        }
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        public static Func<Stream, byte[]> cachedReader;
        public static readonly DelegateCache Instance = new DelegateCache();

        public DelegateCache()
        {
        }
    }

    private sealed partial class ChunkState
    {
        public int chunkSize;

        public ChunkState()
        {
        }
    }
}
