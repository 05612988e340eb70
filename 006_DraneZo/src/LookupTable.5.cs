/// <summary>
/// Reads a table from a byte source in one block and answers lookups by index. The constructor
/// reads entryCount big-endian value/delta pairs, then totalCount−entryCount lone deltas. Indexes
/// past the pairs reuse the last pair's value with an extra delta.
/// </summary>
internal sealed class LookupTable
{
	internal TableEntry[] entries;

	internal short[] deltas;

	internal LookupTable(ByteSource source, int entryCount, int totalCount)
	{
		ByteReader reader = new ByteReader(source, entryCount, totalCount - entryCount);
		entries = new TableEntry[entryCount];
		int num = entryCount;
		for (int i = 0; i < num; i++)
		{
			reader.ReadEntry();
			entries[i] = new TableEntry(reader.Value, reader.Delta);
		}
		int num2 = totalCount - entryCount;
		deltas = new short[num2];
		for (int j = 0; j < num2; j++)
		{
			deltas[j] = reader.ReadDelta();
		}
	}

	/// <summary>
	/// With 3 entries and 2 deltas, index 4 gives entries[2].Value with deltas[1], and index 5 or
	/// more gives delta 0. Any index past the entries needs at least one entry.
	/// </summary>
	internal TableEntry GetEntry(int index)
	{
		short num = default(short);
		if (index < entries.Length)
		{
			return entries[index];
		}
		TableEntry last = entries[entries.Length - 1];
		short num2;
		if (index - entries.Length >= deltas.Length)
		{
			num2 = 0;
		}
		else
		{
			num = deltas[index - entries.Length];
			num2 = num;
		}
		return new TableEntry(last.Value, num2);
	}

	private sealed class ByteReader
	{
		public ushort Value;

		public short Delta;

		private byte[] data;

		private int position;

		public ByteReader(ByteSource source, int entryCount, int deltaCount)
		{
			// Each entry takes 4 bytes and each lone delta takes 2, so the whole table is read at
			// once.
			data = source.ReadBytes(4 * entryCount + 2 * deltaCount);
		}

		public void ReadEntry()
		{
			int num = position;
			position = num + 1;
			// The high byte comes first, so the bytes 0x01,0x02 give 258.
			int num2 = data[num] << 8;
			byte[] array = data;
			num = position;
			position = num + 1;
			Value = (ushort)(num2 | array[num]);
			byte[] array2 = data;
			num = position;
			position = num + 1;
			int num3 = array2[num] << 8;
			byte[] array3 = data;
			num = position;
			position = num + 1;
			Delta = (short)(num3 | array3[num]);
		}

		public short ReadDelta()
		{
			int num = position;
			position = num + 1;
			int num2 = data[num] << 8;
			byte[] array = data;
			num = position;
			position = num + 1;
			Delta = (short)(num2 | array[num]);
			return Delta;
		}
	}
}
