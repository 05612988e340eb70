/// <summary>
/// Getter-only document properties: format, encryption flag, author, creation value, subject,
/// keywords and producer.
/// </summary>
internal interface IDocumentInfo
{yir GetFormat();
	bool IsEncrypted();
	string GetAuthor();
	usm GetCreated();
	string GetSubject();
	string GetKeywords();
	string GetProducer();
}
