/// <summary>
/// Emit passes the scope's current node and the signature's expected type to CastOrReport, ignores
/// its result and returns the default graphics state; Initialize does nothing.
/// </summary>
internal sealed class ResultBuilder : WrapperBase<Initializer>
{
	protected override void Initialize(EvaluationContext2 context)
	{
	}

	protected override GraphicsState6 Emit(EvaluationContext2 context)
	{
		NodeCastExtensions.CastOrReport(context.Scope.GetCurrent(), context.Scope, context.GetSignature().ExpectedType);
		return GraphicsState6.GetDefault();
	}
}
