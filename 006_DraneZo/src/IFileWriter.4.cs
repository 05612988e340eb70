/// <summary>
/// Writes string content to a path with a document builder, in two forms that both return void.
/// </summary>
internal interface IFileWriter
{
	void WriteFile(string path, string content, IDocumentBuilder builder);

	void WriteFileAsync(string path, string content, IDocumentBuilder builder);
}
