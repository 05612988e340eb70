/// <summary>
/// Resolves to an array of the values held by the current scope's binder; if that binder is not a
/// PatternBinder, the cast throws.
/// </summary>
internal sealed class PropertyResolver : ExpressionBase
{
    protected override object ResolveValue(EvaluationContext2 semanticModel)
    {
        return ((PatternBinder)semanticModel.Source.GetScope().GetBinder()).Values.ToArray();
    }
}
