/// <summary>
/// Reads a seekable stream that holds a directory of named entries, some stored raw and some
/// compressed in fixed-size blocks, and returns their bytes plus a table-of-contents tree. The
/// constructor's steps must run in order: ReadDirectory fills Entries and contentOffset,
/// ReadResetTable builds blockOffsets from them, ReadControlData sets windowSize and
/// blocksPerReset, CreateDecoder sizes the LzxDecoder from windowSize, and ReadSystemInfo fills the
/// text settings. ReadEntryBytes serves every entry read, either straight from the stream through
/// ReadRaw or through ReadCompressed and DecompressBlock, which share one decoder's state.
/// GetTableOfContents parses one entry's markup into SheetNode objects with the help of ReadList
/// and caches the root.
/// </summary>
internal sealed class ChmFile
{
	/// <summary>
	/// Maps each lower-cased entry path to its EntryHeader. Hashtable.Add throws on a repeated
	/// lower-cased path, and that aborts the constructor.
	/// </summary>
	internal System.Collections.Hashtable Entries = new System.Collections.Hashtable();

	/// <summary>
	/// Stream position that raw entry offsets and compressed block offsets are measured from, taken
	/// from the file header's TotalLength.
	/// </summary>
	private long contentOffset;

	/// <summary>
	/// Uncompressed size of one compressed block. ReadCompressed divides positions by it, so it
	/// must be non-zero whenever CanDecompress is true.
	/// </summary>
	private uint blockSize;

	/// <summary>
	/// Number of consecutive blocks decoded between decoder resets. DecompressBlock replays blocks
	/// from the last multiple of it.
	/// </summary>
	private uint blocksPerReset;

	/// <summary>
	/// Absolute stream positions of each compressed block plus one closing sentinel, so block i
	/// spans blockOffsets[i] up to blockOffsets[i + 1].
	/// </summary>
	private long[] blockOffsets;

	private uint windowSize;

	private LzxDecoder decoder;

	private int currentIndex = -1;

	private System.IO.Stream stream;

	private System.Collections.Hashtable referenceTitles;

	private string defaultTopic;

	private string contentsFile;

	private string indexFile;

	private string title;

	private string compilerVersion;

	private int pageCount;

	/// <summary>
	/// Set false when the compressed-entry tables are missing or too short. ReadEntryBytes then
	/// returns null for any entry whose GetVersion is not 0.
	/// </summary>
	public bool CanDecompress;

	/// <summary>
	/// Cached result of GetTableOfContents. It stays null while the entry is missing or unreadable,
	/// so later calls try again.
	/// </summary>
	private SheetNode tableOfContents;

	public ChmFile(System.IO.Stream input)
	{
		stream = input;
		ReadDirectory();
		ReadResetTable();
		ReadControlData();
		CreateDecoder();
		ReadSystemInfo(string.Empty);
	}

	private void ReadDirectory()
	{
		// The first 96 bytes give both the content start (TotalLength) and the place where the
		// directory header begins (DataLength).
		FileHeader2 header = new FileHeader2(ReadRaw(0L, 96L));
		contentOffset = header.TotalLength;
		int num = (int)header.DataLength;
		HeaderParser headerParser = new HeaderParser(ReadRaw(num, 84L));
		// Chunks start right after the directory header, are ChunkSize bytes long each and are
		// addressed by index.
		num += headerParser.HeaderLength;
		int num2 = headerParser.FirstChunkIndex;
		int num3 = (int)headerParser.ChunkSize;
		// Chunks form a chain through FourthField, and -1 ends it.
		while (num2 != -1)
		{
			byte[] array = ReadRaw(num + num2 * num3, num3);
			BinaryHeader3 chunkHeader = new BinaryHeader3(array);
			// Entries start after the 20-byte chunk header and stop before the FirstField bytes
			// kept free at the chunk's end. EntryHeader moves num4 past each entry it parses.
			int num4 = 20;
			int num5 = num3 - chunkHeader.FirstField;
			while (num4 < num5)
			{
				EntryHeader obj = new EntryHeader(array, ref num4);
				string text = obj.GetPath();
				Entries.Add(text.ToLower(), obj);
				// The first entry whose path has this ending is also stored under a fixed alias
				// key, which GetTableOfContents looks up.
				if (text.EndsWith(StringTable.Decode(-301357557)) && !Entries.ContainsKey(StringTable.Decode(-301357568)))
				{
					Entries.Add(StringTable.Decode(-301357568), obj);
				}
			}
			num2 = chunkHeader.FourthField;
		}
	}

	private void ReadResetTable()
	{
		// Decompression is assumed to work until one of the checks below fails.
		CanDecompress = true;
		EntryHeader obj = FindEntry(StringTable.Decode(-301357449));
		EntryHeader obj2 = FindEntry(StringTable.Decode(-301357177));
		EntryHeader controlEntry = FindEntry(StringTable.Decode(-301357104));
		// All three entries must exist and none may report GetVersion 1. Otherwise compressed
		// entries stay unreadable.
		if (obj == null || obj.GetVersion() == 1 || obj2 == null || obj2.GetVersion() == 1 || controlEntry == null || controlEntry.GetVersion() == 1)
		{
			CanDecompress = false;
			return;
		}
		// The table is read whole, with GetModifiedTicks used as the entry's byte length, and it
		// needs at least 40 bytes for its header.
		byte[] array = ReadEntryBytes(obj, 0L, obj.GetModifiedTicks());
		if (array == null || array.Length < 40)
		{
			CanDecompress = false;
			return;
		}
		BinaryHeader2 resetTable = new BinaryHeader2(array);
		blockSize = (uint)resetTable.DataOffset;
		int num = (int)resetTable.MajorVersion;
		// MajorVersion is the block count and MinorVersion the byte offset of the 8-byte block
		// positions, and both must fit inside the array. Example: 3 blocks starting at offset 40
		// need 64 bytes, so a 60-byte table leaves 20 < 24 and throws.
		if (num < 0 || (int)resetTable.MinorVersion < 0 || (int)resetTable.MinorVersion > array.Length || array.Length - (int)resetTable.MinorVersion < (long)num * 8)
		{
			throw new System.IO.IOException(StringTable.Decode(-301357275));
		}
		// Start of the compressed data relative to contentOffset, taken from the second entry.
		int num2 = (int)obj2.GetCreatedTicks();
		blockOffsets = new long[num + 1];
		for (int i = 0; i < num; i++)
		{
			// Each stored value is relative to the compressed data's start, so adding both bases
			// gives an absolute stream position for ReadRaw.
			blockOffsets[i] = contentOffset + num2 + System.BitConverter.ToInt64(array, (int)resetTable.MinorVersion + i * 8);
		}
		// The sentinel uses the total compressed length, so the last block also has an end.
		blockOffsets[(int)resetTable.MajorVersion] = contentOffset + num2 + (long)resetTable.DataLength;
	}

	private void ReadControlData()
	{
		EntryHeader controlEntry = FindEntry(StringTable.Decode(-301357104));
		if (controlEntry == null)
		{
			CanDecompress = false;
			return;
		}
		byte[] array = ReadEntryBytes(controlEntry, 0L, controlEntry.GetModifiedTicks());
		if (array == null)
		{
			CanDecompress = false;
			return;
		}
		ResetTableHeader header = new ResetTableHeader(array);
		// Example: ResetInterval 0x10000 with WindowSize 0x10000 gives 0x10000 / 0x8000 = 2, and
		// with CacheSize 2 that makes 4 blocks per reset.
		blocksPerReset = header.ResetInterval / (header.WindowSize / 2u) * header.CacheSize;
		windowSize = header.WindowSize;
	}

	private void CreateDecoder()
	{
		// GetBitIndex returns the 1-based position of the lowest set bit. A window of 0x10000 (bit
		// 16) gives 17, so windowBits is 16.
		int windowBits = GetBitIndex((int)windowSize) - 1;
		decoder = new LzxDecoder(windowBits);
	}

	private void ReadSystemInfo(string fileName)
	{
		// Any failure while parsing the system entry, such as a record that runs past the array,
		// is reported and swallowed. Fields already set are kept and the rest get the defaults
		// below.
		try
		{
			ReadSystemFile();
		}
		catch (System.Exception ex)
		{
			ExceptionFormatter.ReportException(ex);
		}
		if (contentsFile == null)
		{
			contentsFile = string.Empty;
		}
		if (indexFile == null)
		{
			indexFile = string.Empty;
		}
		if (defaultTopic == null)
		{
			defaultTopic = string.Empty;
		}
		// ReadSystemFile puts the same prefix in front of every topic, so a value equal to the
		// prefix alone means the stored topic was empty. The four candidate entries are then tried
		// in order and the first one that exists wins.
		if (defaultTopic == StringTable.Decode(-301357307))
		{
			if (FindEntry(StringTable.Decode(-301357187)) != null)
			{
				defaultTopic = StringTable.Decode(-301357187);
			}
			else if (FindEntry(StringTable.Decode(-301357213)) != null)
			{
				defaultTopic = StringTable.Decode(-301357213);
			}
			else if (FindEntry(StringTable.Decode(-301357230)) != null)
			{
				defaultTopic = StringTable.Decode(-301357230);
			}
			else if (FindEntry(StringTable.Decode(-301357248)) != null)
			{
				defaultTopic = StringTable.Decode(-301357248);
			}
		}
		// Only a non-empty fileName starts this fallback, so the constructor's empty argument
		// skips it.
		if ((title == null || title.Length == 0) && !string.IsNullOrEmpty(fileName))
		{
			int num = fileName.LastIndexOf('/');
			int num2 = fileName.LastIndexOf('\\');
			// Takes the text after whichever separator comes last. Example: C:\docs\guide.chm has
			// '\' at 7 and no '/', so the name starts at 8 and is guide.chm, and the dot at 5
			// trims it to guide.
			int num3 = ((num <= num2) ? (num2 + 1) : (num + 1));
			if (num3 < 0)
			{
				num3 = 0;
			}
			string text = fileName.Substring(num3);
			int num4 = text.LastIndexOf('.');
			// A dot at index 0 is kept, so a name like .hidden is not emptied.
			if (num4 > 0)
			{
				text = text.Substring(0, num4);
			}
			title = text;
		}
		if (compilerVersion == null)
		{
			compilerVersion = string.Empty;
		}
	}

	private void ReadSystemFile()
	{
		EntryHeader systemEntry = FindEntry(StringTable.Decode(-301357897));
		if (systemEntry == null)
		{
			return;
		}
		byte[] array = ReadEntryBytes(systemEntry, 0L, systemEntry.GetModifiedTicks());
		if (array == null)
		{
			return;
		}
		// The first 4 bytes are skipped. After that each record is a 16-bit code, a 16-bit length
		// and that many payload bytes.
		int i = 0;
		i += 4;
		while (i < array.Length)
		{
			short code = System.BitConverter.ToInt16(array, i);
			i += 2;
			short num = System.BitConverter.ToInt16(array, i);
			i += 2;
			switch (code)
			{
			case 0:
				// Codes 0 to 3 are stored with the path prefix, so they match entry paths written
				// the same way elsewhere.
				contentsFile = StringTable.Decode(-301357307) + System.Text.Encoding.UTF8.GetString(array, i, num);
				i += num;
				break;
			case 1:
				indexFile = StringTable.Decode(-301357307) + System.Text.Encoding.UTF8.GetString(array, i, num);
				i += num;
				break;
			case 2:
				defaultTopic = StringTable.Decode(-301357307) + System.Text.Encoding.UTF8.GetString(array, i, num);
				i += num;
				break;
			case 3:
				title = StringTable.Decode(-301357307) + System.Text.Encoding.UTF8.GetString(array, i, num);
				i += num;
				break;
			case 4:
				// Code 4 skips its first 4 bytes and then the rest, which moves i by num in total,
				// as skipped records do.
				i += 4;
				i += num - 4;
				break;
			case 9:
				// Code 9 is stored without the prefix that the other text records get.
				compilerVersion = System.Text.Encoding.UTF8.GetString(array, i, num);
				i += num;
				break;
			default:
				i += num;
				break;
			}
		}
	}

	/// <summary>
	/// Lookup ignores case because keys were lower-cased when stored. A null path or table gives
	/// null.
	/// </summary>
	private EntryHeader FindEntry(string path)
	{
		if (Entries != null && path != null)
		{
			return Entries[path.ToLower()] as EntryHeader;
		}
		return null;
	}

	/// <summary>
	/// Returns up to length bytes of an entry starting at offset. It returns null when the stream
	/// is missing, when offset lies outside the entry, or when a compressed entry cannot be
	/// decompressed.
	/// </summary>
	internal byte[] ReadEntryBytes(EntryHeader entry, long offset, long length)
	{
		if (stream == null)
		{
			return null;
		}
		if (offset < 0 || offset >= entry.GetModifiedTicks())
		{
			return null;
		}
		// Clamps the read to the entry's end. Example: reading 50 bytes at offset 90 of a 100-byte
		// entry returns 10 bytes.
		if (offset + length > entry.GetModifiedTicks())
		{
			length = entry.GetModifiedTicks() - offset;
		}
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		// GetVersion 0 means the bytes are stored as-is after contentOffset. Every other value
		// goes through the block decoder.
		if (entry.GetVersion() == 0)
		{
			byte[] array = ReadRaw(contentOffset + entry.GetCreatedTicks() + offset, length);
			memoryStream.Write(array, 0, array.Length);
		}
		else
		{
			if (!CanDecompress)
			{
				return null;
			}
			long num = 0L;
			// Each ReadCompressed call stops at a block boundary, so this loop joins blocks
			// together. A null or empty chunk stops it early, and the result may then be shorter
			// than asked.
			while (num < length)
			{
				byte[] array2 = ReadCompressed(entry.GetCreatedTicks() + offset + num, length - num);
				if (array2 == null || array2.Length == 0)
				{
					break;
				}
				int num2 = array2.Length;
				memoryStream.Write(array2, 0, num2);
				num += num2;
			}
		}
		byte[] buffer = memoryStream.ToArray();
		memoryStream.Dispose();
		return buffer;
	}

	private byte[] ReadCompressed(long position, long count)
	{
		if (count <= 0)
		{
			return null;
		}
		// Position counts uncompressed bytes. Example: with blockSize 0x8000, position 0x9000 is
		// block 1 at offset 0x1000, and at most 0x7000 bytes are returned.
		int num = (int)(position / blockSize);
		int num2 = (int)(position % blockSize);
		int num3 = (int)count;
		if (num3 > blockSize - num2)
		{
			num3 = (int)blockSize - num2;
		}
		byte[] array = DecompressBlock(num);
		if (array == null || num2 < 0 || num2 >= array.Length)
		{
			return null;
		}
		// A decoded block can be shorter than blockSize, so the copy is limited to the bytes
		// actually produced.
		if (num3 > array.Length - num2)
		{
			num3 = array.Length - num2;
		}
		byte[] array2 = new byte[num3];
		System.Array.Copy(array, num2, array2, 0, num3);
		return array2;
	}

	/// <summary>
	/// Decoding depends on earlier blocks since the last reset, so each call replays those blocks
	/// and throws away their output before decoding the one asked for. Nothing is cached between
	/// calls.
	/// </summary>
	private byte[] DecompressBlock(int blockIndex)
	{
		// blockIndex + 1 must be a valid index because the next offset marks where this block
		// ends.
		if (blockOffsets == null || blocksPerReset == 0 || blockIndex < 0 || blockIndex + 1 >= blockOffsets.Length)
		{
			return null;
		}
		int num = blockIndex % (int)blocksPerReset;
		if (num != 0)
		{
			// Example: blocksPerReset 4 and blockIndex 6 give num 2, so blocks 4 and 5 are
			// replayed, with a reset before 4, and then block 6 is decoded.
			for (int num2 = num; num2 > 0; num2--)
			{
				int num3 = blockIndex - num2;
				if (num3 % blocksPerReset == 0)
				{
					decoder.Reset();
				}
				byte[] array = ReadRaw((int)blockOffsets[num3], (int)(blockOffsets[num3 + 1] - blockOffsets[num3]));
				if (array == null)
				{
					return null;
				}
				decoder.Decompress(array, (int)blockSize);
			}
		}
		else if (blockIndex % blocksPerReset == 0)
		{
			// The block starts a reset span itself, so the decoder begins fresh.
			decoder.Reset();
		}
		byte[] array2 = ReadRaw(blockOffsets[blockIndex], (int)(blockOffsets[blockIndex + 1] - blockOffsets[blockIndex]));
		if (array2 == null)
		{
			return null;
		}
		return decoder.Decompress(array2, (int)blockSize);
	}

	/// <summary>
	/// Returns the 1-based index of the lowest set bit. For 0 it returns 0, because the mask shifts
	/// out after 32 steps.
	/// </summary>
	private static int GetBitIndex(int value)
	{
		int num = 1;
		int num2 = 1;
		while (num != 0 && (value & num) == 0)
		{
			num <<= 1;
			num2++;
		}
		if (num == 0)
		{
			return 0;
		}
		return num2;
	}

	/// <summary>
	/// Reads exactly count bytes at an absolute position or throws EndOfStreamException. The stream
	/// must support Seek and Length.
	/// </summary>
	private byte[] ReadRaw(long position, long count)
	{
		if (position < 0 || count < 0 || count > int.MaxValue || position > stream.Length - count)
		{
			throw new System.IO.EndOfStreamException();
		}
		stream.Seek(position, System.IO.SeekOrigin.Begin);
		byte[] array = new byte[(int)count];
		int total = 0;
		// Stream.Read may return fewer bytes than asked, so reading repeats until the buffer is
		// full. A zero read means the stream ended early.
		while (total < (int)count)
		{
			int read = stream.Read(array, total, (int)count - total);
			if (read <= 0)
			{
				throw new System.IO.EndOfStreamException();
			}
			total += read;
		}
		return array;
	}

	/// <summary>
	/// Builds and caches a tree from the entry stored under the alias key that ReadDirectory adds.
	/// Top-level elements named by -301357924 are skipped, and inside each container (-301357943)
	/// every item (-301357952) whose first child matches -301357825 becomes a child of the root.
	/// </summary>
	public SheetNode GetTableOfContents()
	{
		if (tableOfContents != null)
		{
			return tableOfContents;
		}
		EntryHeader tocEntry = FindEntry(StringTable.Decode(-301357568));
		if (tocEntry == null)
		{
			return null;
		}
		byte[] array = ReadEntryBytes(tocEntry, 0L, tocEntry.GetModifiedTicks());
		if (array == null)
		{
			return null;
		}
		tableOfContents = new SheetNode();
		tableOfContents.Name = StringTable.Decode(-301357920);
		tableOfContents.Level = 0;
		XmlTokenReader reader = new XmlTokenReader(new System.IO.MemoryStream(array));
		reader.MoveToContent();
		// An empty root element gives null and clears the cache, so no half-built tree is kept.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			tableOfContents = null;
			return null;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (text == StringTable.Decode(-301357924))
			{
				reader.Read();
				reader.SkipElementContent();
			}
			else if (text == StringTable.Decode(-301357943))
			{
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					if (reader.GetQualifiedName().ToLower() != StringTable.Decode(-301357952))
					{
						continue;
					}
					reader.Read();
					if (!(reader.GetQualifiedName().ToUpper() == StringTable.Decode(-301357825)))
					{
						continue;
					}
					reader.Read();
					SheetNode node = new SheetNode();
					// Parameter elements (-301357846) set Name or Reference according to their
					// name attribute. Reference gets the same path prefix that ReadSystemFile
					// uses.
					while (DocumentHelpers.AdvanceToStart(reader))
					{
						if (reader.GetQualifiedName().ToLower() == StringTable.Decode(-301357846))
						{
							string text2 = reader.GetAttributeValue(StringTable.Decode(-301357850), null);
							string value = reader.GetAttributeValue(StringTable.Decode(-301358120), null);
							if (text2 == StringTable.Decode(-301357869))
							{
								node.Name = value;
							}
							else if (text2 == StringTable.Decode(-301357880))
							{
								node.Reference = StringTable.Decode(-301357307) + value;
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						reader.Read();
					}
					reader.GetQualifiedName();
					// If the item's parameters are followed by a nested container, the node is
					// attached and ReadList fills its children from that container.
					if (reader.GetQualifiedName() != null && reader.GetQualifiedName().ToLower() == StringTable.Decode(-301357943))
					{
						tableOfContents.Children.Add(node);
						node.Parent = tableOfContents;
						ReadList(reader, node);
					}
					else
					{
						// Otherwise the reader steps past end tokens so the outer loop resumes at
						// the next item.
						if (reader.GetQualifiedName() == null)
						{
							reader.Read();
						}
						if (reader.GetQualifiedName() != null && reader.GetQualifiedName().ToLower() != StringTable.Decode(-301357952))
						{
							reader.Read();
						}
						node.Parent = tableOfContents;
						tableOfContents.Children.Add(node);
					}
				}
				if (reader.GetQualifiedName() == null)
				{
					reader.Read();
				}
			}
			reader.Read();
		}
		return tableOfContents;
	}

	/// <summary>
	/// Reads one container level, attaching each qualifying item under listNode and recursing into
	/// nested containers. When listNode is null, the first item becomes the new root.
	/// </summary>
	private void ReadList(XmlTokenReader reader, SheetNode listNode)
	{
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName().ToLower();
			if (text == StringTable.Decode(-301357952))
			{
				reader.Read();
				SheetNode node = null;
				SheetNode parent = listNode;
				if (StringHelper.NameEquals(reader.GetQualifiedName(), StringTable.Decode(-301357825)))
				{
					// Items whose type attribute (-301357884) does not match -301358031 are
					// skipped.
					if (!StringHelper.NameEquals(reader.GetAttributeValue(StringTable.Decode(-301357884), null), StringTable.Decode(-301358031)))
					{
						reader.Read();
						continue;
					}
					reader.Read();
					// node is still null here, so parent falls back to listNode below.
					parent = node;
					node = new SheetNode();
					if (listNode == null)
					{
						tableOfContents = node;
						listNode = node;
					}
					if (parent == null)
					{
						parent = listNode;
					}
					while (DocumentHelpers.AdvanceToStart(reader))
					{
						if (reader.GetQualifiedName().ToLower() == StringTable.Decode(-301357846))
						{
							string text2 = reader.GetAttributeValue(StringTable.Decode(-301357850), null);
							string value = reader.GetAttributeValue(StringTable.Decode(-301358120), null);
							if (text2 == StringTable.Decode(-301357869))
							{
								node.Name = value;
							}
							else if (text2 == StringTable.Decode(-301357880))
							{
								node.Reference = StringTable.Decode(-301357307) + value;
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else
						{
							reader.SkipElementContent();
						}
						reader.GetQualifiedName();
						if (reader.GetQualifiedName() == null)
						{
							reader.Read();
						}
						// A nested container right after the parameters makes node the owner of
						// the rest of the stream through a recursive call, and this level returns.
						if (reader.GetQualifiedName() != null && reader.GetQualifiedName().ToLower() == StringTable.Decode(-301357943))
						{
							node.Parent = parent;
							parent.Children.Add(node);
							ReadList(reader, node);
							return;
						}
						if (reader.GetQualifiedName() != null && reader.GetQualifiedName().ToLower() != StringTable.Decode(-301357952))
						{
							reader.Read();
						}
					}
					if (StringHelper.TextEquals(reader.GetQualifiedName(), StringTable.Decode(-301357943)))
					{
						node.Parent = parent;
						parent.Children.Add(node);
						ReadList(reader, node);
						return;
					}
					// Without a nested container the item is a leaf under listNode.
					node.Parent = listNode;
					listNode.Children.Add(node);
				}
				if (reader.GetQualifiedName() == null)
				{
					reader.SkipElementContent();
				}
				else if (StringHelper.TextEquals(reader.GetQualifiedName(), StringTable.Decode(-301357943)))
				{
					ReadList(reader, parent);
				}
			}
			else if (text == StringTable.Decode(-301357943))
			{
				ReadList(reader, listNode);
			}
			else
			{
				reader.SkipElementContent();
			}
			if (reader.GetQualifiedName() == null)
			{
				reader.Read();
			}
		}
	}

	private SheetNode ParseSitemap(byte[] data)
	{
		referenceTitles = new System.Collections.Hashtable();
		int num = 0;
		SheetNode root = new SheetNode();
		root.Name = StringTable.Decode(-301357920);
		root.Level = num;
		SheetNode parent = root;
		SheetNode node = root;
		TextTokenReader reader = new TextTokenReader(data, System.Text.Encoding.UTF8);
		while (reader.HasMore())
		{
			HtmlToken token = reader.ReadToken();
			if (token.Name == null)
			{
				break;
			}
			if (StringHelper.TextEquals(token.Name, StringTable.Decode(-301357943)) && token.Depth > 1)
			{
				parent = node;
				continue;
			}
			if (StringHelper.TextEquals(token.Name, StringTable.Decode(-301358042)))
			{
				if (token.Depth == 0)
				{
					if (parent.Parent != null)
					{
						parent = parent.Parent;
					}
					if (node.Parent != null)
					{
						node = node.Parent;
					}
				}
				else if (parent.Parent != null)
				{
					node = parent;
					node.Id = token.Depth;
					parent = parent.Parent;
				}
				continue;
			}
			if (!StringHelper.TextEquals(token.Name, StringTable.Decode(-301358052)))
			{
				continue;
			}
			string text = (string)token.Attributes[StringTable.Decode(-301357884)];
			if (!StringHelper.TextEquals(text, StringTable.Decode(-301358031)))
			{
				continue;
			}
			node = new SheetNode();
			node.Level = num++;
			node.Parent = parent;
			node.Id = token.Depth;
			token = reader.ReadToken();
			while (token != null && !StringHelper.TextEquals(token.Name, StringTable.Decode(-301358074)))
			{
				if (StringHelper.TextEquals(token.Name, StringTable.Decode(-301357846)))
				{
					string text2 = (string)token.Attributes[StringTable.Decode(-301357850)];
					string text3 = (string)token.Attributes[StringTable.Decode(-301358120)];
					if (text2 != null)
					{
						if (StringHelper.TextEquals(text2, StringTable.Decode(-301357869)))
						{
							node.Name = text3;
						}
						else if (StringHelper.TextEquals(text2, StringTable.Decode(-301357880)))
						{
							if (text3 != null && text3.StartsWith(StringTable.Decode(-301358065)))
							{
								text3 = text3.Substring(2);
							}
							node.Reference = StringTable.Decode(-301357307) + text3;
						}
					}
				}
				token = reader.ReadToken();
			}
			parent.Children.Add(node);
			if (!string.IsNullOrEmpty(node.Reference))
			{
				referenceTitles[node.Reference.ToLower()] = node.Name;
			}
		}
		root.Level = num;
		return root;
	}
}
