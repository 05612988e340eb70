/// <summary>
/// Expression node whose CreateValue builds a ScriptEvaluator from the document's evaluator
/// factory. It passes the factory's default source, an AccessorSpec made from the page, and the
/// current frame's value and scope. When that spec has no accessor, the evaluator is bound to empty
/// text.
/// </summary>
internal sealed class ResourceFactory2 : ExpressionBase
{
	private readonly AccessorSpec accessor;

	public ResourceFactory2(ResourceOperator2 page)
		: base(page)
	{
		accessor = new AccessorSpec(page);
	}

	protected override object CreateValue(EvaluationContext2 context)
	{
		Context6 state = context.Context;
		DataValueBase value = state.GetFrame().Value;
		Scope3 scope = state.GetFrame().Scope;
		ScriptEvaluator evaluator = state.GetOwner().GetDocument().GetEvaluatorFactory()
			.CreateEvaluator(state.GetOwner().GetDocument().GetEvaluatorFactory().GetDefaultSource(), accessor, Priority2.None, value, scope);
		if (accessor.Accessor == null)
		{
			evaluator.Bind(InternedText.Empty, null, false);
		}
		return evaluator;
	}
}
