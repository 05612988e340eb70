/// <summary>
/// Wraps a replaceable StyledElement2 and passes Dispose on to whichever element it holds at that
/// time.
/// </summary>
internal sealed class DisposableHolder : ContextHolder4
{
	private StyledElement2 inner;

	internal DisposableHolder(StyledElement2 element)
		: base(Kind2.Disposable)
	{
		inner = element;
	}

	internal StyledElement2 GetInner()
	{
		return inner;
	}

	internal void SetInner(StyledElement2 element)
	{
		inner = element;
	}

	public override void Dispose()
	{
		inner.Dispose();
	}
}
