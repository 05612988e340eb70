internal sealed class ColorMaskFilter : Filter<EmitContext>
{
    private readonly NodeFlags mask;

    public ColorMaskFilter(NodeFlags mask)
    {
        this.mask = mask;
    }
    public override bool Accepts(EmitContext context)
    {
        // Accepts only when every mask bit is also set on the source; a zero mask accepts
        // everything.
        return ((int)mask & (int)context.GetSource().GetFlags()) == (int)mask;
    }
}
