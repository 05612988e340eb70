/// <summary>
/// Computes the matrix that maps a document's viewBox onto its canvas viewport. Print casts the
/// canvas element to Document7 and builds the viewport from the surface's x and y, converted with
/// TagKind.Option14, and from a resolved width and height. It converts the four animated viewBox
/// values to device units and hands them, the viewport and preserveAspectRatio to
/// ComputeViewBoxTransform. ResolveWidth and ResolveHeight take the value from the nearest canvas,
/// this one first and then its ancestors through GetParent, whose surface has that value set.
/// </summary>
internal sealed class SvgImageMapper : IPrinter
{
	public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
	{
		Document7 document = (Document7)(object)canvas.GetElement();
		SvgRectangle viewport = GeometryFactory.CreateVector4(
			(float)canvas.GetSurface().GetX().ConvertTo(TagKind.Option14),
			(float)canvas.GetSurface().GetY().ConvertTo(TagKind.Option14),
			ResolveWidth(canvas),
			ResolveHeight(canvas));
		return SvgMatrix.MatrixAccessor.GetMatrix(
			GeometryHelpers.ComputeViewBoxTransform(
				GeometryFactory.CreateVector4(
					UnitConverter.ToDeviceUnits(document.ViewBox.AnimVal.X),
					UnitConverter.ToDeviceUnits(document.ViewBox.AnimVal.Y),
					UnitConverter.ToDeviceUnits(document.ViewBox.AnimVal.Width),
					UnitConverter.ToDeviceUnits(document.ViewBox.AnimVal.Height)),
				viewport,
				document.PreserveAspectRatio.AnimVal));
	}
	private float ResolveWidth(Canvas canvas)
	{
		if (canvas.GetSurface().GetWidth() != null)
			return (float)canvas.GetSurface().GetWidth().ConvertTo(TagKind.Option14);
		return ResolveWidth(canvas.GetParent());
	}
	private float ResolveHeight(Canvas canvas)
	{
		if (canvas.GetSurface().GetHeight() != null)
			return (float)canvas.GetSurface().GetHeight().ConvertTo(TagKind.Option14);
		return ResolveHeight(canvas.GetParent());
	}
}
