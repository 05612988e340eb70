/*
 * Reads a binary structure through a SegmentReader and fills the given ScriptSession in a fixed
 * order. First come four header bytes, then four engine tables read from a position the header
 * object supplies. Next a new ArchiveModel becomes the current cell, named after the first
 * non-empty celv entry, followed by the cell's own tables. Depending on session.IsLocked, the
 * builder then reads either a glyph map or a secondary channel. Every helper is built on the same
 * SegmentReader, so each step depends on the seek position left by the one before.
 */
using System.Text;

internal sealed class ImageBuilder
{
	private SegmentReader reader;

	private ScriptSession session;

	private TableBuilder3 tableBuilder;

	private StreamContentWriter streamWriter;

	private HuffmanTableDecoder symbolDecoder;

	private FontMapReader glyphMapReader;

	private TableReader3 tableReader;

	public ImageBuilder(SegmentReader cryptHeader, ScriptSession cryptContext)
	{
		reader = cryptHeader;
		session = cryptContext;
		tableBuilder = new TableBuilder3(cryptHeader);
		streamWriter = new StreamContentWriter(this, cryptHeader);
		symbolDecoder = new HuffmanTableDecoder(cryptContext, cryptHeader);
		glyphMapReader = new FontMapReader(cryptContext, cryptHeader);
		tableReader = new TableReader3(cryptContext, cryptHeader);
	}

	public ScriptSession Build()
	{
		session.GetEngineRef().celu().dgsh().ecrp(reader.ReadByte());
		session.GetEngineRef().celu().dgsh().ecrr(reader.ReadByte());
		session.GetEngineRef().celu().dgsh().ecrt(reader.ReadByte());
		int num;
		// The fourth byte is read with ReadByteAlt and must lie between 0 and 4; a value such as 5
		// throws ybk before any table is read.
		byte b = reader.ReadByteAlt();
		session.GetEngineRef().celu().dgsh().ecrv(b);
		if (b < 0 || b > 4)
		{
			throw new ybk(string.Format("R value is out of range: {0}", b));
		}
		reader.SeekAbsolute(session.GetEngineRef().celu().dgsh().ecrs());
		tableBuilder.Build(session.GetEngineRef().celv());
		tableBuilder.Build(session.GetEngineRef().celw());
		tableBuilder.Build(session.GetEngineRef().celx());
		tableBuilder.Build(session.GetEngineRef().cely());
		session.SetCurrentCell(new ArchiveModel(session, true));
		FindDocumentId(out var documentIDLen, out var documentIDString);
		session.GetCurrentCell().SetPendingName(documentIDString);
		session.GetCurrentCell().SetErrorCount(documentIDLen);
		// The index found in celv is reused to pick the celw segment that is decoded into the new
		// cell.
		session.GetEngineRef().celw().GetSegmentRange(documentIDLen, out var startPos, out var length);
		streamWriter.CopyDecodedStream(session.GetCurrentCell(), session.GetEngineRef().celw().ToDataArray(), startPos, length);
		reader.SeekAbsolute(session.GetCurrentCell().GetRenderer().giao());
		tableBuilder.Build(session.GetCurrentCell().GetPrimaryChannel());
		symbolDecoder.ReadSymbolTable(session.GetCurrentCell().GetStore());
		if (!session.IsLocked())
		{
			glyphMapReader.LoadGlyphMap(session.GetCurrentCell().GetCache2());
		}
		if (session.IsLocked())
		{
			reader.SeekAbsolute(session.GetCurrentCell().GetRenderer().gibs());
			tableBuilder.Build(session.GetCurrentCell().GetSecondaryChannel());
			// The children array is sized from the secondary channel's segment count. Slot i gets
			// a new ContextBase3 filled from segment i of that channel.
			session.GetCurrentCell().SetChildren(new ContextBase3[session.GetCurrentCell().GetSecondaryChannel().GetSegmentCount()]);
			for (num = 0; num < session.GetCurrentCell().GetSecondaryChannel().GetSegmentCount(); num++)
			{
				session.GetCurrentCell().GetChildren()[num] = new ContextBase3(session.GetCurrentCell());
				session.GetCurrentCell().GetSecondaryChannel().GetSegmentRange(num, out startPos, out length);
				streamWriter.CopyDecodedStream(session.GetCurrentCell().GetChildren()[num], session.GetCurrentCell().GetSecondaryChannel().ToDataArray(), startPos, length);
			}
			tableReader.ReadPayload(session.GetCurrentCell().GetSink());
		}
		session.GetEngineRef().celu().dgsg(SelectLimit((ushort)session.GetEngineRef().cely().GetSegmentCount()));
		LoadCellStatus(session.GetCurrentCell());
		session.EndUpdate();
		return session;
	}

	/// <summary>
	/// Returns 0 when the renderer's ghzx value is 1. Otherwise the result depends on the length:
	/// below 1240 gives 107, below 33900 gives 1131, and anything larger gives 32768. For example,
	/// a length of 2000 gives 1131.
	/// </summary>
	internal int SelectLimit(ushort pLength)
	{
		int result;
		if (session.GetCurrentCell().GetRenderer().ghzx() == 1)
		{
			result = 0;
		}
		else if (pLength < 1240)
		{
			result = 107;
		}
		else if (pLength < 33900)
		{
			result = 1131;
		}
		else
		{
			result = 32768;
		}
		return result;
	}

	/// <summary>
	/// Scans the celv segments in order and takes the first one whose first byte is non-zero,
	/// decoding its whole range as ASCII. If no segment qualifies, the outputs stay at index 0 and
	/// an empty string.
	/// </summary>
	private void FindDocumentId(out int documentIDLen, out string documentIDString)
	{
		SegmentedBuffer segments = session.GetEngineRef().celv();
		documentIDLen = 0;
		documentIDString = string.Empty;
		for (int i = 0; i < segments.GetSegmentCount(); i++)
		{
			segments.GetSegmentRange(i, out var startPos, out var length);
			if (segments.ToDataArray()[startPos] != 0)
			{
				documentIDString = Encoding.ASCII.GetString(segments.ToDataArray(), startPos, length);
				documentIDLen = i;
				break;
			}
		}
	}

	private void LoadCellStatus(ArchiveModel encryptionKey)
	{
		encryptionKey.LoadStatus();
	}
}
