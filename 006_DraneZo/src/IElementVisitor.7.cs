internal interface IElementVisitor
{
	/// <summary>
	/// Overloads are chosen by the static type at the call site, so a node typed as its base will
	/// not reach the specific Visit.
	/// </summary>
	void Visit(ElementNode node);
	void Visit(CommentNode node);
	void Visit(MarkupNode.Fragment node);
}
