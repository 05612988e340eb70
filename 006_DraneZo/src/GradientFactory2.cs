/// <summary>
/// Asks the canvas context, cast to IGraphicsFactory, for a pure translation matrix to the surface
/// origin, with both origin coordinates converted to Option14 units.
/// </summary>
internal sealed class GradientFactory2 : IPrinter
{
	public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
	{
		IGraphicsFactory factory = (IGraphicsFactory)canvas.GetContext();
		return factory.SetMatrix(1f, 0f, 0f, 1f, (float)canvas.GetSurface().GetOriginX().ToUnits(TagKind.Option14), (float)canvas.GetSurface().GetOriginY().ToUnits(TagKind.Option14));
	}
}
