/// <summary>
/// Disposable edit target holding a replaceable ResourceItem list, an owner node with its own
/// setter, and an EncodingOptions cache.
/// </summary>
internal interface IResourceHolder : IEditTarget, IRenderStyle, System.IDisposable

{
	System.Collections.Generic.List<ResourceItem> GetResources();

	void SetResources(System.Collections.Generic.List<ResourceItem> resources);

	EncodingOptions GetCache();

	ResourceOwnerNode GetOwner2();

	void SetOwner(ResourceOwnerNode owner);

}
