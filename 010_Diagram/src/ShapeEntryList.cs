/*
 * Parses entry headers from a record's bytes, then attaches a reader for each entry as a child.
 * The version is the parent's sector count when the parent is a StreamRecord2, and 6 otherwise.
 * Versions 5 and below read 16-byte entries after a prefix whose size depends on the stream type.
 * Later versions follow an offset to a count and step by each entry's own size. Parsing has to run
 * before AttachChildren, which walks the parsed entries.
 */
using System;

internal class ShapeEntryList : RecordNode
{
	private ReadContext context;
	private int offset;
	private ItemCollection6 entries = new ItemCollection6();
	private int version = 6;

	public ShapeEntryList(BinaryFormatHeader parentNode, byte[] data, ReadContext owner) : base(parentNode, data)
	{
		this.context = owner;

		// Get version of the contents of parentNode
		if (parentNode is StreamRecord2)
		{
			// The parent's sector count serves as the format version from here on.
			version = parentNode.GetSectorCount();
		}
		else
		{
			// else assume version VisVersion_060
			version = 6;
		}

		// Derive the list contents from the data
		ParseEntries();

		// Set the parents of each child object
		this.AttachChildren(data);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetFieldSize()
	{
		return 1;
	}

	public ItemCollection6 GetEntries()
	{
		return this.entries;
	}

	public override string ToString()
	{
		return String.Format(StringTable.GetString2(-231279553), GetHeader().GetMajorVersion(), GetHeader().GetFormatCode(), GetEntries().Count);
	}

	private void ParseEntries()
	{
		if (GetReader().oip().Length <= 0)
		{
			return;
		}

		// The prefix before the first entry depends on the stream type; types not listed skip 4
		// bytes.
		int sizeOfID = 4;
		if (version <= 5)
		{
			this.offset = BinaryConverter.ReadInt32(GetReader().oip(), 0);
			sizeOfID = 4;

			if (GetTypedHeader() == VisioStreamRecord.Masters)
			{
				sizeOfID = 32;
			}
			else if (GetTypedHeader() == VisioStreamRecord.Master)
			{
				sizeOfID = 56;
			}
			else if (GetTypedHeader() == VisioStreamRecord.StringRefs3)
			{
				sizeOfID = 44;
			}
			else if (GetTypedHeader() == VisioStreamRecord.ShapeForeign)
			{
				sizeOfID = 32;
			}
			else if (GetTypedHeader() == (VisioStreamRecord)68)
			{
				sizeOfID = 12;
			}
			else if (GetTypedHeader() == VisioStreamRecord.Pages)
			{
				sizeOfID = 12;
			}
			else if (GetTypedHeader() == VisioStreamRecord.RootStream)
			{
				sizeOfID = 132;
			}
			else
			{
				sizeOfID = 4;
			}

			int i = sizeOfID;
			do
			{
				// Stops rather than read an entry that would run past the data. A 20-byte buffer
				// with a 4-byte prefix yields one entry, at offset 4.
				if ((i + 16) > GetReader().oip().Length)
				{
					return;
				}
				GetEntries().AddItem(context.hoo(GetReader().oip(), i, version));
				i += 16;
			} while ( i < GetReader().oip().Length);
			return;
		}

		// >= 6
		this.offset = BinaryConverter.ReadInt32(GetReader().oip(),0);
		// The offset must land inside the data; the count is read there, and the first entry
		// starts 8 bytes after it.
		if (offset >= GetReader().oip().Length || offset < 0)
		{
			return;
		}
		int fc = BinaryConverter.ReadInt32(GetReader().oip(), offset);
		int cursor = offset + 4 + 4;
		// A count larger than the byte length yields no entries.
		if (fc > GetReader().oip().Length)
		{
			return;
		}
		for (int li = 0; li < fc; li++)
		{
			if (cursor < 0 || cursor >= GetReader().oip().Length)
			{
				return;
			}
			GetEntries().AddItem(context.hoo(GetReader().oip(),cursor,version));
			// The value from GetFormatVersion is the step to the next entry, so each entry starts
			// right after the previous one.
			cursor += GetEntries()[li].GetFormatVersion();
		}
	}

	private void AttachChildren(byte[] data)
	{
		foreach (BinaryFormatHeader node in GetEntries())
		{
			RecordNode child = node.CreateReader(data, context);
			GetChildren().mmf(child);
		}
	}
}
