/// <summary>
/// Fills a NoteRecord from a ChunkReader through a fixed sequence of reads. The offset table and
/// byte payload are read only when fagg() is positive.
/// </summary>
internal sealed class TableWriter3
{

	private ChunkReader reader;

	public TableWriter3(ChunkReader reader)
	{
		this.reader = reader;
	}

	internal void Write(NoteRecord record)
	{
		record.fagd(reader.dhmi());
		record.fagh(reader.dhmo());
		if (record.fagg() > 0)
		{
			record.fagj(reader.dhmp());
			// fagg() entries need fagg()+1 offsets; with fagg() equal to 3, four values are read
			// through dhmq.
			int[] offsets = new int[record.fagg() + 1];
			ValueHelpers.EnsureCapacity<int>(record.fagl(), record.fagg() + 1);
			for (int i = 0; i <= record.fagg(); ++i)
			{
				offsets[i] = reader.dhmq(record.fagi());
			}
			record.fagm(offsets);
			int num = record.fagk()[record.fagk().Length - 1];
			// The byte count is the last fagk() value minus one, so a final value of 9 reads 8
			// bytes.
			int length = num - 1;
			ValueHelpers.EnsureCapacity<byte>(record.fago(), length);
			record.fagp(reader.dhmr(length));
		}
		record.fagf(reader.dhmi() - 1L);
	}
}
