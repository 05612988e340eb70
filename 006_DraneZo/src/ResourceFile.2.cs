/*
 * Parses a resource file into entries, each holding a typed section. The load reads two counts,
 * then every entry header (index, length, data offset), and only after all headers does it read
 * each entry's body. The body's kind selects the section: 0 builds a 256-slot LookupTable, 4 an
 * IndexTable; other kinds are logged to standard error and leave the section null. ToString dumps
 * the file, its entries and their sections.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceFile : FormatBase
{
	public int EntryCount;
	public ResourceEntry[] Entries;

	public override string FormatName()
	{
		return StringTable2.ezih(936787194);
	}

	public override void __n026629e2eecabf68ba94570c()
	{
		EntryCount = cfra.__n7de37f3cb940ee3828665d55();
		// Only this second count decides how many entries are read; EntryCount keeps the first
		// value and is only printed.
		int count = cfra.__n7de37f3cb940ee3828665d55();
		// A negative count raises OverflowException; zero leaves Entries empty.
		if (count < 0)
		{
			throw new OverflowException();
		}
		List<ResourceEntry> entries = new List<ResourceEntry>();
		for (int num = 0; num < count; num++)
		{
			ResourceEntry entry = new ResourceEntry(this);
			entry.ReadHeader();
			entries.Add(entry);
		}
		Entries = entries.ToArray();
		// ReadBody hands each entry's DataOffset to the reader, so bodies are read only after
		// every header has been taken in sequence.
		for (int num = 0; num < Entries.Length; num++)
		{
			Entries[num].ReadBody();
		}
	}

	public override string ToString()
	{
		string text = base.ToString() + StringTable2.ezih(936625745) + EntryCount.ToString();
		for (int i = 0; i < Entries.Length; i++)
		{
			text = text + StringTable2.ezih(936626139) + Entries[i]?.ToString();
		}
		return text;
	}

	internal sealed class IndexTable : Section
	{
		private readonly ResourceFile owner;

		public int RowCount;

		public int[] Ids;

		public int[] Offsets;

		public int[] Sizes;

		public short[] Flags;

		public IndexTable(ResourceFile file) : base(file)
		{
			owner = file;
		}

		public override void Load()
		{
			// The first value is halved with integer division, so 10 gives 5 rows and 11 also
			// gives 5.
			RowCount = owner.cfra.__n7de37f3cb940ee3828665d55() / 2;
			// Three values are read and discarded to reach the id array.
			owner.cfra.__n7de37f3cb940ee3828665d55();
			owner.cfra.__n7de37f3cb940ee3828665d55();
			owner.cfra.__n7de37f3cb940ee3828665d55();
			Ids = owner.cfra.__n1b1227e58b7f9cccab396d76(RowCount);
			int num = owner.cfra.__n7de37f3cb940ee3828665d55();
			// A nonzero value is only logged; loading carries on.
			if (num != 0)
			{
				Console.Error.WriteLine(StringTable2.ezih(936625672) + num + StringTable2.ezih(936669754));
			}
			// Offsets, Flags (shorts) and Sizes are each sized by Ids.Length and read in that
			// order.
			Offsets = owner.cfra.__n1b1227e58b7f9cccab396d76(Ids.Length);
			Flags = owner.cfra.__n19796f1e992a56d6917c5585(Ids.Length);
			Sizes = owner.cfra.__n1b1227e58b7f9cccab396d76(Ids.Length);
		}

		public override string ToString()
		{
			int num;
			string text = StringTable2.ezih(936625706) + (num = Ids.Length) + StringTable2.ezih(936625703);
			for (int i = 0; i < Ids.Length; i++)
			{
				text = text + StringTable2.ezih(936588071) + Offsets[i] + StringTable2.ezih(936665675) + Ids[i] + StringTable2.ezih(936625718) + Flags[i] + StringTable2.ezih(936626124) + Sizes[i] + StringTable2.ezih(936670932);
			}
			return text;
		}

		public override int Lookup(int index)
		{
			return 0;
		}
	}

	/// <summary>
	/// Base for entry sections: Load fills the section from the owning file's reader and Lookup
	/// maps an index to a value. Subclasses keep their own owner reference because this one is
	/// private.
	/// </summary>
	internal abstract class Section
	{
		private readonly ResourceFile owner;

		public Section(ResourceFile file)
		{
			owner = file;
		}

		public abstract void Load();

		public abstract int Lookup(int index);
	}

	internal sealed class LookupTable : Section
	{
		private readonly ResourceFile owner;

		/// <summary>
		/// The table always has 256 slots, filled by Load in index order.
		/// </summary>
		public int[] Table = new int[256];

		public LookupTable(ResourceFile file)
			: base(file)
		{
			owner = file;
		}

		public override void Load()
		{
			for (int i = 0; i < Table.Length; i++)
			{
				Table[i] = owner.cfra.__nb8f09d4d894499f573c0a524();
			}
		}

		public override string ToString()
		{
			int num;
			string text = string.Empty;
			for (int i = 0; i < Table.Length; i++)
			{
				// Every 16 values start a new labelled row, giving 16 rows for 256 values.
				if (i % 16 == 0)
				{
					text = text + StringTable2.ezih(936588071) + (num = i / 16).ToString(StringTable2.ezih(936643491)) + StringTable2.ezih(936625778);
				}
				string text2 = Table[i].ToString() ?? string.Empty;
				// Each value is left-padded to at least three characters with the same string that
				// follows it, so 7 takes two pad strings before it.
				while (text2.Length < 3)
				{
					text2 = StringTable2.ezih(936672945) + text2;
				}
				text = text + text2 + StringTable2.ezih(936672945);
			}
			return text;
		}

		public override int Lookup(int index)
		{
			// Indexes outside 0 to 255 throw IndexOutOfRangeException.
			return Table[index];
		}
	}

	internal sealed class ResourceEntry
	{
		private readonly ResourceFile owner;

		public int Index;

		public int Length;

		public long DataOffset;

		public int Kind;

		public int Reserved;

		public int Checksum;

		public Section Section;

		public ResourceEntry(ResourceFile file)
		{
			owner = file;
		}

		public void ReadHeader()
		{
			Index = owner.cfra.__n7de37f3cb940ee3828665d55();
			Length = owner.cfra.__n7de37f3cb940ee3828665d55();
			DataOffset = owner.cfra.__na0e48e7f2e834d3aed7c379e();
		}

		public void ReadBody()
		{
			// DataOffset comes from ReadHeader, so ReadHeader must run first.
			owner.cfra.__n030a6927d167e9695495760d(DataOffset);
			Kind = owner.cfra.__n7de37f3cb940ee3828665d55();
			Reserved = owner.cfra.__n7de37f3cb940ee3828665d55();
			Checksum = owner.cfra.__n7de37f3cb940ee3828665d55();
			// Kinds 2 and 6 are logged with one message and unknown kinds with another; in both
			// cases Section stays null and nothing more is loaded.
			switch (Kind)
			{
			default:
				Console.Error.WriteLine(StringTable2.ezih(936625906) + Kind);
				break;
			case 0:
				Section = new LookupTable(owner);
				break;
			case 4:
				Section = new IndexTable(owner);
				break;
			case 2:
			case 6:
				Console.Error.WriteLine(StringTable2.ezih(936625862) + Kind);
				break;
			}
			if (Section != null)
			{
				Section.Load();
			}
		}

		public override string ToString()
		{
			// A null Section is printed with a fixed placeholder string.
			return StringTable2.ezih(936625826) + Index + StringTable2.ezih(936625844) + Length + StringTable2.ezih(936625728) + Kind + StringTable2.ezih(936625745) + Checksum + ((Section != null) ? Section.ToString() : StringTable2.ezih(936625768));
		}
	}
}
