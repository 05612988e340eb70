/// <summary>
/// Wraps an ICanvasTransform and forwards SetTransform to it. GetInner returns the wrapped object
/// as IPaint, or null when it is not one.
/// </summary>
[Scriptable]
[Tag("CanvasPattern")]
internal sealed class PatternAdapter : ObservableModel, ICanvasTransform, IHasXps
{
	private readonly ICanvasTransform inner;

	public PatternAdapter(ICanvasTransform target)
	{
		inner = target;
	}

	public IPaint GetInner()
	{
		return inner as IPaint;
	}

	public void SetTransform(SvgMatrix matrix)
	{
		inner.SetTransform(matrix);
	}
}
