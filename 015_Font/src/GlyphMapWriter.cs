/*
 * Writes a byte map that inverts the lower mapping table: a zero byte, then a count byte equal to
 * the highest nonzero table value, then for each value from 1 to that count the index holding that
 * value, or 0 when no index does.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Font;
using Aspose.Font.Cff.CffTables;
using Aspose.Font.Sources;

internal sealed class GlyphMapWriter : FontObject
{
	private ByteMappingTables tables;

	private BinaryStreamWriter writer;

	public GlyphMapWriter(ByteMappingTables cffTablesWriter, BinaryStreamWriter binWriter)
	{
		tables = cffTablesWriter;
		writer = binWriter;
	}

	public void WriteGlyphMap()
	{
		writer.WriteOctet(0);
		SortedDictionary<ushort, ushort> sortedDictionary = new SortedDictionary<ushort, ushort>();
		// Index 0 is skipped and zero entries count as unmapped. Each nonzero value must appear
		// only once, because Add throws on a duplicate key.
		for (ushort num = 1; num < tables.LowerTable.Length; num++)
		{
			if (tables.LowerTable[num] != 0)
			{
				sortedDictionary.Add(tables.LowerTable[num], num);
			}
		}

		// With no mapped entries the output is just the two bytes 0, 0.
		if (sortedDictionary.Count == 0)
		{
			writer.WriteOctet(0);
			return;
		}

		ushort num2 = GetMaxKey(sortedDictionary);
		writer.WriteOctet((byte)num2);
		// Worked example: LowerTable = [0, 3, 0, 1] gives the pairs 3→1 and 1→3 with a maximum of
		// 3, so the bytes written are 0, 3, 3, 0, 1.
		for (ushort num3 = 1; num3 < num2 + 1; num3++)
		{
			if (sortedDictionary.ContainsKey(num3))
			{
				writer.WriteOctet((byte)sortedDictionary[num3]);
			}
			else
			{
				writer.WriteOctet(0);
			}
		}
	}

	private ushort GetMaxKey(SortedDictionary<ushort, ushort> sortedGids)
	{
		return sortedGids.Keys.Max();
	}
}
