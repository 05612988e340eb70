/// <summary>
/// Combines one expression node with an array of further nodes into a single node.
/// </summary>
internal interface IExpressionCombiner
{
    ExpressionNode Combine(ExpressionNode first, ExpressionNode[] others);
}
