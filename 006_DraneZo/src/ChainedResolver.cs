/// <summary>
/// Resolves values by asking the context's cache for the plan that matches that context and
/// returning that plan's answer, so it keeps no state of its own; CreateCopy returns a fresh
/// instance and Receive ignores its segments.
/// </summary>
internal sealed class ChainedResolver : EvaluatorBase
{
    public override ScaledSource GetDefaultValue(RenderContext6 context)
    {
        return context.GetCache().GetPlan(context).GetDefaultValue(context);
    }

    public override void Receive(IPathSegments segments)
    {
    }

    public override EvaluatorBase CreateCopy()
    {
        return new ChainedResolver();
    }

    public override ColorValue9 __na5eabb8ce8e56960a87aeb7f(RenderContext6 context)
    {
        return context.GetCache().GetPlan(context).__na5eabb8ce8e56960a87aeb7f(context);
    }
}
