/*
 * Reads and writes a compound file. The layout is a header in the first 512 bytes, a main sector
 * table that chains 512-byte sectors, a mini table that chains 64-byte sectors inside a mini
 * stream owned by the root entry, and a directory of entries. Loading reads the header, the main
 * table, the mini table and the directory in that order, and LoadEntries then turns the directory
 * tree into nested NamedStreamCollection objects. Saving walks such a collection depth first,
 * adding directory entries and appending stream data as it goes. FinishWrite then writes the mini
 * stream, mini table, directory and main table, and only then the header. BeginWrite replaces the
 * shared stream, header, table and directory fields, so a save discards whatever a load had read.
 */
#define DEBUG
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed class CompoundFile {
    private Stream stream;
    private CompoundFileHeader header;
    private SectorTableWriter sectorTable;
    private ValueList miniSectorTable;
    private NodeTable2 directory;
    private MemoryStream miniStream;
    private NamedStreamCollection rootStorage;
    public CompoundFile(NamedStreamCollection rootStorage) {
        this.rootStorage = rootStorage;
    }
    /// <summary>
    /// Copies the whole file into memory so the file can be closed before the constructor returns,
    /// then builds the storage tree at once.
    /// </summary>
    public CompoundFile(string path) {
        using (Stream input = File.OpenRead(path)) {
            MemoryStream buffer = new MemoryStream();
            input.CopyTo(buffer);
            Load(buffer);
            LoadEntries();
        }
    }
    /// <summary>
    /// Reads from the caller's stream in place, so it must stay open and seekable. The storage tree
    /// is built later, by GetRootStorage.
    /// </summary>
    public CompoundFile(Stream input) {
        Load(input);
    }
    /// <summary>
    /// Peeks at the first four bytes and restores Position, so the caller's read position is
    /// unchanged. The stream must be seekable.
    /// </summary>
    public static bool IsCompoundFile(Stream input) {
        long position = input.Position;
        byte[] signature = new byte[4];
        int count = input.Read(signature, 0, 4);
        input.Position = position;
        return HasCompoundFileSignature(signature, count);
    }
    /// <summary>
    /// Compares the first four bytes with a fixed signature. Fewer than four bytes always gives
    /// false.
    /// </summary>
    public static bool HasCompoundFileSignature(byte[] data, int length) {
        if (length < 4) {
            return false;
        }
        return data[0] == 208 && data[1] == 207 && data[2] == 17 && data[3] == 224;
    }
    /// <summary>
    /// The order matters. The mini table is read through the main chain (last argument true), so it
    /// does not need the directory, which is only read afterwards.
    /// </summary>
    private void Load(Stream input) {
        stream = input;
        stream.Position = 0L;
        header = new CompoundFileHeader(new BinaryReader(stream, Encoding.Unicode));
        sectorTable = new SectorTableWriter(stream, header);
        sectorTable.ReadTable();
        ValidateSectorTable();
        miniSectorTable = new ValueList((Stream)ReadStream(header.MiniFatStartSector, header.ComputeMiniFatSize(), header.ComputeMiniFatSize(), true));
        ReadDirectory();
    }
    /// <summary>
    /// Throws when the first entries, up to ten, are all zero. An empty table also throws, because
    /// the loop never runs.
    /// </summary>
    private void ValidateSectorTable() {
        int limit = Math.Min(10, sectorTable.Count());
        for (uint index = 0u; index < limit; index++) {
            if (sectorTable[index] != 0u) {
                return;
            }
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1579634151));
    }
    public void Save(string path) {
        using (Stream output = File.Create(path)) {
            Save(output);
        }
    }
    public void Save(Stream output) {
        BeginWrite(output);
        WriteStorage(rootStorage, null);
        FinishWrite();
    }
    public async Task SaveAsync(Stream output, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        BeginWrite(output);
        await WriteStorageAsync(rootStorage, null, cancellationToken).ConfigureAwait(false);
        FinishWrite();
    }
    /// <summary>
    /// Starts writing at offset 512 to leave room for the header, which FinishWrite fills in last.
    /// </summary>
    private void BeginWrite(Stream output) {
        stream = output;
        stream.Position = 512L;
        header = new CompoundFileHeader();
        sectorTable = new SectorTableWriter(stream, header);
        miniSectorTable = new ValueList();
        miniStream = new MemoryStream();
        directory = new NodeTable2();
    }
    /// <summary>
    /// Each WriteStream call appends entries to a sector table, so the main table can only be
    /// written after the last of them. The header goes last because it records the start sectors
    /// found here.
    /// </summary>
    private void FinishWrite() {
        if (miniStream.Length > 0L) {
            // The mini stream is stored in main sectors as the root entry's own data.
            directory[0u].StartSector = WriteStream(miniStream, true).StartSector;
            directory[0u].Size = miniStream.Length;
            CompoundFile.SectorRun miniTableRun = WriteStream(miniSectorTable.ToStream(), true);
            header.MiniFatStartSector = miniTableRun.StartSector;
            header.MiniFatSectorCount = miniTableRun.SectorCount;
        } else {
            // With no mini stream, the mini table start is set to the end-of-chain marker.
            header.MiniFatStartSector = 4294967294u;
        }
        header.DirectoryStartSector = WriteStream(directory.Serialize(), true).StartSector;
        sectorTable.WriteTable();
        stream.Position = 0L;
        header.Write(new BinaryWriter(stream, Encoding.Unicode));
        // Leaves the position at the end of the output rather than just past the header.
        stream.Position = stream.Length;
    }
    /// <summary>
    /// Builds the directory depth first. A null entry creates the root. Each entry's index is its
    /// position in the directory list.
    /// </summary>
    private void WriteStorage(NamedStreamCollection storage, DirectoryEntry entry) {
        if (entry == null) {
            entry = new DirectoryEntry(StringDecoder2.GetString(1579633980), true, storage.GetArchiveId());
            directory.Add(entry);
        }
        if (storage.Count > 0) {
            // Count before any child is added equals the index the first child will get.
            entry.Child = (uint)directory.Count();
        }
        for (int index = 0; index < storage.Count; index++) {
            DirectoryEntry child;
            string name = storage.Keys[index];
            object value = storage.Values[index];
            NamedStreamCollection subStorage = value as NamedStreamCollection;
            if (subStorage != null) {
                child = new DirectoryEntry(name, false, subStorage.GetArchiveId());
                directory.Add(child);
                WriteStorage(subStorage, child);
            } else {
                Stream content = value as Stream;
                if (content != null) {
                    child = new DirectoryEntry(name, EntryKind.Stream, content.Length);
                    directory.Add(child);
                    // The start sector is set after the entry is added. Small streams land in the
                    // mini stream.
                    child.StartSector = WriteStream(content, false).StartSector;
                } else {
                    throw new InvalidOperationException(StringDecoder2.GetString(1579634127));
                }
            }
            // After a child and its whole subtree have been added, Count equals the next sibling's
            // index, so siblings form a right-linked chain and the last child has none. Example:
            // the root at 0 holds storage A, which holds one stream, then stream B. The root's
            // Child is 1, A's Child is 2, A's RightSibling is 3, and B is at 3.
            if (index < storage.Count - 1) {
                child.RightSibling = (uint)directory.Count();
            }
        }
    }
    /// <summary>
    /// Async mirror of WriteStorage, with the same indexing and checks for cancellation.
    /// </summary>
    private async Task WriteStorageAsync(NamedStreamCollection storage, DirectoryEntry entry, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        if (entry == null) {
            entry = new DirectoryEntry(StringDecoder2.GetString(1579633980), true, storage.GetArchiveId());
            directory.Add(entry);
        }
        if (storage.Count > 0) {
            entry.Child = (uint)directory.Count();
        }
        for (int index = 0; index < storage.Count; index++) {
            DirectoryEntry child;
            string name = storage.Keys[index];
            object value = storage.Values[index];
            NamedStreamCollection subStorage = value as NamedStreamCollection;
            if (subStorage != null) {
                child = new DirectoryEntry(name, false, subStorage.GetArchiveId());
                directory.Add(child);
                await WriteStorageAsync(subStorage, child, cancellationToken).ConfigureAwait(false);
            } else {
                Stream content = value as Stream;
                if (content != null) {
                    child = new DirectoryEntry(name, EntryKind.Stream, content.Length);
                    directory.Add(child);
                    CompoundFile.SectorRun run = await WriteStreamAsync(content, false, cancellationToken).ConfigureAwait(false);
                    child.StartSector = run.StartSector;
                } else {
                    throw new InvalidOperationException(StringDecoder2.GetString(1579634127));
                }
            }
            if (index < storage.Count - 1) {
                child.RightSibling = (uint)directory.Count();
            }
        }
    }
    /// <summary>
    /// Appends the source to the main output or to the mini stream and extends the matching table
    /// with a contiguous chain. An empty source writes nothing and returns the end-of-chain marker
    /// with zero sectors.
    /// </summary>
    private CompoundFile.SectorRun WriteStream(Stream source, bool forceMainTable) {
        int sectorCount = 0;
        if (source.Length == 0L) {
            return new CompoundFile.SectorRun(4294967294u, sectorCount);
        }
        // forceMainTable keeps the mini stream, the mini table and the directory in main sectors
        // whatever their size.
        bool useMainTable = header.IsAboveMiniCutoff(source.Length) | forceMainTable;
        ValueList table = useMainTable ? sectorTable : miniSectorTable;
        Stream target = useMainTable ? stream : miniStream;
        int sectorSize = useMainTable ? 512 : 64;
        // The start sector comes from the current position, which earlier AlignPosition calls keep
        // on a sector boundary.
        uint firstSector = BlockOffsetConverter.ToBlockIndex(target.Position, useMainTable);
        source.Position = 0L;
        UtilityHelpers.CopyStream(source, target);
        UtilityHelpers.AlignPosition(target, sectorSize);
        // This relies on table indices matching sector order. Example: 1300 main bytes need 3
        // sectors, so the chain gets first+1, first+2 and then the end marker.
        sectorCount = UtilityHelpers.DivideRoundUp(source.Length, sectorSize);
        for (uint offset = 1u; offset < sectorCount; offset++) {
            table.Add(firstSector + offset);
        }
        table.Add(4294967294u);
        return new CompoundFile.SectorRun(firstSector, sectorCount);
    }
    /// <summary>
    /// Async mirror of WriteStream.
    /// </summary>
    private async Task<CompoundFile.SectorRun> WriteStreamAsync(Stream source, bool forceMainTable, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        int sectorCount = 0;
        if (source.Length == 0L) {
            return new CompoundFile.SectorRun(4294967294u, sectorCount);
        }
        bool useMainTable = header.IsAboveMiniCutoff(source.Length) | forceMainTable;
        ValueList table = useMainTable ? sectorTable : miniSectorTable;
        Stream target = useMainTable ? stream : miniStream;
        int sectorSize = useMainTable ? 512 : 64;
        uint firstSector = BlockOffsetConverter.ToBlockIndex(target.Position, useMainTable);
        source.Position = 0L;
        await UtilityHelpers.CopyStreamAsync(source, target).ConfigureAwait(false);
        UtilityHelpers.AlignPosition(target, sectorSize);
        sectorCount = UtilityHelpers.DivideRoundUp(source.Length, sectorSize);
        for (uint offset = 1u; offset < sectorCount; offset++) {
            table.Add(firstSector + offset);
        }
        table.Add(4294967294u);
        return new CompoundFile.SectorRun(firstSector, sectorCount);
    }
    /// <summary>
    /// Reads four directory entries per sector while following the main chain from the header's
    /// start sector.
    /// </summary>
    private void ReadDirectory() {
        directory = new NodeTable2();
        BinaryReader reader = new BinaryReader(stream, Encoding.Unicode);
        uint sector = header.DirectoryStartSector;
        int visited = 0;
        int sectorLimit = sectorTable.Count();
        while (sector != 4294967294u) {
            // Caps the walk at the table's length, so a cyclic chain throws instead of looping
            // forever.
            if (visited++ >= sectorLimit) {
                throw new InvalidOperationException("Directory sector chain is invalid.");
            }
            stream.Position = BlockOffsetConverter.ToByteOffset(sector, true);
            for (int index = 0; index < 4; index++) {
                directory.Add(new DirectoryEntry(reader));
            }
            sector = sectorTable[sector];
        }
    }
    /// <summary>
    /// Follows a sector chain and returns at most maxLength bytes. It reads the main sectors when
    /// useMainTable is set or the size is above the mini cutoff, and the mini stream otherwise.
    /// </summary>
    private MemoryStream ReadStream(uint startSector, int size, int maxLength, bool useMainTable) {
        // Clamps maxLength to the range 0 to size.
        maxLength = Math.Max(0, Math.Min(size, maxLength));
        bool inMainSectors = useMainTable || header.IsAboveMiniCutoff(size);
        if (!inMainSectors) {
            DirectoryEntry root = directory[0u];
            // Loads the mini stream from the root entry's chain on first use and keeps it for
            // later calls.
            if (root.StartSector != uint.MaxValue) {
                if (miniStream == null) {
                    miniStream = ReadStream(root.StartSector, (int)root.Size, (int)root.Size, true);
                }
            }
            // Returns an empty stream when there is no mini table or no mini stream.
            if (header.ComputeMiniFatSize() == 0 || miniStream == null) {
                return new MemoryStream();
            }
        }
        ValueList table = inMainSectors ? sectorTable : miniSectorTable;
        Stream source = inMainSectors ? stream : miniStream;
        maxLength = (int)Math.Min((long)maxLength, source.Length);
        MemoryStream result = new MemoryStream(maxLength);
        // Setting the length lets GetBuffer receive the bytes directly.
        result.SetLength(maxLength);
        int sectorSize = inMainSectors ? 512 : 64;
        int offset = 0;
        long position = source.Position;
        uint sector = startSector;
        while (sector != 4294967294u && sector != uint.MaxValue) {
            long sectorOffset = BlockOffsetConverter.ToByteOffset(sector, inMainSectors);
            // Seeks only when the next sector is not adjacent to the last one read.
            if (position != sectorOffset) {
                source.Position = position = sectorOffset;
            }
            int remaining = maxLength - offset;
            // Stops once maxLength bytes are read, even if the chain goes on.
            if (remaining == 0) {
                break;
            }
            int count = Math.Min(sectorSize, remaining);
            // A short read is only logged. The unread bytes stay zero.
            if (source.Read(result.GetBuffer(), offset, count) != count) {
                Debug.WriteLine(StringDecoder2.GetString(1579634111));
            }
            offset += count;
            position += count;
            sector = table[sector];
        }
        return result;
    }
    /// <summary>
    /// Throws when the name is not found. Otherwise it returns at most 512 bytes of the stream.
    /// </summary>
    public MemoryStream GetStream(string name) {
        DirectoryEntry entry = directory.FindNode(name);
        if (entry == null) {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1579633682), name));
        }
        return ReadStream(entry.StartSector, (int)entry.Size, 512, false);
    }
    private void LoadEntries() {
        LoadEntry(directory[0u], null);
    }
    /// <summary>
    /// IsModified serves as a visited mark, so an entry reached twice is skipped rather than loaded
    /// again.
    /// </summary>
    private void LoadEntry(DirectoryEntry entry, NamedStreamCollection parent) {
        if (entry.IsModified) {
            Debug.WriteLine(StringDecoder2.GetString(1579633867));
            return;
        }
        entry.IsModified = true;
        NamedStreamCollection storage;
        DirectoryEntry child;
        switch (entry.Kind) {
        case EntryKind.Storage:
        case EntryKind.Root:
            storage = new NamedStreamCollection(entry.ClassId);
            // The root becomes rootStorage only when none exists yet.
            if (entry.Kind == EntryKind.Root && rootStorage == null) {
                rootStorage = storage;
            } else {
                parent.AddArchive(entry.Name, storage);
            }
            // The child subtree fills the new storage.
            child = directory.GetChild(entry, entry.Child);
            if (child != null) {
                LoadEntry(child, storage);
            }
            break;
        case EntryKind.Stream:
            parent.AddStream(entry.Name, ReadStream(entry.StartSector, (int)entry.Size, (int)entry.Size, false));
            break;
        // An empty entry returns before its siblings are visited.
        case EntryKind.Empty:
            return;
        default:
            throw new InvalidOperationException(StringDecoder2.GetString(1579633827));
        }
        // Left and right siblings belong to the same parent as this entry.
        DirectoryEntry left = directory.GetChild(entry, entry.LeftSibling);
        if (left != null) {
            LoadEntry(left, parent);
        }
        DirectoryEntry right = directory.GetChild(entry, entry.RightSibling);
        if (right != null) {
            LoadEntry(right, parent);
        }
    }
    public bool Exists(string name) {
        return directory.FindNode(name) != null;
    }
    /// <summary>
    /// Builds the tree on first call, which the Stream constructor needs.
    /// </summary>
    public NamedStreamCollection GetRootStorage() {
        if (rootStorage == null) {
            LoadEntries();
        }
        return rootStorage;
    }
    internal SectorTableWriter GetSectorTable() {
        return sectorTable;
    }
    /// <summary>
    /// The start sector and the number of sectors written by WriteStream.
    /// </summary>
    private struct SectorRun {
        public uint StartSector;
        public int SectorCount;
        public SectorRun(uint startSector, int sectorCount) {
            StartSector = startSector;
            SectorCount = sectorCount;
        }
    }
}
