/*
 * Loads a binary (XLSB) spreadsheet package into a Workbook by walking its zip entries part by
 * part. Most handlers follow one pattern: work out an entry name, open it through
 * CreateBinaryReader, pass the reader to a part-specific reader, close it, and record the name in
 * _impData.ProcessedEntries. Relationship maps held on _impData and on each DataImpWorksheet
 * decide which parts are opened. Relationship files and timeline parts are parsed as XML; the
 * other parts are binary record streams. A single XlsbWorksheetReader serves every sheet and gets
 * its workbook-level finishing call in DoAfterReading, after the base class's own finishing steps.
 */
using Aspose.Cells.OpenXML;
using Aspose.Cells.Pivot;
using Aspose.Cells.Revisions;
using Aspose.Cells.Zip;
using System;
using System.Collections;

namespace Aspose.Cells.OpenXLSB
{
	internal class XlsbReader : Abstract07Reader
	{
		/// <summary>
		/// Set by ReadStyles and kept on this reader after that method returns; null until then and
		/// again after Dispose.
		/// </summary>
		internal XlsbStylesReader StylesReader = null;

		/// <summary>
		/// Created once in the constructor and reused for each worksheet's data part, so any state
		/// it gathers spans all sheets until FinishWorkbook runs.
		/// </summary>
		private readonly XlsbWorksheetReader sheetReader;

		public void Close()
		{
			Dispose();
		}

		/// <summary>
		/// Disposes the import data and then drops the references to it, the workbook, the zip file
		/// and the styles reader. A second call does nothing more, because _impData is already null
		/// by then.
		/// </summary>
		public override void Dispose()
		{
			if (_impData != null)
			{
				_impData.Dispose();
			}
			_impData = null;
			_workbook = null;
			_zFile = null;
			StylesReader = null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The base constructor must already have created _impData, since this constructor writes
		/// the fixed workbook part name and the non-XML flag into it before building the shared
		/// sheet reader.
		/// </summary>
		internal XlsbReader(Workbook workbook, LoadOptions loadOptions)
			: base(workbook, loadOptions)
		{
			_impData.FnWorkbook = "xl/workbook.bin";
			_impData._IsXml = false;
			sheetReader = new XlsbWorksheetReader(this);
		}

		/// <summary>
		/// Base finishing runs first; the shared sheet reader's workbook-level step comes last.
		/// </summary>
		protected override void DoAfterReading()
		{
			base.DoAfterReading();
			sheetReader.FinishWorkbook();
		}

		/// <summary>
		/// Returns null when the entry is missing or has zero length, and the callers here take
		/// null to mean the part is absent. When cacheAll is true, or the entry is at most 8192
		/// bytes, the whole entry is buffered in memory and the zip stream is closed. Larger
		/// entries are wrapped as a live stream instead. For example, a 5000-byte part is buffered
		/// even with cacheAll false, while a 20000-byte part is streamed.
		/// </summary>
		internal static XlsbBinaryReader CreateBinaryReader(ZipFile zFile, string entryName, bool cacheAll)
		{
			ZipEntry entry = zFile.GetEntry(entryName);
			if (entry == null || entry.Size == 0)
			{
				return null;
			}
			System.IO.Stream inputStream = zFile.GetInputStream(entry);
			if (cacheAll || entry.Size <= 8192)
			{
				byte[] array = new byte[(int)entry.Size];
				int offset = 0;
				// Stream.Read may return fewer bytes than requested, so the loop keeps reading
				// until the buffer is full. A 5000-byte entry might arrive as 4096 bytes and then
				// 904. If the stream ends early, the loop stops and the unread tail stays zero.
				while (offset < array.Length)
				{
					int read = inputStream.Read(array, offset, array.Length - offset);
					if (read <= 0)
					{
						break;
					}
					offset += read;
				}
				// The bytes are already in the array at this point, so any failure while closing
				// the stream is ignored.
				try
				{
					inputStream.Close();
				}
				catch
				{
				}
				return XlsbBinaryReader.CreateInstance(array);
			}
			return XlsbBinaryReader.CreateInstance(inputStream);
		}

		/// <summary>
		/// Empty override: this step does nothing when reading a binary workbook.
		/// </summary>
		internal override void ParseName()
		{
		}

		/// <summary>
		/// Only attaches a validator built over the zip file, and only when the workbook is flagged
		/// as signed; no validation runs here.
		/// </summary>
		internal override void ReadDigitally()
		{
			if (_workbook.IsDigitallySigned)
			{
				_workbook.DigitalSignatureValidater = new Aspose.Cells.DigitalSignatures.OOXMLSignatureValidate(_zFile);
			}
		}

		/// <summary>
		/// An absent metadata part is not an error: with a null reader nothing is read and no entry
		/// is marked as processed.
		/// </summary>
		internal override void ReadMetadata()
		{
			string[] bookXlEntryName = GetBookXlEntryName(EntryRelType.Metadata, "metadata.bin", fail: false);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, bookXlEntryName[0], cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				new XlsbMetadataReader(this).Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[bookXlEntryName[0]] = "";
			}
		}

		internal override void ReadVolatileDependencies()
		{
		}

		/// <summary>
		/// The entry is marked processed only after ReadSST has consumed it; when the part is
		/// absent the string table is left as it was.
		/// </summary>
		internal override void ReadShareStringTable()
		{
			string[] bookXlEntryName = GetBookXlEntryName(EntryRelType.SharedStrings, "sharedStrings.bin", fail: true);
			string text = bookXlEntryName[0];
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				ReadSST(xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[text] = "";
			}
		}

		/// <summary>
		/// Appends every sheet relationship of the timeline type to sheetInfo.TimelineRels and
		/// fills an empty Uri with a fixed default. It then parses each collected target as XML
		/// from xl/timelines/. The loop covers the whole list, including any entries it held before
		/// this call. Targets whose entry cannot be opened are skipped silently.
		/// </summary>
		internal override void ReadPivotTimelines(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.RelationsMap == null)
			{
				return;
			}
			if (sheetInfo.TimelineRels == null)
			{
				sheetInfo.TimelineRels = new ArrayList();
			}
			IEnumerator enumerator = sheetInfo.RelationsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if ("http://schemas.microsoft.com/office/2011/relationships/timeline".Equals(dataRelationship.Type))
				{
					if (string.IsNullOrEmpty(dataRelationship.Uri))
					{
						dataRelationship.Uri = "{7E03D99C-DC04-49d9-9315-930204A7B6E9}";
					}
					sheetInfo.TimelineRels.Add(dataRelationship);
				}
			}
			if (sheetInfo.TimelineRels.Count == 0)
			{
				return;
			}
			int count = sheetInfo.TimelineRels.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship dataRelationship2 = (DataRelationship)sheetInfo.TimelineRels[i];
				// Only the file name of the target is kept, so a target of
				// "../timelines/timeline1.xml" resolves to "xl/timelines/timeline1.xml".
				string text = "xl/timelines/" + Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(dataRelationship2.Target);
				Aspose.Cells.Xml.XmlTextReader xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text, ignoreEmpty: true);
				if (xmlTextReader != null)
				{
					_impData.ProcessedEntries[text] = "";
					ImpTimeline impTimeline = new ImpTimeline(_impData, sheetInfo, dataRelationship2.Target, dataRelationship2.Uri);
					impTimeline.Read(xmlTextReader);
					xmlTextReader.Close();
				}
			}
		}

		/// <summary>
		/// Workbook-level counterpart of ReadPivotTimelines. It gathers timeline-cache
		/// relationships from BookRelsMap into _impData.TimelineCacheRels, supplies a default Uri
		/// where one is missing, and parses each cache part as XML from xl/timelineCaches/.
		/// </summary>
		internal override void ReadPivotTimelineCaches()
		{
			if (_impData.BookRelsMap == null)
			{
				return;
			}
			if (_impData.TimelineCacheRels == null)
			{
				_impData.TimelineCacheRels = new ArrayList();
			}
			IEnumerator enumerator = _impData.BookRelsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if ("http://schemas.microsoft.com/office/2011/relationships/timelineCache".Equals(dataRelationship.Type))
				{
					if (string.IsNullOrEmpty(dataRelationship.Uri))
					{
						dataRelationship.Uri = "{D0CA8CA8-9F24-4464-BF8E-62219DCF47F9}";
					}
					_impData.TimelineCacheRels.Add(dataRelationship);
				}
			}
			if (_impData.TimelineCacheRels == null || _impData.TimelineCacheRels.Count == 0)
			{
				return;
			}
			int count = _impData.TimelineCacheRels.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship dataRelationship2 = (DataRelationship)_impData.TimelineCacheRels[i];
				string fileName = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(dataRelationship2.Target);
				// The cache object is built before the entry is checked; if the XML entry cannot
				// be opened, Read is never called on it.
				ImpTimelineCache impTimelineCache = new ImpTimelineCache(_impData, fileName, dataRelationship2.Uri);
				string text = "xl/timelineCaches/" + fileName;
				Aspose.Cells.Xml.XmlTextReader xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text, ignoreEmpty: true);
				if (xmlTextReader != null)
				{
					_impData.ProcessedEntries[text] = "";
					impTimelineCache.Read(xmlTextReader);
					xmlTextReader.Close();
				}
			}
		}

		/// <summary>
		/// The styles part is read in two passes. The first pass loads only the palette. The part
		/// is then reopened from the start for the full read, so the palette is already held by
		/// StylesReader when the second pass runs.
		/// </summary>
		internal override void ReadStyles()
		{
			string[] bookXlEntryName = GetBookXlEntryName(EntryRelType.Styles, "styles.bin", fail: true);
			string text = bookXlEntryName[0];
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader == null)
			{
				return;
			}
			// Marked processed as soon as the part is known to exist, before either pass runs.
			_impData.ProcessedEntries[text] = "";
			StylesReader = new XlsbStylesReader(this);
			StylesReader.reader = xlsbBinaryReader;
			StylesReader.ReadPallete();
			xlsbBinaryReader.Close();
			// A fresh reader is needed because the first one was consumed and closed during the
			// palette pass.
			xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			StylesReader.Read(xlsbBinaryReader);
			xlsbBinaryReader.Close();
		}

		/// <summary>
		/// A missing workbook part is reported through the warning callback, and the method returns
		/// without throwing. Otherwise the workbook part is parsed, and each supporting-book source
		/// it collected is resolved by key through BookRelsMap to an external link part. For a
		/// target of "externalLinks/externalLink1.bin", the optional relationships come from
		/// "xl/externalLinks/_rels/externalLink1.bin.rels" and the records from
		/// "xl/externalLinks/externalLink1.bin".
		/// </summary>
		internal override void ReadWorkbook()
		{
			string fnWorkbook = _impData.FnWorkbook;
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, fnWorkbook, cacheAll: false);
			if (xlsbBinaryReader == null)
			{
				WarningInfo e = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(e);
				return;
			}
			_impData.ProcessedEntries[fnWorkbook] = "";
			XlsbWorkbookReader xlsbWorkbookReader = new XlsbWorkbookReader(this);
			xlsbWorkbookReader.Read(xlsbBinaryReader);
			xlsbBinaryReader.Close();
			if (xlsbWorkbookReader.supBookSrcs.Count <= 0 || _impData.BookRelsMap == null)
			{
				return;
			}
			foreach (string key in xlsbWorkbookReader.supBookSrcs.Keys)
			{
				DataRelationship dataRelationship = (DataRelationship)_impData.BookRelsMap[key];
				SupbookData supbookData = (SupbookData)xlsbWorkbookReader.supBookSrcs[key];
				Hashtable hashtable = null;
				string fileName = System.IO.Path.GetFileName(dataRelationship.Target);
				string text = "xl/externalLinks/_rels/" + fileName + ".rels";
				// The relationships file is optional: when it is absent, the external link reader
				// gets a null map.
				if (_zFile.FindEntry(text, cacheAll: false) != -1)
				{
					Aspose.Cells.Xml.XmlTextReader xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text, ignoreEmpty: true);
					_impData.ProcessedEntries[text] = "";
					hashtable = ImpRelationships.Read(xmlTextReader, _impData, text);
					xmlTextReader.Close();
				}
				// The full relationship target is used here after "xl/", unlike most other parts
				// in this reader, which keep only the file name.
				string text2 = "xl/" + dataRelationship.Target;
				XlsbExternLinkReader xlsbExternLinkReader = new XlsbExternLinkReader(this, supbookData);
				xlsbBinaryReader = CreateBinaryReader(_zFile, text2, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					xlsbExternLinkReader.Read(xlsbBinaryReader, hashtable);
					xlsbBinaryReader.Close();
				}
				// Marked processed even when the external link part could not be opened.
				_impData.ProcessedEntries[text2] = "";
			}
		}

		internal override void ReadConnections()
		{
			string[] bookXlEntryName = GetBookXlEntryName(EntryRelType.Connections, "connections.bin", fail: true);
			string text = bookXlEntryName[0];
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				XlsbExtConnectionsReader xlsbExtConnectionsReader = new XlsbExtConnectionsReader(this);
				xlsbExtConnectionsReader.Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[text] = "";
			}
		}

		/// <summary>
		/// Static, so the workbook and zip file are passed in explicitly. The order matters: the
		/// header part fills the revision log collection first, then user names are read, then the
		/// header's relationships. Each log with an RId is then resolved through those
		/// relationships to its own part. For a header at "xl/revisions/revisionHeaders.bin", the
		/// relationships come from "xl/revisions/_rels/revisionHeaders.bin.rels". Nothing is read
		/// when the header part name is null, and no entries are marked processed here.
		/// </summary>
		internal static void ReadRevisions(Workbook _workbook, ZipFile _zFile, DataKeepRevision keptRevision)
		{
			string revisionHeaderPartName = keptRevision.RevisionHeaderPartName;
			string revisionUserPartName = keptRevision.RevisionUserPartName;
			if (revisionHeaderPartName == null)
			{
				return;
			}
			RevisionLogCollection revisionLogCollection = _workbook.Worksheets._RevisionLogs;
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, revisionHeaderPartName, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				XlsbRevisionHeaderReader xlsbRevisionHeaderReader = new XlsbRevisionHeaderReader(revisionLogCollection);
				xlsbRevisionHeaderReader.Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
			xlsbBinaryReader = CreateBinaryReader(_zFile, revisionUserPartName, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				XlsbRevisionUserNamesReader xlsbRevisionUserNamesReader = new XlsbRevisionUserNamesReader(revisionLogCollection);
				xlsbRevisionUserNamesReader.Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
			Hashtable hashtable = null;
			string text = "xl/revisions/_rels/" + System.IO.Path.GetFileName(revisionHeaderPartName) + ".rels";
			Aspose.Cells.Xml.XmlTextReader xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text, ignoreEmpty: true);
			if (xmlTextReader != null)
			{
				hashtable = ImpRelationships.Read(xmlTextReader, null, text);
				xmlTextReader.Close();
			}
			XlsbRevisionLogsReader xlsbRevisionLogsReader = new XlsbRevisionLogsReader(_workbook, keptRevision);
			// The count is taken after the header reader has run, so it covers the logs that
			// reader added.
			for (int i = 0; i < revisionLogCollection.Count; i++)
			{
				RevisionLog revisionLog = revisionLogCollection[i];
				// Logs without a relationship id are skipped, and all logs are skipped when there
				// is no relationships file, because their parts cannot be located.
				if (string.IsNullOrEmpty(revisionLog._Header.RId) || hashtable == null)
				{
					continue;
				}
				string part = "xl/revisions/" + ((DataRelationship)hashtable[revisionLog._Header.RId]).Target;
				xlsbBinaryReader = CreateBinaryReader(_zFile, part, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					xlsbRevisionLogsReader.Read(xlsbBinaryReader, revisionLog);
					xlsbBinaryReader.Close();
				}
			}
		}

		/// <summary>
		/// For each pivot cache gathered in _impData, the relationship id must be present in the
		/// workbook relationships, otherwise InvalidData is thrown. The definition's own
		/// relationships are read before the definition, because the definition reader needs them.
		/// When the definition part is missing, the cache is removed from the workbook's pivot
		/// caches and skipped. Otherwise the records id and count found in the definition drive
		/// ReadPivotCacheRecords.
		/// </summary>
		internal override void ReadPivotCaches()
		{
			Hashtable bookRelsMap = _impData.BookRelsMap;
			ArrayList pivotCacheList = _impData._pivotCacheList;
			for (int i = 0; i < pivotCacheList.Count; i++)
			{
				DataPivotCache dataPivotCache = (DataPivotCache)pivotCacheList[i];
				if (!bookRelsMap.ContainsKey(dataPivotCache.DefRelIdInWorkbook))
				{
					throw new CellsException(ExceptionType.InvalidData, "pivotCache rid " + dataPivotCache.DefRelIdInWorkbook + " not found in workbook rels file");
				}
				DataRelationship dataRelationship = (DataRelationship)bookRelsMap[dataPivotCache.DefRelIdInWorkbook];
				dataRelationship.IsRead = true;
				string fileName = System.IO.Path.GetFileName(dataRelationship.Target);
				Hashtable relMap = ReadPivotCacheRels(fileName);
				XlsbPivotCacheDefinitionReader xlsbPivotCacheDefinitionReader = new XlsbPivotCacheDefinitionReader(this, dataPivotCache, relMap);
				string text = "xl/pivotCache/" + fileName;
				XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
				if (xlsbBinaryReader == null)
				{
					_workbook.Worksheets.pivotCaches.Remove(dataPivotCache._cache);
					continue;
				}
				xlsbPivotCacheDefinitionReader.Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[text] = "";
				string rid = xlsbPivotCacheDefinitionReader.rid;
				int recordCount = xlsbPivotCacheDefinitionReader.RecordCount;
				ReadPivotCacheRecords(dataPivotCache._cache, rid, relMap, recordCount);
			}
		}

		/// <summary>
		/// The expected record count is stored first, so it is set even when there is no records
		/// part. An rid that is missing from the relationships throws. The matched relationship is
		/// removed from relMap once it is consumed. When ParsingPivotCachedRecords is on, the
		/// records are parsed; otherwise the raw bytes of the part are kept on the cache. In both
		/// cases the entry is marked processed.
		/// </summary>
		internal void ReadPivotCacheRecords(PivotCache cache, string rid, Hashtable relMap, int recordCount)
		{
			cache._KeptRecordsCount = recordCount;
			if (relMap == null || string.IsNullOrEmpty(rid))
			{
				return;
			}
			if (!relMap.ContainsKey(rid))
			{
				throw new CellsException(ExceptionType.InvalidData, "pivotCacheRecord rid " + rid + " not found in pivotCache rels file");
			}
			DataRelationship dataRelationship = (DataRelationship)relMap[rid];
			relMap.Remove(rid);
			string text = "xl/pivotCache/" + System.IO.Path.GetFileName(dataRelationship.Target);
			_impData.ProcessedEntries[text] = "";
			if (_impData._loadOptions.ParsingPivotCachedRecords)
			{
				XlsbPivotCacheRecordsReader xlsbPivotCacheRecordsReader = new XlsbPivotCacheRecordsReader(cache);
				XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					xlsbPivotCacheRecordsReader.Read(xlsbBinaryReader, recordCount);
					xlsbBinaryReader.Close();
				}
			}
			else
			{
				cache._CachedPivotRecordsData = ZipHelper.ReadEntryToArray(_zFile, text, cacheAll: false);
			}
		}

		/// <summary>
		/// Returns null when the pivot cache has no relationships file, which makes
		/// ReadPivotCacheRecords skip the records part. For "pivotCacheDefinition1.bin", it looks
		/// for "xl/pivotCache/_rels/pivotCacheDefinition1.bin.rels".
		/// </summary>
		private Hashtable ReadPivotCacheRels(string fnBase)
		{
			string text = "xl/pivotCache/_rels/" + fnBase + ".rels";
			Hashtable result = null;
			if (_zFile.FindEntry(text, cacheAll: true) != -1)
			{
				_impData.ProcessedEntries[text] = "";
				Aspose.Cells.Xml.XmlTextReader xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text, ignoreEmpty: true);
				result = ImpRelationships.Read(xmlTextReader, _impData, text);
				xmlTextReader.Close();
			}
			return result;
		}

		/// <summary>
		/// Entries[0] holds the sheet's own part name; it is marked processed even when no reader
		/// could be opened.
		/// </summary>
		internal override void ReadChartSheetData(DataImpWorksheet sheetInfo)
		{
			string text = sheetInfo.Entries[0];
			XlsbChartSheetReader xlsbChartSheetReader = new XlsbChartSheetReader(this);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				xlsbChartSheetReader.Read(sheetInfo, xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
			_impData.ProcessedEntries[text] = "";
		}

		/// <summary>
		/// The comment target is resolved against sheetInfo.Entries[2]. A null result, or a missing
		/// entry, means no comments are read and nothing is marked processed.
		/// </summary>
		internal override void ReadComment(DataImpWorksheet sheetInfo, DataRelationship relInfo)
		{
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(sheetInfo.Entries[2], relInfo.Target, fail: false);
			string text = xlEntryName[0];
			if (text != null)
			{
				XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					XlsbCommentsReader xlsbCommentsReader = new XlsbCommentsReader(this);
					xlsbCommentsReader.Read(sheetInfo, xlsbBinaryReader);
					xlsbBinaryReader.Close();
					_impData.ProcessedEntries[text] = "";
				}
			}
		}

		/// <summary>
		/// The load filter is told that a new sheet is starting before anything is read. If the
		/// SheetData flag is then clear, the sheet's cells are skipped and its part is not marked
		/// processed. When the options are null, no filtering applies.
		/// </summary>
		internal override void ReadWorksheetData(DataImpWorksheet sheetInfo)
		{
			if (_impData._loadOptions != null)
			{
				_impData._loadOptions.LoadFilter.StartSheet(sheetInfo.Worksheet);
				_impData.loadFilters = _impData._loadOptions.LoadFilter.LoadDataFilterOptions;
				if ((_impData.loadFilters & LoadDataFilterOptions.SheetData) == 0)
				{
					return;
				}
			}
			if (sheetInfo.Entries == null)
			{
				return;
			}
			string text = sheetInfo.Entries[0];
			// Marked processed before reading, so the name is recorded even if the part turns out
			// to be absent or empty.
			_impData.ProcessedEntries[text] = "";
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				sheetReader.Read(sheetInfo, xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
		}

		/// <summary>
		/// Collects the sheet's slicer relationships into sheetInfo.SliceRels and reads each one
		/// from xl/slicers/ as a binary part. Unlike timelines, no default Uri is filled in, so the
		/// relationship's Uri is passed through as it is.
		/// </summary>
		internal override void ReadPivotSlicers(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.RelationsMap == null)
			{
				return;
			}
			if (sheetInfo.SliceRels == null)
			{
				sheetInfo.SliceRels = new ArrayList();
			}
			IEnumerator enumerator = sheetInfo.RelationsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if ("http://schemas.microsoft.com/office/2007/relationships/slicer".Equals(dataRelationship.Type))
				{
					sheetInfo.SliceRels.Add(dataRelationship);
				}
			}
			if (sheetInfo.SliceRels.Count == 0)
			{
				return;
			}
			int count = sheetInfo.SliceRels.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship dataRelationship2 = (DataRelationship)sheetInfo.SliceRels[i];
				string text = "xl/slicers/" + System.IO.Path.GetFileName(dataRelationship2.Target);
				XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					XlsbSlicerReader xlsbSlicerReader = new XlsbSlicerReader(this, sheetInfo);
					xlsbSlicerReader.Read(sheetInfo, xlsbBinaryReader, dataRelationship2.Target, dataRelationship2.Uri);
					xlsbBinaryReader.Close();
					_impData.ProcessedEntries[text] = "";
				}
			}
		}

		internal override void ReadPivotTable(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			string text = "xl/pivotTables/" + System.IO.Path.GetFileName(rel.Target);
			XlsbPivotTableReader xlsbPivotTableReader = new XlsbPivotTableReader(this);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				xlsbPivotTableReader.Read(sheetInfo, xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[text] = "";
			}
		}

		/// <summary>
		/// The parent object is passed on to the query table reader; ReadTable supplies the table
		/// it has just read.
		/// </summary>
		internal override void ReadQueryTable(DataImpWorksheet sheetInfo, DataRelationship rel, object parent)
		{
			string text = "xl/queryTables/" + System.IO.Path.GetFileName(rel.Target);
			XlsbQueryTableReader xlsbQueryTableReader = new XlsbQueryTableReader(this, parent);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				xlsbQueryTableReader.Read(sheetInfo, xlsbBinaryReader);
				xlsbBinaryReader.Close();
				_impData.ProcessedEntries[text] = "";
			}
		}

		/// <summary>
		/// Marked processed whether or not the part could be opened.
		/// </summary>
		internal override void ReadTableSingleCells(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			string text = "xl/tables/" + System.IO.Path.GetFileName(rel.Target);
			XlsbTableSingleCellsReader xlsbTableSingleCellsReader = new XlsbTableSingleCellsReader(sheetInfo.Worksheet);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				xlsbTableSingleCellsReader.Read(xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
			_impData.ProcessedEntries[text] = "";
		}

		/// <summary>
		/// The table part is read first, so xlsbTableReader.Table is available for the query tables
		/// that follow. The table's relationships file is optional. Each query-table relationship
		/// is read with the table as its parent and then removed from the map. Any relationships
		/// still left afterwards are stored on the table as KeepedRels.
		/// </summary>
		internal override void ReadTable(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			string text = "xl/tables/" + System.IO.Path.GetFileName(rel.Target);
			XlsbTableReader xlsbTableReader = new XlsbTableReader(this);
			XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
			if (xlsbBinaryReader != null)
			{
				xlsbTableReader.Read(sheetInfo, xlsbBinaryReader);
				xlsbBinaryReader.Close();
			}
			_impData.ProcessedEntries[text] = "";
			Aspose.Cells.Xml.XmlTextReader xmlTextReader = null;
			Hashtable hashtable = null;
			string text2 = "xl/tables/_rels/" + System.IO.Path.GetFileName(rel.Target) + ".rels";
			xmlTextReader = Xml.PalXmlStreamUtil.CreateXmlReader(_zFile, text2, ignoreEmpty: true);
			if (xmlTextReader != null)
			{
				hashtable = ImpRelationships.Read(xmlTextReader, _impData, text2);
				xmlTextReader.Close();
			}
			ArrayList relationInfoList = ImpRelationships.GetRelationInfoList(hashtable, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable");
			for (int i = 0; i < relationInfoList.Count; i++)
			{
				DataRelationship dataRelationship = (DataRelationship)relationInfoList[i];
				ReadQueryTable(sheetInfo, dataRelationship, xlsbTableReader.Table);
				if (hashtable != null)
				{
					hashtable.Remove(dataRelationship.Id);
				}
			}
			if (hashtable != null && hashtable.Count > 0)
			{
				xlsbTableReader.Table.KeepedRels = hashtable;
			}
		}

		/// <summary>
		/// Returns without adding anything unless the first record id is 159. After that, each
		/// record with id 19 becomes one shared string, indexed 0, 1, 2 and so on in reading order.
		/// The first record id that is not 19 ends the loop. The count read from the opening record
		/// is not used to bound the loop.
		/// </summary>
		internal void ReadSST(XlsbBinaryReader reader)
		{
			int recordId = reader.ReadRecordId();
			if (recordId != 159)
			{
				return;
			}
			CellsSs.IStringPool stringTable = _workbook.Worksheets.StringTable;
			byte[] data = reader.ReadRecordData();
			int totalCount = BitConverter.ToInt32(data, 0);
			bool isRich = false;
			bool hasPhonetic = false;
			string text = null;
			int runCount = 0;
			int stringIndex = 0;
			while (true)
			{
				recordId = reader.ReadRecordId();
				if (recordId != 19)
				{
					break;
				}
				data = reader.ReadRecordData();
				// In the leading flag byte, bit 0 marks rich text and bit 1 marks phonetic data;
				// the text itself starts at offset 1.
				isRich = ((data[0] & 1) != 0);
				hasPhonetic = ((data[0] & 2) != 0);
				int index = 1;
				text = XlsbHelper.GetString(data, ref index);
				RefString refString;
				if (isRich)
				{
					runCount = BitConverter.ToInt32(data, index);
					index += 4;
					// Each run takes 4 bytes, so the count must fit in the bytes that remain. With
					// 30 data bytes and index 14 after the count, at most 4 runs fit, and a count
					// of 5 throws. This also rejects negative counts before the array is sized.
					if (runCount < 0 || runCount > (data.Length - index) / 4)
					{
						throw new CellsException(ExceptionType.InvalidData, "Invalid rich text run count in shared strings");
					}
					byte[] array = new byte[runCount * 4];
					for (int i = 0; i < runCount; i++)
					{
						Array.Copy(data, index, array, i * 4, 4);
						// Bytes 2 and 3 of each run hold a font index, which is remapped through
						// FontMap when it is in range. A run with font 3 and FontMap[3] equal to 7
						// is stored with 7. Indexes outside the map are copied unchanged.
						int fontIndex = (int)BitConverter.ToUInt16(data, index + 2);
						if (fontIndex < _impData.FontMap.Count)
						{
							int value = (int)_impData.FontMap[fontIndex];
							Array.Copy(BitConverter.GetBytes((ushort)value), 0, array, i * 4 + 2, 2);
						}
						index += 4;
					}
					refString = new RichText(text, array, 0);
				}
				else
				{
					refString = new RefString(text, 0);
				}
				refString.Index = stringIndex;
				stringTable.AddReadRefString(refString);
				stringIndex++;
			}
		}

		/// <summary>
		/// Empty override: external link parts are read inside ReadWorkbook, driven by the
		/// supporting-book sources found in the workbook part.
		/// </summary>
		internal override void ReadExternalLinks()
		{
		}

		/// <summary>
		/// Gathers slicer-cache relationships from BookRelsMap into _impData.SlicerCacheRels. The
		/// list is created only when the first match is found. Each cache is then read as a binary
		/// part from xl/slicerCaches/, using the relationship's Uri.
		/// </summary>
		internal override void ReadPivotSlicerCaches()
		{
			if (_impData.BookRelsMap == null)
			{
				return;
			}
			IEnumerator enumerator = _impData.BookRelsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if ("http://schemas.microsoft.com/office/2007/relationships/slicerCache".Equals(dataRelationship.Type))
				{
					if (_impData.SlicerCacheRels == null)
					{
						_impData.SlicerCacheRels = new ArrayList();
					}
					_impData.SlicerCacheRels.Add(dataRelationship);
				}
			}
			if (_impData.SlicerCacheRels == null || _impData.SlicerCacheRels.Count == 0)
			{
				return;
			}
			int count = _impData.SlicerCacheRels.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship dataRelationship2 = (DataRelationship)_impData.SlicerCacheRels[i];
				string fileName = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(dataRelationship2.Target);
				string text = "xl/slicerCaches/" + fileName;
				XlsbBinaryReader xlsbBinaryReader = CreateBinaryReader(_zFile, text, cacheAll: false);
				if (xlsbBinaryReader != null)
				{
					XlsbSlicerCacheReader xlsbSlicerCacheReader = new XlsbSlicerCacheReader(this);
					xlsbSlicerCacheReader.Read(xlsbBinaryReader, dataRelationship2.Uri);
					xlsbBinaryReader.Close();
					_impData.ProcessedEntries[text] = "";
				}
			}
		}

		/// <summary>
		/// Empty override: nothing is read for this step in a binary workbook.
		/// </summary>
		internal override void ReadWorkbookExternalLinkInfo()
		{
		}

		/// <summary>
		/// Empty override: list objects get no extra processing step here.
		/// </summary>
		internal override void ProcessListObject()
		{
		}
	}
}
