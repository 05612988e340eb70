/// <summary>
/// Holds a joy&lt;Expression&gt; as a sequence-expression node. The rewriter hook hands the list to
/// dfno and the visitor hook dispatches this node. WithExpressions returns this when aazk.gvpt
/// matches the new items to the current ones and otherwise a new node, so a rewrite that changes
/// nothing keeps node identity.
/// </summary>
internal sealed class ExpressionSequence : Expression
{
    private readonly joy<Expression> expressions;

    public ExpressionSequence(joy<Expression> items)
      : base(NodeType.SequenceExpression)
    {
        expressions = items;
    }

    public joy<Expression> GetExpressions()
    {
        return expressions;
    }

    internal override NodeBase __nafa357dae7f8ed63fb095a08(ref lxg.lxh rewriter)
    {
        return rewriter.dfno<Expression>(GetExpressions());
    }

    protected internal override object __nf27d947b682f64b3a132efbe(kbg visitor)
    {
        return visitor.__nc15f59e9a1eb956a08acb05c(this);
    }

    public ExpressionSequence WithExpressions(joy<Expression> items)
    {
        if (aazk.gvpt<Expression>(items, GetExpressions()))
        {
            return this;
        }

        return new ExpressionSequence(items);
    }
}
