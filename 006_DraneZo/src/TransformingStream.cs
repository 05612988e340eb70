/*
 * Routes each Write call's buffer slice, with the provider, through CompressionHelper.Compress in
 * encrypt mode into the wrapped stream.
 */
using System.IO;

internal sealed class TransformingStream : FilterStream
{
    private readonly ResourceProvider3 provider;

    internal TransformingStream(ResourceProvider3 a, Stream b) : base(b)
    {
        provider = a;
    }

    public override void Write(byte[] a, int b, int c)
    {
        CompressionHelper.Compress(provider, a, b, c, InnerStream, CipherMode2.Encrypt);
    }
}
