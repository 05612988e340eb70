/*
 * Write-only stream that passes each written buffer slice, the wrapped stream and the fixed mode
 * CodecMode.const_1 to BlockCodec.smethod_0, rather than copying the bytes itself.
 */
namespace App.Streams.Encoding
{
	using App.Streams.Filters;
	using ns60;
	using System.IO;

	internal class BlockEncodingStream : PassThroughStream
	{
		internal BlockEncodingStream(Stream stream) : base(stream)
		{
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			BlockCodec.smethod_0(buffer, offset, count, this.baseStream, CodecMode.const_1);
		}
	}
}
