/*
 * Builds the list of package parts, relationships and content-type entries needed to save a
 * workbook, or a single shape, as an Open XML or binary spreadsheet package. A constructor or init
 * method chooses XML or binary naming. ExportWorkbook then runs a fixed sequence of Write* steps.
 * Each step pairs a writer object with a part name through AddPart or AddPartWithIndex, records
 * workbook-level relationships in workbookRelations and package-level ones in packageRelations,
 * and adds default or override content-type entries to contentTypeEntries. Part names are indexed
 * case-insensitively in partIndex, which also holds placeholders for reserved names, and
 * MakeUniquePartName probes it for the next free number. The Next* counters are shared with every
 * writer that receives this context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Markup;
using Aspose.Cells.Pivot;
using Aspose.Cells.Revisions;
using Aspose.Cells.Slicers;
using Aspose.Cells.Vba;
using Aspose.Cells.WebExtensions;

internal sealed class ExportContext7 : IDisposable {
	/// <summary>
	/// The workbook being exported. Each constructor and init method sets it before
	/// InitNameProviders runs, because that method reads and may change the workbook's settings.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never), FieldFlag]
	internal Workbook workbook;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int saveFlags;
	/// <summary>
	/// Set in ExportWorkbook from the worksheet collection, or built for the save format when the
	/// collection yields null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorksheetRefRemapper refRemapper;
	/// <summary>
	/// One SheetSaveWriter per exported sheet, in sheet order. Only the main constructor creates
	/// the list, so the shape and parameterless paths leave it null; Dispose and FinishSheets
	/// depend on which path was used.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList SheetWriters;
	/// <summary>
	/// Built in WriteStyles and passed to the worksheet and styles writers, so it is null for any
	/// step that runs before WriteStyles.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SharedStringTable2 styleTable;
	/// <summary>
	/// Workbook-level relationships. WriteWorkbookPart creates this collection and
	/// AddDocumentProperty appends to it, so AddDocumentProperty needs WriteWorkbookPart to have
	/// run first.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EntryCollection5 workbookRelations;
	/// <summary>
	/// Maps the 1-based position of each stored image to the file name it was written under.
	/// WriteImageCollection(true) replaces it with a fresh table even when there are no images.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Hashtable primaryImageNames;
	/// <summary>
	/// Same mapping for the second image collection, replaced by WriteImageCollection(false); it
	/// starts non-null so readers can use it before that step.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Hashtable secondaryImageNames = new Hashtable();
	/// <summary>
	/// PivotCacheBuilder objects in the order WritePivotCache registered them. The list is created
	/// on the first write, so it stays null when no cache was written, and FindPivotCacheEntry
	/// checks for that.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList pivotCacheEntries;
	/// <summary>
	/// Case-insensitive name index. Keys are lowercased part names; values are positions in parts,
	/// or NoOpVisitor placeholders that reserve a name without adding a writer. Hashtable.Add
	/// throws on a repeated key, so registering the same name twice, in any letter case, fails.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable partIndex;
	/// <summary>
	/// Writers in registration order; the position of each one is the value stored for its name in
	/// partIndex.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<RelationshipItem> parts = new List<RelationshipItem>();
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextChartIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextDrawingIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextTableIndex = 1;
	/// <summary>
	/// Added to every id NextImageId returns: with an offset of 0 the first id is 1, with an offset
	/// of 10 it is 11.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int imageIdOffset;
	[DebuggerBrowsable(DebuggerBrowsableState.Never), FieldFlag]
	internal ZipArchive archive;
	/// <summary>
	/// When false, WriteVbaProject writes nothing, even if the workbook has a project.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool macroEnabled = true;
	/// <summary>
	/// Start number for media part names. WriteImage stores what AddPartWithIndex returns, which is
	/// this same start number, so distinct media names come from MakeUniquePartName probing upward
	/// from it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextMediaIndex = 1;
	/// <summary>
	/// Content-type entries of two kinds. IsEnabled true marks an entry keyed by Tooltip;
	/// AddExternalRelationship deduplicates these. IsEnabled false marks an entry keyed by part
	/// name in Category; AddInternalRelationship adds these without any duplicate check.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<LabelData> contentTypeEntries = new List<LabelData>();
	/// <summary>
	/// Suffix for generated part names: ".xml" for XML packages, ".bin" when the main constructor
	/// gets Xlsb.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string partExtension = ".xml";
	/// <summary>
	/// Suffix for relationship parts: ".rels", or ".rel" in binary mode.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string relsExtension = ".rels";
	/// <summary>
	/// False only when the main constructor receives Xlsb. Most Write* steps use it to choose
	/// between an XML writer and a binary writer.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isXml = true;
	/// <summary>
	/// The counters behind the Next* methods. Each method returns the current value and then
	/// increments it, so the first call returns 1 and the next returns 2.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextRelationshipId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextPivotId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextCommentId = 1;
	/// <summary>
	/// Read and replaced by callers through GetCurrentGroupId and SetCurrentGroupId; nothing in
	/// this class advances it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int currentGroupId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextImageId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextShapeId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextVmlShapeId = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int drawingCount;
	/// <summary>
	/// Maps a link's index in the workbook's link list to its workbook relationship entry. Links
	/// that WriteExternalLinks skips get no key, so callers must expect gaps.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Hashtable externalLinkEntries = new Hashtable();
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextObjectIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextControlIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextPropertyIndex = 1;
	/// <summary>
	/// Assigned only in the main constructor. WriteWorkbookPart and CreateTextSaver read it, so on
	/// the other paths it keeps the enum's default value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FileFormatType fileFormat;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int NextThreadedCommentId = 1;
	/// <summary>
	/// Created in ExportWorkbook only when the save options carry a chpo value and the workbook's
	/// cirv check passes; otherwise it stays null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SheetReaderContext readerContext;
	/// <summary>
	/// Package-level relationships. The writer registered as "_rels/.rels" is built over this
	/// collection.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal EntryCollection5 packageRelations = new EntryCollection5();
	/// <summary>
	/// Keeps ".xml" unless InitializeFromShape replaces it with "[Content_Types].xml".
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string contentTypesPartName = ".xml";
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool writeDefaults = true;
	/// <summary>
	/// Created by CreateCalculator and disposed by Dispose, which also copes with it never having
	/// been created.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal EvalContext3 calculator;
	/// <summary>
	/// Created on the first ConvertBytesToText call, then reused for every later call.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FormatOptions TextWriter;
	[DebuggerBrowsable(DebuggerBrowsableState.Never), FieldFlag]
	internal SaveOptions SaveOptions;
	/// <summary>
	/// Set directly by WriteStyles in XML mode, or created on demand by GetStylesWriter. In binary
	/// mode it stays null until something calls GetStylesWriter.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StylesPartWriter stylesWriter;
	/// <summary>
	/// UTC time captured at construction, formatted with the invariant culture so the digits and
	/// separators do not depend on the current locale.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string createdTime;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int personCount;
	/// <summary>
	/// Chosen in InitNameProviders. Its strings are passed wherever a relationship type is
	/// expected, so the compliance choice made there affects every later registration.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FunctionNameProvider ContentTypes;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SpreadsheetNamespaces namespaces;
	/// <summary>
	/// Next start numbers for pivot cache definitions, pivot records and query tables. They persist
	/// across calls, so each call probes from where the last one started.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextPivotCacheIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextPivotRecordsIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextQueryTableIndex = 1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int compatibilityLevel;
	/// <summary>
	/// Relationship ids of slicer parts whose cache reports "Version15"; the ids of all other
	/// slicer parts go to extSlicerIds. WriteSlicers creates both lists, and both stay null when
	/// there are no slicer caches.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<string> slicerIds;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<string> extSlicerIds;
	/// <summary>
	/// Pairs each timeline's Format with the relationship id created for it in WriteTimelines.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<SheetNameEntry> timelineEntries;
	/// <summary>
	/// Set in WriteDefaultContentTypes. In XML mode it is the stored label for
	/// "formulas/formula1.bin", or null when none is found; in binary mode it is a fixed path.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string formulaRelsPath;
	/// <summary>
	/// Null until WriteRichImages runs, and a list (possibly empty) afterwards. GetImageExtension
	/// tests it for null, so running that step changes the media folder chosen for Excel97To2003
	/// saves.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<DocumentInfo2> richImages;
	/// <summary>
	/// Maps the zero-based position of each web extension to its part name. Task panes look up
	/// their extension here by index.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Hashtable webExtensionPaths;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool hasPendingParts;
	/// <summary>
	/// Prepares an XML-only context for exporting a single shape. The workbook is taken from the
	/// shape before InitNameProviders runs, because that method reads its settings. SheetWriters
	/// and workbookRelations stay null on this path.
	/// </summary>
	internal ExportContext7(Shape shape, bool writeRelations, SaveOptions options) {
		this.createdTime = System.DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		this.partExtension = ".xml";
		this.isXml = true;
		this.SaveOptions = options;
		this.workbook = shape.ceja().cjet();
		this.partIndex = new Hashtable();
		this.InitNameProviders();
		this.InitializeFromShape(shape, writeRelations);
	}
	/// <summary>
	/// Leaves every field at its initializer, so InitializeFromWorkbook can fill the context in
	/// afterwards.
	/// </summary>
	internal ExportContext7() {
	}

	/// <summary>
	/// Main constructor for a full workbook export. The compatibility level is computed first. Xlsb
	/// switches to binary naming, with ".bin" parts and ".rel" relationship files; every other
	/// format keeps XML naming.
	/// </summary>
	[ExportConstructor]
	internal ExportContext7(Workbook workbook, ZipArchive archive, bool macroEnabled, FileFormatType format, SaveOptions options, int flags) {
		this.saveFlags = flags;
		this.createdTime = System.DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		CompatibilityChecker checker = new CompatibilityChecker();
		this.compatibilityLevel = checker.bcoh(workbook, 4, format);
		this.workbook = workbook;
		this.archive = archive;
		this.macroEnabled = macroEnabled;
		this.isXml = format != FileFormatType.Xlsb;
		this.partExtension = this.isXml ? ".xml" : ".bin";
		this.relsExtension = this.isXml ? ".rels" : ".rel";
		this.fileFormat = format;
		this.SaveOptions = options;
		this.InitNameProviders();
		this.partIndex = new Hashtable();
		this.SheetWriters = new ArrayList();
	}
	/// <summary>
	/// Same as Dispose.
	/// </summary>
	public void Close() {
		this.Dispose();
	}

	/// <summary>
	/// Drops the references the context holds. Sheet writers are disposed from last to first, and
	/// the calculator is disposed if it exists. A second call finds SheetWriters and calculator
	/// already null and only clears fields again.
	/// </summary>
	public void Dispose() {
		this.readerContext = null;
		this.SaveOptions = null;
		this.archive = null;
		this.contentTypeEntries = null;
		if (this.SheetWriters != null) {
			for (int i = this.SheetWriters.Count - 1; i >= 0; i--) {
				((SheetSaveWriter)this.SheetWriters[i]).Dispose();
			}
		}
		this.SheetWriters = null;
		this.pivotCacheEntries = null;
		this.partIndex = null;
		this.externalLinkEntries = null;
		if (this.calculator != null) {
			this.calculator.Dispose();
		}
		this.calculator = null;
		this.refRemapper = null;
		this.primaryImageNames = null;
		this.secondaryImageNames = null;
		this.styleTable = null;
		this.workbook = null;
		this.workbookRelations = null;
		System.GC.SuppressFinalize(this);
	}
	/// <summary>
	/// Alternative setup for a context created with the parameterless constructor; it always uses
	/// XML naming. The table styles are read before any registration, so the rich-image step at the
	/// end can test them. That step is called with addToPackage true, so its relationship goes to
	/// packageRelations rather than workbookRelations, which this path never creates.
	/// </summary>
	internal void InitializeFromWorkbook(Workbook workbook, bool writeRelations, SaveOptions options) {
		this.workbook = workbook;
		TableStyles tableStyles;
		tableStyles = this.workbook.Worksheets.cjce;
		this.createdTime = System.DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		this.partExtension = ".xml";
		this.isXml = true;
		this.SaveOptions = options;
		this.partIndex = new Hashtable();
		this.InitNameProviders();
		// Package relationships are needed only when the caller asks for them; otherwise
		// "_rels/.rels" is never registered on this path.
		if (writeRelations) {
			EntryListWriter relationsWriter = new EntryListWriter(this.packageRelations);
			this.AddPart("_rels/.rels", relationsWriter);
			this.AddRelationship(true, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties", "docProps/app.xml");
			this.AddRelationship(true, "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", "docProps/core.xml");
		}
		XmlTreeExporter contentTypesWriter;
		contentTypesWriter = new XmlTreeExporter(this);
		this.AddPart("[Content_Types].xml", contentTypesWriter);
		if (tableStyles != null && tableStyles.RichValues != null) {
			this.WriteRichImages(tableStyles, true);
		}

	}
	/// <summary>
	/// Registers the package relationship part first when requested. Next it builds a
	/// DrawingExporter over this context and the shape; the exporter is not kept afterwards. The
	/// content-types part is registered last.
	/// </summary>
	private void InitializeFromShape(Shape shape, bool writeRelations) {
		this.contentTypesPartName = "[Content_Types].xml";
		EntryListWriter relationsWriter;
		if (writeRelations) {
			relationsWriter = new EntryListWriter(this.packageRelations);
			this.AddPart("_rels/.rels", relationsWriter);
			this.AddRelationship(true, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties", "docProps/app.xml");
			this.AddRelationship(true, "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", "docProps/core.xml");
		}
		DrawingExporter exporter = new DrawingExporter(this, shape, writeRelations);
		XmlTreeExporter contentTypesWriter;
		contentTypesWriter = new XmlTreeExporter(this);
		this.AddPart("[Content_Types].xml", contentTypesWriter);

	}
	/// <summary>
	/// Chooses the ContentTypes and namespaces pair. Strict compliance selects the Strict pair;
	/// every other case, including non-OOXML save options, selects the transitional pair.
	/// </summary>
	private void InitNameProviders() {
		if (this.SaveOptions != null && this.SaveOptions is OoxmlSaveOptions) {
			// This writes to the workbook's own settings, so the forced compliance stays after the
			// save. Because it runs before the Strict test, an OOXML save that is not Xlsx never
			// takes the Strict branch.
			if (this.SaveOptions.SaveFormat != SaveFormat.Xlsx) {
				this.workbook.Settings.Compliance = OoxmlCompliance.Ecma376_2006;
			}
			if (this.workbook.Settings.Compliance == OoxmlCompliance.Iso29500_2008_Strict) {
				this.ContentTypes = new FunctionNameTable();
				this.namespaces = new ResourceStrings2();
				return;
			}
			else {
				this.ContentTypes = new NameTable2();
				this.namespaces = new ResourceStrings();
				return;
			}
		}
		else {
			this.ContentTypes = new NameTable2();
			this.namespaces = new ResourceStrings();
			return;
		}
	}
	/// <summary>
	/// Adds a package relationship under a generated id; mode can be null.
	/// </summary>
	internal void AddOpcRelationship(string type, string target, string mode) {
		this.packageRelations.AddWithGeneratedKey(type, target, mode);
	}
	/// <summary>
	/// Copies the relationships stored from the source package into packageRelations, then
	/// registers the "_rels/.rels" part over that collection. ExportWorkbook calls it last, after
	/// every step that can add package relationships.
	/// </summary>
	internal void WritePackageRelations() {
		if (this.workbook.ciru != null && this.workbook.ciru.bcjt.Count > 0) {
			for (int i = 0; i < this.workbook.ciru.bcjt.Count; i++) {
				FilePathInfo entry;
				entry = (FilePathInfo)this.workbook.ciru.bcjt[i];
				this.packageRelations.AddWithGeneratedKey(entry.asvo, entry.resolvedPath, entry.mediaType);
			}
		}
		EntryListWriter relationsWriter;
		relationsWriter = new EntryListWriter(this.packageRelations);
		this.AddPart("_rels/.rels", relationsWriter);
	}
	/// <summary>
	/// Builds a workbook-wide calculator with recursion turned off.
	/// </summary>
	internal void CreateCalculator() {
		CalculationOptions options;
		options = new CalculationOptions();
		options.Recursive = false;
		this.calculator = new EvalContext3(this.workbook, CalcTarget.Workbook, options);
	}
	/// <summary>
	/// Builds the text saver for the main constructor's format and clears its adrt flag.
	/// </summary>
	internal void CreateTextSaver() {
		this.TextWriter = new FormatOptions(this.workbook, CellFlags2.Text, false, this.fileFormat);
		this.TextWriter.adrt = false;
	}
	/// <summary>
	/// Returns null when data is null. Otherwise it points the shared text saver at the shape's
	/// worksheet and at the shape itself, then decodes the whole byte range into a builder. The
	/// first character of the output is dropped: a result "xAB" is returned as "AB", and a result
	/// of zero or one characters returns null.
	/// </summary>
	internal string ConvertBytesToText(Shape shape, byte[] data) {
		if (data == null) {
			return null;
		}
		else {
			if (this.TextWriter == null) {
				this.CreateTextSaver();
			}
			this.TextWriter.adry(shape.Worksheet);
			this.TextWriter.adry(ActionKind.Shape, shape);
			StringBuilder text;
			text = new StringBuilder(data.Length);
			this.TextWriter.pfn(data, 0, data.Length, text);
			if (text.Length > 1) {
				return text.ToString(1, text.Length - 1);
			}
			else {
				return null;
			}
		}
	}
	/// <summary>
	/// Returns early when there are no slicer caches, and leaves both id lists null in that case.
	/// For each cache it registers an XML or binary slicer part, a workbook relationship to it, and
	/// a content-type override. The relationship id goes to slicerIds or extSlicerIds depending on
	/// the cache version.
	/// </summary>
	private void WriteSlicers() {
		RelationshipItem writer;
		int index;
		int nextIndex;
		SlicerCache slicerCache;
		string relationId;
		SlicerCacheList slicerCaches;
		slicerCaches = this.workbook.Worksheets.cjfv();
		if (slicerCaches == null || slicerCaches.Count == 0) {
			return;
		}
		else {
			this.slicerIds = new List<string>();
			this.extSlicerIds = new List<string>();
			int count;
			count = slicerCaches.Count;
			nextIndex = 1;
			for (index = 0; index < count; index++) {
				slicerCache = slicerCaches.atzc(index);
				writer = null;
				if (this.isXml) {
					writer = new SlicerCacheXmlWriter(slicerCache);
				}
				else {
					writer = new SlicerCacheWriter(slicerCache);
				}
				// AddPartWithIndex returns the number it was given, so nextIndex stays at 1. The
				// parts still come out as slicer1, slicer2 and so on, because MakeUniquePartName
				// skips names that are already taken.
				nextIndex = this.AddPartWithIndex("slicers/slicer", this.partExtension, nextIndex, writer);
				relationId = this.AddDocumentProperty("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slicer", "../" + writer.GetEncodedValue()).rootPath;
				if (slicerCache.chvu == "Version15") {
					this.slicerIds.Add(relationId);
				}
				else {
					this.extSlicerIds.Add(relationId);
				}
				this.AddInternalRelationship(writer.GetLabel(), this.isXml ? "http://schemas.microsoft.com/office/2007/relationships/slicer" : "http://schemas.microsoft.com/office/2007/relationships/slicer");
			}
			return;
		}
	}
	/// <summary>
	/// Returns early when there are no timelines. Otherwise each timeline gets a part, a workbook
	/// relationship and an override, and its relationship id is stored with its Format in
	/// timelineEntries.
	/// </summary>
	private void WriteTimelines() {
		RelationshipItem writer;
		int nextIndex;
		int index;
		SheetCopyState timeline;
		PivotTableWriter2 timelineWriter;
		PivotLinkCollection timelines;
		timelines = this.workbook.Worksheets.cjfr();
		if (timelines == null || timelines.Count == 0) {
			return;
		}
		else {
			this.timelineEntries = new List<SheetNameEntry>();
			int count;
			count = timelines.Count;
			nextIndex = 1;
			for (index = 0; index < count; index++) {
				timeline = timelines[index];
				writer = null;
				timelineWriter = new PivotTableWriter2(timeline);
				writer = timelineWriter;
				// The extension is empty, so the generated names are "timelines/timeline1",
				// "timelines/timeline2" and so on, with no suffix.
				nextIndex = this.AddPartWithIndex("timelines/timeline", "", nextIndex, writer);
				string relationId;
				relationId = this.AddDocumentProperty("http://schemas.microsoft.com/office/2011/relationships/timeline", "../" + writer.GetEncodedValue()).rootPath;
				this.timelineEntries.Add(new SheetNameEntry(timeline.Format, relationId));
				this.AddInternalRelationship(timelineWriter.GetLabel(), "http://schemas.microsoft.com/office/2011/relationships/timelineCache");
			}
			return;
		}
	}
	internal int NextRelationshipId() {
		return this.nextRelationshipId++;
	}
	internal int NextPivotId() {
		return this.nextPivotId++;
	}
	/// <summary>
	/// Example: with an offset of 100, the first three calls return 101, 102 and 103.
	/// </summary>
	internal int NextImageId() {
		return this.imageIdOffset + this.nextImageId++;
	}
	internal int NextVmlShapeId() {
		return this.nextVmlShapeId++;
	}
	internal int NextCommentId() {
		return this.nextCommentId++;
	}
	internal int GetCurrentGroupId() {
		return this.currentGroupId;
	}
	internal void SetCurrentGroupId(int groupId) {
		this.currentGroupId = groupId;
	}
	/// <summary>
	/// Walks the sheets in order. Each sheet kind keeps its own 1-based numbering, while
	/// sheetNumber counts across all kinds. Example: the sheet list Worksheet, Chart, Worksheet
	/// gives worksheets/sheet1, chartsheets/sheet1 and worksheets/sheet2, with sheetNumber values
	/// 1, 2 and 3.
	/// </summary>
	private void WriteWorksheets() {
		SheetSaveWriter sheetWriter = null;
		int sheetNumber = 1;
		Worksheet sheet = null;
		string sheetPath = null;
		RelationshipItem partWriter = null;
		int worksheetIndex = 1;
		string contentType = null;
		int chartIndex = 1;
		int dialogIndex = 1;
		int macroIndex = 1;
		for (int i = 0; i < this.workbook.Worksheets.Count; i++) {
			sheet = this.workbook.Worksheets[i];
			sheetWriter = null;
			sheetPath = null;
			string relsPath = null;
			contentType = null;
			partWriter = null;
			// Sheets matching this test still get a SheetSaveWriter and advance both counters, but
			// no part, relationship or content-type entry is registered for them.
			if (sheet.cjaj() && sheet.ciyj != null && sheet.ciyj.oqh) {
				sheetWriter = new SheetSaveWriter(this, sheet, sheetNumber, worksheetIndex);
				this.SheetWriters.Add(sheetWriter);
				worksheetIndex++;
				sheetNumber++;
			}
			else {
				switch (sheet.Type) {
					case SheetType.Chart:
						sheetWriter = new SheetSaveWriter(this, sheet, sheetNumber, chartIndex);
						this.SheetWriters.Add(sheetWriter);
						sheetPath = "/xl/chartsheets/sheet" + NumberFormatter.FormatInt(chartIndex) + this.partExtension;
						// The returned relationship id is stored on the writer, so the workbook
						// part can refer to this sheet.
						sheetWriter.LegacyName = this.AddDocumentProperty(this.ContentTypes.aevg(), sheetPath).rootPath;
						sheetNumber++;
						contentType = this.isXml ? "worksheets/sheet" : "chartsheet";
						relsPath = "/xl/chartsheets/_rels/sheet" + EnumStringConverter.adba(chartIndex) + this.relsExtension;
						chartIndex++;
						if (this.isXml) {
							partWriter = new SheetPrintWriter(sheetWriter);
						}
						else {
							partWriter = new WorksheetWriter2(this, sheetWriter);
						}
						break;
					case SheetType.Dialog:
						sheetWriter = new SheetSaveWriter(this, sheet, sheetNumber, dialogIndex);
						this.SheetWriters.Add(sheetWriter);
						sheetPath = "/xl/dialogsheets/sheet" + EnumStringConverter.adba(dialogIndex) + this.partExtension;
						sheetWriter.LegacyName = this.AddDocumentProperty(this.ContentTypes.aevh(), sheetPath).rootPath;
						sheetNumber++;
						contentType = this.isXml ? "dialogsheets/sheet" : "dialogsheets/sheet";
						relsPath = "/xl/dialogsheets/_rels/sheet" + EnumStringConverter.adba(dialogIndex) + this.relsExtension;
						dialogIndex++;
						if (this.isXml) {
							partWriter = new WorksheetXmlWriter3(sheetWriter, this.styleTable, (OoxmlSaveOptions)this.SaveOptions, this.stylesWriter);
						}
						else {
							partWriter = new SheetRecordWriter(this, sheetWriter);
						}
						break;
					// Both macro sheet kinds share macroIndex, but they take different
					// relationship types from ContentTypes and get different override strings.
					case SheetType.BIFF4Macro:
					case SheetType.InternationalMacro:
						sheetWriter = new SheetSaveWriter(this, sheet, sheetNumber, macroIndex);
						this.SheetWriters.Add(sheetWriter);
						sheetPath = "/xl/macrosheets/sheet" + EnumStringConverter.adba(macroIndex) + this.partExtension;
						sheetWriter.LegacyName = this.AddDocumentProperty(sheet.Type == SheetType.InternationalMacro ? this.ContentTypes.aevj() : this.ContentTypes.aevi(), sheetPath).rootPath;
						sheetNumber++;
						if (sheet.Type == SheetType.InternationalMacro) {
							contentType = "http://schemas.microsoft.com/office/2006/relationships/xlMacroSheet";
						}
						else {
							contentType = this.isXml ? "macrosheets/sheet" : "http://schemas.microsoft.com/office/2006/relationships/xlMacrosheet";
						}
						relsPath = "/xl/macrosheets/_rels/sheet" + EnumStringConverter.adba(macroIndex) + this.relsExtension;
						if (this.isXml) {
							partWriter = new WorksheetXmlWriter3(sheetWriter, this.styleTable, (OoxmlSaveOptions)this.SaveOptions, this.stylesWriter);
						}
						else {
							partWriter = new SheetRecordWriter(this, sheetWriter);
						}
						macroIndex++;
						break;
					default:
						sheetWriter = new SheetSaveWriter(this, sheet, sheetNumber, worksheetIndex);
						this.SheetWriters.Add(sheetWriter);
						sheetPath = "/xl/worksheets/sheet" + EnumStringConverter.adba(worksheetIndex) + this.partExtension;
						sheetWriter.LegacyName = this.AddDocumentProperty(this.ContentTypes.aevf(), sheetPath).rootPath;
						sheetNumber++;
						contentType = this.isXml ? "worksheets/sheet" : "worksheets/sheet";
						// The relationship file is numbered from the writer's SlotIndex, not from
						// worksheetIndex.
						relsPath = "/xl/worksheets/_rels/sheet" + EnumStringConverter.adba(sheetWriter.SlotIndex) + this.relsExtension;
						if (this.isXml) {
							partWriter = new WorksheetXmlWriter3(sheetWriter, this.styleTable, (OoxmlSaveOptions)this.SaveOptions, this.stylesWriter);
						}
						else {
							partWriter = new SheetRecordWriter(this, sheetWriter);
						}
						worksheetIndex++;
						break;
				}
				// Each sheet handled by the switch gets a content-type override, its part, and a
				// relationship part built over the writer's NameTable, in that order.
				this.AddInternalRelationship("../" + sheetPath, contentType);
				this.AddPart("xl/" + sheetPath, partWriter);
				EntryListWriter relationsWriter;
				relationsWriter = new EntryListWriter(sheetWriter.NameTable);
				this.AddPart(relsPath, relationsWriter);
			}
		}
	}
	/// <summary>
	/// Links with a blank target, or of any kind other than DDE, external or OLE, are skipped.
	/// linkNumber counts only the links that are written, so part numbers have no gaps, while
	/// cachedAreas and externalLinkEntries use each link's original index. Example: links at
	/// indexes 0 and 2 become externalLink1 and externalLink2, keyed 0 and 2.
	/// </summary>
	private void WriteExternalLinks() {
		RelationshipItem linkWriter;
		int index;
		int linkNumber;
		CellAreaTracker[][] cachedAreas;
		SheetList links;
		string linkPath;
		string[] targetParts;
		links = this.workbook.Worksheets.cjez();
		cachedAreas = ExternalCellCache.agaz(this.workbook);
		linkNumber = 0;
		for (index = 0; index < links.Count; index++) {
			ExternalLink link;
			link = links[index];
			string target = link.GetLinkTarget();
			if (target != null && target.Trim().Length != 0) {
				if (link.GetSourceKind() == AddInKind.DDELink || link.GetSourceKind() == AddInKind.External || link.GetSourceKind() == AddInKind.OLELink) {
					linkNumber++;
					linkPath = "/xl/externalLinks/externalLink" + NumberFormatter.FormatInt(linkNumber) + this.partExtension;
					linkWriter = null;
					if (this.isXml) {
						this.AddInternalRelationship("xl" + linkPath, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink");
						linkWriter = new ExternalLinkWriter(this, link, cachedAreas == null ? null : cachedAreas[index]);
					}
					else {
						this.AddInternalRelationship("xl" + linkPath, "http://schemas.microsoft.com/office/2006/relationships/externalLink");
						linkWriter = new WorkbookStreamWriter3(link, cachedAreas == null ? null : cachedAreas[index]);
					}
					targetParts = ExportContext7.GetExternalTargetParts(link, this);
					// A relationship part for the link is written only when a non-empty target
					// path was resolved; its relationship uses the "External" target mode.
					if (targetParts != null && !string.IsNullOrEmpty(targetParts[0])) {
						string relsPath = "/xl/externalLinks/_rels/" + Path.GetFileName(linkPath) + this.relsExtension;
						EntryCollection5 relations = new EntryCollection5();
						relations.AddWithGeneratedKey(targetParts[1], targetParts[0], "External");
						if (link.DisplayName != null) {
							relations.AddNew("cached-video", "http://schemas.microsoft.com/office/2023/02/relationships/cachedVideo", link.DisplayName, "External");
						}
						EntryListWriter relationsWriter = new EntryListWriter(relations);
						this.AddPart(relsPath, relationsWriter);
					}
					this.AddPart("xl" + linkPath, linkWriter);
					FilePathInfo relation = this.AddDocumentProperty(this.ContentTypes.aevq(), "externalLinks/externalLink" + NumberFormatter.FormatInt(linkNumber) + this.partExtension);
					this.externalLinkEntries.Add(index, relation);
				}
			}
		}
	}
	/// <summary>
	/// Returns null for any kind other than external or OLE. Otherwise it returns a two-item array
	/// of path and relationship type, and the path can be null or empty. OLE links read their path
	/// from GetLinkParts; external links take both path and type from GetPathAndType, which
	/// replaces the default type. When context is null, fixed type strings are used instead of
	/// ContentTypes.
	/// </summary>
	internal static string[] GetExternalTargetParts(ExternalLink link, ExportContext7 context) {
		string path;
		if (link.GetSourceKind() == AddInKind.External || link.GetSourceKind() == AddInKind.OLELink) {
			path = null;
			string relationType = context == null ? "http://schemas.microsoft.com/office/2006/relationships/externalLinkLongPath" : context.ContentTypes.aevr();
			if (link.GetSourceKind() == AddInKind.OLELink) {
				string name;
				link.GetLinkParts(out name, out path);
				relationType = context == null ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject" : context.ContentTypes.aevw();
			}
			else {
				string[] parts;
				parts = link.GetPathAndType();
				path = parts[0];
				relationType = parts[1];
			}
			if (!string.IsNullOrEmpty(path)) {
				path = FormulaParser5.EscapeSpecialChars(path);
				// After escaping, a path longer than 512 characters switches the type to the
				// externalLinkPath relationship.
				if (path.Length > 512) {
					relationType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
				}
			}
			string[] result;
			result = new string[2];
			result[0] = path;
			result[1] = relationType;
			return result;
		}
		else {
			return null;
		}
	}
	/// <summary>
	/// Returns "Sheet" when no sheet has that name. On a match it builds "Sheet" plus a counter
	/// plus ".Cells", and resets the loop so that new name is checked against the sheets again: the
	/// first clash gives "Sheet1.Cells".
	/// </summary>
	private static string GetUniqueSheetName(WorksheetCollection worksheets) {
		string name = "Sheet";
		int suffix;
		suffix = 0;
		for (int i = 0; i < worksheets.Count; i++) {
			if (worksheets[i].Name == name) {
				suffix++;
				name = "Sheet" + NumberFormatter.FormatInt(suffix) + ".Cells";
				i = 0;
			}
		}
		return name;
	}
	/// <summary>
	/// Appends a sheet holding the workbook's text in cell A5, styled as bold, italic, blue
	/// 18-point Verdana. Row index 4, which is row 5, is set to 23.25 points to fit it. Every sheet
	/// except the last is deselected, and the new sheet becomes the active one.
	/// </summary>
	internal static void AddSummarySheet(WorksheetCollection worksheets) {
		Worksheet sheet = null;
		string text;
		text = worksheets.cjet().cirv.auyc();
		string sheetName;
		sheetName = ExportContext7.GetUniqueSheetName(worksheets);
		sheet = worksheets.Add(sheetName);
		Style style;
		style = new Style(sheet.cixw);
		style.Font.Name = "Verdana";
		style.Font.Size = 18;
		style.Font.Color = System.Drawing.Color.Blue;
		style.Font.IsBold = true;
		style.Font.IsItalic = true;
		Cell cell;
		cell = sheet.Cells["A5"];
		cell.PutValue(text);
		cell.SetStyle(style);
		sheet.Cells.SetRowHeight(4, 23.25);
		for (int i = 0; i < worksheets.Count - 1; i++) {
			worksheets[i].IsSelected = false;
		}
		worksheets.ActiveSheetIndex = sheet.Index;
	}
	/// <summary>
	/// Runs the export steps in a fixed order that each step relies on. The order matters because
	/// later steps read state that earlier steps create, and the steps that copy stored content
	/// types and write package relationships must see every earlier registration.
	/// </summary>
	internal void ExportWorkbook() {
		this.workbook.citd();
		this.refRemapper = this.workbook.Worksheets.cjef(this.SaveOptions);
		if (this.refRemapper == null) {
			this.refRemapper = new WorksheetRefRemapper(this.workbook, this.SaveOptions.SaveFormat);
		}
		// Runs before any part is added so that names stored from the source are reserved in
		// partIndex; generated names then avoid them.
		this.RegisterOleObjects();
		this.WriteDefaultContentTypes();
		// Must come before any step that calls AddDocumentProperty, because it creates
		// workbookRelations.
		this.WriteWorkbookPart();
		this.WriteThemePart();
		this.WriteWebExtensions();
		this.WriteCommentAuthors();
		this.WriteDocumentProperties();
		// The two image collections are written before the worksheets, so the name maps are filled
		// when sheet writers look images up.
		this.WriteImageCollection(true);
		this.WriteImageCollection(false);
		this.WritePivotCaches();
		this.WriteSlicers();
		this.WriteTimelines();
		this.WriteSensitivityLabels();
		this.WriteTimelineCache();
		this.WriteCustomXmlItem();
		this.WriteConnections();
		this.WriteVbaProject();
		// Must precede WriteWorksheets, WriteSheetViews and WriteRevisionLogs, which pass
		// styleTable and stylesWriter on to their writers.
		this.WriteStyles();
		this.WriteWorksheets();
		this.WriteSheetViews();
		this.WriteRibbon();
		this.WriteCustomXmlParts();
		this.WriteExternalLinks();
		this.WriteDataConnections();
		this.WriteXmlMaps();
		// Runs after every sheet and chart-related part has been registered.
		this.FinishSheets();
		// Must follow all other content-type registrations, because it skips stored defaults whose
		// extension is already present.
		this.CopyOriginalContentTypes();
		if (this.SaveOptions.chpo != null && this.workbook.cirv.auxy()) {
			this.readerContext = new StyleApplier4(this, this.SaveOptions.chpo);
		}
		this.WriteRevisionLogs();
		this.WriteWebExtensionParts();
		this.WriteRecordSections();
		this.WritePackageRelations();
	}
	/// <summary>
	/// Does nothing when the resolver or its bqhf list is missing or empty. Otherwise it writes the
	/// sheet sections through the styles writer, creating that writer if needed.
	/// </summary>
	private void WriteRecordSections() {
		IBookSource source = this.workbook.Worksheets.cjgo().Resolver;
		if (source == null || source.bqhf == null || source.bqhf.Count == 0) {
			return;
		}

		WorksheetRecordWriter2 recordWriter = new WorksheetRecordWriter2(this);
		recordWriter.WriteSheetSections(this.GetStylesWriter());
	}
	/// <summary>
	/// Returns early when the table styles are missing or empty. The taskpane part and its
	/// relationships use different paths and writers for XML and binary saves. Rich images follow
	/// only when one of the two flags is set and rich values exist; they are written with
	/// addToPackage false, so their relationship goes to the workbook.
	/// </summary>
	private void WriteWebExtensionParts() {
		TableStyles tableStyles = this.workbook.Worksheets.cjce;
		if (tableStyles == null || !tableStyles.HasEntries()) {
			return;
		}

		if (this.isXml) {
			this.AddDocumentProperty("http://schemas.microsoft.com/office/2011/relationships/webextensiontaskpanes", "/xl/webextensions/taskpanes.xml");
			this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/webextension", "../webextensions/webextension1.xml");
			this.AddPart("xl/webextensions/taskpanes.xml", new SheetXmlWriter(this));
		}
		else {
			this.AddDocumentProperty("http://schemas.microsoft.com/office/2011/relationships/webextensiontaskpanes", "/xl/webextensions/taskpanes/taskpanes.xml");
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2011/relationships/webextensiontaskpanes/webextension", "../webextensions/webextension1.xml");
			this.AddPart("xl/webextensions/taskpanes/taskpanes.xml", new dnx(this, tableStyles));
		}

		if ((this.SaveOptions.chps || this.workbook.cirt.ciws) && tableStyles.RichValues != null) {
			this.WriteRichImages(tableStyles, false);
		}
	}
	/// <summary>
	/// Rebuilds richImages as a new list, then handles each image-kind rich value whose image index
	/// is not -1. DrawingExporter is given the index plus one, so stored image 0 resolves as image
	/// 1. The relationship entry it creates has "../" removed from its path. A -1 in a size or
	/// offset field means unset; width and height then fall back to the source image's pixel values
	/// converted to EMU.
	/// </summary>
	private void WriteRichImages(TableStyles tableStyles, bool addToPackage) {
		richImages = new List<DocumentInfo2>();
		Hashtable imagePaths = new Hashtable();
		EntryCollection5 relations = new EntryCollection5();
		foreach (CellRichValue richValue in tableStyles.RichValues) {
			if (richValue.GetKind() == RichValueType.image) {
				PictureRichValue picture = (PictureRichValue)richValue;

				if (picture.GetImageIndex() != -1) {
					DocumentInfo2 image = new DocumentInfo2();
					richImages.Add(image);

					string imageUrl = DrawingExporter.ResolveImageUrl(picture.GetImageIndex() + 1, this.ContentTypes.aevs(), this, imagePaths, relations);
					FilePathInfo entry = (FilePathInfo)relations.Entries[imageUrl];
					entry.resolvedPath = entry.resolvedPath.Replace("../", string.Empty);
					image.Title = picture.linkTarget;

					// When the image has no title, a new id is built as "img-" plus a GUID with
					// its dashes removed. The id is written back to the picture so the picture and
					// its image entry keep the same link.
					if (image.Title == null) {
						string uid = Guid.NewGuid().ToString().Replace("-", string.Empty);
						image.Title = "img-" + uid;
						picture.linkTarget = image.Title;
					}

					image.Author = picture.AltText;
					image.Subject = imageUrl;

					ImageSource2 source = this.workbook.Worksheets.cjfz().GetOrCreateRecordSet()[picture.GetImageIndex()];
					if (picture.columnIndex != -1) {
						image.Depth = picture.columnIndex;
					}

					if (picture.rowSpan != -1) {
						image.Offset = picture.rowSpan;
					}

					if (picture.colSpan != -1) {
						image.advo = picture.colSpan;
					}
					else {
						image.advo = UnitConverter3.PixelsToEmu((double)source.bpai);
					}

					if (picture.flagValue != -1) {
						image.Height = picture.flagValue;
					}
					else {
						image.Height = UnitConverter3.PixelsToEmu((double)source.Columns);
					}
				}
			}
		}

		// Nothing is registered when no image qualified. The relationship part is written only
		// when image relationships were created.
		if (this.richImages.Count > 0) {
			this.AddPart("xl/metadata.xml", new ItemListWriter(this, this.richImages));
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2022/10/relationships/richValueRelLarge", "../richData/richValueRel.xml");

			if (relations.GetCount() != 0) {
				EntryListWriter relationsWriter = new EntryListWriter(relations);
				this.AddPart("xl/richData/_rels/richValueRel.xml.rels", relationsWriter);
			}

			if (addToPackage) {
				this.packageRelations.AddGenerated("http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueTypes", "xl/metadata.xml");
			}
			else {
				this.AddDocumentProperty("http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueTypes", "/xl/richData/richValueRel.xml");
			}
		}
	}
	/// <summary>
	/// Searches the stored entries from the end for one whose Subtitle starts with "e". The object
	/// part is written when no such entry exists or when a formula or flag check asks for it. If it
	/// is not written, its name is only reserved with a placeholder. The method assumes it runs
	/// once per context: a second call would add the same key again, and Hashtable.Add throws on
	/// that.
	/// </summary>
	internal void WriteSheetPart(Worksheet sheet, FormulaCell cell) {
		bool writeObject;
		Workbook book;
		string partName = string.Empty;
		book = this.workbook;
		int index;
		int entryIndex = -1;
		if (book.ciru != null && book.ciru.bcju.Count > 0) {
			ArrayList entries = book.ciru.bcju;
			for (index = entries.Count - 1; index > -1; index--) {
				if (((DefinedNameEntry2)entries[index]).Subtitle.StartsWith("e")) {
					entryIndex = index;
					break;
				}
			}
		}
		writeObject = entryIndex < 0 || book.ciss(1) || sheet.Cells.cbna(24);
		if (!writeObject) {
			foreach (Worksheet worksheet in book.Worksheets) {
				if (worksheet.Cells.cbna(24)) {
					writeObject = true;
					break;
				}
			}
		}
		RelationshipItem objectWriter = null;
		if (this.isXml) {
			partName = "embeddings/oleObject";
			this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject", "../embeddings/oleObject.bin");
			if (!writeObject) {
				FileFormatType format = book.cisd;
				// This range test relies on the numeric order of the FileFormatType values between
				// Xlsx and Xlam.
				if (format < FileFormatType.Xlsx || format > FileFormatType.Xlam) {
					writeObject = true;
				}
			}
			if (writeObject) {
				objectWriter = new CellLinkWriter(sheet.TabId, cell, this);
			}
		}
		else {
			partName = "bloboleobject";
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/oleObject", "../bloboleobject.bin");
			if (!writeObject && (book.cisd != FileFormatType.Xlsb)) {
				writeObject = true;
			}
			if (writeObject) {
				objectWriter = new ChunkWriter(sheet.TabId, cell);
			}
		}
		if (writeObject) {
			// The stored entry found above is removed so it is not also carried over from the
			// source.
			if (entryIndex > -1) {
				book.ciru.bcju.RemoveAt(entryIndex);
			}
			this.AddPart("embeddings/" + partName, objectWriter);
		}
		else {
			this.partIndex.Add("embeddings/" + partName, new NoOpVisitor());
		}
		this.AddDocumentProperty(this.ContentTypes.aevt(), partName);
	}
	/// <summary>
	/// Registers the two fixed defaults and finds the formula relationship path; binary saves also
	/// get a fixed default and path for Formulas/Formula1.bin. The content-types part itself is
	/// registered last.
	/// </summary>
	private void WriteDefaultContentTypes() {
		this.AddExternalRelationship("[Content_Types].xml", "_rels/.rels");
		this.AddExternalRelationship("xl/_rels/workbook.xml.rels", "xl/_rels/workbook.xml.rels");
		if (this.isXml) {
			this.formulaRelsPath = this.FindFormulaRelsPath();
		}
		else {
			this.AddExternalRelationship("Formulas/Formula1.bin", "Formulas/_rels/Formula1.bin.rels");
			this.formulaRelsPath = "Formulas/_rels/Formula1.bin.rels";
		}
		XmlTreeExporter contentTypesWriter;
		contentTypesWriter = new XmlTreeExporter(this);
		this.AddPart("[Content_Types].xml", contentTypesWriter);
	}
	/// <summary>
	/// Does nothing without ribbon XML. The default relationship type depends on whether the XML
	/// contains the 2009/07 customui namespace: it takes the 2007 type when the namespace is
	/// present and the 2006 type when it is absent. A part name or type stored from the source
	/// wins, and each null falls back to its default.
	/// </summary>
	private void WriteRibbon() {
		RibbonPart ribbonPart;
		string partName;
		if (string.IsNullOrEmpty(this.workbook.RibbonXml)) {
			return;
		}
		partName = null;
		string defaultType;
		defaultType = this.workbook.RibbonXml.IndexOf("http://schemas.microsoft.com/office/2009/07/customui") <= -1 ? "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility" : "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";
		string relationType;
		relationType = defaultType;
		if (this.workbook.ciru != null) {
			partName = this.workbook.ciru.bcjx;
			relationType = this.workbook.ciru.bcjw;
		}
		if (partName == null) {
			partName = "customUI/customUI.xml";
		}
		if (relationType == null) {
			relationType = defaultType;
		}
		this.packageRelations.AddWithGeneratedKey(relationType, partName, null);
		ribbonPart = new RibbonPart(this.workbook.RibbonXml);
		this.AddPart(partName, ribbonPart);
	}
	/// <summary>
	/// Writes the cjcn collection only when it has entries, adding a part, an override and a
	/// workbook relationship.
	/// </summary>
	private void WriteCommentAuthors() {
		string partName;
		if (this.workbook.Worksheets.cjcn != null && this.workbook.Worksheets.cjcn.Count != 0) {
			CommentAuthorsPart authorsPart;
			authorsPart = new CommentAuthorsPart(this, this.workbook.Worksheets.cjcn);
			partName = "customProperty/customProperty";
			this.AddPart(partName, authorsPart);
			this.AddInternalRelationship("../" + partName, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties");
			this.AddDocumentProperty("http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties", "../customProperty/customProperty.xml");
		}
	}
	/// <summary>
	/// Numbers web extension parts from 1. A part holding the extension's image, and a relationship
	/// part pointing to it, are added only when the extension has image bytes. Task panes are
	/// written when cjcd has entries; each pane looks up its extension by zero-based index, and
	/// panes whose index is not found get no relationship.
	/// </summary>
	private void WriteWebExtensions() {
		string partName;
		string imageRelationId;
		EntryCollection5 relations;
		relations = null;
		if (this.workbook.Worksheets.cjcc != null) {
			this.webExtensionPaths = new Hashtable();
			int number = 1;
			foreach (WebExtension webExtension in this.workbook.Worksheets.cjcc) {
				partName = "xl/webextensions/webextension" + NumberFormatter.FormatInt(number) + ".xml";
				this.AddInternalRelationship("../" + partName, "http://schemas.microsoft.com/office/2011/relationships/webextension");
				this.webExtensionPaths.Add(number - 1, partName);
				relations = new EntryCollection5();
				imageRelationId = null;
				if (webExtension.ciql != null) {
					RelationshipItem imagePart = this.WriteImage(webExtension.ciql, ImageLoader.DetectImageType(webExtension.ciql));
					imageRelationId = relations.AddGenerated(this.ContentTypes.aevs(), "../" + imagePart.GetEncodedValue()).rootPath;
				}
				if (relations.GetCount() != 0) {
					EntryListWriter relationsWriter = new EntryListWriter(relations);
					this.AddPart("xl/webextensions/_rels/webextension" + NumberFormatter.FormatInt(number) + ".xml.rels", relationsWriter);
				}
				WebExtensionWriter extensionWriter = new WebExtensionWriter(this, webExtension, imageRelationId);
				this.AddPart(partName, extensionWriter);
				number++;
			}
		}
		if (this.workbook.Worksheets.cjcd != null && this.workbook.Worksheets.cjcd.Count != 0) {
			TaskPaneWriter taskPaneWriter;
			taskPaneWriter = new TaskPaneWriter(this);
			partName = "xl/webextensions/taskpanes.xml";
			this.AddPart(partName, taskPaneWriter);
			this.AddInternalRelationship("../" + partName, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/webextensiontaskpanes");
			this.AddOpcRelationship("xl/_rels/workbook.xml.rels", partName, null);
			if (this.webExtensionPaths != null) {
				EntryCollection5 paneRelations;
				paneRelations = new EntryCollection5();
				foreach (WebExtensionTaskPane webExtensionTaskPane in this.workbook.Worksheets.cjcd) {
					string text;
					text = (string)this.webExtensionPaths[webExtensionTaskPane.ciri];
					if (!string.IsNullOrEmpty(text)) {
						string fileName;
						fileName = Path.GetFileName(text);
						FilePathInfo entry;
						entry = paneRelations.AddGenerated("webextension", fileName);
						// The generated relationship id is stored back on the pane for its own
						// writer to use.
						webExtensionTaskPane.cirh = entry.rootPath;
					}
				}
				if (paneRelations.GetCount() > 0) {
					EntryListWriter relationsWriter;
					relationsWriter = new EntryListWriter(paneRelations);
					this.AddPart("xl/webextensions/_rels/taskpanes.xml.rels", relationsWriter);
				}
			}
		}
	}
	/// <summary>
	/// Returns early when cisl is missing or empty. Otherwise it registers the data part with the
	/// XML or binary writer, along with a workbook relationship and an override.
	/// </summary>
	private void WriteDataConnections() {
		ConnectionsPartWriter connectionsWriter;
		string partName;
		if (this.workbook.cisl == null || this.workbook.cisl.Count == 0) {
			return;
		}
		if (this.isXml) {
			this.AddDocumentProperty(this.ContentTypes.aevy(), "http://schemas.microsoft.com/office/2011/relationships/wordVbaData");
			partName = "xl/vbaData.xml";
			connectionsWriter = new ConnectionsPartWriter(this);
			this.AddPart(partName, connectionsWriter);
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/wordVbaData", "vbaData.xml");
		}
		else {
			this.AddDocumentProperty(this.ContentTypes.aevy(), "../vbaData.xml");
			string binaryPartName;
			binaryPartName = "vbaData.xml";
			DataConnectionsWriter dataWriter;
			dataWriter = new DataConnectionsWriter(this);
			this.AddPart(binaryPartName, dataWriter);
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/wordVbaData", "vbaData.xml");
		}
	}
	/// <summary>
	/// Returns early when there are no XML maps. Otherwise it adds a workbook relationship and
	/// registers xl/xmlMaps.xml.
	/// </summary>
	private void WriteXmlMaps() {
		if (this.workbook.Worksheets.XmlMaps == null || this.workbook.Worksheets.XmlMaps.Count == 0) {
			return;
		}
		this.AddDocumentProperty(this.ContentTypes.aewc(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/xmlMaps");
		string partName;
		partName = "xl/xmlMaps.xml";
		XmlMapsWriter mapsWriter;
		mapsWriter = new XmlMapsWriter(this, false);
		this.AddPart(partName, mapsWriter);
	}
	/// <summary>
	/// Creates the styles writer on first use and returns the same instance afterwards.
	/// </summary>
	private StylesPartWriter GetStylesWriter() {
		if (this.stylesWriter == null) {
			this.stylesWriter = new StylesPartWriter(this, this.styleTable);
		}
		return this.stylesWriter;
	}
	/// <summary>
	/// Builds the shared table every writer uses. In XML mode it creates stylesWriter directly, so
	/// GetStylesWriter later returns that instance; in binary mode stylesWriter stays null and a
	/// different writer is registered.
	/// </summary>
	private void WriteStyles() {
		this.styleTable = SharedStringTable2.Build(this);
		if (this.isXml) {
			this.stylesWriter = new StylesPartWriter(this, this.styleTable);
			this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/metadata", "/xl/metadata.xml");
			this.AddPart("xl/metadata.xml", this.stylesWriter);
		}
		else {
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2019/9/relationships/richStyles", "/xl/richData/richStyles.xml");
			this.AddPart("xl/richData/richStyles.xml", new WorkbookStreamWriter2(this));
		}
		this.AddDocumentProperty(this.ContentTypes.aeve(), "../richData/rdrichvaluestructure.xml" + this.partExtension);
	}
	/// <summary>
	/// Creates workbookRelations and registers its relationship part first, so every later
	/// AddDocumentProperty call appends to a collection already attached to a part. Relationships
	/// stored from the source are copied in next, with a flag of 1 or 0 passed on. XML saves
	/// register the workbook part and its override; binary saves register workbook.bin with no
	/// override here.
	/// </summary>
	private void WriteWorkbookPart() {
		this.workbookRelations = new EntryCollection5();
		string relsPath;
		relsPath = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme" + this.partExtension + ".rels";
		EntryListWriter relationsWriter = new EntryListWriter(this.workbookRelations);
		this.AddPart(relsPath, relationsWriter);
		if (this.workbook.ciru != null && this.workbook.ciru.bcjs != null) {
			this.workbookRelations.AddRange(this.workbook.ciru.bcjs.ahun, this.workbook.cirt.ciuu.cfkd != false ? 1 : 0);
		}
		if (this.isXml) {
			if (this.macroEnabled) {
				if (this.fileFormat == FileFormatType.Xltm) {
					this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
				}
				else if (this.fileFormat == FileFormatType.Xlam) {
					this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
				}
				else {
					this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
				}
			}
			else if (this.fileFormat == FileFormatType.Xltx) {
				this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
			}
			else {
				this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
			}
			WorkbookPartWriter2 workbookWriter = new WorkbookPartWriter2(this);
			this.AddPart("xl/workbook.xml", workbookWriter);
			return;
		}
		WorkbookStreamWriter streamWriter = new WorkbookStreamWriter(this);
		this.AddPart("xl/workbook.bin", streamWriter);
	}
	/// <summary>
	/// Registers a ChartPartWriter part with a workbook relationship and an override. If the theme
	/// carries an attribute table, it also writes a relationship part from that table. JPEG and PNG
	/// entries that have bytes are written as media, and their paths are rewritten to "../" plus
	/// the new media name; other entries keep their stored paths.
	/// </summary>
	private void WriteThemePart() {
		RelationshipItem writer;
		ColorTheme theme;
		string sheetName = "sheet1";
		string mediaType;
		string partName = "xl/worksheets/" + sheetName;
		writer = new ChartPartWriter(this);
		this.AddPart(partName, writer);
		this.AddDocumentProperty(this.ContentTypes.aevk(), "worksheets/" + sheetName);
		this.AddInternalRelationship(writer.GetLabel(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings");
		theme = this.workbook.cisw();
		if (theme != null && theme.attributeTable != null) {
			string relsPath = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/thumbnail" + sheetName + ".rels";
			EntryCollection5 relations;
			relations = new EntryCollection5();
			relations.AddFromTable(theme.attributeTable);
			writer = new EntryListWriter(relations);
			this.AddPart(relsPath, writer);
			foreach (FilePathInfo entry in theme.attributeTable.Values) {
				mediaType = entry.asvo;
				if ((mediaType == "image/jpeg" || mediaType == "image/png") && entry.data != null) {
					writer = this.WriteImage(entry.data, ImageLoader.DetectImageType(entry.data));
					entry.resolvedPath = "../" + writer.GetEncodedValue();
				}
			}
		}
	}
	/// <summary>
	/// Lets each sheet writer finish its chart caches in sheet order. This needs SheetWriters, so
	/// it fails on contexts that did not come from the main constructor.
	/// </summary>
	private void FinishSheets() {
		for (int i = 0; i < this.SheetWriters.Count; i++) {
			((SheetSaveWriter)this.SheetWriters[i]).ApplyChartCaches();
		}
	}
	/// <summary>
	/// Keeps the first entry whose Subtitle starts with "e" for WriteSheetPart to handle, reserving
	/// no name for it. Every other entry's name is reserved in lowercase with a placeholder, so
	/// generated names avoid it. A repeated name makes Hashtable.Add throw. Package-type and
	/// Microsoft-type OLE entries also get an override.
	/// </summary>
	private void RegisterOleObjects() {
		if (this.workbook.ciru == null || this.workbook.ciru.bcju.Count == 0) {
			return;
		}
		ArrayList entries = this.workbook.ciru.bcju;
		bool first = true;
		for (int i = 0; i < entries.Count; i++) {
			DefinedNameEntry2 entry = (DefinedNameEntry2)entries[i];
			if (first && entry.Subtitle.StartsWith("e")) {
				first = false;
				entry.Note = entry.Subtitle;
			}
			else {
				this.partIndex.Add(entry.Subtitle.ToLower(), new NoOpVisitor());
				if (entry.Title.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObjectPackage")) {
					entry.Note = entry.Subtitle;
					this.AddInternalRelationship("../" + entry.Note, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObjectPackage");
				}
				else if (entry.Title.Equals("http://schemas.microsoft.com/office/2006/relationships/oleObject")) {
					entry.Note = entry.Subtitle;
					this.AddInternalRelationship("../" + entry.Note, "http://schemas.microsoft.com/office/2006/relationships/oleObject");
				}
				else if (entry.Title.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject")) {
					entry.Note = entry.Subtitle;
				}
				else {
					entry.Note = entry.Subtitle;
				}
			}
		}
	}
	/// <summary>
	/// Writes each pivot cache in collection order; an empty collection returns at once.
	/// </summary>
	private void WritePivotCaches() {
		PivotCacheCollection pivotCaches = this.workbook.Worksheets.PivotCaches;
		int count = pivotCaches.Count;
		if (count == 0) {
			return;
		}
		for (int i = 0; i < count; i++) {
			PivotCache pivotCache = pivotCaches[i];
			this.WritePivotCache(pivotCache);
		}
	}
	/// <summary>
	/// Skips a cache with no cgid or one the cgjm check rejects. The definition part's name becomes
	/// CacheId, and its workbook relationship id becomes RangeName. A records part follows when the
	/// cache passes both checks. Raw stored record bytes are copied as they are; otherwise, when
	/// cgjd accepts the record count, the cache flag is cleared and the method returns before the
	/// definition's relationship part is written.
	/// </summary>
	private void WritePivotCache(PivotCache pivotCache) {
		string partName;
		if (pivotCache.cgid == null || pivotCache.cgjm()) {
			return;
		}
		PivotCacheBuilder builder = new PivotCacheBuilder(pivotCache);
		partName = "pivotCache/pivotCacheDefinition";
		EntryCollection5 relations = builder.BuildLookupTable(this.isXml, this);
		RelationshipItem writer;
		if (this.isXml) {
			writer = new PivotCacheDefinitionWriter(this, builder);
		}
		else {
			writer = new PivotCacheWriter3(builder);
		}
		this.nextPivotCacheIndex = this.AddPartWithIndex(partName, this.partExtension, this.nextPivotCacheIndex, writer);
		string definitionPath;
		definitionPath = writer.GetEncodedValue();
		this.AddInternalRelationship(writer.GetLabel(), this.isXml ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition" : "http://schemas.microsoft.com/office/2006/relationships/xlPivotCacheDefinition");
		builder.RangeName = this.AddDocumentProperty(this.ContentTypes.aevz(), string.Concat("../", definitionPath)).rootPath;
		builder.CacheId = writer.data;
		if (this.pivotCacheEntries == null) {
			this.pivotCacheEntries = new ArrayList();
		}
		this.pivotCacheEntries.Add(builder);
		if (pivotCache.xzc() && pivotCache.cgje(this.isXml ? FileFormatType.Xlsx : FileFormatType.Xlsb)) {
			partName = "pivotCache/pivotCacheRecords";
			int recordCount = ((builder.SourceCache.cgig != null) ? builder.SourceCache.cgig.Count : 0);
			if (builder.SourceCache.cgih != null) {
				writer = new PackageWriter3(builder.SourceCache.cgih);
			}
			else if (this.isXml) {
				if (pivotCache.cgjd(recordCount)) {
					pivotCache.xyv(false);
					return;
				}
				writer = new PivotCacheWriter(this, builder.SourceCache);
			}
			else {
				if (pivotCache.cgjd(recordCount)) {
					pivotCache.xyv(false);
					return;
				}
				writer = new PivotRecordsAltPart(builder.SourceCache);
			}
			this.nextPivotRecordsIndex = this.AddPartWithIndex(partName, this.partExtension, this.nextPivotRecordsIndex, writer);
			this.AddInternalRelationship(writer.GetLabel(), this.isXml ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords" : "http://schemas.microsoft.com/office/2006/relationships/xlPivotCacheRecords");
			if (relations == null) {
				relations = new EntryCollection5();
			}
			FilePathInfo entry = relations.AddGenerated(this.ContentTypes.aewa(), writer.GetEncodedValue());
			builder.SourceName = entry.rootPath;
		}
		// The definition's relationship file is named after the definition file name:
		// pivotCacheDefinition1.xml becomes pivotCache/_rels/pivotCacheDefinition1.xml.rels.
		if (relations != null && relations.GetCount() > 0) {
			writer = new EntryListWriter(relations);
			this.AddPart("pivotCache/_rels/" + Path.GetFileName(definitionPath) + this.relsExtension, writer);
		}
	}
	/// <summary>
	/// Adds a keyed default entry unless one with the same key already exists; the check is
	/// case-sensitive.
	/// </summary>
	internal void AddExternalRelationship(string extension, string contentType) {
		if (this.HasRelationship(extension)) {
			return;
		}
		LabelData entry = new LabelData();
		entry.IsEnabled = true;
		entry.Tooltip = extension;
		entry.Label = contentType;
		this.contentTypeEntries.Add(entry);
	}
	/// <summary>
	/// Only entries with a matching Tooltip count, so override entries, which leave Tooltip unset,
	/// never match.
	/// </summary>
	internal bool HasRelationship(string extension) {
		for (int i = 0; i < this.contentTypeEntries.Count; i++) {
			if (this.contentTypeEntries[i].Tooltip == extension) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Adds an override entry without checking for duplicates, so calling it twice with the same
	/// name produces two entries.
	/// </summary>
	internal void AddInternalRelationship(string partName, string contentType) {
		LabelData entry = new LabelData();
		entry.IsEnabled = false;
		entry.Category = partName;
		entry.Label = contentType;
		this.contentTypeEntries.Add(entry);
	}
	/// <summary>
	/// Maps the image type to a MIME string. WebP is registered as "image/png", and any type not
	/// listed, including an unknown one, falls back to "image/bmp". The first registration for an
	/// extension wins.
	/// </summary>
	internal void AddImageContentType(string extension, ImageType imageType) {
		string text = null;
		switch (imageType) {
			case ImageType.Jpeg:
				text = "image/jpeg";
				break;
			case ImageType.Png:
				text = "image/png";
				break;
			case ImageType.Emf:
				text = "image/x-emf";
				break;
			case ImageType.Wmf:
				text = "image/x-wmf";
				break;
			case ImageType.Gif:
				text = "image/gif";
				break;
			case ImageType.Tiff:
				text = "image/tif";
				break;
			case ImageType.WebP:
				text = "image/png";
				break;
			case ImageType.Svg:
				text = "image/svg+xml";
				break;
			default:
				text = "image/bmp";
				break;
		}
		this.AddExternalRelationship(extension, text);
	}
	/// <summary>
	/// Runs on every export, with no early return: XML saves always get namedSheetView1.xml written
	/// through the styles writer, and binary saves get slicerCache1.xml.
	/// </summary>
	private void WriteSheetViews() {
		if (this.isXml) {
			this.AddDocumentProperty(this.ContentTypes.aevd(), "http://schemas.microsoft.com/office/2019/04/relationships/namedSheetView");
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2019/04/relationships/namedSheetView", "../namedSheetViews/namedSheetView1.xml");
			RelationshipItem viewWriter = new WorksheetXmlWriter2(this, this.stylesWriter);
			this.AddPart("xl/namedSheetViews/namedSheetView1.xml", viewWriter);
			return;
		}
		this.AddDocumentProperty(this.ContentTypes.aevd(), "http://schemas.microsoft.com/office/2006/relationships/slicerCache");
		this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/slicerCache", "../slicerCaches/slicerCache1.xml");
		RelationshipItem spreadsheetWriter = new SpreadsheetWriter(this.workbook);
		this.AddPart("xl/slicerCaches/slicerCache1.xml", spreadsheetWriter);
	}
	/// <summary>
	/// Writes the stored cjcf content as timeline cache definition 1, with a workbook relationship
	/// and an override, but only when that content exists.
	/// </summary>
	private void WriteTimelineCache() {
		if (this.workbook.Worksheets.cjcf == null) {
			return;
		}

		PackageWriter3 cacheWriter = new PackageWriter3(this.workbook.Worksheets.cjcf);
		this.AddPart("xl/timelineCaches/timelineCacheDefinition1.xml", cacheWriter);
		this.workbookRelations.AddGenerated("http://schemas.microsoft.com/office/2007/relationships/timelineCache", "xl/timelineCaches/timelineCacheDefinition1.xml");
		this.AddInternalRelationship("http://schemas.microsoft.com/office/2011/relationships/timelineCache", "../timelineCaches/timelineCacheDefinition1.xml");
	}
	/// <summary>
	/// Writes the stored cjch content as customXml/item3.xml, with a workbook relationship and an
	/// override, but only when that content exists.
	/// </summary>
	private void WriteCustomXmlItem() {
		if (this.workbook.Worksheets.cjch == null) {
			return;
		}
		PackageWriter3 itemWriter = new PackageWriter3(this.workbook.Worksheets.cjch);
		this.AddPart("customXml/item3.xml", itemWriter);
		this.workbookRelations.AddGenerated("http://schemas.microsoft.com/office/2006/relationships/customXml", "customXml/item3.xml");
		this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/customXml", "../customXml/item3.xml");
	}
	/// <summary>
	/// Returns early when cjcg is missing or empty. Otherwise it writes the collection to the fixed
	/// part shown, adds a package relationship and an override.
	/// </summary>
	private void WriteSensitivityLabels() {
		if (this.workbook.Worksheets.cjcg == null || this.workbook.Worksheets.cjcg.Count == 0) {
			return;
		}
		SensitivityLabelsWriter labelsWriter = new SensitivityLabelsWriter(this.workbook.Worksheets.cjcg);
		this.AddPart("xl/queryTables/queryTable1.xml", labelsWriter);
		this.packageRelations.AddGenerated("http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable", "xl/queryTables/queryTable1.xml");
		this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable", "../queryTables/queryTable1.xml");
	}
	/// <summary>
	/// Returns early when there are no connections. The relationship part for connections is
	/// written only when the bswq table has entries.
	/// </summary>
	private void WriteConnections() {
		WorksheetWriter connections = this.workbook.Worksheets.cjcj;
		if (connections == null || connections.Count == 0) {
			return;
		}

		RecordTreeWriter treeWriter = new RecordTreeWriter(connections);
		this.AddPart("xl/connections.xml", treeWriter);
		if (connections.bswq != null && connections.bswq.Count > 0) {
			EntryCollection5 relations = new EntryCollection5();
			relations.AddFromTable(connections.bswq);
			EntryListWriter relationsWriter = new EntryListWriter(relations);
			this.AddPart("xl/_rels/connections.xml.rels", relationsWriter);
		}

		this.workbookRelations.AddGenerated("http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections", "/xl/connections.xml");
		this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections", "/xl/connections.xml");
	}
	/// <summary>
	/// Writes the project only when it exists, the workbook reports macros, macros are enabled, and
	/// the project produces a stream. The signature and contents parts are optional. The project's
	/// relationship part is written only when stored relationships, a signature or contents exist.
	/// </summary>
	private void WriteVbaProject() {
		VbaProject vbaProject = this.workbook.Worksheets.cjfo();
		if (vbaProject == null) {
			return;
		}
		if (!this.workbook.HasMacro || !this.macroEnabled) {
			return;
		}

		Stream projectStream = vbaProject.ciox((EncryptionContext)null);
		if (projectStream == null) {
			return;
		}
		RelationshipItem projectWriter = new PackageWriter3(projectStream);
		this.AddPart("xl/vbaProject.bin", projectWriter);
		this.workbookRelations.AddGenerated("http://schemas.microsoft.com/office/2006/relationships/vbaProject", "/xl/vbaProject.bin");
		this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/vbaProject", "vbaProject.bin");

		EntryCollection5 relations = null;
		if (vbaProject.cint != null && vbaProject.cint.Count > 0) {
			relations = new EntryCollection5();
			relations.AddFromTable(vbaProject.cint);
		}

		if (vbaProject.cioy() != null) {
			RelationshipItem signatureWriter = new PackageWriter3(vbaProject.cioy());
			this.AddPart("xl/vbaProjectSignature.bin", signatureWriter);
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature", "vbaProjectSignature.bin");
			if (relations == null) {
				relations = new EntryCollection5();
			}
			relations.AddGenerated("application/vnd.ms-office.vbaProjectSignature", "/xl/vbaProjectSignature.bin");
		}

		if (vbaProject.ciny != null) {
			RelationshipItem contentsWriter = new PackageWriter3(vbaProject.ciny);
			this.AddPart("xl/vbaProjectContents.bin", contentsWriter);
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/vbaProjectContents", "vbaProjectContents.bin");
			if (relations == null) {
				relations = new EntryCollection5();
			}
			relations.AddGenerated("application/vnd.ms-office.activeX", "/xl/vbaProjectContents.bin");
		}

		if (relations != null && relations.GetCount() > 0) {
			EntryListWriter relationsWriter = new EntryListWriter(relations);
			this.AddPart("xl/_rels/vbaProject.bin.rels", relationsWriter);
		}
	}
	/// <summary>
	/// Adds a keyed default entry when isDefault is true and a part-name override entry when it is
	/// false. Unlike AddExternalRelationship it never checks for duplicates. The entry is returned
	/// so callers can adjust it.
	/// </summary>
	internal LabelData AddRelationship(bool isDefault, string name, string contentType) {
		LabelData entry = new LabelData();

		if (isDefault) {
			entry.Tooltip = name;
		}
		else {
			entry.Category = name;
		}
		entry.Label = contentType;
		entry.IsEnabled = isDefault;
		this.contentTypeEntries.Add(entry);
		return entry;
	}
	/// <summary>
	/// Adds workbook relationships for the origin and signature files, using only their file names
	/// under /_xmlsignatures/. It then adds overrides for the origin, the signature and each
	/// certificate listed in items.
	/// </summary>
	private void WriteSignatures(ReaderOptions signatures) {
		this.AddDocumentProperty(this.ContentTypes.aewh(), "/_xmlsignatures/" + ExtensionParser.GetFileNameOf(signatures.title));
		this.AddDocumentProperty(this.ContentTypes.aewg(), "/_xmlsignatures/" + ExtensionParser.GetFileNameOf(signatures.description));
		this.AddInternalRelationship(signatures.title, this.isXml ? "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/origin" : "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/origin");
		this.AddInternalRelationship(signatures.description, this.isXml ? "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature" : "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature");
		for (int i = 0; i < signatures.items.Count; i++) {
			string text = signatures.items[i];
			this.AddInternalRelationship(text, this.isXml ? "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/certificate" : "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/certificate");
		}
	}
	/// <summary>
	/// With stored signature data, the revision logs are read only when isXml differs from the
	/// data's enabled flag. Otherwise the signatures are written, or the method returns when the
	/// data has no items, and no logs follow. Without stored data, cjee is used. Each log becomes
	/// revisionLogN with relationship id "rIdN": two logs give revisionLog1 with rId1 and
	/// revisionLog2 with rId2.
	/// </summary>
	private void WriteRevisionLogs() {
		RevisionLogCollection revisionLogs = null;

		if (this.workbook.ciru != null && this.workbook.ciru.bcjr != null) {
			ReaderOptions signatures = this.workbook.ciru.bcjr;
			if (this.isXml != signatures.enabled) {
				revisionLogs = this.workbook.Worksheets.RevisionLogs;
			}
			else {
				if (signatures.items == null) {
					return;
				}
				this.WriteSignatures(this.workbook.ciru.bcjr);
			}
		}
		else {
			revisionLogs = this.workbook.Worksheets.cjee;
		}

		if (revisionLogs == null || revisionLogs.Count == 0) {
			return;
		}
		RelationshipItem writer = null;
		if (this.isXml) {
			this.AddDocumentProperty(this.ContentTypes.aewh(), "http://schemas.microsoft.com/office/2006/relationships/revisionHeaders");
			this.AddDocumentProperty(this.ContentTypes.aewg(), "http://schemas.microsoft.com/office/2006/relationships/revisionLog");
			this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionHeaders", "../revisions/revisionHeaders.xml");
			writer = new RevisionLogWriter(this, revisionLogs);
			this.AddPart("xl/revisions/revisionHeaders.xml", writer);
			if (revisionLogs.chmy != null) {
				this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/revisionLog", "../revisions/userNames.xml");
				writer = new SeriesDataSerializer(this, revisionLogs.chmy);
				this.AddPart("xl/revisions/userNames.xml", writer);
			}
		}
		else {
			// Binary saves give the logs a formula parser first, unless the chnf flag shows one is
			// already prepared.
			if (!revisionLogs.chnf) {
				revisionLogs.chng(new FormulaParser3(this.workbook, CellFlags2.None, false));
			}
			this.AddDocumentProperty(this.ContentTypes.aewh(), "http://schemas.microsoft.com/office/2006/relationships/revisionHeaders");
			this.AddDocumentProperty(this.ContentTypes.aewg(), "http://schemas.microsoft.com/office/2006/relationships/revisionLog");
			this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/revisionHeaders", "revisions/revisionHeaders.xml");
			writer = new RevisionLogRecord3(revisionLogs);
			this.AddPart("xl/revisions/revisionHeaders.xml", writer);
			if (revisionLogs.chmy != null) {
				this.AddInternalRelationship("http://schemas.microsoft.com/office/2006/relationships/revisionLog", "revisions/userNames.xml");
				writer = new RevisionLogRecord(revisionLogs);
				this.AddPart("xl/revisions/userNames.xml", writer);
			}
		}
		EntryCollection5 relations = new EntryCollection5();
		for (int i = 0; i < revisionLogs.Count; i++) {
			RevisionLog revisionLog = revisionLogs[i];
			string number = EnumStringConverter.adba(i + 1);
			string logName = "revisionLog" + number + this.partExtension;
			if (this.isXml) {
				this.AddInternalRelationship("xl/revisions/" + logName, "http://schemas.microsoft.com/office/2006/relationships/revisionLog");
				writer = new RevisionLogEntryPart(this, this.stylesWriter, revisionLog);
			}
			else {
				this.AddInternalRelationship("xl/revisions/" + logName, "http://schemas.microsoft.com/office/2006/relationships/revisionLog");
				writer = new RevisionLogWriter2(this, revisionLogs, revisionLog);
			}
			this.AddPart("xl/revisions/" + logName, writer);
			string relationId = "rId" + number;
			// The id is stored on the log itself so its header entry and the relationship part
			// agree.
			revisionLog.chmi.chls = relationId;
			FilePathInfo entry = new FilePathInfo(relationId, this.ContentTypes.aewi(), logName, null);
			relations.AddEntry(entry);
		}
		if (relations.GetCount() != 0) {
			string relsPath = "xl/revisions/_rels/revisionHeaders.xml.rels";
			if (!this.isXml) {
				relsPath = "/xl/revisions/_rels/revisionHeaders.xml.rels";
			}
			writer = new EntryListWriter(relations);
			this.AddPart(relsPath, writer);
		}
	}
	/// <summary>
	/// The extension is the text after the last dot; with no dot, LastIndexOf returns -1 and the
	/// whole name is used. A known content type adds a default once per extension. An unknown type
	/// adds an "image/" override only for embedded objects, never for links. The else-if also runs
	/// when the display name is empty.
	/// </summary>
	internal void WriteEmbeddedObject(OleObjectSpec oleObject) {
		string extension = null;
		string contentType = null;
		string displayName = oleObject.DisplayName;

		if (!string.IsNullOrEmpty(displayName)) {
			int dotIndex;
			dotIndex = displayName.LastIndexOf('.');
			extension = displayName.Substring(dotIndex + 1);
			contentType = FileFormatUtil.cfcl(".ext. " + extension, 0);
		}
		if (contentType != null) {
			if (this.HasRelationship(extension)) {
				return;
			}
			this.AddExternalRelationship(extension, contentType);
		}
		else if (!oleObject.EmbeddedOle.IsLink) {
			this.AddInternalRelationship("/xl/embeddings/" + oleObject.DisplayName, "image/");
		}
	}
	private void WriteCustomXmlParts() {
		int number;
		CustomXmlPartCollection customXmlParts;
		WorksheetCollection worksheetCollection = this.workbook.Worksheets;
		// The property is read only for its getter's effect; the value is discarded.
		if (this.workbook.cisi == null && this.workbook.cish == null && worksheetCollection.cjek() != null && worksheetCollection.cjek().udu().ContainsKey("urn:schemas-microsoft-com:office:powerpivot:workbook:subType")) {
			_ = this.workbook.ContentTypeProperties;
		}

		number = 1;
		customXmlParts = this.workbook.cisi;
		if (customXmlParts != null && customXmlParts.Count > 0) {
			number = 1;
			// Items are numbered from 1. The itemProps relationship and the item override each
			// depend on their own field of the part. After the loop, number equals Count plus one.
			while (number <= customXmlParts.Count) {
				CustomXmlPart customXmlPart;
				string suffix;
				customXmlPart = customXmlParts[number - 1];
				suffix = EnumStringConverter.adba(number);
				if (customXmlPart.cfwq != null) {
					this.AddDocumentProperty(this.ContentTypes.aewj(), "/customXml/itemProps" + suffix + ".xml");
				}
				if (customXmlPart.cfwr != null) {
					this.AddInternalRelationship("../customXml/item" + suffix + ".xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml");
				}
				number++;
			}
		}
		else if (WorkbookPartWriter.bwkz(this.workbook.cisj)) {
			string suffix = EnumStringConverter.adba(number);
			this.AddDocumentProperty(this.ContentTypes.aewj(), "/customXml/itemProps" + suffix + ".xml");
			this.AddInternalRelationship("../customXml/item" + suffix + ".xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml");
			number++;
		}
		// Adds three more items continuing the numbering: with two custom parts already written,
		// they become items 3, 4 and 5.
		if (this.workbook.cish != null && this.workbook.cish.Count > 0) {
			for (int i = 0; i < 3; i++) {
				string suffix = EnumStringConverter.adba(number + i);
				this.AddDocumentProperty(this.ContentTypes.aewj(), "/customXml/itemProps" + suffix + ".xml");
				this.AddInternalRelationship("../customXml/item" + suffix + ".xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml");
			}
		}
	}
	/// <summary>
	/// Always registers the theme and persons parts with their overrides. The custom properties
	/// part, a package relationship and an override are added only when the workbook has custom
	/// document properties.
	/// </summary>
	private void WriteDocumentProperties() {
		this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", "../theme/theme1.xml");
		DocumentPropertiesWriter4 themeWriter;
		themeWriter = new DocumentPropertiesWriter4(this);
		this.AddPart("xl/theme/theme1.xml", themeWriter);
		this.AddInternalRelationship("http://schemas.microsoft.com/office/2016/09/relationships/persons", "persons/person.xml");
		DocumentPropertiesWriter personsWriter;
		personsWriter = new DocumentPropertiesWriter(this);
		this.AddPart("xl/persons/person.xml", personsWriter);
		if (this.HasCustomDocumentProperties()) {
			this.packageRelations.AddWithGeneratedKey(this.ContentTypes.aevb(), "xl/docProps/custom.xml", null);
			this.AddInternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties", "docProps/custom.xml");
			CustomPropertiesWriter customWriter;
			customWriter = new CustomPropertiesWriter(this);
			this.AddPart("xl/docProps/custom.xml", customWriter);
		}
	}
	/// <summary>
	/// Returns the Label of the first stored entry whose Tooltip matches "formulas/formula1.bin" in
	/// any letter case. It returns null when there is no stored data or no match.
	/// </summary>
	private string FindFormulaRelsPath() {
		if (this.workbook.ciru == null) {
			return null;
		}
		else {
			ArrayList entries = this.workbook.ciru.bcjo;
			for (int i = 0; i < entries.Count; i++) {
				LabelData entry = (LabelData)entries[i];
				if (entry.Tooltip != null && StringHelper.EqualsIgnoreCase(entry.Tooltip.ToLower(), "formulas/formula1.bin")) {
					return entry.Label;
				}
			}
			return null;
		}
	}
	/// <summary>
	/// Copies the content-type entries stored from the source. Override entries are always copied.
	/// Keyed entries are copied only if their key is not already registered. The OLE object type is
	/// kept only in binary mode, and external link types only when the cixd setting allows them.
	/// </summary>
	private void CopyOriginalContentTypes() {
		if (this.workbook.ciru == null) {
			return;
		}
		ArrayList entries = this.workbook.ciru.bcjo;
		for (int i = 0; i < entries.Count; i++) {
			LabelData entry = (LabelData)entries[i];
			if (!entry.IsEnabled || !this.HasRelationship(entry.Tooltip)) {
				string contentType = entry.Label;
				if (!(contentType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject")) {
					if (contentType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink" || contentType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath" || contentType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkLongPath") {
						if (!this.workbook.Settings.cixd()) {
							continue;
						}
					}
				}
				else if (!this.isXml) {
					continue;
				}
				this.contentTypeEntries.Add(entry);
			}
		}
	}
	/// <summary>
	/// Replaces the chosen name map before checking for images, so an empty collection still leaves
	/// an empty map behind. Images without a payload are skipped. If writing an image throws, the
	/// exception is caught and that image is left out of the map, while the loop continues.
	/// </summary>
	private void WriteImageCollection(bool primary) {
		CellWriter cellWriter;
		int index;
		Hashtable imageNames = new Hashtable();
		cellWriter = null;
		if (primary) {
			cellWriter = this.workbook.Worksheets.cjdp;
			this.primaryImageNames = imageNames;
		}
		else {
			cellWriter = this.workbook.Worksheets.cjga();
			this.secondaryImageNames = imageNames;
		}
		if (cellWriter == null || cellWriter.recordSet == null || cellWriter.recordSet.Count == 0) {
			return;
		}

		ImageItemList images = cellWriter.recordSet;
		int count = images.Count;
		for (index = 0; index < count; index++) {
			ImageSource2 image = images[index];
			try {
				byte[] imageData = image.GetPayload();
				if (imageData == null) continue;

				RelationshipItem imagePart = this.WriteImage(imageData, image.Format);
				imageNames.Add(index + 1, ExtensionParser.GetFileNameOf(imagePart.data));
			}
			catch
			{
			}
		}
	}
	/// <summary>
	/// Matches by reference on the source cache. Returns null before WritePivotCaches has run or
	/// when the cache was skipped.
	/// </summary>
	internal PivotCacheBuilder FindPivotCacheEntry(PivotCache pivotCache) {
		if (pivotCacheEntries != null && pivotCacheEntries.Count > 0) {
			foreach (PivotCacheBuilder entry in pivotCacheEntries) {
				if (entry.SourceCache == pivotCache) {
					return entry;
				}
			}
		}
		return null;
	}
	internal bool HasCustomDocumentProperties() {
		return this.workbook.Worksheets.CustomDocumentProperties.Count > 0;
	}
	/// <summary>
	/// Appends to workbookRelations and returns the new entry; its rootPath is used as the
	/// relationship id.
	/// </summary>
	internal FilePathInfo AddDocumentProperty(string type, string target) {
		return this.workbookRelations.AddGenerated(type, target);
	}
	/// <summary>
	/// True when the part format and the format stored in the save options disagree: XML parts with
	/// an Xlsb target, or binary parts with any other target.
	/// </summary>
	internal bool NeedsBinaryConversion() {
		if (this.isXml && this.SaveOptions.chpd == FileFormatType.Xlsb) {
			return true;
		}
		if (!this.isXml && this.SaveOptions.chpd != FileFormatType.Xlsb) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Registers the query table part with a persistent numbering start, adds its override, and
	/// adds a relationship from the caller's collection with a "../" prefix. The caller owns and
	/// writes that collection.
	/// </summary>
	internal void WriteQueryTable(QueryTable queryTable, EntryCollection5 relations) {
		RelationshipItem writer = null;
		if (this.isXml) {
			writer = new QueryTableWriter(this, queryTable);
		}
		else {
			writer = new QueryTableRecordWriter(queryTable);
		}
		this.nextQueryTableIndex = this.AddPartWithIndex("queryTables/queryTable", this.partExtension, this.nextQueryTableIndex, writer);
		this.AddInternalRelationship(writer.GetLabel(), this.isXml ? "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable" : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable");
		relations.AddGenerated(this.ContentTypes.aewe(), "../" + writer.GetEncodedValue());
	}
	/// <summary>
	/// Part names are the folder prefix, a number and the type's extension. The extension text
	/// includes a leading character that Substring(1) removes to form the content-type key. The
	/// returned writer carries the chosen name in its data field.
	/// </summary>
	internal RelationshipItem WriteImage(byte[] data, ImageType imageType) {
		string folder = this.GetImageExtension(imageType);
		PackageWriter3 imageWriter = new PackageWriter3(data);
		string extension = ImageLoader.GetImageTypeName(imageType);
		this.nextMediaIndex = this.AddPartWithIndex(folder, extension, this.nextMediaIndex, imageWriter);
		this.AddImageContentType(extension.Substring(1), imageType);
		return imageWriter;
	}
	/// <summary>
	/// Lowercases the key but stores the name as given on the writer. A repeated name makes
	/// Hashtable.Add throw.
	/// </summary>
	internal void AddPart(string name, RelationshipItem item) {
		this.partIndex.Add(name.ToLower(), this.parts.Count);
		this.parts.Add(item);
		item.data = name;
	}
	/// <summary>
	/// Returns the index it was given rather than the number actually used, so callers that store
	/// the result rely on the probing in MakeUniquePartName.
	/// </summary>
	internal int AddPartWithIndex(string prefix, string extension, int index, RelationshipItem item) {
		string text = this.MakeUniquePartName(prefix, extension, index);
		this.partIndex.Add(text.ToLower(), this.parts.Count);
		this.parts.Add(item);
		item.data = text;
		return index;
	}
	/// <summary>
	/// Falls back to a generated name when the name is null, empty or already registered; otherwise
	/// it registers the writer under the given name and returns the index unchanged.
	/// </summary>
	internal int AddPartIfAbsent(string name, RelationshipItem item, string prefix, string extension, int index) {
		string text;
		if (name == null) text = null;
		else text = name.ToLower();

		if (name == null || name == string.Empty || this.partIndex[text] != null) {
			return this.AddPartWithIndex(prefix, extension, index, item);
		}
		object position = this.partIndex[text];
		if (position == null) {
			this.partIndex.Add(text, this.parts.Count);
			this.parts.Add(item);
		}
		else {
			this.parts[(int)position] = item;
		}
		item.data = name;
		return index;
	}
	/// <summary>
	/// Returns a name prefix, not an extension. The prefix is "image" by default; Excel97To2003
	/// saves use "bmp" when no rich images have been prepared. Gltf models use a separate prefix
	/// for each case.
	/// </summary>
	internal string GetImageExtension(ImageType imageType) {
		string folder = "image";
		if (this.SaveOptions.SaveFormat == SaveFormat.Excel97To2003 && this.richImages is null) {
			folder = "bmp";
		}
		if (imageType == ImageType.Gltf) {
			folder = ((this.SaveOptions.SaveFormat == SaveFormat.Excel97To2003) ? "xl/3dsettings" : "model3d");
		}
		return folder;
	}
	/// <summary>
	/// Probes upward from index until the lowercased name is free. Example: with
	/// "pivotCache/pivotCacheDefinition", ".xml" and 1, when the first name is taken,
	/// pivotCacheDefinition2.xml is returned.
	/// </summary>
	internal string MakeUniquePartName(string prefix, string extension, int index) {
		string text = null;
		while (true) {
			text = prefix + NumberFormatter.FormatInt(index) + extension;
			string key = text.ToLower();
			if (this.partIndex[key] == null) {
				break;
			}
			index++;
		}
		return text;
	}
	/// <summary>
	/// Case-insensitive lookup that also counts reserved placeholder names.
	/// </summary>
	internal bool HasPart(string name) {
		return this.partIndex[name.ToLower()] != null;
	}
}
