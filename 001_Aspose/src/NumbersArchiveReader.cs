/*
 * Parses a container stream whose entries the base StreamDirectoryReader reads by index, turning
 * them into typed entry objects and assembling content segments. When entries exist and the format
 * id matches, the constructor first validates the header and picks a decoder from its signature.
 * It then joins the decoded data blocks into ExpandedData, wraps the named entries, and reads four
 * paged tables. Last, it slices ExpandedData and the string table's trailing data into Segments
 * and Strings. The order matters: InitCodec sets Codec before ReadDataBlocks uses it, and
 * ReadEntries sets StringTable before BuildSegments reads it. ReadTables fills FormulaRefs and
 * ExternalRefs, which BuildSegments walks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class NumbersArchiveReader : StreamDirectoryReader
{
	public NumbersArchiveReader(Stream stream) : base(stream)
	{
		// With zero entries, Entries stays null. With a different format id, Entries is allocated
		// but left all null and Header is never set.
		if (this.EntryCount > 0U)
		{
			this.Entries = new ArchiveEntryBase[(int)this.EntryCount];
			if (this.FormatId == global::StringTable.GetString(-301412446))
			{
				// Entry 0 holds the header, and its two size fields are checked before any other
				// entry is read.
				this.Header = new FileHeader(this.ReadEntry(0U));
				this.Entries[0] = this.Header;
				if (this.Header.SectionSize != 65001U)
				{
					throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301273652));
				}
				if (this.Header.ShortSectorSize != 8U)
				{
					throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301273795) + this.Header.ShortSectorSize.ToString());
				}
				this.InitCodec();
				this.ReadDataBlocks();
				this.ReadEntries();
				this.ReadTables();
				this.BuildSegments();
				// Any slot that none of the passes above filled gets a generic entry read by its
				// index.
				for (int i = 0; i < (int)this.EntryCount; i++)
				{
					if (this.Entries[i] == null)
					{
						this.Entries[i] = new ArchiveEntryBase(this.ReadEntry((uint)i));
					}
				}
			}
		}
	}

	public string GetTitle()
	{
		return this.Header.DocumentName;
	}

	public string GetName()
	{
		return this.Header.GetDocumentTitle();
	}

	private void ReadDataBlocks()
	{
		// Bit 0 of ChecksumFlag selects the short trailer that StripBlockTrailers removes last.
		// Each set bit above bit 0 counts one more length-prefixed trailer layer.
		bool hasChecksum = (this.Header.ChecksumFlag & 1) > 0;
		int layers = this.CountChecksumLayers(this.Header.ChecksumFlag);
		BlockVisitor output = new BlockVisitor(128);
		// Header.Version is used as the number of data blocks, which sit at entries 1 to Version.
		// Each raw block is also kept in Entries as a ByteBlob.
		for (int i = 0; i < (int)this.Header.Version; i++)
		{
			byte[] block = this.ReadEntry((uint)(i + 1));
			this.Entries[this.EntryIndex((uint)(i + 1))] = new ByteBlob(block);
			// Trailers are stripped before decoding. When Codec is null (signature 1), the
			// stripped bytes are appended as they are.
			byte[] v = (this.Codec == null) ? this.StripBlockTrailers(block, layers, hasChecksum) : this.Codec.Transform(this.StripBlockTrailers(block, layers, hasChecksum));
			output.Append(v);
		}
		this.ExpandedData = output.ToArray(true);
	}

	private void InitCodec()
	{
		// Signature 1 leaves Codec null, 2 selects CompressedStreamDecoder, and 17480 builds a
		// HuffmanDecoder from its own entries. Any other value is a format error.
		switch (this.Header.Signature)
		{
		case 1:
			return;
		case 2:
			this.Codec = new CompressedStreamDecoder();
			return;
		case 17480:
			this.InitHuffmanCodec();
			return;
		}
		throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301273832));
	}

	private void InitHuffmanCodec()
	{
		// The decoder header is entry ExtendedCount, followed by ExtendedStart - 1 source entries.
		// For example, ExtendedCount 10 with ExtendedStart 3 reads entries 10, 11 and 12.
		byte[] block = this.ReadEntry(this.Header.ExtendedCount);
		HuffmanDecoder decoder = new HuffmanDecoder(block);
		this.Entries[this.EntryIndex(this.Header.ExtendedCount)] = new CodecHeaderEntry(block);
		for (uint i = 0U; i < this.Header.ExtendedStart - 1U; i += 1U)
		{
			block = this.ReadEntry(this.Header.ExtendedCount + i + 1U);
			decoder.LoadSource(block);
			this.Entries[this.EntryIndex(this.Header.ExtendedCount + i + 1U)] = new CodecDataEntry(block);
		}
		this.Codec = decoder;
	}

	private int CountChecksumLayers(ushort flags)
	{
		// Counts the set bits above bit 0; the loop stops once flags falls to 0 or 1. For example,
		// flags 11 (binary 1011) counts bit 1, shifts to 5, skips, shifts to 2, counts again and
		// stops at 1, giving 2.
		int count = 0;
		while (flags > 1)
		{
			if ((flags & 2) > 0)
			{
				count++;
			}
			flags = (ushort)(flags >> 1);
		}
		return count;
	}

	private byte[] StripBlockTrailers(byte[] block, int layers, bool hasChecksum)
	{
		// Each layer's length is read from the current end of the block, so layers come off from
		// the outermost inward.
		for (int i = 0; i < layers; i++)
		{
			int length = this.ReadTrailerLength(block);
			block = BinaryHelper2.SliceBytes(block, 0L, (long)(block.Length - length));
		}
		if (hasChecksum)
		{
			// The low two bits of the last byte give a trailer size of 1 to 4. For example, a last
			// byte of 6 gives (6 & 3) + 1 = 3 bytes removed.
			int size = ((int)block[block.Length - 1] & 3) + 1;
			block = BinaryHelper2.SliceBytes(block, 0L, (long)(block.Length - size));
		}
		return block;
	}

	private int ReadTrailerLength(byte[] block)
	{
		int value = 0;
		// Reads up to the last four bytes as a base-128 number, seven bits per byte, most
		// significant first. A byte greater than 128 (but not 128 itself) restarts the value at
		// that byte. For example, bytes 1 and 5 give 1 << 7 | 5 = 133.
		for (int i = Math.Max(block.Length - 4, 0); i < block.Length; i++)
		{
			if (block[i] > 128)
			{
				value = 0;
			}
			value = (value << 7 | (int)(block[i] & 127));
		}
		return value;
	}

	private void ReadEntries()
	{
		// Entries from RootStart to the end are named. Four reserved names get specialised
		// wrappers, and any other entry whose data DetectFormat recognises becomes an ImageEntry.
		for (uint index = this.Header.RootStart; index < this.EntryCount; index += 1U)
		{
			int i = (int)index;
			this.Entries[i] = new ArchiveEntryBase(this.ReadEntry(index));
			string name = this.Entries[i].Name;
			if (!(name == global::StringTable.GetString(-301273743)))
			{
				if (!(name == global::StringTable.GetString(-301273746)))
				{
					if (!(name == global::StringTable.GetString(-301354389)))
					{
						if (!(name == global::StringTable.GetString(-301273765)))
						{
							string format = BinaryHelper2.DetectFormat(this.Entries[i].Data);
							if (format != null)
							{
								this.Entries[i] = new ImageEntry(this.Entries[i], format);
							}
						}
						else
						{
							this.Entries[i] = new EncryptedStreamReader(this.Entries[i]);
						}
					}
					else
					{
						this.Entries[i] = new ArchiveHeader2(this.Entries[i]);
					}
				}
				else
				{
					this.Entries[i] = new EmbeddedTemplateLoader(this.Entries[i]);
					this.Index = (EmbeddedTemplateLoader)this.Entries[i];
				}
			}
			else
			{
				this.Entries[i] = new StringBlock(this.Entries[i]);
				// BuildSegments reads StringTable to split the data into chunks. If no entry
				// carries this name, it stays null.
				this.StringTable = (StringBlock)this.Entries[i];
			}
		}
	}

	private void ReadTables()
	{
		// ReadCellRecords runs last because ReadTableHeader replaces CellRecords with a new empty
		// list on every call. Calling another table reader after it would drop the parsed records.
		this.ReadFormulaRefs();
		this.ReadExternalRefs();
		this.ReadLinkRefs();
		this.ReadCellRecords();
	}

	private void ReadFormulaRefs()
	{
		// uint.MaxValue in a start field marks the table as absent and leaves its list null. A
		// table has a header entry at start and PageCount page entries from start + 1.
		if (this.Header.DifatStart != uint.MaxValue)
		{
			this.FormulaRefs = new List<SeriesData>();
			TableHeader header = new TableHeader(this.ReadEntry(this.Header.DifatStart), global::StringTable.GetString(-301273776));
			this.Entries[this.EntryIndex(this.Header.DifatStart)] = header;
			header.Parse();
			for (uint pageIndex = 0U; pageIndex < header.Info.PageCount; pageIndex += 1U)
			{
				TablePage page = new TablePage(this.ReadEntry(this.Header.DifatStart + pageIndex + 1U), header);
				page.Parse();
				this.Entries[this.EntryIndex(this.Header.DifatStart + pageIndex + 1U)] = page;
				for (int i = 0; i < page.RowKeys.Length; i++)
				{
					IndexList list = (IndexList)page.Rows[i][1];
					// Column 1 of each row is an index list; items 0, 2 and 3 are passed with the
					// row key.
					this.FormulaRefs.Add(new SeriesData(page.RowKeys[i], list[0], list[2], list[3]));
				}
			}
		}
	}

	private void ReadExternalRefs()
	{
		if (this.Header.MiniFatStart != uint.MaxValue)
		{
			this.ExternalRefs = new List<GridDescriptor>();
			Hashtable strings = new Hashtable();
			TableHeader header = this.ReadTableHeader(this.Header.MiniFatStart, global::StringTable.GetString(-301276485), strings);
			for (uint pageIndex = 0U; pageIndex < header.Info.PageCount; pageIndex += 1U)
			{
				TablePage page = new TablePage(this.ReadEntry(this.Header.MiniFatStart + pageIndex + 1U), header);
				this.Entries[this.EntryIndex(this.Header.MiniFatStart + pageIndex + 1U)] = page;
				page.Parse();
				for (int i = 0; i < page.RowKeys.Length; i++)
				{
					IndexList list = (IndexList)page.Rows[i][2];
					// Row keys here go through int.Parse, so a non-numeric key throws
					// FormatException. Item 0 indexes the merged string heaps.
					this.ExternalRefs.Add(new GridDescriptor(int.Parse(page.RowKeys[i]), (string)strings[list[0]], list[1], list[2], list[3], list[4]));
				}
			}
		}
	}

	private void ReadLinkRefs()
	{
		if (this.Header.RangeStart != uint.MaxValue)
		{
			this.LinkRefs = new List<NameEntry>();
			Hashtable strings = new Hashtable();
			TableHeader header = this.ReadTableHeader(this.Header.RangeStart, global::StringTable.GetString(-301276498), strings);
			for (uint pageIndex = 0U; pageIndex < header.Info.PageCount; pageIndex += 1U)
			{
				TablePage page = new TablePage(this.ReadEntry(this.Header.RangeStart + pageIndex + 1U), header);
				this.Entries[this.EntryIndex(this.Header.RangeStart + pageIndex + 1U)] = page;
				page.Parse();
				for (int i = 0; i < page.RowKeys.Length; i++)
				{
					IndexList list = (IndexList)page.Rows[i][1];
					NameEntry entry = new NameEntry(page.RowKeys[i], (string)strings[list[0]], list[1]);
					this.LinkRefs.Add(entry);
				}
			}
		}
	}

	private void ReadCellRecords()
	{
		if (this.Header.FatStart != uint.MaxValue)
		{
			this.CellRecords = new List<SheetSettingsInfo>();
			Hashtable strings = new Hashtable();
			TableHeader header = this.ReadTableHeader(this.Header.FatStart, global::StringTable.GetString(-301276516), strings);
			for (uint pageIndex = 0U; pageIndex < header.Info.PageCount; pageIndex += 1U)
			{
				TablePage page = new TablePage(this.ReadEntry(this.Header.FatStart + pageIndex + 1U), header);
				this.Entries[this.EntryIndex(this.Header.FatStart + pageIndex + 1U)] = page;
				page.Parse();
				// Each row yields one record. Only the row's first key is read, because the loop
				// body ends with a break.
				for (int i = 0; i < page.Rows.Length; i++)
				{
					SheetSettingsInfo info = new SheetSettingsInfo();
					info.reference = page.RowKeys[i];
					foreach (object key in page.Rows[i].Keys)
					{
						IndexList list = (IndexList)page.Rows[i][key];
						info.width = list[0];
						info.height = list[1];
						info.name = (string)strings[list[2]];
						info.zOrder = list[3];
						// The item layout depends on zOrder and the list length. Above 0, 7 or 8
						// items carry a row index before left and top (8 skips item 4), and 9
						// items add column and level indexes. Otherwise, 6 items hold only left
						// and top, 7 skips item 4, and 8 or 9 add column and level. Any other
						// length is a format error.
						if (info.zOrder > 0)
						{
							switch (list.GetCount())
							{
							case 7:
								info.rowIndex = list[4];
								info.left = list[5];
								info.top = list[6];
								break;
							case 8:
								info.rowIndex = list[5];
								info.left = list[6];
								info.top = list[7];
								break;
							case 9:
								info.rowIndex = list[4];
								info.columnIndex = list[5];
								info.levelIndex = list[6];
								info.left = list[7];
								info.top = list[8];
								break;
							default:
								throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301276532));
							}
						}
						else
						{
							switch (list.GetCount())
							{
							case 6:
								info.left = list[4];
								info.top = list[5];
								break;
							case 7:
								info.left = list[5];
								info.top = list[6];
								break;
							case 8:
								info.columnIndex = list[4];
								info.levelIndex = list[5];
								info.left = list[6];
								info.top = list[7];
								break;
							case 9:
								info.columnIndex = list[5];
								info.levelIndex = list[6];
								info.left = list[7];
								info.top = list[8];
								break;
							default:
								throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301276532));
							}
						}
						break;
					}
					this.CellRecords.Add(info);
				}
			}
		}
	}

	private TableHeader ReadTableHeader(uint start, string name, Hashtable strings)
	{
		this.CellRecords = new List<SheetSettingsInfo>();
		TableHeader header = new TableHeader(this.ReadEntry(start), name);
		this.Entries[this.EntryIndex(start)] = header;
		header.Parse();
		int keyOffset = 0;
		// Heap i sits at entry start + PageCount + 1 + i. Keys from heap i are offset by i × 65536
		// so indexes from different heaps stay apart; key 5 in the second heap is stored as 65541.
		for (uint i = 0U; i < header.Info.HeapCount; i += 1U)
		{
			uint index = start + header.Info.PageCount + 1U + i;
			StringHeapReader heap = new StringHeapReader(this.ReadEntry(index));
			this.Entries[this.EntryIndex(index)] = heap;
			foreach (int key in heap.Entries.Keys)
			{
				strings[key + keyOffset] = heap.Entries[key];
			}
			keyOffset += 65536;
		}
		return header;
	}

	private int EntryIndex(uint index)
	{
		// Every index taken from header fields passes through here, so an out-of-range value
		// becomes a format error rather than IndexOutOfRangeException.
		if (index >= (uint)this.Entries.Length)
		{
			throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301276532));
		}
		return (int)index;
	}

	private void BuildSegments()
	{
		byte[] data = null;
		byte[] trailing = null;
		uint[] sizes;
		// Without a string table or chunk offsets, all of ExpandedData is the source and sizes has
		// one element. Otherwise chunk k runs from ChunkOffsets[k] to ChunkOffsets[k + 1].
		if (this.StringTable == null || this.StringTable.ChunkOffsets.Length == 0)
		{
			sizes = new uint[1];
			data = this.ExpandedData;
		}
		else
		{
			trailing = this.StringTable.GetTrailingData();
			sizes = new uint[this.StringTable.ChunkOffsets.Length];
			for (int i = 0; i < sizes.Length - 1; i++)
			{
				sizes[i] = this.StringTable.ChunkOffsets[i + 1] - this.StringTable.ChunkOffsets[i];
			}
			// The last chunk ends at the end of the trailing data when there is any, and otherwise
			// at the end of ExpandedData.
			if (trailing != null && trailing.Length != 0)
			{
				sizes[this.StringTable.ChunkOffsets.Length - 1] = (uint)((long)trailing.Length - (long)((ulong)this.StringTable.ChunkOffsets[this.StringTable.ChunkOffsets.Length - 1]));
			}
			else
			{
				sizes[this.StringTable.ChunkOffsets.Length - 1] = (uint)this.ExpandedData.Length - this.StringTable.ChunkOffsets[this.StringTable.ChunkOffsets.Length - 1];
			}
			// Chunk 0, clipped to ExpandedData, is the segment source. For example, offsets 0 and
			// 100 give sizes[0] = 100 and data = the first 100 bytes.
			uint size = sizes[0];
			size = (uint)Math.Min((long)size, (long)this.ExpandedData.Length - (long)((ulong)this.StringTable.ChunkOffsets[0]));
			data = BinaryHelper2.SliceBytes(this.ExpandedData, (long)this.StringTable.ChunkOffsets[0], (long)((ulong)size));
		}
		int gridIndex = 0;
		// Each series yields one segment of ThirdValue bytes at SecondValue. It then takes
		// FirstValue grids from ExternalRefs in order, each reading Stride bytes right after the
		// previous part.
		foreach (SeriesData series in this.FormulaRefs)
		{
			int length = series.ThirdValue;
			int position = series.SecondValue + length;
			// Clipping example: with data length 50, SecondValue 40 and ThirdValue 20, position
			// becomes 49 and length 9.
			if (position >= data.Length)
			{
				position = data.Length - 1;
				length = position - series.SecondValue;
			}
			byte[] segment = BinaryHelper2.SliceBytes(data, (long)series.SecondValue, (long)length);
			for (int j = 0; j < (int)series.FirstValue; j++)
			{
				if (this.ExternalRefs == null || gridIndex >= this.ExternalRefs.Count)
				{
					throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301276532));
				}
				GridDescriptor grid = this.ExternalRefs[gridIndex];
				byte[] part = BinaryHelper2.SliceBytes(data, (long)position, (long)grid.Stride);
				// Records where the grid's bytes came from and the index its segment will have in
				// Segments.
				grid.Offset = position;
				grid.SegmentIndex = this.Segments.Count;
				position += grid.Stride;
				// The buffer grows by each part's length, and the part is written from target
				// onward, so target must lie within the current segment.
				byte[] combined = new byte[segment.Length + part.Length];
				segment.CopyTo(combined, 0);
				int target = grid.Start - series.SecondValue;
				if (target < 0 || target > segment.Length)
				{
					throw new CellsException(ExceptionType.FileFormat, global::StringTable.GetString(-301276532));
				}
				part.CopyTo(combined, target);
				segment = combined;
				gridIndex++;
			}
			this.Segments.Add(segment);
		}
		// Chunks after the first come from the trailing data and are decoded as UTF-8. A chunk
		// whose start is at or past the end of the trailing data is skipped.
		for (int k = 1; k < sizes.Length; k++)
		{
			if (trailing != null && trailing.Length > this.StringTable.ChunkOffsets[k])
			{
				uint size = sizes[k];
				size = Math.Min(size, (uint)((long)trailing.Length - (long)((ulong)this.StringTable.ChunkOffsets[k])));
				this.Strings.Add(Encoding.UTF8.GetString(BinaryHelper2.SliceBytes(trailing, (long)this.StringTable.ChunkOffsets[k], (long)((ulong)size))));
			}
		}
	}

	public FileHeader Header;

	/// <summary>
	/// One segment per FormulaRefs series, in the same order.
	/// </summary>
	public List<byte[]> Segments = new List<byte[]>();

	public List<string> Strings = new List<string>();

	public List<SeriesData> FormulaRefs;

	public List<GridDescriptor> ExternalRefs;

	public List<NameEntry> LinkRefs;

	public List<SheetSettingsInfo> CellRecords;

	public byte[] ExpandedData;

	/// <summary>
	/// Null when the header signature is 1.
	/// </summary>
	public IBytesTransformer Codec;

	public StringBlock StringTable;

	public EmbeddedTemplateLoader Index;
}
