/// <summary>
/// Wraps a BigEndianReader with typed reads; ReadPackedValues decodes cMetrics integers of fts
/// bytes each.
/// </summary>
internal sealed class ValueReader
{
	internal ValueReader(BigEndianReader reader)
	{
		this.reader = reader;
	}

	private readonly BigEndianReader reader;

	internal short ReadByteAsShort()
	{
		return this.reader.beej();
	}

	internal ushort ReadUInt16()
	{
		return this.reader.beee();
	}

	internal short ReadInt16()
	{
		return this.reader.beej();
	}

	/// <summary>
	/// Each value is built most significant byte first: with fts 2, the bytes 0x01 0x02 give (0x01
	/// &lt;&lt; 8) | 0x02 = 258. Four bytes reach the sign bit, and with more than four the earlier
	/// bytes are shifted out.
	/// </summary>
	internal int[] ReadPackedValues(short fts, int cMetrics)
	{
		int[] array = new int[cMetrics];
		byte[] array2 = this.reader.beek((int)fts * cMetrics);
		for (int i = 0; i < cMetrics; i++)
		{
			for (int j = 0; j < (int)fts; j++)
			{
				array[i] |= array2[i * (int)fts + j];
				if ((int)fts - j - 1 > 0)
				{
					array[i] <<= 8;
				}
			}
		}
		return array;
	}

	internal BigEndianReader GetReader()
	{
		return this.reader;
	}

	internal wvr CreateView()
	{
		return new wvr(this);
	}
}
