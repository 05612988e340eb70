/// <summary>
/// Builds a drawable for the context's layer inside a disposable buffer, then adds it to state.
/// </summary>
internal sealed class ApplyRuleAction : GuardedOperation
{
	protected override void Execute()
	{
		var layer = GetContext() as LayerInfo;
		StyledElement3 result;

		using (var builder = ObjectFactory4.NewEmptyBuffer())
		{
			result = builder.BuildResult(layer);
		}

		GetState().AddDrawable(result);
	}
}
