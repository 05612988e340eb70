/*
 * Reads and writes a record payload laid out as a count, then that many ListInstance entries, then
 * for each entry a uint index followed by entries[i].alad() InstanceLevel items. Reading fills the
 * entries list and the indices array. Writing takes the count from the list.
 */
using System.Collections.Generic;
using System.IO;
internal sealed class BinaryTable : RecordBase
{
	private uint count;
	private List<ListInstance> entries=new List<ListInstance>();
	private uint[] indices;
	public BinaryTable()
	{
	}
	public uint[] GetIndices()
	{
		return indices;
	}
		public void SetIndices(uint[] value)
	{
		indices=value;
	}
	public List<ListInstance> GetEntries()
	{
		return entries;
	}
		public void SetEntries(List<ListInstance> value)
	{
		entries=value;
	}
	protected override void ReadPayload(BinaryReader reader)
	{
		count=reader.ReadUInt32();
		Stream stream=reader.BaseStream;
		// Each index alone takes four bytes, so a count larger than the remaining bytes divided by
		// four cannot fit, and the read stops before looping over it. Streams that cannot seek
		// skip this check.
		if (stream.CanSeek && count > (stream.Length - stream.Position) / sizeof(uint))
		{
			throw new EndOfStreamException();
		}
		for (int i=0; i < count; i++)
		{
			ListInstance entry=new ListInstance();
			entry.__n2e989c95ad6d181aa354ae13(reader);
			entries.Add(entry);
		}
		indices = new uint[count];
		for (int i=0; i < count; i++)
		{
			indices[i] = reader.ReadUInt32();
			for (int j=0; j < entries[i].alad(); j++)
			{
				InstanceLevel level=new InstanceLevel();
				level.__n2e989c95ad6d181aa354ae13(reader);
				entries[i].alaf()[j] = level;
			}
		}
	}
	protected override void WritePayload(BinaryWriter writer)
	{
		count = (uint)entries.Count;
		writer.Write(count);
		int num;
		int num2;
		int num3;
		foreach (ListInstance item in entries)
		{
			item.__nb1df53e9ec9c7f113e06fdf1(writer);
		}
		// A missing or short indices array is padded to the entry count, keeping its existing
		// values and filling the rest with uint.MaxValue. For example, three entries with indices
		// [5] write 5, MaxValue, MaxValue.
		if ((indices == null || indices.Length < count) && count > 0)
		{
			uint[] old = indices;
			indices = new uint[count];
			for (num2 = 0; num2 < count; num2++)
			{
				indices[num2] = (old != null && num2 < old.Length) ? old[num2] : uint.MaxValue;
			}
		}
		for (num = 0; num < count; num++)
		{
			writer.Write(indices[num]);
			for (num3 = 0; num3 < entries[num].alad(); num3++)
			{
				entries[num].alaf()[num3].__nb1df53e9ec9c7f113e06fdf1(writer);
			}
		}
	}
}
