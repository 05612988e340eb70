/// <summary>
/// A generic base that pairs a Node3 target with a render context. The constructor stores the
/// context, then attaches itself through a cast to ItemBinding, which throws if the context lacks
/// that type. Target casts the stored item to T. Dispose9 disposes the context whatever the
/// disposing flag is.
/// </summary>
internal abstract class Wrapper<T> : IRecord where T : Node3
{
	private IRenderContext3 context;

	protected Wrapper(T target, IRenderContext3 renderContext)
		: base(target)
	{
		SetContext(renderContext);
		((ItemBinding)Context()).Attach(this);
	}

	public T Target()
	{
		return (T)GetItem();
	}

	public IRenderContext3 Context()
	{
		return context;
	}

	private void SetContext(IRenderContext3 renderContext)
	{
		context = renderContext;
	}

	protected override void Dispose9(bool disposing)
	{
		Context().Dispose();
	}
}
