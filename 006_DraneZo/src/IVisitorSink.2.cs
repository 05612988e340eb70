/// <summary>
/// Accepts an element visitor, and the sink is disposable.
/// </summary>
internal interface IVisitorSink : System.IDisposable
{
void Accept(IElementVisitor peerObj);
} // END interface
