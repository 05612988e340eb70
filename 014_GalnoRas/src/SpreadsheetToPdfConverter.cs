/*
 * Sets up a conversion job from an XLS spreadsheet, given as a path or a stream, to PDF. An
 * optional callback lets the caller adjust the load options, and the convert options start as PDF
 * defaults.
 */
#pragma warning disable 1591

using System.IO;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class SpreadsheetToPdfConverter : TypedConversionJob<SpreadsheetLoadOptions, PdfConvertOptions>
{
	public SpreadsheetToPdfConverter(string filePath, System.Action<SpreadsheetLoadOptions> loadOptions = null)
		: base(SpreadsheetFileType.Xls, PdfFileType.Pdf, filePath, loadOptions)
	{
	}

	public SpreadsheetToPdfConverter(Stream stream, System.Action<SpreadsheetLoadOptions> loadOptions = null)
		: base(SpreadsheetFileType.Xls, PdfFileType.Pdf, stream, loadOptions, false)
	{
	}

	/// <summary>
	/// The load format is fixed to XLS, matching the source type passed to both base constructors.
	/// </summary>
	protected internal override SpreadsheetLoadOptions CreateLoadOptions() 
		=> new SpreadsheetLoadOptions { Format = SpreadsheetFileType.Xls };

	protected internal override PdfConvertOptions CreateConvertOptions()
		=> new PdfConvertOptions();
}
