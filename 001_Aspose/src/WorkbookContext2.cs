/*
 * Holds the shared state for reading ODS content into a Workbook: lookup tables keyed by name, a
 * lazily created default sheet, formula parsers and the package archive. The constructor allocates
 * every table and settles on an OdsLoadOptions. packageStorage is left for a caller to assign
 * before OpenStream is used. GetStyleIndex resolves named styles to pool indexes, adding a style
 * to the pool again when the style at its cached index reports it is not in the pool.
 */
using System.Collections;

internal sealed class WorkbookContext2
{
	internal string mimetypeName = StringTable.Get(-301383558);

	internal double startTicks;

	internal Aspose.Cells.Workbook workbook;

	internal Hashtable styleIndexByName;

	internal Hashtable sharedValues;

	internal FunctionRegistry stringTable;

	internal Hashtable formulaCache;

	internal Hashtable rowHeights;

	internal Hashtable columnWidths;

	internal Hashtable namedRanges;

	internal Hashtable hyperlinks;

	internal ZipArchive packageStorage;

	internal Hashtable cellComments;

	internal Hashtable mergedAreas;

	internal ArrayList pendingSheets;

	internal ExtendedPropertyTables styleTable;

	internal string currentSheetName = StringTable.Get(-301320294);

	internal Hashtable drawingObjects;

	internal Aspose.Cells.OdsLoadOptions odsOptions;

	internal Aspose.Cells.Ods.OdsGeneratorType generatorType;

	internal Hashtable validationRules;

	internal FormulaParser3 odsSaver;

	internal FormulaParser3 xlsxSaver;

	internal SheetContext2 defaultSheet;

	internal Hashtable namedLists;

	internal Hashtable conditionalFormats;

	internal Hashtable extraSettings;

	internal Hashtable extraLookups;

	internal System.Collections.Generic.List<KeyValueRecord> keyValueRecords;

	internal WorkbookContext2(Aspose.Cells.Workbook workbook, Aspose.Cells.LoadOptions options)
	{
		this.workbook = workbook;
		startTicks = UnitConverter3.GetDpi();
		styleIndexByName = new Hashtable();
		sharedValues = new Hashtable();
		formulaCache = new Hashtable();
		stringTable = new FunctionRegistry();
		columnWidths = new Hashtable();
		namedRanges = new Hashtable();
		hyperlinks = new Hashtable();
		cellComments = new Hashtable();
		rowHeights = new Hashtable();
		mergedAreas = new Hashtable();
		pendingSheets = new ArrayList();
		styleTable = new ExtendedPropertyTables();
		drawingObjects = new Hashtable();
		validationRules = new Hashtable();
		namedLists = new Hashtable();
		conditionalFormats = new Hashtable();
		// Options of any other type, or null, are copied into a fresh OdsLoadOptions, so later
		// code can always read ODS-specific settings.
		if (options == null || !(options is Aspose.Cells.OdsLoadOptions))
		{
			odsOptions = new Aspose.Cells.OdsLoadOptions(Aspose.Cells.LoadFormat.Ods);
			odsOptions.CopySettings(options);
		}
		else
		{
			odsOptions = (Aspose.Cells.OdsLoadOptions)options;
		}
		extraSettings = new Hashtable();
		extraLookups = new Hashtable();
		keyValueRecords = new System.Collections.Generic.List<KeyValueRecord>();
	}
	internal void AddEntry(string name, FormatConditionRule rule)
	{
		// The first rule for a name creates its set, and later rules with that name are appended
		// in order.
		if (!(namedLists[name] is FormatConditionSet set))
		{
			set = new FormatConditionSet();
			namedLists.Add(name, set);
		}
		set.Rules.Add(rule);
	}
	internal SheetContext2 EnsureSheet()
	{
		// Only the first call adds a worksheet; later calls return the same context.
		if (defaultSheet == null)
		{
			int index = workbook.Worksheets.Add();
			Aspose.Cells.Worksheet sheet = workbook.Worksheets[index];
			currentSheetName = sheet.Name + StringTable.Get(-301356944);
			defaultSheet = new SheetContext2(this, sheet);
		}
		return defaultSheet;
	}
	internal void CreateSaver(bool isOds)
	{
		if (isOds)
		{
			odsSaver = new FormulaParser3(workbook, CellFlags2.Default, false, Aspose.Cells.FileFormatType.Ods, false);
			odsSaver.IsActive = false;
		}
		else
		{
			xlsxSaver = new FormulaParser3(workbook, CellFlags2.Default, false, Aspose.Cells.FileFormatType.Xlsx, false);
			xlsxSaver.IsActive = false;
		}
	}
	internal System.IO.Stream OpenStream(string name)
	{
		ZipArchive archive = packageStorage;
		ArchiveEntry entry = archive.GetEntry(name);
		if (entry == null)
		{
			// A missing entry yields null rather than throwing.
			return null;
		}
		return archive.OpenEntryStream(entry);
	}
	internal int GetStyleIndex(string name)
	{
		// Index 15 is returned for a null or unknown name.
		if (name == null)
		{
			return 15;
		}
		object obj = styleIndexByName[name];
		if (obj == null)
		{
			return 15;
		}
		int index = (int)obj;
		Aspose.Cells.Style style = workbook.Worksheets.GetStylePool().GetStyle(index);
		// If the style has left the pool, it is added again and the new index replaces the cached
		// one, so later lookups skip this step.
		if (style.IsInPool())
		{
			return index;
		}
		int newIndex = workbook.Worksheets.GetStylePool().AddStyle(style);
		styleIndexByName[name] = newIndex;
		return newIndex;
	}
}
