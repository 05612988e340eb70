/// <summary>
/// Source node that yields a document context as its value.
/// </summary>
internal interface IValueSource : ISourceNode {
	IDocumentContext3 GetValue();
}
