/*
 * Sends every Write through a zlib-format deflate ProxyStream onto the wrapped stream.
 */
using System.Diagnostics;
using System.IO;

internal sealed class EncryptingStream3 : FilterStream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ProxyStream compressor;

	internal EncryptingStream3(Stream stream) : base(stream)
	{
        this.compressor = new ProxyStream(this.InnerStream, InflateMode.Deflate, CompressionMethod.Default, StreamFormat.Zlib, false);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		this.compressor.Write(buffer, offset, count);
		// Flush and then Finish run after each single Write call, in that order.
		this.compressor.Flush();
		this.compressor.Finish();
	}
}
