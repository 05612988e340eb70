/*
 * Maps page and entry indexes to stream offsets and back, and pads a writer out to a page
 * boundary.
 */
using System.IO;

/// <summary>
/// Converts between indexes and stream offsets of pages and entries.
/// </summary>
internal sealed class PagedLayout
{
    internal int PageSize = 512;
    internal int EntrySize = 64;
    internal int EntriesPerPage = 128;
    internal int EntryMask = 127;

    internal PagedLayout()
    {
    }

    internal PagedLayout(int pageSize, int entrySize)
    {
        this.PageSize = pageSize;
        this.EntrySize = entrySize;
        // EntryMask is one less than a quarter of pageSize. For example, 512 gives 128 entries per
        // page and a mask of 127.
        this.EntriesPerPage = pageSize / 4;
        this.EntryMask = this.EntriesPerPage - 1;
    }

    internal static readonly PagedLayout Default = new PagedLayout();

    internal long ToOffset(uint index, bool isPage)
    {
        if (isPage)
        {
            // Page 0 starts one page into the stream. With PageSize 512, page 0 maps to offset 512
            // and page 3 to 2048, and ToIndex reverses this.
            return (index + 1u) * this.PageSize;
        }

        return index * this.EntrySize;
    }

    internal uint ToIndex(long offset, bool isPage)
    {
        if (isPage)
        {
            return (uint)(offset / this.PageSize - 1L);
        }

        return (uint)(offset / this.EntrySize);
    }

    internal void PadToPage(BinaryWriter writer)
    {
        while (writer.BaseStream.Position % this.PageSize != 0L)
        {
            writer.Write(uint.MaxValue);
        }
    }
}
