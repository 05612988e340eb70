/// <summary>
/// Evaluates to the current this binding; Evaluate also records this node as the context's last
/// syntax node.
/// </summary>
internal sealed class DefaultEvaluator : NodeEvaluator
{
    protected override object EvaluateCore(EvalContext2 context)
    {
        return context.Engine.ResolveThisBinding();
    }

    public override ScriptValue Evaluate(EvalContext2 context)
    {
        context.LastSyntaxNode = Node;
        return context.Engine.ResolveThisBinding();
    }
}
