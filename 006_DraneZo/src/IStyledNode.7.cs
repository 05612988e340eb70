/// <summary>
/// Extends the document object with accessors for a style and a computed style.
/// </summary>
internal interface IStyledNode : IDocumentObject
{
	ITextRun GetStyle();

	ITextRun GetComputedStyle();
}
