/// <summary>
/// Wraps an EndianReader. ReadShort and ReadShortValue each read one byte and widen it to short,
/// ReadUShort reads an unsigned 16-bit value, and ReadIntArray packs fixed-size byte groups into
/// ints. GetReader returns the wrapped reader itself, and CreateCursor builds a BinaryCursor over
/// this instance.
/// </summary>
internal sealed class BinaryFieldReader
{
	private readonly EndianReader reader;

	internal BinaryFieldReader(EndianReader reader)
	{
		this.reader = reader;
	}

	internal short ReadShort()
	{
		return reader.ReadByte();
	}

	internal ushort ReadUShort()
	{
		return reader.ReadUShort();
	}

	internal short ReadShortValue()
	{
		short value = reader.ReadByte();
		return value;
	}

	/// <summary>
	/// Reads size × count bytes in one call, then packs each group of size bytes most significant
	/// first. For example, size 2 with bytes 01 02 gives 0x0102.
	/// </summary>
	internal int[] ReadIntArray(short size, int count)
	{
		int[] array = new int[count];
		byte[] bytes = reader.ReadBytes(size * count);
		for (int i = 0; i < count; i++)
		{
			for (int j = 0; j < size; j++)
			{
				array[i] |= bytes[i * size + j];
				if (size - j - 1 > 0)
				{
					array[i] = array[i] << 8;
				}
			}
		}
		return array;
	}

	internal EndianReader GetReader()
	{
		return reader;
	}

	internal BinaryCursor CreateCursor()
	{
		BinaryCursor cursor = new BinaryCursor(this);
		return cursor;
	}
}
