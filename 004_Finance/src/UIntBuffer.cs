/*
 * Growable list of 32-bit unsigned words that can be loaded from a stream, edited by index and
 * written back to a new MemoryStream.
 */
using System.Collections;
using System.IO;
using System.Text;

internal class UIntBuffer
{
    private readonly ArrayList words = new ArrayList();

    internal UIntBuffer()
    {
    }

    internal UIntBuffer(Stream stream)
    {
        // The stream is rewound and Length/4 words are read; trailing bytes are ignored, so a
        // 10-byte stream yields 2 words.
        stream.Position = 0L;
        ReadWords(stream, (int)stream.Length / 4);
    }

    internal void ReadWords(Stream stream, int count)
    {
        // The reader is not disposed, so the caller's stream stays open; ReadUInt32 reads
        // little-endian and ignores the encoding.
        BinaryReader reader = new BinaryReader(stream, Encoding.Unicode);
        for (int i = 0; i < count; i++)
        {
            words.Add(reader.ReadUInt32());
        }
    }

    internal MemoryStream ToStream()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
        for (uint i = 0u; i < words.Count; i++)
        {
            writer.Write(this[i]);
        }
        // The returned stream is positioned at its end, so callers must rewind it before reading.
        return stream;
    }

    internal void Add(uint word)
    {
        words.Add(word);
    }

    internal uint this[uint index]
    {
        get
        {
            // Unboxing requires a stored uint, which is what Add and ReadWords store.
            return (uint)words[(int)index];
        }
        set
        {
            words[(int)index] = value;
        }
    }

    internal int Count()
    {
        return words.Count;
    }
}
