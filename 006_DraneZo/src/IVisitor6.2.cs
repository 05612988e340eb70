/*
 * Visitor contract with Visit overloads for element, group and text nodes.
 */
#pragma warning disable 1591
internal interface IVisitor6
{
	void Visit(VisitedElement element);
	void Visit(VisitedGroup group);
	void Visit(VisitedText text);
}
