/// <summary>
/// Decodes a section of a bitstream into a 256-entry symbol table, carrying an accumulator and an
/// offset across calls to the Huffman decoder.
/// </summary>
internal sealed class WebPBitstreamReader
{
	private readonly BitStream bitStream;

	private int accumulator;

	private int offset;

	private int[] symbolTable;

	private int bitCount;

	public WebPBitstreamReader(LossyEncoder reader, int offset, int end)
	{
		int[] table = new int[256];
		SetSymbolTable(table);
		bitStream = new BitStream(reader);
		bitStream.SetPosition(offset);
		// The length is in bits: the unit count times the reader's bits per unit, so units 10 to
		// 14 at 8 bits each give 32.
		bitStream.SetLength((end - offset) * reader.GetBitsPerUnit());
		NumberUtils.Fill<int>(GetSymbolTable(), 0);
		SetAccumulator(0);
		SetOffset(0);
		// A reader that starts at offset 0 reads 20 bits after each block, and a reader at any
		// other offset reads none.
		SetBitCount(offset == 0 ? 20 : 0);
	}

	internal int[] GetSymbolTable()
	{
		return symbolTable;
	}

	internal void SetSymbolTable(int[] value)
	{
		symbolTable = value;
	}

	internal int GetAccumulator()
	{
		return accumulator;
	}

	internal void SetAccumulator(int value)
	{
		accumulator = value;
	}

	internal int GetOffset()
	{
		return offset;
	}

	internal void SetOffset(int value)
	{
		offset = value;
	}

	internal int GetBitCount()
	{
		return bitCount;
	}

	internal void SetBitCount(int value)
	{
		bitCount = value;
	}

	public bool DecodeBlocks()
	{
		// Returns true for an empty stream; otherwise the result is whether the bits read after
		// the last block were non-zero.
		bool flag = true;
		if (bitStream.IsEmpty())
		{
			return flag;
		}
		byte[] buffer = new byte[32];
		HuffmanDecoder decoder = new HuffmanDecoder(bitStream);
		do
		{
			bitStream.ReadBytes(buffer);
			// The accumulator and offset are passed by ref, so the decoder's updates carry over to
			// the next block and stay visible through the accessors.
			decoder.DecodeSymbols(GetSymbolTable(), ref accumulator, ref offset);
			flag = bitStream.ReadBits(GetBitCount()) != 0;
		}
		while (bitStream.HasMore());
		return flag;
	}
}
