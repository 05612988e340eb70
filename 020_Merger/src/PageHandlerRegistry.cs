/*
 * Maps each supported file format to the converter that builds a new document from chosen pages of
 * an input, filling the table once in the constructor. Formats mostly share a converter type by
 * family, but Txt and Csv use the text splitter instead of the word or spreadsheet converter.
 * Looking up a format that is not registered, such as Tsv, Ps or the raster image formats, throws
 * FileTypeNotSupportedException.
 */
using GalnoRas.Merger.Exceptions;
using System.Collections.Generic;
using GalnoRas.Merger.Domain;

internal sealed class PageHandlerRegistry : FormatRegistryBase
{
	/// <summary>
	/// Each entry has its own converter instance, because every Add calls a Create method afresh.
	/// </summary>
	private readonly IDictionary<FileFormat2, IStreamConverter> _splitters = new Dictionary<FileFormat2, IStreamConverter>();

	public PageHandlerRegistry()
	{
		RegisterPageHandlers();
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so this runs once per instance, and each format may
	/// appear only once.
	/// </summary>
	protected override void RegisterPageHandlers()
	{
		_splitters.Add(FileFormat2.Pdf, CreateSplitterPdf());
		_splitters.Add(FileFormat2.Epub, CreateSplitterPdf());
		_splitters.Add(FileFormat2.Xps, CreateSplitterPdf());
		_splitters.Add(FileFormat2.Tex, CreateSplitterPdf());
		_splitters.Add(FileFormat2.Doc, CreateSplitterWord());
		_splitters.Add(FileFormat2.Docm, CreateSplitterWord());
		_splitters.Add(FileFormat2.Docx, CreateSplitterWord());
		_splitters.Add(FileFormat2.Dot, CreateSplitterWord());
		_splitters.Add(FileFormat2.Dotm, CreateSplitterWord());
		_splitters.Add(FileFormat2.Dotx, CreateSplitterWord());
		_splitters.Add(FileFormat2.Rtf, CreateSplitterWord());
		// Txt goes to the text splitter even though its neighbours use the word converter; Csv
		// further down does the same.
		_splitters.Add(FileFormat2.Txt, CreateSplitterTxt());
		_splitters.Add(FileFormat2.Odt, CreateSplitterWord());
		_splitters.Add(FileFormat2.Ott, CreateSplitterWord());
		_splitters.Add(FileFormat2.Html, CreateSplitterWord());
		_splitters.Add(FileFormat2.Mht, CreateSplitterWord());
		_splitters.Add(FileFormat2.Xls, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xlsx, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xlsm, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xlsb, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Csv, CreateSplitterTxt());
		_splitters.Add(FileFormat2.Ods, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xltm, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xltx, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Xlt, CreateSplitterExcel());
		_splitters.Add(FileFormat2.Ppt, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Pptx, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Pps, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Ppsx, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Odp, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Otp, CreateSplitterPowerPoint());
		_splitters.Add(FileFormat2.Vsdx, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vsdm, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vssx, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vssm, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vtx, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vstm, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vdx, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vstx, CreateSplitterVisio());
		_splitters.Add(FileFormat2.Vsx, CreateSplitterVisio());
		// No Ps entry exists here, unlike in FormatHandlerRegistry6, so a page lookup for Ps
		// throws.
		_splitters.Add(FileFormat2.One, CreateSplitterOneNote());
	}

	public IStreamConverter GetPageHandler(FileFormat2 format)
	{
		if (!_splitters.ContainsKey(format))
		{
			// The message fills firstText with the format, while the merger lookups use
			// secondText.
			throw new FileTypeNotSupportedException(string.Format(MessageStrings.GetInstance().firstText, format));
		}

		return _splitters[format];
	}

	private IStreamConverter CreateSplitterPdf()
	{
		return new PdfPageExtractor();
	}

	private IStreamConverter CreateSplitterWord()
	{
		return new StreamTransformer3();
	}

	private IStreamConverter CreateSplitterPowerPoint()
	{
		return new PresentationPageSubsetter();
	}

	private IStreamConverter CreateSplitterExcel()
	{
		return new WorkbookSheetCopier();
	}

	private IStreamConverter CreateSplitterTxt()
	{
		return new TextSplitter();
	}

	private IStreamConverter CreateSplitterVisio()
	{
		return new StreamTransformer2();
	}

	private IStreamConverter CreateSplitterOneNote()
	{
		return new OneNoteSplitter();
	}
}
