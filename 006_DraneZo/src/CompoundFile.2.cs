/*
 * Reads and writes a sector-based compound storage file. The file has a header, a FAT that chains
 * 512-byte sectors, a mini FAT that chains 64-byte sectors inside a mini stream owned by directory
 * entry 0, and a directory read four entries per sector. Loading reads the header, FAT, mini FAT
 * and directory in that order. BuildTree then turns the entries' child and sibling links into a
 * Storage tree: eagerly for a file path, lazily through GetRoot for a Stream. Saving reverses
 * this: data sectors follow a 512-byte gap, directory entries are appended while recursing the
 * Storage tree, and the header is written last at position 0. The stream, header, fat, miniFat,
 * entries and miniStream fields are shared by both paths and replaced by Load or BeginWrite.
 */
using System;
using System.IO;
using System.Text;

internal sealed class CompoundFile
{
    private Stream stream;

    private FileHeader5 header;

    private FatTable fat;

    private SectorTable miniFat;

    private NodeList2 entries;

    private MemoryStream miniStream;

    private Storage root;

    /// <summary>
    /// Holds the first sector and the number of sectors a written stream occupies.
    /// </summary>
    private struct SectorRange
    {
        public uint Start;

        public int Count;

        public SectorRange(uint start, int count)
        {
            Start = start;
            Count = count;
        }
    }

    public CompoundFile(Storage root)
    {
        this.root = root;
    }

    public CompoundFile(string path)
    {
        // The whole file is copied into memory, so the file is closed once loading ends and every
        // later read works on the copy.
        using (Stream file = File.OpenRead(path))
        {
            MemoryStream input = new MemoryStream();
            StreamCopier.Copy(file, input);
            Load(input);
            BuildTree();
        }
    }

    public CompoundFile(Stream input)
    {
        Load(input);
    }

    public static bool IsCompoundFile(Stream input)
    {
        // The original position is restored, so callers can go on reading from where they were.
        // Streams shorter than four bytes fail the check.
        long position = input.Position;
        byte[] signature = new byte[4];
        int read = input.Read(signature, 0, 4);
        input.Position = position;
        return HasCompoundSignature(signature, read);
    }

    public static bool HasCompoundSignature(byte[] data, int length)
    {
        if (length < 4)
        {
            return false;
        }
        // Compares the first four bytes with a fixed signature.
        return data[0] == 208 && data[1] == 207 && data[2] == 17 && data[3] == 224;
    }

    private void Load(Stream input)
    {
        stream = input;
        stream.Position = 0L;
        // The order matters. The mini FAT is read with forceLarge true because entries is still
        // null at this point, and ReadChain only touches entries[0] for small streams.
        header = new FileHeader5(new BinaryReader(stream, Encoding.Unicode));
        fat = new FatTable(stream, header);
        fat.Load();
        ValidateFat();
        miniFat = new SectorTable(ReadChain(header.MiniFatStart, header.GetMiniFatSize(), header.GetMiniFatSize(), true));
        ReadDirectory();
    }

    private void ValidateFat()
    {
        // Throws when the first up to ten FAT entries are all zero. An empty FAT also throws,
        // because the loop never runs.
        int count = Math.Min(10, fat.GetCount());
        uint index = 0u;
        while ((long)index < count)
        {
            if (fat[index] != 0)
            {
                return;
            }
            index++;
        }
        throw new InvalidOperationException(StringTable5.Lookup(-843662539));
    }

    public void Save(string path)
    {
        using (Stream output = File.Create(path))
        {
            Save(output);
        }
    }

    public void Save(Stream output)
    {
        BeginWrite(output);
        WriteStorage(root, null);
        FinishWrite();
    }

    private void BeginWrite(Stream output)
    {
        stream = output;
        // Starting at 512 reserves the header's space, which FinishWrite fills last.
        stream.Position = 512L;
        header = new FileHeader5();
        fat = new FatTable(stream, header);
        miniFat = new SectorTable();
        miniStream = new MemoryStream();
        entries = new NodeList2();
    }

    private void FinishWrite()
    {
        // The mini stream is written as ordinary large sectors, and its start and length are
        // recorded on root entry 0. The mini FAT is written after it. The directory is written
        // last so every entry's fields are final.
        if (miniStream.Length > 0)
        {
            entries[0u].StartSector = WriteStream(miniStream, true).Start;
            entries[0u].Size = miniStream.Length;
            SectorRange range = WriteStream(miniFat.ToStream(), true);
            header.MiniFatStart = range.Start;
            header.MiniFatSectorCount = range.Count;
        }
        else
        {
            // With no mini data, the mini FAT start gets the same end-of-chain value that chain
            // walks stop on.
            header.MiniFatStart = uint.MaxValue - 1;
        }
        header.DirectoryStart = WriteStream(entries.SerializeNodes(), true).Start;
        // The FAT is written only after every sector has been allocated. The stream is left
        // positioned at its end.
        fat.Write();
        stream.Position = 0L;
        header.Write(new BinaryWriter(stream, Encoding.Unicode));
        stream.Position = stream.Length;
    }

    /// <summary>
    /// A null entry means the root, which is created and added first. Entries are added in
    /// pre-order, so ChildId is the index of the next entry, the first child. A child's
    /// RightSiblingId is the count after its subtree has been written, which is the index of the
    /// next sibling. For a root holding storage A (containing stream s) and stream B, the indices
    /// are root 0, A 1, s 2 and B 3, and A's right sibling is 3. Values that are neither Storage
    /// nor Stream throw.
    /// </summary>
    private void WriteStorage(Storage storage, DirectoryEntry entry)
    {
        if (entry == null)
        {
            entry = new DirectoryEntry(StringTable5.Lookup(-843662339), true, storage.GetClassId());
            entries.AddNode(entry);
        }
        if (storage.Count > 0)
        {
            entry.ChildId = (uint)entries.GetNodeCount();
        }
        for (int i = 0; i < storage.Count; i++)
        {
            string name = storage.Keys[i];
            object value = storage.Values[i];
            DirectoryEntry child;
            Storage childStorage = value as Storage;
            if (childStorage != null)
            {
                child = new DirectoryEntry(name, false, childStorage.GetClassId());
                entries.AddNode(child);
                WriteStorage(childStorage, child);
            }
            else
            {
                Stream data = value as Stream;
                if (data == null)
                {
                    throw new InvalidOperationException(StringTable5.Lookup(-843662452));
                }
                child = new DirectoryEntry(name, ObjectType.Stream, data.Length);
                entries.AddNode(child);
                child.StartSector = WriteStream(data, false).Start;
            }
            if (i < storage.Count - 1)
            {
                child.RightSiblingId = (uint)entries.GetNodeCount();
            }
        }
    }

    private SectorRange WriteStream(Stream data, bool forceLarge)
    {
        int count = 0;
        // Empty data allocates nothing and returns the end-of-chain value with a count of 0.
        if (data.Length == 0L)
        {
            return new SectorRange(uint.MaxValue - 1, count);
        }
        // Data goes into the mini stream and mini FAT unless the header's size test or forceLarge
        // selects the main stream and FAT.
        bool large = header.IsLargeStream(data.Length) || forceLarge;
        SectorTable table = (large ? fat : miniFat);
        Stream target = ((!large) ? miniStream : stream);
        int sectorSize = (large ? 512 : 64);
        // The first sector is derived from the target's current position, and the data is padded
        // to a whole sector. The chain links first+1 to first+count-1 and then ends. For 1300
        // bytes in 512-byte sectors that is 3 sectors: entries first+1, first+2 and end. The table
        // must therefore be appended in the same sector order the target grows.
        uint first = BlockLayout.OffsetToBlock(target.Position, large);
        data.Position = 0L;
        StreamCopier.Copy(data, target);
        StreamCopier.Pad(target, sectorSize);
        count = StreamCopier.GetBlockCount(data.Length, sectorSize);
        for (uint i = 1u; i < count; i++)
        {
            table.Add(first + i);
        }
        table.Add(uint.MaxValue - 1);
        return new SectorRange(first, count);
    }

    private void ReadDirectory()
    {
        entries = new NodeList2();
        BinaryReader reader = new BinaryReader(stream, Encoding.Unicode);
        // Limiting the walk to file length / 512 + 1 sectors turns a cyclic directory chain into
        // an exception instead of an endless loop.
        long maxSectors = stream.Length / 512 + 1;
        long sectorsRead = 0;
        for (uint sector = header.DirectoryStart; sector != uint.MaxValue - 1; sector = fat[sector])
        {
            if (++sectorsRead > maxSectors)
            {
                throw new InvalidOperationException("The directory sector chain is invalid.");
            }
            stream.Position = BlockLayout.BlockToOffset(sector, true);
            for (int i = 0; i < 4; i++)
            {
                entries.AddNode(new DirectoryEntry(reader));
            }
        }
    }

    private MemoryStream ReadChain(uint start, int size, int maxLength, bool forceLarge)
    {
        // The result length is the smallest of size, maxLength and the stream length, floored at
        // 0. The buffer is preallocated to that length so Read can fill it directly.
        maxLength = Math.Min(size, maxLength);
        maxLength = (int)Math.Min(Math.Max(maxLength, 0), stream.Length);
        MemoryStream result = new MemoryStream(maxLength);
        result.SetLength(maxLength);
        bool large = forceLarge || header.IsLargeStream(size);
        if (!large)
        {
            // Small streams need the mini stream. It is loaded once from the root entry's chain,
            // forced large, and cached in miniStream. Without a mini FAT or mini stream, an empty
            // result is returned.
            DirectoryEntry rootEntry = entries[0u];
            if (rootEntry.StartSector != uint.MaxValue && miniStream == null)
            {
                miniStream = ReadChain(rootEntry.StartSector, (int)rootEntry.Size, (int)rootEntry.Size, true);
            }
            if (header.GetMiniFatSize() == 0 || miniStream == null)
            {
                result.SetLength(0L);
                return result;
            }
        }
        SectorTable table = (large ? fat : miniFat);
        Stream source = (large ? stream : miniStream);
        int sectorSize = (large ? 512 : 64);
        int read = 0;
        long position = source.Position;
        // The walk follows the chosen table and stops at either terminator value or once maxLength
        // bytes are read. It seeks only when the next sector is not contiguous with the last one
        // read.
        for (uint sector = start; sector != uint.MaxValue - 1 && sector != uint.MaxValue; sector = table[sector])
        {
            long offset = BlockLayout.BlockToOffset(sector, large);
            if (position != offset)
            {
                source.Position = (position = offset);
            }
            int remaining = maxLength - read;
            if (remaining == 0)
            {
                break;
            }
            int chunk = Math.Min(sectorSize, remaining);
            source.Read(result.GetBuffer(), read, chunk);
            read += chunk;
            position += chunk;
        }
        return result;
    }

    public MemoryStream OpenStream(string name)
    {
        DirectoryEntry entry = entries.FindNode(name);
        if (entry == null)
        {
            throw new InvalidOperationException(string.Format(StringTable5.Lookup(-843662412), name));
        }
        // At most 512 bytes are read here, even for longer streams. An unknown name throws
        // InvalidOperationException.
        return ReadChain(entry.StartSector, (int)entry.Size, 512, false);
    }

    private void BuildTree()
    {
        BuildTree(entries[0u], null);
    }

    private void BuildTree(DirectoryEntry entry, Storage parent)
    {
        // The Visited flag stops a cycle in the child or sibling links from recursing forever.
        if (entry.Visited)
        {
            return;
        }
        entry.Visited = true;
        switch (entry.EntryType)
        {
            case ObjectType.Storage:
            case ObjectType.Root:
                {
                    Storage storage = new Storage(entry.ClassId);
                    // A Root entry becomes the root only while root is unset. Every other storage
                    // is added under its parent.
                    if (entry.EntryType != ObjectType.Root || root != null)
                    {
                        parent.Add(entry.Name, storage);
                    }
                    else
                    {
                        root = storage;
                    }
                    // The child is built with the new storage as parent. Left and right siblings
                    // below keep the current parent.
                    DirectoryEntry child = entries.GetLinkedNode(entry, entry.ChildId);
                    if (child != null)
                    {
                        BuildTree(child, storage);
                    }
                    break;
                }
            case ObjectType.Stream:
                parent.Add(entry.Name, ReadChain(entry.StartSector, (int)entry.Size, (int)entry.Size, false));
                break;
            // Empty entries return before their sibling links are followed.
            case ObjectType.Empty:
                return;
            case ObjectType.LockBytes:
            case ObjectType.Property:
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-843660195));
        }
        DirectoryEntry left = entries.GetLinkedNode(entry, entry.LeftSiblingId);
        if (left != null)
        {
            BuildTree(left, parent);
        }
        DirectoryEntry right = entries.GetLinkedNode(entry, entry.RightSiblingId);
        if (right != null)
        {
            BuildTree(right, parent);
        }
    }

    public bool ContainsStream(string name)
    {
        return entries.FindNode(name) != null;
    }

    public Storage GetRoot()
    {
        // The tree is built on first use. A CompoundFile constructed from a Storage returns that
        // storage unchanged.
        if (root == null)
        {
            BuildTree();
        }
        return root;
    }

    internal FatTable GetFat()
    {
        return fat;
    }
}
