/*
 * Visitor with one Visit overload per node type, thirty-six in all. C# picks an overload from the
 * argument's compile-time type, so a node passed through a base-typed reference does not reach its
 * specific overload. Adding a node type means adding an overload here and implementing it in every
 * visitor.
 */
namespace DraneZo
{
	internal interface IVisitor8
	{
		void Visit(NodeList4 p0);

		void Visit(SelectorGroup p0);

		void Visit(BlockNode5 p0);

		void Visit(VisitorAcceptor p0);

		void Visit(VisitableNode3 p0);

		void Visit(FromRange p0);

		void Visit(Context7 p0);

		void Visit(VisitableWrapper p0);

		void Visit(ScopeList p0);

		void Visit(LiteralNode p0);

		void Visit(TitledElement p0);

		void Visit(Definition2 p0);

		void Visit(ScoreRef p0);

		void Visit(NameNode p0);

		void Visit(SpanNode p0);

		void Visit(TargetHolder2 p0);

		void Visit(VisitorNode p0);

		void Visit(ConfigEntry2 p0);

		void Visit(NodePair p0);

		void Visit(ArgumentList2 p0);

		void Visit(ItemSet p0);

		void Visit(ArgumentList p0);

		void Visit(TypeNode p0);

		void Visit(ReferenceNode p0);

		void Visit(SerializableWrapper p0);

		void Visit(VisitableNode p0);

		void Visit(AttributeList3 p0);

		void Visit(DeclarationNode p0);

		void Visit(RtfGroup p0);

		void Visit(TypeReference p0);

		void Visit(BinaryNode p0);

		void Visit(JoinNode p0);

		void Visit(DecoratedNode p0);

		void Visit(TypedValue2 p0);

		void Visit(RangeExpression p0);

		void Visit(ItemBase3 p0);
	}
}
