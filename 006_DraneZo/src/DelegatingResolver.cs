/// <summary>
/// Brush with no state of its own. Shape and metrics requests are forwarded to whatever brush the
/// source's context resolves for that source, and Apply does nothing.
/// </summary>
sealed class DelegatingResolver : BrushValue
{
	public override BrushBase3 ResolveShape(BoundsSource source)
	{
		BrushValue brush = source.GetContext().ResolveBrush(source);
		return brush.ResolveShape(source);
	}
	public override void Apply(IStyleBuilder builder)
	{
	}
	public override BrushValue Clone()
	{
		return new DelegatingResolver();
	}
	public override ColorValue6 ResolveMetrics(BoundsSource source)
	{
		BrushValue brush = source.GetContext().ResolveBrush(source);
		return brush.ResolveMetrics(source);
	}
}
