/*
 * Reads the table set of a WOFF font for one tag. ReadTables fills the header through the base
 * reader, rejects a nonzero format, reads as many directory entries as the header's index gives,
 * validates them, and then reads each table into a dictionary keyed by tag.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Font.WoffExceptions;

internal sealed class WoffTableReader2 : WoffReaderBase, IFontTableProvider
{
	private BinaryFontReader reader;

	private uint tag;

	private FontTableHeader header;

	public WoffTableReader2(BinaryFontReader reader, uint tag)
	{
		this.reader = reader;
		this.tag = tag;
	}

	/// Reads the header, the table directory and the tables.
	/// <returns>The tables, keyed by tag.</returns>
	public SortedDictionary<string, TtfFontWriter2.TableRecord> ReadTables()
	{
		SortedDictionary<string, TtfFontWriter2.TableRecord> sortedDictionary = new SortedDictionary<string, TtfFontWriter2.TableRecord>();
		this.header = new FontTableHeader();
		this.header.SetTag(this.tag);
		base.ReadHeader(this.reader, this.header);
		if (this.header.GetFormat() != 0)
		{
			throw new WoffFormatException("Some bytes remains in stream after reader process. counted ");
		}
		WoffReaderBase.TableDirectoryEntry[] array = new WoffReaderBase.TableDirectoryEntry[this.header.GetIndex()];
		for (int i = 0; i < this.header.GetIndex(); i++)
		{
			array[i] = base.ReadDirectoryEntry(this.reader);
		}
		// Validation runs on the whole directory before any table data is read.
		base.ValidateTables(array, this.header);
		for (int j = 0; j < this.header.GetIndex(); j++)
		{
			// If two entries share a tag, the later one replaces the earlier in the dictionary.
			sortedDictionary[array[j].GetTag()] = base.ReadTable(this.reader, array[j]);
		}
		return sortedDictionary;
	}

	/// Gets the header read by <see cref="ReadTables"/>.
	/// <returns>The header.</returns>
	[SpecialName]
	public FontTableHeader Header()
	{
		// Returns null until ReadTables has run.
		return this.header;
	}
}
