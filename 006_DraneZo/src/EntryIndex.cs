/*
 * Keeps a list of page records alongside a list of stream offsets, so an offset can be mapped back
 * to the record whose range contains it. After Read, the offsets list holds one more value than
 * the entries list; that last value closes the final range. The constructor registers the index
 * with its owner as an offset source. Write and Read move the index through a package archive as
 * an image record of offsets and position markers.
 */
using System;
using System.Collections.Generic;
internal sealed class EntryIndex : IOffsetSource
{
    private List<long> offsets;

    private List<PageRecord> entries;

    private bool reduced;

    private ITimestampConverter owner;

    public EntryIndex(ITimestampConverter owner)
    {
        offsets = new List<long>();
        entries = new List<PageRecord>();
        owner.GetOffsetSources().Add(this);
        this.owner = owner;
    }

    public List<PageRecord> GetEntries() { return entries; }

    public List<long> GetOffsets2() { return offsets; }

    public override bool Equals(object obj) { EntryIndex other = obj as EntryIndex; if (other == null) return false; if (offsets.Count != other.offsets.Count || entries.Count != other.entries.Count) return false; for (int i = 0; i < offsets.Count; i++) { if (!offsets[i].Equals(other.offsets[i])) return false; } for (int j = 0; j < entries.Count; j++) { if (!entries[j].Equals(other.entries[j])) return false; } return true; }

    private void Reset() { offsets.Clear(); entries.Clear(); }

    public List<long> GetOffsets() { return offsets; }

    /// <summary>
    /// An exact match returns its own index. A miss turns the complemented insertion point into the
    /// last offset below the value. With offsets [0,100,250], searching 120 returns ~2, so index is
    /// 1 and entries[1] is returned. A value below offsets[0] gives index -1, and the list access
    /// throws.
    /// </summary>
    internal PageRecord FindEntry(long offset) { long index = offsets.BinarySearch(offset); if (index < 0) index = ~index - 1; return entries[(int)index]; }

    internal void SetLastOffset(long offset)
    {
        offsets[offsets.Count - 1] = offset;
    }

    /// <summary>
    /// The first time offsets is exactly [x,1] after an entry is appended, the second offset and
    /// the first entry are removed; reduced keeps this from happening again. With offsets [0,1] and
    /// entries [a], Add2(b,5) leaves entries [b] and offsets [0,5].
    /// </summary>
    public void Add2(PageRecord entry, long offset) { entries.Add(entry); if (!reduced && offsets.Count == 2 && offsets[1] == 1) { offsets.RemoveAt(1); entries.RemoveAt(0); reduced = true; } offsets.Add(offset); }

    /// <summary>
    /// Each marker stores the tail writer's position before its entry is written, cast to int. The
    /// loop writes one offset per entry, and the final offset is appended afterwards, so the record
    /// carries Count+1 offsets.
    /// </summary>
    public void Write(PackageArchive archive) { ImageRecord2 record = new ImageRecord2(0); for (int i = 0; i < entries.Count; i++) { record.GetOffsets().Add(offsets[i]); long position = archive.GetTailWriter().BaseStream.Position; entries[i].Write(archive.GetTailWriter()); OffsetMarker marker = new OffsetMarker(); marker.SetOffset((int)position); record.GetMarkers().Add(marker); } record.GetOffsets().Add(offsets[offsets.Count - 1]); archive.RecordEntry(record); }

    /// <summary>
    /// The loop stops one short of the offset count because the closing offset has no record behind
    /// it. Each entry is read from the index reader at its marker's position.
    /// </summary>
    public void Read(PackageArchive archive) { Reset(); archive.GetContentReader().BaseStream.Seek(archive.GetManifest().IndexOffset, System.IO.SeekOrigin.Begin); ImageRecord2 record = new ImageRecord2(archive.GetManifest().IndexLength); record.Read(archive.GetContentReader()); for (int i = 0; i < record.GetOffsets().Count - 1; i++) { archive.GetIndexReader().BaseStream.Position = ((OffsetMarker)record.GetMarkers()[i]).GetOffset(); PageRecord entry = new PageRecord(); entry.Read(archive.GetIndexReader()); entries.Add(entry); offsets.Add(record.GetOffsets()[i]); } offsets.Add(record.GetOffsets()[record.GetOffsets().Count - 1]); }
}
