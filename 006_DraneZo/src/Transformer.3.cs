/// <summary>
/// Abstract factory that creates a render job for an attribute context.
/// </summary>
internal abstract class Transformer
{
	internal abstract IRenderJob CreateRenderJob(AttributeContext context);
}
