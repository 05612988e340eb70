/*
 * Records the stream position of each section as it is written, then writes a table of those
 * positions. The constructor seeds key 0 with offset 0. AddEntry stores the current position under
 * the section's index before writing its index attribute. WriteTable emits the count, then one
 * padded line per stored offset, and returns where the table started.
 */
using System.IO;

using Aspose.Diagram;

internal sealed class StringTableWriter : BinaryWriterBase
{
	// FieldOfs
	private readonly SortedObjectList cachedOffset;

	// Constructors
	public StringTableWriter(Stream stream) : base(stream)
	{
		cachedOffset = new SortedObjectList();
		cachedOffset.Insert(0, 0);
	}

	// Functions
	public int GetCount()
	{
		return cachedOffset.GetCount();
	}
	
	public void AddEntry(SectionNode data)
	{
		cachedOffset.Insert(data.GetIndex(), (int)this.GetStream().Position);
		WriteAttribute(StringTable.GetString2(-231356464), ValueFormatter.FormatIntInvariant(data.GetIndex()));
	}
	
	public void WriteEnd()
	{
		CloseStartTag();
		WriteRaw(StringTable.GetString2(-231356512));
	}
	
	public int WriteTable()
	{
		int position = (int)this.GetStream().Position;
		
		WriteRaw(StringTable.GetString2(-231356491));
		
		WriteAttribute(StringTable.GetString2(-231356536), ValueFormatter.FormatIntInvariant(cachedOffset.GetCount()));
		
		WriteRaw(StringTable.GetString2(-231356516));
		
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(20);
		// Starting at 1 skips the first entry in sorted order, which is the seeded 0 when section
		// indexes are positive. The written count still includes it: three added sections give a
		// count of 4 and three offset lines.
		for (int i = 1; i < cachedOffset.GetCount(); i++)
		{
			stringBuilder.Length = 0;
			ValueFormatter.AppendPaddedInt((int) cachedOffset.GetValueAt(i), 10, stringBuilder);
			stringBuilder.Append(StringTable.GetString2(-231356827));
			WriteRaw(stringBuilder.ToString());
		}
		return position;
	}
}
