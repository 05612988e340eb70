/// <summary>
/// Visitor over an expression tree with thirteen Visit overloads, one for each node kind, from
/// literals and identifiers through calls, assignments, functions and new-expressions. Every
/// overload returns an object, so callers receive the visit result untyped.
/// </summary>
internal interface INodeVisitor2
{
    object Visit(LiteralNode node);
    object Visit(IdentifierNode node);
    object Visit(BinaryNode node);
    object Visit(UnaryNode node);
    object Visit(CallNode node);
    object Visit(MemberNode node);
    object Visit(AssignmentNode node);
    object Visit(ConditionalNode node);
    object Visit(FunctionNode node);
    object Visit(ArrayNode node);
    object Visit(ObjectNode node);
    object Visit(SequenceNode node);
    object Visit(NewNode node);
}
