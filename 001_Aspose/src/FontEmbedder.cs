/*
 * Tracks which character codes of one font have been seen and writes that font's records.
 * usedCodes is shared across every CollectIndices call, so each code is handed to a
 * GlyphRecordWriter only the first time it appears. WriteFontRecords emits a name record, a header
 * record followed by the header bytes, a trailer record followed by six fixed bytes, and an end
 * record. The header embeds a subset built from the same metrics.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class FontEmbedder
{
	private string fontName;

	private FontMetrics metrics;

	private System.Collections.Hashtable usedCodes = new System.Collections.Hashtable();

	internal FontEmbedder(string name, FontMetrics fontMetrics)
	{
		fontName = name;
		metrics = fontMetrics;
	}

	internal string GetFontName()
	{
		return fontName;
	}

	internal byte[] GetFontBytes()
	{
		return AsciiEncoder.ToBytes(fontName);
	}

	/// <summary>
	/// Returns only codes that are new across all calls, in order of first appearance. For example,
	/// "abca" yields a, b, c, and a later call with "bd" yields only d. Returns null when the text
	/// adds no new code, including empty text.
	/// </summary>
	internal GlyphRecordWriter CollectIndices(string text)
	{
		System.Collections.ArrayList added = new System.Collections.ArrayList();
		int index, code;
		foreach (CharInfo info in CharUtility.asbg().asbg(text))
		{
			code = info.ahtw;
			if (!usedCodes.ContainsKey((object)code))
			{
				added.Add((object)code);
				// Only key presence matters, so the stored value is null.
				usedCodes[(object)code] = (object)null;
			}
		}
		if (added.Count == 0)
		{
			return null;
		}
		int[] codes = new int[added.Count];
		for (index = 0; index < added.Count; index++)
		{
			codes[index] = (int)added[index];
		}
		return new GlyphRecordWriter(codes, metrics, this);
	}

	/// <summary>
	/// The order is fixed: command 79 with the name bytes and format 0, then command 80 with the
	/// header length followed by the header block. Another command 80 follows with the trailer
	/// length and trailer block, and finally command 81 with a null argument list. Each data block
	/// comes directly after the record that states its length.
	/// </summary>
	internal void WriteFontRecords(BinaryPropertyWriter writer)
	{
		DeferredItems nameRecord = new DeferredItems((CommandKind)79, new System.Collections.Generic.List<CommandArgument>());
		nameRecord.AddEntry(ArgumentKind.FontName, (object)GetFontBytes());
		nameRecord.AddEntry(ArgumentKind.FontFormat, (object)0);
		nameRecord.ApplyTo(writer);
		DeferredItems headerRecord = new DeferredItems((CommandKind)80, new System.Collections.Generic.List<CommandArgument>());
		byte[] header = BuildFontHeader();
		headerRecord.AddEntry(ArgumentKind.FontHeaderLength, (object)header.Length);
		headerRecord.ApplyTo(writer);
		DataBlock2 headerBlock = new DataBlock2(header);
		headerBlock.botm(writer);
		DeferredItems trailerRecord = new DeferredItems((CommandKind)80, new System.Collections.Generic.List<CommandArgument>());
		byte[] trailer = new byte[]
		{
			255,
			255,
			0,
			0,
			0,
			0
		};
		trailerRecord.AddEntry(ArgumentKind.FontHeaderLength, (object)trailer.Length);
		trailerRecord.ApplyTo(writer);
		DataBlock2 trailerBlock = new DataBlock2(trailer);
		trailerBlock.botm(writer);
		DeferredItems endRecord = new DeferredItems((CommandKind)81, (System.Collections.Generic.List<CommandArgument>)null);
		endRecord.ApplyTo(writer);
	}

	/// <summary>
	/// Writes, through BigEndianWriter overloads chosen by argument type, two zero bytes, a zero
	/// ushort, the bytes 1 and 0, and the metrics' glyph code. The bytes 71 and 84 follow, then the
	/// subset's length as an int, then the subset bytes.
	/// </summary>
	private byte[] BuildFontHeader()
	{
		System.IO.MemoryStream buffer = new System.IO.MemoryStream();
		BigEndianWriter writer = new BigEndianWriter((System.IO.Stream)buffer);
		writer.borw((byte)0);
		writer.borw((byte)0);
		writer.borw((ushort)0);
		writer.borw((byte)1);
		writer.borw((byte)0);
		writer.borw(metrics.GetGlyphCode());
		FontFile font = new FontFile();
		byte[] subset = font.BuildEmbeddedSubset(metrics);
		writer.borw((byte)71);
		writer.borw((byte)84);
		writer.borw(subset.Length);
		writer.borw(subset, 0, subset.Length);
		return buffer.ToArray();
	}
}
