/*
 * Writes the workbook-level stream as a sequence of binary records framed by begin record 131 and
 * end record 132. WriteStream fixes the order: version, optional protection, options, then each
 * section writer, with calculation settings between names and pivot cache references. Sections
 * read from the ExportContext7 given to the constructor, and most write nothing when they have no
 * data. Views, sheets and external links always write their begin and end records, even when
 * empty. Several optional blocks open with a BeginRecordGroup and close with record 36.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Utility;
using System.Diagnostics;

internal sealed class WorkbookStreamWriter : RecordWriterBase
{
	/// <summary>
	/// Assigned once in the constructor; every section writer reads the workbook and its
	/// precomputed lists from it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

    internal WorkbookStreamWriter(ExportContext7 generator)
	{
		context = generator;
	}

	/// <summary>
	/// The order of these calls is the order of records in the stream, so moving a call changes the
	/// output layout.
	/// </summary>
	internal override void WriteStream(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(EntryName, stream);
		RecordBase beginBook = new RecordBase(131);
		beginBook.Write(stream);
		VersionRecord versionRecord = new VersionRecord();
		versionRecord.Write(stream);
		WriteProtection writeProtection = context.Workbook.Settings.WriteProtectionData;
		// Protection records appear only when protection data exists and is enabled. The
		// WriteProtectionRecord2 comes first, and only when the protection info has text.
		if (writeProtection != null && writeProtection.IsEnabled())
		{
			if (writeProtection.ProtectionInfo != null && writeProtection.GetProtectionInfo().Text != null)
			{
				WriteProtectionRecord2 protectionRecord2 = new WriteProtectionRecord2(writeProtection);
				protectionRecord2.Write(stream);
			}
			ProtectionRecord protectionRecord = new ProtectionRecord(writeProtection);
			protectionRecord.Write(stream);
		}
		// The options are loaded from the workbook before they are written.
		WorkbookOptionsWriter optionsWriter = new WorkbookOptionsWriter();
		optionsWriter.WriteOptions(context.Workbook);
		optionsWriter.Write(stream);
		WriteAbsolutePath(stream);
		WriteHeaderFooter(stream);
		WriteViews(stream);
		WriteSheets(stream);
		WriteObjectProperties(stream);
		WriteExternalLinks(stream);
		WriteNames(stream);
		CalculationSettingsBlock calculationSettings = new CalculationSettingsBlock(context.Workbook.Settings);
		calculationSettings.Write(stream);
		WritePivotCacheReferences(stream);
		WriteConnectedPivotCaches(stream);
		WriteStringItems(stream);
		WriteSettings(stream);
		WriteSheetNameEntries(stream);
		WriteDataModel(stream);
		WriteCustomCalc(stream);
		WriteNameList(stream);
		RecordBase endBook = new RecordBase(132);
		endBook.Write(stream);
	}

	/// <summary>
	/// Writes record 2091, carrying 1 when IsCustomCalcEnabled and 0 otherwise, inside a group
	/// opened with (3, 15) and closed by 36. Nothing is written when UsesCustomCalc returns false.
	/// </summary>
	private void WriteCustomCalc(Stream stream)
	{
		WorkbookSettings settings = context.Workbook.Settings;
		if (WorkbookHelpers.UsesCustomCalc(context.Workbook))
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup(3, 15);
			beginGroup.Write(stream);
			RecordBase.Write(2091, (settings.IsCustomCalcEnabled ? 1 : 0), 1, stream);
			RecordBase.Write(36, stream);
		}
	}

	/// <summary>
	/// Runs only when HasNonDefaultSettings is true. It uses the parameterless BeginRecordGroup,
	/// not the (3, 15) group of WriteCustomCalc.
	/// </summary>
	private void WriteSettings(Stream stream)
	{
		WorkbookSettings settings = context.Workbook.Settings;
		if (WorkbookHelpers.HasNonDefaultSettings(context.Workbook))
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup();
			beginGroup.Write(stream);
			SettingsRecord settingsRecord = new SettingsRecord(settings);
			settingsRecord.Write(stream);
			RecordBase.Write(36, stream);
		}
	}

	/// <summary>
	/// The block is written only if the data model has tables, relationships or connections. Each
	/// non-empty part gets its own begin/end pair: 2123/2124 for tables, 2126/2127 for
	/// relationships. Connections sit in a nested (0, 16) group closed by 2138 and 36, before the
	/// outer 2122 and 36. For example, one table and nothing else gives: group, 2121, 2123, one
	/// table record, 2124, 2122, 36.
	/// </summary>
	private void WriteDataModel(Stream stream)
	{
		Aspose.Cells.DataModels.DataModel dataModels = context.Workbook.InternalDataModel;
		// A null data model writes nothing at all.
		if (dataModels == null)
		{
			return;
		}

		if (dataModels.Tables.Count > 0 || dataModels.Relationships.Count > 0 || (dataModels.Connections != null && dataModels.Connections.Count > 0))
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup(3, 15);
			beginGroup.Write(stream);
			RecordBase.Write(2121, 5, 1, stream);
			if (dataModels.Tables.Count > 0)
			{
				RecordBase.Write(2123, stream);
				foreach (Aspose.Cells.DataModels.DataModelTable item in dataModels.Tables)
				{
					DataModelTableRecord tableRecord = new DataModelTableRecord(item);
					tableRecord.Write(stream);
				}
				RecordBase.Write(2124, stream);
			}
			if (dataModels.Relationships.Count > 0)
			{
				RecordBase.Write(2126, stream);
				foreach (Aspose.Cells.DataModels.DataModelRelationship relationship in dataModels.Relationships)
				{
                    RelationshipHasher relationshipRecord = new RelationshipHasher(relationship);
					relationshipRecord.Write(stream);
				}
				RecordBase.Write(2127, stream);
			}

			if (dataModels.Connections != null && dataModels.Connections.Count > 0)
			{
                BeginRecordGroup connectionGroup = new BeginRecordGroup((byte)0, (byte)16);
                connectionGroup.Write(stream);
                RecordBase.Write(2137, stream);
                foreach (DataModelConnection connection in dataModels.Connections)
				{
                    IdentityRecord identityRecord = new IdentityRecord(connection);
					identityRecord.Write(stream);
					// Each connection's entries follow its identity record, and record 2140 closes
					// that connection.
					foreach(ResourceEntry entry in connection.Entries)
					{
						EntryRecord entryRecord = new EntryRecord(entry);
						entryRecord.Write(stream);

					}

					RecordBase.Write(2140, stream);
                }
                RecordBase.Write(2138, stream);
                RecordBase.Write(36, stream);
            }


			RecordBase.Write(2122, stream);
			RecordBase.Write(36, stream);
		}
	}
	/// <summary>
	/// Skipped when NameList is null or empty. Otherwise a (0, 17) group holds 5095, one record per
	/// name in list order, then 5096 and 36.
	/// </summary>
	private void WriteNameList(Stream stream)
	{
		if (context.Workbook.InternalSettings.FormulaSettings.NameList != null && context.Workbook.InternalSettings.FormulaSettings.NameList.Count > 0)
		{
			BeginRecordGroup beginGroup = new BeginRecordGroup((byte)0, (byte)17);
			beginGroup.Write(stream);
			RecordBase.Write(5095, stream);
			foreach (string item in context.Workbook.InternalSettings.FormulaSettings.NameList)
			{
                NameListRecord nameListRecord = new NameListRecord(item);
                nameListRecord.Write(stream);
			}
			RecordBase.Write(5096, stream);
			RecordBase.Write(36, stream);
		}
	}

	/// <summary>
	/// Writes one record per entry with no begin or end record around them; a null or empty
	/// collection writes nothing.
	/// </summary>
	private void WriteObjectProperties(Stream stream)
	{
		EntryCollection entries = context.Workbook.Worksheets.GetEntries();
		if (entries == null || entries.Count == 0)
		{
			return;
		}
		foreach (ObjectProperties item in entries)
		{
            ObjectPropertiesRecord propertiesRecord = new ObjectPropertiesRecord(item);
            propertiesRecord.Write(stream);
		}
	}

	/// <summary>
	/// A SlicerCacheRecord comes first, then the list bracketed by 2083 and 2084. Each name record
	/// is followed by its own end record 2086, and 36 closes the block.
	/// </summary>
	private void WriteSheetNameEntries(Stream stream)
	{
		List<SheetNameEntry> sheetNameEntries = context.SheetNameEntries;
		if (sheetNameEntries != null && sheetNameEntries.Count > 0)
		{
			SlicerCacheRecord slicerCacheRecord = new SlicerCacheRecord();
			slicerCacheRecord.Write(stream);
			RecordBase beginList = new RecordBase(2083);
			beginList.Write(stream);
			foreach (SheetNameEntry item in sheetNameEntries)
			{
                SheetNameRecord sheetNameRecord = new SheetNameRecord(item.Name);
                sheetNameRecord.Write(stream);
                RecordBase endItem = new RecordBase(2086);
				endItem.Write(stream);
			}
			RecordBase endList = new RecordBase(2084);
			endList.Write(stream);
			RecordBase endGroup = new RecordBase(36);
			endGroup.Write(stream);
		}
	}

	/// <summary>
	/// Primary items come before secondary items in one combined list; when both are null or empty,
	/// nothing is written. For example, primary [a] and secondary [b, c] give three item records,
	/// each followed by 1073, between 1070 and 1071.
	/// </summary>
	private void WriteStringItems(Stream stream)
	{
		List<string> list = new List<string>();

		if (context.PrimaryItems != null)
		{
			foreach (string r in context.PrimaryItems)
			{
				list.Add(r);
			}
		}

		if (context.SecondaryItems != null)
		{
			foreach (string r in context.SecondaryItems)
			{
				list.Add(r);
			}
		}

		if (list == null || list.Count < 1)
		{
			return;
		}
		BeginRecordGroup beginGroup = new BeginRecordGroup();
		beginGroup.Write(stream);
		RecordBase beginList = new RecordBase(1070);
		beginList.Write(stream);
		foreach (string item in list)
		{
			StringItemRecord itemRecord = new StringItemRecord(item);
			itemRecord.Write(stream);
			RecordBase endItem = new RecordBase(1073);
			endItem.Write(stream);
		}
		RecordBase endList = new RecordBase(1071);
		endList.Write(stream);
		RecordBase endGroup = new RecordBase(36);
		endGroup.Write(stream);
	}

	/// <summary>
	/// Takes only the caches whose source has a ConnectionSource. WritePivotCacheReferences takes
	/// the rest and runs just before this method, so each cache lands in exactly one of the two
	/// lists.
	/// </summary>
	private void WriteConnectedPivotCaches(Stream stream)
	{
		if (context.PivotCaches == null)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		foreach (PivotCacheBuilder item in context.PivotCaches)
		{
			if (item.SourceCache.ConnectionSource != null)
			{
				arrayList.Add(item);
			}
		}
		if (arrayList.Count == 0)
		{
			return;
		}
		BeginRecordGroup beginGroup = new BeginRecordGroup();
		beginGroup.Write(stream);
		RecordBase beginList = new RecordBase(1113);
		beginList.Write(stream);
		foreach (object item2 in arrayList)
		{
            PivotCacheRecord cacheRecord = new PivotCacheRecord(((PivotCacheBuilder)item2).RangeName);
            cacheRecord.Write(stream);
            RecordBase endItem = new RecordBase(1134);
			endItem.Write(stream);
		}
		RecordBase endList = new RecordBase(1114);
		endList.Write(stream);
		RecordBase endGroup = new RecordBase(36);
		endGroup.Write(stream);
	}

	/// <summary>
	/// Every reference record is closed by its own record 387.
	/// </summary>
	private void WriteExternalReference(int externalReferenceType, string externalReferenceName, Stream stream)
	{
        ExternalReferenceRecord referenceRecord = new ExternalReferenceRecord(externalReferenceType, externalReferenceName);
        referenceRecord.Write(stream);
        RecordBase endReference = new RecordBase(387);
        endReference.Write(stream);
    }

    /// <summary>
    /// The list is bracketed by 384 and 385. It is left out when there are no caches or when every
    /// cache has a connection source.
    /// </summary>
    private void WritePivotCacheReferences(Stream stream)
	{
		if (context.PivotCaches == null)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		foreach (PivotCacheBuilder item in context.PivotCaches)
		{
			if (item.SourceCache.ConnectionSource == null)
			{
				arrayList.Add(item);
			}
		}
		if (arrayList.Count != 0)
		{
			RecordBase beginList = new RecordBase(384);
			beginList.Write(stream);
			foreach (PivotCacheBuilder item2 in arrayList)
			{
				WriteExternalReference(item2.SourceCache.SourceType, item2.RangeName, stream);
			}
			RecordBase endList = new RecordBase(385);
			endList.Write(stream);
		}
	}

	/// <summary>
	/// Begin record 135 and end record 136 are written even when there are no view settings. Each
	/// view record is loaded from its settings before it is written.
	/// </summary>
	private void WriteViews(Stream stream)
	{
		RecordBase beginViews = new RecordBase(135);
		beginViews.Write(stream);
		foreach (WorksheetViewSettings item in context.Workbook.InternalSettings.ViewSettings)
		{
            ViewRecord viewRecord = new ViewRecord();
            viewRecord.Load(item);
            viewRecord.Write(stream);
		}
		RecordBase endViews = new RecordBase(136);
		endViews.Write(stream);
	}

	/// <summary>
	/// Sheet entries follow the order of context.SheetWriters, and each one is encoded with the
	/// sheet's TabId. The cast throws InvalidCastException for any item that is not a
	/// SheetSaveWriter.
	/// </summary>
	private void WriteSheets(Stream stream)
	{
		RecordBase beginSheets = new RecordBase(143);
		beginSheets.Write(stream);
		for (int i = 0; i < context.SheetWriters.Count; i++)
		{
			SheetSaveWriter sheetWriter = (SheetSaveWriter)context.SheetWriters[i];
            RecordEncoder encoder = new RecordEncoder();
            encoder.WriteRecord(sheetWriter, sheetWriter.Sheet.TabId);
            encoder.Write(stream);
        }
		RecordBase endSheets = new RecordBase(144);
		endSheets.Write(stream);
	}

    /// <summary>
    /// Nothing is written unless HasFirst, HasSecond or HasThird is set. The shape data packet
    /// comes first only when Source has text, and the flag tells HeaderFooterRecord whether that
    /// packet was written.
    /// </summary>
    private void WriteHeaderFooter(Stream stream)
	{
		HeaderFooter2 headerFooter = context.Workbook.Worksheets.GetHeaderFooter();
		if (!headerFooter.HasFirst && !headerFooter.HasSecond && !headerFooter.HasThird)
        {
            return;
		}
		bool flag = false;
		if (headerFooter.Source != null && !string.IsNullOrEmpty(headerFooter.Source.Text))
		{
			flag = true;
			ShapeDataPacket dataPacket = new ShapeDataPacket(context.Workbook.Worksheets.GetHeaderFooter());
			dataPacket.Write(stream);
		}
		HeaderFooterRecord headerFooterRecord = new HeaderFooterRecord(context.Workbook.Worksheets.GetHeaderFooter(), flag);
		headerFooterRecord.Write(stream);

    }

    /// <summary>
    /// Brackets path record 2071 between record 37, which carries a fixed six-byte payload, and
    /// record 38. A null or empty AbsolutePath writes nothing.
    /// </summary>
    private void WriteAbsolutePath(Stream stream)
	{
		if (!string.IsNullOrEmpty(context.Workbook.AbsolutePath))
		{
			RecordBase.Write(37, new byte[6] { 1, 0, 3, 15, 0, 128 }, stream);
			RecordBase.Write(2071, context.Workbook.AbsolutePath, stream);
			RecordBase.Write(38, stream);
		}
	}

	/// <summary>
	/// Writes one record set per external sheet, chosen by its source kind, then the
	/// ExternalSheetRecord, all between 353 and 354. The loop index also indexes context.FilePaths
	/// for the kinds that write a file path.
	/// </summary>
	private void WriteExternalLinks(Stream stream)
	{
		RecordBase beginLinks = new RecordBase(353);
		beginLinks.Write(stream);
		SheetList externSheets = context.Workbook.Worksheets.GetExternalSheets();
		for (int i = 0; i < externSheets.Count; i++)
		{
            ExternalLink link = externSheets[i];
            switch (link.GetSourceKind())
			{
			// The Internal kind writes only record 357 and no links.
			case AddInKind.Internal:
			{
				RecordBase internalRecord = new RecordBase(357);
				internalRecord.Write(stream);
				break;
			}
			case AddInKind.Same:
			{
				RecordBase sameRecord = new RecordBase(358);
				sameRecord.Write(stream);
				ArrayList arrayList3 = link.GetLinks();
				if (arrayList3.Count > 0)
				{
					WriteLinks(arrayList3, stream);
				}
				break;
			}
			case AddInKind.AddIn:
			{
				RecordBase addInRecord = new RecordBase(667);
				addInRecord.Write(stream);
				ArrayList arrayList = link.GetLinks();
				if (arrayList.Count != 0)
				{
					WriteLinks(arrayList, stream);
				}
				break;
			}
			// An External link with no sheet names and a reference equal to one fixed StringTable
			// string is written like the Same kind: record 358 followed by its links. Any other
			// External link writes only its file path.
			case AddInKind.External:
					if (link.GetSheetNames() == null && link.GetReference() == StringTable.GetString(-301351992))
					{
						RecordBase externalRecord = new RecordBase(358);
						externalRecord.Write(stream);
						ArrayList arrayList2 = link.GetLinks();
						if (arrayList2.Count > 0)
						{
							WriteLinks(arrayList2, stream);
						}
						break;
					}
					WriteFilePath(i, stream);
				break;
			// DDE and OLE links write just their file path, with no leading record.
			case AddInKind.DDELink:
			case AddInKind.OLELink:
				WriteFilePath(i, stream);
				break;
			}
		}
		ExternalSheetRecord externalSheetRecord = new ExternalSheetRecord(context.Workbook.Worksheets);
		externalSheetRecord.Write(stream);
		RecordBase endLinks = new RecordBase(354);
		endLinks.Write(stream);
	}

	/// <summary>
	/// Each item must be a CellFormulaRecord; one name record is written per item, in list order.
	/// </summary>
	private void WriteLinks(ArrayList list, Stream stream)
	{
		for (int i = 0; i < list.Count; i++)
		{
			ExternalNameRecord nameRecord = new ExternalNameRecord((CellFormulaRecord)list[i]);
			nameRecord.Write(stream);
		}
	}

	/// <summary>
	/// Writes nothing when FilePaths is empty or the entry at this index is null. When the list is
	/// not empty, it must hold an entry at every external sheet index that reaches here.
	/// </summary>
	private void WriteFilePath(int refnameIndex, Stream stream)
	{
		if (context.FilePaths.Count > 0)
		{
			FilePathInfo filePathInfo = (FilePathInfo)context.FilePaths[refnameIndex];
			if (filePathInfo != null)
			{
				StringRecord5 pathRecord = new StringRecord5(filePathInfo.rootPath);
				pathRecord.Write(stream);
			}
		}
	}

	/// <summary>
	/// Writes one record per name in AllNames, each serialized from its name before writing, with
	/// no begin or end record around them.
	/// </summary>
	private void WriteNames(Stream stream)
	{
		foreach (Aspose.Cells.Name name in context.Workbook.Worksheets.AllNames)
		{
			NameRecord5 nameRecord = new NameRecord5();
			nameRecord.Serialize(name);
			nameRecord.Write(stream);
		}
	}

}
