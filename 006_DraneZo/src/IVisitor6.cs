/*
 * Keeps a table of expressions keyed by their owner anchor and a list of expressions to visit
 * later. Register fills the table, and Resolve and TryFind look anchors up in it. VisitPending
 * hands this object to each pending expression in the order they were added, so each one can
 * resolve definitions registered before the call.
 */
using System;
using System.Collections.Generic;

internal sealed class IVisitor6
{
    private readonly IDictionary<AnchorValue, Expression3> definitions = new Dictionary<AnchorValue, Expression3>();
    private readonly IList<Expression3> pending = new List<Expression3>();

    public IVisitor6()
    {
    }

    public void Register(Expression3 expression)
    {
        // An empty owner throws; registering the same owner a second time keeps only the later
        // expression.
        if (expression.GetOwner().IsEmpty())
        {
            throw new ArgumentException(StringDecoder2.GetString(1579430096));
        }
        if (definitions.ContainsKey(expression.GetOwner()))
        {
            definitions[expression.GetOwner()] = expression;
            return;
        }
        definitions.Add(expression.GetOwner(), expression);
    }

    public Expression3 Resolve(AnchorValue anchor, LayerGrid start, LayerGrid end)
    {
        Expression3 expression;
        if (definitions.TryGetValue(anchor, out expression))
        {
            return expression;
        }
        // An unknown anchor throws a ResourceException that carries the start and end positions.
        throw new ResourceException(start, end, string.Format(StringDecoder2.GetString(1579430019), anchor));
    }

    public bool TryFind(AnchorValue anchor)
    {
        Expression3 expression;
        return TryFind(anchor, out expression);
    }

    public bool TryFind(AnchorValue anchor, out Expression3 expression)
    {
        return definitions.TryGetValue(anchor, out expression);
    }

    public void AddPending(Expression3 expression)
    {
        pending.Add(expression);
    }

    /// <summary>
    /// Entries are never removed, so a second call visits them again; calling AddPending during the
    /// loop makes the List enumerator throw.
    /// </summary>
    public void VisitPending()
    {
        foreach (Expression3 expression in pending)
        {
            expression.Visit(this);
        }
    }
}
