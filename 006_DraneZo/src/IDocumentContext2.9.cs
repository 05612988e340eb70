/// <summary>
/// COM-visible document context exposing its owner, a body object and whether it is closed.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Optimize)]
internal interface IDocumentContext2
{
	ContextOwner GetOwner();

	IColorInfo GetBody();

	bool IsClosed();
}
