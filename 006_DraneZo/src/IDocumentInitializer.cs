/// <summary>
/// Supplies a title and prepares a DraneZo.Document for a given document format.
/// </summary>
internal interface IDocumentInitializer
{
	string GetTitle();
	void Initialize(DraneZo.Document document, DocumentFormat2 format);
}
