/// <summary>
/// Accepts an IElementVisitor5 in Handle, so the implementer can call back into that visitor.
/// </summary>
internal interface IHandler
{
	void Handle(IElementVisitor5 visitor);
}
