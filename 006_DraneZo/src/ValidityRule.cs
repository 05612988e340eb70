/// <summary>
/// Rule that can always be applied; applying it pushes the validity group state and reports
/// success. Evaluate returns Accept only when the context has a parent whose target carries the
/// Grouping flag and the source is an element; otherwise it returns Skip.
/// </summary>
internal sealed class ValidityRule : RuleBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return NodeFlags.Default;
    }
    /// <inheritdoc /> 
    public override bool Apply(Element6 element, EmitContext context)
    {
        context.PushState(GroupKind.Validity);
        return true;
    }
    /// <inheritdoc /> 
    public override bool CanApply(Element6 element, EmitContext context)
    {
        return true;
    }
    /// <inheritdoc /> 
    public override CompareResult Evaluate(EmitContext context)
    {
        if (context.GetParent() != null && ((context.GetParent().GetTarget().GetFlags() & NodeFlags.Grouping) == NodeFlags.Grouping) && context.GetSource().GetNodeKind() == NodeKind6.Element)
        {
            return CompareResult.Accept;
        }
        return CompareResult.Skip;
    }
}
