/// <summary>
/// IDataCursor node exposing Declarations and Bindings as ITextBuffer, plus an INumeric Parent.
/// </summary>
internal interface ScriptScope : IDataCursor, IDocumentObject, IDomNode
{
	ITextBuffer Declarations();

	ITextBuffer Bindings();

	INumeric Parent();
}
