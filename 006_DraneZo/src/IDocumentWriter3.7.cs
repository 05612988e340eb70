/// <summary>
/// Declares a file name getter and a method that writes a DraneZo.Document using ExportOptions2.
/// </summary>
internal interface IDocumentWriter3
{
	string GetFileName();

	void WriteDocument(DraneZo.Document document, ExportOptions2 options);
}
