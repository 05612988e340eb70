/*
 * Reads a header and container list from a byte buffer into SummaryInformation entries kept in a
 * list. It also, separately, copies properties from a compound document's root storage into
 * DocumentProperties.
 */
using System.Collections;
using Aspose.Diagram;

internal sealed class DirectoryParser
{
	private ArrayList entries = new ArrayList();

	public DirectoryParser()
	{
	}

	public void Parse(byte[] buf)
	{
		// The header fields are read and discarded, and only the offset moves: 24 bytes in all
		// before the container count.
		this.entries.Clear();
		int off = 0;
		BinaryConverter.ReadUInt16(buf, off);
		off += 2; // BOM
		BinaryConverter.ReadUInt16(buf, off);
		off += 2; // version
		BinaryConverter.ReadInt32(buf, off);
		off += 4; // Reserved
		BinaryConverter.ReadGuid(buf, off);
		off += 16; // Main ClassId


		int typeCiontainerNum = BinaryConverter.ReadInt32(buf, off);
		off += 4;
		for (int i = 0; i < typeCiontainerNum; i++)
		{
			BinaryConverter.ReadGuid(buf, off);
			off += 16; // type ClassId
			int csize = BinaryConverter.ReadInt32(buf, off);
			off += 4;

			SummaryInformation summary = new SummaryInformation();
			summary.Load(buf, csize);
			this.entries.Add(summary);
		}
	}

	public ArrayList GetEntries()
	{
		return entries;
	}

	public void SetEntries(ArrayList modelData)
	{
		this.entries = modelData;
	}

	// Update custom property
	internal static void ApplyDocumentProperties(CompoundDocument extendedProperies, DocumentProperties docProperties)
	{
		// A null compound document is ignored; otherwise properties are read first, and two named
		// entries are removed from the root storage afterwards.
		if (extendedProperies != null)
		{
			DocumentPropertiesWriter3 customProperties = new DocumentPropertiesWriter3();
			customProperties.ReadProperties(extendedProperies.GetRootStorage(), docProperties);

			// Remove unnesessary properties
			extendedProperies.GetRootStorage().Remove("DblobPartsTable");
			extendedProperies.GetRootStorage().Remove("ContentsTable");
		}
	}
}
