/// <summary>
/// Named writer that writes a document using the given options.
/// </summary>
internal interface IDocumentWriter2
{
	string GetName();

	void Write(DraneZo.Document document, ndw options);
}
