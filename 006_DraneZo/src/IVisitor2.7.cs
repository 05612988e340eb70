/// <summary>
/// Visitor whose single Visit call receives an ITextWriter to act on.
/// </summary>
internal interface IVisitor2
{
	void Visit(ITextWriter writer);
}
