/*
 * Holds the settings PdfExcel reads for a conversion: whether to minimize worksheets, whether to
 * insert a leading blank column, and the target format. The constructor sets these to false, false
 * and XLSX.
 */
namespace DraneZo.Plugins;

public sealed class PdfToExcelOptions : PdfConverterOptions
{
	/// <summary>
	/// PdfExcel parses these member names into ExcelSaveOptions.ExcelFormat, so renaming a member
	/// makes that parse throw.
	/// </summary>
	public enum ExcelFormat
	{
		XMLSpreadSheet2003,
		XLSX,
		CSV,
		XLSM,
		ODS
	}

	private bool minimizeTheNumberOfWorksheets;

	private bool insertBlankColumnAtFirst;

	private ExcelFormat format;

	public override string OperationName => "ycw7v4_9pugpgg54bh94hb0da";

	public bool MinimizeTheNumberOfWorksheets
	{
		get
		{
			return minimizeTheNumberOfWorksheets;
		}
		set
		{
			minimizeTheNumberOfWorksheets = value;
		}
	}

	public bool InsertBlankColumnAtFirst
	{
		get
		{
			return insertBlankColumnAtFirst;
		}
		set
		{
			insertBlankColumnAtFirst = value;
		}
	}

	public ExcelFormat Format
	{
		get
		{
			return format;
		}
		set
		{
			format = value;
		}
	}

	public PdfToExcelOptions()
	{
		MinimizeTheNumberOfWorksheets = false;
		InsertBlankColumnAtFirst = false;
		Format = ExcelFormat.XLSX;
	}
}
