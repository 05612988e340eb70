/*
 * Collects UTF-8 text in a memory buffer and packages it into a new stream behind a 16-byte
 * big-endian header and a length line. BuildEnvelope patches the header's fourth word with the
 * byte count after the header, appends the buffered text, aligns the stream and rewinds it. The
 * caller owns the returned stream.
 */
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class TextSection : System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private BlockHeader header;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly System.IO.MemoryStream buffer = new System.IO.MemoryStream();
	public TextSection()
	{
		this.header = new BlockHeader();
		this.header.FirstWord = (uint)1380275011/* 0x52455343 */;
		this.header.SecondWord = (uint)16/* 0x10 */;
		this.header.ThirdWord = (uint)1/* 0x1 */;
		this.header.FourthWord = (uint)0/* 0x0 */;
	}
	public void WriteText(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		// Each write appends at the end, then rewinds the buffer so later copying starts from the
		// beginning.
		this.buffer.Position = this.buffer.Length;
		this.buffer.Write(bytes, 0, bytes.Length);
		this.buffer.Position = 0L;
	}
	public MemoryStream BuildEnvelope()
	{
		MemoryStream stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		BigEndianWriter writer = new BigEndianWriter(stream);
		writer.WriteUInt32(this.header.FirstWord);
		writer.WriteUInt32(this.header.SecondWord);
		writer.WriteUInt32(this.header.ThirdWord);
		writer.WriteUInt32(this.header.FourthWord);
		writer.Flush();
		string lengthText = BinaryHelper2.ToBase32((uint)this.buffer.Length);
		byte[] bytes = Encoding.UTF8.GetBytes(StringTable.xjd(-301269679) + lengthText + StringTable.xjd(-301269683));
		stream.Write(bytes, 0, bytes.Length);
		// Example: a 16-byte header followed by 9 bytes of length text leaves Position at 25, so 9
		// is patched in at offset 12.
		this.header.FourthWord = (uint)stream.Position - 16U;
		stream.Position = 12L;
		writer.WriteUInt32(this.header.FourthWord);
		stream.Position = stream.Length;
		BinaryHelper2.CopyStreamFromStart(this.buffer, stream);
		BinaryHelper2.AlignStream(stream);
		stream.Position = 0L;
		return stream;
	}

	public void Dispose()
	{
		this.buffer.Dispose();
	}
}
