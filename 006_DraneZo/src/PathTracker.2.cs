/// <summary>
/// Routes font get and set calls to the wrapped graphics context's GetPath and SetPath, and ignores
/// the two-flag notification.
/// </summary>
internal sealed class PathTracker : FontManager2
{
	public PathTracker(RenderContext2 context, IGraphicsContext innerFilter) : base(context)
	{
		this.innerFilter = innerFilter;
	}

	internal override FontMetrics GetCurrentFont(bool flag)
	{
		return this.innerFilter.GetPath(flag);
	}

	internal override void SetCurrentFont(FontMetrics font, bool flag)
	{
		this.innerFilter.SetPath(font, flag);
	}

	public override void __n1b37ceb13acedd53238d0449(bool first, bool second)
	{
	}

	internal IGraphicsContext innerFilter;
}
