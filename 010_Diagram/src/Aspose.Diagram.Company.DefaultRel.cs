/*
 * Stream source over an in-memory byte array, where a null array counts as invalid and has length
 * 0.
 */
using System.IO;
using System.Xml.XPath;

internal sealed class ByteSource : StreamSource
{
	private readonly byte[] data;

	public ByteSource(byte[] data)
	{
		this.data = data;
	}

	public byte[] Data()
	{
		return this.data;
	}

	public override Stream OpenStream()
	{
		// MemoryStream wraps the array without copying, so writes through the stream change the
		// array itself.
		return new MemoryStream(this.Data());
	}

	public override int GetLength()
	{
		if (!this.IsValid())
		{
			return 0;
		}
		return this.Data().Length;
	}

	public override bool IsValid()
	{
		return this.Data() != null;
	}
}
