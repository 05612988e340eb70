/*
 * Splits a seekable stream into length-prefixed, named blocks, and finds, reads, writes or removes
 * the blocks that carry a Guid. ReadBlocks walks the whole stream from offset zero on every call.
 * FindBlock, FindBlockByName and everything built on them rescan the stream this way and leave
 * ActiveStream's position moved. WriteBlock overwrites bytes inside an existing container block
 * that it finds by a fixed name, and DeleteBlock cuts a range out through the converter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;

internal class BlockContainerReader : BinaryStreamBase
{
    private static readonly Encoding Utf8 = Encoding.UTF8;

    /// <summary>
    /// Each header is a 4-byte length followed by a 4-byte name. A length of 0 means the block runs
    /// to the end of the stream, and a length of 1 means an 8-byte length follows. For example, a
    /// 40-byte stream whose first length field is 0 yields one block of 40 bytes starting at 0.
    /// </summary>
    internal List<BlockRecord> ReadBlocks()
    {
        var list = new List<BlockRecord>();
        ActiveStream.Seek(0, SeekOrigin.Begin);
        while (ActiveStream.Position < ActiveStream.Length)
        {
            var origin = ActiveStream.Position;
            long blockLength = GetConverter().ReadUInt32(ActiveStream, 4);
            var name = GetConverter().ReadString(ActiveStream, 4);
            if (blockLength == 0)
                blockLength = ActiveStream.Length - origin;
            else if (blockLength == 1) blockLength = GetConverter().ReadInt64(ActiveStream, 8);
            // A length shorter than the header bytes already read, or reaching past the end of the
            // stream, stops the walk and keeps the blocks found so far.
            if (blockLength < ActiveStream.Position - origin || blockLength > ActiveStream.Length - origin)
                break;
            var block = new BlockRecord(name, origin, blockLength);
            list.Add(block);
            // Seeking to origin plus length, rather than reading on, skips the block's body, so
            // the next header is read at the right offset.
            ActiveStream.Seek(origin + blockLength, SeekOrigin.Begin);
        }

        return list;
    }

    internal byte[] ReadBlockData(Guid entryName)
    {
        var directoryEntryByName = FindBlock(entryName);
        // Returns null when no block matches or when the block is shorter than the 16 bytes that
        // are skipped; otherwise it returns every byte after those 16.
        if (directoryEntryByName == null || directoryEntryByName.Length < 16) return null;
        ActiveStream.Seek(directoryEntryByName.StartPosition + 16, SeekOrigin.Begin);
        return GetConverter().ReadBytes(ActiveStream, (int) (directoryEntryByName.Length - 16));
    }

    protected void WriteBlock(Guid entryName, byte[] content)
    {
        var directoryEntry = FindBlockByName(StringTable.GetTagName(-510292031));
        if (directoryEntry == null) throw new InvalidFormatException(StringTable.GetTagName(-510292018));
        // Places 24 bytes ahead of the content, including the 4-byte count and the 16-byte Guid,
        // so 100 bytes of content write a count of 124.
        var numUsedBytes = 24 + content.Length;
        // Checks the full span that the writes below will cover before seeking or writing
        // anything.
        GetConverter().ValidateRange(ActiveStream, directoryEntry.UsedBytesPosition(), directoryEntry.UsedBytesPosition() + numUsedBytes);
        ActiveStream.Seek(directoryEntry.UsedBytesPosition(), SeekOrigin.Begin);
        GetConverter().WriteInt32(ActiveStream, numUsedBytes);
        GetConverter().WriteString(ActiveStream, StringTable.GetTagName(-510292046));
        GetConverter().WriteBytes(ActiveStream, entryName.ToByteArray());
        GetConverter().WriteBytes(ActiveStream, content);
    }

    protected BlockRecord FindBlock(Guid entryName)
    {
        foreach (var directoryEntry in ReadBlocks())
        {
            // Only blocks with this fixed name are checked for a Guid, and the first one whose
            // Guid matches is returned.
            if (!(directoryEntry.Name == StringTable.GetTagName(-510292046))) continue;

            if (directoryEntry.GetEffectiveContentLength() > directoryEntry.GetDataOffset() + 16)
            {
                ActiveStream.Seek(directoryEntry.StartPosition, SeekOrigin.Begin);
                var numArray = GetConverter().ReadBytes(ActiveStream, 16);
                var entryName2 = new Guid(numArray);
                if (entryName.Equals(entryName2))
                    return directoryEntry;
            }
        }

        return null;
    }

    protected bool RemoveBlock(Guid entryName)
    {
        var directoryEntryByName = FindBlock(entryName);
        if (directoryEntryByName == null) return false;
        DeleteBlock(directoryEntryByName);
        return true;
    }

    private void DeleteBlock(BlockRecord de)
    {
        // Removes GetEffectiveContentLength bytes starting at the block's UsedBytesPosition.
        GetConverter().RemoveRange(ActiveStream, de.UsedBytesPosition(), de.GetEffectiveContentLength());
    }

    private BlockRecord FindBlockByName(string entryName)
    {
        foreach (var directoryEntry in ReadBlocks())
            if (directoryEntry.Name == entryName)
                return directoryEntry;

        return null;
    }
}
