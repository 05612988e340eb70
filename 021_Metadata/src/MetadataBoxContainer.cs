/*
 * Finds a metadata item inside a box-structured file and reads, replaces or removes its payload.
 * Boxes are parsed from size-and-type headers into typed records. The first top-level root box is
 * loaded, and its item info, locations and references pick one item by marker. Reads join the
 * item's extents together. Writes remove any matching items, append the payload as a new top-level
 * record and register it as an item. They then write the root box again in place, shifting the
 * following bytes and stored offsets by the change in its size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Exceptions;

/// <summary>
/// Reads and stores a metadata payload kept as a data item of a box-structured image.
/// </summary>
internal class MetadataBoxContainer : RecordStoreBase<BinaryRecord2>
{
    private readonly string _type;
    private readonly string _subType;
    /// <summary>
    /// Fixed list given to the base class through KnownSegments; nothing here changes it after
    /// construction.
    /// </summary>
    private readonly List<string> _knownSegments = new List<string>()
    {
        "PhotoshopNotIptcData",
        "IrbResouceSegment",
        "IrbResouceMethod",
        "IrbResouceMethodCountThree",
        "IrbResouceMethodPlus",
        "IrbResouceNoMethod"
    };

    internal MetadataBoxContainer(Stream stream)
      : base(stream)
    {
    }

    /// <summary>
    /// The two markers decide which item header IsMatchingHeader accepts and what WriteData records
    /// for a new item; both are virtual so a derived class can supply them.
    /// </summary>
    protected virtual string GetFirstMarker()
    {
        return _type;
    }

    protected virtual string GetSecondMarker()
    {
        return _subType;
    }

    protected override List<string> KnownSegments
    {
        get
        {
            return _knownSegments;
        }
    }

    internal byte[] ReadData()
    {
        BoxWriterContext root = GetRootBox();
        long itemId = FindItemId(root);
        if (itemId >= 0L)
        {
            TagRecord location = root.GetItemLocations().FindEntry((uint)itemId);
            if (location != null)
            {
                // A Length() of 2 or more is rejected. A value of 1 counts extent offsets from the
                // start of the item data record. A value of 0 counts from the start of the stream
                // and is allowed only when Flags() is 0.
                if (location.Length() >= 2)
                {
                    throw new NotSupportedException(StringTable.GetTagName(-510293078));
                }

                long baseOffset = 0L;
                if (location.Length() == 1)
                {
                    if (root.GetItemData() == null)
                    {
                        throw new InvalidFormatException(StringTable.GetTagName(-510293131));
                    }
                    baseOffset = root.GetItemData().GetDataStart();
                }
                else if (location.Flags() != 0)
                {
                    throw new NotSupportedException(StringTable.GetTagName(-510293163));
                }

                // Checksum() adds a further offset to the base. For example, base 100, Checksum()
                // 0 and an extent at 20 with End() 30 reads 30 bytes starting at 120.
                baseOffset += (long)location.Checksum();
                using (MemoryStream output = new MemoryStream())
                {
                    foreach (CursorPosition extent in location.Entries())
                    {
                        long extentStart = baseOffset + (long)extent.Offset();
                        long extentLength = (long)extent.End();
                        // Each extent must lie wholly inside the stream and fit one int-sized read
                        // before any seek; comparing against Length minus start avoids adding two
                        // large values.
                        if (extentStart < 0L || extentLength < 0L || extentLength > int.MaxValue || extentLength > ActiveStream().Length - extentStart)
                        {
                            throw new InvalidFormatException("The item data lies outside the stream.");
                        }
                        ActiveStream().Seek(extentStart, SeekOrigin.Begin);
                        byte[] chunk = GetConverter().ReadBytes(ActiveStream(), (int)extentLength);
                        // Extents are appended in their listed order, so an item split over
                        // several extents comes back as one array.
                        output.Write(chunk, 0, chunk.Length);
                    }
                    return output.ToArray();
                }
            }
        }
        // Null means no matching item or no location entry for it.
        return null;
    }

    internal void WriteData(byte[] data)
    {
        BoxWriterContext root = GetRootBox();
        if (root == null)
        {
            throw new NotSupportedException(StringTable.GetTagName(-510293226));
        }

        // Matching items are removed first, so after the write only the new item matches.
        RemoveExistingData(root);
        ActiveStream().Seek(ActiveStream().Length, SeekOrigin.Begin);
        // The recorded offset assumes an 8-byte size-and-type header in front of the data, the
        // short header form that ReadRootRecord parses.
        long dataOffset = ActiveStream().Position + 8L;
        long dataLength = data.Length;
        WriteRecord(ActiveStream(), StringTable.GetTagName(-510293302), data);
        // The second marker is stored only when the first marker equals one specific value;
        // otherwise null is passed.
        root.AddItem(
            GetFirstMarker(),
            GetFirstMarker() == StringTable.GetTagName(-510293289) ? GetSecondMarker() : null,
            (ulong)dataOffset,
            (ulong)dataLength);
        // The root box is written again after the append, so the offset shift also covers the new
        // record, which lies after the root box.
        RewriteRootBox(root);
    }

    /// <summary>
    /// Removes matching items without adding one. It returns true only if at least one item was
    /// removed, and false when there is no root box.
    /// </summary>
    internal bool Commit()
    {
        BoxWriterContext root = GetRootBox();
        if (root == null)
        {
            return false;
        }
        bool removed = RemoveExistingData(root);
        RewriteRootBox(root);
        return removed;
    }

    internal BoxWriterContext GetRootBox()
    {
        // Only the first top-level record of the root type is used; Load fills the child boxes
        // that the other methods query.
        Stack<BinaryRecord2> path = FindRecordPath(new string[] { StringTable.GetTagName(-510290633) });
        BoxWriterContext root = null;
        if (path.Count > 0)
        {
            root = (BoxWriterContext)path.Peek();
            root.Load();
        }
        return root;
    }

    /// <summary>
    /// Maps each record type to the class that parses it; unknown types become plain BinaryRecord2
    /// so they can still be skipped by size.
    /// </summary>
    protected override BinaryRecord2 CreateRecord(long offset, long length, string type, bool largeLength)
    {
        if (type == StringTable.GetTagName(-510290633))
        {
            return new BoxWriterContext(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293284))
        {
            return new RecordTable(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293335))
        {
            return new ImageHeaderBlock(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293322))
        {
            return new TiffDirectory(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293373))
        {
            return new BoxBinaryNode(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293368))
        {
            return new TiffLongOffsetField(offset, length, type, largeLength, this);
        }
        if (type == StringTable.GetTagName(-510293355))
        {
            return new BoxTagNode(offset, length, type, largeLength, this);
        }
        return new BinaryRecord2(offset, length, type, largeLength, this);
    }

    private bool IsMatchingHeader(ImageHeaderBlock header)
    {
        if (header.Marker() != GetFirstMarker())
        {
            return false;
        }
        // The prefix is compared only for one specific marker and only when a second marker is
        // set; otherwise a matching first marker is enough.
        if (header.Marker() == StringTable.GetTagName(-510293289) && !string.IsNullOrEmpty(GetSecondMarker()))
        {
            return header.Prefix() == GetSecondMarker();
        }
        return true;
    }

    private long FindItemId(BoxWriterContext root)
    {
        if (root != null && root.GetItemInfo() != null && root.GetItemLocations() != null)
        {
            foreach (ImageHeaderBlock header in root.GetItemInfo().GetRecords())
            {
                if (!IsMatchingHeader(header))
                {
                    continue;
                }

                // A matching header is accepted if the file has no primary item or no reference
                // box. It is also accepted if it points to the primary item with the specific
                // reference type, or has no references at all. Otherwise the search moves on.
                if (root.GetPrimaryItem() == null
                    || root.GetItemReferences() == null
                    || root.GetItemReferences().HasReference(header.ValueCount(), root.GetPrimaryItem().ReadOffset(), StringTable.GetTagName(-510293406))
                    || !root.GetItemReferences().HasReferences(header.ValueCount()))
                {
                    // ValueCount() serves as the item id; -1 below means no match.
                    return (long)header.ValueCount();
                }
            }
        }
        return -1L;
    }

    private void RewriteRootBox(BoxWriterContext root)
    {
        // The size change of the serialized box: a box that was 200 bytes and now serializes to
        // 230 gives 30. Stored offsets move by 30, the bytes after the box move 30 forward, and
        // the box is written at its old offset.
        int sizeDelta = (int)(MeasureBox(root) - root.LongSize);
        root.ShiftOffsets(sizeDelta);
        GetConverter().MoveBytes(ActiveStream(), root.Offset + root.LongSize, root.Offset + root.LongSize + sizeDelta);
        ActiveStream().Seek(root.Offset, SeekOrigin.Begin);
        root.WriteData(ActiveStream());
    }

    private long MeasureBox(BoxWriterContext root)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            // Size is measured by writing into memory, so this must give the same bytes as the
            // later write to the stream.
            root.WriteData(buffer);
            return buffer.Length;
        }
    }

    private bool RemoveExistingData(BoxWriterContext root)
    {
        bool removed = false;
        long itemId = FindItemId(root);
        // Each pass removes one item and searches again, so all matching items are removed, not
        // just the first.
        while (itemId >= 0L)
        {
            ClearItemData((uint)itemId, root);
            root.RemoveItem((uint)itemId);
            itemId = FindItemId(root);
            removed = true;
        }
        return removed;
    }

    private void ClearItemData(uint itemId, BoxWriterContext root)
    {
        TagRecord location = root.GetItemLocations().FindEntry(itemId);
        // Bytes are cleared only for locations with Length() 0 and Flags() 0, whose offsets count
        // from the start of the stream. Other items just lose their entry.
        if (location == null || location.Length() != 0 || location.Flags() != 0)
        {
            return;
        }

        // A single extent may end exactly at the end of the stream and match the last top-level
        // record of the payload type. In that case the stream is cut short by that record's full
        // size.
        if (location.Entries().Count == 1)
        {
            CursorPosition extent = location.Entries()[0];
            ulong start = location.Checksum() + extent.Offset();
            if ((long)(start + extent.End()) == ActiveStream().Length)
            {
                List<BinaryRecord2> records = ReadRecords(StringTable.GetTagName(-510293302), 0L, ActiveStream().Length);
                if (records.Count > 0)
                {
                    BinaryRecord2 last = records[records.Count - 1];
                    if (last.GetDataStart() == (long)start && last.GetDataEnd() == (long)extent.End())
                    {
                        ActiveStream().SetLength(ActiveStream().Length - last.LongSize);
                        return;
                    }
                }
            }
        }

        // Otherwise the bytes are overwritten with zeros in place, so the file size and all other
        // offsets stay the same.
        foreach (CursorPosition extent in location.Entries())
        {
            ActiveStream().Seek((long)(location.Checksum() + extent.Offset()), SeekOrigin.Begin);
            byte[] zeros = new byte[extent.End()];
            ActiveStream().Write(zeros, 0, zeros.Length);
        }
    }

    internal override BinaryRecord2 ReadRootRecord()
    {
        long offset = ActiveStream().Position;
        // A size of 0 means the record runs to the end of the stream; a size of 1 means the real
        // size follows the type as an 8-byte field.
        long length = GetConverter().ReadUInt(ActiveStream(), 4);
        if (length == 0L)
        {
            length = ActiveStream().Length - offset;
        }

        string type = GetConverter().ReadAscii(ActiveStream(), 4);
        bool largeLength = false;
        if (length == 1L)
        {
            length = GetConverter().ReadLong(ActiveStream(), 8);
            largeLength = true;
        }
        return CreateRecord(offset, length, type, largeLength);
    }

    internal override Stack<BinaryRecord2> FindRecordPath(params string[] types)
    {
        Stack<BinaryRecord2> path = new Stack<BinaryRecord2>();
        long start = 0L;
        long length = ActiveStream().Length;
        for (int i = 0; i < types.Length; i++)
        {
            // Each type is searched inside the data of the record found for the previous type, and
            // the first match at each level is pushed, so Peek gives the deepest. If any level is
            // missing, the stack comes back empty.
            List<BinaryRecord2> found = ReadRecords(types[i], start, length);
            if (found.Count == 0)
            {
                path.Clear();
                return path;
            }

            BinaryRecord2 record = found[0];
            path.Push(record);
            start = GetDataOffset(record);
            length = GetDataLength(record);
        }
        return path;
    }

    internal override List<BinaryRecord2> ReadRecords(string type, long start, long length)
    {
        ActiveStream().Seek(start, SeekOrigin.Begin);
        List<BinaryRecord2> records = new List<BinaryRecord2>();
        // Headers are read only while a full 8-byte size-and-type header fits; with start 0 and
        // length 100 the last header may begin at 92.
        long lastHeaderStart = start + length - 4L - 4L;
        while (ActiveStream().Position <= lastHeaderStart)
        {
            BinaryRecord2 record = ReadRootRecord();
            if (string.IsNullOrEmpty(type) || record.Type == type)
            {
                records.Add(record);
            }
            // The next header is reached by skipping the whole record, using its offset plus its
            // size, so contents are not parsed here.
            ActiveStream().Seek(record.Offset + record.LongSize, SeekOrigin.Begin);
        }
        return records;
    }
}
