/// <summary>
/// Serializes each child in order between a context call taking fjri() and a closing Clip();
/// Transform passes the same matrix and bounds to every child.
/// </summary>
internal sealed class CompositeNode : vid
{
	internal override void SerializeTo(IGraphicsContext context)
	{
		context.__n4c8b561e7aa121b01cbc7a87(fjri());
		foreach (vid item in this)
		{
			item.SerializeTo(context);
		}
		context.Clip();
	}
	internal override void Transform(ref jrf matrix, ref gri bounds)
	{
		foreach (vid item in this)
		{
			item.Transform(ref matrix, ref bounds);
		}
	}
}
