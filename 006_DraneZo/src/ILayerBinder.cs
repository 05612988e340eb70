/// <summary>
/// Attaches to a document view, optionally with bind options.
/// </summary>
internal interface ILayerBinder
{
	void Attach(IDocumentView view);

	void Attach(IDocumentView view, BindOptions options);
}
