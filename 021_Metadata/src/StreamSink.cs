/*
 * Bundles an in-memory stream, a buffered writer over it and a binary encoder over that writer, so
 * encoded output accumulates in Buffer.
 */
using System.IO;

internal sealed class StreamSink
{
	public int Version;
	private BinaryEncoder encoder;
	public MemoryStream Buffer;
	public int Revision;
	public BufferedWriter Writer;
	public StreamSink(int version, int flags)
	{
		Buffer = new MemoryStream();
		Writer = new BufferedWriter(Buffer);
		SetEncoder(new BinaryEncoder(Writer, flags));
		Version = version;
	}
	public BinaryEncoder GetEncoder()
	{
		return encoder;
	}
	private void SetEncoder(BinaryEncoder value)
	{
		encoder = value;
	}
}
