/// <summary>
/// Abstract base whose single member, Evaluate, turns a Context into an aio result.
/// </summary>
internal abstract class ContextEvaluator
{
    internal abstract aio Evaluate(Context p0);
}
