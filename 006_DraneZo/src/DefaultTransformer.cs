/// <summary>
/// Maps each value to accessor.GetNext(v) and exposes the base default publicly.
/// </summary>
internal sealed class DefaultTransformer : TransformBase<object>
{
	public object CreateDefaultValue()
	{
		return GetDefault();
	}

	protected override object Transform(object v)
	{
		return accessor.GetNext(v);
	}
}
