/// <summary>
/// Base class for evaluators that run a dsm script in an rwj context.
/// </summary>
internal abstract class ScriptEvaluator
{
    public abstract object Evaluate(dsm script, rwj context);
}
