/// <summary>
/// Container of tagged records, each a four-byte tag, a four-byte length and data padded to an even
/// length. Every lookup re-checks the root header against FormatTag().
/// </summary>
internal class RecordContainer : BinaryStreamBase
{
    private string formatTag;
    public RecordContainer(System.IO.Stream stream, System.Text.Encoding encoding, GalnoRas.Metadata.Common.ByteOrder byteOrder, string type) 
    : base(stream, encoding, byteOrder)
    {
        ArgumentGuard.ThrowIfNull(type, StringTable.GetTagName(-510352934));
        SetFormatTag(type);
    }

    /// <summary>
    /// Gets container type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    internal string FormatTag()
    {
        return formatTag;
    }
    private void SetFormatTag(string value)
    {
        formatTag = value;
    }
    /// <summary>
    /// Any exception raised while validating the header, I/O errors included, yields false.
    /// </summary>
    internal bool TryReadHeader()
    {
        try
        {
            ReadHeader();
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// Returns the top of the found path, which is the match itself, or null when nothing matches.
    /// </summary>
    internal BinaryRecord FindEntry(string name, int recursive)
    {
        System.Collections.Generic.Stack<BinaryRecord> path = FindEntryPath(name, recursive);
        if (path.Count > 0)
            return path.Pop();
        return null;
    }
    internal System.Collections.Generic.Stack<BinaryRecord> FindEntryPath(string name, int recursive)
    {
        return BuildEntryPath(name, recursive, null);
    }
    /// <summary>
    /// recursive is a depth limit, where zero or less means unlimited. When parentDirName is set, a
    /// matching directory must also carry that inner name. Returns an empty stack when there is no
    /// match.
    /// </summary>
    internal System.Collections.Generic.Stack<BinaryRecord> BuildEntryPath(string name, int recursive, string parentDirName)
    {
        System.Collections.Generic.Stack<BinaryRecord> path = new System.Collections.Generic.Stack<BinaryRecord>();
        BinaryRecord rootNode = ReadHeader();
        path.Push(rootNode);
        // If the root itself matches, the path holds only the root.
        if (name != rootNode.Name())
            if (!FindChild(rootNode.Length(), name, path, 1, recursive, parentDirName))
                path.Clear();
        return path;
    }
    /// <summary>
    /// Recurses until no match remains, so every occurrence is removed. Each pass rereads the
    /// header because offsets have shifted.
    /// </summary>
    internal bool RemoveEntry(string name, int recursive)
    {
        System.Collections.Generic.Stack<BinaryRecord> path = FindEntryPath(name, recursive);
        if (path.Count > 0)
        {
            Delete(path);
            RemoveEntry(name, recursive);
            return true;
        }
        return false;
    }
    internal BinaryRecord AddEntry(string name, byte[] data)
    {
        RecordEntry rootDir = ReadHeader();
        // The new record goes directly after the root's current body.
        long posStart = rootDir.Position() + rootDir.GetHeaderSize() + rootDir.Length();
        WriteDir(posStart, name, data);
        BinaryRecord node = new BinaryRecord(posStart, name, (uint)data.Length, data);
        ChangeSize(rootDir, node.GetHeaderSize() + node.GetPaddedLength());
        return node;
    }
    /// <summary>
    /// Every record left in parents grows by the new record's span and the stack is emptied, so
    /// pass only the enclosing directories.
    /// </summary>
    internal BinaryRecord AppendEntry(string name, byte[] data, long posStart, System.Collections.Generic.Stack<BinaryRecord> parents)
    {
        WriteDir(posStart, name, data);
        BinaryRecord node = new BinaryRecord(posStart, name, (uint)data.Length, data);
        long skipLen = node.GetHeaderSize() + node.GetPaddedLength();
        while (parents.Count > 0)
            ChangeSize((FormattedRecord)parents.Pop(), skipLen);
        return node;
    }
    protected virtual BinaryRecord CreateEntry(long posBeg, string name, uint size)
    {
        // The reader takes an int count, so lengths above int.MaxValue are rejected.
        if (size > int.MaxValue)
            throw new System.InvalidOperationException(StringTable.GetTagName(-510352987));
        byte[] data = GetConverter().ReadBytes(ActiveStream(), (int)size);
        return new BinaryRecord(posBeg, name, size, data);
    }
    /// <summary>
    /// Inserts rather than overwrites, shifting later bytes. The length field stores the unpadded
    /// length. For example, 5 data bytes take 4 + 4 + 5 + 1 pad = 14 bytes.
    /// </summary>
    private void WriteDir(long posBeg, string name, byte[] data)
    {
        long pos = posBeg;
        GetConverter().InsertBytes(ActiveStream(), pos, GetConverter().GetBytes2(name));
        // The name is taken as exactly four bytes.
        pos += 4L;
        GetConverter().InsertBytes(ActiveStream(), pos, GetConverter().GetBytes((uint)data.Length));
        pos += 4L;
        GetConverter().InsertBytes(ActiveStream(), pos, data);
        if (!NumberMath.IsEven(data.Length))
        {
            pos += data.Length;
            GetConverter().InsertBytes(ActiveStream(), pos, new byte[1]);
        }
    }
    /// <summary>
    /// The top of the path is the record to remove. The rest are its ancestors, and each shrinks by
    /// the removed span.
    /// </summary>
    private void Delete(System.Collections.Generic.Stack<BinaryRecord> path)
    {
        BinaryRecord node = path.Pop();
        long sizeNeed = node.GetHeaderSize() + node.GetPaddedLength();
        GetConverter().RemoveRange(ActiveStream(), node.Position(), sizeNeed);
        while (path.Count > 0)
        {
            FormattedRecord parent = (FormattedRecord)path.Pop();
            ChangeSize(parent, -sizeNeed);
        }
    }
    private void ChangeSize(FormattedRecord node, long sizeDelta)
    {
        // The length field sits four bytes after the record start, right after the tag.
        ActiveStream().Position = node.Position() + 4L;
        // The stored length also covers the four-byte inner name or format tag that was subtracted
        // when read, so 4 is added back.
        byte[] sizeBytes = GetConverter().GetBytes(node.Length() + (uint)sizeDelta + 4u);
        ActiveStream().Write(sizeBytes, 0, sizeBytes.Length);
    }
    private RecordEntry ReadHeader()
    {
        // Always rereads from offset 0, so every lookup moves the stream position.
        ActiveStream().Position = 0;
        if (GetConverter().ReadString(ActiveStream(), 4) != StringTable.GetTagName(-510353023))
            throw new GalnoRas.Metadata.Exceptions.InvalidFormatException(StringTable.GetTagName(-510353010));
        uint headerSize = GetConverter().ReadUInt32(ActiveStream(), 4);
        string trgType = GetConverter().ReadString(ActiveStream(), 4);
        if (trgType != FormatTag())
            throw new GalnoRas.Metadata.Exceptions.InvalidFormatException(StringTable.GetTagName(-510353035));
        // Subtracting 4 excludes the format tag already read, so the body starts at offset 12.
        return new RecordEntry(0, trgType, headerSize - 4u);
    }
    private bool FindChild(uint size, string name, System.Collections.Generic.Stack<BinaryRecord> path, int depth, int maxDepth, string parentDirName)
    {
        long skipSize;
        // The scan is bounded by the parent's length, clamped to the stream length.
        long end = ActiveStream().Position + size;
        if (end > ActiveStream().Length)
            end = ActiveStream().Length;
        while (ActiveStream().Position < end)
        {
            skipSize = 0;
            long fpos = ActiveStream().Position;
            string trgType = GetConverter().ReadString(ActiveStream(), 4);
            uint sizeDir = GetConverter().ReadUInt32(ActiveStream(), 4);
            if (trgType == StringTable.GetTagName(-510352947))
            {
                string trgName = GetConverter().ReadString(ActiveStream(), 4);
                // A directory's length includes the four-byte name just read.
                sizeDir -= 4u;
                FormattedRecord nodeDir = new FormattedRecord(fpos, trgName, sizeDir);
                path.Push(nodeDir);
                if (trgType == name)
                    if (string.IsNullOrEmpty(parentDirName) || trgName == parentDirName)
                        return true;
                // At the depth limit, a directory's contents are skipped, not searched.
                if (maxDepth > 0 && depth >= maxDepth)
                    skipSize = sizeDir;
                else if (FindChild(sizeDir, name, path, depth + 1, maxDepth, parentDirName))
                    return true;
                // Nothing matched inside, so this directory leaves the path.
                path.Pop();
            }
            else
            {
                if (trgType == name)
                {
                    path.Push(CreateEntry(fpos, trgType, sizeDir));
                    return true;
                }
                skipSize = sizeDir;
                // An odd-length record is followed by one pad byte.
                if (!NumberMath.IsEven(sizeDir))
                    skipSize++;
            }
            ActiveStream().Position += skipSize;
        }
        // The scan must end exactly on the boundary. Any overrun means inconsistent lengths.
        if (ActiveStream().Position != end)
            throw new GalnoRas.Metadata.Exceptions.InvalidFormatException(StringTable.GetTagName(-510353090));
        return false;
    }
}
