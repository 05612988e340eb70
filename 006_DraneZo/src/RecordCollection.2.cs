using System.Collections.Generic;
using System.IO;

internal sealed class RecordCollection : RecordBase
{
	private List<short> shortValues = new List<short>();
	private List<RecordEntry> records = new List<RecordEntry>();

	protected override void ReadFields(BinaryReader reader)
	{
		// One count byte governs both lists, so 0 to 255 shorts are read, then the same number of
		// entries.
		byte b = reader.ReadByte();
		for (int num = 0; num < b; num++)
		{
			shortValues.Add(reader.ReadInt16());
		}
		for (int num2 = 0; num2 < b; num2++)
		{
			RecordEntry item = new RecordEntry();
			item.__ncc97784028a2a2ffc65b1930(reader);
			records.Add(item);
		}
	}

	public RecordCollection()
	{
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		// The count is written as one byte, so output reads back only if both lists hold the same
		// number, at most 255.
		byte b = (byte)shortValues.Count;
		writer.Write(b);
		foreach (short item in shortValues)
		{
			writer.Write(item);
		}
		foreach (RecordEntry item2 in records)
		{
			item2.__ne615c8d6406eccdde53b4a9c(writer);
		}
	}

	public List<short> ShortValues()
	{
		return shortValues;
	}

	public List<RecordEntry> Records()
	{
		return records;
	}
}
