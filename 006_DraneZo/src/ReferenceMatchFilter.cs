/// <summary>
/// Matches an emit context whose source node kind equals the kind given at construction.
/// </summary>
internal sealed class ReferenceMatchFilter : Filter<EmitContext>
{
    private readonly NodeKind6 kind;

    public ReferenceMatchFilter(NodeKind6 kind)
    {
        this.kind = kind;
    }

    public override bool Matches(EmitContext context)
    {
        return context.GetSource().GetKind() == kind;
    }
}
