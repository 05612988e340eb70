/*
 * Writes PDF objects and cross-reference data, tracking where each object lives in a SortedIntMap
 * keyed by object number. StartObject and EndObject bracket each object: a compressible object
 * with object streams on is buffered in memory and handed to a BlockWriter, and any other object
 * is written in place with its offset recorded. WriteCrossReference then emits a stream, or a
 * table plus trailer, followed by the start position.
 */
using System.Text;

internal sealed class PdfWriter2 : IHeaderWriter
{
	private SortedIntMap offsets;

	private System.IO.Stream savedStream;

	private BlockWriter blockWriter;

	private BlockStore store;

	public PdfWriter2(BlockStore store, System.IO.Stream stream)
		: base(stream)
	{
		this.store = store;
		offsets = new SortedIntMap();
		// Entry 0 is added up front, so counts include it and the table loop starts at 1.
		offsets.Add(0, NumericSpec.CreateDefault());
		blockWriter = new BlockWriter(store);
	}

	public void StartObject(FontMetricsBase pdfObject)
	{
		if (pdfObject.IsCompressible() && store.GetKeyStore().UseObjectStreams())
		{
			// The current stream is held here until EndObject restores it; a second compressible
			// StartObject before that would overwrite savedStream.
			savedStream = GetStream();
			SetStream(new System.IO.MemoryStream());
		}
		else
		{
			offsets.Add(pdfObject.GetNumber(), NumericSpec.CreateFromLong(GetStream().Position));
			WriteRaw(NumberFormatter.FormatInt(pdfObject.GetNumber()));
			WriteTextNewline(StringTable.Get(-301291090));
		}
	}

	public void EndObject(FontMetricsBase pdfObject)
	{
		if (pdfObject.IsCompressible() && store.GetKeyStore().UseObjectStreams())
		{
			byte[] buffer = ((System.IO.MemoryStream)GetStream()).ToArray();
			SetStream(savedStream);
			savedStream = null;
			BlockRef block = blockWriter.Append(pdfObject.GetNumber(), buffer);
			// For buffered objects the entry holds the block's width and height rather than a file
			// offset.
			offsets.Add(pdfObject.GetNumber(), NumericSpec.CreateRange(block.GetWidth(), block.GetHeight()));
		}
		else
		{
			WriteRaw(StringTable.Get(-301291111));
		}
	}

	private void WriteTrailer()
	{
		WriteTextNewline(StringTable.Get(-301291128));
		WriteStart();
		WriteNameInt(StringTable.Get(-301246630), offsets.GetCount());
		PdfWriter host = store.GetHost();
		WriteNameValue(StringTable.Get(-301291014), host.GetInfo().GetReference());
		WriteNameValue(StringTable.Get(-301291018), host.GetCatalog().GetReference());
		if (host.GetFileIdFirst() != null && host.GetFileIdSecond() != null)
		{
			string text = PdfWriter.ToHexString(host.GetFileIdFirst());
			string text2 = PdfWriter.ToHexString(host.GetFileIdSecond());
			WriteNameValue(StringTable.Get(-301291038), StringTable.Get(-301291048) + text + StringTable.Get(-301291049) + text2 + StringTable.Get(-301291058));
		}
		if (store.GetKeyStore().GetEncryption() != null)
		{
			WriteNameValue(StringTable.Get(-301291067), store.GetSettings().GetReference());
		}
		WriteEnd();
		WriteNewline();
	}

	private long WriteCrossReferenceTable()
	{
		// The position before the table is returned and later written as the start offset.
		long position = GetStream().Position;
		WriteTextNewline(StringTable.Get(-301291210));
		WriteRaw(StringTable.Get(-301291229));
		WriteTextNewline(NumberFormatter.FormatInt(offsets.GetCount()));
		WriteTextNewline(StringTable.Get(-301291238));
		StringBuilder stringBuilder = new StringBuilder(20);
		for (int num = 1; num < offsets.GetCount(); num++)
		{
			stringBuilder.Length = 0;
			// Entries come out in the map's key order, each number formatted to width 10.
			NumberFormatter.AppendIntWidth((int)((NumericSpec)offsets.GetValueAt(num)).GetNumber(), 10, stringBuilder);
			stringBuilder.Append(StringTable.Get(-301291263));
			WriteTextNewline(stringBuilder.ToString());
		}
		return position;
	}

	private long WriteCrossReferenceStream()
	{
		new XrefStreamWriter(store, offsets).Write(this);
		// The start offset is the number in the last entry of offsets once the stream writer has
		// run.
		return ((NumericSpec)offsets.GetValueAt(offsets.GetCount() - 1)).GetNumber();
	}

	private void WriteStartXref(long position)
	{
		WriteTextNewline(StringTable.Get(-301291150));
		WriteTextNewline(NumberFormatter.FormatLong(position));
	}

	public void WriteCrossReference()
	{
		long position;
		if (store.GetKeyStore().UseObjectStreams())
		{
			position = WriteCrossReferenceStream();
		}
		else
		{
			position = WriteCrossReferenceTable();
			WriteTrailer();
		}
		WriteStartXref(position);
	}

	public void ProtectDocument()
	{
		blockWriter.ApplyTo(this);
	}
}
