/*
 * Passes every Write unchanged to bmr.aqtd, along with the stored factory, the inner stream and
 * bno.Compress. This class does no buffering of its own.
 */
using System.IO;

internal sealed class PayloadStream : ForwardOnlyStream
{
    private readonly ICompressionFactory compressionFactory;

    internal PayloadStream(ICompressionFactory factory, Stream stream) : base(stream)
    {
        this.compressionFactory = factory;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        bmr.aqtd(this.compressionFactory, buffer, offset, count, this.innerStream, bno.Compress);
    }
}
