/// <summary>
/// Abstract renderer of a single item that takes a force flag.
/// </summary>
internal abstract class RenderingBase
{
	internal abstract void Render(yo item, bool force);
}
