/*
 * Maps each file format to the handler used for it and hands handlers out on request. The
 * constructor fills a dictionary once through InitializeFormats, and GetHandler then looks a
 * format up there, throwing for any format not listed. Word-processing, spreadsheet, presentation
 * and Visio formats get their own handler types, while several formats are registered to an
 * unsupported handler instead of being left out.
 */
using System.Collections.Generic;
using GalnoRas.Merger.Exceptions;

sealed class FormatHandlerRegistry3 : FormatRegistryBase
{
	/// <summary>
	/// Filled only by InitializeFormats; field initializers run before the constructor body, so the
	/// dictionary exists when InitializeFormats adds to it.
	/// </summary>
	readonly IDictionary<FileFormat2, FormatHandler2> handlers = new Dictionary<FileFormat2, FormatHandler2>();
	
	public FormatHandlerRegistry3()
	{
		InitializeFormats();
	}
	
	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each format may appear only once here; every
	/// entry gets its own handler instance, since each factory call creates a new object.
	/// </summary>
	protected override void InitializeFormats()
	{
		handlers.Add(FileFormat2.Pdf, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Epub, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Xps, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Tex, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Doc, CreateWordHandler());
		handlers.Add(FileFormat2.Docm, CreateWordHandler());
		handlers.Add(FileFormat2.Docx, CreateWordHandler());
		handlers.Add(FileFormat2.Dot, CreateWordHandler());
		handlers.Add(FileFormat2.Dotm, CreateWordHandler());
		handlers.Add(FileFormat2.Dotx, CreateWordHandler());
		handlers.Add(FileFormat2.Rtf, CreateWordHandler());
		handlers.Add(FileFormat2.Txt, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Odt, CreateWordHandler());
		handlers.Add(FileFormat2.Ott, CreateWordHandler());
		handlers.Add(FileFormat2.Html, CreateWordHandler());
		handlers.Add(FileFormat2.Mht, CreateWordHandler());
		handlers.Add(FileFormat2.Xls, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xlsx, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xlsm, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xlsb, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xltm, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xltx, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Xlt, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Csv, CreateUnsupportedHandler());
		handlers.Add(FileFormat2.Ods, CreateSpreadsheetHandler());
		handlers.Add(FileFormat2.Ppt, CreatePresentationHandler());
		handlers.Add(FileFormat2.Pptx, CreatePresentationHandler());
		handlers.Add(FileFormat2.Pps, CreatePresentationHandler());
		handlers.Add(FileFormat2.Ppsx, CreatePresentationHandler());
		handlers.Add(FileFormat2.Odp, CreatePresentationHandler());
		handlers.Add(FileFormat2.Otp, CreatePresentationHandler());
		// All Visio formats share the orientation-adjusting handler type.
		handlers.Add(FileFormat2.Vsdx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vsdm, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vssx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vssm, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vtx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vstm, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vdx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vstx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.Vsx, CreateOrientationAdjuster());
		handlers.Add(FileFormat2.One, CreateUnsupportedHandler());
	}
	
	/// <summary>
	/// A format mapped to the unsupported handler is returned like any other; only a format absent
	/// from the dictionary leads to FileTypeNotSupportedException, with the format inserted into
	/// the message.
	/// </summary>
	public FormatHandler2  GetHandler(FileFormat2  fileFormat)
	{
		if (!handlers.ContainsKey(fileFormat))
			throw new FileTypeNotSupportedException(string.Format(ResourceStrings.bap(-1934670089), fileFormat));
		return handlers[fileFormat];
	}
	
	FormatHandler2  CreateWordHandler()
	{
		return new WordFormatHandler();
	}
	
	FormatHandler2  CreatePresentationHandler()
	{
		return new PresentationFormatHandler();
	}
	
	FormatHandler2  CreateSpreadsheetHandler()
	{
		return new SpreadsheetFormatHandler();
	}
	
	FormatHandler2  CreateOrientationAdjuster()
	{
		return new OrientationAdjuster();
	}
	
	FormatHandler2  CreateUnsupportedHandler()
	{
		return new UnsupportedFormatHandler();
	}
}
