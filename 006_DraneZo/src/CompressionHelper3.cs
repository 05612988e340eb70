/// <summary>
/// Static entry points that reject null input and pass the bytes to a newly created worker:
/// Compress calls Decompressor.Decompress, and both Decompress overloads call
/// Lz77Compressor.Compress, the second passing its level through.
/// </summary>
internal sealed class CompressionHelper3
{
	public static byte[] Compress(byte[] data)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580592095));
		}
		Decompressor decompressor = new Decompressor();
		return decompressor.Decompress(data);
	}

	public static byte[] Decompress(byte[] data)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580592080));
		}
		Lz77Compressor compressor = new Lz77Compressor();
		return compressor.Compress(data);
	}

	public static byte[] Decompress(byte[] data, int level)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1580592101));
		}
		// Levels of zero or below are rejected before a compressor is built, and no upper limit is
		// checked here.
		if (level < 1)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580592126), StringDecoder2.GetString(1580592019));
		}
		Lz77Compressor compressor = new Lz77Compressor(level);
		return compressor.Compress(data);
	}
}
