/// <summary>
/// Leaf rule that classifies scopes by their resolvers' flags.
/// </summary>
internal sealed class FlagRules : RuleBase2
{
    /// <summary>
    /// Pushes a new scope onto the context.
    /// </summary>
    /// <param name="element">Current element.</param>
    /// <param name="context">Current scope context.</param>
    /// <returns>False.</returns>
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 context)
    {
        var m = context;
        // Every element entry pushes a scope at full access; CanRestore pops it, so the two must
        // stay paired or the scope stack drifts.
        m.PushScope(AccessLevel.Full);
        // False is returned after pushing, so the push happens whatever the caller does with the
        // result.
        return false;
    }

    /// <summary>
    /// Pops the current scope from the context.
    /// </summary>
    /// <param name="element">Current element.</param>
    /// <param name="context">Current scope context.</param>
    /// <returns>False.</returns>
    public override bool CanRestore(Element6 element, ScopeContext2 context)
    {
        var m = context;
        // Pops unconditionally; called without a matching push, it pops a scope this rule did not
        // add.
        m.PopScope();
        return false;
    }

    /// <summary>
    /// Rejects a pair of merged scopes and a leaf that is not anchored; accepts the rest.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public override CheckResult ClassifyPair(ScopeContext2 element, ScopeContext2 previous)
    {
        // Two neighbouring merged scopes are rejected; the second test looks at the scope after
        // the previous one, not the previous one itself.
        if ((element.GetResolver().GetFlags() & NodeFlags.Merged) == NodeFlags.Merged
            && (previous.GetNextScope().GetResolver().GetFlags() & NodeFlags.Merged) == NodeFlags.Merged)
        {
            return CheckResult.Reject;
        }

        // A leaf resolver must carry the Anchored flag; without it the scope is rejected even when
        // the merged test passed.
        if (element.GetResolver().IsLeaf()
            && (element.GetResolver().GetFlags() & NodeFlags.Anchored) != NodeFlags.Anchored)
        {
            return CheckResult.Reject;
        }

        return CheckResult.Accept;
    }

    /// <summary>
    /// Rejects the scope when the previous scope is resolved by a leaf rule.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <returns>Classification result.</returns>
    public override CheckResult ClassifyTarget(ScopeContext2 element)
    {
        // A missing previous scope is accepted, so the first scope is never rejected here.
        if (element.GetPreviousScope() != null)
        {
            if (element.GetPreviousScope().GetResolver().IsLeaf())
            {
                return CheckResult.Reject;
            }
        }

        return CheckResult.Accept;
    }

    /// <summary>
    /// Checks whether this rule is a leaf.
    /// </summary>
    /// <returns>
    /// <see langword="true"/>.
    /// </returns>
    public override bool IsLeaf()
    {
        return true;
    }

    /// <summary>
    /// Returns the mode of this rule.
    /// </summary>
    /// <returns>The mode.</returns>
    public override ValueKind5 Mode()
    {
        return ValueKind5.Inline;
    }

    /// <summary>
    /// Rejects when the previous scope is boxed.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public override CheckResult ClassifyLeftFlag(ScopeContext2 element, ScopeContext2 previous)
    {
        // Any boxed bit set in the previous resolver rejects; otherwise None leaves the decision
        // to other rules rather than accepting.
        if ((previous.GetResolver().GetFlags() & NodeFlags.Boxed) == NodeFlags.Boxed)
        {
            return CheckResult.Reject;
        }
        return CheckResult.None;
    }

    /// <summary>
    /// Rejects when the previous scope is boxed.
    /// </summary>
    /// <param name="element">Current scope.</param>
    /// <param name="previous">Previous scope.</param>
    /// <returns>Classification result.</returns>
    public override CheckResult __nafe6bf81469b5a5c393999cf(ScopeContext2 element, ScopeContext2 previous)
    {
        // Same test as ClassifyLeftFlag, so both checks reject on the same condition.
        if ((previous.GetResolver().GetFlags() & NodeFlags.Boxed) == NodeFlags.Boxed)
        {
            return CheckResult.Reject;
        }
        return CheckResult.None;
    }
}
