/// <summary>
/// Named step that processes a document using the options it is given.
/// </summary>
internal interface IDocumentProcessor
{
    string GetName();

    void Process(DraneZo.Document document, mkt options);
}
