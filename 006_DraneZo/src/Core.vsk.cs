/// <summary>
/// Wraps one PageBuilder2, returning it or the result of its GetWriter call.
/// </summary>
internal class SessionHolder
{
	private PageBuilder2 _builder;

	public SessionHolder(PageBuilder2 builder)
	{
		_builder = builder;
	}

	internal BitWriter5 GetSnapshot()
	{
		return _builder.GetWriter();
	}

	internal PageBuilder2 GetInner()
	{
		return _builder;
	}
}
