/// <summary>
/// Gathers the document-wide PDF collections: bookmarks, page labels, form fields, attachments,
/// scripts, signatures, embedded files, destinations, layers and actions. It also holds resource
/// caches for fonts, images, color spaces, graphics states, shadings, patterns and XObjects.
/// Besides these, it tests whether a resource key is present, adds pages and resolves services by
/// type.
/// </summary>
internal interface IPdfDocumentContext
{
	bool Contains(ResourceKey key);
	BookmarkList GetBookmarks();
	PageLabelList GetPageLabels();
	FormFieldList GetFormFields();
	ResourceCache GetFontCache();
	ResourceCache GetImageCache();
	AttachmentList GetAttachments();
	JavaScriptList GetJavaScript();
	SignatureList GetSignatures();
	EmbeddedFileList GetEmbeddedFiles();
	ResourceCache GetColorSpaces();
	ResourceCache GetExtGStates();
	DestinationList GetDestinations();
	LayerList GetLayers();
	ResourceCache GetShadings();
	ResourceCache GetPatterns();
	ResourceCache GetXObjects();
	ActionList GetActions();
	IDictionaryCollection GetViewerPreferences();
	void AddPage(PageNode page);
	ServiceHandle ResolveService(System.Type serviceType);
}
