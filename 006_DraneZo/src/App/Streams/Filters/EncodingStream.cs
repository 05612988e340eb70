/*
 * Hands each written buffer to a freshly configured StreamEncoder, together with the mode, quality
 * and parameter fixed at construction; the encoder writes its output to the wrapped stream.
 */
namespace App.Streams.Filters
{
	using ns60;
	using System.IO;

	internal class EncodingStream : PassThroughStream
	{
		private readonly EncodeMode mode;

		private readonly float quality;

		private readonly int parameter;

		internal EncodingStream(Stream stream, EncodeMode mode, float quality, int parameter) : base(stream)
		{
			this.mode = mode;
			this.quality = quality;
			this.parameter = parameter;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			// A new encoder on every call means no encoder state carries over between writes.
			StreamEncoder encoder = new StreamEncoder();
			encoder.method_29(EncoderFlag.const_1);
			encoder.method_25(false);
			encoder.method_27(false);
			encoder.method_0(buffer, this.mode, this.quality, this.parameter, this.baseStream);
		}
	}
}
