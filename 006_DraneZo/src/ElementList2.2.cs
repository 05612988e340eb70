/*
 * A table of TRecord entries read from a BigEndianReader2, offering a count, an indexer and an
 * array copy. ReadFrom passes dlfx to reader.bhfp and takes a ushort list from dlga. It then
 * builds one TRecord per entry, in list order, by calling dtlh with dlfx, that entry and the
 * reader.
 */
using System.Collections.Generic;

internal sealed class ElementList2<TRecord> : TableBase where TRecord : IRecord2, new()
{
	/// <summary>
	/// Every ReadFrom call appends to this list, so a second call adds to the earlier records
	/// instead of replacing them.
	/// </summary>
	private readonly List<TRecord> records = new List<TRecord>();

	internal ElementList2(long offset, long length)
		: base(offset, length)
	{
	}

	internal int ElementCount()
	{
		return records.Count;
	}

	internal TRecord this[int index]
	{
		get
		{
			return records[index];
		}
	}

	internal TRecord[] ToElementArray()
	{
		return records.ToArray();
	}

	public override void ReadFrom(BigEndianReader2 reader)
	{
		reader.bhfp(dlfx);
		List<ushort> list = dlga(reader);
		for (int i = 0; i < list.Count; i++)
		{
			TRecord item = new TRecord();
			item.dtlh(dlfx, list[i], reader);
			records.Add(item);
		}
	}
}
