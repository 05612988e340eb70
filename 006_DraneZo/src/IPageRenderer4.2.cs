/// <summary>
/// Renders content and resources within a session and resource scope, optionally clipped, and
/// exposes the canvas along with page begin, page end and completion steps.
/// </summary>
internal interface IPageRenderer4
{
	void Render(IDocumentSession2 session, IResourceScope scope, System.Collections.Generic.List<ContentItem> content, bool clip, System.Collections.Generic.List<ResourceItem> resources);
	Canvas GetCanvas();
	void BeginPage();
	void EndPage();
	void Complete();
}
