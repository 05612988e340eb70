/*
 * Reads a table of text entries from a record stream into the workbook's item collection.
 * ReadRecords needs a record with code 159 first, and then stores each following code-19 record as
 * a CellText numbered 0, 1, 2 and so on. ReadEntry parses one entry: flags, text, optional 4-byte
 * runs with font indices remapped through fontMap, and an optional rich-text section split into
 * CellRun pieces. It returns the most specific CellText form the data allows.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class WorkbookReader3
{
	[FieldFlag]
	private Aspose.Cells.Workbook workbook;

	internal WorkbookReader3(Aspose.Cells.Workbook book)
	{
		workbook = book;
	}

	internal void ReadRecords(RecordStream stream, System.Collections.Hashtable fontMap)
	{
		if (stream.agfr() != 159)
		{
			return;
		}
		IItemCollection items = workbook.Worksheets.cjbz;
		// The int read here is discarded.
		System.BitConverter.ToInt32(stream.agfz(), 0);
		int index = 0;
		while (true)
		{
			// Stops at the first record whose code is not 19.
			if (stream.agfr() != 19)
			{
				break;
			}
			CellText entry = ReadEntry(stream.agfz(), 0, fontMap);
			entry.Extra = index;
			items.Store(entry);
			index++;
		}
	}

	internal static CellText ReadEntry(byte[] data, int offset, System.Collections.Hashtable fontMap)
	{
		// Bit 0 of the flag byte marks runs, and bit 1 marks rich text.
		bool hasRuns = (data[offset] & 1) != 0;
		RowData rich;
		byte[] runs;
		int runIndex;
		string runText;
		CellRun previous;
		string text;
		CellText result;
		int previousStart;
		CellRun run;
		int fontIndex, count, start, runCount, runFont;
		CellRun single;
		bool hasRichText = (data[offset] & 2) != 0;
		offset++;
		text = null;
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		runs = null;
		rich = null;
		result = null;
		if (hasRuns)
		{
			runCount = System.BitConverter.ToInt32(data, offset);
			// Rejects counts whose 4-byte runs cannot fit after the count field. For example, with
			// 30 bytes and offset 10, at most (30-10-4)/4 = 4 runs are allowed.
			if (runCount < 0 || runCount > (data.Length - offset - 4) / 4)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			runs = new byte[runCount * 4];
			offset += 4;
			for (runIndex = 0; runIndex < runCount; runIndex++)
			{
				System.Array.Copy((System.Array)data, offset, (System.Array)runs, runIndex * 4, 4);
				runFont = System.BitConverter.ToUInt16(data, offset + 2);
				// Font indices below fontMap.Count are replaced by their mapped value, and larger
				// ones are kept as read.
				if (runFont < fontMap.Count)
				{
					System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)(int)fontMap[(object)runFont]), 0, (System.Array)runs, runIndex * 4 + 2, 2);
				}
				offset += 4;
			}
		}
		if (hasRichText)
		{
			runText = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
			if (!string.IsNullOrEmpty(runText))
			{
				rich = new RowData();
				int total = System.BitConverter.ToInt32(data, offset);
				offset += 4;
				previous = null;
				previousStart = 0;
				// Each rich run takes 6 bytes: a start position, then bxnl and bxnm. The loop
				// stops at the count, at the end of the data, or at a start beyond the text. A run
				// is added before its start is checked. Each run's text reaches up to the next
				// run's start, so "Hello" with starts 0 and 2 gives "He" and "llo".
				for (count = 0; count < total && offset < data.Length; offset += 6, count++)
				{
					run = new CellRun();
					rich.asio.mra(run);
					start = System.BitConverter.ToUInt16(data, offset);
					if (start >= runText.Length)
					{
						break;
					}
					run.bxnl = System.BitConverter.ToUInt16(data, offset + 2);
					run.bxnm = System.BitConverter.ToUInt16(data, offset + 4);
					if (previous != null)
					{
						previous.bxnn = runText.Substring(previousStart, start - previousStart);
					}
					previous = run;
					previousStart = start;
				}
				if (previous != null)
				{
					previous.bxnn = runText.Substring(previousStart);
				}
				// After the runs come a ushort font index, remapped as above, and a byte stored in
				// asim.
				fontIndex = System.BitConverter.ToUInt16(data, offset);
				if (fontIndex < fontMap.Count)
				{
					fontIndex = (int)fontMap[(object)fontIndex];
				}
				rich.asin = fontIndex;
				rich.asim = data[offset + 2];
				// When no run was read, a single run carries the whole rich text.
				if (rich.asio.Count == 0)
				{
					single = new CellRun();
					rich.asio.mra(single);
					System.BitConverter.ToUInt16(data, offset);
					single.bxnn = runText;
				}
			}
		}
		// Rich text wins over plain runs, and plain runs win over bare text.
		if (rich != null)
		{
			rich.asip(text, runs);
			result = rich;
		}
		else if (runs != null)
		{
			result = new CellData2(text, runs, 0);
		}
		else
		{
			result = new CellText(text, 0);
		}
		return result;
	}
}
