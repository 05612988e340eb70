/*
 * Serializable expression-tree node that pairs a binary operator with a left and a right TypeNode,
 * all replaceable through setters. Visitors reach it through VisitObjectCreation. ToString renders
 * the operator name followed by both operands, framed by decoded separator strings.
 */
using System;

[Serializable]
internal sealed class PairNode : TypeNode
{
    private TypeNode left;
    private TypeNode right;
    private BinaryOperator kind;
    public PairNode(BinaryOperator op, TypeNode leftNode, TypeNode rightNode)
    {
        kind = op;
        left = leftNode;
        right = rightNode;
    }
    public TypeNode GetLeft()
    {
        return left;
    }
    public void SetLeft(TypeNode value)
    {
        left = value;
    }
    public TypeNode GetRight()
    {
        return right;
    }
    public void SetRight(TypeNode value)
    {
        right = value;
    }
    public BinaryOperator GetKind()
    {
        return kind;
    }
    public void SetKind(BinaryOperator value)
    {
        kind = value;
    }
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitObjectCreation(this);
    }
    public override string ToString()
    {
        // Both operands are printed through their own ToString, so this recurses down the tree and
        // needs left and right to be non-null.
        BinaryOperator op = GetKind();
        return (string)(
            op.ToString() + StringDecoder2.GetString(1580210666) + left.ToString() + StringDecoder2.GetString(1580704150) + right.ToString() + StringDecoder2.GetString(1580704161)
        );
    }
}
