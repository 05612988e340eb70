/// <summary>
/// Accepts an IElementVisitor2 through a single entry point.
/// </summary>
internal interface IVisitable
{
	void Accept(IElementVisitor2 visitor);
}
