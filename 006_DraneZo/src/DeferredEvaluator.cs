/// <summary>
/// Evaluates an await expression: the inner evaluator is built from the wrapped node on first use,
/// the inner result is computed after entering the stream's context, and any value that is not
/// already a PendingPromise is wrapped in one resolved with it before BigNumberHelper.Wrap. A
/// WrappedErrorException is rethrown through ThrowHelper2 with this node's location.
/// </summary>
internal sealed class DeferredEvaluator : ExpressionBase
{
	private ExpressionBase inner = null;
	private bool initialized = false;

	public DeferredEvaluator(AwaitExpressionWrapper dict) : base(dict)
	{
		initialized = false;
	}

	protected override object Evaluate(EvaluationContext2 stream)
	{
		if (!initialized)
		{
			inner = ExpressionBase.Create(((AwaitExpressionWrapper)(object)Node).GetInner());
			initialized = true;
		}
		Context6 source = stream.Context;
		source.Enter();
		try
		{
			ScriptValue2 data = inner.Execute(stream);
			if (!((object)data is PendingPromise))
			{
				PendingPromise newItem = new PendingPromise(source);
				newItem.Resolve(data);
				data = newItem;
			}
			return BigNumberHelper.Wrap(data);
		}
		catch (WrappedErrorException e)
		{
			ThrowHelper2.ThrowWrapped(source, e.Item(), Node.Location);
			return null;
		}
	}
}
