/*
 * Holds chart metadata read from a tagged record stream. ReadRecords loops over tags until kind 0,
 * stores kind 1 as Flags, appends kind 2 as a PayloadMessage4 entry, and skips any other field by
 * its payload.
 */
using System.Collections.Generic;

internal sealed class ChartMetadata
{
	internal uint Flags;

	internal List<PayloadMessage4> Entries;

	[FieldFlag]
	internal ParseContext Source;

	internal List<kbq> Notes;

	internal List<ChunkEntry> Links;

	internal MessageOptions Handle;

	internal ChartMetadata(ParseContext source)
	{
		Source = source;
		Entries = new List<PayloadMessage4>();
		Links = new List<ChunkEntry>();
		Notes = new List<kbq>();
	}

	internal void ReadRecords(RecordReader4 reader)
	{
		while (true)
		{
			ParseToken token = reader.ReadTag();
			int kind = token.Kind;
			switch (kind)
			{
			case 0:
				return;
			case 1:
				// A repeated kind 1 overwrites Flags, while kind 2 entries pile up in read order.
				Flags = reader.ReadUInt32();
				continue;
			case 2:
			{
				PayloadMessage4 entry = PayloadMessage4.Read(reader);
				Entries.Add(entry);
				continue;
			}
			}
			reader.SkipField(token.Payload);
		}
	}
}
