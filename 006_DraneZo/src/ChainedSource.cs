/// <summary>
/// Represents a block of expressions held in the array given to the constructor, which GetItems
/// returns as-is. Its kind is always Block, its value type is that of the last expression or void
/// when the array is empty, and visitors receive the whole node through VisitNodes.
/// </summary>
internal sealed class ChainedSource : Expression
{
    private readonly Expression[] expressions;

    internal ChainedSource(Expression[] items)
    {
        expressions = items;
    }

    private static readonly Expression[] emptyExpressions = new Expression[0];

    [System.Runtime.CompilerServices.SpecialName]
    public override ExpressionKind Kind()
    {
        return ExpressionKind.Block;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ValueType()
    {
        if (expressions.Length == 0)
        {
            return typeof(void);
        }
        return expressions[expressions.Length - 1].ValueType();
    }

    internal Expression[] GetItems()
    {
        return expressions;
    }

    protected internal override void Accept(ContentVisitor visitor)
    {
        visitor.VisitNodes(this);
    }

}
