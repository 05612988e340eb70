/// <summary>
/// Wraps a PdfDocumentModel and builds its content once, during construction.
/// </summary>
internal sealed class PdfDocumentSource : DocumentSourceBase<PdfDocumentModel> {
	public PdfDocumentSource(DraneZo.Document document, PdfDocumentModel model, bool ownsModel) : base(document, model, ownsModel) {
		SetContent(CreateContent());
	}
}
