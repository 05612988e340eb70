/*
 * Writes an embedded font as a command sequence. A FontStart carries the embedder's font bytes,
 * then each glyph id gets a Glyph command with its char code and record size, followed by the
 * record bytes, and a FontEnd closes the sequence. Each record wraps an encoded pair from the font
 * outline, the char code and a subset built by FontFile.
 */
using System.Collections.Generic;

internal sealed class GlyphRecordWriter
{
	private int[] glyphIds;

	private FontMetrics font;

	private FontEmbedder fontEmbedder;

	internal GlyphRecordWriter(int[] glyphIds, FontMetrics font, FontEmbedder fontEmbedder)
	{
		this.glyphIds = glyphIds;
		this.font = font;
		this.fontEmbedder = fontEmbedder;
	}

	internal void WriteGlyphs(BinaryPropertyWriter writer)
	{
		DeferredItems fontStart = new DeferredItems(CommandKind.FontStart, new List<CommandArgument>());
		fontStart.AddEntry(ArgumentKind.FontName, fontEmbedder.GetFontBytes());
		fontStart.ApplyTo(writer);
		int[] array = glyphIds;
		foreach (int glyphId in array)
		{
			DeferredItems glyphItem = new DeferredItems(CommandKind.Glyph, new List<CommandArgument>());
			// The glyph id indexes the font table to find the char code. The size argument is
			// written ahead of the data block it describes.
			int charCode = font.GetFontTable()[glyphId].pbv();
			glyphItem.AddEntry(ArgumentKind.CharCode, charCode);
			byte[] value = BuildGlyphRecord(charCode);
			glyphItem.AddEntry(ArgumentKind.CharDataSize, value.Length);
			glyphItem.ApplyTo(writer);
			DataBlock2 dataBlock = new DataBlock2(value);
			dataBlock.botm(writer);
		}
		new DeferredItems(CommandKind.FontEnd, (List<CommandArgument>)null).ApplyTo(writer);
	}

	private byte[] BuildGlyphRecord(int charCode)
	{
		// The inner body is built in its own stream first because the outer record puts its
		// length, the inner length plus 2, ahead of it.
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		BigEndianWriter recordWriter = new BigEndianWriter(memoryStream);
		recordWriter.borw((byte)1);
		recordWriter.borw((byte)1);
		System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream();
		BigEndianWriter glyphWriter = new BigEndianWriter(memoryStream2);
		EncodedPair pair = font.GetOutline().lzk(charCode);
		glyphWriter.borx(pair.Weight);
		glyphWriter.borw(pair.Code);
		// The cast to ushort keeps only the low 16 bits of the char code.
		glyphWriter.borw((ushort)charCode);
		FontFile fontFile = new FontFile();
		byte[] array = fontFile.WriteSubset(font, charCode);
		glyphWriter.borw(array, 0, array.Length);
		byte[] array2 = memoryStream2.ToArray();
		recordWriter.borw((ushort)(array2.Length + 2));
		recordWriter.borw(array2, 0, array2.Length);
		return memoryStream.ToArray();
	}
}
