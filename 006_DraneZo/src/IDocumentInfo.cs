/// <summary>
/// Document information node returning a root handle, string entries such as title, author,
/// producer and creation and modification dates, and nested metadata dictionaries looked up by
/// field name.
/// </summary>
internal interface IDocumentInfo : IParentNode2, ITreeNode
{
	NodeHandle GetRoot();

	string Title();

	string Author();

	DefaultValueDictionary<string, DefaultValueDictionary<string, IStreamObject>> GetMetadata();

	string Subject();

	string Keywords();

	string Creator();

	string Producer();

	string CreationDate();

	string ModDate();

	string Trapped();

	string Version();

	DefaultValueDictionary<string, IStreamObject> GetField(string name);
}
