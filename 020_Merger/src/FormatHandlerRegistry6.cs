/*
 * Maps each supported file format to the object that merges documents of that format, filling two
 * lookup tables once in the constructor and answering later lookups from them. Document formats go
 * to the merger table, and Bmp, Png and Tiff go to a separate image table, so each lookup method
 * sees only its own table. An unregistered format makes either lookup throw
 * FileTypeNotSupportedException.
 */
using GalnoRas.Merger.Exceptions;
using System.Collections.Generic;
using GalnoRas.Merger.Domain;

internal sealed class FormatHandlerRegistry6 : FormatRegistryBase
{
	/// <summary>
	/// Each entry gets its own instance from a Create method, so formats that share a handler type,
	/// such as Doc and Docx, never share an object.
	/// </summary>
	private readonly IDictionary<FileFormat2, IDiagramMerger> _joiners = new Dictionary<FileFormat2, IDiagramMerger>();

	/// <summary>
	/// Holds only Bmp, Png and Tiff; none of these appear in the merger table.
	/// </summary>
	private readonly IDictionary<FileFormat2, IItemSelector> _joinerImages = new Dictionary<FileFormat2, IItemSelector>();

	public FormatHandlerRegistry6()
	{
		RegisterHandlers();
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this must run once per instance, and each
	/// format may be added only once.
	/// </summary>
	protected override void RegisterHandlers()
	{
		_joiners.Add(FileFormat2.Pdf, CreateJoinerPdf());
		_joiners.Add(FileFormat2.Epub, CreateJoinerPdf());
		_joiners.Add(FileFormat2.Xps, CreateJoinerPdf());
		// Ps is registered, so GetHandler returns an UnsupportedMergeHandler for it instead of
		// throwing.
		_joiners.Add(FileFormat2.Ps, CreateJoinerPs());
		_joiners.Add(FileFormat2.Tex, CreateJoinerPdf());
		_joiners.Add(FileFormat2.Doc, CreateJoinerWord());
		_joiners.Add(FileFormat2.Docm, CreateJoinerWord());
		_joiners.Add(FileFormat2.Docx, CreateJoinerWord());
		_joiners.Add(FileFormat2.Dot, CreateJoinerWord());
		_joiners.Add(FileFormat2.Dotm, CreateJoinerWord());
		_joiners.Add(FileFormat2.Dotx, CreateJoinerWord());
		_joiners.Add(FileFormat2.Rtf, CreateJoinerWord());
		_joiners.Add(FileFormat2.Odt, CreateJoinerWord());
		_joiners.Add(FileFormat2.Ott, CreateJoinerWord());
		_joiners.Add(FileFormat2.Html, CreateJoinerWord());
		_joiners.Add(FileFormat2.Mht, CreateJoinerWord());
		_joiners.Add(FileFormat2.Txt, CreateJoinerWord());
		_joiners.Add(FileFormat2.Csv, CreateJoinerWord());
		_joiners.Add(FileFormat2.Tsv, CreateJoinerWord());
		_joiners.Add(FileFormat2.Xls, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xlsx, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xlsm, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xlsb, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Ods, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xltm, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xltx, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Xlt, CreateJoinerExcel());
		_joiners.Add(FileFormat2.Ppt, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Pptx, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Pps, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Ppsx, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Odp, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Otp, CreateJoinerPowerPoint());
		_joiners.Add(FileFormat2.Vsdx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vsdm, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vssx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vssm, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vtx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vstm, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vdx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vstx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.Vsx, CreateJoinerVisio());
		_joiners.Add(FileFormat2.One, CreateOneNoteJoiner());
		_joinerImages.Add(FileFormat2.Bmp, CreateJoinerBitmap());
		_joinerImages.Add(FileFormat2.Png, CreateJoinerBitmap());
		_joinerImages.Add(FileFormat2.Tiff, CreateJoinerBitmap());
	}

	/// <summary>
	/// Asking this method for Bmp, Png or Tiff throws, because those formats are only in the image
	/// table; the message fills secondText with the format.
	/// </summary>
	public IDiagramMerger GetHandler(FileFormat2 format)
	{
		if (!_joiners.ContainsKey(format))
		{
			throw new FileTypeNotSupportedException(string.Format(MessageStrings.GetInstance().secondText, format));
		}

		return _joiners[format];
	}

	/// <summary>
	/// Uses the same message text as GetHandler.
	/// </summary>
	public IItemSelector GetImageHandler(FileFormat2 format)
	{
		if (!_joinerImages.ContainsKey(format))
		{
			throw new FileTypeNotSupportedException(string.Format(MessageStrings.GetInstance().secondText, format));
		}

		return _joinerImages[format];
	}

	private IDiagramMerger CreateJoinerPdf()
	{
		return new PdfJoiner();
	}

	private IDiagramMerger CreateJoinerWord()
	{
		return new DocumentMerger2();
	}

	private IDiagramMerger CreateJoinerExcel()
	{
		return new WorkbookMergePipeline();
	}

	private IDiagramMerger CreateJoinerPowerPoint()
	{
		return new PresentationJoiner();
	}

	private IDiagramMerger CreateJoinerVisio()
	{
		return new DiagramMerger();
	}

	private IDiagramMerger CreateJoinerPs()
	{
		return new UnsupportedMergeHandler();
	}

	private IDiagramMerger CreateOneNoteJoiner()
	{
		return new NotePageMergePipeline();
	}

	private IItemSelector CreateJoinerBitmap()
	{
		return new ImageJoiner();
	}
}
