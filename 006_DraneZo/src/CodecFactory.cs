/*
 * Creates reader collections and stream wrappers for compression and decompression. Each method
 * constructs the matching codec type and passes its arguments through unchanged. The parameterless
 * CreateReader starts from a newly constructed QinSource, while the Stream overload loads the
 * source from the given stream. Raw streams come from the shared CompressionHelpers factory
 * instead. Release has an empty body.
 */
using System.IO;
using System.IO.Compression;

sealed class CodecFactory : ResourceProvider3
{
    public IResourceCollection2 CreateReader()
    {
        return new QinSequence(new QinSource());
    }

    public IResourceCollection2 CreateReader(Stream a)
    {
        return new QinSequence(QinSource.Load((Stream)(a)));
    }

    public CompressedStream CreateDeflateStream(Stream a, CompressionMode b, bool c)
    {
        return new DeflateCodecStream(((Stream)(a)), ((CompressionMode)(b)), ((bool)(c)));
    }

    public GZipStreamBase CreateGZipStream(Stream a, CompressionMode b)
    {
        return new GZipCodecStream(((Stream)(a)), ((CompressionMode)(b)));
    }

    public GZipStreamBase CreateGZipStream(Stream a, CompressionMode b, bool c)
    {
        return new GZipCodecStream(((Stream)(a)), ((CompressionMode)(b)), ((bool)(c)));
    }

    public BrotliStreamBase CreateBrotliStream(Stream a, CompressionMode b, bool c)
    {
        return new BrotliCodecStream(((Stream)(a)), ((CompressionMode)(b)), ((bool)(c)));
    }

    public VirtualStream CreateRawStream(Stream a, CompressionMode b, bool c)
    {
        return CompressionHelpers.CreateCompressionStream(((Stream)(a)), ((CompressionMode)(b)), ((bool)(c)));
    }

    public void Release()
    {
    }
}
