/// <summary>
/// Creates resource handles for images, fonts, styles and scripts, each from a path string or from
/// a resource store and always within a resource context; the info type chooses the overload at
/// compile time.
/// </summary>
internal interface IResourceFactory {
	ResourceHandle Create(ResourceContext context, ImageResourceInfo info, string path);
	ResourceHandle Create(ResourceContext context, ImageResourceInfo info, IResourceStore store);
	ResourceHandle Create(ResourceContext context, FontResourceInfo info, string path);
	ResourceHandle Create(ResourceContext context, FontResourceInfo info, IResourceStore store);
	ResourceHandle Create(ResourceContext context, StyleResourceInfo info, string path);
	ResourceHandle Create(ResourceContext context, StyleResourceInfo info, IResourceStore store);
	ResourceHandle Create(ResourceContext context, ScriptResourceInfo info, string path);
	ResourceHandle Create(ResourceContext context, ScriptResourceInfo info, IResourceStore store);
}
