/// <summary>
/// Declares a writer that names its output file and saves a document.
/// </summary>
internal interface IDocumentWriter3
{
    string GetFileName();
    void Save(DraneZo.Document document, SaveOptions2 options);
}
