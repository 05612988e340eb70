/// <summary>
/// Visitor contract with a single Visit method taking a bwt.
/// </summary>
interface IElementVisitor
{
	void Visit(bwt p0);
}
