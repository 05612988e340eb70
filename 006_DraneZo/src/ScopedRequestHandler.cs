/// <summary>
/// Runs its work inside a buffer scope: gtlk opens it and gtll in finally always closes it. Within
/// that scope it builds a runner element, marks it rotated, lays it out, and attaches a path at
/// index 0. That path's stroke paint is read while the context's rotated flag is forced true, and
/// the earlier flag is restored afterwards. SetContext must be called first.
/// </summary>
internal sealed class ScopedRequestHandler : RendererBase2
{
	private ImageRenderer2 context;

	public override Node5 __n2b7d9152b75f247b7b4f157d(ProcessingContext processingContext)
	{
		processingContext.GetBuffer().gtlk(__n229693d1d684bace1d31ca1f());
		try
		{
			PlacedElement element = CreateRunner(processingContext);
			element.SetRotated(true);
			StyledElement3 result = GetLayout().gbwh(element);
			GraphicsPath2 path = BuildPath(element);
			result.__n2fbd9b59637cee9f9b586dd1(0, path);
			ecen(processingContext.GetBuffer(), result);
			return result;
		}
		finally
		{
			processingContext.GetBuffer().gtll();
		}
	}

	private GraphicsPath2 BuildPath(PlacedElement element)
	{
		GraphicsPath2 path = GetLayout().gbwf(element);
		bool rotated = GetContext().IsRotated();
		try
		{
			GetContext().SetRotated(true);
			path.SetStrokePaint(GetContext().GetDefaultValue(element.GetContext()));
		}
		finally
		{
			GetContext().SetRotated(rotated);
		}
		return path;
	}

	public ImageRenderer2 GetContext()
	{
		return context;
	}

	public void SetContext(ImageRenderer2 value)
	{
		context = value;
	}
}
