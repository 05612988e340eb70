/// <summary>
/// Saves a Document with a kuv and a string, either directly or through an Async-named method.
/// </summary>
internal interface IDocumentSaver2
{
    void Save(DraneZo.Document p0, kuv p1, string p2);
    void SaveAsync(DraneZo.Document p0, kuv p1, string p2);
}
