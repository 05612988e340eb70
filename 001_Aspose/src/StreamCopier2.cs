/*
 * Rewrites a table container read little-endian into big-endian output: a 44-byte header, a
 * directory counted as 20 bytes per entry, then 4-byte-aligned table data. ConvertToWoff reads the
 * source header and directory and passes each table through Compress, keeping the result only when
 * it is smaller. It works out every output offset before anything is written; WriteHeader then
 * emits the header, the entries follow, and the table bytes go to the target stream last.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class StreamCopier2
{
    public StreamCopier2()
    {
    }

    /// <summary>
    /// The compressed bytes are taken from the memory buffer only after the wrapping ProxyStream
    /// has been disposed.
    /// </summary>
    private static byte[] Compress(byte[] uncompressed)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            Stream stream = new ProxyStream(memoryStream, (InflateMode)0, (CompressionMethod)6, (hos)1950, true);
            try
            {
                stream.Write(uncompressed, 0, uncompressed.Length);
            }
            finally
            {
                ((IDisposable)stream)?.Dispose();
            }
            return memoryStream.ToArray();
        }
        finally
        {
            ((IDisposable)memoryStream)?.Dispose();
        }
    }

    public static void ConvertToWoff(Stream xVBaSStreamArray, Stream target)
    {
        LittleEndianReader xVBaSReaderArray = new LittleEndianReader(xVBaSStreamArray);
        BigEndianWriter writer = new BigEndianWriter(target);
        uint decompressedChunkSize = xVBaSReaderArray.ReadUInt32Le();
        ushort chunkCount = xVBaSReaderArray.ReadUInt16Le();
        // Skips 6 bytes, which ends a 12-byte source header; the directory records follow straight
        // after it.
        xVBaSReaderArray.ReadBytes(6);

        List<TableRecord> tableEntries = new List<TableRecord>();
        for (int i = 0; i < chunkCount; ++i)
        {
            tableEntries.Add(new TableRecord(xVBaSReaderArray));
        }

        List<ResourceEntry3> newTableEntries = new List<ResourceEntry3>();
        List<byte[]> chunks = new List<byte[]>();
        // This is the first data offset: 44 header bytes plus 20 per entry, so with 3 tables the
        // data starts at 104.
        long position = 44 + chunkCount * 20;
        foreach (TableRecord copyToken in tableEntries)
        {
            xVBaSReaderArray.GetStream().Position = copyToken.blmr();
            byte[] compressedChunk = xVBaSReaderArray.ReadBytes(copyToken.blms());
            byte[] uncompressedChunk = Compress(compressedChunk);
            // The Compress output is stored only when it is strictly shorter; equal or larger
            // output falls back to the raw table bytes.
            if (uncompressedChunk.Length >= compressedChunk.Length)
            {
                uncompressedChunk = compressedChunk;
            }
            // Pads each table to a 4-byte boundary: a length of 13 adds 3 zero bytes, and a length
            // of 16 adds none.
            int numExtraBytes = (4 - uncompressedChunk.Length % 4) % 4;
            // The entry records the tag, the new offset, the stored length, the length read from
            // the source and blmq; position then advances past the padding.
            ResourceEntry3 newTokenEntry = new ResourceEntry3(copyToken.blmm, (uint)position, (uint)uncompressedChunk.Length, (uint)copyToken.blms(), (uint)copyToken.blmq());
            newTableEntries.Add(newTokenEntry);
            chunks.Add(uncompressedChunk);
            chunks.Add(new byte[numExtraBytes]);
            position += uncompressedChunk.Length + numExtraBytes;
        }

        // The third header field is the total output length taken from position, and the last is
        // the source stream's full Length.
        WriteHeader(writer, decompressedChunkSize, chunkCount, (uint)position, (uint)xVBaSStreamArray.Length);
        foreach (ResourceEntry3 newTokenEntry in newTableEntries)
        {
            newTokenEntry.WriteTo(writer);
        }
        for (int i = 0; i < chunks.Count; ++i)
        {
            byte[] chunk = chunks[i];
            target.Write(chunk, 0, chunk.Length);
        }
    }

    private static void WriteHeader(BigEndianWriter xVBaSWriterArray, uint size, ushort chunkCount, uint decompressedSize, uint originalSize)
    {
        xVBaSWriterArray.WriteBytes(new byte[] { 0x77, 0x4F, 0x46, 0x46 }, 0, 4);
        xVBaSWriterArray.WriteUInt32(size);
        xVBaSWriterArray.WriteUInt32(decompressedSize);
        xVBaSWriterArray.WriteUInt16(chunkCount);
        // After the two-byte count come a zero reserved word, the source length, a fixed
        // 0x00010000 value and five zero words, making 44 bytes in all.
        xVBaSWriterArray.WriteUInt16((ushort)0x0000);
        xVBaSWriterArray.WriteUInt32(originalSize);
        xVBaSWriterArray.WriteUInt32(0x00010000u);
        // reserved
        for (int i = 0; i < 5; ++i)
        {
            xVBaSWriterArray.WriteUInt32(0x00000000u);
        }
    }
}
