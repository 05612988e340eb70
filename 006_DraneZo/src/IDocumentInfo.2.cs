/// <summary>
/// Document information getters for the root, identifier, info dictionary, metadata and fields such
/// as title, author and producer; the page count may be null.
/// </summary>
internal interface IDocumentInfo : IResourceCollection2, IPdfPageSource {
	ldg GetDocumentRoot();
	string GetIdentifier();
	INamedObjectCollection GetInfoDictionary();
	ITextBlock GetName();
	System.Nullable<int> GetPageCount();
	string GetAuthor();
	string GetKeywords();
	string GetCreator();
	string GetProducer();
	IDocumentMetadata GetMetadata();
	string GetTitle();
}
