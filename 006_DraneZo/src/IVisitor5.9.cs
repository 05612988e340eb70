/// <summary>
/// Visitor whose single Visit method takes an IMarkupWriter.
/// </summary>
internal interface IVisitor5
{
	void Visit(IMarkupWriter writer);
}
