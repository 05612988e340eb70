/*
 * Reads a table of entries until the stream ends. Each entry is a target read through a text
 * reader followed by a string name. An empty stream gives an empty array.
 */
using System.Collections.Generic;

namespace DraneZo.Implicit
{
	internal sealed class EntryTable8 : Pair6
	{
		public struct TableEntry
		{
			public cod Target;

			public string Name;
		}

		private TableEntry[] entries;

		public TableEntry[] GetEntries()
		{
			return entries;
		}

		public static EntryTable8 Read(ReaderStream reader)
		{
			EntryTable8 table = new EntryTable8();
			List<TableEntry> list = new List<TableEntry>();
			while (!reader.IsAtEnd())
			{
				TableEntry item = default(TableEntry);
				item.Target = (cod)reader.CreateTextReader().frbr();
				item.Name = reader.ReadString();
				list.Add(item);
			}
			table.entries = list.ToArray();
			return table;
		}
	}
}
