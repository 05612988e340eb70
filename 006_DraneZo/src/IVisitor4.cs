/// <summary>
/// Declares thirteen Visit overloads, one per node type, each returning object. The overload is
/// chosen by the compile-time type of the node argument.
/// </summary>
internal interface IVisitor4 {
    object Visit(IntegerNode node);

    object Visit(StringNode node);

    object Visit(BooleanNode node);

    object Visit(NumberNode node);

    object Visit(ArrayNode node);

    object Visit(ObjectNode node);

    object Visit(NullNode2 node);

    object Visit(UndefinedNode node);

    object Visit(SymbolNode2 node);

    object Visit(BigIntNode node);

    object Visit(FunctionNode node);

    object Visit(ClassNode node);

    object Visit(RegExpNode node);
}
