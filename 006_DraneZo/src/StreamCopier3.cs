/*
 * Filter of kind JpxDecode that decodes a whole stream through Jpeg2000DecodeStream.
 * TransformStream rewinds the source, resets a new decoder over it and wraps it in a 4096-byte
 * BufferedStream. Transform rewinds both streams and copies that decoded stream into output in
 * 4096-byte chunks. IsReversible reports the shared static EnabledFlag, so a change to it affects
 * every instance.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class StreamCopier3 : IStreamFilter2
{
	internal static bool EnabledFlag = true;
	[SpecialName]
	public ObjectKind3 CreateContext() => ObjectKind3.JpxDecode;
	/// <summary>
	/// Write a byte sequence into the output stream
	/// </summary>
	public void Transform(Stream inputPayloadStream, Stream output, int StreamBlockSize, params object[] arg)
	{
		inputPayloadStream.Seek(0L, SeekOrigin.Begin);
		output.Seek(0L, SeekOrigin.Begin);
		using (var stream = TransformStream(inputPayloadStream, StreamBlockSize, arg))
		{
			byte[] buffer = new byte[4096];
			byte[] buff = buffer;
			int readBytes;
			while (true)
			{
				readBytes = stream.Read(buff, 0, buff.Length);
				// A zero read marks the end of decoded data; a short positive read writes exactly
				// readBytes bytes.
				if (readBytes <= 0)
					break;
				output.Write(buff, 0, readBytes);
			}
		}
	}
	public Stream TransformStream(Stream payloadSource, int BlockSize, params object[] arg)
	{
		payloadSource.Seek(0L, SeekOrigin.Begin);
		Jpeg2000DecodeStream decoder = new Jpeg2000DecodeStream(payloadSource);
		decoder.ResetDecodingState();
		return new BufferedStream(decoder, 4096);
	}
	[SpecialName]
	public bool IsReversible()
	{
		return EnabledFlag;
	}
}
