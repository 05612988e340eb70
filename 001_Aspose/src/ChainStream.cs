/*
 * Keeps a growable list of 32-bit words that can be loaded from a stream four bytes at a time,
 * read or replaced by index, appended to, and written out again to a new memory stream.
 */
using System.Collections;
using System.IO;
using System.Text;

internal class ChainStream
{
	private readonly ArrayList words;

	internal ChainStream()
	{
		words = new ArrayList();
	}

	internal ChainStream(Stream stream)
		: this()
	{
		stream.Position = 0L;
		// Division rounds down, so up to three trailing bytes are ignored; for example, a 10-byte
		// stream gives 2 words.
		ReadWords(stream, (int)stream.Length / 4);
	}

	internal void ReadWords(Stream stream, int count)
	{
		BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
		for (int num = 0; num < count; num++)
		{
			words.Add(binaryReader.ReadUInt32());
		}
	}

	internal MemoryStream ToStream()
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
		for (uint num = 0u; num < words.Count; num++)
		{
			binaryWriter.Write(this[num]);
		}
		// Writing leaves the memory stream's position at its end, so a caller must rewind it
		// before reading.
		return memoryStream;
	}

	internal void AddWord(uint word)
	{
		words.Add(word);
	}

	internal uint this[uint index]
	{
		get
		{
			return (uint)words[(int)index];
		}
		set
		{
			words[(int)index] = value;
		}
	}

	internal int GetWordCount()
	{
		return words.Count;
	}
}
