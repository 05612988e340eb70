/*
 * Loads a zipped spreadsheet package into a Workbook. Read drives a fixed sequence of phases that
 * are gated by the load filters. Package-level parts are read here: content types, relationships,
 * labels, web extensions, rich data, theme, document properties, custom XML, VBA, drawings and
 * printer settings. Format-specific parsing of the workbook, styles, strings, sheets and pivots is
 * left to the abstract members. All steps share the archive in _zFile, the import state in
 * _impData and baseBookPath, and they mark each part they consume in ProcessedEntries.
 * DoAfterReading then keeps unconsumed media and customData entries, records leftover
 * relationships and finishes pivot data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.FeaturePropertyBags;
using Aspose.Cells.Pivot;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Vba;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
	internal abstract class Abstract07Reader : IDisposable
	{
		/// <summary>
		/// Shared string importer for the sheet readers; ReadWorksheets creates it when it is still
		/// null and the source is XML.
		/// </summary>
		internal ImpSharedStrings _impSST = null;

		/// <summary>
		/// Archive every step reads from; the constructor takes it from the workbook's kept origin
		/// file, or leaves it null when there is none.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal Aspose.Cells.Zip.ZipFile _zFile = null;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal Workbook _workbook;

		/// <summary>
		/// Import state passed between all steps: load filters, the workbook relationship map,
		/// sheet infos, the processed-entry set and the corrupted flag.
		/// </summary>
		internal DataImpWhole _impData;

		/// <summary>
		/// Folder of the main workbook part with forward slashes, set at the end of
		/// ReadPackageRels; later steps resolve relationship targets against it, so package rels
		/// must be read first.
		/// </summary>
		internal string baseBookPath = null;

		/// <summary>
		/// Target of the classification-label relationship, found by ReadPackageRels and read by
		/// ReadLabelInfo, which runs right after it.
		/// </summary>
		internal string LabelInfoPath = null;

		internal Abstract07Reader(Workbook workbook, LoadOptions loadOptions)
		{
			// Import state is built from the load options here, so its filters are fixed for the
			// whole Read call.
			_workbook = workbook;
			_impData = new DataImpWhole(workbook, loadOptions);
			_zFile = ((workbook.OpenXMLKeepData != null && workbook.OpenXMLKeepData.OriginFile != null) ? workbook.OpenXMLKeepData.OriginFile.zFile : null);
		}

		public abstract void Dispose();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadConnections();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadExternalLinks();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadWorkbook();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadWorkbookExternalLinkInfo();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadStyles();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadMetadata();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadVolatileDependencies();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadShareStringTable();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotSlicerCaches();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotTimelineCaches();

		/// <summary>
		/// Called by PreReadWorksheet once per pivot-table relationship of a worksheet, only when
		/// the PivotTable filter is on.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotTable(DataImpWorksheet sheetInfo, DataRelationship relInfo);

		/// <summary>
		/// Called by PreReadWorksheet for each single-cell table relationship when the Table filter
		/// is on.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadTableSingleCells(DataImpWorksheet sheetInfo, DataRelationship relInfo);

		/// <summary>
		/// Called by PreReadWorksheet for each table relationship when the Table filter is on.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadTable(DataImpWorksheet sheetInfo, DataRelationship relInfo);

		/// <summary>
		/// Called by PreReadWorksheet for query-table relationships with the worksheet as parent,
		/// under the Table filter.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadQueryTable(DataImpWorksheet sheetInfo, DataRelationship relInfo, object parent);

		/// <summary>
		/// Called by ReadWorkSheet for every sheet that is not a chart sheet, before row auto-fit
		/// and drawings.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadWorksheetData(DataImpWorksheet sheetInfo);

		/// <summary>
		/// Called per sheet only when both the PivotTable and Drawing filters are on, after
		/// ReadPivotSlicerCaches has run in Read.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotSlicers(DataImpWorksheet sheetInfo);

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotTimelines(DataImpWorksheet sheetInfo);

		/// <summary>
		/// Called by ReadWorkSheet in place of ReadWorksheetData when the sheet type is Chart.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadChartSheetData(DataImpWorksheet sheetInfo);

		/// <summary>
		/// Called by PreReadWorksheet for legacy comment relationships when the Drawing filter is
		/// on.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadComment(DataImpWorksheet sheetInfo, DataRelationship relInfo);

		/// <summary>
		/// Runs after all sheets are read and before BindPivottableAndCache, which looks each pivot
		/// table's cache up by id in the workbook's pivot caches.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadPivotCaches();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ParseName();

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void ReadDigitally();

		/// <summary>
		/// Invoked from DoAfterReading only when the Table filter is on.
		/// </summary>
		internal abstract void ProcessListObject();

		/// <summary>
		/// Enables the workbook access cache for the whole load and clears it at the end, keeping
		/// shared style ids. Each of the three try blocks turns zip and cells exceptions into a
		/// warning plus the corrupted flag, so later phases still run on a damaged file.
		/// </summary>
		internal void Read()
		{
			_workbook.AccessCache.CacheByWorkbook(AccessCacheOptions.All, Aspose.Cells.CellsSs.CellsProcessType.Loading);
			try
			{
				// Skips the structural phase only when no handler is set and the filters are
				// exactly DocumentProperties. The order inside matters: content types may reject
				// the file, package rels set FnWorkbook and baseBookPath, and workbook rels fill
				// BookRelsMap, which later steps query.
				if (_impData.hasHandler || _impData.loadFilters != LoadDataFilterOptions.DocumentProperties)
				{
					ReadContentTypes();
					ReadPackageRels();
					ReadLabelInfo();
					ReadWebExtensions();
					ReadWorkBookRels();
					ReadWorkbookExternalLinkInfo();
					ReadExternalLinks();
					ReadMetadata();
					ReadRichData();
					ReadFeaturePropertyBags();
					ReadWpsCellImages();
					ReadWorkbook();
					// The VBA project and the jsa project are read only under the VBA filter; the
					// Python data is read whatever the filters are.
					if ((_impData.loadFilters & LoadDataFilterOptions.VBA) != 0)
					{
						ReadVbAProject();
						_impData.Workbook.Worksheets.jsaProject = ReadJsaProject("http://schemas.onlyoffice.com/jsaProject");
					}
					_impData.Workbook.Worksheets._pythonData = ReadJsaProject("http://schemas.microsoft.com/office/2023/09/relationships/Python");
				}
			}
			catch (ZipException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				// A zip failure becomes an IO warning and marks the file corrupted instead of
				// aborting, so RepairSheetInfo and the later phases still get a chance.
				WarningInfo warnInfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(warnInfo);
				_impData._isCorruptedFile = true;
			}
			catch (CellsException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				// Cells exceptions, such as the format error from ReadContentTypes, are reported
				// through the warning callback in the same way.
				_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
				_impData._isCorruptedFile = true;
			}
			// After a failure in the structural phase, sheet infos are rebuilt from the archive
			// entry names so that sheets can still be read.
			if (_impData._isCorruptedFile)
			{
				RepairSheetInfo();
			}
			try
			{
				if ((_impData.loadFilters & LoadDataFilterOptions.BookSettings) != 0)
				{
					ReadCustomXml();
					ReadCustomUI();
				}
				if ((_impData.loadFilters & LoadDataFilterOptions.DocumentProperties) != 0)
				{
					ReadPropsCore();
					ReadPropsApp();
					ReadPropsCustom();
					// A load that asks only for document properties ends here; the cache is
					// cleared now because the final clear and DoAfterReading are skipped by this
					// return.
					if (_impData.loadFilters == LoadDataFilterOptions.DocumentProperties)
					{
						_workbook.AccessCache.ClearCacheByWorkbook(AccessCacheOptions.All, keepSharedStyleId: true);
						return;
					}
				}
				// Theme is read immediately before the styles, and both run when a handler is
				// present or the Style filter is on.
				if (_impData.hasHandler || (_impData.loadFilters & LoadDataFilterOptions.Style) != 0)
				{
					ReadTheme(_zFile, _impData);
					ReadStyles();
				}
				if (_impData.hasHandler || (_impData.loadFilters & LoadDataFilterOptions.CellString) != 0)
				{
					ReadShareStringTable();
				}
			}
			catch (ZipException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				WarningInfo warnInfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(warnInfo);
				_impData._isCorruptedFile = true;
			}
			catch (CellsException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
				_impData._isCorruptedFile = true;
			}
			try
			{
				// XML maps and connections share the XmlMap filter.
				if ((_impData.loadFilters & LoadDataFilterOptions.XmlMap) != 0)
				{
					ReadXmlMap();
					ReadConnections();
				}
				// Timeline and slicer caches need both the PivotTable and Drawing filters, the
				// same condition ReadWorkSheet uses for slicers and timelines, and they are read
				// before the sheets.
				if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0 && (_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
				{
					ReadPivotTimelineCaches();
					ReadPivotSlicerCaches();
				}
				if (_impData.hasHandler || (_impData.loadFilters & LoadDataFilterOptions.SheetData) != 0)
				{
					ReadWorksheets();
				}
				// Names and digital signature data are processed after the sheets, whatever the
				// filters are.
				ParseName();
				ReadDigitally();
				if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0)
				{
					ReadPivotCaches();
					BindPivottableAndCache();
				}
				// Revision parts are only recorded here; the static ReadRevisions parses them
				// later.
				if ((_impData.loadFilters & LoadDataFilterOptions.Revision) != 0)
				{
					KeepRevision();
				}
			}
			catch (ZipException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				WarningInfo warnInfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(warnInfo);
				_impData._isCorruptedFile = true;
			}
			catch (CellsException ex)
			{
				Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
				_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
				_impData._isCorruptedFile = true;
			}
			// Runs even when an earlier phase failed, so the kept entries and the pivot
			// post-processing still happen.
			DoAfterReading();
			_workbook.AccessCache.ClearCacheByWorkbook(AccessCacheOptions.All, keepSharedStyleId: true);
		}

		/// <summary>
		/// Stores the revision part names with the font and XF maps in the workbook's keep data for
		/// ReadRevisions; nothing is stored when the header part name is null.
		/// </summary>
		private void KeepRevision()
		{
			string headerPartName = _impData.RevisionHeaderPartName;
			string userPartName = _impData.RevisionUserPartName;
			if (headerPartName == null)
			{
				return;
			}
			DataKeepRevision dataKeepRevision = new DataKeepRevision();
			dataKeepRevision.RevisionHeaderPartName = headerPartName;
			dataKeepRevision.RevisionUserPartName = userPartName;
			dataKeepRevision.RevisionLogs = _impData.RevisionLogs;
			dataKeepRevision.m_FontMap = _impData.FontMap;
			dataKeepRevision.XfIdMap = _impData.XfIdMap;
			_workbook.OpenXMLKeepData.Revision = dataKeepRevision;
			// IsXml decides whether ReadRevisions uses the XML or the binary reader.
			dataKeepRevision.IsXml = _impData._IsXml;
		}

		/// <summary>
		/// Does nothing unless ReadPackageRels found a label part; the part is marked processed
		/// before it is parsed.
		/// </summary>
		private void ReadLabelInfo()
		{
			XmlTextReader xmlReader;
			if (LabelInfoPath != null)
			{
				_impData.ProcessedEntries[LabelInfoPath] = "";
				xmlReader = PalXmlStreamUtil.CreateXmlReader(_zFile, LabelInfoPath);
				SensitivityLabelReader sensitivityLabelReader = new SensitivityLabelReader(_workbook.Worksheets);
				sensitivityLabelReader.Read(xmlReader);
			}
		}

		/// <summary>
		/// Threaded comment authors are read here as well, when their part is known. The
		/// web-extension map is stored on _impData even when empty and is filled by each extension
		/// read; task panes are read last because they get the filled map.
		/// </summary>
		private void ReadWebExtensions()
		{
			if (_impData.ThreadedCommentAuthors != null)
			{
				ReadThreadCommentAuthors();
			}
			Hashtable webExtensionMap = new Hashtable();
			_impData.WebExtensionMap = webExtensionMap;
			if (_impData.WebExtensions != null)
			{
				string[] webExtensions = _impData.WebExtensions;
				foreach (string webExtension in webExtensions)
				{
					ImpWebExtension impWebExtension = new ImpWebExtension(_impData, _workbook.Worksheets);
					impWebExtension.Read(_zFile, webExtension, webExtensionMap);
				}
			}
			if (_impData.WebExtensionTaskPanes != null)
			{
				ImpWebExtensionTaskPane impWebExtensionTaskPane = new ImpWebExtensionTaskPane(_impData, _workbook.Worksheets, webExtensionMap);
				impWebExtensionTaskPane.Read(_zFile, _impData.WebExtensionTaskPanes);
			}
		}

		/// <summary>
		/// Loads the ribbon XML named by the package relationships into Workbook.RibbonXml. Returns
		/// early when no target was recorded or no reader could be made.
		/// </summary>
		private void ReadCustomUI()
		{
			string customUITarget = _workbook.OpenXMLKeepData.CustomUITarget;
			if (string.IsNullOrEmpty(customUITarget))
			{
				return;
			}
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, customUITarget);
			if (xmlTextReader == null)
			{
				return;
			}
			try
			{
				// MoveToContent skips the declaration and whitespace; a NodeType of None means no
				// content, so RibbonXml is left unchanged.
				xmlTextReader.MoveToContent();
				if (xmlTextReader.NodeType != XmlNodeType.None)
				{
					_workbook.RibbonXml = xmlTextReader.ReadOuterXml();
				}
				xmlTextReader.Close();
			}
			catch (Exception)
			{
				xmlTextReader.Close();
				Aspose.Cells.Zip.ZipEntry entry = _zFile.GetEntry(customUITarget);
				using (Stream stream = _zFile.GetInputStream(entry))
				{
					StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
					_workbook.RibbonXml = streamReader.ReadToEnd();
				}
			}
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		private void ReadXmlMap()
		{
			// The XML map part is looked up at this fixed path, not through a relationship, and is
			// skipped when no reader can be made.
			string entryPath = "xl/xmlMaps.xml";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader != null)
			{
				ImpXmlMaps impXmlMaps = new ImpXmlMaps(_impData, false);
				impXmlMaps.Read(xmlTextReader);
				xmlTextReader.Close();
			}
		}

		/// <summary>
		/// Finds the first feature property bag relationship in BookRelsMap, reads that part's own
		/// relationships and then the part. The lookup is skipped when the workbook has fewer than
		/// four relationships; with three, for example, it returns at once.
		/// </summary>
		private void ReadFeaturePropertyBags()
		{
			if (_impData.BookRelsMap == null || _impData.BookRelsMap.Count < 4)
			{
				return;
			}
			IEnumerator enumerator = _impData.BookRelsMap.Values.GetEnumerator();
			string path = null;
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if (dataRelationship.Type == "http://schemas.microsoft.com/office/2022/11/relationships/FeaturePropertyBag")
				{
					path = dataRelationship.Target;
					break;
				}
			}
			if (path == null)
			{
				return;
			}
			// With remove set, index 0 is used as the part entry and index 1 as its relationships
			// entry.
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, path, remove: true);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[1]);
			Hashtable relations = null;
			if (xmlTextReader != null)
			{
				relations = ImpRelationships.Read(xmlTextReader, _impData, _impData.Workbook, _zFile, baseBookPath, xlEntryName[1]);
			}
			// The relationship map read above, which may be null, is handed to the bag importer.
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader != null)
			{
				ImpFeaturePropertyBags impFeaturePropertyBags = new ImpFeaturePropertyBags(_impData, relations);
				impFeaturePropertyBags.Read(xmlTextReader);
				return;
			}
			// When the bag part cannot be opened, a collection is created if none exists and
			// GetCheckBox is called on it.
			if (_impData.Workbook.Worksheets._FeaturePropertyBags == null)
			{
				_impData.Workbook.Worksheets._FeaturePropertyBags = new FeaturePropertyBags.FeaturePropertyBagCollection();
			}
			_impData.Workbook.Worksheets._FeaturePropertyBags.GetCheckBox();
		}

		/// <summary>
		/// Reads the cell-image part at a fixed path, but only when its relationships entry exists,
		/// because the image reader needs those relationships.
		/// </summary>
		private void ReadWpsCellImages()
		{
			string entryPath = "xl/cellimages.xml";
			// No base path is given, so the fixed path is used as is; index 2 of the result is the
			// base handed to the relationship reader.
			string[] names = OpenXMLUtil.GetXlEntryName(null, entryPath, remove: true);
			string relsEntry = names[1];
			Hashtable relations = new Hashtable();
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relsEntry);
			if (xmlTextReader == null)
			{
				return;
			}
			relations = ImpRelationships.Read(xmlTextReader, _impData, _impData.Workbook, _zFile, names[2], relsEntry);
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, names[0]);
			if (xmlTextReader == null)
			{
				return;
			}
			WpsCellImageReader wpsCellImageReader = new WpsCellImageReader(_impData);
			wpsCellImageReader.Read(xmlTextReader, relations);
			// Marked processed only after a successful read, so ReadKeepEntries can still keep the
			// part otherwise.
			_impData.ProcessedEntries[names[0]] = "";
		}

		/// <summary>
		/// Reads the rich style sheet into the workbook's rich data when a richStyles target
		/// exists; a missing part is skipped silently.
		/// </summary>
		private void ReadRichStyle(string richStyles)
		{
			if (richStyles == null)
			{
				return;
			}
			RichDataSetting richData = _impData.Workbook.Worksheets.RichData;
			ImpRichData impRichData = new ImpRichData(_impData, richData);
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, richStyles);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader != null)
			{
				ImpRichStyleSheet impRichStyleSheet = new ImpRichStyleSheet(_impData, richData);
				impRichStyleSheet.Read(xmlTextReader);
			}
		}

		/// <summary>
		/// Needs both targets. The structure part is read first into a new _SpbStructures list, and
		/// the bag part only after it; if the structure part is missing, neither is read or marked.
		/// </summary>
		private void ReadSupportingPropertyBags(string spb, string spbStructure)
		{
			if (spb == null || spbStructure == null)
			{
				return;
			}
			RichDataSetting richData = _impData.Workbook.Worksheets.RichData;
			ImpRichData impRichData = new ImpRichData(_impData, richData);
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, spbStructure);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader == null)
			{
				return;
			}
			richData._SpbStructures = new List<RichValueStructure>();
			impRichData.ReadRdrichvaluestructures(xmlTextReader, richData._SpbStructures);
			_impData.ProcessedEntries[xlEntryName[0]] = "";
			xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, spb);
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader != null)
			{
				impRichData.ReadSupportingPropertyBags(xmlTextReader);
				_impData.ProcessedEntries[xlEntryName[0]] = "";
			}
		}

		/// <summary>
		/// Collects the rich-data part targets from BookRelsMap by relationship type; when a type
		/// appears twice, the last one met wins. Skipped when the workbook has fewer than four
		/// relationships.
		/// </summary>
		private void ReadRichData()
		{
			if (_impData.BookRelsMap == null || _impData.BookRelsMap.Count < 4)
			{
				return;
			}
			IEnumerator enumerator = _impData.BookRelsMap.Values.GetEnumerator();
			string arrayTarget = null;
			string structureTarget = null;
			string valueTarget = null;
			string valueRelTarget = null;
			string typesTarget = null;
			string webImageTarget = null;
			string spbTarget = null;
			string spbStructureTarget = null;
			string richStylesTarget = null;
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				switch (dataRelationship.Type)
				{
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueStructure":
					structureTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValue":
					valueTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2022/10/relationships/richValueRel":
					valueRelTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueTypes":
					typesTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2020/07/relationships/rdRichValueWebImage":
					webImageTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdArray":
					arrayTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBagStructure":
					spbStructureTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBag":
					spbTarget = dataRelationship.Target;
					break;
				case "http://schemas.microsoft.com/office/2017/06/relationships/richStyles":
					richStylesTarget = dataRelationship.Target;
					break;
				}
			}
			// Rich styles and supporting property bags are read even when the core value parts
			// below are absent.
			ReadRichStyle(richStylesTarget);
			ReadSupportingPropertyBags(spbTarget, spbStructureTarget);
			// Types, structures and values are required. They are read in that order and reading
			// stops at the first part that cannot be opened, leaving the later ones unread and
			// unmarked.
			if (structureTarget == null || valueTarget == null || typesTarget == null)
			{
				return;
			}
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, typesTarget);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader == null)
			{
				return;
			}
			RichDataSetting richData = _impData.Workbook.Worksheets.RichData;
			ImpRichData impRichData = new ImpRichData(_impData, richData);
			impRichData.ReadRdRichValueTypes(xmlTextReader);
			_impData.ProcessedEntries[xlEntryName[0]] = "";
			xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, structureTarget);
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader == null)
			{
				return;
			}
			impRichData.ReadRdrichvaluestructures(xmlTextReader, richData.Structures);
			_impData.ProcessedEntries[xlEntryName[0]] = "";
			xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, valueTarget);
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, xlEntryName[0]);
			if (xmlTextReader == null)
			{
				return;
			}
			impRichData.ReadRdrichvalues(xmlTextReader);
			_impData.ProcessedEntries[xlEntryName[0]] = "";
			// Optional extras: value relationships are read with mode 0 and web images with mode
			// 1; array data is read last.
			if (valueRelTarget != null)
			{
				impRichData.ReadValueRels(_zFile, baseBookPath, valueRelTarget, 0);
			}
			if (webImageTarget != null)
			{
				impRichData.ReadValueRels(_zFile, baseBookPath, webImageTarget, 1);
			}
			if (arrayTarget != null)
			{
				impRichData.ReadArrayData(_zFile, baseBookPath, arrayTarget, 1);
			}
		}

		/// <summary>
		/// Returns the raw bytes of a workbook-relative part and marks it processed, so
		/// ReadKeepEntries will not keep it again.
		/// </summary>
		private byte[] ReadBookKeep(string rel)
		{
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, rel);
			_impData.ProcessedEntries[xlEntryName[0]] = "";
			return ZipHelper.ReadEntryToArray(_zFile, xlEntryName[0], false);
		}

		/// <summary>
		/// First pass: for each sheet info, read its relationships, set its type from the workbook
		/// relationship and pre-read tables, pivots and comments of ordinary worksheets. Second
		/// pass: read each sheet's data. Both passes stop when an interrupt is requested.
		/// </summary>
		private void ReadWorksheets()
		{
			// XML sources get a shared string importer here if no earlier step created one.
			if (_impSST == null && _impData._IsXml)
			{
				_impSST = new ImpSharedStrings(_impData);
			}
			Hashtable bookRelsMap = _impData.BookRelsMap;
			IEnumerator enumerator = _impData.SheetInfos.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataImpWorksheet dataImpWorksheet = (DataImpWorksheet)enumerator.Current;
				if (_workbook.m_InterruptMonitor.CheckInterrupt())
				{
					return;
				}
				ReadSheetRels(dataImpWorksheet);
				if (dataImpWorksheet.RId != null && bookRelsMap != null)
				{
					DataRelationship dataRelationship = (DataRelationship)bookRelsMap[dataImpWorksheet.RId];
					if (dataRelationship != null)
					{
						switch (dataRelationship.Type)
						{
						case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet":
						case "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet":
							dataImpWorksheet.Worksheet.Type = SheetType.Chart;
							break;
						case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet":
						case "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet":
							dataImpWorksheet.Worksheet.Type = SheetType.Worksheet;
							break;
						case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/dialogsheet":
						case "http://purl.oclc.org/ooxml/officeDocument/relationships/dialogsheet":
							dataImpWorksheet.Worksheet.Type = SheetType.Dialog;
							break;
						case "http://schemas.microsoft.com/office/2006/relationships/xlMacrosheet":
							dataImpWorksheet.Worksheet.Type = SheetType.BIFF4Macro;
							break;
						case "http://schemas.microsoft.com/office/2006/relationships/xlIntlMacrosheet":
							dataImpWorksheet.Worksheet.Type = SheetType.InternationalMacro;
							break;
						// Unknown relationship types fall back to the target path; for example, a
						// target containing "worksheets/" makes a Worksheet. A target matching
						// neither folder leaves the type as it was.
						default:
							if (dataRelationship.Target.IndexOf("worksheets/") != -1)
							{
								dataImpWorksheet.Worksheet.Type = SheetType.Worksheet;
							}
							else if (dataRelationship.Target.IndexOf("chartsheets/") != -1)
							{
								dataImpWorksheet.Worksheet.Type = SheetType.Chart;
							}
							break;
						}
					}
				}
				// Only ordinary worksheets are pre-read, so chart, dialog and macro sheets never
				// get tables, pivots or comments from here.
				if (dataImpWorksheet.Worksheet.Type == SheetType.Worksheet)
				{
					PreReadWorksheet(dataImpWorksheet);
				}
			}
			if (_impData._loadOptions != null)
			{
				// An explicit loading order reads only the listed sheets, in list order. For
				// example, {2, 0, 5} with three sheets reads sheet 2, then sheet 0, and skips 5.
				// This path has no per-sheet exception handling and ends the method.
				int[] sheetsInLoadingOrder = _impData._loadOptions.LoadFilter.SheetsInLoadingOrder;
				if (sheetsInLoadingOrder != null)
				{
					int count = _impData.SheetInfos.Count;
					int[] sheetIndexes = sheetsInLoadingOrder;
					foreach (int sheetIndex in sheetIndexes)
					{
						if (sheetIndex < count)
						{
							ReadWorkSheet((DataImpWorksheet)_impData.SheetInfos[sheetIndex]);
						}
					}
					return;
				}
			}
			enumerator = _impData.SheetInfos.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// In default order each sheet gets its own catch, so one failing sheet produces a
				// warning and the rest still load; only IO errors mark the file corrupted.
				try
				{
					ReadWorkSheet((DataImpWorksheet)enumerator.Current);
					if (_workbook.m_InterruptMonitor.CheckInterrupt())
					{
						break;
					}
				}
				catch (CellsException ex)
				{
					_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
					if (ex.Code == ExceptionType.IO)
					{
						_impData._isCorruptedFile = true;
					}
				}
			}
		}

		/// <summary>
		/// Reads one sheet: its data, then its slicers and timelines, drawings and VML, then
		/// header/footer images, background, printer settings, custom properties and pivot
		/// conditional formats. Nothing happens if an interrupt is already pending.
		/// </summary>
		private void ReadWorkSheet(DataImpWorksheet sheetInfo)
		{
			if (!_workbook.m_InterruptMonitor.CheckInterrupt())
			{
				if (sheetInfo.Worksheet.Type == SheetType.Chart)
				{
					ReadChartSheetData(sheetInfo);
				}
				else
				{
					ReadWorksheetData(sheetInfo);
					// Rows are auto-fitted right after the data is read, before any drawing is
					// placed.
					if (_impData._loadOptions.AutoFitterOptions != null)
					{
						sheetInfo.Worksheet.AutoFitRows(_impData._loadOptions.AutoFitterOptions);
					}
				}
				if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0 && (_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
				{
					ReadPivotSlicers(sheetInfo);
				}
				if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0 && (_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
				{
					ReadPivotTimelines(sheetInfo);
				}
				if (_workbook.m_InterruptMonitor.CheckInterrupt())
				{
					return;
				}
				// Drawings and VML are read with pixel-based column-width and row-height accessors
				// installed on the sheet's cells, and the normal accessors are restored after
				// reading or on interrupt.
				if ((_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
				{
					IColumnWidthAccessor iColumnWidthAccessor = null;
					IRowHeightAccessor iRowHeightAccessor = null;
					string vmlDrawingEntry = sheetInfo.GetRelTarget(sheetInfo.LegacyDrawingRid);
					if (vmlDrawingEntry != null)
					{
						vmlDrawingEntry = OpenXMLUtil.GetXlEntryName(vmlDrawingEntry);
					}
					if (vmlDrawingEntry != null)
					{
						ImpVmlDrawing impVmlDrawing = new ImpVmlDrawing(_zFile, vmlDrawingEntry);
						// The pre-read returns the lowest shape id in the VML part. The count
						// passed to AddEmptyFIDCL is that id minus the current FIDCL count, minus
						// one more when the sheet has no shapes yet; for example, 3073 with 2
						// entries and no shapes gives 3070.
						int minShapeId = impVmlDrawing.PrepreRead();
						bool hasShapes = sheetInfo.Worksheet.HasShapes;
						_workbook.Worksheets.DggContainer.Dgg.AddEmptyFIDCL(0, minShapeId - _workbook.Worksheets.DggContainer.Dgg.FIDCLs.Count - (hasShapes ? 0 : 1));
						_impData.ProcessedEntries[vmlDrawingEntry] = "";
					}
					// DrawingML is read before VML; a chart sheet whose first chart still has no
					// chart groups after reading is initialised with InitChart.
					string relTarget = sheetInfo.GetRelTarget(sheetInfo.DrawingRid);
					if (relTarget != null)
					{
						Cells cells = sheetInfo.Worksheet.Cells;
						iColumnWidthAccessor = new Aspose.Cells.CellsSs.ColumnWidthAccessorImmutablePixelBased(cells, 16383);
						cells.ColumnWidthAccessor = iColumnWidthAccessor;
						cells.Rows.BuildRowHeightCache(RowHeightModelUnitType.Pixel);
						iRowHeightAccessor = cells.Rows.RowHeightAccessor;
						ReadDrawings(sheetInfo, null, isInGroup: false);
						if (sheetInfo.Worksheet.Type == SheetType.Chart && sheetInfo.Worksheet.m_Charts[0].chartGroups.Count == 0)
						{
							sheetInfo.Worksheet.m_Charts[0].InitChart();
						}
					}
					// On interrupt the temporary accessors are restored before returning, but only
					// if they were installed.
					if (_workbook.m_InterruptMonitor.CheckInterrupt())
					{
						if (iColumnWidthAccessor != null)
						{
							sheetInfo.Worksheet.Cells.RecoverColumnWidthAccessor();
							sheetInfo.Worksheet.Cells.Rows.RecoverRowHeightAccessor();
						}
						return;
					}
					// If there was no DrawingML part, the accessors are installed here before the
					// VML shapes are read.
					if (vmlDrawingEntry != null)
					{
						if (iColumnWidthAccessor == null)
						{
							Cells cells2 = sheetInfo.Worksheet.Cells;
							iColumnWidthAccessor = new Aspose.Cells.CellsSs.ColumnWidthAccessorImmutablePixelBased(cells2, 16383);
							cells2.ColumnWidthAccessor = iColumnWidthAccessor;
							cells2.Rows.BuildRowHeightCache(RowHeightModelUnitType.Pixel);
							iRowHeightAccessor = cells2.Rows.RowHeightAccessor;
						}
						ReadVmlDrawing(sheetInfo, vmlDrawingEntry);
					}
					if (iColumnWidthAccessor != null)
					{
						Cells cells3 = sheetInfo.Worksheet.Cells;
						cells3.RecoverColumnWidthAccessor();
						cells3.Rows.RecoverRowHeightAccessor();
					}
				}
				// Pictures placed in cells during reading are attached to the worksheet only when
				// there is at least one.
				if (sheetInfo._picInCells.Count > 0)
				{
					sheetInfo.Worksheet._PicInCells = sheetInfo._picInCells;
				}
				ReadHFLegacyDrawing(sheetInfo);
				ReadBgPicture(sheetInfo);
				ReadprinterSettings(sheetInfo);
				if (sheetInfo.CustProperties != null)
				{
					ReadSheetCustProperties(sheetInfo);
				}
				// Pivot conditional formats can only be linked once both the pivot tables and the
				// sheet's conditional formats exist.
				if (sheetInfo.Worksheet.HasPivotTable && sheetInfo.Worksheet.HasConditionalFormattings)
				{
					InitPivotConditionalFormatting(sheetInfo);
				}
			}
		}

		/// <summary>
		/// Links each pivot conditional format to the sheet conditional formatting found by its
		/// temporary priority; pivot tables without conditional formats are skipped.
		/// </summary>
		private void InitPivotConditionalFormatting(DataImpWorksheet sheetInfo)
		{
			foreach (PivotTable pivotTable in sheetInfo.Worksheet.m_PivotTables)
			{
				if (pivotTable.conditionalFormats == null || pivotTable.conditionalFormats.Count == 0)
				{
					continue;
				}
				foreach (PivotConditionalFormat pivotConditionalFormat in pivotTable.ConditionalFormats)
				{
					pivotConditionalFormat._fcs = sheetInfo.Worksheet.m_ConditionalFormattings.GetPivotConditionalFormatting0(pivotConditionalFormat.m_tempPriority);
				}
			}
		}

		/// <summary>
		/// Each custom property maps a name to a relationship id; the target part's bytes are
		/// decoded as UTF-16 and added under that name. Ids with no target are skipped.
		/// </summary>
		private void ReadSheetCustProperties(DataImpWorksheet sheetInfo)
		{
			IDictionaryEnumerator enumerator = sheetInfo.CustProperties.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string key = (string)enumerator.Key;
				string rid = (string)enumerator.Value;
				string relTarget = sheetInfo.GetRelTarget(rid);
				if (relTarget != null)
				{
					byte[] data = ZipHelper.ReadEntryToArray(_zFile, relTarget, true);
					string value = System.Text.Encoding.Unicode.GetString(data);
					sheetInfo.Worksheet.InitCustomProperties().Add(key, value);
				}
			}
		}

		/// <summary>
		/// Dispatches a worksheet's relationships to the table, pivot and comment readers according
		/// to the load filters. Other relationship types are ignored here.
		/// </summary>
		private void PreReadWorksheet(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.RelationsMap == null || sheetInfo.RelationsMap.Count == 0)
			{
				return;
			}
			ArrayList arrayList = new ArrayList();
			IEnumerator enumerator = sheetInfo.RelationsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				arrayList.Add(enumerator.Current);
			}
			// Hashtable order is unspecified, so the relationships are sorted with relInfoComparer
			// to make the read order stable.
			arrayList.Sort(ImpRelationships.relInfoComparer);
			foreach (DataRelationship item in arrayList)
			{
				switch (item.Type)
				{
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableSingleCells":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/tableSingleCells":
					if ((_impData.loadFilters & LoadDataFilterOptions.Table) != 0)
					{
						ReadTableSingleCells(sheetInfo, item);
					}
					break;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/queryTable":
					if ((_impData.loadFilters & LoadDataFilterOptions.Table) != 0)
					{
						ReadQueryTable(sheetInfo, item, sheetInfo.Worksheet);
					}
					break;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/table":
					if ((_impData.loadFilters & LoadDataFilterOptions.Table) != 0)
					{
						ReadTable(sheetInfo, item);
					}
					break;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotTable":
					if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0)
					{
						ReadPivotTable(sheetInfo, item);
					}
					break;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/comments":
					if ((_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
					{
						ReadComment(sheetInfo, item);
					}
					break;
				case "http://schemas.microsoft.com/office/2017/10/relationships/threadedComment":
					if ((_impData.loadFilters & LoadDataFilterOptions.Drawing) != 0)
					{
						ReadThreadComments(sheetInfo, item);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Reads the workbook-level threaded comment author list into the worksheets collection.
		/// </summary>
		internal void ReadThreadCommentAuthors()
		{
			string entryPath = OpenXMLUtil.GetXlEntryName(_impData.ThreadedCommentAuthors);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader != null)
			{
				ImpThreadedCommentAuthors impThreadedCommentAuthors = new ImpThreadedCommentAuthors(_workbook.Worksheets);
				impThreadedCommentAuthors.Read(xmlTextReader);
			}
		}

		/// <summary>
		/// Resolves the threaded-comment target against the sheet's folder, which ReadSheetRels
		/// stores in Entries[2], and reads it into that worksheet.
		/// </summary>
		internal void ReadThreadComments(DataImpWorksheet sheetInfo, DataRelationship relInfo)
		{
			string[] entryNames = OpenXMLUtil.GetXlEntryName(sheetInfo.Entries[2], relInfo.Target);
			string entryPath = entryNames[0];
			if (!string.IsNullOrEmpty(entryPath))
			{
				XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
				if (xmlTextReader != null)
				{
					ImpThreadedComments impThreadedComments = new ImpThreadedComments(sheetInfo.Worksheet);
					impThreadedComments.Read(xmlTextReader);
					xmlTextReader.Close();
				}
			}
		}

		/// <summary>
		/// Parses revisions recorded by KeepRevision from the original archive with the XML or
		/// binary reader, then clears the record. Needs both the Revision record and the origin
		/// file to be set.
		/// </summary>
		internal static void ReadRevisions(Workbook _workbook)
		{
			DataKeepRevision revision = _workbook.OpenXMLKeepData.Revision;
			Aspose.Cells.Zip.ZipFile zFile = _workbook.OpenXMLKeepData.OriginFile.zFile;
			if (revision.IsXml)
			{
				XlsxReader.ReadRevisions(_workbook, zFile, revision);
			}
			else
			{
				Aspose.Cells.OpenXLSB.XlsbReader.ReadRevisions(_workbook, zFile, revision);
			}
			_workbook.OpenXMLKeepData.Revision = null;
		}

		/// <summary>
		/// The core properties reader is created with ensureStream set to false; each of the three
		/// property readers marks its part processed only when the part opens.
		/// </summary>
		private void ReadPropsCore()
		{
			string entryPath = "docProps/core.xml";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath, ensureStream: false);
			if (xmlTextReader != null)
			{
				_impData.ProcessedEntries[entryPath] = "";
				ImpDocPropsCore impDocPropsCore = new ImpDocPropsCore(_impData);
				impDocPropsCore.Read(xmlTextReader);
				xmlTextReader.Close();
			}
		}

		private void ReadPropsApp()
		{
			string entryPath = "docProps/app.xml";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader != null)
			{
				ImpDocPropsApp impDocPropsApp = new ImpDocPropsApp(_impData);
				_impData.ProcessedEntries[entryPath] = "";
				impDocPropsApp.Read(xmlTextReader);
				xmlTextReader.Close();
			}
		}

		private void ReadPropsCustom()
		{
			string entryPath = "docProps/custom.xml";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader != null)
			{
				_impData.ProcessedEntries[entryPath] = "";
				ImpDocPropsCustom impDocPropsCustom = new ImpDocPropsCustom(_impData);
				impDocPropsCustom.Read(xmlTextReader);
				xmlTextReader.Close();
			}
		}

		/// <summary>
		/// Static so it can be called with any archive and import state. The theme relationship is
		/// removed from BookRelsMap; without one, HasTheme is set to false and nothing else is
		/// read.
		/// </summary>
		internal static void ReadTheme(Aspose.Cells.Zip.ZipFile zFile, DataImpWhole impData)
		{
			try
			{
				DataRelationship relationInfo = ImpRelationships.GetRelationInfo(impData.BookRelsMap, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", remove: true);
				if (relationInfo == null)
				{
					impData.Workbook.OpenXMLKeepData.HasTheme = false;
					return;
				}
				// Only the file name of the target is kept, so the theme is always looked up under
				// xl/theme whatever folder the relationship names.
				string themeEntry = "xl/theme/" + PalPathUtil.GetFileName(relationInfo.Target);
				impData.ProcessedEntries[themeEntry] = "";
				impData.Workbook.OpenXMLKeepData.ThemeFn = themeEntry;
				byte[] themeData = ZipHelper.ReadEntryToArray(zFile, themeEntry, false);
				if (themeData != null)
				{
					ImpTheme impTheme = new ImpTheme(impData.Workbook.ThemeData);
					// HasTheme becomes true only when the theme data is parsed successfully.
					if (impTheme.Read(themeData, addDefaColsAndFonts: true))
					{
						impData.Workbook.OpenXMLKeepData.HasTheme = true;
					}
				}
				// Images referenced by the theme's relationships are loaded into the
				// relationship's Data and marked processed; other relationship types are kept
				// without data.
				string entryPath = "xl/theme/_rels/" + PalPathUtil.GetFileName(relationInfo.Target) + ".rels";
				XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(zFile, entryPath);
				if (xmlTextReader != null)
				{
					Hashtable themeRels = impData.Workbook.ThemeData._Rels = ImpRelationships.Read(xmlTextReader, impData, entryPath);
					xmlTextReader.Close();
					if (themeRels != null)
					{
						foreach (DataRelationship value in themeRels.Values)
						{
							switch (value.Type)
							{
							case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image":
							case "http://purl.oclc.org/ooxml/officeDocument/relationships/image":
								value.Data = Aspose.Cells.Zip.ZipHelper.ReadEntryToArray(zFile, value.Target, true);
								impData.ProcessedEntries[value.Target] = "";
								break;
							}
						}
					}
				}
			}
			catch (CellsException ex)
			{
				// A cells error keeps the partly read theme but refills its default colour scheme;
				// any other error replaces the theme with a new default one.
				impData.Workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
				if (impData.Workbook.m_ThemeData != null)
				{
					impData.Workbook.m_ThemeData.FillDefaultColorScheme();
				}
			}
			catch (Exception ex)
			{
				impData.Workbook.Settings.WarningCallback.Warning(new WarningInfo(ExceptionType.IO, ex.Message));
				impData.Workbook.m_ThemeData = new DataTheme(isNew: true);
			}
		}

		/// <summary>
		/// Returns the bytes of the part for the given relationship type, or null when there is
		/// none. The relationship is removed from BookRelsMap and the part is looked up as xl/ plus
		/// its file name.
		/// </summary>
		private byte[] ReadJsaProject(string relType)
		{
			DataRelationship relationInfo = ImpRelationships.GetRelationInfo(_impData.BookRelsMap, relType, remove: true);
			if (relationInfo == null)
			{
				return null;
			}
			string fileName = Path.GetFileName(relationInfo.Target);
			string entryPath = "xl/" + fileName;
			_impData.ProcessedEntries[entryPath] = "";
			byte[] result = ZipHelper.ReadEntryToArray(_zFile, entryPath, false);
			return result;
		}

		/// <summary>
		/// Builds the VBA project only when its part exists in the archive, matched without regard
		/// to case.
		/// </summary>
		private void ReadVbAProject()
		{
			DataRelationship relationInfo = ImpRelationships.GetRelationInfo(_impData.BookRelsMap, "http://schemas.microsoft.com/office/2006/relationships/vbaProject", remove: true);
			if (relationInfo == null)
			{
				return;
			}
			string fileName = Path.GetFileName(relationInfo.Target);
			string entryPath = "xl/" + fileName;
			VbaProject vbaProject = null;
			if (_zFile.FindEntry(entryPath, ignoreCase: true) != -1)
			{
				vbaProject = new Vba.VbaProject(_workbook, null, entryPath);
				_workbook.Worksheets.VBAProject = vbaProject;
			}
			if (vbaProject == null)
			{
				return;
			}
			// The signature and agile signature relationships are removed from the project's rels
			// after their bytes are loaded; any relationships still left are kept on the project.
			string relsEntry = "xl/_rels/" + fileName + ".rels";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relsEntry);
			if (xmlTextReader != null)
			{
				Hashtable rels = ImpRelationships.Read(xmlTextReader, _impData, relsEntry);
				xmlTextReader.Close();
				if (rels != null)
				{
					relationInfo = ImpRelationships.GetRelationInfo(rels, "http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature", remove: true);
					if (relationInfo != null)
					{
						string signatureEntry = "xl/" + Path.GetFileName(relationInfo.Target);
						vbaProject.SignatureData = Aspose.Cells.Zip.ZipHelper.ReadEntryToArray(_zFile, signatureEntry, false);
					}
					relationInfo = ImpRelationships.GetRelationInfo(rels, "http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile", remove: true);
					if (relationInfo != null)
					{
						string agileSignatureEntry = "xl/" + Path.GetFileName(relationInfo.Target);
						vbaProject._SignatureAgile = Aspose.Cells.Zip.ZipHelper.ReadEntryToArray(_zFile, agileSignatureEntry, false);
					}
					if (rels.Count > 0)
					{
						vbaProject.Rels = rels;
					}
				}
			}
			// The project is parsed only when unparsed data is not being kept.
			if (!_impData._loadOptions.m_KeepUnparsedData)
			{
				vbaProject.Load();
			}
		}

		/// <summary>
		/// Collects custom XML relationship targets and strips a leading "../" or "/". For example,
		/// "../customXml/item1.xml" becomes "customXml/item1.xml". Targets are keyed by file name
		/// in a SortedList, so parts are added in key order and a repeated file name keeps the
		/// first target.
		/// </summary>
		private void ReadCustomXml()
		{
			Hashtable bookRelsMap = _impData.BookRelsMap;
			if (bookRelsMap == null)
			{
				return;
			}
			IEnumerator enumerator = bookRelsMap.Values.GetEnumerator();
			SortedList sortedList = new SortedList();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				if (dataRelationship.Type == null)
				{
					continue;
				}
				switch (dataRelationship.Type)
				{
				default:
					continue;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/customXml":
					break;
				}
				string target = dataRelationship.Target;
				if (target.StartsWith("../"))
				{
					target = target.Substring(3);
				}
				else if (target.StartsWith("/"))
				{
					target = target.Substring(1);
				}
				string key = PalPathUtil.GetFileName(target);
				if (!sortedList.ContainsKey(key))
				{
					sortedList.Add(key, target);
				}
			}
			enumerator = sortedList.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string partPath = (string)enumerator.Current;
				byte[] xmlData = ZipHelper.ReadEntryToArray(_zFile, partPath, false);
				byte[] propsData = null;
				string fileName = PalPathUtil.GetFileName(partPath);
				// The props part is found through the item's own rels, for example
				// "customXml/_rels/item1.xml.rels", and its target is resolved against the item's
				// folder.
				string folder = partPath.Substring(0, partPath.Length - fileName.Length);
				string entryPath = folder + "_rels/" + fileName + ".rels";
				XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
				if (xmlTextReader != null)
				{
					ArrayList arrayList = ImpRelationships.ReadToList(xmlTextReader, _impData, entryPath);
					foreach (DataRelationship item in arrayList)
					{
						if (item.Type.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps") || item.Type.Equals("http://purl.oclc.org/ooxml/officeDocument/relationships/customXmlProps"))
						{
							propsData = Aspose.Cells.Zip.ZipHelper.ReadEntryToArray(_zFile, folder + item.Target, false);
							break;
						}
					}
					xmlTextReader.Close();
				}
				// A part is added when either its data or its props could be read.
				if (xmlData != null || propsData != null)
				{
					_workbook.CustomXmlParts.Add(xmlData, propsData);
				}
			}
		}

		/// <summary>
		/// A missing content-types part is silently skipped. The calc chain is marked processed up
		/// front, so it is never kept as an unknown entry.
		/// </summary>
		private void ReadContentTypes()
		{
			string entryPath = "[Content_Types].xml";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader == null)
			{
				return;
			}
			_impData.ProcessedEntries[entryPath] = "";
			_impData.ProcessedEntries["xl/calcChain.xml"] = "";
			ImpContentTypes impContentTypes = new ImpContentTypes(_impData);
			if (!impContentTypes.Read(xmlTextReader))
			{
				xmlTextReader.Close();
				// When the content types are rejected, the error is IO if the file is already
				// flagged corrupted and a format error otherwise; Read turns either into a
				// warning.
				if (_impData._isCorruptedFile)
				{
					throw new CellsException(ExceptionType.IO, "This file is corrupted.");
				}
				throw new CellsException(ExceptionType.FileFormat, "This file's format is not supported or you don't specify a correct format.");
			}
			xmlTextReader.Close();
		}

		/// <summary>
		/// Reads the package relationships for custom UI, kept package relations, the main part
		/// name and the label part, then sets baseBookPath from FnWorkbook whether or not the rels
		/// part exists.
		/// </summary>
		private void ReadPackageRels()
		{
			string entryPath = "_rels/.rels";
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader == null)
			{
				baseBookPath = PalPathUtil.GetDirectoryName(_impData.FnWorkbook).Replace("\\", "/");
				return;
			}
			Hashtable rels = ImpRelationships.Read(xmlTextReader, _impData, entryPath);
			xmlTextReader.Close();
			if (rels != null)
			{
				foreach (DataRelationship value in rels.Values)
				{
					switch (value.Type)
					{
					case "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility":
					case "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility":
						_workbook.OpenXMLKeepData.CustomUIRelType = value.Type;
						_workbook.OpenXMLKeepData.CustomUITarget = value.Target;
						break;
					case "http://schemas.microsoft.com/office/2006/relationships/ui/userCustomization":
					case "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/origin":
						_workbook.OpenXMLKeepData.PackageRelList.Add(value);
						break;
					case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument":
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument":
						// An empty officeDocument target leaves the FnWorkbook already held in
						// _impData.
						if (!string.IsNullOrEmpty(value.Target))
						{
							_impData.FnWorkbook = value.Target;
						}
						break;
					case "http://schemas.microsoft.com/office/2020/02/relationships/classificationlabels":
						LabelInfoPath = value.Target;
						break;
					}
				}
			}
			baseBookPath = PalPathUtil.GetDirectoryName(_impData.FnWorkbook).Replace("\\", "/");
		}

		/// <summary>
		/// Loads the main part's relationships into BookRelsMap. If that rels part is missing, the
		/// file is flagged corrupted and the first entry found in the same folder is tried instead;
		/// if that fails too, BookRelsMap is left unset.
		/// </summary>
		private void ReadWorkBookRels()
		{
			string fnWorkbook = _impData.FnWorkbook;
			string relEntryName = OpenXMLUtil.GetRelEntryName(fnWorkbook);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relEntryName);
			if (xmlTextReader == null)
			{
				_impData._isCorruptedFile = true;
				WarningInfo warnInfo = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(warnInfo);
				// For example, "xl/_rels/workbook.xml.rels" gives the folder "xl/_rels" for the
				// fallback lookup.
				int lastSlash = relEntryName.LastIndexOf('/');
				List<ZipEntry> subEntries = ZipHelper.GetSubEntries(_zFile, relEntryName.Substring(0, lastSlash));
				if (subEntries.Count > 0)
				{
					xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile.GetInputStream(subEntries[0]));
				}
				if (xmlTextReader == null)
				{
					return;
				}
			}
			_impData.ProcessedEntries[relEntryName] = "";
			Hashtable bookRelsMap = ImpRelationships.Read(xmlTextReader, _impData, relEntryName);
			_impData.BookRelsMap = bookRelsMap;
			xmlTextReader.Close();
		}

		/// <summary>
		/// Attaches each pivot table to its cache by cache id, then maps the cache fields to the
		/// base fields by position. Tables whose cache or cache fields are missing are skipped.
		/// </summary>
		private void BindPivottableAndCache()
		{
			foreach (Worksheet worksheet in _workbook.Worksheets)
			{
				if (!worksheet.HasPivotTable)
				{
					continue;
				}
				for (int i = 0; i < worksheet.m_PivotTables.Count; i++)
				{
					Aspose.Cells.Pivot.PivotTable pivotTable = worksheet.m_PivotTables[i];
					pivotTable._pivotCache = _impData.Workbook.Worksheets.PivotCaches.GetByCacheId(pivotTable._cacheId);
					if (pivotTable._pivotCache == null || pivotTable._pivotCache._PivotCacheFields == null)
					{
						continue;
					}
					for (int j = 0; j < pivotTable._pivotCache._PivotCacheFields.Count; j++)
					{
						pivotTable.BaseFields[j]._PivotCacheField = (PivotCacheField)pivotTable._pivotCache._PivotCacheFields[j];
					}
					CheckFormulaForCalculateItem(pivotTable);
				}
			}
		}

		/// <summary>
		/// Parses the formulas of calculated items. The shared formula parser is reset first, or
		/// created lazily on first use, and set up for pivot items.
		/// </summary>
		private void CheckFormulaForCalculateItem(Aspose.Cells.Pivot.PivotTable pivotTable)
		{
			if (_impData.formulaParser != null)
			{
				_impData.formulaParser.ClearSheet();
				_impData.formulaParser.ResetForPivotItem();
			}
			for (int i = 0; i < pivotTable.BaseFields.Count; i++)
			{
				PivotField pivotField = pivotTable.BaseFields[i];
				if (!pivotField.HasCalclatedItem || pivotTable._pivotCache.PivotFormulas == null)
				{
					continue;
				}
				PivotCalculateItemCollection pivotFormulas = pivotTable._pivotCache.PivotFormulas;
				for (int j = 0; j < pivotFormulas.Count; j++)
				{
					PivotCalculatedItem pivotCalculatedItem = pivotFormulas[j];
					PivotAreaFilter pivotAreaFilter = pivotCalculatedItem.SxRule._filters[0];
					// A calculated item belongs to this field only when its first filter's base
					// field index equals the field's index in the source fields.
					if (pivotAreaFilter.BaseFieldIndex != pivotField._IndexInSourceFields)
					{
						continue;
					}
					// The filter's Option1 is set to 2 for column fields, 4 for page fields and 8
					// for data fields; other field types keep their value.
					switch (pivotField._fieldType)
					{
					case PivotFieldType.Column:
						pivotAreaFilter.Option1 = 2;
						break;
					case PivotFieldType.Page:
						pivotAreaFilter.Option1 = 4;
						break;
					case PivotFieldType.Data:
						pivotAreaFilter.Option1 = 8;
						break;
					}
					string formula = pivotCalculatedItem._Formula;
					if (!string.IsNullOrEmpty(formula))
					{
						if (_impData.formulaParser == null)
						{
							_impData.InitFormulaParser();
							_impData.formulaParser.ResetForPivotItem();
						}
						// The owner is set before parsing so the parser works in the context of
						// the item whose formula it parses.
						_impData.formulaParser.Owner = pivotCalculatedItem;
						pivotCalculatedItem.BinaryFormula = _impData.formulaParser.Parse(formula, true);
					}
				}
			}
		}

		/// <summary>
		/// Scans the archive to keep entries no reader consumed. Every customData entry is kept;
		/// media entries are collected and kept after the scan if they are still unprocessed.
		/// </summary>
		private void ReadKeepEntries()
		{
			IEnumerator enumerator = _zFile.GetEnumerator();
			List<string> list = new List<string>();
			while (enumerator.MoveNext())
			{
				ZipEntry zipEntry = (ZipEntry)enumerator.Current;
				if (zipEntry.IsDirectory)
				{
					continue;
				}
				string name = zipEntry.Name;
				string folderName = OpenXMLUtil.GetFolderName(name);
				if (name.EndsWith(".rels"))
				{
					// Rels parts no reader consumed can still refer to media. Each such target
					// clears the processed mark of "xl/media/" plus the file name, so that image
					// is kept.
					if (_impData.ProcessedEntries[name] != null)
					{
						continue;
					}
					XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, name);
					if (xmlTextReader == null)
					{
						continue;
					}
					ArrayList arrayList = ImpRelationships.ReadToList(xmlTextReader, null, name);
					xmlTextReader.Close();
					if (arrayList == null)
					{
						continue;
					}
					foreach (DataRelationship item in arrayList)
					{
						string target = item.Target;
						if (target.IndexOf("/media/") != -1)
						{
							string key = "xl/media/" + Path.GetFileName(target);
							_impData.ProcessedEntries.Remove(key);
						}
					}
				}
				else if (folderName.Equals("customData"))
				{
					AddKeepEntry(name, folderName, _zFile, _workbook, _impData);
				}
				else if (folderName.Equals("media"))
				{
					list.Add(name);
				}
			}
			// Media is checked only after the scan, so a rels file listed after its image can
			// still clear the mark.
			foreach (string item2 in list)
			{
				if (_impData.ProcessedEntries[item2] == null)
				{
					AddKeepEntry(item2, OpenXMLUtil.GetFolderName(item2), _zFile, _workbook, _impData);
				}
			}
		}

		/// <summary>
		/// Post-processing that runs after all phases: keep unconsumed entries, read volatile
		/// dependencies, make sure at least one worksheet exists, process tables, finish pivot data
		/// and record leftover relationships. A cells error only produces a warning.
		/// </summary>
		protected virtual void DoAfterReading()
		{
			try
			{
				ReadKeepEntries();
				ReadVolatileDependencies();
				// An empty workbook gets one new sheet, which becomes active.
				if (_workbook.Worksheets.Count == 0)
				{
					_workbook.Worksheets.Add();
					_workbook.Worksheets.ActiveSheetIndex = 0;
				}
				if ((_impData.loadFilters & LoadDataFilterOptions.Table) != 0)
				{
					ProcessListObject();
				}
				if ((_impData.loadFilters & LoadDataFilterOptions.PivotTable) != 0)
				{
					// Pivot caches are finished when any sheet has pivot tables, slicers or
					// timelines; otherwise they are cleared.
					bool hasPivotData = false;
					foreach (Worksheet worksheet in _workbook.Worksheets)
					{
						if (worksheet.HasPivotTable)
						{
							hasPivotData = true;
							break;
						}
						if (worksheet.HasSlicers || worksheet.HasTimelines)
						{
							hasPivotData = true;
							break;
						}
					}
					if (hasPivotData)
					{
						// An existing parser is reused after a reset for pivot sources; otherwise
						// the one returned by the caches is kept, with ExceptionForInvalid turned
						// off.
						if (_impData.formulaParser != null)
						{
							_impData.formulaParser.ResetForPivotSource();
							_workbook.Worksheets.PivotCaches.DoAfterReading(_impData.formulaParser, Aspose.Cells.CellsSs.CellsProcessType.Loading);
						}
						else
						{
							_impData.formulaParser = _workbook.Worksheets.PivotCaches.DoAfterReading(null, Aspose.Cells.CellsSs.CellsProcessType.Loading);
							if (_impData.formulaParser != null)
							{
								_impData.formulaParser.ExceptionForInvalid = false;
							}
						}
					}
					else
					{
						_workbook.Worksheets.PivotCaches.Clear();
					}
				}
				AddToKeepRelInfoList(_workbook.OpenXMLKeepData.BookData.KeepRelInfoList);
			}
			catch (CellsException ex)
			{
				_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(ex));
			}
		}

		/// <summary>
		/// Records workbook relationships to carry through: custom data props, attached toolbars
		/// and volatile dependencies always; power pivot data only when its part exists; pivot
		/// tables and any cache definitions not yet read, each with a kept entry.
		/// </summary>
		private void AddToKeepRelInfoList(ArrayList list)
		{
			if (_impData.BookRelsMap == null)
			{
				return;
			}
			IEnumerator enumerator = _impData.BookRelsMap.Values.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRelationship dataRelationship = (DataRelationship)enumerator.Current;
				switch (dataRelationship.Type)
				{
				case "http://schemas.microsoft.com/office/2007/relationships/customDataProps":
				case "http://schemas.microsoft.com/office/2006/relationships/attachedToolbars":
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/volatileDependencies":
					list.Add(dataRelationship);
					break;
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/powerPivotData":
				{
					string path = dataRelationship.Target;
					string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, path);
					path = xlEntryName[0];
					if (_zFile.GetEntry(path) != null)
					{
						list.Add(dataRelationship);
					}
					break;
				}
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotTable":
				{
					string pivotTablePath = dataRelationship.Target;
					// Targets relative to xl get the "xl/" prefix; for example,
					// "pivotTables/pivotTable1.xml" becomes "xl/pivotTables/pivotTable1.xml".
					if (pivotTablePath.StartsWith("pivotTables/"))
					{
						pivotTablePath = "xl/" + pivotTablePath;
					}
					list.Add(dataRelationship);
					AddKeepEntry(pivotTablePath, null, _zFile, _workbook, _impData);
					break;
				}
				case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition":
				case "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheDefinition":
				{
					string cachePath = dataRelationship.Target;
					if (!dataRelationship.IsRead)
					{
						if (cachePath.StartsWith("pivotCache/"))
						{
							cachePath = "xl/" + cachePath;
						}
						list.Add(dataRelationship);
						AddKeepEntry(cachePath, null, _zFile, _workbook, _impData);
					}
					break;
				}
				}
			}
		}

		/// <summary>
		/// Adds a kept entry for a part, taking the folder from the path when none is given, and
		/// attaches the part's relationships when its rels entry exists, matched without regard to
		/// case.
		/// </summary>
		private static DataKeepEntry AddKeepEntry(string path, string folder, Aspose.Cells.Zip.ZipFile _zFile, Workbook workbook, DataImpWhole dataImp)
		{
			DataKeepEntry dataKeepEntry = new DataKeepEntry();
			dataKeepEntry.ImpEntryName = path;
			if (folder == null)
			{
				folder = OpenXMLUtil.GetFolderName(path);
			}
			dataKeepEntry.Folder = folder;
			string relEntryName = OpenXMLUtil.GetRelEntryName(path);
			if (_zFile.FindEntry(relEntryName, ignoreCase: true) != -1)
			{
				XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relEntryName);
				dataKeepEntry.RelList = ImpRelationships.ReadToList(xmlTextReader, null, relEntryName);
				xmlTextReader.Close();
			}
			workbook.OpenXMLKeepData.KeepEntryInfoList.Add(dataKeepEntry);
			return dataKeepEntry;
		}

		/// <summary>
		/// Resolves the workbook relationship of the given type against baseBookPath, falling back
		/// to defaultRel when there is none; remove also takes the relationship out of BookRelsMap.
		/// </summary>
		internal string[] GetBookXlEntryName(EntryRelType relType, string defaultRel, bool remove)
		{
			Hashtable bookRelsMap = _impData.BookRelsMap;
			DataRelationship relationInfo = ImpRelationships.GetRelationInfo(bookRelsMap, relType, remove);
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, (relationInfo == null) ? defaultRel : relationInfo.Target);
			return xlEntryName;
		}

		/// <summary>
		/// Loads the sheet's background image bytes and marks the part processed; an empty id or
		/// target leaves the background unset.
		/// </summary>
		private void ReadBgPicture(DataImpWorksheet sheetInfo)
		{
			if (!string.IsNullOrEmpty(sheetInfo.BgPictureRid))
			{
				string relTarget = sheetInfo.GetRelTarget(sheetInfo.BgPictureRid);
				if (string.IsNullOrEmpty(relTarget))
				{
					return;
				}
				string entryPath = OpenXMLUtil.GetXlEntryName(relTarget);
				Worksheet worksheet = sheetInfo.Worksheet;
				worksheet.BackgroundImage = ZipHelper.ReadEntryToArray(_zFile, entryPath, false);
				_impData.ProcessedEntries[entryPath] = "";
			}
		}

		/// <summary>
		/// Loads printer settings for the sheet and for each custom view with a printer
		/// relationship. Only the sheet-level entry is marked processed.
		/// </summary>
		private void ReadprinterSettings(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.PageSetupRid != null)
			{
				string relTarget = sheetInfo.GetRelTarget(sheetInfo.PageSetupRid);
				if (relTarget != null)
				{
					string entryPath = OpenXMLUtil.GetXlEntryName(relTarget);
					sheetInfo.Worksheet.InnerPageSetup.PrinterSettings = ZipHelper.ReadEntryToArray(_zFile, entryPath, false);
					_impData.ProcessedEntries[entryPath] = "";
				}
			}
			if (sheetInfo.Worksheet.m_CViews == null || sheetInfo.Worksheet.m_CViews.Count <= 0)
			{
				return;
			}
			for (int i = 0; i < sheetInfo.Worksheet.m_CViews.Count; i++)
			{
				CustomSheetView customSheetView = sheetInfo.Worksheet.m_CViews[i];
				if (customSheetView.PrinterSettingRelId != null)
				{
					string relTarget2 = sheetInfo.GetRelTarget(customSheetView.PrinterSettingRelId);
					if (relTarget2 != null)
					{
						string viewEntryPath = OpenXMLUtil.GetXlEntryName(relTarget2);
						customSheetView.PageSetup.PrinterSettings = ZipHelper.ReadEntryToArray(_zFile, viewEntryPath, false);
						// The view's relationship id is cleared once its settings are loaded.
						customSheetView.PrinterSettingRelId = null;
					}
				}
			}
		}

		/// <summary>
		/// Reads a DrawingML part: the sheet's own drawing, or the part given by partName for
		/// nested drawings. Without sheet entries the folder defaults to /xl/worksheets.
		/// </summary>
		internal void ReadDrawings(DataImpWorksheet sheetInfo, string partName, bool isInGroup)
		{
			string sheetFolder = ((sheetInfo.Entries != null) ? sheetInfo.Entries[2] : "/xl/worksheets");
			string drawingEntry = ((partName == null) ? sheetInfo.GetRelTarget(sheetInfo.DrawingRid) : partName);
			string[] entryNames = OpenXMLUtil.GetXlEntryName(sheetFolder, drawingEntry, remove: true);
			XmlTextReader xmlTextReader = null;
			drawingEntry = entryNames[0];
			string relsEntry = entryNames[1];
			Hashtable relations = null;
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relsEntry);
			if (xmlTextReader != null)
			{
				relations = ImpRelationships.Read(xmlTextReader, _impData, _workbook, _zFile, entryNames[2], relsEntry);
				xmlTextReader.Close();
				_impData.ProcessedEntries[relsEntry] = "";
			}
			// The drawing entry is marked processed even when it cannot be opened.
			_impData.ProcessedEntries[drawingEntry] = "";
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, drawingEntry);
			if (xmlTextReader != null)
			{
				ImpDrawing impDrawing = new ImpDrawing(sheetInfo, null, relations, _zFile, entryNames[2], xmlTextReader);
				impDrawing.Read(isInGroup);
				xmlTextReader.Close();
				// Relationships the drawing reader kept are stored on the sheet's shapes only when
				// there are any.
				if (impDrawing.GetKeepDataRelationshipList().Count > 0)
				{
					sheetInfo.Worksheet.InitShapes()._openXMLKeepRelInfoList = impDrawing.GetKeepDataRelationshipList();
				}
			}
		}

		/// <summary>
		/// The VML part's rels are looked up under xl/drawings/_rels by file name alone, whatever
		/// folder the VML part is in; a missing rels part gives a null map.
		/// </summary>
		private void ReadVmlDrawing(DataImpWorksheet sheetInfo, string fnVmlDrawing)
		{
			XmlTextReader xmlTextReader = null;
			string entryPath = "xl/drawings/_rels/" + Path.GetFileName(fnVmlDrawing) + ".rels";
			Hashtable rels = null;
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			if (xmlTextReader != null)
			{
				rels = ImpRelationships.Read(xmlTextReader, _impData, entryPath);
				xmlTextReader.Close();
			}
			ImpVmlDrawing impVmlDrawing = new ImpVmlDrawing(sheetInfo, rels, _zFile, fnVmlDrawing);
			impVmlDrawing.Read();
		}

		/// <summary>
		/// Reads header/footer VML images. Each image with a relationship id is loaded into the
		/// page setup for its section and marked processed.
		/// </summary>
		private void ReadHFLegacyDrawing(DataImpWorksheet sheetInfo)
		{
			string relTarget = sheetInfo.GetRelTarget(sheetInfo.LegacyDrawingHFRid);
			if (relTarget == null)
			{
				return;
			}
			relTarget = OpenXMLUtil.GetXlEntryName(relTarget);
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relTarget);
			if (xmlTextReader == null)
			{
				return;
			}
			ImpHFVmlDrawing impHFVmlDrawing = new ImpHFVmlDrawing();
			ArrayList keepImages = impHFVmlDrawing.Read(xmlTextReader);
			xmlTextReader.Close();
			string entryPath = "xl/drawings/_rels/" + Path.GetFileName(relTarget) + ".rels";
			if (keepImages == null || _zFile.FindEntry(entryPath, ignoreCase: true) == -1)
			{
				return;
			}
			xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, entryPath);
			Hashtable rels = ImpRelationships.Read(xmlTextReader, _impData, entryPath);
			xmlTextReader.Close();
			if (rels == null || rels.Count == 0)
			{
				return;
			}
			for (int i = 0; i < keepImages.Count; i++)
			{
				DataHFImage dataHFImage = (DataHFImage)keepImages[i];
				if (dataHFImage.RId != null)
				{
					// An image id missing from the rels throws InvalidData; in the default sheet
					// order this turns into a warning in ReadWorksheets.
					if (!rels.ContainsKey(dataHFImage.RId))
					{
						throw new CellsException(ExceptionType.InvalidData, entryPath + " does not contains relId " + dataHFImage.RId);
					}
					DataRelationship dataRelationship = (DataRelationship)rels[dataHFImage.RId];
					string imageEntry = OpenXMLUtil.GetXlEntryName(dataRelationship.Target);
					byte[] data = ZipHelper.ReadEntryToArray(_zFile, imageEntry, false);
					Picture pic = sheetInfo.Worksheet.InnerPageSetup.AddPicture(dataHFImage.SectionID, data);
					dataHFImage.SetDataToPicture(pic, UnitHelper.DPI);
					_impData.ProcessedEntries[imageEntry] = "";
				}
			}
		}

		/// <summary>
		/// Sets the sheet's entry names from its workbook relationship and reads its relationships
		/// into RelationsMap. A sheet with no rId falls back to Entries[1], as set by
		/// RepairSheetInfo; an rId missing from the map leaves RelationsMap unset.
		/// </summary>
		private void ReadSheetRels(DataImpWorksheet sheetInfo)
		{
			string relsEntry = null;
			if (!string.IsNullOrEmpty(sheetInfo.RId) && _impData.BookRelsMap != null)
			{
				Hashtable bookRelsMap = _impData.BookRelsMap;
				DataRelationship dataRelationship = (DataRelationship)bookRelsMap[sheetInfo.RId];
				if (dataRelationship == null)
				{
					return;
				}
				string target = dataRelationship.Target;
				string[] entries = (sheetInfo.Entries = OpenXMLUtil.GetXlEntryName(baseBookPath, target, remove: true));
				relsEntry = entries[1];
			}
			else if (sheetInfo.Entries != null && sheetInfo.Entries[1] != null)
			{
				relsEntry = sheetInfo.Entries[1];
			}
			if (string.IsNullOrEmpty(relsEntry))
			{
				return;
			}
			XmlTextReader xmlTextReader = PalXmlStreamUtil.CreateXmlReader(_zFile, relsEntry);
			if (xmlTextReader != null)
			{
				_impData.ProcessedEntries[relsEntry] = "";
				sheetInfo.RelationsMap = ImpRelationships.Read(xmlTextReader, _impData, relsEntry);
				xmlTextReader.Close();
			}
		}

		/// <summary>
		/// Runs only when there are no sheet infos or no workbook relationship map. It rebuilds or
		/// repairs sheet infos from "xl/worksheets/sheet..." entries, skipping rels entries.
		/// </summary>
		private void RepairSheetInfo()
		{
			if (_impData.SheetInfos.Count > 0 && _impData.BookRelsMap != null)
			{
				return;
			}
			bool noSheetInfos = _impData.SheetInfos.Count == 0;
			int nextIndex = _zFile.Count;
			foreach (ZipEntry item in _zFile)
			{
				if (item.IsDirectory)
				{
					continue;
				}
				string name = item.Name;
				if (name.StartsWith("xl/worksheets/sheet") && name.IndexOf("_rels") == -1)
				{
					// The slot is the number GetFileEndNumber returns minus one; for example,
					// "xl/worksheets/sheet3.xml" gives 2.
					int sheetIndex = OpenXMLUtil.GetFileEndNumber(name) - 1;
					if (sheetIndex < 0)
					{
						// Names that give a negative slot get slots counted up from the archive
						// entry count, so they stay clear of the numbered sheets.
						sheetIndex = nextIndex++;
					}
					if (noSheetInfos)
					{
						_impData.InsertSheetInfo(sheetIndex, name);
					}
					else
					{
						_impData.RepairSheetInfo(sheetIndex, name);
					}
				}
			}
			// Every sheet info left without a worksheet gets a new sheet added to the workbook.
			foreach (DataImpWorksheet sheetInfo in _impData.SheetInfos)
			{
				if (sheetInfo.Worksheet == null)
				{
					Worksheet worksheet = _workbook.Worksheets[_workbook.Worksheets.Add()];
					sheetInfo.Worksheet = worksheet;
				}
			}
		}
	}
}
