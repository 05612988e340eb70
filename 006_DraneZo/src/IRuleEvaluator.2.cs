/// <summary>
/// Returns a bool for a node, given lookup keys, a context and options.
/// </summary>
internal interface IRuleEvaluator { bool Evaluate(IElementNode node, LookupKey[] keys, RenderContext context, qxn options); }
