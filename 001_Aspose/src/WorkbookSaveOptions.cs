/*
 * Abstract base that fixes, at construction, the settings a save or export depends on. These
 * include the legacy row and column limits, whether the target counts as OpenXML text,
 * OpenDocument text or Numbers, and the separator characters. One constructor works from the file
 * format alone. The other takes a workbook and either copies its globalization separators or
 * derives them from the format. The overrides at the end expose these values through EvalContext2.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal abstract class WorkbookSaveOptions : EvalContext2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool stateFlag1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool stateFlag2;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool stateFlag3;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	public readonly Workbook SourceWorkbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	public readonly WorksheetCollection SourceWorksheets;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool IsLegacyFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly int MaxRowIndex;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly int MaxColumnIndex;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly CellFlags2 ExportMode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool UseGlobalizationSettings;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool IsOpenXmlText;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool IsOpenDocumentText;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool IsNumbersFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly FileFormatType FileFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly char DecimalSeparator;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly char ListSeparator;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly char RowSeparator;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly char ColumnSeparator;

	protected WorkbookSaveOptions(CellFlags2 exportMode, FileFormatType fileFormat)
	{
		// With no workbook, GetWorkbook and GetWorksheets return null for instances built here.
		SourceWorkbook = null;
		SourceWorksheets = null;
		UseGlobalizationSettings = false;
		ExportMode = exportMode;
		FileFormat = fileFormat;
		bool openXmlText = false;
		bool openDocumentText = false;
		bool numbers = false;
		bool legacy = false;
		// Defaults are ',' for lists, ';' for array rows and ',' for array columns; only the
		// OpenDocument case changes them.
		char listSeparator = ',';
		char rowSeparator = ';';
		char columnSeparator = ',';
		switch (fileFormat)
		{
		case FileFormatType.Excel97To2003:
		case FileFormatType.Excel95:
		case FileFormatType.Excel4:
		case FileFormatType.Excel3:
		case FileFormatType.Excel2:
			legacy = true;
			break;
		case FileFormatType.Ods:
		case FileFormatType.Fods:
		case FileFormatType.Sxc:
			// Separators change only for Csv or Sqlite modes. For example, Ods with Csv yields
			// ';', '|' and ';'.
			if (exportMode == CellFlags2.Csv || exportMode == CellFlags2.Sqlite)
			{
				openDocumentText = true;
				listSeparator = ';';
				rowSeparator = '|';
				columnSeparator = ';';
			}
			break;
		case FileFormatType.Xlsx:
		case FileFormatType.Xlsm:
		case FileFormatType.Xltx:
		case FileFormatType.Xltm:
		case FileFormatType.Xlsb:
			// The OpenXML flag depends only on the export mode; separators keep their defaults.
			openXmlText = exportMode == CellFlags2.Csv || exportMode == CellFlags2.Sqlite;
			break;
		case FileFormatType.Numbers:
		case FileFormatType.Numbers35:
			numbers = true;
			break;
		case FileFormatType.Xlam:
		case FileFormatType.Tsv:
		case FileFormatType.Html:
		case FileFormatType.Pdf:
		case FileFormatType.SpreadsheetML:
		case FileFormatType.MHtml:
		case FileFormatType.Xps:
		case FileFormatType.Tiff:
		case FileFormatType.Markdown:
		case FileFormatType.GraphChart:
		case FileFormatType.Otp:
		default:
			openXmlText = false;
			openDocumentText = false;
			numbers = false;
			break;
		// Unknown leaves every flag and separator at its default.
		case FileFormatType.Unknown:
			break;
		}
		IsLegacyFormat = legacy;
		// Legacy formats cap indices at 65535 rows and 255 columns (65536 × 256 cells); otherwise
		// the caps are 1048575 and 16383 (1048576 × 16384).
		if (legacy)
		{
			MaxRowIndex = 65535;
			MaxColumnIndex = 255;
		}
		else
		{
			MaxRowIndex = 1048575;
			MaxColumnIndex = 16383;
		}
		IsOpenXmlText = openXmlText;
		IsOpenDocumentText = openDocumentText;
		IsNumbersFormat = numbers;
		ListSeparator = listSeparator;
		RowSeparator = rowSeparator;
		ColumnSeparator = columnSeparator;
		DecimalSeparator = '.';
	}

	/// <summary>
	/// Here legacy is supplied by the caller, not derived from the format. workbook is dereferenced
	/// at once, so it must not be null.
	/// </summary>
	protected WorkbookSaveOptions(Workbook workbook, CellFlags2 exportMode, bool useGlobalizationSettings, FileFormatType fileFormat, bool legacy)
	{
		SourceWorkbook = workbook;
		SourceWorksheets = workbook.Worksheets;
		UseGlobalizationSettings = useGlobalizationSettings;
		ExportMode = exportMode;
		FileFormat = fileFormat;
		IsLegacyFormat = legacy;
		if (legacy)
		{
			MaxRowIndex = 65535;
			MaxColumnIndex = 255;
		}
		else
		{
			MaxRowIndex = 1048575;
			MaxColumnIndex = 16383;
		}
		if (useGlobalizationSettings)
		{
			// With globalization settings, all separators come from the workbook and all three
			// format flags are false whatever the format. The early return skips the format
			// switch.
			WorkbookSettings settings = workbook.Settings;
			GlobalizationSettings globalizationSettings = settings.GlobalizationSettings;
			ListSeparator = globalizationSettings.ListSeparator;
			RowSeparator = globalizationSettings.RowSeparatorOfFormulaArray;
			ColumnSeparator = globalizationSettings.ColumnSeparatorOfFormulaArray;
			DecimalSeparator = settings.ciwy().xoy().wgm();
			IsOpenXmlText = false;
			IsOpenDocumentText = false;
			IsNumbersFormat = false;
			return;
		}
		bool openXmlText = false;
		bool openDocumentText = false;
		bool numbers = false;
		char listSeparator = ',';
		char rowSeparator = ';';
		char columnSeparator = ',';
		// An Unknown format in Csv or Sqlite mode falls back to the workbook's own format. A
		// workbook loaded from Ods then gets the OpenDocument separators. Legacy formats are not
		// listed here, so they take the default branch.
		switch (((fileFormat == FileFormatType.Unknown && (exportMode == CellFlags2.Csv || exportMode == CellFlags2.Sqlite)) ? workbook.FileFormat : fileFormat))
		{
		case FileFormatType.Ods:
		case FileFormatType.Fods:
		case FileFormatType.Sxc:
			if (exportMode == CellFlags2.Csv || exportMode == CellFlags2.Sqlite)
			{
				openDocumentText = true;
				listSeparator = ';';
				rowSeparator = '|';
				columnSeparator = ';';
			}
			break;
		case FileFormatType.Xlsx:
		case FileFormatType.Xlsm:
		case FileFormatType.Xltx:
		case FileFormatType.Xltm:
		case FileFormatType.Xlsb:
			openXmlText = exportMode == CellFlags2.Csv || exportMode == CellFlags2.Sqlite;
			break;
		case FileFormatType.Numbers:
		case FileFormatType.Numbers35:
			numbers = true;
			break;
		case FileFormatType.Xlam:
		case FileFormatType.Tsv:
		case FileFormatType.Html:
		case FileFormatType.Pdf:
		case FileFormatType.SpreadsheetML:
		case FileFormatType.Markdown:
		case FileFormatType.GraphChart:
		case FileFormatType.Otp:
		default:
			openXmlText = false;
			openDocumentText = false;
			numbers = false;
			break;
		case FileFormatType.Unknown:
			break;
		}
		IsOpenXmlText = openXmlText;
		IsOpenDocumentText = openDocumentText;
		IsNumbersFormat = numbers;
		ListSeparator = listSeparator;
		RowSeparator = rowSeparator;
		ColumnSeparator = columnSeparator;
		DecimalSeparator = '.';
	}

	public void ClearCachedState()
	{
		adrp = null;
	}

	[SpecialName]
	public override bool SupportsBatchWrite()
	{
		return true;
	}

	[SpecialName]
	public override bool GetLegacyFlag()
	{
		// The same flag that chose the row and column limits in the constructors.
		return IsLegacyFormat;
	}

	public override Workbook GetWorkbook()
	{
		return SourceWorkbook;
	}

	public override WorksheetCollection GetWorksheets()
	{
		return SourceWorksheets;
	}
}
