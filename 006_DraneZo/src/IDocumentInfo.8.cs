/// <summary>
/// Reads a title, an author and a dpc value returned by GetDate.
/// </summary>
internal interface IDocumentInfo
{
    string GetTitle();

    string GetAuthor();

    dpc GetDate();
}
