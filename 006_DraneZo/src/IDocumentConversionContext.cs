using DraneZo;

/// <summary>
/// Exposes the DraneZo Document together with its format, options, log, resources, writer,
/// reader and cache.
/// </summary>
internal interface IDocumentConversionContext
{
	PdfFormat GetFormat();

	Document GetDocument();

	bool IsPrecise();

	bool IsCancelled();

	yv GetLog();

	PdfFormatConversionOptions GetOptions();

	tvf GetResources();

	IBlockAppender GetAppender();

	wil GetWriter();

	jsu GetReader();

	kga GetCache();
}
