/*
 * Rendering settings with a readiness flag, a name, and toggles for caching, visibility,
 * antialiasing and embedding. It also looks up streams by name and provides BeginRender and
 * EndRender overloads that return IAsyncResult and RenderResult.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#pragma warning disable CS1591
internal interface IRenderingSettings
{
	bool IsReady();

	/// <summary>
	/// Looks up a document stream by its string name.
	/// </summary>
	[IndexerName("Item")]
	IDocumentStream this[string name]
	{
		get;
	}

	string GetName();

	bool IsCached();

	void SetCached(bool cached);

	bool IsVisible();

	void SetVisible(bool visible);

	DraneZo.RenderingOptions GetOptions();

	void SetOptions(DraneZo.RenderingOptions options);

	bool IsAntialiased();

	void SetAntialiased(bool antialiased);

	bool IsEmbedded();

	void SetEmbedded(bool embedded);

	/// <summary>
	/// Has no matching BeginRender and returns a RenderResult directly.
	/// </summary>
	RenderResult EndRender(IDocumentWriter2 writer, IAnnotationRecord record, IPairIndex index);

	/// <summary>
	/// Same as the previous overload, but also returns the RenderContext through an out parameter.
	/// </summary>
	RenderResult EndRender(IDocumentWriter2 writer, IAnnotationRecord record, IPairIndex index, out RenderContext context);

	/// <summary>
	/// Each BeginRender has an EndRender with exactly the same parameter list.
	/// </summary>
	global::System.IAsyncResult BeginRender(IDocumentWriter2 writer, IPdfElement element, IResourceMap resources, IPairIndex index, TransformMatrix matrix);

	RenderResult EndRender(IDocumentWriter2 writer, IPdfElement element, IResourceMap resources, IPairIndex index, TransformMatrix matrix);

	/// <summary>
	/// Renders from a list of streams, such as one from CollectStreams, together with a context.
	/// </summary>
	RenderResult EndRender(List<IDocumentStream> streams, RenderContext context);

	/// <summary>
	/// Collects the document streams for an element and a drawable node into the list form this
	/// EndRender accepts.
	/// </summary>
	List<IDocumentStream> CollectStreams(IPdfElement element, IDrawableNode node);

	global::System.IAsyncResult BeginRender(IDocumentWriter2 writer, IPdfElement element, IResourceMap resources, RenderContext context);

	RenderResult EndRender(IDocumentWriter2 writer, IPdfElement element, IResourceMap resources, RenderContext context);

	global::System.IAsyncResult BeginRender(IDocumentWriter2 writer, IAnnotationRecord record, RenderContext context);

	RenderResult EndRender(IDocumentWriter2 writer, IAnnotationRecord record, RenderContext context);
}
#pragma warning restore CS1591
