/*
 * Reads and writes a count-prefixed list of Record entries as the content of a BinaryRecord.
 * Reading takes the count through countSerializer and then reads that many records. Writing stores
 * the list's current Count before serializing each record. WriteRecords emits each record through
 * fkho with no count in front.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class RecordList : BinaryRecord
{
	private readonly CountSerializer countSerializer = new CountSerializer();

	private List<Record> records = new List<Record>();

	internal List<Record> GetRecords()
	{
		return records;
	}

	internal void SetRecords(List<Record> value)
	{
		records = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		countSerializer.__n1bca6589d878b555480660a1(reader);
		// A zero count returns at once and leaves the list as it stands.
		if (countSerializer.ctfu() == 0)
		{
			return;
		}
		// Records are appended, so reading into a list that already holds entries keeps those
		// entries ahead of the new ones.
		for (int i = 0; i < countSerializer.ctfu(); i++)
		{
			Record record = new Record();
			record.__n1bca6589d878b555480660a1(reader);
			records.Add(record);
		}
	}

	internal void WriteRecords(BinaryWriter writer)
	{
		Record current = default(Record);
		foreach (Record item in GetRecords())
		{
			current = item;
			current.fkho(writer);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// The count is taken from the list at write time, so it always matches the number of
		// records written after it.
		countSerializer.ctfv(GetRecords().Count);
		countSerializer.__n317a1c85352d40f8955b5cc9(writer);
		foreach (Record item in GetRecords())
		{
			item.__n317a1c85352d40f8955b5cc9(writer);
		}
	}
}
