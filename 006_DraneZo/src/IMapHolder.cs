/*
 * Content group and render node exposing string, widget and named-metadata maps, lists of metadata
 * items and content providers, and metadata lookup for a content stream.
 */
#pragma warning disable 1591
internal interface IMapHolder : IContentGroup, IRenderNode
{
	DefaultDictionary<string, string> GetStringMap();
	DefaultDictionary<int, IWidgetGroup> GetWidgetMap();
	DefaultDictionary<string, IDocumentMetadata> GetNamedMap();
	System.Collections.Generic.List<IDocumentMetadata> GetItems();
	System.Collections.Generic.List<IContentProvider> GetProviders();
	IDocumentMetadata GetItemFor(IContentStream2 stream);
}
