/// <summary>
/// Passes the graphics context to the loader's own TransformPoints and returns its points.
/// </summary>
internal static class PointTransforms
{
	public static System.Drawing.PointF[] TransformPoints(IImageLoader loader, IGraphicsContext2 context)
	{
		return loader.TransformPoints(context);
	}
}
