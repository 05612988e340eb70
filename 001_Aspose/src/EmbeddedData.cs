/*
 * Buffers a named byte array through the Canvas2 base, then writes it out as dictionary entries
 * whose length entry is the array's byte count taken at construction.
 */
using System;
using Aspose.Cells;

internal sealed class EmbeddedData : Canvas2
{
	private string name;

	private int dataLength;

	internal EmbeddedData(BlockStore worksheets, byte[] b, string name)
		: base(worksheets)
	{
		this.name = name;
		dataLength = b.Length;
		WriteBytes(b, 0, b.Length);
	}

	internal override void WriteTo(PdfWriter2 c)
	{
		c.WriteEntry(StringTable.GetString(-301245151), StringTable.GetString(-301246706));
		// The name gets a table prefix, and each copy of that prefix already inside the name is
		// replaced first.
		c.WriteEntry(StringTable.GetString(-301245176), StringTable.GetString(-301357307) + name.Replace(StringTable.GetString(-301357307), StringTable.GetString(-301246606)));
		c.WriteEntry(StringTable.GetString(-301246616));
		c.BeginDictionary();
		c.WriteEntry(StringTable.GetString(-301246630), dataLength);
		c.EndDictionary();
	}
}
