/*
 * Serializes a collection of text items into a 252-type record split across blocks of at most 8228
 * bytes, where each block after the first starts with type 60. Bind must run before Serialize to
 * fix the item count, the total size and how often an index entry is taken. Serialize writes the
 * two counts and streams every item through WriteCell, which flushes full blocks to the writer and
 * splits long text, formula bytes and runs across continuation blocks. It then hands the collected
 * index entries to EntryRecordWriter. All buffer and item state is released afterwards, so each
 * Bind serves one Serialize.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;

internal sealed class FormulaEncoder : TaggedBlock
{
	internal FormulaEncoder(SaveOptions saveOptions)
	{
		this.SetTag(252);
		this.SetSize(8);
		this.entries = new ArrayList();
		this.saveOptions = saveOptions;
	}

	internal void Bind(IItemCollection items)
	{
		this.items = items;
		this.count = (int)items.Index();
		this.totalSize = items.Flags();
		// The total may not be below the item count; for example, a reported total of 5 with 8
		// items becomes 8.
		if ((long)this.totalSize < (long)this.count)
		{
			this.totalSize = (uint)this.count;
		}
		// One index entry is kept every interval items, with interval at least 8: 100 items give
		// 100/128+1 = 1, raised to 8, while 2000 items give 15+1 = 16.
		this.interval = (uint)Math.Max(this.count / 128 + 1, 8);
	}

	internal uint GetTotalSize()
	{
		return this.totalSize;
	}

	internal void SetTotalSize(uint value)
	{
		this.totalSize = value;
	}

	internal uint GetCount()
	{
		return (uint)this.count;
	}

	internal void SetCount(uint value)
	{
		this.count = (int)value;
	}

	internal void FlushBlock(BinaryStreamWriter writer)
	{
		// Bytes 2 and 3 of the block get its payload length, which is the filled offset minus the
		// 4 header bytes.
		System.Array.Copy(System.BitConverter.GetBytes(this.offset - 4), 0, this.Data, 2, 2);
		writer.WriteBytesCount(this.Data, this.offset);
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		// A block is a 4-byte header plus 8224 payload bytes; byte 0 holds the record type.
		this.Data = new byte[8228];
		this.Data[0] = 252;
		this.offset = 4;
		System.Array.Copy(System.BitConverter.GetBytes(this.totalSize), 0, this.Data, this.offset, 4);
		System.Array.Copy(System.BitConverter.GetBytes(this.count), 0, this.Data, this.offset + 4, 4);
		this.offset += 8;
		for (int i = 0; i < this.count; i++)
		{
			CellText cell = this.items.GetItem(i);
			// Items 0, interval, 2*interval and so on are indexed; the entry captured by WriteCell
			// is stored only after that item is written.
			bool isIndexed = (long)i % (long)((ulong)this.interval) == 0L;
			this.WriteCell(cell, isIndexed, writer);
			if (isIndexed)
			{
				this.entries.Add(this.currentEntry);
			}
		}
		this.FlushBlock(writer);
		this.Data = null;
		this.items = null;
		EntryRecordWriter entryWriter = new EntryRecordWriter();
		entryWriter.WriteEntries(writer, this.entries);
		this.entries.Clear();
		this.entries = null;
		this.offset = this.count = 0;
		this.totalSize = 0U;
	}

	internal void WriteCell(CellText cell, bool isIndexed, BinaryStreamWriter writer)
	{
		// Each cell starts with a 2-byte character count and an options byte; a formula count adds
		// 2 bytes and a run length adds 4.
		int headerSize = 3;
		byte[] runs = null;
		byte[] formulaData = null;
		bool isSingleByte = true;
		byte options = 0;
		int length = 1;
		byte[] textBytes;
		if (cell == null)
		{
			textBytes = new byte[]
			{
				114
			};
		}
		else
		{
			string text = cell.Text;
			if (this.saveOptions.CheckExcelRestriction && text.Length > 32767)
			{
				text = text.Substring(0, 32767);
			}
			length = text.Length;
			if (cell.IsError())
			{
				RowData rowData = (RowData)cell;
				runs = this.BuildRuns(rowData, rowData.Text.Length);
				if (runs != null)
				{
					headerSize += 4;
					options |= 4;
				}
				if (cell.IsFormula())
				{
					options |= 8;
					headerSize += 2;
					formulaData = rowData.ahwv;
				}
			}
			else if (cell.IsFormula())
			{
				options |= 8;
				headerSize += 2;
				formulaData = ((CellData2)cell).ahwv;
			}
			// Text matching NumberPattern is stored as UTF-16 with options bit 1, and any other
			// text as ASCII single bytes.
			if (RegexPatterns.NumberPattern.Match(text).Success)
			{
				if (text.Length == 1)
				{
					textBytes = System.BitConverter.GetBytes((short)text[0]);
				}
				else
				{
					textBytes = Encoding.Unicode.GetBytes(text);
				}
				isSingleByte = false;
				options |= 1;
			}
			else
			{
				textBytes = Encoding.ASCII.GetBytes(text);
			}
		}
		// The header must not straddle blocks, so a block without room for it is flushed and a
		// continuation block is started.
		if (this.offset + headerSize >= this.Data.Length)
		{
			this.FlushBlock(writer);
			this.Data[0] = 60;
			this.offset = 4;
		}
		if (isIndexed)
		{
			this.currentEntry = default(LinkEntry);
			// The entry records the cell's absolute stream position and its offset inside the
			// current block.
			this.currentEntry.Position = (uint)(writer.GetPosition() + this.offset);
			this.currentEntry.Flags = (ushort)this.offset;
		}
		if (runs != null)
		{
			// Cells with runs are kept whole when they fit: if the full cell would overflow the
			// current block, a new block is started first.
			int requiredSize = 3 + textBytes.Length;
			if (formulaData != null)
			{
				requiredSize += 2 + formulaData.Length;
			}
			requiredSize += 4 + runs.Length;
			if (this.offset + requiredSize > this.Data.Length)
			{
				this.FlushBlock(writer);
				this.Data[0] = 60;
				this.offset = 4;
			}
		}
		System.Array.Copy(System.BitConverter.GetBytes(length), 0, this.Data, this.offset, 2);
		this.offset += 2;
		this.Data[this.offset++] = options;
		if (formulaData != null)
		{
			System.Array.Copy(System.BitConverter.GetBytes(formulaData.Length / 4), 0, this.Data, this.offset, 2);
			this.offset += 2;
		}
		if (runs != null)
		{
			System.Array.Copy(System.BitConverter.GetBytes(runs.Length), 0, this.Data, this.offset, 4);
			this.offset += 4;
		}
		if (textBytes.Length + this.offset > this.Data.Length)
		{
			int asciiCount;
			int asciiIndex;
			int unicodeCount;
			if (isSingleByte)
			{
				// Overflowing single-byte text fills the block, then each continuation block
				// carries a flag byte 0 and up to 8223 bytes. With offset 8000 and 600 bytes, 228
				// go here and 372 go after the flag in the next block, leaving offset 377.
				asciiCount = this.Data.Length - this.offset;
				System.Array.Copy(textBytes, 0, this.Data, this.offset, asciiCount);
				this.offset += asciiCount;
				this.FlushBlock(writer);
				this.Data[0] = 60;
				this.offset = 4;
				asciiIndex = asciiCount;
				asciiCount = textBytes.Length - asciiCount;
				while (asciiCount + 1 > 8224)
				{
					this.Data[4] = 0;
					System.Array.Copy(textBytes, asciiIndex, this.Data, 5, 8223);
					asciiCount -= 8223;
					asciiIndex += 8223;
					this.offset = 8228;
					this.FlushBlock(writer);
				}
				this.Data[4] = 0;
				System.Array.Copy(textBytes, asciiIndex, this.Data, 5, asciiCount);
				this.offset = 5 + asciiCount;
			}
			else
			{
				unicodeCount = this.Data.Length - this.offset;
				// UTF-16 chunks are kept even so no character is split, and continuation blocks
				// carry flag byte 1 and up to 8222 bytes.
				if (unicodeCount % 2 == 1)
				{
					unicodeCount--;
				}
				System.Array.Copy(textBytes, 0, this.Data, this.offset, unicodeCount);
				this.offset += unicodeCount;
				this.FlushBlock(writer);
				this.Data[0] = 60;
				this.offset = 4;
				int unicodeIndex = unicodeCount;
				unicodeCount = textBytes.Length - unicodeCount;
				while (unicodeCount + 2 > 8224)
				{
					this.Data[4] = 1;
					System.Array.Copy(textBytes, unicodeIndex, this.Data, 5, 8222);
					unicodeCount -= 8222;
					unicodeIndex += 8222;
					this.offset = 8227;
					this.FlushBlock(writer);
				}
				this.Data[4] = 1;
				System.Array.Copy(textBytes, unicodeIndex, this.Data, 5, unicodeCount);
				this.offset = 5 + unicodeCount;
			}
		}
		else
		{
			System.Array.Copy(textBytes, 0, this.Data, this.offset, textBytes.Length);
			this.offset += textBytes.Length;
		}
		if (formulaData != null)
		{
			if (formulaData.Length + this.offset > this.Data.Length)
			{
				// Formula bytes split only on 4-byte boundaries; with 10 bytes left, 8 are written
				// here and the rest start the next block.
				int fitCount = (this.Data.Length - this.offset) / 4 * 4;
				if (fitCount != 0)
				{
					System.Array.Copy(formulaData, 0, this.Data, this.offset, fitCount);
					this.offset += fitCount;
					this.FlushBlock(writer);
					this.Data[0] = 60;
					System.Array.Copy(formulaData, fitCount, this.Data, 4, formulaData.Length - fitCount);
					this.offset = formulaData.Length - fitCount + 4;
				}
				else
				{
					this.FlushBlock(writer);
					this.Data[0] = 60;
					System.Array.Copy(formulaData, 0, this.Data, 4, formulaData.Length);
					this.offset = formulaData.Length + 4;
				}
			}
			else
			{
				System.Array.Copy(formulaData, 0, this.Data, this.offset, formulaData.Length);
				this.offset += formulaData.Length;
			}
		}
		if (runs != null)
		{
			if (runs.Length + this.offset > this.Data.Length)
			{
				// Runs fill the block and continue in whole 8224-byte blocks without a flag byte;
				// this path returns because nothing follows the runs.
				int runCount = this.Data.Length - this.offset;
				System.Array.Copy(runs, 0, this.Data, this.offset, runCount);
				this.offset += runCount;
				this.FlushBlock(writer);
				this.Data[0] = 60;
				this.offset = 4;
				int runIndex = runCount;
				runCount = runs.Length - runCount;
				while (runCount > 8224)
				{
					System.Array.Copy(runs, runIndex, this.Data, 4, 8224);
					runCount -= 8224;
					runIndex += 8224;
					this.offset = 8228;
					this.FlushBlock(writer);
				}
				System.Array.Copy(runs, runIndex, this.Data, 4, runCount);
				this.offset = 4 + runCount;
				return;
			}
			System.Array.Copy(runs, 0, this.Data, this.offset, runs.Length);
			this.offset += runs.Length;
		}
	}

	/// <summary>
	/// Returns null when there are no runs. Otherwise it returns one byte array holding a 14-byte
	/// header, the runs' concatenated text in UTF-16, and 6 bytes per run with its start character,
	/// bxnl and bxnm. Two runs "ab" and "cde" give 14 + 12 + 10 = 36 bytes, a length field of 32
	/// and start positions 0 and 2.
	/// </summary>
	private byte[] BuildRuns(RowData rowData, int textLength)
	{
		if (rowData.asio.Count == 0)
		{
			return null;
		}
		StringBuilder text = new StringBuilder();
		int size = 14 + rowData.asio.Count * 6;
		for (int i = 0; i < rowData.asio.Count; i++)
		{
			text.Append(rowData.asio[i].bxnn);
			size += rowData.asio[i].bxnn.Length * 2;
		}
		byte[] result = new byte[size];
		int position = 0;
		result[position] = 1;
		position += 2;
		System.Array.Copy(System.BitConverter.GetBytes(size - 4), 0, result, position, 2);
		position += 2;
		System.Array.Copy(System.BitConverter.GetBytes(rowData.asin), 0, result, position, 2);
		position += 2;
		result[position] = rowData.asim;
		position += 2;
		System.Array.Copy(System.BitConverter.GetBytes(rowData.asio.Count), 0, result, position, 2);
		position += 2;
		System.Array.Copy(System.BitConverter.GetBytes(text.Length), 0, result, position, 2);
		position += 2;
		System.Array.Copy(System.BitConverter.GetBytes(text.Length), 0, result, position, 2);
		position += 2;
		System.Array.Copy(Encoding.Unicode.GetBytes(text.ToString()), 0, result, position, text.Length * 2);
		position += text.Length * 2;
		int charIndex = 0;
		for (int j = 0; j < rowData.asio.Count; j++)
		{
			CellRun run = rowData.asio[j];
			System.Array.Copy(System.BitConverter.GetBytes(charIndex), 0, result, position, 2);
			System.Array.Copy(System.BitConverter.GetBytes(run.bxnl), 0, result, position + 2, 2);
			System.Array.Copy(System.BitConverter.GetBytes(run.bxnm), 0, result, position + 4, 2);
			charIndex += run.bxnn.Length;
			position += 6;
		}
		return result;
	}

	private uint totalSize;

	private int count;

	private uint interval;

	private ArrayList entries;

	internal int offset;

	private IItemCollection items;

	private SaveOptions saveOptions;

	private LinkEntry currentEntry;
}
