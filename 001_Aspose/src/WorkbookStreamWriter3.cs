/*
 * Writes one external link to a record stream: an entry, a DDE link packet, the sheet-name string
 * table when names exist, and each link with its records. Cached cell values follow per sheet, and
 * RecordBase(588) closes the whole link. Cell values come either from the attached linked
 * workbook, limited to the areas its trackers cover, or from stored per-sheet caches when no
 * workbook is attached. Each sheet's cells are grouped under row records and closed by
 * RecordBase(364).
 */
using System;
using System.Diagnostics;
using System.IO;
using Aspose.Cells;

internal sealed class WorkbookStreamWriter3 : RecordWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ExternalLink externalLink;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CellAreaTracker[] areaTrackers;

	internal WorkbookStreamWriter3(ExternalLink link, CellAreaTracker[] trackers)
	{
		externalLink = link;
		areaTrackers = trackers;
	}

	internal override void WriteTo(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(tvg, stream);
		DdeLinkPacket packet = new DdeLinkPacket();
		packet.BuildPacket(externalLink);
		packet.syi(stream);
		if (externalLink.GetSheetNames() != null)
		{
			StringTableRecord stringTableRecord = new StringTableRecord(externalLink);
			stringTableRecord.syi(stream);
		}
		WriteLinks(stream);
		WriteSheetCaches(stream);
		RecordBase endRecord = new RecordBase(588);
		endRecord.syi(stream);
	}

	private void WriteLinks(Stream stream)
	{
		System.Collections.ArrayList links = externalLink.GetLinks();
		if (links.Count == 0)
		{
			return;
		}
		// Each link writes its own record, a binary record only when raw bytes exist, an OLE link
		// record, and RecordBase(587) as its close.
		for (int i = 0; i < links.Count; i++)
		{
			CellFormulaRecord link = (CellFormulaRecord)links[i];
			egv linkRecord = new egv(link);
			linkRecord.syi(stream);
			if (link.GetRawBytes() != null)
			{
				BinaryRecord dataRecord = new BinaryRecord(link);
				dataRecord.syi(stream);
			}
			OleLinkRecord oleLinkRecord = new OleLinkRecord(externalLink, link);
			oleLinkRecord.syi(stream);
			RecordBase endRecord = new RecordBase(587);
			endRecord.syi(stream);
		}
	}

	private void WriteSheetCaches(Stream stream)
	{
		System.Collections.ArrayList sheetCaches = externalLink.GetSheetCaches();
		// Nothing is written when a linked workbook has no trackers, or when there is no workbook
		// and no cache; past this point GetSheetNames() must be non-null.
		if ((externalLink.LinkedBook != null && areaTrackers == null) || (externalLink.LinkedBook == null && (sheetCaches == null || sheetCaches.Count < 1)))
		{
			return;
		}
		int sheetCount = externalLink.GetSheetNames().Length;
		for (int i = 0; i < sheetCount; i++)
		{
			bool isMarked = false;
			LayoutMetricsBase view = null;
			Cells cells = null;
			if (externalLink.LinkedBook != null)
			{
				// A sheet with no tracker, a tracker for which bmvr() returns true, or a
				// non-worksheet type is skipped entirely, with no sheet record and no end record.
				if (areaTrackers[i] == null || areaTrackers[i].bmvr())
				{
					continue;
				}
				Worksheet worksheet = externalLink.LinkedBook.Worksheets[i];
				if (worksheet.Type != SheetType.Worksheet)
				{
					continue;
				}
				cells = worksheet.Cells;
				view = new CellRangeView(areaTrackers[i], cells, true);
			}
			else if (i < sheetCaches.Count)
			{
				// A null cache entry skips the sheet, while a cache without entries still writes
				// its sheet record with the cache's isMarked flag.
				EntryList3 sheetCache = (EntryList3)sheetCaches[i];
				if (sheetCache == null)
				{
					continue;
				}
				if (sheetCache.HasEntries())
				{
					view = new SheetCacheView(sheetCache, true);
				}
				isMarked = sheetCache.isMarked;
			}
			// Indexes past the end of sheetCaches reach here with no view, giving an empty sheet
			// record followed by its end record.
			it sheetRecord = new it(i, isMarked);
			sheetRecord.syi(stream);
			if (view != null)
			{
				// Starting at -1 makes the first cell always emit a row record, and later cells
				// only when the row changes. Rows 0, 0, 3 give row 0, two cells, row 3, one cell.
				int currentRow = -1;
				while (view.MoveNext())
				{
					if (view.GetFirstMetric() != currentRow)
					{
						currentRow = view.GetFirstMetric();
						RecordBase rowRecord = new RecordBase(366, currentRow);
						rowRecord.syi(stream);
					}
					// cells stays null when the view comes from a cache rather than the linked
					// workbook.
					WriteCell(view.GetDefaultStyle(), stream, cells);
				}
			}
			RecordBase endRecord = new RecordBase(364);
			endRecord.syi(stream);
		}
	}

	private void WriteCell(CellRecord4 cell, Stream stream, Cells cells)
	{
		// Numbers and integers share NumericRecord with double or int values, and formulas and
		// strings share jpj, with formulas resolved via bwag(cells). Empty and unknown kinds write
		// nothing.
		switch (cell.bwad)
		{
		case ValueKind5.Number:
		{
			NumericRecord numberRecord = new NumericRecord();
			numberRecord.SetValues(cell.bwab, (double)cell.bwae);
			numberRecord.syi(stream);
			break;
		}
		case ValueKind5.Integer:
		{
			NumericRecord integerRecord = new NumericRecord();
			integerRecord.SetValues(cell.bwab, (int)cell.bwae);
			integerRecord.syi(stream);
			break;
		}
		case ValueKind5.Boolean:
		{
			FlagRecord flagRecord = new FlagRecord();
			flagRecord.SetFlagData(cell.bwab, (bool)cell.bwae);
			flagRecord.syi(stream);
			break;
		}
		case ValueKind5.Error:
		{
			IntegerRecord errorRecord = new IntegerRecord();
			errorRecord.SetHeader(cell.bwab, (byte)cell.bwae);
			errorRecord.syi(stream);
			break;
		}
		case ValueKind5.Formula:
		{
			jpj formulaRecord = new jpj();
			formulaRecord.bufe(cell.bwab, cell.bwag(cells));
			formulaRecord.syi(stream);
			break;
		}
		case ValueKind5.String:
		{
			jpj stringRecord = new jpj();
			stringRecord.bufe(cell.bwab, (string)cell.bwae);
			stringRecord.syi(stream);
			break;
		}
		case ValueKind5.Empty:
		default:
			break;
		}
	}
}
