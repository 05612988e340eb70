/// <summary>
/// For internal only use.
/// </summary>
internal interface IPdfConversionSource
{
	/// <summary>
	/// Gets the format of the document.
	/// </summary>
	DraneZo.PdfFormat GetOutputFormat();

	/// <summary>
	/// Accessors a converter uses to read the document, its pages, streams, layout and options.
	/// </summary>
	DraneZo.Document GetDocument();
	bool IsEnabled();
	bool IsValid();
	IPageContent GetMetadata();
	DraneZo.PdfFormatConversionOptions GetConversionOptions();
	ConversionInfo GetInfo();
	IRenderer4 GetSettings();
	PageList GetPages();
	StreamCollection GetStreams();
	LayoutInfo GetLayout();
}
