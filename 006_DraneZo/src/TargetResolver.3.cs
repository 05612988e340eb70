/// <summary>
/// Resolver with a fixed kind, no skipping and a constant default; a value that is null, the
/// default or one other constant is resolved through the engine with kind 76, and any other value
/// is passed to the base resolver.
/// </summary>
internal sealed class TargetResolver : ResolverBase
{
    public override string GetDisplayName()
    {
        return StringTable3.evnc(561426758);
    }

    public override NodeKind GetKind()
    {
        return (NodeKind)36;
    }

    public override bool AllowsSkip()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return NodeConstants.vem.fmlh;
    }

    public override CssValue ResolveTarget(NodeRef node, IStyleEngine engine, TextRegion region, StyleDeclaration declaration, CssValue value, int index)
    {
        CssValue current = value;
        // A value still equal to GetDefaultValue's result takes the engine path, the same as a
        // null value.
        if (current == (CssValue)null
            || (CssValue)NodeConstants.vem.fmlh == value
            || (CssValue)NodeConstants.vem.flku == value)
        {
            return engine.cntl(node, region, engine.cntg((NodeKind)76));
        }
        return base.ResolveTarget(node, engine, region, declaration, value, index);
    }
}
