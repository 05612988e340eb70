using System;

/// <summary>
/// True when the kind reported by the context's target equals any of the given kinds; an empty list
/// never matches.
/// </summary>
internal sealed class AttributeTypeFilter : BoolExpression<ScopeContext2>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AttributeTypeFilter"/> class.
    /// </summary>
    /// <param name="kinds">An array of <see cref="AlignmentKind2">items</see> collection.</param>
    public AttributeTypeFilter(params AlignmentKind2[] kinds)
    {
        allowedKinds = kinds;
    }

    public override bool Evaluate222(ScopeContext2 context)
    {
        foreach (var kind in allowedKinds)
        {
            if (kind.Equals(context.GetTarget().fudv()))
            {
                return true;
            }
        }

        return false;
    }

    private readonly AlignmentKind2[] allowedKinds;
}
