/// <summary>
/// Node in a parent chain that exposes its name, collection, style, settings and metadata.
/// </summary>
internal interface IDataSource {
IDataSource GetParent();
IContentStream2 GetCollection();
string GetName();
mlw GetStyle();
IPdfDictionary2 GetSettings();
IDocumentContext GetMetadata();
}
