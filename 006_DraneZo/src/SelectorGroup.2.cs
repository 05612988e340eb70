/*
 * Holds a left and a right Node joined by a TokenKind2 combinator, each read and set through a
 * pair of overloaded methods. Accept passes this object to the visitor's Visit.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class SelectorGroup : Node
{
    private Node left;

    private Node right;

    private TokenKind2 combinator;

    public Node Left()
    {
        return left;
    }

    public void Left(Node value)
    {
        left = value;
    }

    public Node Right()
    {
        return right;
    }

    public void Right(Node value)
    {
        right = value;
    }

    public TokenKind2 Combinator()
    {
        return combinator;
    }

    public void Combinator(TokenKind2 value)
    {
        combinator = value;
    }

    [DebuggerStepThrough]
    public override void Accept(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
