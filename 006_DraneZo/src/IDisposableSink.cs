/// <summary>
/// Disposable item that accepts an element visitor.
/// </summary>
internal interface IDisposableSink : System.IDisposable
{
	void Accept(IElementVisitor2 visitor);
}
