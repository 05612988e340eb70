/*
 * Re-encodes each segment of a SegmentBuffer through a token handler bound to the parent CFF font,
 * appends each result to an index builder, and returns the built index serialized to bytes.
 * Segments are handled in ascending order, so the output index keeps the order of the input
 * segments.
 */
using System.IO;
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Cff.CharStrings;
using Aspose.Font.Sources;

internal sealed class CffSerializer
{
	private CffFont parentFont;

	public CffSerializer(CffFont parent)
	{
		parentFont = parent;
	}

	public byte[] Serialize(anz caller, SegmentBuffer register)
	{
		// The builder takes the buffer's kind, so the output index is built for the same kind as
		// the input.
		CffIndexBuilder indexBuilder = new CffIndexBuilder(parentFont, register.GetKind());
		for (int i = 0; i < register.GetSegmentCount(); i++)
		{
			register.GetSegmentRange(i, out var offset, out var length);
			ResponseWriter responseWriter = new ResponseWriter();
			// A fresh writer and handler for every segment keeps parse state from carrying over
			// from one segment into the next; the handler is given the caller and attached to the
			// writer before Process runs.
			aba tokenHandler = new aba(responseWriter, new FontParseState(parentFont.mjj()), true);
			tokenHandler.hsr(caller);
			responseWriter.SetHandler(tokenHandler);
			responseWriter.Process(new ByteSegment(register.GetData(), offset, length));
			tokenHandler.ekk().Seek(0L, SeekOrigin.Begin);
			tokenHandler.ekk().Close();
			indexBuilder.AppendBytes(tokenHandler.ekk().ToArray());
		}
		using MemoryStream memoryStream = new MemoryStream();
		new BlockSerializer(new BinaryStreamWriter(memoryStream)).doj(indexBuilder.BuildIndex(), 0L);
		// MemoryStream.ToArray still returns the written bytes after Close, so closing before
		// reading the result loses nothing.
		memoryStream.Close();
		return memoryStream.ToArray();
	}
}
