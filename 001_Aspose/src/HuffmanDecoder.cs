/// <summary>
/// Decodes a bit stream of prefix codes into a concatenation of byte blocks. The constructor reads
/// two big-endian table offsets at bytes 8 and 12 and builds the lookup tables. LoadSource passes
/// data to the block reader, whose blocks Transform indexes by decoded symbol. Each block is itself
/// expanded through Transform the first time it is used and then cached.
/// </summary>
internal sealed class HuffmanDecoder : IBytesTransformer
{
	private StreamBlockReader blockReader;
	private bool[] directCodes = new bool[256];
	private uint[] codeLengths = new uint[256];
	private long[] lengthBases = new long[33];
	private long[] lengthLimits = new long[33];
	private uint[] codeLimits = new uint[256];
	public HuffmanDecoder(byte[] data)
	{
		int lookupOffset = (int)BinaryHelper2.ReadUInt32BE(data, 8);
		int lengthOffset = (int)BinaryHelper2.ReadUInt32BE(data, 12);
		BuildTables(data, lookupOffset, lengthOffset);
		blockReader = new StreamBlockReader();
	}
	private void BuildTables(byte[] data, int lookupOffset, int lengthOffset)
	{
		if (lookupOffset < 0 || lengthOffset < 0 || (long)lookupOffset + 256L * 4L > data.Length || (long)lengthOffset + 32L * 4L * 2L > data.Length)
		{
			throw new System.IO.InvalidDataException();
		}
		for (int i = 0; i < 256; i++)
		{
			uint entry = BinaryHelper2.ReadUInt32BE(data, lookupOffset + i * 4);
			codeLengths[i] = entry & 0x1Fu;
			directCodes[i] = (entry & 0x80u) != 0;
			codeLimits[i] = entry >> 8;
			// Limits are left-aligned to 32 bits: a 3-bit code with stored value 5 gives (6 << 29)
			// - 1 = 0xBFFFFFFF.
			codeLimits[i] = (codeLimits[i] + 1u << 32 - (int)codeLengths[i]) - 1u;
		}
		lengthBases[0] = 0L;
		lengthLimits[0] = uint.MaxValue;
		for (int j = 1; j < 33; j++)
		{
			lengthBases[j] = BinaryHelper2.ReadUInt32BE(data, lengthOffset + (j - 1) * 4 * 2);
			lengthLimits[j] = BinaryHelper2.ReadUInt32BE(data, lengthOffset + (j - 1) * 4 * 2 + 4);
			lengthBases[j] = lengthBases[j] << 32 - j;
			lengthLimits[j] = (lengthLimits[j] + 1 << 32 - j) - 1;
		}
	}
	public void LoadSource(byte[] data)
	{
		blockReader.ReadBlocks(data);
	}
	public byte[] Transform(byte[] data)
	{
		// Eight spare bytes keep the 64-bit read near the end inside the buffer.
		byte[] buffer = new byte[data.Length + 8];
		data.CopyTo(buffer, 0);
		int offset = 0;
		int bitsLeft = 32;
		long remaining = data.Length * 8;
		long window = BinaryHelper2.ReadInt64BE(buffer, offset);
		BlockVisitor output = new BlockVisitor(1024);
		while (true)
		{
			if (bitsLeft <= 0)
			{
				offset += 4;
				window = BinaryHelper2.ReadInt64BE(buffer, offset);
				bitsLeft += 32;
			}
			// Shifting the window by bitsLeft gives the next 32 undecoded bits; after a 5-bit
			// code, bitsLeft drops from 32 to 27.
			long bits = (window >> bitsLeft) & 0xFFFFFFFFu;
			int prefix = (int)(bits >> 24);
			int length = (int)codeLengths[prefix];
			long limit = codeLimits[prefix];
			// Without the direct flag, the length grows until the bits reach that length's base,
			// and decoding fails past 32 bits.
			if (!directCodes[prefix])
			{
				while (bits < lengthBases[length])
				{
					length++;
					if (length > 32)
					{
						throw new System.IO.InvalidDataException();
					}
				}
				limit = lengthLimits[length];
			}
			if (length < 1 || length > 32)
			{
				throw new System.IO.InvalidDataException();
			}
			bitsLeft -= length;
			remaining -= length;
			if (remaining < 0)
			{
				break;
			}
			long symbol = (limit - bits) >> 32 - length;
			byte[] block = blockReader.bker[(int)symbol];
			if (!blockReader.bkes[(int)symbol])
			{
				// With the empty placeholder in place, a block that reaches its own symbol during
				// expansion decodes to nothing instead of recursing again.
				blockReader.bker[(int)symbol] = new byte[0];
				block = Transform(block);
				blockReader.bker[(int)symbol] = block;
				blockReader.bkes[(int)symbol] = true;
			}
			output.aaoe(block);
		}
		return output.aaoe(true);
	}
}
