/// <summary>
/// Visitor with one Visit overload per node type, thirteen in all, each returning an object; the
/// overload called is picked at compile time from the argument's static type, so a node typed only
/// by a base type needs its own dispatch.
/// </summary>
internal interface IVisitor
{
	object Visit(StylePair node);

	object Visit(WrappedNode3 node);

	object Visit(VisitorAcceptor node);

	object Visit(ElementNode3 node);

	object Visit(CastNode node);

	object Visit(ExpressionHolder node);

	object Visit(IdentifierNode node);

	object Visit(AssignmentNode node);

	object Visit(NodePair4 node);

	object Visit(FilterExpression node);

	object Visit(OpeningFragmentNode node);

	object Visit(SpreadWrapper2 node);

	object Visit(TextNode8 node);
}
