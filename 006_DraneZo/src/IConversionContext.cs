/// <summary>
/// Read-only view of conversion state: format, document, linearized and compressed flags, cursor,
/// format options and several helper services.
/// </summary>
internal interface IConversionContext
{
	DraneZo.PdfFormat GetFormat();
	DraneZo.Document GetDocument();
	bool IsLinearized();
	bool IsCompressed();
	IDocumentCursor GetCursor();
	DraneZo.PdfFormatConversionOptions GetFormatOptions();
	PdfConverter2 GetLogger();
	IStyleApplier GetProgressReporter();
	IToggleState GetFontCache();
	FlowGraphBuilder GetImageSettings();
}
