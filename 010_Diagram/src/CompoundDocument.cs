/*
 * Reads and writes a compound file: a 512-byte header, then 512-byte sectors linked through a
 * sector table, with streams under the header's size threshold packed into 64-byte mini sectors
 * inside a mini stream that directory entry 0 points to. Loading reads the header, sector table,
 * mini table and directory in that order, and BuildStorageTree turns the entries into nested
 * PackageFolder objects. WriteTo walks rootStorage, appends stream data and chain entries as it
 * goes, then writes the mini stream, mini table, directory and sector table, and finally the
 * header.
 */
using System;
using System.IO;
using System.Text;

internal sealed class CompoundDocument
{
	public CompoundDocument(PackageFolder rootFolder)
	{
		this.rootStorage = rootFolder;
	}

	public CompoundDocument(Guid folderId) : this(new PackageFolder(folderId))
	{
	}

	public CompoundDocument(string path)
	{
		// The file is copied into memory, so the handle closes at once and later reads seek freely
		// in the copy.
		using (Stream stream = global::System.IO.File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
		{
			MemoryStream memoryStream = new MemoryStream();
			DataConversionHelper.CopyStream(stream, memoryStream);
			this.Load(memoryStream);
			this.BuildStorageTree();
		}
	}

	public CompoundDocument(Stream stream)
	{
		this.Load(stream);
	}

	public static bool IsCompoundFile(Stream stream)
	{
		long position = stream.Position;
		byte[] array = new byte[4];
		int bytesRead = stream.Read(array, 0, 4);
		stream.Position = position;
		return CompoundDocument.HasMagicNumber(array, bytesRead);
	}

	public static bool HasMagicNumber(byte[] buffer, int length)
	{
		return length >= 4 && buffer[0] == 208 && buffer[1] == 207 && buffer[2] == 17 && buffer[3] == 224;
	}

	/// <summary>
	/// The mini table is read with requiresRootStream set, so it needs no directory yet. The
	/// directory must load before any small stream is read, because ReadStreamData finds the mini
	/// stream through entry 0.
	/// </summary>
	private void Load(Stream stream)
	{
		this.baseStream = stream;
		this.baseStream.Position = 0L;
		this.header = new CompoundFileHeader(new BinaryReader(this.baseStream, Encoding.Unicode));
		this.sectorTable = new SectorTableWriter(this.baseStream, this.header);
		this.sectorTable.ReadSectors();
		this.ValidateSectorTable();
		this.miniSectorTable = new WordBuffer(this.ReadStreamData(this.header.FirstMiniFatSector, this.header.GetMiniFatByteLength(), this.header.GetMiniFatByteLength(), true));
		this.ReadDirectory();
	}

	/// <summary>
	/// Throws when the first min(10, count) entries are all zero; for a table {0,0,5} the very
	/// first check, at index 2, already passes.
	/// </summary>
	private void ValidateSectorTable()
	{
		int index = Math.Min(10, this.sectorTable.Count());
		while ((long)index != 0L)
		{
			index--;
			if (this.sectorTable[(uint)index] != 0U)
			{
				return;
			}
		}
		throw new InvalidOperationException(StringTable.GetString2(-231307839));
	}

	public void Save(string path)
	{
		using (Stream stream = global::System.IO.File.Create(path))
		{
			this.WriteTo(stream);
		}
	}

	public void WriteTo(Stream stream)
	{
		this.baseStream = stream;
		// Data starts at 512 to leave room for the header, which is written last because its chain
		// starts and counts are known only then.
		this.baseStream.Position = 512L;
		this.header = new CompoundFileHeader();
		this.sectorTable = new SectorTableWriter(this.baseStream, this.header);
		this.miniSectorTable = new WordBuffer();
		this.miniStream = new MemoryStream();
		this.directory = new NodeTree2();
		this.WriteStorage(this.rootStorage, null);
		// The mini stream itself goes into big sectors, and its start and length are stored on the
		// root entry, which WriteStorage always adds at index 0.
		if (this.miniStream.Length > 0L)
		{
			this.directory[0U].startSector = this.WriteStreamData(this.miniStream, true);
			this.directory[0U].size = this.miniStream.Length;
			int length;
			this.header.FirstMiniFatSector = this.WriteStreamData(this.miniSectorTable.ToStream(), true, out length);
			this.header.MiniFatSectorCount = length;
		}
		else
		{
			this.header.FirstMiniFatSector = 4294967294U;
		}
		this.header.FirstDirectorySector = this.WriteStreamData(this.directory.ToStream(), true);
		// Written after the directory and mini table, whose chain entries it must include.
		this.sectorTable.WriteSectors();
		this.baseStream.Position = 0L;
		this.header.Write(new BinaryWriter(this.baseStream, Encoding.Unicode));
		this.baseStream.Position = this.baseStream.Length;
	}

	/// <summary>
	/// Adds children depth-first to the flat directory. The parent's thirdOffset is its first
	/// child's index, and each child's rightSibling is the count after its subtree, which is the
	/// next sibling's index. Root 0 with A (holding a1) and B gives A=1, a1=2, B=3,
	/// root.thirdOffset 1, A.thirdOffset 2 and A.rightSibling 3.
	/// </summary>
	private void WriteStorage(PackageFolder storage, ArchiveEntryHeader storageEntry)
	{
		if (storageEntry == null)
		{
			storageEntry = new ArchiveEntryHeader(StringTable.GetString2(-231307879), true, storage.GetFolderId());
			this.directory.AddNode(storageEntry);
		}
		if (storage.Count > 0)
		{
			storageEntry.thirdOffset = (uint)this.directory.GetCount();
		}
		for (int i = 0; i < storage.Count; i++)
		{
			string directoryEntryName = storage.GetKey(i) as string;
			object directoryEntryData = storage.GetByIndex(i);
			ArchiveEntryHeader entry;
			if (directoryEntryData is PackageFolder)
			{
				PackageFolder childStorage = directoryEntryData as PackageFolder;
				entry = new ArchiveEntryHeader(directoryEntryName, false, childStorage.GetFolderId());
				this.directory.AddNode(entry);
				this.WriteStorage(childStorage, entry);
			}
			else if (directoryEntryData is Stream)
			{
				Stream stream = (Stream)directoryEntryData;
				entry = new ArchiveEntryHeader(directoryEntryName, EntryKind.Stream, stream.Length);
				this.directory.AddNode(entry);
				entry.startSector = this.WriteStreamData(stream, false);
			}
			else
			{
				throw new InvalidOperationException(StringTable.GetString2(-231308182));
			}
			if (i < storage.Count - 1)
			{
				entry.rightSibling = (uint)this.directory.GetCount();
			}
		}
	}

	/// <summary>
	/// Streams over the size threshold, or flagged requiresRootStream, go to the file in 512-byte
	/// sectors; the others go to the mini stream in 64-byte sectors. Data is copied contiguously
	/// and padded to whole sectors, so for 1300 bytes starting at sector 5, numSectors is 3 and
	/// entries 6, 7 and the end marker are appended. This holds only while the table has one entry
	/// per sector already written. An empty stream writes nothing and returns the end marker.
	/// </summary>
	private uint WriteStreamData(Stream stream, bool requiresRootStream, out int numSectors)
	{
		numSectors = 0;
		if (stream.Length == 0L)
		{
			return 4294967294U;
		}
		bool useLargeSectors = this.header.IsLargeStream(stream.Length) || requiresRootStream;
		WordBuffer sectors;
		Stream target;
		int sectorSize;
		if (useLargeSectors)
		{
			sectors = this.sectorTable;
			target = this.baseStream;
			sectorSize = 512;
		}
		else
		{
			sectors = this.miniSectorTable;
			target = this.miniStream;
			sectorSize = 64;
		}
		uint firstSector = SectorMath.OffsetToSector(target.Position, useLargeSectors);
		stream.Position = 0L;
		DataConversionHelper.CopyStream(stream, target);
		DataConversionHelper.AlignStreamTo(target, sectorSize);
		numSectors = DataConversionHelper.CeilingDivide(stream.Length, sectorSize);
		uint sectorIndex = 1U;
		while ((long)sectorIndex < (long)numSectors)
		{
			sectors.AddWord(firstSector + sectorIndex);
			sectorIndex += 1U;
		}
		sectors.AddWord(4294967294U);
		return firstSector;
	}

	private uint WriteStreamData(Stream stream, bool requiresRootStream)
	{
		int numSectors;
		uint result = this.WriteStreamData(stream, requiresRootStream, out numSectors);
		return result;
	}

	/// <summary>
	/// Each directory sector yields four entries. The chain is followed from FirstDirectorySector,
	/// and visiting more sectors than the table has entries throws, which ends a looping chain.
	/// </summary>
	private void ReadDirectory()
	{
		this.directory = new NodeTree2();
		BinaryReader binaryReader = new BinaryReader(this.baseStream, Encoding.Unicode);
		uint sector = this.header.FirstDirectorySector;
		int visitedSectors = 0;
		while (sector != 4294967294U)
		{
			if (++visitedSectors > this.sectorTable.Count())
			{
				throw new InvalidDataException();
			}
			this.baseStream.Position = SectorMath.SectorToOffset(sector, true);
			for (int entryIndex = 0; entryIndex < 4; entryIndex++)
			{
				this.directory.AddNode(new ArchiveEntryHeader(binaryReader));
			}
			sector = this.sectorTable[sector];
		}
	}

	/// <summary>
	/// size chooses big or mini sectors, and dirLenInBytes caps the bytes read. Each step seeks
	/// only when the next sector is not adjacent and copies min(sectorSize, bytes left): 1300 bytes
	/// in big sectors reads 512, 512 and 276. The mini stream is loaded once, on the first small
	/// read.
	/// </summary>
	private MemoryStream ReadStreamData(uint id, int size, int dirLenInBytes, bool requiresRootStream)
	{
		dirLenInBytes = Math.Min(size, dirLenInBytes);
		MemoryStream memoryStream = new MemoryStream(dirLenInBytes);
		memoryStream.SetLength((long)dirLenInBytes);
		bool useLargeSectors = requiresRootStream || this.header.IsLargeStream((long)size);
		if (!useLargeSectors)
		{
			ArchiveEntryHeader rootEntry = this.directory[0U];
			if (rootEntry.startSector != uint.MaxValue && this.miniStream == null)
			{
				this.miniStream = this.ReadStreamData(rootEntry.startSector, (int)rootEntry.size, (int)rootEntry.size, true);
			}
			if (this.header.GetMiniFatByteLength() == 0 || this.miniStream == null)
			{
				memoryStream.SetLength(0L);
				return memoryStream;
			}
		}
		WordBuffer sectors;
		Stream source;
		if (useLargeSectors)
		{
			sectors = this.sectorTable;
			source = this.baseStream;
		}
		else
		{
			sectors = this.miniSectorTable;
			source = this.miniStream;
		}
		int sectorSize = (useLargeSectors ? 512 : 64);
		int bytesRead = 0;
		long position = source.Position;
		uint sector = id;
		while (sector != 4294967294U)
		{
			long sectorOffset = SectorMath.SectorToOffset(sector, useLargeSectors);
			if (position != sectorOffset)
			{
				source.Position = (position = sectorOffset);
			}
			int remaining = dirLenInBytes - bytesRead;
			if (remaining == 0)
			{
				break;
			}
			int chunk = Math.Min(sectorSize, remaining);
			source.Read(memoryStream.GetBuffer(), bytesRead, chunk);
			bytesRead += chunk;
			position += (long)chunk;
			sector = sectors[sector];
		}
		return memoryStream;
	}

	public MemoryStream GetStream(string name)
	{
		ArchiveEntryHeader entry = this.directory.FindByName(name);
		if (entry == null)
		{
			throw new InvalidOperationException(string.Format(StringTable.GetString2(-231308222), name));
		}
		// The 512 cap returns at most the first min(entry size, 512) bytes; an unknown name
		// throws.
		return this.ReadStreamData(entry.startSector, (int)entry.size, 512, false);
	}

	private void BuildStorageTree()
	{
		this.ReadEntry(this.directory[0U], null);
	}

	/// <summary>
	/// Entries are marked visited first, so cyclic links cannot recurse forever. A folder's child
	/// subtree goes into the new folder and its siblings into the same parent; an Empty entry stops
	/// without following its siblings.
	/// </summary>
	private void ReadEntry(ArchiveEntryHeader endEntry, PackageFolder storage)
	{
		if (endEntry.isDirty)
		{
			return;
		}
		endEntry.isDirty = true;
		switch (endEntry.kind)
		{
		case EntryKind.Storage:
		case EntryKind.Root:
		{
			PackageFolder folder = new PackageFolder(endEntry.classId);
			if (endEntry.kind == EntryKind.Root && this.rootStorage == null)
			{
				this.rootStorage = folder;
			}
			else
			{
				storage.AddFolder(endEntry.name, folder);
			}
			ArchiveEntryHeader child = this.directory.GetAtIndex(endEntry, endEntry.thirdOffset);
			if (child != null)
			{
				this.ReadEntry(child, folder);
			}
			break;
		}
		case EntryKind.Stream:
			storage.AddStream(endEntry.name, this.ReadStreamData(endEntry.startSector, (int)endEntry.size, (int)endEntry.size, false));
			break;
		case EntryKind.Empty:
			return;
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231308231));
		}
		ArchiveEntryHeader leftEntry = this.directory.GetAtIndex(endEntry, endEntry.leftSibling);
		if (leftEntry != null)
		{
			this.ReadEntry(leftEntry, storage);
		}
		ArchiveEntryHeader rightEntry = this.directory.GetAtIndex(endEntry, endEntry.rightSibling);
		if (rightEntry != null)
		{
			this.ReadEntry(rightEntry, storage);
		}
	}

	public bool ContainsEntry(string name)
	{
		return this.directory.FindByName(name) != null;
	}

	public PackageFolder GetRootStorage()
	{
		if (this.rootStorage == null)
		{
			this.BuildStorageTree();
		}
		return this.rootStorage;
	}

	internal SectorTableWriter GetSectorTable()
	{
		return this.sectorTable;
	}

	private Stream baseStream;

	private CompoundFileHeader header;

	private SectorTableWriter sectorTable;

	private WordBuffer miniSectorTable;

	private NodeTree2 directory;

	private MemoryStream miniStream;

	private PackageFolder rootStorage;
}
