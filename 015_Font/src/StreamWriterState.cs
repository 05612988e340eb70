/*
 * Shared mutable state for writing a CffFontFace: an in-memory buffer, public offset and length
 * fields, and chunk buffers with sizes per sub-font.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StreamWriterState
{
    public CffFontFace Source;

    public MemoryStream Buffer = new MemoryStream();

    public long StartOffset;

    public long EndOffset;

    public long HeaderSize;

    public long TableOffset;

    public long TableLength;

    public long GlyphCount;

    public long LocaOffset;

    public long GlyfOffset;

    public long HmtxOffset;

    public long CmapOffset;

    public long NameOffset;

    public long PostOffset;

    public List<ChunkBuffer> Chunks;

    public List<int> ChunkSizes;

    /// <summary>
    /// Source must be set first. This creates one ChunkBuffer and one zero size per sub-font, so
    /// Chunks and ChunkSizes share indices; calling it again discards the earlier chunks.
    /// </summary>
    public void InitializeChunks()
    {
        Chunks = new List<ChunkBuffer>();
        ChunkSizes = new List<int>();
        for (int i = 0; i < Source.GetSubFonts().Length; i++)
        {
            Chunks.Add(new ChunkBuffer());
            ChunkSizes.Add(0);
        }
    }
}
