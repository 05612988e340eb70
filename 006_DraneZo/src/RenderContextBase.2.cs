/// <summary>
/// Abstract render base holding public metadata and options fields, both null until set.
/// </summary>
internal abstract class RenderContextBase : IRenderBase
{
	public IMetadata Metadata;

	public IOptions Options;
}
