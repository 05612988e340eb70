/// <summary>
/// Visits a syntax node with a context and options, and can produce a copy of itself through Clone.
/// </summary>
internal interface ISyntaxVisitor
{
	void Visit(SyntaxNode node, VisitContext context, VisitOptions options);
	ISyntaxVisitor Clone();
}
