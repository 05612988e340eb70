/// <summary>
/// Evaluator that ignores received path segments, copies itself as a fresh instance and renders
/// transparent.
/// </summary>
internal sealed class PassThroughNode : EvaluatorBase
{
    public override void Receive(IPathSegments segments)
    {
    }

    public override EvaluatorBase CreateCopy()
    {
        return new PassThroughNode();
    }

    public override ColorValue9 __na5eabb8ce8e56960a87aeb7f(RenderContext6 output)
    {
        return ColorValue9.Transparent;
    }
}
